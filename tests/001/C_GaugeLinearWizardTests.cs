/*
 * Drives the linear gauge's wizard through WizardDriver. It checks that choosing vertical moves
 * the tabs up as the preview goes beside them, that edits stay off the gauge while the wizard is
 * open, and that OK writes the orientation and thermometer mode back.
 */
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    public class C_GaugeLinearWizardTests
    {
        [Fact]
        public void WizardTurnsTheCloneVerticalAndOkHandsItBack()
        {
            using (var gauge = new GaugeLinear())
            {
                gauge.Orientation = Orientation.Horizontal;
                gauge.ThermometerMode = false;

                WizardDriver.Run("GaugeLinearWizard", gauge.ShowWizard, wizard =>
                {
                    var tabs = WizardDriver.Field<Control>(wizard, "ultraTabControl");
                    // The top is read before the change so that the layout move can be compared.
                    int tabsTop = tabs.Top;
                    WizardDriver.Field<ComboBox>(wizard, "cOrientation").SelectedItem = Orientation.Vertical;
                    // A vertical gauge gets its preview beside the tabs instead of above them.
                    Assert.True(tabs.Top < tabsTop);
                    WizardDriver.Field<CheckBox>(wizard, "chThermometerMode").Checked = true;
                    // The gauge is still horizontal because the wizard has not been confirmed yet.
                    Assert.Equal(Orientation.Horizontal, gauge.Orientation);
                    WizardDriver.Field<System.Windows.Forms.Button>(wizard, "btnOK").PerformClick();
                });
                Assert.Equal(Orientation.Vertical, gauge.Orientation);
                Assert.True(gauge.ThermometerMode);
            }
        }
    }
}
