/*
 * A panel that shows a status picture, a read-only message box and a restart checkbox. Its layout
 * and texts come from resources. The checkbox is made visible only when the license value
 * "computerInformation:amount" equals "UNLIMITED", ignoring case. Callers set StatusImage, pass
 * text to ShowMessage and read the Restart choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    internal class Step_04_Final : UserControl
    {
        private IContainer components;

        private PictureBox pictureBoxStatus;

        private Label label1;

        private RichTextBox richTextBox;

        private CheckBox checkBoxRestart;

        private Label label4;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager componentResourceManager =
                new ComponentResourceManager(typeof (Step_04_Final));
            this.label1 = new Label();
            this.richTextBox = new RichTextBox();
            this.checkBoxRestart = new CheckBox();
            this.label4 = new Label();
            this.pictureBoxStatus = new PictureBox();
            ((ISupportInitialize)this.pictureBoxStatus).BeginInit();
            base.SuspendLayout();
            componentResourceManager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            componentResourceManager.ApplyResources(this.richTextBox, "richTextBox");
            this.richTextBox.BackColor = SystemColors.Control;
            this.richTextBox.BorderStyle = BorderStyle.None;
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            componentResourceManager.ApplyResources(this.checkBoxRestart, "checkBoxRestart");
            this.checkBoxRestart.Name = "checkBoxRestart";
            this.checkBoxRestart.UseVisualStyleBackColor = true;
            componentResourceManager.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.pictureBoxStatus.Image = NORREFEN.ULM.Licensing.Properties.Resources.certificate1;
            componentResourceManager.ApplyResources(this.pictureBoxStatus, "pictureBoxStatus");
            this.pictureBoxStatus.Name = "pictureBoxStatus";
            this.pictureBoxStatus.TabStop = false;
            componentResourceManager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.label4);
            base.Controls.Add(this.checkBoxRestart);
            base.Controls.Add(this.richTextBox);
            base.Controls.Add(this.pictureBoxStatus);
            base.Controls.Add(this.label1);
            base.Name = "Step_04_Final";
            ((ISupportInitialize)this.pictureBoxStatus).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Step_04_Final()
        {
            this.InitializeComponent();
            try
            {
                // Any exception here, including a null value from GetValue, is swallowed. The
                // checkbox then keeps the visibility set by the resources.
                if (NORREFEN.ULM.Licensing.Classes.LicenseManager.GetValue("computerInformation:amount").ToUpperInvariant() == "UNLIMITED")
                {
                    this.checkBoxRestart.Visible = true;
                }
            }
            catch
            {
            }
            return;
        }

        /// <summary>
        /// Reports the checkbox state even while the checkbox is hidden.
        /// </summary>
        public bool Restart
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.checkBoxRestart.Checked; }
        }

        public Image StatusImage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.pictureBoxStatus.Image; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.pictureBoxStatus.Image = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMessage(string message)
        {
            // A null or empty message throws instead of clearing the box.
            if (string.IsNullOrEmpty(message))
            {
                throw new ArgumentNullException("message");
            }
            int num = 0;
            this.richTextBox.Clear();
            // The literal "<br />" is appended after the message. For "Done", the box holds
            // "Done<br />" and only the first four characters are selected.
            this.richTextBox.AppendText(string.Concat(message, "<br />"));
            this.richTextBox.Select(num, message.Length);
            // Keeps the current font's family and size, but sets the selected text to the regular
            // style.
            this.richTextBox.SelectionFont = new Font(this.richTextBox.SelectionFont, FontStyle.Regular);
            this.richTextBox.DeselectAll();
            return;
        }
    }
}
