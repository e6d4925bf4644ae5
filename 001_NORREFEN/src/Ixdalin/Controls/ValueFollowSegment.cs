namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;

    /// <summary>
    /// The value follow segment class.
    /// </summary>
    [Serializable]
    public class ValueFollowSegment
    {
        /// <summary>
        /// Internal segment member.
        /// </summary>
        private uint mEndFollowSegment = 19;

        /// <summary>
        /// Internal fill color1 member.
        /// </summary>
        private Color mFillColor1 = Color.White;

        /// <summary>
        /// Internal fill color2 member.
        /// </summary>
        private Color mFillColor2 = Color.Orange;

        /// <summary>
        /// Internal fill color alpha member.
        /// </summary>
        private byte mFillColorAlpha = (byte)(0.8f * 255);

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueFollowSegment" /> class.
        /// </summary>
        public ValueFollowSegment()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueFollowSegment" /> class.
        /// </summary>
        /// <param name="fillColor1">The fill color1.</param>
        /// <param name="fillColor2">The fill color2.</param>
        /// <param name="endSegment">The end segment.</param>
        public ValueFollowSegment(
            Color fillColor1,
            Color fillColor2,
            uint endSegment)
        {
            this.mFillColor1 = fillColor1;
            this.mFillColor2 = fillColor2;
            // Stored directly, so an endSegment of 0 bypasses the setter's minimum of 1.
            this.mEndFollowSegment = endSegment;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueFollowSegment" /> class.
        /// </summary>
        /// <param name="fillColor1">The fill color1.</param>
        /// <param name="fillColor2">The fill color2.</param>
        /// <param name="endSegment">The end segment.</param>
        /// <param name="colorSegmentAlpha">The color segment alpha.</param>
        public ValueFollowSegment(
            Color fillColor1,
            Color fillColor2,
            uint endSegment,
            byte colorSegmentAlpha) :
            this(fillColor1, fillColor2, endSegment)
        {
            // Replaces the default fill alpha of 204 after both colors and the end segment are
            // set.
            this.mFillColorAlpha = colorSegmentAlpha;
        }

        /// <summary>
        /// Gets or sets the end follow segment.
        /// </summary>
        /// <value>The end follow segment.</value>
        [Category("UI Control")]
        [Description("Gets or sets the end follow segment.")]
        public uint EndFollowSegment
        {
            get
            {
                return this.mEndFollowSegment;
            }

            set
            {
                // The value is assigned first and then raised, so for a uint only 0 changes, and
                // it becomes 1.
                this.mEndFollowSegment = value;
                // Because the type is uint, the only value below 1 is 0.
                if (this.mEndFollowSegment < 1)
                {
                    this.mEndFollowSegment = 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets the first fill color.
        /// </summary>
        /// <value>The first fill color.</value>
        [Category("UI Control")]
        [Description("Gets or sets the first fill color.")]
        public Color FillColor1
        {
            get
            {
                return this.mFillColor1;
            }

            set
            {
                this.mFillColor1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the second fill color.
        /// </summary>
        /// <value>The second fill color.</value>
        [Category("UI Control")]
        [Description("Gets or sets the second fill color.")]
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
        /// Gets or sets alpha of fill color.
        /// </summary>
        /// <value>Alpha of fill color.</value>
        [Category("UI Control")]
        [Description("Gets or sets alpha of fill color.")]
        public byte FillColorAlpha
        {
            get
            {
                return this.mFillColorAlpha;
            }

            set
            {
                // Kept apart from both fill colors and not mixed into their own alpha channels.
                this.mFillColorAlpha = value;
            }
        }
    }
}
