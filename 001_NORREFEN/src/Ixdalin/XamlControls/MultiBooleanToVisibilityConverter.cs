/*
 * Multi-binding converter that combines bound values with AND or OR, chosen by the converter
 * parameter, and shows the target when the result is true, collapsing it otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Converts multiple boolean values to <see cref="Visibility" />.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class MultiBooleanToVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return DependencyProperty.UnsetValue;
            }
            string parameterString = parameter as string;
            if (String.IsNullOrEmpty(parameterString))
            {
                // A null value array, or a parameter that is missing or neither "and" nor "or" in
                // any case, yields UnsetValue so the binding falls back.
                return DependencyProperty.UnsetValue;
            }

            // Anything that is not a boolean counts as false, so {true, "x"} is Visible under "or"
            // and Collapsed under "and".
            Func<object, bool> booleanCast = x => x is Boolean && (bool)x;
            bool ret = false;
            if (String.Compare("and", parameterString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                // With an empty array "and" gives Visible and "or" gives Collapsed.
                ret = values.All(booleanCast);
            }
            else if (String.Compare("or", parameterString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                ret = values.Any(booleanCast);
            }
            else
            {
                return DependencyProperty.UnsetValue;
            }

            if (ret)
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
