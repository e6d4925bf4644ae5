/*
 * A read-only dialog that lists the stored license parameters, built on the assistant base with
 * its Back, Next and Cancel buttons hidden and a Close button added to the inherited bottom bar.
 * The constructor sets the icon the same way the base does and puts the application name in front
 * of the title. On Load, the form closes itself if no license file exists. Otherwise it passes the
 * file bytes to LicenseRuntime.ClockSource and fills a two-column list view with every parameter
 * whose key does not contain "Checksum".
 */
namespace NORREFEN.ULM.Licensing.Forms {
    using NORREFEN.ULM.Licensing.Classes;
    using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class General_Overview : General_Assistent {
        private Button buttonClose;
        private ColumnHeader columnKey;
        private ColumnHeader columnValue;
        private IContainer components;
        private ListView listViewLicense;

        public General_Overview() {
            this.InitializeComponent();
            try {
                if (!string.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.AppExecutable)) && File.Exists(Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), ".ico"))) {
                    this.Icon = new Icon(Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), ".ico"));
                    base.ShowIcon = true;
                }
            }
            catch {
            }
            // Example: an AppName of "Tool" with a resource title of "License" gives "Tool -
            // License". An empty or missing name leaves the title unchanged.
            try {
                string value = LicenseManager.GetValue(LicenseManager.AppName);
                if (!string.IsNullOrEmpty(value)) {
                    this.Text = string.Format("{0} - {1}", value, this.Text);
                }
            }
            catch {
            }
            // These base buttons are hidden, so buttonClose is the only visible way to close the
            // dialog from the bar.
            base.Back.Visible = false;
            base.Cancel.Visible = false;
            base.Next.Visible = false;
        }

        private void buttonClose_Click(object sender, EventArgs e) {
            base.Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void General_Overview_Load(object sender, EventArgs e) {
            // With no license file there is nothing to list, so the dialog closes during Load.
            if (!File.Exists(LicenseManager.LicenseFilePath)) {
                base.Close();
            }
            else {
                byte[] license = File.ReadAllBytes(LicenseManager.LicenseFilePath);
                // Machine binding is switched off and the file bytes are handed over before
                // GetLicenseParameters(true) is enumerated.
                LicenseRuntime.ClockSource.SetMachineBound(false);
                LicenseRuntime.ClockSource.DecryptStoredLicenseFile(license);
                foreach (DictionaryEntry entry in LicenseManager.GetLicenseParameters(true)) {
                    if (!entry.Key.ToString().Contains("Checksum")) {
                        ListViewItem item = new ListViewItem(entry.Key.ToString());
                        item.SubItems.Add(entry.Value.ToString());
                        this.listViewLicense.Items.Add(item);
                    }
                }
                // Only the value column is sized to its content. The key column keeps its width
                // from the resources.
                this.listViewLicense.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
                // TopMost is set true in InitializeComponent and cleared here once the list is
                // filled.
                base.TopMost = false;
            }
        }

        /// <summary>
        /// Adds buttonClose to the inherited panel3 and the list view to the form, and reapplies
        /// this form's resources to the inherited panel and header picture.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(General_Overview));
            this.listViewLicense = new ListView();
            this.columnKey = new ColumnHeader();
            this.columnValue = new ColumnHeader();
            this.buttonClose = new Button();
            base.panel3.SuspendLayout();
            ((ISupportInitialize)base.pictureBoxHeader).BeginInit();
            base.SuspendLayout();
            base.panel3.Controls.Add(this.buttonClose);
            resources.ApplyResources(base.panel3, "panel3");
            base.panel3.Controls.SetChildIndex(this.buttonClose, 0);
            resources.ApplyResources(base.pictureBoxHeader, "pictureBoxHeader");
            resources.ApplyResources(this.listViewLicense, "listViewLicense");
            this.listViewLicense.Columns.AddRange(new ColumnHeader[] { this.columnKey, this.columnValue });
            this.listViewLicense.Name = "listViewLicense";
            this.listViewLicense.UseCompatibleStateImageBehavior = false;
            this.listViewLicense.View = View.Details;
            resources.ApplyResources(this.columnKey, "columnKey");
            resources.ApplyResources(this.columnValue, "columnValue");
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.listViewLicense);
            base.Name = "General_Overview";
            base.ShowIcon = false;
            base.TopMost = true;
            base.Load += new EventHandler(this.General_Overview_Load);
            base.Controls.SetChildIndex(this.listViewLicense, 0);
            base.Controls.SetChildIndex(base.panel3, 0);
            base.panel3.ResumeLayout(false);
            ((ISupportInitialize)base.pictureBoxHeader).EndInit();
            base.ResumeLayout(false);
        }
    }
}
