namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The color segment class.
    /// </summary>
    [Serializable]
    public class ColorSegment
    {
        /// <summary>
        /// Internal start of value member.
        /// </summary>
        private int mValueStart = 0;

        /// <summary>
        /// Internal visible member.
        /// </summary>
        private bool mVisible = true;

        /// <summary>
        /// Internal color member.
        /// </summary>
        private Color mColor = Color.Orange;

        /// <summary>
        /// Internal color alpha member.
        /// </summary>
        private byte mColorAlpha = (byte)(0.8f * 255);

        /// <summary>
        /// Internal end of value member.
        /// </summary>
        private int mValueEnd = 20;

        /// <summary>
        /// Internal outer position member.
        /// </summary>
        private uint mOuterPosition = 40;

        /// <summary>
        /// Internal width member.
        /// </summary>
        private uint mWidth = 8;

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegment" /> class.
        /// </summary>
        public ColorSegment()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegment" /> class.
        /// </summary>
        /// <param name="valueStart">The start of value.</param>
        /// <param name="valueEnd">The end of value.</param>
        /// <param name="color">The color.</param>
        /// <param name="width">The width.</param>
        /// <param name="outerPosition">The outer position.</param>
        public ColorSegment(int valueStart, int valueEnd, Color color, uint width, uint outerPosition)
        {
            // No check that valueStart is at most valueEnd, so a reversed range is stored as
            // given.
            this.mValueStart = valueStart;
            // Equal start and end values are kept, so a segment may cover an empty range.
            this.mValueEnd = valueEnd;
            // The color's own alpha is kept as passed; ColorAlpha stays at its default of 204
            // unless a later overload sets it.
            this.mColor = color;
            // Width and outer position are unsigned, so negative values cannot reach these fields;
            // no upper bound is enforced.
            this.mWidth = width;
            this.mOuterPosition = outerPosition;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegment" /> class.
        /// </summary>
        /// <param name="valueStart">The start of value.</param>
        /// <param name="valueEnd">The end of value.</param>
        /// <param name="color">The color.</param>
        /// <param name="colorAlpha">The color alpha.</param>
        /// <param name="width">The width.</param>
        /// <param name="outerPosition">The outer position.</param>
        public ColorSegment(int valueStart, int valueEnd, Color color, byte colorAlpha, uint width, uint outerPosition) :
            this(valueStart, valueEnd, color, width, outerPosition)
        {
            // Runs after the chained constructor, so this alpha replaces the default 204 (0.8f *
            // 255 = 204.0, cast to byte).
            this.mColorAlpha = colorAlpha;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegment" /> class.
        /// </summary>
        /// <param name="valueStart">The start of value.</param>
        /// <param name="valueEnd">The end of value.</param>
        /// <param name="color">The color.</param>
        /// <param name="colorAlpha">The color alpha.</param>
        /// <param name="width">The width.</param>
        /// <param name="outerPosition">The outer position.</param>
        /// <param name="visible">If set to <c>true</c> [visible].</param>
        public ColorSegment(int valueStart, int valueEnd, Color color, byte colorAlpha, uint width, uint outerPosition, bool visible) :
            this(valueStart, valueEnd, color, colorAlpha, width, outerPosition)
        {
            // Set last, after both chained constructors have filled every other field.
            this.mVisible = visible;
        }

        /// <summary>
        /// Gets or sets the visibility of color segment.
        /// </summary>
        /// <value>The visible.</value>
        [Category("UI Control")]
        [Description("Gets or sets visibility of color segment.")]
        public bool Visible
        {
            get
            {
                return this.mVisible;
            }

            set
            {
                this.mVisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the color of segment.
        /// </summary>
        /// <value>The color.</value>
        [Category("UI Control")]
        [Description("Gets or sets color of segment.")]
        public Color Color
        {
            get
            {
                return this.mColor;
            }

            set
            {
                // The color and ColorAlpha are stored apart, so changing Color here does not alter
                // ColorAlpha.
                this.mColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the color alpha of segment.
        /// </summary>
        /// <value>The color alpha.</value>
        [Category("UI Control")]
        [Description("Gets or sets color alpha of segment.")]
        public byte ColorAlpha
        {
            get
            {
                return this.mColorAlpha;
            }

            set
            {
                // Any byte is accepted; 0 is fully transparent and 255 fully opaque.
                this.mColorAlpha = value;
            }
        }

        /// <summary>
        /// Gets or sets start of value.
        /// </summary>
        /// <value>The start of value.</value>
        [Category("UI Control")]
        [Description("Gets or sets start of value.")]
        public int ValueStart
        {
            get
            {
                return this.mValueStart;
            }

            set
            {
                // Not checked against ValueEnd, so the two can be set in any order and may cross.
                this.mValueStart = value;
            }
        }

        /// <summary>
        /// Gets or sets the end of value.
        /// </summary>
        /// <value>The end of value.</value>
        [Category("UI Control")]
        [Description("Gets or sets end of value.")]
        public int ValueEnd
        {
            get
            {
                return this.mValueEnd;
            }

            set
            {
                // No clamping against ValueStart; a caller can leave ValueEnd below ValueStart.
                this.mValueEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets the outer position of segment.
        /// </summary>
        /// <value>The outer position.</value>
        [Category("UI Control")]
        [Description("Gets or sets outer position of segment.")]
        public uint OuterPosition
        {
            get
            {
                return this.mOuterPosition;
            }

            set
            {
                // Stored as given with no bound, so it can exceed the gauge radius.
                this.mOuterPosition = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of segment.
        /// </summary>
        /// <value>The width.</value>
        [Category("UI Control")]
        [Description("Gets or sets width of segment.")]
        public uint Width
        {
            get
            {
                return this.mWidth;
            }

            set
            {
                // Zero is accepted here, unlike HeightPercent on the linear segment, which raises
                // 0 to 1.
                this.mWidth = value;
            }
        }
    }
}
