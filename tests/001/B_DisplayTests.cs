/*
 * Shows display controls on a real form and checks them in two ways: the events they raise when a
 * value crosses an alarm limit, and the pixels they paint. Host builds and shows the form, and the
 * other test classes reuse it as the disposable host for their own controls. Count grabs the
 * painted control from the screen and counts the pixels that match a predicate, while Near
 * compares colours with a small tolerance. Most pixel checks are thresholds rather than exact
 * counts, so differences in fonts and antialiasing do not break them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using NORREFEN.Ixdalin.Designer;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // Display controls on a shown form: values, alarms and what is painted.
    [Collection("WinForms")]
    public class B_DisplayTests
    {
        /// <summary>
        /// Returns the form so callers can dispose it in a using block. DoEvents lets the show and
        /// first paint messages run before the test touches the controls.
        /// </summary>
        internal static Form Host(params Control[] controls)
        {
            var form = new Form { ClientSize = new Size(400, 300) };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        internal static int Count(Control control, Func<Color, bool> match)
        {
            // Read back from the screen: headered controls paint in child panels.
            control.FindForm().Activate();
            // Refresh paints synchronously and DoEvents flushes the pending paints of child
            // panels, so the screen copy below sees the current value rather than the previous
            // one.
            control.Refresh();
            Application.DoEvents();
            using (var bmp = new Bitmap(control.Width, control.Height))
            {
                using (var g = Graphics.FromImage(bmp))
                    g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, control.Size);
                // Walks the pixels one by one with GetPixel; this is slow, but the controls are at
                // most a few hundred pixels on a side.
                int n = 0;
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                        if (match(bmp.GetPixel(x, y)))
                            n++;
                return n;
            }
        }

        private static bool Near(Color a, Color b)
        {
            // Each channel must differ by less than 8, which absorbs antialiasing and colour
            // rounding. Alpha is ignored.
            return Math.Abs(a.R - b.R) < 8 && Math.Abs(a.G - b.G) < 8 && Math.Abs(a.B - b.B) < 8;
        }

        [Fact]
        public void GaugesRaiseAlarmsOnlyForValuesBeyondTheLimitsAndDrawTheirScale()
        {
            var gauge = new Gauge { Size = new Size(200, 200), AlarmHigh = 80, AlarmLow = 10 };
            var linear = new GaugeLinear { Size = new Size(200, 80), Location = new Point(200, 0), AlarmHigh = 80 };
            using (Host(gauge, linear))
            {
                var alarms = new List<LimitEventArgs>();
                gauge.AlarmCalling += (s, e) => alarms.Add(e);
                linear.AlarmCalling += (s, e) => alarms.Add(e);
                gauge.Value = 50;
                linear.Value = 50;
                // 50 is inside both ranges, so no event is raised.
                Assert.Empty(alarms);
                gauge.Value = 90;
                gauge.Value = 5;
                linear.Value = 95;
                // Events arrive in call order: 90 is above the gauge's high of 80, 5 is below its
                // low of 10, and 95 is above the linear gauge's high of 80. The linear gauge has
                // no low limit set.
                Assert.Equal(new[] { true, false, true }, alarms.Select(a => a.HighViolation));
                // Dark pixels stand for the drawn scale marks and numbers; the linear gauge is
                // smaller, hence its lower threshold.
                Assert.True(Count(gauge, c => c.GetBrightness() < 0.3) > 50);
                Assert.True(Count(linear, c => c.GetBrightness() < 0.3) > 20);
            }
        }

        [Fact]
        public void SevenSegmentDisplayReportsAlarmsAndDrawsItsDigits()
        {
            var display = new SevenSegmentDisplay { Size = new Size(200, 80), AlarmHigh = 100 };
            using (Host(display))
            {
                var alarms = new List<LimitEventArgs>();
                display.AlarmCalling += (s, e) => alarms.Add(e);
                display.Value = 42;
                display.Value = 120;
                display.Value = 120;
                // Setting the same out-of-range value twice raises only one alarm, so the event
                // fires once per value and not once per assignment.
                Assert.Single(alarms);
                Assert.Equal(120, alarms[0].Value);
                Assert.True(Count(display, c => Near(c, display.ActiveColor)) > 20);
            }
        }

        [Fact]
        public void SevenSegmentDisplayShowsAValueWiderThanItsDigitsAsNines()
        {
            // 3 digits, 1 decimal: 1234.5 does not fit and 3e9 is beyond the int range.
            var display = new SevenSegmentDisplay { NumberOfSegments = 3, DecimalPlaces = 1 };
            // Sets the value and redraws the value bitmap through the non-public DrawValue. It
            // then counts the nearly opaque, active-coloured pixels in the ImageValue field, so no
            // form is needed.
            Func<double, int> lit = value =>
            {
                display.Value = value;
                typeof(SevenSegmentDisplay).GetMethod("DrawValue", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(display, null);
                var image = (Bitmap)typeof(SevenSegmentDisplay).GetField("ImageValue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(display);
                int n = 0;
                for (int x = 0; x < image.Width; x++)
                    for (int y = 0; y < image.Height; y++)
                        if (image.GetPixel(x, y).A > 200 && Near(image.GetPixel(x, y), display.ActiveColor))
                            n++;
                return n;
            };
            // With 3 digits and 1 decimal place, 99.9 is the largest value that can be shown, so
            // its lit count is the reference for the all-nines pattern.
            int nines = lit(99.9);
            // A value that fits must light a different set of segments, or the comparisons below
            // would prove nothing.
            Assert.NotEqual(nines, lit(12.3));
            Assert.Equal(nines, lit(1234.5));
            Assert.Equal(nines, lit(3e9));
        }

        [Fact]
        public void DotMatrixDisplayLightsDotsInTheSchemeColourAndAlarmColour()
        {
            var display = new DotMatrixDisplay { Size = new Size(240, 90), NumberOfSegments = 4, DecimalPlaces = 1, AlarmHigh = 50 };
            using (Host(display))
            {
                int alarms = 0;
                display.AlarmCalling += delegate { alarms++; };
                display.Value = 12.5;
                // 12.5 is below the AlarmHigh of 50, and the test expects its dots to be drawn in
                // yellow.
                int lit = Count(display, c => Near(c, Color.Yellow));
                Assert.True(lit > 20);
                display.Value = 88.8;
                Assert.Equal(1, alarms);
                // 88.8 raises the alarm, so the lit dots switch to red and no yellow remains.
                Assert.True(Count(display, c => Near(c, Color.Red)) > lit);
                Assert.Equal(0, Count(display, c => Near(c, Color.Yellow)));
                display.Value = 12345;
                display.ColorScheme = ColorSchemes.Green;
                // 12345 stays above the limit, so switching the scheme to Green still leaves dots
                // in the alarm red.
                Assert.True(Count(display, c => Near(c, Color.Red)) > 0);
            }
        }

        [Fact]
        public void LabelAndPictureBoxShowTheirContent()
        {
            var label = new NORREFEN.Ixdalin.Controls.Label { Size = new Size(150, 40), Text = "Speed", FontAutoSize = true, ForeColor = Color.Blue };
            var image = new Bitmap(8, 8);
            using (var g = Graphics.FromImage(image))
                g.Clear(Color.Lime);
            var picture = new NORREFEN.Ixdalin.Controls.PictureBox { Size = new Size(60, 60), Location = new Point(200, 0), Image = new NSCImage(image, "lime.png") };
            using (Host(label, picture))
            {
                // Blue text shows up as pixels with a strong blue channel and a weak red one.
                Assert.True(Count(label, c => c.B > 200 && c.R < 80) > 10);
                Assert.True(Count(picture, c => Near(c, Color.Lime)) > 1000);
                // ToString of the NSCImage returns the name it was created with.
                Assert.Equal("lime.png", picture.Image.ToString());
            }
        }

        [Fact]
        public void ContainerPanelsTakeAnyControlButListPanelsOnlyDescribedFields()
        {
            var container = new NORREFEN.Ixdalin.Controls.Container { Size = new Size(200, 150) };
            var list = new MeasurementList { Size = new Size(200, 150), Location = new Point(200, 0) };
            using (Host(container, list))
            {
                var inContainer = (IParentControlDesigner)container.Panel;
                var inList = (IParentControlDesigner)list.Panel;
                // The container panel accepts any control type and free positioning. The list
                // panel accepts only described fields and does not allow the child order to be
                // changed.
                Assert.True(inContainer.CanParent(typeof(System.Windows.Forms.TextBox)));
                Assert.True(inContainer.AllowSetLocation);
                Assert.False(inList.CanParent(typeof(System.Windows.Forms.TextBox)));
                Assert.True(inList.CanParent(typeof(DescribedTextBox)));
                Assert.False(inList.AllowSetChildIndex);
                container.Panel.Controls.Add(new System.Windows.Forms.TextBox());
                // Adding a plain TextBox to the list panel at run time is refused with an
                // ArgumentException, not only in the designer.
                Assert.Throws<ArgumentException>(() => list.Panel.Controls.Add(new System.Windows.Forms.TextBox()));
                Assert.Same(container.Panel, ((IControlDesignerContainer)container).PrimaryDesigner);
            }
        }

        [Fact]
        public void DoubleSplitContainerReportsTheThirdSplitterWhereItIsSet()
        {
            var split = new NORREFEN.Controls.DoubleSplitContainer { Size = new Size(400, 200) };
            using (Host(split))
            {
                split.SplitterDistance2 = 150;
                split.SplitterDistance3 = 300;
                // With distances of 150 and 300, the third splitter is expected at 150 +
                // SplitterWidth + 150, which is 300 shifted right by one splitter width.
                Assert.Equal(150 + split.SplitterWidth + 150, split.SplitterRectangle3.X);
                split.Panel1Collapsed = true;
                split.Panel2Collapsed = true;
                split.SplitterDistance3 = 100;
                // With both panels collapsed, the setter must still keep 100 rather than move it.
                Assert.Equal(100, split.SplitterDistance3);
            }
        }
    }
}
