namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The color segment collection class.
    /// </summary>
    [Serializable]
    public class ColorSegmentCollection : ObservableCollection<ColorSegment>
    {
        /// <summary>
        /// Gets the minimum value start.
        /// </summary>
        /// <value>The minimum value start.</value>
        public int MinValueStart
        {
            get
            {
                // With no segments the result stays int.MaxValue, so callers must check Count
                // before using it as a range limit.
                int result = int.MaxValue;
                foreach (ColorSegment segment in this.Items)
                {
                    // Hidden segments are counted too, because Visible is not checked.
                    if (result > segment.ValueStart)
                    {
                        result = segment.ValueStart;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the maximum value end.
        /// </summary>
        /// <value>The maximum value end.</value>
        public int MaxValueEnd
        {
            get
            {
                // With no segments the result stays int.MinValue, so an empty collection gives
                // MinValueStart greater than MaxValueEnd.
                int result = int.MinValue;
                foreach (ColorSegment segment in this.Items)
                {
                    // Invisible segments still widen the range, since Visible is not checked.
                    if (result < segment.ValueEnd)
                    {
                        result = segment.ValueEnd;
                    }
                }

                return result;
            }
        }
    }
}
