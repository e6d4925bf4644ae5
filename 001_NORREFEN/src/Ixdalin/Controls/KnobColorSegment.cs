namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The knob color segment class.
    /// </summary>
    [Serializable]
    public class KnobColorSegment
    {
        /// <summary>
        /// Internal visible member.
        /// </summary>
        private bool mVisible = true;

        /// <summary>
        /// Internal color member.
        /// </summary>
        private Color mColor = Color.Green;

        /// <summary>
        /// Internal fill color alpha member.
        /// </summary>
        private byte mColorAlpha = (byte)(0.8f * 255);

        /// <summary>
        /// Internal start value member.
        /// </summary>
        private double mStartValue = 0.0d;

        /// <summary>
        /// Internal end value member.
        /// </summary>
        private double mEndValue = 1.0d;

        /// <summary>
        /// Initializes a new instance of the <see cref="KnobColorSegment" /> class.
        /// </summary>
        public KnobColorSegment()
        {
        }

        /// <summary>
        /// Gets or sets the visibility of knob color segment.
        /// </summary>
        /// <value>The visible.</value>
        [Category("UI Control")]
        [Description("Gets or sets visibility of knob color segment.")]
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
        /// Gets or sets the color of segments.
        /// </summary>
        /// <value>The color.</value>
        [Category("UI Control")]
        [Description("Gets or sets color of segments.")]
        public Color Color
        {
            get
            {
                return this.mColor;
            }

            set
            {
                this.mColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the color alpha of segments.
        /// </summary>
        /// <value>The color alpha.</value>
        [Category("UI Control")]
        [Description("Gets or sets color alpha of segments.")]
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
        /// Gets or sets the start value.
        /// </summary>
        /// <value>The start value.</value>
        [Category("UI Control")]
        [Description("Gets or sets the start value.")]
        public double StartValue
        {
            get
            {
                return this.mStartValue;
            }

            set
            {
                // Not checked against EndValue; NaN and infinities are stored as given.
                this.mStartValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the end value.
        /// </summary>
        /// <value>The end value.</value>
        [Category("UI Control")]
        [Description("Gets or sets the end value.")]
        public double EndValue
        {
            get
            {
                return this.mEndValue;
            }

            set
            {
                // Not checked against StartValue, so the range may be reversed.
                this.mEndValue = value;
            }
        }
    }
}
