/*
 * Edits two settings of one selected function block: a type picked in a combo box, whose items
 * come from a ';'-separated resource list, and a numeric value. On load the form shows an error
 * and closes if the selection is empty or holds more than one block. Otherwise it fills the combo
 * and calls loadConfig, which reads the block's setting table and restores both controls. On OK,
 * saveConfig maps the combo index to a type id for the row named DI, writes the numeric value into
 * the row named AI, and hands the table back to SelraTorFunctionBlockConfiguration.
 * SelectedFunctionBlocks must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Designer {
    using Convert = System.Convert;

    #region SelraTorFunctionBlockCatalogueWizard

    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard {

        private string dllName;
        private SelraTorFunctionBlock selectedFunctionBlock;

        /// <summary>
        /// Rows are matched on their name against these two strings, ignoring case.
        /// </summary>
        private string _constChannelLimitedDI = "DI";
        private string _constChannelLimitedAI = "AI";
        /// <summary>
        /// Each ';'-separated piece becomes one combo item in order, so item index i pairs with
        /// ListOfTypeIDAI[i]; for example, "a;b;c" yields three items.
        /// </summary>
        private string[] arrChannelValues = WizardResources.ChannelValues.Split(new char[] { ';' });
        /// <summary>
        /// Not read: the DI row holds an entry of ListOfTypeIDAI.
        /// </summary>
        private List<long> ListOfTypeIDDI = new List<long>(new long[] { 3507, 3508 });
        /// <summary>
        /// Saving picks an entry here by the combo's 0-based index, so index 0 gives 3509; loading
        /// finds the stored id here again.
        /// </summary>
        private List<long> ListOfTypeIDAI = new List<long>(new long[] { 3509, 3510, 3511 });

        /// <summary>
        /// Receives the combo index that loadConfig restores.
        /// </summary>
        private int prevSelectedIndex;

        #region Properties

        public string ConfigurationFileName { get; set; }

        public string Description {
            get {
                return WizardResources.WizardDescription;
            }
        }

        public SelraTorElements Elements { get; set; }

        public Image Image {
            get {
                return null;
            }
        }

        /// <summary>
        /// Assignments are discarded, so the getter always returns the resource name.
        /// </summary>
        public string Name {
            get {
                return WizardResources.WizardName;
            }
            set {
            }
        }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Only saveConfig sets this, and only to true; nothing here resets it, so it stays true
        /// after the first save that touches a matching row.
        /// </summary>
        public bool DataChanged { get; set; }

        public bool VisibleInToolBar {
            get {
                return false;
            }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The caption is the resource name followed by a separator; the group box and label texts
        /// also come from resources.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard() {
            InitializeComponent();
            ultraCombo1.Select();
            this.Text = WizardResources.FBName + @"  -  ";
            ultraGroupBox1.Text = WizardResources.FBName;
            fbDescText.Text = WizardResources.Description;
        }

        #endregion Constructor

        #region Wizard Events

        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e) {
            dllName = System.IO.Path.GetFileName(this.GetType().Module.ScopeName);
            string[] configParameterValues = arrChannelValues;
            // Load reads SelectedFunctionBlocks directly, so a null list throws here instead of
            // showing the message.
            if (SelectedFunctionBlocks.Count == 0) {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, @"There is no function block selected! Exit wizard.", null, false, false);
                this.Close();
                return;
            }
            if (SelectedFunctionBlocks.Count > 1) { //Allow only one change form in once
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error,
                "Please change settings of channels one by one. This is due to a tool limitation." + Environment.NewLine + "Exit wizard now." +
                "\r\nThe above-mentioned limitation will be removed in a future version of CAP508 Tool.", null, false, false);
                this.Close();
                return;
            }
            selectedFunctionBlock = SelectedFunctionBlocks[0];
            // Items must be added before loadConfig, which checks the stored index against
            // Items.Count.
            for (int valueIndex = 0; valueIndex < configParameterValues.Length; valueIndex++) {
                string value = configParameterValues[valueIndex];
                ultraCombo1.Items.Add(value);
            }
            // When loading fails, the combo is left with no selection and the numeric editor keeps
            // its designer default.
            bool isLoaded = loadConfig();

            if (!isLoaded) {
                return;
            }
        }

        /// <summary>
        /// Setting DialogResult to OK closes the modal dialog; ultraButton2 already closes it with
        /// Cancel.
        /// </summary>
        private void OK_Click(object sender, EventArgs e) {
            bool isSaved = saveConfig();
            bool isValid = isSaved;

            if (isValid) {
                DialogResult = DialogResult.OK;
            } else {
                MessageBox.Show("Channel number is not defined or already used.");
            }
        }

        #endregion Wizard Events

        #region IWizard Members

        /// <summary>
        /// Returns true for any input, including null, without inspecting it.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input) {
            bool valid = true;

            return valid;
        }

        #endregion IWizard Members

        #region Load and Save Configuration
        /// <summary>
        /// Returns true only when a DI row and an AI row were both found and the DI id maps below
        /// the combo's item count.
        /// </summary>
        private bool loadConfig() {
            long? settingsConstChannelNumber = null;
            double? num = null;

            using (DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedFunctionBlock))
                foreach (DataRow row in dataTable.Rows) {
                    // Name must hold a string; a DBNull there makes the cast throw.
                    bool inputDaType = string.Compare((string)row["Name"], _constChannelLimitedDI, StringComparison.OrdinalIgnoreCase) == 0;
                    if (!inputDaType)
                    {
                        bool outputDaType = string.Compare((string)row["Name"], _constChannelLimitedAI, StringComparison.OrdinalIgnoreCase) == 0;
                        if (outputDaType)
                            num = new double?((double)row["Value"]);
                        continue;
                    }
                    // The type id that saveConfig wrote gives back its combo index (-1 if unknown).
                    // If several DI rows exist, the last one wins.
                    settingsConstChannelNumber = new long?(ListOfTypeIDAI.IndexOf(Convert.ToInt64(row["Value"])));
                }

            // An unknown id gives -1, which is below Items.Count, so it passes this check. For
            // example, a stored 3511 maps to index 2, which passes when the combo has three items.
            if (!settingsConstChannelNumber.HasValue || ((long)settingsConstChannelNumber.Value >= ((Infragistics.Shared.DisposableObjectCollectionBase)ultraCombo1.Items).Count) || !num.HasValue) {
                return false;
            }

            // An index of -1 from an unknown id clears the combo selection.
            prevSelectedIndex = ultraCombo1.SelectedIndex = (int)settingsConstChannelNumber;

            ultraNumericEditor1.Value = (double)num.Value;
            return true;
        }

        private bool saveConfig() {
            DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedFunctionBlock);
            foreach (DataRow row2 in dataTable.Rows) {
                if (string.Compare((string)row2["Name"], _constChannelLimitedDI, StringComparison.OrdinalIgnoreCase) == 0) {
                    // With no combo selection, the index is -1 and the list indexer throws
                    // ArgumentOutOfRangeException. An index of 3 or more also throws, because the
                    // list holds three ids.
                    row2["Value"] = ListOfTypeIDAI[ultraCombo1.SelectedIndex];
                    this.DataChanged = true;
                } else if (string.Compare((string)row2["Name"], _constChannelLimitedAI, StringComparison.OrdinalIgnoreCase) == 0) {
                    row2["Value"] = Convert.ToDouble(ultraNumericEditor1.Value);
                    this.DataChanged = true;
                }
            }

            // The table is written back only after at least one named row was assigned. A table
            // with neither row leaves the stored settings untouched.
            if (this.DataChanged) {
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.selectedFunctionBlock, dataTable);
            }
            // Returns true whether or not any row matched.
            return true;
        }

        #endregion Load and Save Configuration

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components owns ultraFormManager1, so disposing the container disposes the manager
            // too.
            if (disposing && (components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Designer generated code

        #region Variable declarations

        private System.ComponentModel.IContainer components = null;

        private Panel panel1;

        /// <summary>
        /// Holds a double limited to the range -1e12 to 1e12. Its value feeds the AI row.
        /// </summary>
        private UltraNumericEditor ultraNumericEditor1;
        private UltraGroupBox ultraGroupBox2;
        /// <summary>
        /// A DropDown style combo, so text can be typed. Only SelectedIndex is read, so typed text
        /// that matches no item yields -1.
        /// </summary>
        private UltraComboEditor ultraCombo1;
        private UltraLabel fbDescText;
        private UltraGroupBox ultraGroupBox1;
        /// <summary>
        /// The Cancel button: its DialogResult is Cancel, and the form uses it as CancelButton.
        /// </summary>
        private UltraButton ultraButton2;
        /// <summary>
        /// The OK button: it is the form's AcceptButton, and its Click runs OK_Click.
        /// </summary>
        private UltraButton ultraButton1;
        /// <summary>
        /// Draws the form frame through the four dock areas bound to it below.
        /// </summary>
        private UltraFormManager ultraFormManager1;
        private UltraFormDockArea ultraFormDockArea1;
        private UltraFormDockArea ultraFormDockArea2;
        private UltraFormDockArea ultraFormDockArea3;
        private UltraFormDockArea ultraFormDockArea4;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;

        #endregion Variable declarations

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.fbDescText = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraCombo1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraNumericEditor1 = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ultraFormDockArea1 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea2 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea3 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea4 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCombo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();

            this.SuspendLayout();

            //panel1
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.ultraButton1);
            this.panel1.Controls.Add(this.ultraButton2);
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Controls.Add(this.ultraGroupBox2);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.Name = "panel1";

            //ultraButton2
            this.ultraButton2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.ultraButton2, "ultraButton2");
            this.ultraButton2.Name = "ultraButton2";

            //ultraButton1
            resources.ApplyResources(this.ultraButton1, "ultraButton1");
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Click += new System.EventHandler(this.OK_Click);

            //ultraGroupBox1
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Controls.Add(this.fbDescText);
            this.ultraGroupBox1.Name = "ultraGroupBox1";

            //fbDescText
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.fbDescText.Appearance = appearance1;
            resources.ApplyResources(this.fbDescText, "fbDescText");
            this.fbDescText.Name = "fbDescText";

            //ultraGroupBox2
            resources.ApplyResources(this.ultraGroupBox2, "ultraGroupBox2");
            this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox2.Controls.Add(this.ultraNumericEditor1);
            this.ultraGroupBox2.Controls.Add(this.ultraCombo1);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox2.Name = "ultraGroupBox2";

            //ultraLabel1
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";

            //ultraLabel2
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";

            //ultraCombo1
            this.ultraCombo1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.ultraCombo1, "ultraCombo1");
            this.ultraCombo1.Name = "ultraCombo1";

            //ultraNumericEditor1
            appearance2.BackColor = System.Drawing.Color.White;
            this.ultraNumericEditor1.Appearance = appearance2;
            this.ultraNumericEditor1.BackColor = Color.White;
            resources.ApplyResources(this.ultraNumericEditor1, "ultraNumericEditor1");
            this.ultraNumericEditor1.MaskInput = resources.GetString("ultraNumericEditor1.MaskInput");
            this.ultraNumericEditor1.MaxValue = 1e+12;
            this.ultraNumericEditor1.MinValue = -1e+12;
            this.ultraNumericEditor1.Name = "ultraNumericEditor1";
            this.ultraNumericEditor1.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.ultraNumericEditor1.PromptChar = ' ';
            this.ultraNumericEditor1.SpinButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
            this.ultraNumericEditor1.SpinIncrement = 1d;

            //ultraFormManager1
            this.ultraFormManager1.Form = this;

            //ultraFormDockArea1
            this.ultraFormDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ultraFormDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea1.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea1.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ultraFormDockArea1, "ultraFormDockArea1");
            this.ultraFormDockArea1.Name = "ultraFormDockArea1";

            //ultraFormDockArea2
            this.ultraFormDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea2.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ultraFormDockArea2.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea2.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea2.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ultraFormDockArea2, "ultraFormDockArea2");
            this.ultraFormDockArea2.Name = "ultraFormDockArea2";

            //ultraFormDockArea3
            this.ultraFormDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ultraFormDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea3.FormManager = this.ultraFormManager1;
            resources.ApplyResources(this.ultraFormDockArea3, "ultraFormDockArea3");
            this.ultraFormDockArea3.Name = "ultraFormDockArea3";

            //ultraFormDockArea4
            this.ultraFormDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ultraFormDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea4.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea4.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ultraFormDockArea4, "ultraFormDockArea4");
            this.ultraFormDockArea4.Name = "ultraFormDockArea4";

            //this
            this.AcceptButton = this.ultraButton1;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ultraButton2;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ultraFormDockArea1);
            this.Controls.Add(this.ultraFormDockArea2);
            this.Controls.Add(this.ultraFormDockArea3);
            this.Controls.Add(this.ultraFormDockArea4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NORREFEN.Wizard.CompToConst";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);

            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraCombo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraNumericEditor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Designer generated code
    }

    #endregion SelraTorFunctionBlockCatalogueWizard
}
