/*
 * One-way binding converter that returns a copy of a linear gradient brush rotated by 180 degrees.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace NORREFEN.Ixdalin.XamlControls
{
    /// <summary>
    /// Rotates the <see cref="System.Windows.Media.LinearGradientBrush" />.
    /// </summary>
    [ValueConversion(typeof(LinearGradientBrush), typeof(LinearGradientBrush))]
    public class LinearGradientBrushRotator : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Cloning leaves the bound brush unchanged and yields a modifiable copy even when the
            // source is frozen.
            LinearGradientBrush rotatedBrush = ((LinearGradientBrush)value).Clone();
            rotatedBrush.Transform = new RotateTransform(180);
            return rotatedBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings are supported; converting back throws.
            throw new NotImplementedException();
        }
    }
}
