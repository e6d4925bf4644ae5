/*
 * WPF helpers that search the visual and logical trees for an element of a given type, pick a
 * segment count that splits an axis range into round steps, and derive inverted or black-or-white
 * contrast colours.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace NORREFEN.Ixdalin.XamlControls
{
    internal static class Helper
    {
        /// <summary>
        /// Depth-first: the reference itself wins, then each child in order, descending fully into
        /// one child before trying the next sibling; returns null when nothing matches.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject reference) where T : DependencyObject
        {
            // Is the reference itself ... !
            if (reference is T)
            {
                return reference as T;
            }
            for (int count = 0; count < VisualTreeHelper.GetChildrenCount(reference); count++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(reference, count);
                if (child != null && child is T)
                {
                    // Found the wanted visual child.
                    return child as T;
                }
                T resultOfRecursiveCall = Helper.FindVisualChild<T>(child);
                if (resultOfRecursiveCall != null)
                {
                    // Recursion succeeded.
                    return resultOfRecursiveCall;
                }
            }
            // No recursion found anythings ...
            return null;
        }

        public static T FindLogicalParent<T>(DependencyObject reference) where T : DependencyObject
        {
            // Climbs the logical tree and returns the reference itself if it is a T, else the
            // first T ancestor, or null at the root.
            while (reference != null && !(reference is T))
            {
                reference = LogicalTreeHelper.GetParent(reference);
            }
            return (T)reference;
        }

        public static T FindVisualParent<T>(DependencyObject reference) where T : DependencyObject
        {
            // Same climb as FindLogicalParent, over the visual tree.
            while (reference != null && !(reference is T))
            {
                reference = VisualTreeHelper.GetParent(reference);
            }
            return (T)reference;
        }

        private static int CalculateAxisSegments(double minimum, double maximum)
        {
            // Tries 3 to 19 segments and returns the first whose step is a round value, or -1 when
            // none is.
            for (int test = 3; test < 20; test++)
            {
                if (CheckAxisSegements(minimum, maximum, test))
                {
                    return test;
                }
            }
            return -1;
        }

        private static bool CheckAxisSegements(double minimum, double maximum, int segments)
        {
            double steps = (maximum - minimum) / segments;
            int value = 0;
            // Stripping the point, zeros and sign leaves the significant digits, accepted only as
            // 1, 2 or 5: range 0..100 fails at 3 (33.33… overflows Int32), fails at 4 (25) and
            // passes at 5 (20 becomes 2).
            string stringValue = steps.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace(".", "").Replace("0", "").Replace("-", "");
            if (Int32.TryParse(stringValue, out value))
            {
                return (value == 1 || value == 2 || value == 5);
            }
            return false;
        }

        public static Color ComplementaryColor(Color color)
        {
            // Inverts each colour channel and keeps alpha, so (255, 128, 0) becomes (0, 127, 255).
            return Color.FromArgb(color.A, (byte)(255 - color.R), (byte)(255 - color.G), (byte)(255 - color.B));
        }

        public static Color ContrastColor(Color color)
        {
            const double epsilon = 0.5;
            // Grey is one minus the weighted luminance, so light colours fall below 0.5 and get
            // black, dark ones get white; alpha is kept.
            double grey = 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;
            byte greyi = (byte)0;
            if (grey < epsilon)
            {
                greyi = (byte)0;
            }
            else
            {
                greyi = (byte)255;
            }
            return Color.FromArgb(color.A, greyi, greyi, greyi);
        }
    }
}
