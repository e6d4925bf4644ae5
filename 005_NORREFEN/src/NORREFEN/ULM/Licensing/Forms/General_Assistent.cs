/*
 * A wizard-style base dialog with a header picture strip, two separator panels and a bottom bar
 * holding Back, Next and Cancel, all laid out from the form's resources. After building the
 * controls, the constructor tries to replace the header image with a file named by the "UI_Header"
 * license value. It also tries to set the window icon from an .ico file next to the path stored
 * under AppExecutable. Subclasses reach the buttons and header image through read-only properties,
 * and can add controls to the protected button bar panel3.
 */
namespace NORREFEN.ULM.Licensing.Forms {
    using NORREFEN.ULM.Licensing.Classes;
    using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class General_Assistent : Form {
        private IContainer components;
        private Button buttonBack;
        private Button buttonCancel;
        private Button buttonNext;
        protected PictureBox pictureBoxHeader;
        private Panel panel1;
        private Panel panel2;
        protected Panel panel3;
        private Panel panel4;

        public General_Assistent() {
            this.InitializeComponent();
            try {
                // If reading or decoding the file fails, the error is swallowed and the built-in
                // header image from InitializeComponent stays.
                if (!string.IsNullOrEmpty(LicenseManager.GetValue("UI_Header")) && File.Exists(LicenseManager.GetValue("UI_Header"))) {
                    this.pictureBoxHeader.Image = new Bitmap(LicenseManager.GetValue("UI_Header"));
                }
            }
            catch {
            }
            try {
                // Example: a value of C:\App\tool.exe looks for C:\App\tool.ico. ShowIcon starts
                // false, so an icon appears only when that file loads.
                if (!string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.AppExecutable)) && File.Exists(Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), ".ico"))) {
                    this.Icon = new Icon(Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), ".ico"));
                    base.ShowIcon = true;
                }
            }
            catch {
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(General_Assistent));
            this.panel3 = new Panel();
            this.panel4 = new Panel();
            this.buttonBack = new Button();
            this.buttonNext = new Button();
            this.buttonCancel = new Button();
            this.panel1 = new Panel();
            this.pictureBoxHeader = new PictureBox();
            this.panel2 = new Panel();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)this.pictureBoxHeader).BeginInit();
            base.SuspendLayout();
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Controls.Add(this.buttonBack);
            this.panel3.Controls.Add(this.buttonNext);
            this.panel3.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.panel4.BackColor = SystemColors.WindowFrame;
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            resources.ApplyResources(this.buttonBack, "buttonBack");
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.panel1.Controls.Add(this.pictureBoxHeader);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            resources.ApplyResources(this.pictureBoxHeader, "pictureBoxHeader");
            this.pictureBoxHeader.Image = Properties.Resources.bg_header;
            this.pictureBoxHeader.Name = "pictureBoxHeader";
            this.pictureBoxHeader.TabStop = false;
            this.panel2.BackColor = SystemColors.WindowFrame;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            base.AcceptButton = this.buttonNext;
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.buttonCancel;
            base.ControlBox = false;
            base.Controls.Add(this.panel2);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.panel3);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "General_Assistent";
            base.ShowIcon = false;
            this.panel3.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)this.pictureBoxHeader).EndInit();
            base.ResumeLayout(false);
        }

        public Button Back {
            get {
                return this.buttonBack;
            }
        }

        public Button Cancel {
            get {
                return this.buttonCancel;
            }
        }

        public Image Header {
            get {
                return this.pictureBoxHeader.Image;
            }
        }

        public Button Next {
            get {
                return this.buttonNext;
            }
        }
    }
}
