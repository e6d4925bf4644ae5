/*
 * Provides WizardDriver, which works a modal wizard from inside the message loop that the wizard's
 * own call runs. It uses the driver on the round gauge. Cancel must leave the gauge as it was, and
 * OK must copy back the edited scale maximum, the alarm blinking flag and the trimmed channel
 * name. Field reaches the wizard's private controls by name so that the edits go through them as a
 * user's would.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    /// <summary>
    /// Works a wizard that a control opens modally: once the form shows, a timer inside its
    /// message loop runs the given edits and closes it; a failure closes it with Cancel and is
    /// rethrown after the control's call returns.
    /// </summary>
    internal static class WizardDriver
    {
        public static void Run(string wizardTypeName, Action showWizard, Action<Form> work)
        {
            // The tick handler sets this so the error can be rethrown after showWizard returns,
            // not from inside the timer tick.
            Exception failure = null;
            // A Windows Forms timer ticks on the UI thread, so it runs inside the modal loop. It
            // must be started before showWizard, which blocks until the form closes.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // The form is matched by type name and visibility; ticks that come before it shows
                // return and wait for the next 50 ms tick.
                var wizard = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == wizardTypeName && form.Visible);
                if (wizard == null)
                {
                    return;
                }
                // The timer is stopped before the work runs, so the edits happen once even if they
                // take longer than the interval or pump messages.
                timer.Stop();
                try
                {
                    work(wizard);
                }
                catch (Exception exception)
                {
                    failure = exception;
                    // Setting DialogResult on a modal form closes it, so showWizard returns and
                    // the failure is wrapped below.
                    wizard.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                showWizard();
            }
            finally
            {
                // The timer is disposed in finally so that a throwing showWizard leaves nothing
                // ticking into later tests.
                timer.Dispose();
            }
            if (failure != null)
            {
                throw new Exception("The wizard could not be worked.", failure);
            }
        }

        /// <summary>
        /// Reads a private instance field by name. For an unknown name GetField returns null, and
        /// the call then throws instead of returning a default.
        /// </summary>
        public static T Field<T>(Form wizard, string name)
        {
            return (T)wizard.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
        }
    }

    public class C_GaugeWizardTests
    {
        [Fact]
        public void WizardEditsACloneThatOkHandsBackAndCancelDrops()
        {
            using (var gauge = new Gauge())
            {
                gauge.ScaleMin = 0;
                gauge.ScaleMax = 200;
                gauge.AlarmBlinking = false;
                gauge.ChannelName = "Speed";

                WizardDriver.Run("GaugeWizard", gauge.ShowWizard, wizard =>
                {
                    WizardDriver.Field<CheckBox>(wizard, "chAlarmBlinking").Checked = true;
                    // The wizard is closed with Cancel, so the blinking change must not reach the
                    // gauge.
                    wizard.DialogResult = DialogResult.Cancel;
                });
                Assert.False(gauge.AlarmBlinking);

                WizardDriver.Run("GaugeWizard", gauge.ShowWizard, wizard =>
                {
                    // The wizard shows the gauge's settings and edits only its own copy.
                    Assert.Equal(200, WizardDriver.Field<NumericUpDownDouble>(wizard, "nuScaleMax").Value);
                    Assert.Equal("Speed", WizardDriver.Field<TextBox>(wizard, "txtChannelDescription").Text);
                    WizardDriver.Field<CheckBox>(wizard, "chAlarmBlinking").Checked = true;
                    WizardDriver.Field<NumericUpDownDouble>(wizard, "nuScaleMax").Value = 150;
                    // The padding checks that OK stores the trimmed name, Pressure.
                    WizardDriver.Field<TextBox>(wizard, "txtChannelDescription").Text = " Pressure ";
                    Assert.False(gauge.AlarmBlinking);
                    WizardDriver.Field<System.Windows.Forms.Button>(wizard, "btnOK").PerformClick();
                });
                Assert.True(gauge.AlarmBlinking);
                Assert.Equal(150, gauge.ScaleMax);
                Assert.Equal("Pressure", gauge.ChannelName);
            }
        }
    }
}
