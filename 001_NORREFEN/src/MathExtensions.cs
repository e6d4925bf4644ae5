using System;

namespace NORREFEN
{
    public static class MathExtensions
    {
        /// <summary>
        /// Limits value to the range minimum..maximum; for example Clamp(150, 0, 100) gives 100.
        /// </summary>
        public static T Clamp<T>(T value, T minimum, T maximum) where T : IComparable<T>
        {
            if (value.CompareTo(minimum) < 0)
            {
                return minimum;
            }
            if (value.CompareTo(maximum) > 0)
            {
                return maximum;
            }
            return value;
        }

        /// <summary>
        /// The smallest and largest value of a table; NaN entries are skipped, and a table without
        /// numbers gives NaN for both.
        /// </summary>
        public static void MinMax(this double[,] values, out double minimum, out double maximum)
        {
            minimum = double.NaN;
            maximum = double.NaN;
            foreach (double value in values)
            {
                if (double.IsNaN(value))
                {
                    continue;
                }
                if (double.IsNaN(minimum) || value < minimum)
                {
                    minimum = value;
                }
                if (double.IsNaN(maximum) || value > maximum)
                {
                    maximum = value;
                }
            }
        }
    }
}
