/*
 * Validates a licence number typed into a wizard page. Each text change parses the input, stores
 * the result, switches the status icon and message, and raises DataChanged with the verdict.
 * Showing the page clears the box and runs the same check, so the wizard gets an invalid state
 * before any typing.
 */
namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using NORREFEN.ULM.Licensing.Language;
    using NORREFEN.ULM.Licensing.Properties;

    /// <summary>
    /// Wizard page where the user enters a licence number (a GUID). DataChanged reports whether
    /// the wizard may continue: true only for a well-formed, non-empty number.
    /// </summary>
    internal class Step_03_LicenseNo : UserControl
    {
        private IContainer components;
        private PictureBox pictureBox1;
        private Label label1;
        private TextBox textBoxLicenseNo;
        private PictureBox pictureBoxState;
        private Label labelState;
        private Guid mLicenseNo = Guid.Empty;

        public Step_03_LicenseNo()
        {
            this.InitializeComponent();
        }

        public event EventHandler<AssistentEventArgs> DataChanged;

        /// <summary>
        /// The number entered; Guid.Empty while the input is no valid number.
        /// </summary>
        public Guid LicenseNo
        {
            get
            {
                return this.mLicenseNo;
            }
        }

        private void InputChanged(object sender, EventArgs e)
        {
            Guid licenseNo;
            // Surrounding spaces are trimmed before parsing; text that parses to Guid.Empty is
            // rejected just like text that does not parse.
            bool valid = Guid.TryParse(this.textBoxLicenseNo.Text.Trim(), out licenseNo) && licenseNo != Guid.Empty;
            this.mLicenseNo = valid ? licenseNo : Guid.Empty;
            this.pictureBoxState.Image = valid ? Resources.check : Resources.warning;
            this.labelState.Text = valid ? String.Empty : Lang.Assistent_GetLicenseFile_NoInvalidLicenseNo;
            if (this.DataChanged != null)
            {
                // The sender is passed as null, so handlers must rely on the event arguments
                // rather than the sender.
                this.DataChanged(null, new AssistentEventArgs(valid));
            }
        }

        private void VisibilityChanged(object sender, EventArgs e)
        {
            // Each time the step is shown, the number starts empty.
            if (this.Visible)
            {
                this.textBoxLicenseNo.Text = String.Empty;
                this.textBoxLicenseNo.Focus();
                // Clearing a non-empty box already raises TextChanged. This explicit call still
                // sends the warning state and a DataChanged event when the box was already empty.
                this.InputChanged(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var manager = new ComponentResourceManager(typeof(Step_03_LicenseNo));
            this.pictureBox1 = new PictureBox();
            this.label1 = new Label();
            this.textBoxLicenseNo = new TextBox();
            this.pictureBoxState = new PictureBox();
            this.labelState = new Label();
            ((ISupportInitialize) (this.pictureBox1)).BeginInit();
            ((ISupportInitialize) (this.pictureBoxState)).BeginInit();
            this.SuspendLayout();
            this.pictureBox1.Image = Resources.certificate1;
            manager.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.textBoxLicenseNo, "textBoxLicenseNo");
            this.textBoxLicenseNo.Name = "textBoxLicenseNo";
            this.textBoxLicenseNo.TextChanged += new EventHandler(this.InputChanged);
            manager.ApplyResources(this.pictureBoxState, "pictureBoxState");
            this.pictureBoxState.Name = "pictureBoxState";
            this.pictureBoxState.TabStop = false;
            manager.ApplyResources(this.labelState, "labelState");
            this.labelState.Name = "labelState";
            manager.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.pictureBoxState);
            this.Controls.Add(this.textBoxLicenseNo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Step_03_LicenseNo";
            this.VisibleChanged += new EventHandler(this.VisibilityChanged);
            ((ISupportInitialize) (this.pictureBox1)).EndInit();
            ((ISupportInitialize) (this.pictureBoxState)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
