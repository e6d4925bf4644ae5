/*
 * Round-trips points, sizes and rectangles between System.Drawing and WPF geometry types through
 * TechnologyConverter, and checks that the integer values come back unchanged, a negative
 * coordinate included.
 */
using Xunit;

namespace NORREFEN.Tests.WindowsFormsIntegration
{
    // Colours and brushes live in WPF's PresentationCore, which Mono lacks; the geometry conversions
    // (WindowsBase) run here.
    public class TechnologyConverterTests
    {
        [Fact]
        public void ConvertsPointsSizesAndRectanglesBothWays()
        {
            // ToPoint is overloaded in both directions, and the argument's type picks the
            // overload.
            var wpf = TechnologyConverter.ToPoint(new System.Drawing.Point(3, -4));
            Assert.Equal(new System.Windows.Point(3, -4), wpf);
            Assert.Equal(new System.Drawing.Point(3, -4), TechnologyConverter.ToPoint(wpf));

            var size = TechnologyConverter.ToSize(new System.Drawing.Size(20, 10));
            Assert.Equal(new System.Drawing.Size(20, 10), TechnologyConverter.ToSize(size));

            var rect = TechnologyConverter.ToRectangle(new System.Drawing.Rectangle(1, 2, 30, 40));
            Assert.Equal(new System.Drawing.Rectangle(1, 2, 30, 40), TechnologyConverter.ToRectangle(rect));
        }
    }
}
