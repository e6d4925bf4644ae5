/*
 * Lets the WinForms color picker edit WPF brushes and colors. The value is converted to a
 * System.Drawing color with TechnologyConverter, edited by the base ColorEditor, and converted
 * back. A solid, linear or radial gradient brush comes back as a new brush of the same kind, built
 * from the single chosen color. A plain WPF color comes back as a color, and any other value is
 * returned unchanged. PaintValue converts the same way so the swatch shows the current color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Media;

using Color = System.Windows.Media.Color;
using Brush = System.Windows.Media.Brush;

namespace NORREFEN.Controls.Editors
{
    public class WPFColorEditor : ColorEditor
    {
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            Brush brush = value as Brush;

            if (brush != null)
            {
                Color color = EditColor(context, provider, TechnologyConverter.ToColor(brush));

                if (value is SolidColorBrush)
                {
                    return new SolidColorBrush(color);
                }

                if (value is LinearGradientBrush)
                {
                    // Both stops get the chosen color with an angle of 0, so any earlier gradient
                    // is replaced by a uniform fill.
                    return new LinearGradientBrush(color, color, 0);
                }

                if (value is RadialGradientBrush)
                {
                    return new RadialGradientBrush(color, color);
                }
            }
            else if (value is Color)
            {
                return EditColor(context, provider, TechnologyConverter.ToColor((Color)value));
            }

            return value;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            System.Drawing.Color value = System.Drawing.Color.Empty;
            Brush brush = e.Value as Brush;

            if (brush != null)
            {
                value = TechnologyConverter.ToColor(brush);
            }
            else if (e.Value is Color)
            {
                value = TechnologyConverter.ToColor((Color)e.Value);
            }

            base.PaintValue(new PaintValueEventArgs(e.Context, value, e.Graphics, e.Bounds));
        }

        private Color EditColor(ITypeDescriptorContext context, IServiceProvider provider, System.Drawing.Color colorToEdit)
        {
            object edited = base.EditValue(context, provider, colorToEdit);

            return TechnologyConverter.ToColor((System.Drawing.Color)edited);
        }
    }
}
