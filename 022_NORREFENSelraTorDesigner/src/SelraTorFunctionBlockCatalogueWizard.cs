/*
 * Provides a modal dialog that edits the non-volatile item settings of a single function block,
 * and checks the configuration of every block in that catalogue. On Load, the form checks that
 * exactly one block is selected, reads its client's device description, and copies the matching
 * rows of the block's setting table into the edits and check boxes. OK checks the fixed borders
 * and the reserved channel id. GetInputMaskedEdits then writes the controls back into the setting
 * table and assigns or range-checks the channel slot. ValidateConfig runs on its own and groups
 * all of the catalogue's blocks by client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using NORREFEN.Helper.GUI;
using Infragistics.Win;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

namespace NORREFEN.SelraTor.Designer
{
    using Convert = System.Convert;

    /// <summary>
    /// The Load handler sets _selectedFunctionBlock and _deviceDescription, and both
    /// GetInputMaskedEdits and OkButton_Click read them. Those methods therefore depend on a Load
    /// that got past every early Close.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability",
        "CA1502:AvoidExcessiveComplexity",
        Justification = "Not easyli relevant for GUIs.")]
    public class SelraTorFunctionBlockCatalogueWizard
        : Form,
        IFunctionBlockCatalogueWizard,
        IStructureEditorWizard,
        IElementHooks
    {
        /// <summary>
        /// Column names of the setting DataTable. Each row pairs a setting name with its value.
        /// </summary>
        private const string SettingNameColumn = "Name";
        private const string SettingValueColumn = "Value";

        private SelraTorFunctionBlock _selectedFunctionBlock;
        /// <summary>
        /// Set from the block-object row's value when the edits are filled. It stays -1 when no
        /// such row exists.
        /// </summary>
        private int _nonVolatileItems;
        private DeviceDescription _deviceDescription;
        private readonly string _channelNameFieldName = "NonVolatileItemChannelName";
        private readonly string _channelIndividualFieldName = "NonVolatileItemIndividual";
        private readonly string _channelUseFixedLowerBorderFieldName = "NonVolatileItemUseFixedLowerBorder";
        private readonly string _channelFixedLowerBorderFieldName = "ChannelFixedLowerBorder";
        /// <summary>
        /// Setting-row name for the block-object entry. Its value is the channel slot, which is
        /// checked against the device description count when saving.
        /// </summary>
        private readonly string _blockObjectName = "ECU_"
                                                   + SelraTorStructureConstants.Catblocks.LogCat.NonVolatileItems.CatalogueFunctionBlockFunctionNames.NonVolatileI;
        private readonly string _channelValueFieldName = "NonVolatileItemChannelValue";
        private readonly string _channelUseFixedUpperBorderFieldName = "NonVolatileItemUseFixedUpperBorder";
        private readonly string _channelFixedUpperBorderFieldName = "ChannelFixedUpperBorder";
        /// <summary>
        /// Used in the window title, as the catalogue name matched in ValidateConfig, and as the
        /// wizard key passed to the GUIHelper channel checks.
        /// </summary>
        private readonly string _wizardName = "NonVolatileI";

        private IContainer components;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Panel panelMain;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.Misc.UltraButton buttonOk;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxSettings;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaLeft;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaRight;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaTop;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea formDockAreaBottom;
        private CheckBox checkBoxNonVolatileItemUseFixedUpperBorder;
        private CheckBox checkBoxNonVolatileItemUseFixedLowerBorderUsage;
        private CheckBox checkBoxNonVolatileItemIndividual;
        private Infragistics.Win.Misc.UltraLabel ultraLabelIndividual;
        private Infragistics.Win.Misc.UltraLabel ultraLabelReservedChannelId;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit maskedEditReservedChannelId;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit maskedEditNonVolatileItemFixedUpperBorder;
        private Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit maskedEditNonVolatileItemFixedLowerBorder;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxUpperBorder;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBoxLowerBorder;

        public string ConfigurationFileName
        {
            get;
            set;
        }

        public string Description
        {
            get
            {
                return ResourceStrings.WizardDescription;
            }
        }

        public SelraTorElements Elements { get; set; }

        public Image Image
        {
            get
            {
                return null;
            }
        }

        public string Name
        {
            // The name always comes from resources, because the setter below discards any value
            // assigned to it.
            get
            {
                return ResourceStrings.WizardName;
            }
            set
            {
            }
        }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Reset and set by GetInputMaskedEdits. It is true after OK only when at least one setting
        /// row was written back.
        /// </summary>
        public bool DataChanged { get; set; }

        public bool VisibleInToolBar
        {
            get
            {
                return false;
            }
        }

        #region Constructor
        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
            // This runs after InitializeComponent, because InitializeComponent assigns
            // Resources.FormText to Text and would otherwise replace this title.
            this.Text = _wizardName + Resources.WindowTitle;
            ultraGroupBox3.Text = _wizardName;
            ultraLabel3.Text = ResourceStrings.WizardDescription;
        }
        #endregion

        #region Contract Override

        /// <summary>
        /// The checks run in order: a null selection shows an error, an empty selection closes
        /// silently, more than one block shows an error, and a missing device description shows a
        /// warning. Each of these cases closes the form before any control is filled.
        /// </summary>
        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            if (SelectedFunctionBlocks == null)
            {
                CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error,
                    Resources.ErrorSelectFunctionBlocks, null);
                Close();
                return;
            }

            if (SelectedFunctionBlocks.Count == 0)
            {
                Close();
                return;
            }

            if (SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error,
                    Resources.ErrorSelectUniqueFunctionBlock, null);
                Close();
                return;
            }

            _selectedFunctionBlock = SelectedFunctionBlocks[0];
            // The device description is read from the selected block's client. Later range checks
            // depend on its first ECU, function block and NonVolatile_I entry.
            _deviceDescription =
                SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(
                    PstPropertyName.DeviceDescription, _selectedFunctionBlock.Client);

            if (_deviceDescription == null)
            {
                CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning,
                    Resources.ErrorDataRetrieve, null);
                Close();
                return;
            }

            // FillInputmaskedEdits shows its own message on failure. The message below is then
            // shown in addition, and the form stays open with whatever values were filled before
            // the failure.
            if (FillInputmaskedEdits())
                return;

            CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error,
                Resources.ErrorSettingsRetrieve + Environment.NewLine + Resources.ErrorSettingsRetrieveDetails, null);
        }

        public bool New(SelraTorElements orginal)
        {
            return true;
        }

        public void Saved(SelraTorElements clone, string fileName)
        {
            return;
        }

        /// <summary>
        /// Returns true when the catalogue does not exist or none of its blocks has a client.
        /// Otherwise every client must have a device description, and GUIHelper.CheckIoFnConfig
        /// decides using the per-client item counts.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input)
        {
            // The catalogue is matched by exact name and a namespace prefix. Only the first match
            // is checked.
            var catalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault(
                x => x.Name == _wizardName
                && x.Namespace.StartsWith(Resources.SmartLinkFunctionBlockNamespace));

            if (catalogue != null)
            {
                //region 1)allFunctionBlocksOfCatalogue
                var allFunctionBlocksOfCatalogue = input.GetFunctionBlocksByCatalogues(new[] { catalogue });
                //endregion
                //region 2)clientCollectionByFb
                var clientCollectionByFb = new Dictionary<SelraTorClient, List<SelraTorFunctionBlock>>();
                // The query is deferred, so it is enumerated once by Count() and again by the
                // loop.
                var actualBlocks = from fb in allFunctionBlocksOfCatalogue
                        where fb.Client != null
                        select fb;
                if (actualBlocks.Count() == 0)
                    return true;
                // Groups the blocks per client. For example, blocks A and B on client X and block
                // C on client Y give X→[A, B] and Y→[C].
                foreach (var fb in actualBlocks)
                {
                    if (!clientCollectionByFb.ContainsKey(fb.Client))
                    {
                        clientCollectionByFb.Add(fb.Client,
                            new List<SelraTorFunctionBlock>() {fb});
                        continue;
                    }
                    clientCollectionByFb[fb.Client].Add(fb);
                }
                //endregion
                // region 3)ecuNonVolatile_IValuesPerClient
                var ecuNonVolatile_IValuesPerClient = new Dictionary<SelraTorClient, int>();
                bool missingDeviceDescription = false;
                // The return inside this lambda only skips the current client. The loop continues,
                // and the flag makes the method fail after the loop.
                clientCollectionByFb.Keys.ToList().ForEach(client =>
                {
                    DeviceDescription deviceDescription =
                        SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(PstPropertyName.DeviceDescription,
                            client);
                    if (deviceDescription == null)
                    {
                        missingDeviceDescription = true;
                        return;
                    }
                    // The count comes from the first ECU, its first function block and its first
                    // NonVolatile_I entry. Convert.ToInt32 throws if that count is not numeric.
                    ecuNonVolatile_IValuesPerClient.Add(client,
                        Convert.ToInt32(deviceDescription.ECU[0].Functionblocks[0].NonVolatile_I[0].Count));
                });
                //endregion
                if (missingDeviceDescription)
                {
                    CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning,
                        Resources.ErrorDataRetrieve, null);
                    return false;
                }
                return GUIHelper.CheckIoFnConfig(input, _wizardName, _blockObjectName,
                    0, ecuNonVolatile_IValuesPerClient);
            }

            return true;
        }

        #endregion

        #region Internal Helper

        /// <summary>
        /// Matches each row's name without regard to case and copies its value into the related
        /// control. Any parse or conversion exception is shown to the user and turned into a false
        /// return.
        /// </summary>
        private bool FillInputmaskedEdits()
        {
            try
            {
                // The result of this call is not kept. Only the DataTable returned by the next
                // line is read.
                SelraTorFunctionBlockConfiguration.GetSettingPipeString(_selectedFunctionBlock);
                DataTable dt = SelraTorFunctionBlockConfiguration.GetSettingDataTable(_selectedFunctionBlock);
                long nvit = -1;

                foreach (DataRow dr in dt.Rows)
                {
                    if (string.Compare((string)dr[SettingNameColumn], _blockObjectName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (dr[SettingValueColumn] == null)
                            continue;

                        // A value that is not an integer aborts the fill with an error that names
                        // the raw value.
                        if (!long.TryParse(dr[SettingValueColumn].ToString(), out nvit))
                            throw new Exception(Resources.ErrorNonVolatileItemCountParser + dr[SettingValueColumn]);
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelValueFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        maskedEditReservedChannelId.Text = dr[SettingValueColumn].ToString();
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelIndividualFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Convert.ToBoolean accepts a boxed bool or the strings True and False.
                        // Any other text throws, and the catch below handles it.
                        checkBoxNonVolatileItemIndividual.Checked = Convert.ToBoolean(dr[SettingValueColumn]);
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelUseFixedLowerBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Setting Checked raises CheckedChanged only when the value changes. The
                        // border edits start disabled, so an unchecked stored value leaves them
                        // disabled and a checked one enables them through the handler.
                        checkBoxNonVolatileItemUseFixedLowerBorderUsage.Checked =
                            Convert.ToBoolean(dr[SettingValueColumn]);
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelUseFixedUpperBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        checkBoxNonVolatileItemUseFixedUpperBorder.Checked =
                            Convert.ToBoolean(dr[SettingValueColumn]);
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelFixedLowerBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        maskedEditNonVolatileItemFixedLowerBorder.Text = Convert.ToString(dr[SettingValueColumn]);
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelFixedUpperBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        maskedEditNonVolatileItemFixedUpperBorder.Text =
                            Convert.ToString(dr[SettingValueColumn]);
                    }
                }

                _nonVolatileItems = (int)nvit;
                return true;
            }
            catch (Exception exception)
            {
                CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error, exception.Message, null);
                return false;
            }
        }

        /// <summary>
        /// Writes the controls into a fresh copy of the setting table and stores it back only if a
        /// row was written. It returns true or throws, and OkButton_Click shows any exception.
        /// </summary>
        private bool GetInputMaskedEdits()
        {
            DataTable settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(_selectedFunctionBlock);
            // Cleared first so that a flag from an earlier OK attempt cannot trigger a write-back.
            DataChanged = false;

            try
            {
                foreach (DataRow dr in settingDataTable.Rows)
                {
                    if (string.Compare((string)dr[SettingNameColumn], _blockObjectName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Valid slots run from 0 to the count minus one. With a count of 8, slot 7
                        // passes and slot 8 throws.
                        int deviceDescriptionItmes = Convert.ToInt32(_deviceDescription.ECU[0].Functionblocks[0].NonVolatile_I[0].Count);
                        // The double cast first unboxes a long. The stored value must therefore be
                        // a boxed long, or an InvalidCastException is raised.
                        int channelId = (int)(long)dr[SettingValueColumn];

                        // A slot of -1, or one already used by another block of this wizard, is
                        // replaced by a slot from GUIHelper.GetChannelId. A result of -1 from it
                        // means no slot fits within the count.
                        if (channelId == -1
                            || GUIHelper.IsChannelDuplicate(Elements, _selectedFunctionBlock, _wizardName, _blockObjectName))
                        {
                            int retVal = GUIHelper.GetChannelId(Elements, _wizardName, _blockObjectName, deviceDescriptionItmes, _selectedFunctionBlock.Client);
                            if (retVal == -1)
                                throw new Exception(string.Format(Resources.ErrorNonVolatileItemCountRange, deviceDescriptionItmes));

                            dr[SettingValueColumn] = retVal;
                            DataChanged = true;
                        }
                        else if (channelId > deviceDescriptionItmes - 1)
                        {
                            throw new Exception(string.Format(Resources.ErrorNonVolatileItemCountRange, deviceDescriptionItmes));
                        }
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelValueFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The reserved channel text has already passed int.TryParse in
                        // OkButton_Click. Convert.ToInt32 here parses it again without the
                        // decimal-point style.
                        dr[SettingValueColumn] = Convert.ToInt32(maskedEditReservedChannelId.Text);
                        DataChanged = true;
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelIndividualFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Every matched row sets DataChanged, even when the value is the same as
                        // before, so matching any of these rows leads to a write-back.
                        dr[SettingValueColumn] = checkBoxNonVolatileItemIndividual.Checked;
                        DataChanged = true;
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelUseFixedLowerBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        dr[SettingValueColumn] = checkBoxNonVolatileItemUseFixedLowerBorderUsage.Checked;
                        DataChanged = true;
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelUseFixedUpperBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        dr[SettingValueColumn] = checkBoxNonVolatileItemUseFixedUpperBorder.Checked;
                        DataChanged = true;
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelFixedLowerBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // A border value is written only when its check box is on and its text is
                        // not empty. Otherwise the stored border is left as it was.
                        if (!string.IsNullOrEmpty(maskedEditNonVolatileItemFixedLowerBorder.Text)
                            && checkBoxNonVolatileItemUseFixedLowerBorderUsage.Checked)
                        {
                            dr[SettingValueColumn] = Convert.ToInt32(maskedEditNonVolatileItemFixedLowerBorder.Text);
                            DataChanged = true;
                        }
                    }
                    else if (string.Compare((string)dr[SettingNameColumn], _channelFixedUpperBorderFieldName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (!string.IsNullOrEmpty(maskedEditNonVolatileItemFixedUpperBorder.Text)
                            && checkBoxNonVolatileItemUseFixedUpperBorder.Checked)
                        {
                            dr[SettingValueColumn] = Convert.ToInt32(maskedEditNonVolatileItemFixedUpperBorder.Text);
                            DataChanged = true;
                        }
                    }
                }

                // The table is stored back through SetSettingPipeString only when a row was
                // written.
                if (DataChanged)
                    SelraTorFunctionBlockConfiguration.SetSettingPipeString(_selectedFunctionBlock, settingDataTable);
            } catch (Exception exception)
            {
                throw exception;
            }

            return true;
        }
        #endregion

        #region Events
        /// <summary>
        /// Keeps the lower-border edit enabled only while its check box is ticked. The designer
        /// starts the edit disabled.
        /// </summary>
        private void checkBoxNonVolatileItemUseFixedLowerBorderUsage_CheckedChanged(object sender, EventArgs e)
        {
            maskedEditNonVolatileItemFixedLowerBorder.Enabled = checkBoxNonVolatileItemUseFixedLowerBorderUsage.Checked == true ? true : false;
        }

        private void checkBoxNonVolatileItemUseFixedUpperBorder_CheckedChanged(object sender, EventArgs e)
        {
            maskedEditNonVolatileItemFixedUpperBorder.Enabled = checkBoxNonVolatileItemUseFixedUpperBorder.Checked == true ? true : false;
        }
       
        /// <summary>
        /// An unticked border check box becomes int.MinValue or int.MaxValue, so that side never
        /// limits the reserved channel id. Each failed check shows a message and returns, which
        /// leaves the dialog open for correction.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                int tmpLower = 0;
                int tmpUpper = 0;
                int reservedChannelId = 0;

                if (checkBoxNonVolatileItemUseFixedLowerBorderUsage.Checked)
                {
                    // A ticked border with an empty edit is treated as an error and shown through
                    // the catch below.
                    if (string.IsNullOrEmpty(maskedEditNonVolatileItemFixedLowerBorder.Text))
                        throw new Exception(Resources.ErrorCheckBoxNonVolatileItemUseFixedLowerBorderUsage);
                    tmpLower = Convert.ToInt32(maskedEditNonVolatileItemFixedLowerBorder.Text);
                }
                else
                    tmpLower = int.MinValue;

                if (checkBoxNonVolatileItemUseFixedUpperBorder.Checked)
                {
                    if (string.IsNullOrEmpty(maskedEditNonVolatileItemFixedUpperBorder.Text))
                        throw new Exception(Resources.ErrorCheckBoxNonVolatileItemUseFixedUpperBorder);
                    tmpUpper = Convert.ToInt32(maskedEditNonVolatileItemFixedUpperBorder.Text);
                }
                else
                    tmpUpper = int.MaxValue;

                // Both borders must be ticked and the lower must be strictly less than the upper.
                // For example, lower 10 with upper 10 is rejected.
                if (checkBoxNonVolatileItemUseFixedLowerBorderUsage.Checked
                    && checkBoxNonVolatileItemUseFixedUpperBorder.Checked
                    && tmpLower >= tmpUpper)
                {
                    CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning,
                        Resources.WarningFixedBorders + Environment.NewLine + Resources.WarningFixedBordersDetails, null);
                    return;
                }

                // With AllowDecimalPoint, text such as 3.0 parses as 3, and 3.5 fails. The decimal
                // separator follows the current culture.
                if (!int.TryParse(maskedEditReservedChannelId.Text, NumberStyles.AllowDecimalPoint,
                        CultureInfo.CurrentCulture, out reservedChannelId))
                    throw new Exception(Resources.ErrorAddReservedChannelIdEmpty);

                // With lower 5, upper 10 and reserved id 12, the id is out of range and a warning
                // is shown. With only the lower border ticked, any id of 5 or more passes.
                if (reservedChannelId < tmpLower || reservedChannelId > tmpUpper)
                {
                    CustomMessageBox.Show(WindowType.Warning, HeaderImage.Warning,
                        Resources.WarningReservedChannelIdOutOfBorders + Environment.NewLine + Resources.WarningReservedChannelIdOutOfBordersDetails, null);
                    return;
                }

                if (!GetInputMaskedEdits())
                {
                    CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error,
                        Resources.ErrorOnSaveData + Environment.NewLine + Resources.ErrorDataChanged, null);
                    return;
                }

                // The OK button has no designer DialogResult, so the form closes as OK only here,
                // after every check and the write-back have succeeded.
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.Error,
                    Resources.ErrorAdd + Environment.NewLine + exception.Message, null);
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposes the component container, which holds the form manager, and then runs the base
        /// Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree. Both border edits start disabled, and the Cancel button both
        /// carries DialogResult.Cancel and is set as CancelButton, so cancelling closes the dialog
        /// without any validation. The Load, OK and check box handlers are connected here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearanceDescription = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceUpperBorderGroup = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceUpperBorderEdit = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceLowerBorderGroup = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearanceLowerBorderEdit = new Infragistics.Win.Appearance();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.panelMain = new System.Windows.Forms.Panel();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOk = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBoxSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraGroupBoxUpperBorder = new Infragistics.Win.Misc.UltraGroupBox();
            this.maskedEditNonVolatileItemFixedUpperBorder = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.checkBoxNonVolatileItemUseFixedUpperBorder = new System.Windows.Forms.CheckBox();
            this.ultraGroupBoxLowerBorder = new Infragistics.Win.Misc.UltraGroupBox();
            this.maskedEditNonVolatileItemFixedLowerBorder = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage = new System.Windows.Forms.CheckBox();
            this.maskedEditReservedChannelId = new Infragistics.Win.UltraWinMaskedEdit.UltraMaskedEdit();
            this.checkBoxNonVolatileItemIndividual = new System.Windows.Forms.CheckBox();
            this.ultraLabelIndividual = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabelReservedChannelId = new Infragistics.Win.Misc.UltraLabel();
            this.formDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSettings)).BeginInit();
            this.ultraGroupBoxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxUpperBorder)).BeginInit();
            this.ultraGroupBoxUpperBorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLowerBorder)).BeginInit();
            this.ultraGroupBoxLowerBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.buttonCancel);
            this.panelMain.Controls.Add(this.buttonOk);
            this.panelMain.Controls.Add(this.ultraGroupBox3);
            this.panelMain.Controls.Add(this.ultraGroupBoxSettings);
            this.panelMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(9, 37);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(522, 413);
            this.panelMain.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonCancel.Location = new System.Drawing.Point(390, 370);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 50;
            this.buttonCancel.Text = Resources.ButtonCancelText;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonOk.Location = new System.Drawing.Point(272, 370);
            this.buttonOk.Margin = new System.Windows.Forms.Padding(4, 4, 4, 3);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(100, 28);
            this.buttonOk.TabIndex = 48;
            this.buttonOk.Text = Resources.ButtonOkText;
            this.buttonOk.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox3.Location = new System.Drawing.Point(16, 6);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(483, 90);
            this.ultraGroupBox3.TabIndex = 2;
            this.ultraGroupBox3.Text = Resources.GroupBoxWizardText;
            // 
            // ultraLabel3
            // 
            appearanceDescription.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabel3.Appearance = appearanceDescription;
            this.ultraLabel3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel3.Location = new System.Drawing.Point(11, 20);
            this.ultraLabel3.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(460, 50);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = Resources.LabelDescriptionText;
            // 
            // ultraGroupBoxSettings
            // 
            this.ultraGroupBoxSettings.Controls.Add(this.checkBoxNonVolatileItemIndividual);
            this.ultraGroupBoxSettings.Controls.Add(this.ultraLabelReservedChannelId);
            this.ultraGroupBoxSettings.Controls.Add(this.ultraLabelIndividual);
            this.ultraGroupBoxSettings.Controls.Add(this.maskedEditReservedChannelId);
            this.ultraGroupBoxSettings.Controls.Add(this.ultraGroupBoxUpperBorder);
            this.ultraGroupBoxSettings.Controls.Add(this.ultraGroupBoxLowerBorder);
            this.ultraGroupBoxSettings.Location = new System.Drawing.Point(16, 103);
            this.ultraGroupBoxSettings.Margin = new System.Windows.Forms.Padding(4);
            this.ultraGroupBoxSettings.Name = "ultraGroupBoxSettings";
            this.ultraGroupBoxSettings.Size = new System.Drawing.Size(483, 241);
            this.ultraGroupBoxSettings.TabIndex = 18;
            this.ultraGroupBoxSettings.Text = Resources.GroupBoxSettingsText;
            // 
            // ultraGroupBoxUpperBorder
            // 
            appearanceUpperBorderGroup.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGroupBoxUpperBorder.Appearance = appearanceUpperBorderGroup;
            this.ultraGroupBoxUpperBorder.Controls.Add(this.maskedEditNonVolatileItemFixedUpperBorder);
            this.ultraGroupBoxUpperBorder.Controls.Add(this.checkBoxNonVolatileItemUseFixedUpperBorder);
            this.ultraGroupBoxUpperBorder.Location = new System.Drawing.Point(256, 128);
            this.ultraGroupBoxUpperBorder.Name = "ultraGroupBoxUpperBorder";
            this.ultraGroupBoxUpperBorder.Size = new System.Drawing.Size(217, 90);
            this.ultraGroupBoxUpperBorder.TabIndex = 49;
            this.ultraGroupBoxUpperBorder.Text = Resources.GroupBoxUpperBorderText;
            // 
            // maskedEditNonVolatileItemFixedUpperBorder
            // 
            appearanceUpperBorderEdit.BackColorDisabled = System.Drawing.Color.Gainsboro;
            this.maskedEditNonVolatileItemFixedUpperBorder.Appearance = appearanceUpperBorderEdit;
            this.maskedEditNonVolatileItemFixedUpperBorder.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.maskedEditNonVolatileItemFixedUpperBorder.Enabled = false;
            this.maskedEditNonVolatileItemFixedUpperBorder.InputMask = Resources.UpperBorderInputMask;
            this.maskedEditNonVolatileItemFixedUpperBorder.Location = new System.Drawing.Point(53, 41);
            this.maskedEditNonVolatileItemFixedUpperBorder.Name = "maskedEditNonVolatileItemFixedUpperBorder";
            this.maskedEditNonVolatileItemFixedUpperBorder.NonAutoSizeHeight = 22;
            this.maskedEditNonVolatileItemFixedUpperBorder.PromptChar = ' ';
            this.maskedEditNonVolatileItemFixedUpperBorder.Size = new System.Drawing.Size(132, 22);
            this.maskedEditNonVolatileItemFixedUpperBorder.TabIndex = 47;
            // 
            // checkBoxNonVolatileItemUseFixedUpperBorder
            // 
            this.checkBoxNonVolatileItemUseFixedUpperBorder.AutoSize = true;
            this.checkBoxNonVolatileItemUseFixedUpperBorder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxNonVolatileItemUseFixedUpperBorder.Location = new System.Drawing.Point(17, 45);
            this.checkBoxNonVolatileItemUseFixedUpperBorder.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxNonVolatileItemUseFixedUpperBorder.Name = "checkBoxNonVolatileItemUseFixedUpperBorder";
            this.checkBoxNonVolatileItemUseFixedUpperBorder.Size = new System.Drawing.Size(18, 17);
            this.checkBoxNonVolatileItemUseFixedUpperBorder.TabIndex = 46;
            this.checkBoxNonVolatileItemUseFixedUpperBorder.UseVisualStyleBackColor = true;
            this.checkBoxNonVolatileItemUseFixedUpperBorder.CheckedChanged += new System.EventHandler(this.checkBoxNonVolatileItemUseFixedUpperBorder_CheckedChanged);
            // 
            // ultraGroupBoxLowerBorder
            // 
            appearanceLowerBorderGroup.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGroupBoxLowerBorder.Appearance = appearanceLowerBorderGroup;
            this.ultraGroupBoxLowerBorder.Controls.Add(this.maskedEditNonVolatileItemFixedLowerBorder);
            this.ultraGroupBoxLowerBorder.Controls.Add(this.checkBoxNonVolatileItemUseFixedLowerBorderUsage);
            this.ultraGroupBoxLowerBorder.Location = new System.Drawing.Point(26, 128);
            this.ultraGroupBoxLowerBorder.Name = "ultraGroupBoxLowerBorder";
            this.ultraGroupBoxLowerBorder.Size = new System.Drawing.Size(217, 90);
            this.ultraGroupBoxLowerBorder.TabIndex = 48;
            this.ultraGroupBoxLowerBorder.Text = Resources.GroupBoxLowerBorderText;
            // 
            // maskedEditNonVolatileItemFixedLowerBorder
            // 
            appearanceLowerBorderEdit.BackColorDisabled = System.Drawing.Color.Gainsboro;
            this.maskedEditNonVolatileItemFixedLowerBorder.Appearance = appearanceLowerBorderEdit;
            this.maskedEditNonVolatileItemFixedLowerBorder.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.maskedEditNonVolatileItemFixedLowerBorder.Enabled = false;
            this.maskedEditNonVolatileItemFixedLowerBorder.InputMask = Resources.LowerBorderInputMask;
            this.maskedEditNonVolatileItemFixedLowerBorder.Location = new System.Drawing.Point(51, 37);
            this.maskedEditNonVolatileItemFixedLowerBorder.Name = "maskedEditNonVolatileItemFixedLowerBorder";
            this.maskedEditNonVolatileItemFixedLowerBorder.NonAutoSizeHeight = 22;
            this.maskedEditNonVolatileItemFixedLowerBorder.PromptChar = ' ';
            this.maskedEditNonVolatileItemFixedLowerBorder.Size = new System.Drawing.Size(132, 22);
            this.maskedEditNonVolatileItemFixedLowerBorder.TabIndex = 42;
            // 
            // checkBoxNonVolatileItemUseFixedLowerBorderUsage
            // 
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.AutoSize = true;
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.Location = new System.Drawing.Point(15, 41);
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.Name = "checkBoxNonVolatileItemUseFixedLowerBorderUsage";
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.Size = new System.Drawing.Size(18, 17);
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.TabIndex = 38;
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.UseVisualStyleBackColor = true;
            this.checkBoxNonVolatileItemUseFixedLowerBorderUsage.CheckedChanged += new System.EventHandler(this.checkBoxNonVolatileItemUseFixedLowerBorderUsage_CheckedChanged);
            // 
            // maskedEditReservedChannelId
            // 
            this.maskedEditReservedChannelId.EditAs = Infragistics.Win.UltraWinMaskedEdit.EditAsType.String;
            this.maskedEditReservedChannelId.InputMask = Resources.ReservedChannelIdInputMask;
            this.maskedEditReservedChannelId.Location = new System.Drawing.Point(260, 42);
            this.maskedEditReservedChannelId.Name = "maskedEditReservedChannelId";
            this.maskedEditReservedChannelId.NonAutoSizeHeight = 22;
            this.maskedEditReservedChannelId.PromptChar = ' ';
            this.maskedEditReservedChannelId.Size = new System.Drawing.Size(155, 22);
            this.maskedEditReservedChannelId.TabIndex = 5;
            // 
            // checkBoxNonVolatileItemIndividual
            // 
            this.checkBoxNonVolatileItemIndividual.AutoSize = true;
            this.checkBoxNonVolatileItemIndividual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxNonVolatileItemIndividual.Location = new System.Drawing.Point(260, 90);
            this.checkBoxNonVolatileItemIndividual.Margin = new System.Windows.Forms.Padding(4);
            this.checkBoxNonVolatileItemIndividual.Name = "checkBoxNonVolatileItemIndividual";
            this.checkBoxNonVolatileItemIndividual.Size = new System.Drawing.Size(18, 17);
            this.checkBoxNonVolatileItemIndividual.TabIndex = 19;
            this.checkBoxNonVolatileItemIndividual.UseVisualStyleBackColor = true;
            // 
            // ultraLabelIndividual
            // 
            this.ultraLabelIndividual.AutoSize = true;
            this.ultraLabelIndividual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabelIndividual.Location = new System.Drawing.Point(26, 90);
            this.ultraLabelIndividual.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ultraLabelIndividual.Name = "ultraLabelIndividual";
            this.ultraLabelIndividual.Size = new System.Drawing.Size(113, 17);
            this.ultraLabelIndividual.TabIndex = 35;
            this.ultraLabelIndividual.Text = Resources.LabelIndividualText;
            // 
            // ultraLabelReservedChannelId
            // 
            this.ultraLabelReservedChannelId.AutoSize = true;
            this.ultraLabelReservedChannelId.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabelReservedChannelId.Location = new System.Drawing.Point(26, 45);
            this.ultraLabelReservedChannelId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ultraLabelReservedChannelId.Name = "ultraLabelReservedChannelId";
            this.ultraLabelReservedChannelId.Size = new System.Drawing.Size(81, 17);
            this.ultraLabelReservedChannelId.TabIndex = 33;
            this.ultraLabelReservedChannelId.Text = Resources.LabelReservedChannelIdText;
            // 
            // formDockAreaLeft
            // 
            this.formDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.formDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaLeft.FormManager = this.ultraFormManager1;
            this.formDockAreaLeft.InitialResizeAreaExtent = 9;
            this.formDockAreaLeft.Location = new System.Drawing.Point(0, 37);
            this.formDockAreaLeft.Name = "formDockAreaLeft";
            this.formDockAreaLeft.Size = new System.Drawing.Size(9, 413);
            // 
            // formDockAreaRight
            // 
            this.formDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.formDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaRight.FormManager = this.ultraFormManager1;
            this.formDockAreaRight.InitialResizeAreaExtent = 9;
            this.formDockAreaRight.Location = new System.Drawing.Point(531, 37);
            this.formDockAreaRight.Name = "formDockAreaRight";
            this.formDockAreaRight.Size = new System.Drawing.Size(9, 413);
            // 
            // formDockAreaTop
            // 
            this.formDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.formDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaTop.FormManager = this.ultraFormManager1;
            this.formDockAreaTop.Location = new System.Drawing.Point(0, 0);
            this.formDockAreaTop.Name = "formDockAreaTop";
            this.formDockAreaTop.Size = new System.Drawing.Size(540, 37);
            // 
            // formDockAreaBottom
            // 
            this.formDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.formDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaBottom.FormManager = this.ultraFormManager1;
            this.formDockAreaBottom.InitialResizeAreaExtent = 9;
            this.formDockAreaBottom.Location = new System.Drawing.Point(0, 450);
            this.formDockAreaBottom.Name = "formDockAreaBottom";
            this.formDockAreaBottom.Size = new System.Drawing.Size(540, 9);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(540, 459);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.formDockAreaLeft);
            this.Controls.Add(this.formDockAreaRight);
            this.Controls.Add(this.formDockAreaTop);
            this.Controls.Add(this.formDockAreaBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = Resources.FormText;
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxSettings)).EndInit();
            this.ultraGroupBoxSettings.ResumeLayout(false);
            this.ultraGroupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxUpperBorder)).EndInit();
            this.ultraGroupBoxUpperBorder.ResumeLayout(false);
            this.ultraGroupBoxUpperBorder.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxLowerBorder)).EndInit();
            this.ultraGroupBoxLowerBorder.ResumeLayout(false);
            this.ultraGroupBoxLowerBorder.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
