namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The knob color segment collection class.
    /// </summary>
    [Serializable]
    public class KnobColorSegmentCollection : ObservableCollection<KnobColorSegment>
    {
        /// <summary>
        /// Gets the minimum start value.
        /// </summary>
        /// <value>The minimum start value.</value>
        public double MinStartValue
        {
            get
            {
                // With no segments this returns double.MaxValue, so check Count first.
                double result = double.MaxValue;
                foreach (KnobColorSegment segment in this.Items)
                {
                    // Comparisons with NaN are false, so a NaN StartValue never becomes the
                    // minimum.
                    if (result > segment.StartValue)
                    {
                        result = segment.StartValue;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the maximum value end.
        /// </summary>
        /// <value>The maximum value end.</value>
        public double MaxEndValue
        {
            get
            {
                // Starts at double.MinValue, the most negative finite double, so an empty
                // collection gives a minimum above the maximum.
                double result = double.MinValue;
                foreach (KnobColorSegment segment in this.Items)
                {
                    // Comparisons with NaN are false, so a NaN EndValue is skipped; hidden
                    // segments still count.
                    if (result < segment.EndValue)
                    {
                        result = segment.EndValue;
                    }
                }

                return result;
            }
        }
    }
}
