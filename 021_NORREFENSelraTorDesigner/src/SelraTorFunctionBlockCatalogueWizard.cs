/*
 * Edits the settings of one selected function block: a default float, optional minimum and maximum
 * bounds, a non-volatile flag and a channel ID. On load, the form checks that exactly one block is
 * selected and that its client carries a device description. LoadState then copies the block's
 * setting table into the controls. The OK button validates the inputs and calls SaveState, which
 * writes them back into the table, reassigns the channel ID when needed and stores the table only
 * if a row changed. ValidateConfig is independent of the dialog: it checks channel IDs across a
 * whole element set, client by client.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinMaskedEdit;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
#endregion

namespace NORREFEN.SelraTor.Designer {
    using Convert = System.Convert;
    using PST = NORREFEN.SelraTor.Data.PBXCommon.PST;

    /// <summary>
    /// Modal dialog that also serves as the wizard, structure editor and element hook object for
    /// the designer; the caller must set SelectedFunctionBlocks (and Elements, used by SaveState)
    /// before showing it.
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard, IElementHooks {
        #region Privates

        /// <summary>
        /// The single block being edited; set in the Load handler and used by both LoadState and
        /// SaveState.
        /// </summary>
        private SelraTorFunctionBlock activeFunctionBlock;
        /// <summary>
        /// Channel ID read by LoadState; it stays -1 when the table has no ID row or that row is
        /// empty.
        /// </summary>
        private Int32 channelIdMedian;
        /// <summary>
        /// Device description of the active block's client. SaveState reads the structure count
        /// from it to bound the channel ID, so it must be loaded first.
        /// </summary>
        private PST.DeviceDescription pstDevice;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The row names below are matched case-insensitively against the Name column of the
        /// setting table, in whatever order the rows come; rows with other names are ignored.
        /// </summary>
        private string channelIdName = "Functionblock_ID";
        private string defaultValueFriendlyName = "Default";
        private string nonVolatileName = "Non-Volatile Floats";
        private string minimumEnabledName = "MinimumEnabled";
        private string maximumEnabledName = "MaximumEnabled";
        private string minimumValueFriendlyName = "Minimum";
        private string maximumValueFriendlyName = "Maximum";
        /// <summary>
        /// Serves as the form title prefix, the group box caption and the catalogue name that
        /// ValidateConfig and the GUIHelper channel checks look up.
        /// </summary>
        private string aliasName = "NonVolatile_F";

        /// <summary>
        /// Prefix that a catalogue's namespace must start with, together with the aliasName match,
        /// for ValidateConfig to pick it.
        /// </summary>
        private string catalogueNamespace = "Function";
        private string parameterColumnName = "Name";
        private string valueColumnName = "Value";
        #endregion

        #region Publics

        public string ConfigurationFileName {
            get; set;
        }

        public string Description { 
            get { 
                return Lang.WizardDescription; 
            }
        }

        public SelraTorElements Elements {
            get; set;
        }

        /// <summary>
        /// No toolbar image; VisibleInToolBar is also false.
        /// </summary>
        public Image Image {
            get {
                return null;
            }
        }

        public string Name {
            get { 
                return Lang.WizardName; 
            }
            // Assignments are ignored; reads always return the Lang text.
            set {
            }
        }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks {
            get; set;
        }

        public bool DataChanged {
            get; set;
        }

        public bool VisibleInToolBar {
            get {
                return false;
            }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// These assignments run after InitializeComponent, so they replace the designer texts, for
        /// example the title Lang.wizCTEXW and the group caption Lang.WizardName.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard() {
            InitializeComponent();

            // Set texts
            Text = aliasName + Lang.wizSetText;
            ultraGroupBoxWizard.Text = aliasName;
            ultraLabelWizard.Text = Lang.WizardDescription;
        }

        #endregion

        #region Handlers

        //
        // Form loaded
        //
        private void SelraTorCatalogueWizard_Load(object sender, EventArgs e) {

            #region Retrieve instances

            // The checks run in order: a null list warns and closes, more than one block warns and
            // closes, and an empty list closes silently.
            if(SelectedFunctionBlocks == null) {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Cancel, Lang.warnOne);
                Close();
                return;
            }
            if(SelectedFunctionBlocks.Count > 1) {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Cancel, Lang.warnMultipleSelectedNotSupported);
                Close();
                return;
            }
            if(SelectedFunctionBlocks.Count == 0) {
                Close();
                return;
            }
                                         
            activeFunctionBlock = SelectedFunctionBlocks[0];
            // The block's client must hold a device description, because SaveState needs its
            // structure count; without one the dialog closes.
            pstDevice = SaveLoadHelper.ReadPropertyFromClient<PST.DeviceDescription>(SaveLoadHelper.DeviceDescription_Name, activeFunctionBlock.Client);

            if(pstDevice == null) {
                CustomMessageBox.Show(WindowType.Yes, HeaderImage.Warning, Lang.errInvalidPST);
                Close();
                return;
            }

            #endregion
            // A failed load leaves the form open with whatever control values were set before the
            // failure.
            if(!LoadState()) {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Cancel, Lang.warnPSTData + System.Environment.NewLine + Lang.errPropParamNull);
            }

        }

        #endregion


        /// <summary>
        /// Keeps the minimum field's enabled state in step with its check box; LoadState setting
        /// Checked to true also raises this, so loaded bounds become editable.
        /// </summary>
        private void checkBoxEnableMinimum_CheckedChanged(object sender, EventArgs e) {
            if(checkBoxEnableMinimum.Checked) {
                ultraMaskedEditMinimumValue.Enabled = true;
            } else {
                ultraMaskedEditMinimumValue.Enabled = false;
            }
        }

        private void checkBoxEnableMaximum_CheckedChanged(object sender, EventArgs e) {
            if(checkBoxEnableMaximum.Checked) {
                ultraMaskedEditMaximumValue.Enabled = true;
            } else {
                ultraMaskedEditMaximumValue.Enabled = false;
            }
        }

        //
        // OK button
        //
        private void buttonOK_Click(object sender, EventArgs e) {
            // The checks run in order: minimum, maximum, bound order, default, range. A thrown
            // Exception ends up in the catch below as one message, while a warning just returns
            // and keeps the dialog open.
            try {
                double minimumValue = 0;
                double maximumValue = 0;
                double defaultValue = 0;

                if(checkBoxEnableMinimum.Checked) {
                    if(string.IsNullOrEmpty(ultraMaskedEditMinimumValue.Text)) {
                        throw new Exception(Lang.errDefaultNotInput);
                    }
                    // Only a leading sign and a decimal point are allowed, with the separator
                    // taken from the current culture; group separators and surrounding whitespace
                    // make the parse fail.
                    if(!double.TryParse(ultraMaskedEditMinimumValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                           CultureInfo.CurrentCulture, out minimumValue)) {
                        throw new Exception(Lang.err32BitFloat);
                    }
                } else {
                    // A disabled bound becomes the widest float range, so the range check below
                    // never rejects a float-sized default because of it.
                    minimumValue = -float.MaxValue;
                }

                if(checkBoxEnableMaximum.Checked) {
                    if(string.IsNullOrEmpty(ultraMaskedEditMaximumValue.Text)) {
                        throw new Exception(Lang.errChannelNotInput);
                    }
                    if(!double.TryParse(ultraMaskedEditMaximumValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                           CultureInfo.CurrentCulture, out maximumValue)) {
                        throw new Exception(Lang.errFloat32);
                    }
                } else {
                    maximumValue = float.MaxValue;
                }

                // Equal bounds are rejected too; for example, minimum 10 and maximum 10 give the
                // warning.
                if(checkBoxEnableMinimum.Checked && checkBoxEnableMaximum.Checked && minimumValue >= maximumValue) {
                    CustomMessageBox.Show(WindowType.Yes, HeaderImage.Warning,
                        Lang.warnSettingDSNAC + System.Environment.NewLine + Lang.warnRecheck);
                    return;
                }

                // The default is always required; empty text fails TryParse and throws.
                if(!double.TryParse(ultraMaskedEditDefaultValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                       CultureInfo.CurrentCulture, out defaultValue)) {
                    throw new Exception(Lang.errDefaultVal);
                }

                // Example: minimum 0, maximum 100 and default 150 give the warning and nothing is
                // saved; with only maximum 3 enabled, a default of 5 also fails.
                if(defaultValue < minimumValue || defaultValue > maximumValue) {
                    CustomMessageBox.Show(WindowType.Yes, HeaderImage.Warning,
                        Lang.warnDefaultExch + System.Environment.NewLine + Lang.warnRecheck);
                    return;
                }

                // SaveState parses the fields again and can throw; those exceptions reach the same
                // catch below.
                if(!SaveState()) {
                    CustomMessageBox.Show(WindowType.OK, HeaderImage.Cancel, Lang.warnCannotApplySettings +
                        System.Environment.NewLine + Lang.warnRecheck);
                    return;
                }

                // Setting DialogResult closes the modal dialog; Cancel closes through its
                // designer-set DialogResult.Cancel.
                DialogResult = DialogResult.OK;
            } catch(Exception ex) {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Cancel, Lang.errCheckSettings +
                    System.Environment.NewLine + ex.Message);
            }
        }

        #region Methods

        /// <summary>
        /// Accepts every new element set without checks.
        /// </summary>
        public bool New(SelraTorElements orginal) {
            return true;
        }

        public void Saved(SelraTorElements clone, string fileName) {
        }

        /// <summary>
        /// Returns true when there is nothing to check: no matching catalogue, or no block of it
        /// with a client.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input) {
            SelraTorFunctionBlockCatalogue catalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault(
                c => c.Name == aliasName && c.Namespace.StartsWith(catalogueNamespace));
            if(catalogue == null) {
                return true;
            }

            IEnumerable<SelraTorFunctionBlock> functionBlocks = input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { catalogue })
                .Where(fb => fb.Client != null);
            // Groups the catalogue's blocks by client, so that channel IDs are checked against
            // each client's own structure count.
            Dictionary<SelraTorClient, List<SelraTorFunctionBlock>> functionBlocksByClient = new Dictionary<SelraTorClient, List<SelraTorFunctionBlock>>();
            if(functionBlocks.Count() == 0) {
                return true;
            }

            foreach(SelraTorFunctionBlock functionBlock in functionBlocks) {
                if(functionBlocksByClient.ContainsKey(functionBlock.Client)) {
                    functionBlocksByClient[functionBlock.Client].Add(functionBlock);
                } else {
                    functionBlocksByClient.Add(functionBlock.Client, new List<SelraTorFunctionBlock>() { functionBlock });
                }
            }

            Dictionary<SelraTorClient, int> structureCounts = new Dictionary<SelraTorClient, int>();
            // One client without a device description fails the whole validation before any count
            // is read.
            if(functionBlocksByClient.Keys.Any(client => SaveLoadHelper.ReadPropertyFromClient<PST.DeviceDescription>(SaveLoadHelper.DeviceDescription_Name, client) == null)) {
                CustomMessageBox.Show(WindowType.Yes, HeaderImage.Warning, Lang.errInvalidPST);
                return false;
            }
            functionBlocksByClient.Keys.ToList().ForEach(client => {
                PST.DeviceDescription device = SaveLoadHelper.ReadPropertyFromClient<PST.DeviceDescription>(SaveLoadHelper.DeviceDescription_Name, client);
                // The count comes from the first ECU, its first function block and its first
                // NonVolatile_F entry, the same path SaveState uses.
                structureCounts.Add(client, Convert.ToInt32(device.ECU[0].Functionblocks[0].NonVolatile_F[0].Count));
            });

            // Passes the catalogue name, the ID row name, 0 and the per-client counts to
            // GUIHelper, whose result decides validity.
            return GUIHelper.CheckIoFnConfig(input, aliasName, channelIdName, 0, structureCounts);
        }

        /// <summary>
        /// Disposes the designer container and the components registered in it, then the form
        /// itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ultraPanel = new System.Windows.Forms.Panel();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBoxWizard = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabelWizard = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBoxNonVolatileFloat = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxMaximum = new Infragistics.Win.Misc.UltraGroupBox();
            this.checkBoxEnableMaximum = new System.Windows.Forms.CheckBox();
            this.ultraMaskedEditMaximumValue = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.ultraGroupBoxMinimum = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraMaskedEditMinimumValue = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.checkBoxEnableMinimum = new System.Windows.Forms.CheckBox();
            this.ultraMaskedEditDefaultValue = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.checkBoxNonVolatileFloat = new System.Windows.Forms.CheckBox();
            this.labelNonVolatileFloat = new Infragistics.Win.Misc.UltraLabel();
            this.labelDefault = new Infragistics.Win.Misc.UltraLabel();
            this.ultraFormDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.ultraPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxWizard)).BeginInit();
            this.ultraGroupBoxWizard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxNonVolatileFloat)).BeginInit();
            this.ultraGroupBoxNonVolatileFloat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMaximum)).BeginInit();
            this.ultraGroupBoxMaximum.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMinimum)).BeginInit();
            this.ultraGroupBoxMinimum.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // ultraPanel
            // 
            this.ultraPanel.Controls.Add(this.buttonCancel);
            this.ultraPanel.Controls.Add(this.buttonOK);
            this.ultraPanel.Controls.Add(this.ultraGroupBoxWizard);
            this.ultraPanel.Controls.Add(this.ultraGroupBoxNonVolatileFloat);
            this.ultraPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ultraPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel.Location = new System.Drawing.Point(9, 37);
            this.ultraPanel.Name = "ultraPanel";
            this.ultraPanel.Size = new System.Drawing.Size(551, 407);
            this.ultraPanel.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(419, 364);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 50;
            this.buttonCancel.Text = Lang.btnCancel;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOK.Location = new System.Drawing.Point(301, 364);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 3);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 28);
            this.buttonOK.TabIndex = 49;
            this.buttonOK.Text = Lang.btnOk;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // ultraGroupBoxWizard
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            this.ultraGroupBoxWizard.Appearance = appearance1;
            this.ultraGroupBoxWizard.Controls.Add(this.ultraLabelWizard);
            this.ultraGroupBoxWizard.Location = new System.Drawing.Point(16, 6);
            this.ultraGroupBoxWizard.Name = "ultraGroupBoxWizard";
            this.ultraGroupBoxWizard.Size = new System.Drawing.Size(529, 90);
            this.ultraGroupBoxWizard.TabIndex = 2;
            this.ultraGroupBoxWizard.Text = Lang.WizardName;
            // 
            // ultraLabelWizard
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabelWizard.Appearance = appearance2;
            this.ultraLabelWizard.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabelWizard.Location = new System.Drawing.Point(11, 20);
            this.ultraLabelWizard.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabelWizard.Name = "ultraLabelWizard";
            this.ultraLabelWizard.Size = new System.Drawing.Size(492, 50);
            this.ultraLabelWizard.TabIndex = 2;
            this.ultraLabelWizard.Text = Lang.WizardDescription;
            // 
            // ultraGroupBoxNonVolatileFloat
            // 
            this.ultraGroupBoxNonVolatileFloat.Controls.Add(this.checkBoxNonVolatileFloat);
            this.ultraGroupBoxNonVolatileFloat.Controls.Add(this.labelNonVolatileFloat);
            this.ultraGroupBoxNonVolatileFloat.Controls.Add(this.labelDefault);
            this.ultraGroupBoxNonVolatileFloat.Controls.Add(this.ultraGroupBoxMinimum);
            this.ultraGroupBoxNonVolatileFloat.Controls.Add(this.ultraMaskedEditDefaultValue);
            this.ultraGroupBoxNonVolatileFloat.Controls.Add(this.ultraGroupBoxMaximum);
            this.ultraGroupBoxNonVolatileFloat.Location = new System.Drawing.Point(16, 103);
            this.ultraGroupBoxNonVolatileFloat.Margin = new System.Windows.Forms.Padding(4);
            this.ultraGroupBoxNonVolatileFloat.Name = "ultraGroupBoxNonVolatileFloat";
            this.ultraGroupBoxNonVolatileFloat.Size = new System.Drawing.Size(528, 246);
            this.ultraGroupBoxNonVolatileFloat.TabIndex = 18;
            this.ultraGroupBoxNonVolatileFloat.Text = Lang.ctlSettings;
            // 
            // ultraGroupBoxMaximum
            // 
            appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGroupBoxMaximum.Appearance = appearance3;
            this.ultraGroupBoxMaximum.Controls.Add(this.checkBoxEnableMaximum);
            this.ultraGroupBoxMaximum.Controls.Add(this.ultraMaskedEditMaximumValue);
            this.ultraGroupBoxMaximum.Location = new System.Drawing.Point(271, 124);
            this.ultraGroupBoxMaximum.Name = "ultraGroupBoxMaximum";
            this.ultraGroupBoxMaximum.Size = new System.Drawing.Size(251, 95);
            this.ultraGroupBoxMaximum.TabIndex = 49;
            this.ultraGroupBoxMaximum.Text = Lang.ctlMaximum;
            // 
            // checkBoxEnableMaximum
            // 
            this.checkBoxEnableMaximum.AutoSize = true;
            this.checkBoxEnableMaximum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxEnableMaximum.Location = new System.Drawing.Point(14, 46);
            this.checkBoxEnableMaximum.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxEnableMaximum.Name = "checkBoxEnableMaximum";
            this.checkBoxEnableMaximum.Size = new System.Drawing.Size(18, 17);
            this.checkBoxEnableMaximum.TabIndex = 46;
            this.checkBoxEnableMaximum.UseVisualStyleBackColor = true;
            this.checkBoxEnableMaximum.CheckedChanged += new System.EventHandler(this.checkBoxEnableMaximum_CheckedChanged);
            // 
            // ultraMaskedEditMaximumValue
            // 
            appearance4.BackColorDisabled = System.Drawing.Color.Gainsboro;
            appearance4.BackColorDisabled2 = System.Drawing.Color.Transparent;
            this.ultraMaskedEditMaximumValue.Appearance = appearance4;
            this.ultraMaskedEditMaximumValue.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraMaskedEditMaximumValue.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.ultraMaskedEditMaximumValue.Enabled = false;
            this.ultraMaskedEditMaximumValue.InputMask = "nnnnn";
            this.ultraMaskedEditMaximumValue.Location = new System.Drawing.Point(47, 42);
            this.ultraMaskedEditMaximumValue.Name = "ultraMaskedEditMaximumValue";
            this.ultraMaskedEditMaximumValue.NonAutoSizeHeight = 22;
            this.ultraMaskedEditMaximumValue.Nullable = false;
            this.ultraMaskedEditMaximumValue.PromptChar = ' ';
            this.ultraMaskedEditMaximumValue.Size = new System.Drawing.Size(198, 22);
            this.ultraMaskedEditMaximumValue.TabIndex = 47;
            this.ultraMaskedEditMaximumValue.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextSection;
            // 
            // ultraGroupBoxMinimum
            // 
            appearance5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGroupBoxMinimum.Appearance = appearance5;
            this.ultraGroupBoxMinimum.Controls.Add(this.ultraMaskedEditMinimumValue);
            this.ultraGroupBoxMinimum.Controls.Add(this.checkBoxEnableMinimum);
            this.ultraGroupBoxMinimum.Location = new System.Drawing.Point(11, 124);
            this.ultraGroupBoxMinimum.Name = "ultraGroupBoxMinimum";
            this.ultraGroupBoxMinimum.Size = new System.Drawing.Size(250, 95);
            this.ultraGroupBoxMinimum.TabIndex = 48;
            this.ultraGroupBoxMinimum.Text = Lang.ctlMinimum;
            // 
            // ultraMaskedEditMinimumValue
            // 
            appearance6.BackColorDisabled = System.Drawing.Color.Gainsboro;
            this.ultraMaskedEditMinimumValue.Appearance = appearance6;
            this.ultraMaskedEditMinimumValue.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraMaskedEditMinimumValue.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.ultraMaskedEditMinimumValue.Enabled = false;
            this.ultraMaskedEditMinimumValue.InputMask = "-nnnnnnnnnnnnnn.nnnnnn";
            this.ultraMaskedEditMinimumValue.Location = new System.Drawing.Point(41, 42);
            this.ultraMaskedEditMinimumValue.Name = "ultraMaskedEditMinimumValue";
            this.ultraMaskedEditMinimumValue.NonAutoSizeHeight = 22;
            this.ultraMaskedEditMinimumValue.Nullable = false;
            this.ultraMaskedEditMinimumValue.PromptChar = ' ';
            this.ultraMaskedEditMinimumValue.Size = new System.Drawing.Size(203, 22);
            this.ultraMaskedEditMinimumValue.TabIndex = 42;
            this.ultraMaskedEditMinimumValue.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextSection;
            // 
            // checkBoxEnableMinimum
            // 
            this.checkBoxEnableMinimum.AutoSize = true;
            this.checkBoxEnableMinimum.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxEnableMinimum.Location = new System.Drawing.Point(9, 46);
            this.checkBoxEnableMinimum.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxEnableMinimum.Name = "checkBoxEnableMinimum";
            this.checkBoxEnableMinimum.Size = new System.Drawing.Size(18, 17);
            this.checkBoxEnableMinimum.TabIndex = 38;
            this.checkBoxEnableMinimum.UseVisualStyleBackColor = true;
            this.checkBoxEnableMinimum.CheckedChanged += new System.EventHandler(this.checkBoxEnableMinimum_CheckedChanged);
            // 
            // ultraMaskedEditDefaultValue
            // 
            this.ultraMaskedEditDefaultValue.DisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.ultraMaskedEditDefaultValue.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.ultraMaskedEditDefaultValue.InputMask = "-nnnnnnnnnnnnnn.nnnnnn";
            this.ultraMaskedEditDefaultValue.Location = new System.Drawing.Point(183, 42);
            this.ultraMaskedEditDefaultValue.Name = "ultraMaskedEditDefaultValue";
            this.ultraMaskedEditDefaultValue.NonAutoSizeHeight = 22;
            this.ultraMaskedEditDefaultValue.Nullable = false;
            this.ultraMaskedEditDefaultValue.PromptChar = ' ';
            this.ultraMaskedEditDefaultValue.Size = new System.Drawing.Size(148, 22);
            this.ultraMaskedEditDefaultValue.TabIndex = 5;
            this.ultraMaskedEditDefaultValue.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextSection;
            // 
            // checkBoxNonVolatileFloat
            // 
            this.checkBoxNonVolatileFloat.AutoSize = true;
            this.checkBoxNonVolatileFloat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxNonVolatileFloat.Location = new System.Drawing.Point(183, 90);
            this.checkBoxNonVolatileFloat.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxNonVolatileFloat.Name = "checkBoxNonVolatileFloat";
            this.checkBoxNonVolatileFloat.Size = new System.Drawing.Size(18, 17);
            this.checkBoxNonVolatileFloat.TabIndex = 19;
            this.checkBoxNonVolatileFloat.UseVisualStyleBackColor = true;
            // 
            // labelNonVolatileFloat
            // 
            this.labelNonVolatileFloat.AutoSize = true;
            this.labelNonVolatileFloat.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelNonVolatileFloat.Location = new System.Drawing.Point(20, 89);
            this.labelNonVolatileFloat.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelNonVolatileFloat.Name = "labelNonVolatileFloat";
            this.labelNonVolatileFloat.Size = new System.Drawing.Size(113, 17);
            this.labelNonVolatileFloat.TabIndex = 35;
            this.labelNonVolatileFloat.Text = Lang.lblNonVolatileFloat;
            // 
            // labelDefault
            // 
            this.labelDefault.AutoSize = true;
            this.labelDefault.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDefault.Location = new System.Drawing.Point(20, 45);
            this.labelDefault.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelDefault.Name = "labelDefault";
            this.labelDefault.Size = new System.Drawing.Size(81, 17);
            this.labelDefault.TabIndex = 33;
            this.labelDefault.Text = Lang.lblDefault;
            // 
            // ultraFormDockAreaLeft
            // 
            this.ultraFormDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaLeft.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaLeft.InitialResizeAreaExtent = 9;
            this.ultraFormDockAreaLeft.Location = new System.Drawing.Point(0, 37);
            this.ultraFormDockAreaLeft.Name = "ultraFormDockAreaLeft";
            this.ultraFormDockAreaLeft.Size = new System.Drawing.Size(9, 407);
            // 
            // ultraFormDockAreaRight
            // 
            this.ultraFormDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaRight.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaRight.InitialResizeAreaExtent = 9;
            this.ultraFormDockAreaRight.Location = new System.Drawing.Point(560, 37);
            this.ultraFormDockAreaRight.Name = "ultraFormDockAreaRight";
            this.ultraFormDockAreaRight.Size = new System.Drawing.Size(9, 407);
            // 
            // ultraFormDockAreaTop
            // 
            this.ultraFormDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaTop.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaTop.Location = new System.Drawing.Point(0, 0);
            this.ultraFormDockAreaTop.Name = "ultraFormDockAreaTop";
            this.ultraFormDockAreaTop.Size = new System.Drawing.Size(569, 37);
            // 
            // ultraFormDockAreaBottom
            // 
            this.ultraFormDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockAreaBottom.FormManager = this.ultraFormManager;
            this.ultraFormDockAreaBottom.InitialResizeAreaExtent = 9;
            this.ultraFormDockAreaBottom.Location = new System.Drawing.Point(0, 444);
            this.ultraFormDockAreaBottom.Name = "ultraFormDockAreaBottom";
            this.ultraFormDockAreaBottom.Size = new System.Drawing.Size(569, 9);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(569, 453);
            this.Controls.Add(this.ultraPanel);
            this.Controls.Add(this.ultraFormDockAreaLeft);
            this.Controls.Add(this.ultraFormDockAreaRight);
            this.Controls.Add(this.ultraFormDockAreaTop);
            this.Controls.Add(this.ultraFormDockAreaBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Lang.wizCTEXW;
            this.Load += new System.EventHandler(this.SelraTorCatalogueWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ultraPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxWizard)).EndInit();
            this.ultraGroupBoxWizard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxNonVolatileFloat)).EndInit();
            this.ultraGroupBoxNonVolatileFloat.ResumeLayout(false);
            this.ultraGroupBoxNonVolatileFloat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMaximum)).EndInit();
            this.ultraGroupBoxMaximum.ResumeLayout(false);
            this.ultraGroupBoxMaximum.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxMinimum)).EndInit();
            this.ultraGroupBoxMinimum.ResumeLayout(false);
            this.ultraGroupBoxMinimum.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created and laid out by InitializeComponent.
        /// </summary>
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
        private System.Windows.Forms.Panel ultraPanel;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxWizard;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxNonVolatileFloat;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaLeft;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaRight;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaTop;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockAreaBottom;
        private System.Windows.Forms.CheckBox checkBoxEnableMaximum;
        private System.Windows.Forms.CheckBox checkBoxEnableMinimum;
        private System.Windows.Forms.CheckBox checkBoxNonVolatileFloat;
        private Infragistics.Win.Misc.UltraLabel labelNonVolatileFloat;
        private Infragistics.Win.Misc.UltraLabel labelDefault;
        private Infragistics.Win.Misc.UltraLabel ultraLabelWizard;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ultraMaskedEditDefaultValue;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ultraMaskedEditMaximumValue;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit ultraMaskedEditMinimumValue;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMaximum;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxMinimum;
        #endregion

        /// <summary>
        /// Any exception, such as a Name value that is not a string or an unparseable ID, is shown
        /// in a message and turns into false.
        /// </summary>
        private bool LoadState() {
            // -1 marks that no channel ID was found.
            long channelIdValue = -1;
            try {
                SelraTorFunctionBlockConfiguration.GetSettingPipeString(activeFunctionBlock);

                DataTable dt = SelraTorFunctionBlockConfiguration.GetSettingDataTable(activeFunctionBlock);

                foreach(DataRow dr in dt.Rows) {
                    if(System.String.Compare((string)dr[parameterColumnName], channelIdName, StringComparison.OrdinalIgnoreCase) == 0) {
                        // An empty ID row is skipped and leaves the ID at -1.
                        if(dr[valueColumnName] == null || dr[valueColumnName] == DBNull.Value) {
                            continue;
                        }
                        if(long.TryParse(dr[valueColumnName].ToString(), out channelIdValue)) {
                            continue;
                        }
                        // A non-empty ID that is not a whole number stops the load with its value
                        // in the message.
                        throw new Exception(Lang.errChannel + dr[valueColumnName]);
                    }

                    if(System.String.Compare((string)dr[parameterColumnName], defaultValueFriendlyName, StringComparison.OrdinalIgnoreCase) == 0) {
                        ultraMaskedEditDefaultValue.Text = dr[valueColumnName].ToString();
                        continue;
                    }

                    if(System.String.Compare((string)dr[parameterColumnName], nonVolatileName, StringComparison.OrdinalIgnoreCase) == 0) {
                        // Convert.ToBoolean turns null into false and throws on a value that
                        // cannot convert, which ends the load.
                        checkBoxNonVolatileFloat.Checked = Convert.ToBoolean(dr[valueColumnName]);
                        continue;
                    }

                    if(System.String.Compare((string)dr[parameterColumnName], minimumEnabledName, StringComparison.OrdinalIgnoreCase) == 0) {
                        checkBoxEnableMinimum.Checked = Convert.ToBoolean(dr[valueColumnName]);
                        continue;
                    }

                    if(System.String.Compare((string)dr[parameterColumnName], maximumEnabledName, StringComparison.OrdinalIgnoreCase) == 0) {
                        checkBoxEnableMaximum.Checked = Convert.ToBoolean(dr[valueColumnName]);
                        continue;
                    }

                    if(System.String.Compare((string)dr[parameterColumnName], minimumValueFriendlyName, StringComparison.OrdinalIgnoreCase) == 0) {
                        ultraMaskedEditMinimumValue.Text = Convert.ToString(dr[valueColumnName]);
                        continue;
                    }

                    if(System.String.Compare((string)dr[parameterColumnName], maximumValueFriendlyName, StringComparison.OrdinalIgnoreCase) == 0) {
                        ultraMaskedEditMaximumValue.Text = Convert.ToString(dr[valueColumnName]);
                        continue;
                    }
                }
                // Narrowed to Int32; the -1 default stays -1.
                channelIdMedian = (int)channelIdValue;
                return true;
            } catch(Exception e) {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Cancel, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Writes the control values into the rows of the table from GetSettingDataTable. It may
        /// throw on bad input, and the OK handler catches that.
        /// </summary>
        private bool SaveState() {
            double destinationFloat;
            DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(activeFunctionBlock);
            // Reset on every save, so it reflects only this call.
            DataChanged = false;

            foreach(DataRow dr in dataTable.Rows) {
                if(System.String.Compare((string)dr[parameterColumnName], channelIdName, StringComparison.OrdinalIgnoreCase) == 0) {
                    // Valid channel IDs run from 0 to the structure count minus one.
                    Int32 nbrStructures = Convert.ToInt32(pstDevice.ECU[0].Functionblocks[0].NonVolatile_F[0].Count);
                    // The stored ID must be a boxed long; any other type throws when it is
                    // unboxed.
                    int channelId = (int)(long)dr[valueColumnName];
                    // Reassigns the ID when it is unset, already used by another block, or out of
                    // range; for example, with 4 structures an ID of 4 is replaced.
                    if(channelId == -1 ||
                        GUIHelper.IsChannelDuplicate(Elements, activeFunctionBlock, aliasName, channelIdName) ||
                        channelId > nbrStructures - 1) {
                        int newChannelId = GUIHelper.GetChannelId(Elements, aliasName, channelIdName, nbrStructures, activeFunctionBlock.Client);
                        // -1 from GetChannelId means no free ID within the structure count, so the
                        // save fails with that count in the message.
                        if(newChannelId == -1) {
                            throw new Exception(String.Format(Lang.errInconsistentDataSources, nbrStructures));
                        }
                        dr[valueColumnName] = newChannelId;
                        DataChanged = true;
                    }
                    continue;
                }

                if(System.String.Compare((string)dr[parameterColumnName], defaultValueFriendlyName, StringComparison.OrdinalIgnoreCase) == 0) {
                    if(!double.TryParse(ultraMaskedEditDefaultValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                           CultureInfo.CurrentCulture, out destinationFloat)) {
                        throw new Exception(Lang.errDefaultVal);
                    }
                    dr[valueColumnName] = destinationFloat;
                    DataChanged = true;
                    continue;
                }

                // The flag rows are written on every save and mark the data changed even when
                // their values are the same.
                if(System.String.Compare((string)dr[parameterColumnName], nonVolatileName, StringComparison.OrdinalIgnoreCase) == 0) {
                    dr[valueColumnName] = checkBoxNonVolatileFloat.Checked;
                    DataChanged = true;
                    continue;
                }

                if(System.String.Compare((string)dr[parameterColumnName], minimumEnabledName, StringComparison.OrdinalIgnoreCase) == 0) {
                    dr[valueColumnName] = checkBoxEnableMinimum.Checked;
                    DataChanged = true;
                    continue;
                }

                if(System.String.Compare((string)dr[parameterColumnName], maximumEnabledName, StringComparison.OrdinalIgnoreCase) == 0) {
                    dr[valueColumnName] = checkBoxEnableMaximum.Checked;
                    DataChanged = true;
                    continue;
                }

                if(System.String.Compare((string)dr[parameterColumnName], minimumValueFriendlyName, StringComparison.OrdinalIgnoreCase) == 0) {
                    // A disabled or empty bound leaves the stored value in the row unchanged.
                    if(string.IsNullOrEmpty(ultraMaskedEditMinimumValue.Text) || !checkBoxEnableMinimum.Checked) {
                        continue;
                    }
                    if(!double.TryParse(ultraMaskedEditMinimumValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                           CultureInfo.CurrentCulture, out destinationFloat)) {
                        throw new Exception(Lang.err32BitFloat);
                    }
                    dr[valueColumnName] = destinationFloat;
                    DataChanged = true;
                    continue;
                }

                if(System.String.Compare((string)dr[parameterColumnName], maximumValueFriendlyName, StringComparison.OrdinalIgnoreCase) == 0) {
                    if(string.IsNullOrEmpty(ultraMaskedEditMaximumValue.Text) || !checkBoxEnableMaximum.Checked) {
                        continue;
                    }
                    if(!double.TryParse(ultraMaskedEditMaximumValue.Text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                           CultureInfo.CurrentCulture, out destinationFloat)) {
                        throw new Exception(Lang.errFloat32);
                    }
                    dr[valueColumnName] = destinationFloat;
                    DataChanged = true;
                    continue;
                }
            }
            // The table is stored on the block only when some row was written.
            if(DataChanged) {
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(activeFunctionBlock, dataTable);
            }
            return true;
        }

        #endregion
    }
}
