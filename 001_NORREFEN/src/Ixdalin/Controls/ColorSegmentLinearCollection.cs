namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// The color segment linear collection class.
    /// </summary>
    [Serializable]
    public class ColorSegmentLinearCollection : ObservableCollection<ColorSegmentLinear>
    {
        /// <summary>
        /// Gets the minimum value start.
        /// </summary>
        /// <value>The minimum value start.</value>
        public int MinValueStart
        {
            get
            {
                // When the collection is empty this returns int.MaxValue; check Count first.
                int result = int.MaxValue;
                foreach (ColorSegmentLinear segment in this.Items)
                {
                    // Visibility is ignored, so hidden segments still set the minimum.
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
                // When the collection is empty this returns int.MinValue, so the minimum ends up
                // above the maximum.
                int result = int.MinValue;
                foreach (ColorSegmentLinear segment in this.Items)
                {
                    // Hidden segments also count toward the maximum.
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
