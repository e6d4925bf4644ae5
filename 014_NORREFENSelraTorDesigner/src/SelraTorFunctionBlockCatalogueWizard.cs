/*
 * Edits the channel setting of one selected function block and renames the block to match the
 * chosen channel. On load, the form checks that exactly one block is selected and picks a value
 * list from the block's catalogue. It then fills the combo box through GUIHelper and preselects
 * the stored value via ReadData. Choosing a value enables OK, and OK calls WriteData, which stores
 * the index back into the block's settings table and may rename the block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard
        : Form
        , IFunctionBlockCatalogueWizard
        , IStructureEditorWizard
    {
        #region Constructors.

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();

            // Gives the combo box focus. The title and group caption use fbName, which its field
            // initializer has already set before this constructor body runs.
            comboBoxChannelValue.Select();
            Text = fbName + " " + Ressourcen.WizardDescription;
            ultraGroupBoxFbName.Text = fbName;

            ucFunctionBlockDescription.Text = Ressourcen.Description;
        }

        #endregion Constructors.

        #region Public Properties.

        public string ConfigurationFileName { get; set; }
        public string Description { get { return Ressourcen.WizardDescription; } }
        public SelraTorElements Elements { get; set; }
        public System.Drawing.Image Image { get { return null; } }

        /// <summary>
        /// The getter always returns the resource name, and the setter discards any value assigned
        /// to it.
        /// </summary>
        public string Name
        {
            get { return Ressourcen.WizardName; }
            set { }
        }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        public bool DataChanged { get; set; }

        public bool VisibleInToolBar { get { return false; } }

        #endregion Public Properties.

        #region Private Properties.

        private string fbName = Ressourcen.FBName;
        private string channelName = Ressourcen.ChannelName;
        /// <summary>
        /// Both lists come from semicolon-separated resource strings. ValidateConfig passes both
        /// lists, while the load handler uses only one of them.
        /// </summary>
        private string[] AppSIPPRIIoValues = Ressourcen.ChannelValues.Split(';');
        private string[] MP120IoValues = Ressourcen.ChannelValues_PBX190.Split(';');
        private string productname;

        #endregion Private Properties.

        #region Private Methods.

        /************************************************************************/
        /* FormLoad Event aulösen                                               */

        private void SelraTorAgGateConfigurationWizard_Load(object sender, EventArgs e)
        {
            productname = Path.GetFileName(this.GetType().Module.ScopeName);

            // Both error branches show a warning and close the form without setting selectedFb or
            // wizardEnabled, so OK stays blocked by the combo handler.
            if (SelectedFunctionBlocks.Count == 0)
            {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, Ressourcen.ErrorFBMissing, null, false, false);
                Close();
            }
            else if (SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, Ressourcen.ErrorSelectOnlyFB, null, false, false);
                Close();
            }
            else
            {
                this.selectedFb = this.SelectedFunctionBlocks[0];

                string[] cardValues = null;
                // A block whose namespaced catalogue starts with the APPSPRI identifier gets
                // AppSIPPRIIoValues; every other block gets MP120IoValues.
                if (this.selectedFb.Catalogue.ToStringWithNamespace().StartsWith(Ressourcen.ProductIdentifier_APPSPRI))
                    cardValues = this.AppSIPPRIIoValues;
                else
                    cardValues = this.MP120IoValues;

                GUIHelper.InitializeIoData(this.Elements, this.selectedFb, channelName, cardValues, ref comboBoxChannelValue, ref ucFunctionBlockName);

                // wizardEnabled is set only after ReadData returns, so any ValueChanged raised
                // while ReadData preselects the stored index does not enable OK.
                if (ReadData())
                    this.wizardEnabled = true;
            }
        }

        private void comboBoxChannelValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // OK is enabled only once the load succeeded and a real item (index not -1) is
            // selected. The last check skips the assignment when OK is already enabled.
            if (wizardEnabled
                && (comboBoxChannelValue.SelectedIndex != -1)
                && !btOk.Enabled)
            {
                btOk.Enabled = true;
            }
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set before WriteData runs, so the modal dialog closes with OK once
            // this handler returns.
            DialogResult = DialogResult.OK;
            if (!WriteData())
            {
                MessageBox.Show(Ressourcen.InfoNoDataModified);
            }
        }

        public bool ValidateConfig(SelraTorElements input)
        {
            return GUIHelper.CheckIoConfig(input, this.fbName, this.channelName, this.AppSIPPRIIoValues, this.MP120IoValues);
        }

        private bool ReadData()
        {
            long? channelValue = null;
            using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.selectedFb))
            {
                foreach (DataRow drSetting in table.Rows)
                {
                    // The first row whose property name matches channelName, ignoring case,
                    // supplies the stored value.
                    if (string.Compare((string)drSetting[SelraTorFunctionBlockConfiguration.SETTINGS_PROPERITY], this.channelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        channelValue = (long)drSetting[SelraTorFunctionBlockConfiguration.SETTINGS_VALUE];
                        break;
                    }
                }
            }

            // A missing value, or one at or past the item count, leaves the combo box as it is.
            // For example, with 4 items a stored 4 returns false, while a stored 2 selects index
            // 2.
            if (!channelValue.HasValue || channelValue >= comboBoxChannelValue.Items.Count)
                return false;

            // The index loaded here is kept so that WriteData can tell whether the user changed
            // it.
            flexSelectedIndex = (int)channelValue.Value;
            comboBoxChannelValue.SelectedIndex = flexSelectedIndex;
            return true;
        }

        private bool WriteData()
        {
            // Unter einem Design Block wird hier der Config Block gemeint
            DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.selectedFb);
            foreach (DataRow drSetting in table.Rows)
            {
                // The selected index is written as a long into the matching row. DataChanged is
                // set only when such a row exists.
                if (string.Compare((string)drSetting[SelraTorFunctionBlockConfiguration.SETTINGS_PROPERITY], this.channelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    drSetting[SelraTorFunctionBlockConfiguration.SETTINGS_VALUE] = (long)comboBoxChannelValue.SelectedIndex;
                    DataChanged = true;
                    break;
                }
            }

            //// Bestimme Card von MP120 und passe die ChannelGroup im Blocknamen an
            string fbNameWithCard = comboBoxChannelValue.Text.Replace(Ressourcen.ID, string.Empty).Replace(" (ALREADY USED)", string.Empty);
            // The block is renamed when the index changed or its name lacks the card label. For
            // example, combo text of ID + "X (ALREADY USED)" strips to "X", and the new name is
            // fbName + ID + "X".
            if ((flexSelectedIndex != comboBoxChannelValue.SelectedIndex)
                || !selectedFb.Name.Contains(fbNameWithCard))
            {
                // Change fbName
                string cardnumber = fbName + Ressourcen.ID + fbNameWithCard;

                // The rename is skipped when the block already has exactly that name. Otherwise
                // CreateDesignBlockName derives the final name from it.
                if (!string.Equals(this.selectedFb.Name, cardnumber))
                    this.Elements.RenameDesignBlock(this.selectedFb, this.Elements.CreateDesignBlockName(cardnumber));
            }

            // The edited table is stored back into the block only when a setting row was actually
            // changed.
            if (DataChanged)
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.selectedFb, table);

            return true;
        }

        #endregion Private Methods.

        #region Private Fields.

        /// <summary>
        /// Holds the channel index read at load, for comparison when writing.
        /// </summary>
        private int flexSelectedIndex;
        private SelraTorFunctionBlock selectedFb;
        /// <summary>
        /// Stays false unless the load found exactly one block and a valid stored index. It gates
        /// enabling OK.
        /// </summary>
        private bool wizardEnabled = false;

        #endregion Private Fields.
    }
}
