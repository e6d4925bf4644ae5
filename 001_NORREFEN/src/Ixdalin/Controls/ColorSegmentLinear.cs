namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The color segment linear class.
    /// </summary>
    [Serializable]
    public class ColorSegmentLinear
    {
        /// <summary>
        /// Internal start of value member.
        /// </summary>
        private int mValueStart;

        /// <summary>
        /// Internal visible member.
        /// </summary>
        private bool mVisible = true;

        /// <summary>
        /// Internal first color member.
        /// </summary>
        private Color mFillColor1 = Color.Orange;

        /// <summary>
        /// Internal second color member.
        /// </summary>
        private Color mFillColor2 = Color.Orange;

        /// <summary>
        /// Internal color alpha member.
        /// </summary>
        private byte mColorAlpha = (byte)(0.8f * 255);

        /// <summary>
        /// Internal end of value member.
        /// </summary>
        private int mValueEnd = 20;

        /// <summary>
        /// Internal horizontal position member.
        /// </summary>
        private uint mHorizontalPositionPercent = 20;

        /// <summary>
        /// Internal height member.
        /// </summary>
        private uint mHeightPercent = 5; // default height in percent

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegmentLinear" /> class.
        /// </summary>
        public ColorSegmentLinear()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegmentLinear" /> class.
        /// </summary>
        /// <param name="valueStart">The start of value.</param>
        /// <param name="valueEnd">The end of value.</param>
        /// <param name="color">The color.</param>
        /// <param name="heightPercent">The height in percent.</param>
        /// <param name="horizontalPositionPercent">The horizontal position in percent.</param>
        public ColorSegmentLinear(int valueStart, int valueEnd, Color color, uint heightPercent, uint horizontalPositionPercent)
        {
            // Left at 0 by the default constructor, because this field has no initializer.
            this.mValueStart = valueStart;
            this.mValueEnd = valueEnd;
            // Both fill colors get the same value, so a segment made with this overload starts out
            // as one flat color.
            this.mFillColor1 = color;
            this.mFillColor2 = color;
            // Assigned to the field directly, so a 0 here skips the 0-to-1 rule that the
            // HeightPercent setter enforces.
            this.mHeightPercent = heightPercent;
            // Stored without a range check, so values above 100 are kept.
            this.mHorizontalPositionPercent = horizontalPositionPercent;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegmentLinear" /> class.
        /// </summary>
        /// <param name="valueStart">The start of value.</param>
        /// <param name="valueEnd">The end of value.</param>
        /// <param name="color">The color.</param>
        /// <param name="colorAlpha">The color alpha.</param>
        /// <param name="heightPercent">The height in percent.</param>
        /// <param name="horizontalPositionPercent">The horizontal position in percent.</param>
        public ColorSegmentLinear(int valueStart, int valueEnd, Color color, byte colorAlpha, uint heightPercent, uint horizontalPositionPercent) :
            this(valueStart, valueEnd, color, heightPercent, horizontalPositionPercent)
        {
            // Replaces the default alpha of 204 only after the chained constructor has run.
            this.mColorAlpha = colorAlpha;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorSegmentLinear" /> class.
        /// </summary>
        /// <param name="valueStart">The start of value.</param>
        /// <param name="valueEnd">The end of value.</param>
        /// <param name="color">The color.</param>
        /// <param name="colorAlpha">The color alpha.</param>
        /// <param name="heightPercent">The height in percent.</param>
        /// <param name="verticalPositionPercent">The vertical position in percent.</param>
        /// <param name="visible">If set to <c>true</c> [visible].</param>
        public ColorSegmentLinear(int valueStart, int valueEnd, Color color, byte colorAlpha, uint heightPercent, uint verticalPositionPercent, bool visible) :
            this(valueStart, valueEnd, color, colorAlpha, heightPercent, verticalPositionPercent)
        {
            // The seventh parameter is named verticalPositionPercent, but it is passed on into the
            // horizontal position field.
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
        /// Gets or sets the color1 of segment.
        /// </summary>
        /// <value>The color1.</value>
        [Category("UI Control")]
        [Description("Gets or sets color1 of segment.")]
        public Color FillColor1
        {
            get
            {
                return this.mFillColor1;
            }

            set
            {
                // FillColor1 and FillColor2 are separate, so setting one does not change the
                // other.
                this.mFillColor1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the color2 of segment.
        /// </summary>
        /// <value>The color2.</value>
        [Category("UI Control")]
        [Description("Gets or sets color2 of segment.")]
        public Color FillColor2
        {
            get
            {
                return this.mFillColor2;
            }

            set
            {
                this.mFillColor2 = value;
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
                // No check against ValueEnd, so the range may end up reversed.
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
                this.mValueEnd = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal position of segment in percent.
        /// </summary>
        /// <value>The horizontal position.</value>
        [Category("UI Control")]
        [Description("Gets or sets horizontal position of segment in percent.")]
        public uint HorizontalPosition
        {
            get
            {
                return this.mHorizontalPositionPercent;
            }

            set
            {
                // No 0-to-100 clamp is applied, even though the value is named as a percent.
                this.mHorizontalPositionPercent = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of segment in pixel not percent.
        /// </summary>
        /// <value>The height of segment.</value>
        [Category("UI Control")]
        [Description("Gets or sets height of segment in pixel not percent.")]
        public uint HeightPercent
        {
            get
            {
                return this.mHeightPercent;
            }

            set
            {
                // A height of 0 is raised to 1, so the setter never stores 0; the constructors
                // write the field directly and can still store 0.
                if (value == 0)
                {
                    value = 1;
                }

                this.mHeightPercent = value;
            }
        }
    }
}
