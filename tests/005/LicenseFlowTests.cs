/*
 * Drives the licensing code end to end: the start check through the framework's
 * LicenseManager.Validate, the assistant chosen by WorkTheRequirement, the pages of the
 * get-licence and contact-details assistants, online activation, and the overview and information
 * windows. Each test first sets the licence file through Ulm.NewLicenseFile. Passing null there
 * means no file, and a string gives Key:Value entries each ending in '|'. The tests then read
 * LicenseManager.CurrentState or controls that Ulm.Find locates by name. Because the licence file
 * and state are shared, the class sits in the ULM collection.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.ULM.Licensing;
using NORREFEN.ULM.Licensing.Classes;
using NORREFEN.ULM.Licensing.Forms;
using NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile;
using NORREFEN.ULM.Licensing.Language;
using Xunit;
using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
using SetContactDetails = NORREFEN.ULM.Licensing.Forms.Asistent_SetContactDetails.Assistent;

namespace NORREFEN.Tests.Licensing
{
    [Collection("ULM")]
    public class LicenseFlowTests
    {
        /// <summary>
        /// This is this machine's hardware id in the V2 form. Licences built with it pass the
        /// hardware check, while "V2-00" stands for another machine.
        /// </summary>
        private static readonly string Here = LicenseManager.GetValue(LicenseManager.HardwareIdV2);

        [Fact]
        public void StartCheckRefusesWithoutAValidLicence()
        {
            Ulm.NewLicenseFile(null);
            // Validate reports a refusal as LicenseException; when there is no file, its message
            // is the no-licence-file text.
            var refusal = Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(Program)));
            Assert.Equal(Lang.MESSAGE_NoLicenseFile, refusal.Message);

            // A licence of another machine, an expired one and a file that is no licence are refused as well.
            Ulm.NewLicenseFile("LicenseNo:" + Guid.NewGuid() + "|HardwareIdV2:V2-00|");
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(Program)));
            // Each refusal leaves a distinct CurrentState. Foreign hardware gives InvalidHardware,
            // this machine with an expiry in the past gives InvalidExpirationDate, and text
            // without the entry format gives InvalidLicense.
            Assert.Equal(LicenseState.InvalidHardware, LicenseManager.CurrentState);
            Ulm.NewLicenseFile("HardwareIdV2:" + Here + "|ExpirationDate:2001-01-01|");
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(Program)));
            Assert.Equal(LicenseState.InvalidExpirationDate, LicenseManager.CurrentState);
            System.IO.File.WriteAllText(LicenseManager.LicenseFilePath, "not a licence");
            Assert.Throws<LicenseException>(() => System.ComponentModel.LicenseManager.Validate(typeof(Program)));
            Assert.Equal(LicenseState.InvalidLicense, LicenseManager.CurrentState);
        }

        /// <summary>
        /// If WorkTheRequirement shows a modal window, it waits inside that window's loop. Idle is
        /// raised while that loop has no messages, so the handler records the type of the last open
        /// form and closes it by setting DialogResult to Cancel. The null check makes only the
        /// first form count. The handler is removed in finally so it cannot close windows of later
        /// tests, and null is returned if no form opened.
        /// </summary>
        private static Type OpenedByWorkTheRequirement()
        {
            Type opened = null;
            EventHandler close = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form != null && opened == null)
                {
                    opened = form.GetType();
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += close;
            try { LicenseManager.WorkTheRequirement(); }
            finally { Application.Idle -= close; }
            return opened;
        }

        [Fact]
        public void WorkTheRequirementPicksTheAssistantForTheLicenceState()
        {
            Ulm.NewLicenseFile(null);
            // Without a licence file the get-licence assistant opens. A licence for this machine
            // that has a number but has expired opens the contact-details assistant instead.
            Assert.Equal(typeof(Assistent), OpenedByWorkTheRequirement());

            Ulm.NewLicenseFile("LicenseNo:" + Guid.NewGuid() + "|HardwareIdV2:" + Here + "|ExpirationDate:2001-01-01|");
            Assert.Equal(typeof(SetContactDetails), OpenedByWorkTheRequirement());
        }

        [Fact]
        public void GetLicenceAssistantStepsThroughItsPagesWithTheirInputChecks()
        {
            Ulm.NewLicenseFile(null);
            using (var assistent = new Assistent())
            {
                assistent.Show();
                // The first page has nowhere to go back to. Next leads to the mode page, where
                // Next stays disabled until one of the radio buttons is chosen.
                Assert.False(assistent.Back.Enabled);
                assistent.Next.PerformClick();
                Assert.True(Ulm.Find<Control>(assistent, "step_02_Mode").Visible);
                Assert.False(assistent.Next.Enabled);

                Ulm.Find<RadioButton>(assistent, "radioButtonLicenseFile").Checked = true;
                Assert.True(assistent.Next.Enabled);
                assistent.Next.PerformClick();
                Assert.True(Ulm.Find<Control>(assistent, "step_03_LicenseFile").Visible);
                var file = Ulm.Find<Control>(assistent, "step_03_LicenseFile");
                Ulm.Find<TextBox>(file, "textBoxLicenseFile").Text = "/no/such/licence.lic";
                // A path that does not exist keeps Next disabled, and the path is echoed in the
                // state label.
                Assert.False(assistent.Next.Enabled);
                Assert.Contains("/no/such/licence.lic", Ulm.Find<Label>(file, "labelState").Text);

                assistent.Back.PerformClick();
                Assert.True(Ulm.Find<Control>(assistent, "step_02_Mode").Visible);
                Ulm.Find<RadioButton>(assistent, "radioButtonLicenseNumber").Checked = true;
                assistent.Next.PerformClick();
                var page = Ulm.Find<Control>(assistent, "step_03_LicenseNo");
                var number = Ulm.Find<TextBox>(page, "textBoxLicenseNo");
                number.Text = "12345";
                // A number that is not a GUID is rejected with its own message, while a fresh GUID
                // string enables Next.
                Assert.False(assistent.Next.Enabled);
                Assert.Equal(Lang.Assistent_GetLicenseFile_NoInvalidLicenseNo, Ulm.Find<Label>(page, "labelState").Text);
                number.Text = Guid.NewGuid().ToString();
                Assert.True(assistent.Next.Enabled);

                // An evaluation licence asks for contact details before the activation.
                LicenseManager.HasValidLicense(Ulm.LicenseData("AppEvaluationTime:30|IsUserKnown:FALSE|"), null, null, true, false);
                // Next now leads to the contact page, because the licence state has just been fed
                // evaluation data with IsUserKnown set to FALSE.
                assistent.Next.PerformClick();
                var contact = Ulm.Find<Control>(assistent, "step_03a_KontactDetails");
                Assert.True(contact.Visible);
                Ulm.Find<CheckBox>(contact, "checkBoxEnterContactDetails").Checked = true;
                // Ticking the checkbox makes the fields required. Next stays disabled until name,
                // address and a mail address with a dotted domain are filled in, and emptying the
                // name disables it again.
                Assert.False(assistent.Next.Enabled);
                Ulm.Find<TextBox>(contact, "textBoxName").Text = "Anna Muster";
                Ulm.Find<TextBox>(contact, "textBoxAdress").Text = "Hauptstr. 1";
                var mail = Ulm.Find<TextBox>(contact, "textBoxEmail");
                mail.Text = "anna@example";
                Assert.False(assistent.Next.Enabled);
                mail.Text = "anna@example.org";
                Assert.True(assistent.Next.Enabled);
                Ulm.Find<TextBox>(contact, "textBoxName").Text = "";
                Assert.False(assistent.Next.Enabled);
                assistent.Cancel.PerformClick();
                Assert.Equal(DialogResult.Cancel, assistent.DialogResult);
            }
        }

        [Fact]
        public void OnlineActivationAsksTheServiceAndShowsItsRefusal()
        {
            Ulm.NewLicenseFile(null);
            using (var service = Ulm.StartService())
            using (var form = new Form())
            {
                // The activation page is used on its own inside a plain Form rather than through
                // the assistant.
                var activation = new Step_03b_LicenseActivation();
                form.Controls.Add(activation);
                form.Show();
                // A random GUID as licence number goes to the service started by Ulm.StartService.
                // The labels then show that the connection and date checks passed and validation
                // failed, the state becomes InvalidLicense, and no licence file is left behind.
                activation.SaveLicenseFile(Guid.NewGuid(), string.Empty, null);

                Assert.True(activation.ErrorOccured);
                Assert.Equal(Lang.WEBSERVICE_OK, Ulm.Find<Label>(activation, "labelConnection").Text);
                Assert.Equal(Lang.WEBSERVICE_DATE_OK, Ulm.Find<Label>(activation, "labelCalendar").Text);
                Assert.Equal(Lang.MESSAGE_InvalidLicense, Ulm.Find<Label>(activation, "labelValidate").Text);
                Assert.Equal(LicenseState.InvalidLicense, LicenseManager.CurrentState);
                Assert.False(System.IO.File.Exists(LicenseManager.LicenseFilePath));
            }
        }

        [Fact]
        public void ContactDetailsAssistantSavesTheDetailsAtTheService()
        {
            Ulm.NewLicenseFile(null);
            // The value under this key is set to "0" here and is expected to read "1" once the
            // contact details have been saved.
            LicenseManager.SetValue("9723F8AB38E14042345FAE88D8E1F7D9", "0");
            using (var service = Ulm.StartService())
            using (var assistent = new SetContactDetails(Guid.NewGuid()))
            {
                assistent.Show();
                // The welcome page enables Next only after an answer from the service, so Ulm.Pump
                // is asserted to see Next become enabled instead of a direct check.
                Assert.True(Ulm.Pump(() => assistent.Next.Enabled), "the welcome page validates at the service");
                assistent.Next.PerformClick();
                var contact = Ulm.Find<Control>(assistent, "step_03a_KontactDetails");
                Assert.True(contact.Visible);
                Assert.False(assistent.Next.Enabled);
                Ulm.Find<TextBox>(contact, "textBoxName").Text = "Anna Muster";
                Ulm.Find<TextBox>(contact, "textBoxAdress").Text = "Hauptstr. 1";
                // Along with name, address and mail, a country code is selected here before Next
                // is expected to be enabled.
                Ulm.Find<ComboBox>(contact, "comboBoxCountryCode").SelectedIndex = 0;
                Ulm.Find<TextBox>(contact, "textBoxEmail").Text = "anna@example.org";
                Assert.True(assistent.Next.Enabled);

                assistent.Next.PerformClick();
                Assert.Equal("1", LicenseManager.GetValue("9723F8AB38E14042345FAE88D8E1F7D9"));
                Assert.Contains(Lang.Assistent_SetContactDetails_Process_OK, Ulm.Find<RichTextBox>(assistent, "richTextBox").Text);
                // The first Next sends the details and shows the result in the rich text box; the
                // second closes the assistant with OK.
                assistent.Next.PerformClick();
                Assert.Equal(DialogResult.OK, assistent.DialogResult);
            }
        }

        [Fact]
        public void OverviewListsTheLicenceValuesButNoChecksum()
        {
            Ulm.NewLicenseFile("LicenseNo:4711|HardwareIdV2:V2-00|computerInformation:amount:UNLIMITED|FileChecksum:AB12|");
            using (var overview = new General_Overview())
            {
                overview.Show();
                var items = Ulm.Find<ListView>(overview, "listViewLicense").Items.Cast<ListViewItem>()
                    .Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
                // Entries are split into key and value at the last colon, so
                // "computerInformation:amount:UNLIMITED" gives the key
                // "computerInformation:amount". FileChecksum is left out, and the expected order
                // is not the order of the file.
                Assert.Equal(new[] { "computerInformation:amount=UNLIMITED", "HardwareIdV2=V2-00", "LicenseNo=4711" }, items);
            }
            // Without a licence file the window closes at once.
            Ulm.NewLicenseFile(null);
            using (var overview = new General_Overview())
            {
                overview.Show();
                // The window may close by disposing itself or by hiding, and either outcome
                // passes.
                Assert.True(overview.IsDisposed || !overview.Visible);
            }
        }

        [Fact]
        public void InformationWindowShowsHardwareIdAndClient()
        {
            using (var information = new General_Information())
            {
                // The label shows the hardware id without its "V2-" prefix, and the window is read
                // without being shown.
                Assert.Equal(Here.Replace("V2-", ""), Ulm.Find<Label>(information, "labelHardwareId").Text);
                Assert.Equal(Environment.MachineName, Ulm.Find<Label>(information, "labelClientName").Text);
                Assert.False(information.Next.Visible);
            }
        }
    }
}
