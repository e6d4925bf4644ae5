/*
 * Tests the CAN interface dialog and the send-event dialog on a CANConfigModel filled from the
 * fixture's device description. Changes made in either dialog's controls reach the model only when
 * its OK button is clicked. The tests therefore edit controls, check that the model is still
 * unchanged, click OK, and compare the model afterwards. They also cover a model with no
 * interfaces and a message whose event the list does not offer.
 */
extern alias CanOutWizard;

using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using CanOutWizard::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class CanDialogTests
    {

        [Fact]
        public void CanConfigurationAppliesTheEditedInterfacesOnOk()
        {
            CANConfigModel model = new CANConfigModel();
            // InitializeFromPST fills Can with the two interfaces, CAN A and CAN B, listed by the
            // dialogs.
            model.InitializeFromPST(SelraTorFixture.Device());
            using (CANConfiguration dialog = new CANConfiguration(model))
            {
                dialog.Show();
                UltraComboEditor baudrates = Field<UltraComboEditor>(dialog, "uComboBaudrates");
                // CAN A opens at 1000000 baud.
                Assert.Equal("1000000", baudrates.Text);
                // After OK CAN A holds 250000, so the first entry of the baud rate list is 250000.
                baudrates.SelectedIndex = 0;
                Field<UltraCheckEditor>(dialog, "uCheckBoxResistor").Checked = true;
                Field<UltraNumericEditor>(dialog, "uNumericStartDelay").Value = 250;
                Field<UltraNumericEditor>(dialog, "uNumericRateLimit").Value = 4;
                Assert.True(dialog.UnsavedChanges);
                Assert.Equal(1000000u, model.Can[0].baudrate); // edits stay on copies until OK

                UltraListView interfaces = Field<UltraListView>(dialog, "uListCAN");
                // Selecting the second item switches the editors over to CAN B.
                interfaces.SelectedItems.Add(interfaces.Items[1]);
                Assert.False(baudrates.Enabled); // CAN B offers no baud rate and no resistor switch
                Assert.False(Field<UltraCheckEditor>(dialog, "uCheckBoxResistor").Enabled);

                // The OK button is a plain WinForms Button, so PerformClick runs its handler,
                // which writes all edits back.
                Field<Button>(dialog, "uButtonOK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal(new object[] { 250000u, true, 250u, 4u }, new object[] { model.Can[0].baudrate, model.Can[0].resistor, model.Can[0].startDelay, model.Can[0].rateLimt });
            // The resistor was checked while CAN A was selected, so CAN B keeps false.
            Assert.False(model.Can[1].resistor);
        }

        [Fact]
        public void DialogsOpenWithoutInterfacesAndKeepAnEventTheListDoesNotOffer()
        {
            // With no interface in the model the baud rate combo stays disabled.
            using (CANConfiguration dialog = new CANConfiguration(new CANConfigModel()))
            {
                dialog.Show();
                Assert.False(Field<UltraComboEditor>(dialog, "uComboBaudrates").Enabled);
            }

            CANConfigModel model = new CANConfigModel();
            model.InitializeFromPST(SelraTorFixture.Device());
            model.CanOut.Add(new CANMb_Out { intf = 0, canId = 0x20, idx = 0 });
            // Both messages are on CAN A; only the second carries an event of its own, "Custom".
            model.CanOut.Add(new CANMb_Out { intf = 0, canId = 0x30, idx = 1, @event = "Custom" });
            using (MSGConfiguration dialog = new MSGConfiguration(model))
            {
                dialog.Show();
                // This choice goes to the message selected when the dialog opens, before the
                // second item is selected.
                Field<UltraComboEditor>(dialog, "_eventList").SelectedIndex = 2;
                UltraListView messages = Field<UltraListView>(dialog, "listCanOut");
                messages.SelectedItems.Add(messages.Items[1]); // its event is not in the list
                Field<Button>(dialog, "_okButton").PerformClick();
            }
            // The selected message's event, absent from the list, survives OK unchanged.
            Assert.Equal("Custom", model.CanOut[1].@event);
        }

        [Fact]
        public void MsgConfigurationAppliesTheSendEventOfEachMessageOnOk()
        {
            CANConfigModel model = new CANConfigModel();
            model.InitializeFromPST(SelraTorFixture.Device());
            model.CanOut.Add(new CANMb_Out { intf = 1, canId = 0x20, idx = 0 });
            model.CanOut.Add(new CANMb_Out { intf = 0, canId = 0x1A5, idx = 1 });
            using (MSGConfiguration dialog = new MSGConfiguration(model))
            {
                dialog.Show();
                UltraListView messages = Field<UltraListView>(dialog, "listCanOut");
                // Items sort by interface: 0x1A5 on CAN A (intf 0) comes before 0x20 on CAN B,
                // though it was added second; ids are shown in hex without prefix.
                Assert.Equal(new[] { "Interface: CAN A - CAN-Id: 1A5", "Interface: CAN B - CAN-Id: 20" }, new[] { messages.Items[0].Text, messages.Items[1].Text });
                // The first item is selected on show, and the remark names it.
                Assert.Equal("Send event of 'Interface: CAN A - CAN-Id: 1A5'", Field<Infragistics.Win.Misc.UltraLabel>(dialog, "_remark").Text);

                // the dialog's event names are empty in the repository: choosing one stores that empty name
                Field<UltraComboEditor>(dialog, "_eventList").SelectedIndex = 2;
                Assert.True(dialog.UnsavedChanges);
                // CanOut[1] is the listed first item, and it still holds the default until OK.
                Assert.Equal(CANMb_Out.DefaultEvent, model.CanOut[1].@event);
                Field<Button>(dialog, "_okButton").PerformClick();
            }
            Assert.Equal("", model.CanOut[1].@event);
            // The unselected message keeps the default event.
            Assert.Equal(CANMb_Out.DefaultEvent, model.CanOut[0].@event);
        }
    }
}
