using System;
using System.ComponentModel;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Class for capturing the minimum and maximum value of an axis.
    /// </summary>
    [Serializable]
    public class Axis
    {
        /// <summary>
        /// Set whenever a bound moves; nothing in this class clears it again.
        /// </summary>
        private bool mRangeChanged;

        // regular scaling
        private double mRegularMinimum;
        private double mRegularMaximum;

        // auto scaling
        private double mAutoScaleMinimum;
        private double mAutoScaleMaximum;

        // decimal places
        private int mDecimalPlaces;

        /// <summary>
        /// Constructor
        /// </summary>
        public Axis()
        {
            ResetScale();
            ResetDecimalPlaces();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RangeChanged { get { return this.mRangeChanged; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double RegularMinimum { get { return this.mRegularMinimum; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double RegularMaximum { get { return this.mRegularMaximum; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double AutoScaleMinimum { get { return this.mAutoScaleMinimum; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double AutoScaleMaximum { get { return this.mAutoScaleMaximum; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DecimalPlaces { get { return mDecimalPlaces; } }

        /// <summary>
        /// Gets the minimum value of the axis.
        /// </summary>
        /// <param name="autoScale">Flag to indicate whether autoscale enabled.</param>
        /// <returns>Minimum value of the axis.</returns>
        public double GetMinimum(bool autoScale)
        {
            // MaxValue means no auto-scale value has been recorded since the last reset, so fall
            // back to the regular minimum.
            if (autoScale && mAutoScaleMinimum != double.MaxValue)
            {
                return mAutoScaleMinimum;
            }
            else
            {
                return mRegularMinimum;
            }
        }

        /// <summary>
        /// Gets the maximum value of the axis.
        /// </summary>
        /// <param name="autoScale">Flag to indicate whether autoscale enabled.</param>
        /// <returns>Maximum value of the axis.</returns>
        public double GetMaximum(bool autoScale)
        {
            // MinValue means no auto-scale maximum has been recorded, so the regular maximum is
            // used.
            if (autoScale && mAutoScaleMaximum != double.MinValue)
            {
                return mAutoScaleMaximum;
            }
            else
            {
                return mRegularMaximum;
            }
        }

        /// <summary>
        /// Saves "regular" axis values, these values based entirely upon the raw
        /// values within the legend items of the axis.
        /// </summary>
        /// <param name="regularValue">value to be checked</param>
        public void RegularScale(double regularValue)
        {
            // Starting from MaxValue and MinValue, the first value sets both bounds and later
            // values only widen them.
            if (mRegularMinimum > regularValue)
            {
                this.mRegularMinimum = regularValue;
                this.mRangeChanged = true;
            }

            if (mRegularMaximum < regularValue)
            {
                this.mRegularMaximum = regularValue;
                this.mRangeChanged = true;
            }
        }

        /// <summary>
        /// Automatic axis scaling, autoscaling, does not include scaling from legend items.
        /// </summary>
        /// <param name="value">value to be checked</param>
        public void AutoScale(double value)
        {
            if (mAutoScaleMinimum > value)
            {
                this.mAutoScaleMinimum = value;
                this.mRangeChanged = true;
            }

            if (mAutoScaleMaximum < value)
            {
                this.mAutoScaleMaximum = value;
                this.mRangeChanged = true;
            }

            // A single value leaves the range with zero width; widen it by half the value on each
            // side, e.g. 4 gives 2 to 6 and -4 gives -6 to -2.
            if (mAutoScaleMinimum == mAutoScaleMaximum)
            {
                double scale = mAutoScaleMinimum / 2;

                // A lone zero would not widen at all, so fall back to a fixed spread of -1 to 1.
                if (scale == 0)
                {
                    scale = 1;
                }
                else if (scale < 0)
                {
                    scale *= -1;
                }

                this.mAutoScaleMinimum -= scale;
                this.mAutoScaleMaximum += scale;
                this.mRangeChanged = true;
            }
        }

        /// <summary>
        /// Resets all axis scales to their original values.
        /// </summary>
        public void ResetScale()
        {
            // Inverted sentinels make the first recorded value become both minimum and maximum;
            // until then the getters return these extremes. RangeChanged is left unchanged.
            mRegularMinimum = double.MaxValue;
            mRegularMaximum = double.MinValue;
            mAutoScaleMinimum = double.MaxValue;
            mAutoScaleMaximum = double.MinValue;
        }

        /// <summary>
        /// Set the decimal places
        /// </summary>
        /// <param name="decimalPlaces">decimal places that need to be checked</param>
        public void SetDecimalPlaces(int decimalPlaces)
        {
            // Keeps the largest count seen; smaller values never lower it until
            // ResetDecimalPlaces.
            if (mDecimalPlaces < decimalPlaces)
            {
                mDecimalPlaces = decimalPlaces;
            }
        }

        /// <summary>
        /// Reset the decimal places 
        /// </summary>
        public void ResetDecimalPlaces()
        {
            mDecimalPlaces = 0;
        }
    }
}
