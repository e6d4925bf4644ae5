/*
 * Drives the action-list context menus of several controls without showing them. Open calls the
 * strip's protected OnOpening through reflection, and that call is where the entries get built.
 * Find and Item then search the resulting item tree by name. Each test opens the menu before
 * looking anything up, because no entries exist until then. It then edits an entry and checks that
 * the control's property or event followed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.Controls;
using NORREFEN.Ixdalin.Controls;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // Action-list menus: opening builds an editor per property, and each editor writes back.
    [Collection("WinForms")]
    public class B_ContextMenuTests
    {
        /// <summary>
        /// Returns false when the opening handler set Cancel, meaning the menu refused to open. The
        /// control's ContextMenuStrip must be an ActionListContextMenuStrip, or the reflected call
        /// fails.
        /// </summary>
        private static bool Open(Control control)
        {
            var e = new CancelEventArgs();
            typeof(ActionListContextMenuStrip).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control.ContextMenuStrip, new object[] { e });
            return !e.Cancel;
        }

        /// <summary>
        /// Searches depth first: an item contributes itself if its Name matches, followed by any
        /// matches inside its drop-down. Entries nested in submenus are therefore found, and the
        /// result may hold several items.
        /// </summary>
        private static ToolStripItem[] Find(ToolStripItemCollection items, string name)
        {
            return items.Cast<ToolStripItem>().SelectMany(i => (i.Name == name ? new[] { i } : new ToolStripItem[0])
                .Concat(i is ToolStripDropDownItem d ? Find(d.DropDownItems, name) : new ToolStripItem[0])).ToArray();
        }

        private static T Item<T>(Control control, string name) where T : ToolStripItem
        {
            // Single throws unless exactly one item of type T carries the name, so a missing or
            // duplicate entry fails the test here.
            return Find(control.ContextMenuStrip.Items, name).OfType<T>().Single();
        }

        [Fact]
        public void NumericEntriesWriteTheirValueAfterTheMenusValidation()
        {
            var gauge = new Gauge();
            Assert.True(Open(gauge));
            var max = Item<ToolStripDescribedNumericBox>(gauge, "ScaleMax");
            Assert.Equal(gauge.ScaleMax, max.Value);
            // Typing into the numeric box is enough to write the value back; no separate commit
            // step is called before both values are checked.
            max.NumericBox.Text = "250";
            Assert.Equal(250, max.NumericBox.Value);
            Assert.Equal(250, gauge.ScaleMax);

            // -5 lies below ScaleMin, and the test expects the value to land at ScaleMin + 1,
            // keeping the maximum above the minimum in both the editor and the gauge.
            max.NumericBox.Text = "-5";
            Assert.Equal(gauge.ScaleMin + 1, max.NumericBox.Value);
            Assert.Equal(gauge.ScaleMin + 1, gauge.ScaleMax);
            Assert.NotNull(Find(gauge.ContextMenuStrip.Items, "ShowWizard").Single());
        }

        [Fact]
        public void EnumBoolAndColourEntriesSetTheirProperties()
        {
            var display = new DotMatrixDisplay();
            using (B_DisplayTests.Host(display))
            {
                Assert.True(Open(display));
                var scheme = Item<ToolStripDescribedComboBox>(display, "ColorScheme");
                Assert.Equal(ColorSchemes.Default, scheme.Value);
                // The combo lists the enum names as strings, so selecting "Lcd" must be converted
                // to ColorSchemes.Lcd on the display.
                scheme.ComboBox.SelectedItem = "Lcd";
                Assert.Equal(ColorSchemes.Lcd, display.ColorScheme);

                Item<ToolStripMenuItemPersistent>(display, "AlarmBlinking").PerformClick();
                Assert.True(display.AlarmBlinking);

                var colour = Item<ToolStripColorPicker>(display, "PanelBackColor");
                // The colour entry's first drop-down item hosts the ColorPicker. The click at (10,
                // 10) is expected to pick LightSlateGray, compared by ARGB so that named and
                // unnamed colours still match.
                var picker = (ColorPicker)((ToolStripControlHost)colour.DropDownItems[0]).Control;
                typeof(ColorPicker).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picker, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0) });
                Assert.Equal(picker.Color, display.PanelBackColor);
                Assert.Equal(Color.LightSlateGray.ToArgb(), display.PanelBackColor.ToArgb());
            }
        }

        [Fact]
        public void MenusStayShutWithoutSettingsAndMethodEntriesCallTheControl()
        {
            var field = new DescribedNumericUpDown { SettingsVisible = false };
            // With settings hidden, the opening is cancelled and no entries are built at all.
            Assert.False(Open(field));
            Assert.Equal(0, field.ContextMenuStrip.Items.Count);

            field.SettingsVisible = true;
            Assert.True(Open(field));
            int resets = 0;
            field.ResetIncrement += delegate { resets++; };
            // Method entries are named after the method they call, and one click must raise
            // ResetIncrement exactly once.
            Item<ToolStripMenuItem>(field, "OnResetIncrement").PerformClick();
            Assert.Equal(1, resets);
            Assert.Empty(Find(field.ContextMenuStrip.Items, "AlarmLow"));

            var knob = new Knob();
            Assert.True(Open(knob));
            Assert.Single(Find(knob.ContextMenuStrip.Items, "ShowWizard"));
            // && stops at the first control whose menu refuses to open, so this line only checks
            // that each type builds its menu without being cancelled.
            Assert.True(Open(new DescribedTextBox()) && Open(new DescribedComboBox()) && Open(new DescribedNumericBox()) && Open(new MeasurementList()) && Open(new NORREFEN.Ixdalin.Controls.Button()));
        }
    }
}
