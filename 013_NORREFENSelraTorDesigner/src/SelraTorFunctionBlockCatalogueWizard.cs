/*
 * Edits the settings of a single selected function block through a channel combo and a numeric
 * constant. On load, exactly one selected block is required: the combo is filled from the channel
 * list, then the block's setting table is read to preselect the channel and the constant. With
 * zero or several selected blocks, an error box is shown and the form closes. OK writes the combo
 * choice, mapped to a channel code, and the constant back into the setting table and stores the
 * table on the block. SelectedFunctionBlocks must be assigned before the form is shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Designer
{
    using Convert = System.Convert;

    public partial class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        private readonly string ConstantMaskType = Module1.t<string>(2878191583u);
        private readonly string ConstantInternalFunctionBlockName = Module1.r<string>(534121021u);
        /// <summary>
        /// Combo items in split order, so position i in the combo pairs with channelValueCodes[i]
        /// when saving.
        /// </summary>
        private readonly string[] channelValues = WizardResources.ChannelValues.Split(';');
        /// <summary>
        /// Indexed by the stored channel number minus one to get the combo position, so a stored 1
        /// reads element 0; a stored 0 would index -1 and throw.
        /// </summary>
        private readonly List<long> channelIndexes = new List<long>(Module1.r<long[]>(2487919646u));
        /// <summary>
        /// Indexed by the combo's SelectedIndex when saving, so it must have at least as many
        /// entries as channelValues.
        /// </summary>
        private readonly List<long> channelValueCodes = new List<long>(Module1.r<long[]>(3853883844u));
        /// <summary>
        /// Assigned only in Load when exactly one block is selected, and read by both the
        /// preselection and the save.
        /// </summary>
        private SelraTorFunctionBlock functionBlock;
        private int selectedChannelIndex;
        private string AssemblyName { get; set; }

        /// <summary>
        /// InitializeComponent must run first, because NORREFEN_Initialize writes to controls it
        /// creates.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
            this.NORREFEN_Initialize();
        }

        #region IStructureEditorWizard implementation

        /// <summary> Configuration file name. </summary>
        public string ConfigurationFileName { get; set; }

        /// <summary> Description of the wizard. </summary>
        public string Description { get { return WizardResources.WizardDescription; } }

        /// <summary> Parent element list. </summary>
        public SelraTorElements Elements { get; set; }

        /// <summary> Image associated to the wizard (icon). </summary>
        public Image Image { get { return null; } }

        /// <summary> Name of the wizard. </summary>
        public string Name { get { return WizardResources.WizardName; } set {} }

        /// <summary> Gets or sets the selected function blocks. </summary>
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary> Gets or sets whether data has changed. </summary>
        public bool DataChanged { get; set; }

        /// <summary> Value indicating whether the wizard should be visible in the toolbar. </summary>
        public bool VisibleInToolBar { get { return false; } }

        #endregion IStructureEditorWizard implementation

        #region Class implementation

        private void NORREFEN_Initialize()
        {
            ucFB.Text = WizardResources.FBName;
            uc_mux_channel.Select();
            this.Text = WizardResources.FBName + Module1.q<string>(1479539693u);
            ucDescription.Text = WizardResources.Description;
        }

        private void ucFB_Load(object sender, EventArgs e)
        {
            string VarName = null;
            string[] VarArray = null;
            Int32 i = 0;
            // Throws if SelectedFunctionBlocks was never assigned, because Count is read before
            // any null check.
            bool isNew = (this.SelectedFunctionBlocks.Count == 0);
            bool isList = (this.SelectedFunctionBlocks.Count > 1);
            this.AssemblyName = Path.GetFileName(this.GetType().Module.ScopeName);
            if (isList)
            {
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.OK, NORREFEN.Helper.GUI.HeaderImage.Error, Module1.r<string>(1298644744u) + System.Environment.NewLine + Module1.p<string>(3173740573u), null, false, false);
                Close();
            }
            else
            {
                if (!isNew)
                {
                    functionBlock = this.SelectedFunctionBlocks[0];
                    VarArray = channelValues;
                    // The combo is filled before NORREFEN_CanWeContinue runs, because setting
                    // SelectedIndex there needs the items to exist.
                    for(; i < VarArray.Length; i++)
                    {
                        VarName = VarArray[i];
                        uc_mux_channel.Items.Add(VarName);
                    }
                    // When the table lacks a usable channel or constant, the dialog still stays
                    // open, with nothing preselected.
                    if (NORREFEN_CanWeContinue())
                        return;
                }
                else
                {
                    NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.OK, NORREFEN.Helper.GUI.HeaderImage.Error, Module1.p<string>(2329856534u), null, false, false);
                    Close();
                }
            }
        }

        /// <summary>
        /// Setting DialogResult to OK closes a modal dialog; otherwise it stays open behind the
        /// message box.
        /// </summary>
        private void ucOK_Click(object sender, EventArgs e)
        {
            Boolean isOk = NORREFEN_StoreNewStructuralElement();
            if (isOk)
                this.DialogResult = DialogResult.OK;
            else
                MessageBox.Show(Module1.p<string>(596528110u));
        }

        /// <summary>
        /// Accepts any input, including null.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input)
        {
            return true;
        }

        /// <summary>
        /// Scans every settings row, and the last matching row wins for each value. The channel
        /// number is turned into a combo position through channelIndexes and accepted only if it is
        /// below the item count; for example, if the lookup gives 5 and the combo holds 4 items,
        /// nothing is preselected. Both the channel and the constant must be found before the
        /// controls are set and true is returned.
        /// </summary>
        private bool NORREFEN_CanWeContinue()
        {
            bool ret = false;
            Int64? focusIndex = null;
            Int64? constantValue = null;
            using (DataTable aTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(functionBlock))
            {
                foreach (DataRow dataRow in aTable.Rows)
                {
                    bool isConstantRow = String.Compare((string)dataRow[Module1.s<string>(509689700u)], ConstantMaskType, StringComparison.OrdinalIgnoreCase) == 0;
                    if (isConstantRow) constantValue = (long)dataRow[Module1.s<string>(3058851590u)];
                    bool isChannelRow  = String.Compare((string)dataRow[Module1.r<string>(2929666552u)], ConstantInternalFunctionBlockName, StringComparison.OrdinalIgnoreCase) == 0;
                    if (isChannelRow)  focusIndex = channelIndexes[(int)Convert.ToInt64(dataRow[Module1.t<string>(788526390u)]) - 1];
                }
            }
            Int64 focusItemCount = uc_mux_channel.Items.Count;
            // A null comparison is false in C#, so the explicit null test is what rejects a
            // missing channel.
            bool isInvalidIndex = focusIndex == null || focusIndex >= focusItemCount;
            if (!isInvalidIndex && constantValue != null)
            {
                selectedChannelIndex = (int)focusIndex.Value;
                uc_mux_channel.SelectedIndex = selectedChannelIndex;
                uc_constant_value.Value = constantValue;
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Writes the constant into every constant row and the mapped channel code into every
        /// channel row, but the channel only when a combo item is selected. The table is pushed
        /// back to the block only when DataChanged is true, which includes a true value left over
        /// from before this call.
        /// </summary>
        private bool NORREFEN_StoreNewStructuralElement()
        {
            System.Data.DataTable    aTable;
            System.Data.DataRow      aRow;
            bool  isAlreadySet   = false;
            bool  isChange       = this.DataChanged;
            aTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(functionBlock);
            foreach (DataRow aRow_it in aTable.Rows)
            {
            	aRow = aRow_it;
                bool isConstantRow = String.Compare((string)aRow[Module1.t<string>(2238378676u)], ConstantMaskType, StringComparison.OrdinalIgnoreCase) == 0;
                if (isConstantRow)
                {
                    // Convert.ToInt64 gives 0 for a null editor value, so an empty editor stores
                    // 0.
                    aRow[Module1.s<string>(3058851590u)] = Convert.ToInt64(uc_constant_value.Value);
                    this.DataChanged = true;
                }
                bool isChannelRow  = String.Compare((string)aRow[Module1.s<string>(509689700u)], ConstantInternalFunctionBlockName, StringComparison.OrdinalIgnoreCase) == 0;
                if (isChannelRow && uc_mux_channel.SelectedIndex >= 0)
                {
                    aRow[Module1.s<string>(3058851590u)] = channelValueCodes[uc_mux_channel.SelectedIndex];
                    this.DataChanged = true;
                }
            }
            isChange = this.DataChanged;
            if (isChange)
            {
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(functionBlock, aTable);
            }
            isAlreadySet = true;
            return isAlreadySet;
        }

        /// <summary>
        /// Disposes the designer container, and with it the form manager registered there.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
        #endregion Class implementation
    }
}
