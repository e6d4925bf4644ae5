using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard : Form, NORREFEN.SelraTor.Data.IFunctionBlockCatalogueWizard, NORREFEN.SelraTor.Data.IStructureEditorWizard
    {
        #region Variables and constructor..

        #region Private Constant Variables Section..
        /// <summary>
        /// The name of the FunctionBlock this selection is made for.
        /// </summary>
        private readonly String fbname = ChannelResources.FBName;

        /// <summary>
        /// The name of the channel that holds the configuration selection this selection is made for.
        /// </summary>
        private readonly String channelname = ChannelResources.ChannelName;

        /// <summary>
        /// The selection that need to be made.
        /// </summary>
        private readonly String[] selection = ChannelResources.ChannelValues.Split(';');

        /// <summary>
        /// The alternative name of the channel that is used to store the configuration selection this selection is made for.
        /// </summary>
        private readonly String linkedchannelname = ChannelResources.LinkedChannelName;  

        /// <summary>
        /// The name of the channel that is used to set the current limit value.
        /// </summary>
        private readonly string currentlimitvaluename = ChannelResources.CurrentLimitValueName;

        /// <summary>
        /// The name of the channel that is used to set the current limit time.
        /// </summary>
        private readonly string currentlimittimename = ChannelResources.CurrentLimitTimeName;
        #endregion

        #region Private Variable Section..
        /// <summary>
        /// The file name of the module this wizard is loaded from.
        /// </summary>
        private string moduleFileName;

        /// <summary>
        /// The Function Block that is configured by this wizard.
        /// </summary>
        private NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock FunctionBlock;

        /// <summary>
        /// The current validation status.
        /// </summary>
        private WizardMode okstate;

        /// <summary>
        /// The validation status that was shown before an error was shown.
        /// </summary>
        private WizardMode previousState = WizardMode.Unset;

        /// <summary>
        /// Holds whether the wizard has been loaded with a Function Block.
        /// </summary>
        private bool validfunctionblock = false;

        /// <summary>
        ///  FunctionBlockCatalogueWizard - Private Variable that holds the Container of the wizard.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds the selected index in the combobox as loaded from the configuration.
        /// </summary>
        private int initialSelectedIndex = 0;
        #endregion
        #endregion

        #region IStructureEditorWizard Members..
        /// <summary>
        /// Get or Sets the name of the configuration file.
        /// </summary>
        public string ConfigurationFileName { get; set; }

        /// <summary>
        /// Gets a description of what this wizard does. 
        /// </summary>
        public string Description
        {
            get { return ChannelResources.WizardDescription; }
        }

        /// <summary>
        /// Gets or sets all elements of the node element.
        /// </summary>
        public NORREFEN.SelraTor.Data.Elements.SelraTorElements Elements { get; set; }

        /// <summary>
        /// Gets an image to identify this wizard in the structureeditor.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the name this wizard is known by in the toolbar of the structureeditor.
        /// </summary>
        public string Name
        {
            get { return ChannelResources.WizardName; }
            set { return; }
        }

        /// <summary>
        /// Gets or sets the selected Function Blocks.
        /// </summary>
        public List<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Gets or sets if the data has changed in the wizard.
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Gets if this wizard is visible in the toolbar of the structureeditor.
        /// </summary>
        public bool VisibleInToolBar
        {
            get { return false; }
        }
        #endregion

        #region FunctionBlockCatalogueWizard - Constructor Method..
        /// <summary>
        /// FunctionBlockCatalogueWizard - Contructor Method of the wizard.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();

            labelInfo.Text = ChannelResources.Description;

            // Change the text of the group box and of the form title..
            groupBoxConfig.Text = fbname;
            this.Text = fbname + " Wizard";

            //no state to show yet..
            okstate = WizardMode.None;
        }
        #endregion

        #region Valiftion & Event Methods..
        /// <summary>
        /// Loads the selected Function Block into the wizard.
        /// </summary>
        private void valuesSelection(object sender, EventArgs e)
        {
            moduleFileName = Path.GetFileName(this.GetType().Module.ScopeName);

            // differentiate between one and more selected FBs
            bool multiFB = SelectedFunctionBlocks.Count > 1;

            //check if there is no Function Block selected..
            bool oneFBselected = SelectedFunctionBlocks.Count == 0;

            //no FB is selected..
            if (oneFBselected)
            {
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Standard, NORREFEN.Helper.GUI.HeaderImage.ERROR,
                                                     "Unable to open the wizard." + System.Environment.NewLine +
                                                     "Please select a single Function Block.", null, false, false);

                //close the wizard..
                Close();
                return;
            }

            //the wizard can only handle one FB at a time..
            if (multiFB)
            {
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Standard,
                                                     NORREFEN.Helper.GUI.HeaderImage.ERROR,
                                                     "Unable to open the wizard for more than one Function Block.", null, false, false);

                //close the wizard..
                Close();

                //Exit the Method..
                return;
            }

            //set the only selected FB to the view-able one..
            FunctionBlock = SelectedFunctionBlocks[0];

            // Must run before LoadConfigurationSettings, which compares the saved index against
            // the item count and then selects an item; with empty comboboxes every saved
            // configuration would be rejected.
            SetWizardSettings();

            //the linked selection stays disabled until there is a main selection..
            if (!LoadConfigurationSettings() || NumericSpeedSignCombo.SelectedIndex == -1)
            {
                NumericSpeedCombo.Enabled = false;
            }

            // Set last on purpose. Setting SelectedIndex in LoadConfigurationSettings raises
            // ValueChanged, and while this flag is false okbuttonState skips ValidateSelection, so
            // loading neither enables the linked combobox nor the OK button.
            validfunctionblock = true;
        }

        /// <summary>
        /// Enables the OK button when the selection is valid.
        /// </summary>
        private void okbuttonState(object sender, EventArgs e)
        {
            //the selection is only checked after the wizard has been loaded..
            bool valid = validfunctionblock && ValidateSelection();

            if (valid)
            {
                okbutton.Enabled = true;
            }
            else
            {
                okbutton.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the configuration and closes the wizard.
        /// </summary>
        private void okbutton_Click(object sender, EventArgs e)
        {
            //save the configuration settings..
            bool valid = CheckAndSaveConfigurationSettings();

            if (valid)
            {
                // Setting DialogResult on a modal form closes it.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("The configuration could not be saved.");
            }
        }

        /// <summary>
        /// Checks the selection when the main selection changes.
        /// </summary>
        private void NumericSpeedSignCombo_ValueChanged(object sender, EventArgs e)
        {
            // okbuttonState ignores sender and arguments, so null is passed.
            okbuttonState(null, null);
        }

        /// <summary>
        /// Checks the selection when the linked selection changes.
        /// </summary>
        private void NumericSpeedCombo_ValueChanged(object sender, EventArgs e)
        {
            okbuttonState(null, null);
        }

        /// <summary>
        /// Validates the selections in both comboboxes.
        /// </summary>
        /// <returns>If the selection is valid.</returns>
        private bool ValidateSelection()
        {
            //a main selection is needed..
            if (NumericSpeedSignCombo.SelectedIndex == -1)
            {
                return false;
            }

            // Side effect: the linked combobox becomes usable as soon as a main selection exists,
            // even when the method returns false further down.
            NumericSpeedCombo.Enabled = true;

            //no linked selection is made yet..
            if (NumericSpeedCombo.SelectedIndex == -1)
            {
                return true;
            }

            //both selections may not be the same..
            if (NumericSpeedSignCombo.SelectedIndex == NumericSpeedCombo.SelectedIndex)
            {
                // Only the first error in a row saves the state, so repeated errors keep the
                // information or warning state that was shown before instead of Error.
                if (okstate != WizardMode.Error)
                {
                    previousState = okstate;
                }

                SetOKState(WizardMode.Error);
                return false;
            }

            //restore the state that was shown before the error..
            if (previousState != WizardMode.Unset)
            {
                // Unset means no error was shown since loading, so there is nothing to restore.
                SetOKState(previousState);
            }

            return true;
        }
        #endregion

        #region Implementation of the Interface Methods..
        /// <summary>
        /// Validate if the configuration that is made fits the FunctionBlock it self..
        /// </summary>
        /// <returns>If the configuration is valid.</returns>
        public bool ValidateConfig(NORREFEN.SelraTor.Data.Elements.SelraTorElements input)
        {
            NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue catalogue = null;
            IEnumerable<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock> fbs;
            uint numFBsFound = 0;
            string messageList = string.Empty;

            // Only the catalogue with this name in a namespace starting with "PassiveNode" is
            // checked. Without it, or without Function Blocks, there is nothing to validate.
            catalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault((x) => (x.Name == fbname && x.Namespace.StartsWith("PassiveNode")));
            if (catalogue == null)
            {
                return true;
            }

            IEnumerable<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock> allFbs = input.GetFunctionBlocksByCatalogues(new NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue[] { catalogue });
            if (allFbs == null)
            {
                return true;
            }

            //only the Function Blocks that are assigned to a client are checked..
            fbs = allFbs.Where(x => (x.Client != null));

            //Function Blocks without a selection..
            foreach (NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock fb in fbs)
            {
                using (DataTable settingTable = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                {
                    foreach (DataRow settingRow in settingTable.Rows)
                    {
                        bool checkName = string.Compare((string)settingRow["Name"], channelname, StringComparison.OrdinalIgnoreCase) == 0;
                        if (checkName)
                        {
                            // Value of the selection rows holds a boxed Int64, so it has to
                            // be unboxed as long before it is narrowed to int. A negative value
                            // means no selection was made.
                            bool notSelected = (int)(long)settingRow["Value"] < 0;
                            if (notSelected)
                            {
                                numFBsFound += 1;
                                messageList = messageList + string.Format("  - {0} ({1})\r\n", ((NORREFEN.SelraTor.Data.Elements.DesignBlock)fb).Name, fb.Client);
                            }
                        }
                    }
                }
            }

            // Example: one block found gives "One Function Block of type ... has no selection made
            // in the ... wizard."; three give "3 Function Blocks of type ... have no selection
            // made in the ... wizards."
            if (numFBsFound != 0)
            {
                string message = "Unable to generate the configuration. "
                                 + (numFBsFound == 1 ? "One Function Block" : string.Format("{0} Function Blocks", numFBsFound))
                                 + " of type " + fbname + " "
                                 + (numFBsFound == 1 ? "has" : "have")
                                 + " no selection made"
                                 + (numFBsFound == 1 ? " in the " + fbname + " wizard" : " in the " + fbname + " wizards")
                                 + ".\r\n"
                                 + (numFBsFound == 1 ? "Please open the wizard of this Function Block" : "Please open the wizard of these Function Blocks")
                                 + ":\r\n" + messageList
                                 + "and make a selection for " + fbname + ".";
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Standard, NORREFEN.Helper.GUI.HeaderImage.WARNING, message, null, false, false);
                return false;
            }

            //a selection may only be used once by the Function Blocks of a client..
            bool valuesInValidState = false;
            string invalidition = string.Empty;

            // Only reached when every checked block has a main selection, since the check above
            // returns first.
            foreach (NORREFEN.SelraTor.Data.Elements.SelraTorClient client in input.ElementClients)
            {
                // count how often each selection is used by the Function Blocks of this client..
                List<int> usage = new List<int>();
                for (int i = 0; i < selection.Length; i++)
                {
                    usage.Add(0);
                }

                foreach (NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock fb in fbs)
                {
                    // Clients are compared by reference.
                    if (fb.Client != client)
                    {
                        continue;
                    }

                    using (DataTable settingTable = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                    {
                        foreach (DataRow settingRow in settingTable.Rows)
                        {
                            // The main and the linked channel share one count, so a selection used
                            // as main by one Function Block and as linked by another of the same
                            // client is a conflict too.
                            bool checkName = string.Compare((string)settingRow["Name"], channelname, StringComparison.OrdinalIgnoreCase) == 0 ||
                                             string.Compare((string)settingRow["Name"], linkedchannelname, StringComparison.OrdinalIgnoreCase) == 0;
                            if (checkName)
                            {
                                int index = (int)(long)settingRow["Value"];
                                if (index > -1)
                                {
                                    // The stored index has to be below the number of selections,
                                    // because usage has exactly one slot per entry of selection.
                                    usage[index]++;
                                }
                            }
                        }
                    }
                }

                // usage is indexed like selection, so slot i belongs to selection[i].
                for (int i = 0; i < usage.Count; i++)
                {
                    // A count above 1 means at least one block is listed below, so the warning is
                    // shown.
                    if (usage[i] > 1)
                    {
                        //multiple channels on the same spot..
                        invalidition = invalidition + string.Format("Selection '{0}' is used more than once for client '{1}':", selection[i].ToString(), client) + Environment.NewLine;

                        foreach (NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock fb in fbs)
                        {
                            if (fb.Client != client)
                            {
                                continue;
                            }

                            List<string> listedFBs = new List<string>();
                            using (DataTable settingTable = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                            {
                                foreach (DataRow settingRow in settingTable.Rows)
                                {
                                    bool checkName = string.Compare((string)settingRow["Name"], channelname, StringComparison.OrdinalIgnoreCase) == 0 ||
                                                     string.Compare((string)settingRow["Name"], linkedchannelname, StringComparison.OrdinalIgnoreCase) == 0;
                                    if (!checkName)
                                    {
                                        continue;
                                    }

                                    int index = (int)(long)settingRow["Value"];
                                    string fbName = ((NORREFEN.SelraTor.Data.Elements.DesignBlock)fb).Name;
                                    // listedFBs is recreated for each Function Block, so it only
                                    // keeps a block from being listed twice when both its main and
                                    // its linked row hold selection i.
                                    if (index == i && !listedFBs.Contains(fbName))
                                    {
                                        invalidition = invalidition + "  - " + fbName + "\r\n";
                                        listedFBs.Add(fbName);
                                        valuesInValidState = true;
                                    }
                                }
                            }
                        }

                        invalidition += Environment.NewLine;
                    }
                }
            }

            if (valuesInValidState)
            {
                string message = "Unable to generate the configuration of " + fbname + ":\r\n" + invalidition
                                 + "Each selection of " + fbname + " can only be used once per client.";
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Standard, NORREFEN.Helper.GUI.HeaderImage.WARNING, message, null, false, false);
                return false;
            }

            return true;
        }
        #endregion

        #region Private Methods..

        /// <summary>
        /// Fills the comboboxes and marks the selections that are already used by other Function Blocks of the same client.
        /// </summary>
        private void SetWizardSettings()
        {
            //the selections that are already used..
            List<int> usedIndices = new List<int>();

            // fill the comboboxes with the possible selections..
            NumericSpeedSignCombo.Items.Clear();
            NumericSpeedCombo.Items.Clear();
            foreach (string channel in selection)
            {
                NumericSpeedSignCombo.Items.Add(channel);
                NumericSpeedCombo.Items.Add(channel);
            }

            NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue catalogue = null;
            catalogue = Elements.ElementFunctionBlockCatalogues.FirstOrDefault((x) => (x.Name == fbname && x.Namespace.StartsWith("PassiveNode")));
            if (catalogue != null)
            {
                IEnumerable<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock> fbs = Elements.GetFunctionBlocksByCatalogues(new NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlockCatalogue[] { catalogue });
                if (fbs == null)
                {
                    return;
                }

                foreach (NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock fb in fbs)
                {
                    //skip the Function Block itself..
                    if (fb == FunctionBlock)
                    {
                        continue;
                    }

                    //skip the Function Blocks of other clients..
                    bool otherClient = FunctionBlock.Client != null && FunctionBlock.Client != fb.Client;
                    if (otherClient)
                    {
                        continue;
                    }

                    // parse settings..
                    using (DataTable dtConfig = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                    {
                        foreach (DataRow drConfig in dtConfig.Rows)
                        {
                            if (string.Compare((string)drConfig["Name"], channelname, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                //find the correct item in the combobox..
                                int positionNumeric = (int)(long)drConfig["Value"];

                                if (positionNumeric >= 0)
                                {
                                    //add info icon to identify the fields that has a value added to it..
                                    if (!NumericSpeedSignCombo.Items[positionNumeric].ToString().EndsWith("*"))
                                    {
                                        // The marker is only appended when the item text doesn't
                                        // end with one yet, so a selection used by several
                                        // Function Blocks shows a single marker.
                                        NumericSpeedSignCombo.Items[positionNumeric].DisplayText += "*";
                                    }
                                    if (!NumericSpeedCombo.Items[positionNumeric].ToString().EndsWith("*"))
                                    {
                                        NumericSpeedCombo.Items[positionNumeric].DisplayText += "*";
                                    }

                                    // Only main selections are counted here. Linked selections get
                                    // the marker but don't count towards the all-used warning.
                                    usedIndices.Add(positionNumeric);
                                }
                            }
                            else
                            {
                                // Runs for every row that isn't the main channel, so the linked
                                // row is looked at more than once; the EndsWith checks keep a
                                // single marker.
                                foreach (DataRow drLinked in dtConfig.Rows)
                                {
                                    if (string.Compare((string)drLinked["Name"], linkedchannelname, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        //find the correct item in the combobox..
                                        int positionSigned = (int)(long)drLinked["Value"];

                                        if (positionSigned >= 0)
                                        {
                                            //add info icon to identify the fields that has a value added to it..
                                            if (!NumericSpeedSignCombo.Items[positionSigned].ToString().EndsWith("*"))
                                            {
                                                NumericSpeedSignCombo.Items[positionSigned].DisplayText += "*";
                                            }
                                            if (!NumericSpeedCombo.Items[positionSigned].ToString().EndsWith("*"))
                                            {
                                                NumericSpeedCombo.Items[positionSigned].DisplayText += "*";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //check if all selections are already in use..
            bool allUsed = true;
            // Example: with three selections, main selections 0 and 2 used by other blocks give
            // Information; 0, 1 and 2 give Warning.
            for (int i = 0; i < NumericSpeedSignCombo.Items.Count; i++)
            {
                if (!usedIndices.Contains(i))
                {
                    allUsed = false;
                }
            }

            if (allUsed)
            {
                // When neither branch applies, no other block uses a selection and the state stays
                // None.
                SetOKState(WizardMode.Warning);
            }
            else if (usedIndices.Count != 0)
            {
                SetOKState(WizardMode.Information);
            }
        }

        /// <summary>
        /// Loads the saved configuration of <see cref="FunctionBlock"/> into the wizard.
        /// </summary>
        /// <returns>When True, the complete configuration is loaded.</returns>
        private bool LoadConfigurationSettings()
        {
            long? selectedIndex = null;
            double? currentLimitValue = null;
            double? currentLimitTime = null;
            long? linkedIndex = null;

            using (DataTable dtConfig = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(FunctionBlock))
            {
                foreach (DataRow drConfig in dtConfig.Rows)
                {
                    if (string.Compare((string)drConfig["Name"], channelname, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The unboxing casts need the exact stored types: Int64 for the two
                        // selection rows and Double for the limit value and time. Any other type
                        // throws InvalidCastException.
                        selectedIndex = (long)drConfig["Value"];
                    }
                    else if (string.Compare((string)drConfig["Name"], currentlimitvaluename, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        currentLimitValue = (double)drConfig["Value"];
                    }
                    else if (string.Compare((string)drConfig["Name"], currentlimittimename, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        currentLimitTime = (double)drConfig["Value"];
                    }
                    else if (string.Compare((string)drConfig["Name"], linkedchannelname, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        linkedIndex = (long)drConfig["Value"];
                    }
                }
            }

            //the configuration is incomplete or doesn't fit the selections..
            if (!selectedIndex.HasValue || selectedIndex >= NumericSpeedSignCombo.Items.Count ||
                !currentLimitValue.HasValue || !currentLimitTime.HasValue || !linkedIndex.HasValue)
            {
                return false;
            }

            // Remembered so CheckAndSaveConfigurationSettings can tell whether the main selection
            // changed. It stays 0 when the saved configuration is rejected.
            NumericSpeedSignCombo.SelectedIndex = initialSelectedIndex = (int)selectedIndex.Value;
            NumericSpeedSign.Value = currentLimitValue.Value;
            NumericSpeed.Value = currentLimitTime.Value;
            NumericSpeedCombo.SelectedIndex = (int)linkedIndex.Value;

            return true;
        }

        /// <summary>
        ///  Checks the settings on the Wizard and change the values of the Function Block Configuration..
        /// </summary>
        /// <returns>When True, saved else not saved.</returns>
        private bool CheckAndSaveConfigurationSettings()
        {
            //the get the configuration information of the function block.
            DataTable dtxml = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(FunctionBlock);

            //Loop all configuration settings..
            foreach (DataRow dr in dtxml.Rows)
            {
                //select the channel that holds the selection..
                if (string.Compare((string)dr["Name"], channelname, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // An empty selection is stored as -1, the value ValidateConfig treats as no
                    // selection.
                    dr["Value"] = (Int64)NumericSpeedSignCombo.SelectedIndex;

                    DataChanged = true;
                }
                //else if channel for setting the current value is selected..
                else if (string.Compare((string)dr["Name"], currentlimitvaluename, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The value is truncated to a whole number before it is stored, for example
                    // 12.7 is saved as 12.0.
                    dr["Value"] = (double)(int)NumericSpeedSign.Value;

                    DataChanged = true;
                }
                //else if channel for setting the current time is selected..
                else if (string.Compare((string)dr["Name"], currentlimittimename, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    dr["Value"] = (double)NumericSpeed.Value;

                    DataChanged = true;
                }
                else if (string.Compare((string)dr["Name"], linkedchannelname, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    dr["Value"] = (Int64)NumericSpeedCombo.SelectedIndex;

                    DataChanged = true;
                }
            }

            // the name of the Function Block shows the selection that is made..
            string selectedName = NumericSpeedSignCombo.Text.Replace("*", string.Empty);
            // Rename when the main selection changed or the current name doesn't contain the
            // selection text. The marker is stripped first, so item "B*" gives fbname + "_B".
            if (initialSelectedIndex != NumericSpeedSignCombo.SelectedIndex || !((NORREFEN.SelraTor.Data.Elements.DesignBlock)FunctionBlock).Name.Contains(selectedName))
            {
                string newFBName = fbname + "_" + selectedName;
                // Ordinal comparison; a block that already carries this name isn't renamed again.
                if (!string.Equals(FunctionBlock.Name, newFBName))
                {
                    Elements.RenameDesignBlock(FunctionBlock, Elements.CreateDesignBlockName(newFBName));
                }
            }

            // DataChanged is set as soon as a matching row exists, not only when a value differs,
            // so the settings are written back whenever the block holds any of these rows.
            if (DataChanged)
            {
                //all data is done
                NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.SetSettingPipeString(FunctionBlock, dtxml);
            }

            return true;
        }

        /// <summary>
        /// Shows the given state in the information label.
        /// </summary>
        private void SetOKState(WizardMode state)
        {
            // Any other state, Unset included, hides the label and resets the state to None.
            if (state == WizardMode.Warning)
            {
                labelCustomDataInfo.Text = "All selections are already in use.";
                labelCustomDataInfo.Appearance.Image = ChannelResources.img_sign_error_16x16;
                labelCustomDataInfo.Visible = true;
                okstate = WizardMode.Warning;
            }
            else if (state == WizardMode.Information)
            {
                labelCustomDataInfo.Text = "Selections marked with * are already in use.";
                labelCustomDataInfo.Appearance.Image = ChannelResources.img_sign_information_16x16;
                labelCustomDataInfo.Visible = true;
                okstate = WizardMode.Information;
            }
            else if (state == WizardMode.Error)
            {
                labelCustomDataInfo.Text = "Both selections must be different.";
                labelCustomDataInfo.Appearance.Image = ChannelResources.img_sign_error_16x16;
                labelCustomDataInfo.Visible = true;
                okstate = WizardMode.Error;
            }
            else
            {
                labelCustomDataInfo.Visible = false;
                okstate = WizardMode.None;
            }
        }
        #endregion

        #region Diposing methods..
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// The states the wizard can show.
        /// </summary>
        private enum WizardMode
        {
            None,
            Information,
            Warning,
            Error,
            /// <summary>
            /// Marks that no state has been saved before an error; SetOKState treats it like None.
            /// </summary>
            Unset
        }
    }
}
