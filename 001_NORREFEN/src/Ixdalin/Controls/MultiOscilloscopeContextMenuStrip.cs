/*
 * Builds the context menu for a MultiOscilloscope and carries out its commands. Besides the base
 * and design-time entries, it adds one text box per tab for editing tab headers and commands that
 * add tabs holding 1 to 16 oscilloscopes. It also adds a submenu that reuses the context menu of
 * the oscilloscope found under the menu's screen origin. That oscilloscope is kept in
 * WizardOscilloscope so that ShowWizard can act on it later.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    public sealed class MultiOscilloscopeContextMenuStrip : HeaderedRaceConControlContextMenuStrip
    {
        private MultiOscilloscope TypedControl;
        /// <summary>
        /// Assigned during the build from the selected tab's oscilloscope at the menu position; it
        /// can be null.
        /// </summary>
        private Oscilloscope WizardOscilloscope;

        public MultiOscilloscopeContextMenuStrip(MultiOscilloscope control)
            : base(control)
        {
            TypedControl = control;
        }

        protected override void BuildSortedActionList()
        {
            // Menu-Pfad: Unbenutzt verbergen
            if (!TypedControl.SettingsVisible)
                return;

            base.BuildSortedActionList();

            // Ab hier nur noch im Designer
            if (IsDesignerReadOnly)
                return;

            AddGroup("Format");
            AddProperty("PanelBackColor", "Background Color", "Format");

            // Tab header editing is built by hand rather than through AddProperty. Each box's Tag
            // holds its tab index for the TextChanged handler.
            if (TypedControl.Tabs.Count > 0)
            {
                // Keine Properties, hart coded:
                ToolStripMenuItem itemTabs = Helper.CreateToolStripMenuItem("Tabs Header");
                Items.Add(itemTabs);
                {
                    for (int index = 0; index < TypedControl.Tabs.Count; index++)
                    {
                        NORREFEN.Controls.ToolStripDescribedTextBox box = new NORREFEN.Controls.ToolStripDescribedTextBox("Tab " + index.ToString(CultureInfo.CurrentCulture));
                        // The cast requires each Header to hold a string or null; any other type
                        // throws here.
                        box.Text = (string)TypedControl.Tabs[index].Header;
                        box.Tag = index;
                        box.TextChanged += new EventHandler(ContextMenuTextBox_TextChanged);
                        itemTabs.DropDownItems.Add(box);
                    }
                }
            }

            AddMethod("AddTab1Osci", "Add tab with 1 osci", true);
            AddMethod("AddTab2Osci", "Add tab with 2 osci", true);
            AddMethod("AddTab4Osci", "Add tab with 4 osci", true);
            AddMethod("AddTab8Osci", "Add tab with 8 osci", true);
            AddMethod("AddTab16Osci", "Add tab with 16 osci", true);

            if (TypedControl.SelectedTab is not null)
            {
                // The menu's own top-left corner, in screen coordinates, is the probe point used
                // to locate the oscilloscope.
                Point cursorScreenPoint = PointToScreen(Point.Empty);

                this.WizardOscilloscope = TypedControl.SelectedTab.GetOscilloscopeAtScreenPoint(cursorScreenPoint);
                if (this.WizardOscilloscope is not null)
                {
                    // The submenu's drop-down is that oscilloscope's existing ContextMenuStrip, so
                    // its entries come from that control.
                    this.Items.Add(new ToolStripMenuItem("Oscilloscope") { DropDown = this.WizardOscilloscope.ContextMenuStrip });
                }
            }
        }

        private void ContextMenuTextBox_TextChanged(object sender, EventArgs e)
        {
            NORREFEN.Controls.ToolStripDescribedTextBox box = sender as NORREFEN.Controls.ToolStripDescribedTextBox;
            if (box is null)
                return;

            // The unboxing relies on Tag having been set to an int in the build loop. The Count
            // check skips the write when that index is no longer a valid tab.
            int index = (int)box.Tag;
            if (index < TypedControl.Tabs.Count)
                TypedControl.Tabs[index].Header = box.Text;
        }

        private void AddTab1Osci()
        {
            // Each of these commands does nothing if Control is not a MultiOscilloscope.
            if (Control as MultiOscilloscope is MultiOscilloscope multiOsci)
                multiOsci.AddTab1Osci();
        }

        private void AddTab2Osci()
        {
            if (Control as MultiOscilloscope is MultiOscilloscope multiOsci)
                multiOsci.AddTab2Osci();
        }

        private void AddTab4Osci()
        {
            if (Control as MultiOscilloscope is MultiOscilloscope multiOsci)
                multiOsci.AddTab4Osci();
        }

        private void AddTab8Osci()
        {
            if (Control as MultiOscilloscope is MultiOscilloscope multiOsci)
                multiOsci.AddTab8Osci();
        }

        private void AddTab16Osci()
        {
            if (Control as MultiOscilloscope is MultiOscilloscope multiOsci)
                multiOsci.AddTab16Osci();
        }

        private void ShowWizard()
        {
            // Has no effect when no oscilloscope was located during the build.
            if (this.WizardOscilloscope is null)
                return;

            this.WizardOscilloscope.ShowWizard();
        }
    }
}
