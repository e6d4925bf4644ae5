using System;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Divides a scale from Minimum to Maximum into intervals and maps them onto a drawing range
    /// (degrees of a round scale or pixels of a straight one). The labels are the scale values
    /// times Factor. When Interval does not divide the range, the last interval is shorter.
    /// </summary>
    internal sealed class AutoScaler
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; } = 100;

        /// <summary>Step between two major ticks, in scale units.</summary>
        public double Interval { get; set; } = 10;

        public int DecimalPlaces { get; set; }

        /// <summary>Factor from scale values to label values; 0 counts as 1.</summary>
        public double Factor { get; set; } = 1;

        /// <summary>Length of the whole scale on screen.</summary>
        public double DrawingRange { get; set; }

        /// <summary>Smallest distance on screen between two ticks that DoAutoScale allows.</summary>
        public double DrawingIntervalMinimum { get; set; }

        private double Range
        {
            get { return Maximum - Minimum; }
        }

        private double LabelFactor
        {
            get { return Factor == 0 ? 1 : Math.Abs(Factor); }
        }

        public int IntervalCount
        {
            get
            {
                if (Range <= 0)
                    return 0;
                if (Interval <= 0)
                    return 1;
                // A rest below a millionth of an interval is rounding noise, not a short interval.
                return (int)Math.Min(10000, Math.Ceiling(Range / Interval - 1e-6));
            }
        }

        /// <summary>
        /// Picks the smallest interval of 1, 2 or 5 times a power of ten (in label units) whose
        /// ticks are at least DrawingIntervalMinimum apart, and the decimal places it needs.
        /// </summary>
        public void DoAutoScale()
        {
            if (Range <= 0 || DrawingRange <= 0)
            {
                Interval = Range;
                DecimalPlaces = 0;
                return;
            }
            double maxCount = Math.Max(1, Math.Floor(DrawingRange / Math.Max(1, DrawingIntervalMinimum)));
            double raw = Range * LabelFactor / maxCount;
            double power = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double step = power;
            foreach (double m in new[] { 1.0, 2.0, 5.0, 10.0 })
            {
                step = m * power;
                if (step >= raw * (1 - 1e-9))
                    break;
            }
            Interval = step / LabelFactor;
            DecimalPlaces = Math.Max(0, -(int)Math.Floor(Math.Log10(step) + 1e-9));
        }

        /// <summary>Position of tick i on screen, from 0 to DrawingRange.</summary>
        public double GetDrawingInterval(int i)
        {
            if (Range <= 0)
                return 0;
            return Math.Min(Offset(i), Range) / Range * DrawingRange;
        }

        /// <summary>Label value of tick i.</summary>
        public double GetInterval(int i)
        {
            return (Minimum + Math.Min(Offset(i), Range)) * (Factor == 0 ? 1 : Factor);
        }

        private double Offset(int i)
        {
            return Interval <= 0 ? (i > 0 ? Range : 0) : i * Interval;
        }
    }
}
