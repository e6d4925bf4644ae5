/*
 * Shows the first page of the license-file wizard. The constructor fills the contact label and the
 * two hardware labels from LicenseManager values. The button copies the client name and hardware
 * id to the clipboard. In both places the hardware id has its HardwareNumberList wrapper tags
 * removed, so only the inner content is shown or copied.
 */
namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using NORREFEN.ULM.Licensing.Classes;
    using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
    using NORREFEN.ULM.Licensing.Language;
    using NORREFEN.ULM.Licensing.Properties;

    internal class Step_01_Welcome : UserControl
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private Label labelContact;
        private Label label4;
        private PictureBox pictureBox1;
        private Label label3;
        private PictureBox pictureBox2;
        private Button buttonCopyToClipboard;
        private Label labelHardwareInformation1;
        private Label labelHardwareInformation2;

        public Step_01_Welcome()
        {
            this.InitializeComponent();
            // The contact text from the resources stays in place unless LicenseManager returns a
            // non-empty contact value.
            if (!string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.Contact)))
            {
                this.labelContact.Text = LicenseManager.GetValue(LicenseManager.Contact);
            }

            this.labelHardwareInformation1.Text = Lang.WELCOME_HARDWARE1 + LicenseManager.GetValue(LicenseManager.ClientName);
            // Both HardwareNumberList tags are removed, so only their inner content follows the
            // WELCOME_HARDWARE2 prefix. The clipboard handler repeats the same stripping.
            this.labelHardwareInformation2.Text = Lang.WELCOME_HARDWARE2 +
                                                  LicenseManager.GetValue(LicenseManager.HardwareIdV2).Replace(
                                                      "<HardwareNumberList>", string.Empty).Replace(
                                                          "</HardwareNumberList>", string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void buttonCopyToClipboard_Click(object sender, EventArgs e)
        {
            // Wraps the client name in UserName tags and appends the stripped hardware id after a
            // HardwareId tag, so the user can paste both values as one text.
            Clipboard.SetText("<LocalInformations><UserName>" + LicenseManager.GetValue(LicenseManager.ClientName) +
                              "</UserName><HardwareId>" +
                              LicenseManager.GetValue(LicenseManager.HardwareIdV2).Replace(
                                  "<HardwareNumberList>", string.Empty).Replace("</HardwareNumberList>", string.Empty));
        }

        /// <summary>
        /// Texts and layout come from the control's resources through ApplyResources. Code sets
        /// only the two images, the click handler and AutoEllipsis, which makes long hardware texts
        /// end in an ellipsis instead of overflowing.
        /// </summary>
        private void InitializeComponent()
        {
            var manager = new ComponentResourceManager(typeof(Step_01_Welcome));
            this.label1 = new Label();
            this.label2 = new Label();
            this.labelContact = new Label();
            this.label4 = new Label();
            this.label3 = new Label();
            this.pictureBox2 = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.buttonCopyToClipboard = new Button();
            this.labelHardwareInformation1 = new Label();
            this.labelHardwareInformation2 = new Label();
            ((ISupportInitialize) (this.pictureBox2)).BeginInit();
            ((ISupportInitialize) (this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            manager.ApplyResources(this.labelContact, "labelContact");
            this.labelContact.Name = "labelContact";
            manager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.pictureBox2.Image = Resources.user_headset;
            manager.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            this.pictureBox1.Image = Resources.key_information;
            manager.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            manager.ApplyResources(this.buttonCopyToClipboard, "buttonCopyToClipboard");
            this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            this.buttonCopyToClipboard.UseVisualStyleBackColor = true;
            this.buttonCopyToClipboard.Click += new EventHandler(this.buttonCopyToClipboard_Click);
            manager.ApplyResources(this.labelHardwareInformation1, "labelHardwareInformation1");
            this.labelHardwareInformation1.AutoEllipsis = true;
            this.labelHardwareInformation1.Name = "labelHardwareInformation1";
            manager.ApplyResources(this.labelHardwareInformation2, "labelHardwareInformation2");
            this.labelHardwareInformation2.AutoEllipsis = true;
            this.labelHardwareInformation2.Name = "labelHardwareInformation2";
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelHardwareInformation2);
            this.Controls.Add(this.labelHardwareInformation1);
            this.Controls.Add(this.buttonCopyToClipboard);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelContact);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Step_01_Welcome";
            ((ISupportInitialize) (this.pictureBox2)).EndInit();
            ((ISupportInitialize) (this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
