/*
 * Edits the settings of one function block created from a catalogue: a switch channel, a linked
 * channel, an over-current value and a peak time, each stored as a named row in the block's
 * setting table. On load the form takes the single block in SelectedFunctionBlocks and fills both
 * channel lists from the semicolon-separated channel names. It marks the channels that other
 * blocks of the same client already use, then shows the block's saved values. Every later edit
 * reruns IsConfigurationValid, which updates the info label through SetWizardState and enables OK
 * only when two different channels are chosen. OK writes the values back into the table, may
 * rename the block after the chosen channel, and stores the table again. ValidateConfig works on
 * its own: it scans a whole element set for blocks of this catalogue and warns about unassigned or
 * doubly used channels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

using NORREFEN.Helper;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;



namespace NORREFEN.SelraTor.Designer
{
    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        #region Fields

        string wizardFile;
        /// <summary>
        /// The one block being edited, taken from SelectedFunctionBlocks on load; LoadSettings and
        /// SaveSettings both read and write its setting table.
        /// </summary>
        SelraTorFunctionBlock catalogueFunctionBlock;
        /// <summary>
        /// Current state of the info label, kept in step by SetWizardState.
        /// </summary>
        ValidationState state;
        /// <summary>
        /// Holds the state shown before the same-channel Information hint; None means nothing is
        /// saved, so IsConfigurationValid restores a state only after a hint has been shown.
        /// </summary>
        ValidationState previousState = ValidationState.None;
        /// <summary>
        /// Switch channel index read by LoadSettings; SaveSettings compares it with the current
        /// selection to decide about renaming.
        /// </summary>
        int originalClient;
        /// <summary>
        /// Stays false until Load has finished, so the value-changed handlers fired while
        /// LoadSettings fills the controls skip validation.
        /// </summary>
        bool isLoaded = false;

        /// <summary>
        /// Name of the function block in wizard
        /// </summary>
        private string fBName = WizardResources.FBName;

        /// <summary>
        /// Configuration file used in all Wizard
        /// </summary>
        public string ConfigurationFileName { get; set; }

        /// <summary>
        /// Name of the block switch input
        /// </summary>
        string blockSwitchInput = WizardResources.ChannelName;

        /// <summary>
        /// Names of the selectable channels
        /// </summary>
        string[] configNames = WizardResources.ChannelValues.Split(new char[] { ';' });

        /// <summary>
        /// Name of the block linked channel input
        /// </summary>
        string linkedInput = WizardResources.LinkedChannelName;

        /// <summary>
        /// Name of the over current value input
        /// </summary>
        string overCurrentValueName = WizardResources.CurrentLimitValueName;
        
        /// <summary>
        /// Name of the peak time value input
        /// </summary>
        string peakeTimeName = WizardResources.CurrentLimitTimeName;

        #endregion

        public string Description
        {
            get
            {
                return WizardResources.WizardDescription;
            }
        }

        public SelraTorElements Elements { get; set; }

        /// <summary>
        /// No image is supplied; callers get null.
        /// </summary>
        public Image Image
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The name comes from resources; the setter discards whatever is assigned.
        /// </summary>
        public string Name
        {
            get
            {
                return WizardResources.WizardName;
            }

            set { }
        }

        /// <summary>
        /// Load expects exactly one block here; zero or several close the form.
        /// </summary>
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Indicator to check for configuration changes
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Indicator if wizard is shown in the tool bar
        /// </summary>
        public bool VisibleInToolBar 
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Sets captions from resources only; channel lists and values are filled in Load, which
        /// needs Elements and SelectedFunctionBlocks to be assigned before the form is shown.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();

            this.label_subtitle.Text = WizardResources.Description;

            this.groupBox1.Text = fBName;

            this.Text = fBName + WizardResources.WizardNameForHeadline;

            // Unknown keeps the info label hidden in meaning until LoadConfiguration picks Warning
            // or Error.
            state = ValidationState.Unknown;
        }

        #region Events

        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            this.wizardFile = Path.GetFileName(this.GetType().Module.ScopeName);

            // With no block, an error box is shown and the form closes before any control is
            // filled.
            if (this.SelectedFunctionBlocks.Count == 0)
            {
                // In Wizard FunctionBlock not found
                CustomMessageBox.Show(WindowType.BasicType, HeaderImage.ErrorImage, WizardResources.WizardCouldNotFindFunctionBlockInProjectElements);

                this.Close();

                return;
            }

            // Several selected blocks also close the form, here without a message.
            if (this.SelectedFunctionBlocks.Count > 1)
            {
                // If more function blocks are found
                this.Close();

                return;
            }
            else
            {
                // If only one Function Block found
                catalogueFunctionBlock = this.SelectedFunctionBlocks[0];

                // Order matters: LoadConfiguration rebuilds both combo item lists, and
                // LoadSettings then selects indexes within them, so reversing the calls would
                // select into empty lists.
                this.LoadConfiguration();

                // A missing setting or an out-of-range switch index leaves the controls unfilled
                // and shows this message, but the form stays open.
                if (!this.LoadSettings())
                {
                    CustomMessageBox.Show(WindowType.BasicType, HeaderImage.ErrorImage, WizardResources.UnexpectedCatalogueChanged + Environment.NewLine + WizardResources.ContactNORREFENAdministratorForHelp);
                }

                // The linked-channel list only becomes usable once a switch channel is chosen;
                // IsConfigurationValid enables it again.
                if (this.comboBox_clientFB.SelectedIndex == -1)
                {
                    this.comboBox_Client.Enabled = false;
                }

                // Set last so that validation starts with the user's first edit, not with the
                // selections made by LoadSettings.
                this.isLoaded = true;
            }            
            
        }

        private void _defaultValueChanged(object sender, EventArgs e)
        {
            // Shared by both numeric editors and, through the two wrappers below, by both combos;
            // the && short-circuits, so IsConfigurationValid is not called before load completes.
            var checkResult = this.isLoaded && this.IsConfigurationValid();

            this.button_ok.Enabled = checkResult;
        }

        private void _defaultComboValueChanged(object sender, EventArgs e)
        {
            // The wrappers forward with null arguments, which the shared handler does not use.
            this._defaultValueChanged(null, null);
        }

        private void _defaultLinkedComboValueChanged(object sender, EventArgs e)
        {
            this._defaultValueChanged(null, null);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // A true result closes the dialog with OK, so the caller can then read DataChanged; a
            // false one shows the peak value message and keeps the form open.
            var validationResult = this.SaveSettings();

            if (validationResult == true)
            {
                this.DialogResult = DialogResult.OK;
                return;
            }

            System.Windows.Forms.MessageBox.Show(WizardResources.SelectPeakValueCanNotSmaller);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines if the configuration is valid to be save or not
        /// </summary>
        /// <returns></returns>
        public bool ValidateConfig(SelraTorElements configuration)
        {
            SelraTorFunctionBlockCatalogue catalogue = null;
            // Only a catalogue whose name equals the wizard's block name and whose namespace
            // starts with the fixed prefix is checked; without one, or without blocks made from
            // it, the configuration counts as valid.
            catalogue = configuration.ElementFunctionBlockCatalogues.FirstOrDefault( x => x.Name == this.fBName && x.Namespace.StartsWith(@"NORREFEN/") );    // Find in NORREFEN namespace

            if (catalogue == null)
                return true;

            var functionBlocks = configuration.GetFunctionBlocksByCatalogues(catalogue);

            if (functionBlocks == null)
                return true;

            // Blocks without a client are left out of both checks below.
            var functionBlocksWithCatalogue = functionBlocks.Where(x => x.Client != null);  // fb-s with client assigned
            uint clientWTest0 = 0; // fb-s without channel
            string changedString = string.Empty;

            foreach (var fb in functionBlocksWithCatalogue)
            {
                using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        if (string.Compare((string)row[Settings.Setting], blockSwitchInput, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Values are stored boxed as long, so they are unboxed as long first;
                            // a direct int cast of the boxed object would throw.
                            int index = (int)(long)row[Settings.Value];

                            if (index < 0)  // index -1 is for not saved/empty
                            {
                                clientWTest0++;
                                // One formatted line per unassigned block is collected for the
                                // message.
                                changedString += string.Format(WizardResources.UnassignedFunctionBlockFormat, fb.Name, fb.Client);
                            }
                        }
                    }
                }
            }

            // Any unassigned block ends validation here, so the channel check below runs only when
            // every client-assigned block has a switch channel.
            if (clientWTest0 != 0)
            {
                // Singular or plural resource pieces are chosen by the count: with one unassigned
                // block the singular texts are used, with three the plural ones, and 3 is
                // formatted into the copy phrase.
                string main =   WizardResources.Please_notice_that + @" " + (clientWTest0 == 1 ? WizardResources.being_a_copy_of : string.Format( WizardResources.being_a_copy_of_plural, clientWTest0)) + @" '" + fBName + @"' " +
                                (clientWTest0 == 1 ? WizardResources.being : WizardResources.being_adjusted_plural) + @" '" + 
                                (clientWTest0 == 1 ? WizardResources.to_undadjusted + @" "+ fBName + WizardResources.to_undadjusted_to : WizardResources.to_unadjusted + fBName + WizardResources.to_unadjusted_to) +
                                @" '" + WizardResources.leading_edge + @"'" + Environment.NewLine +
                                (clientWTest0 == 1 ? WizardResources.must_be_is : WizardResources.must_be_are) + @" " +
                                WizardResources.Counter_setting_site_description + Environment.NewLine +
                                changedString + Environment.NewLine +
                                fBName + WizardResources.Function_block_can_be_inspected_below + Environment.NewLine + Environment.NewLine;

                string message = main;
                CustomMessageBox.Show(WindowType.BasicType, HeaderImage.WarningImage, message);
                return false;
            }

            bool channelConflict = false;
            string conflictDescription = string.Empty;

            // The channel check runs per client, with one zeroed counter per channel name rebuilt
            // for each client.
            foreach (var client in configuration.ElementClients)
            {
                List<int> channelUsage = new List<int>();  // Count of function blocks per channel

                for (int i = 0; i < configNames.Length; i++)
                {
                    channelUsage.Add(0);
                }

                foreach (var fb in functionBlocksWithCatalogue)
                {
                    if (fb.Client != client)
                        continue;

                    using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            // Switch and linked channels share one counter per channel, so a block
                            // whose linked channel equals another block's switch channel also
                            // conflicts. Example: blocks A with switch 1 and B with linked 1 on
                            // one client make channelUsage[1] equal 2.
                            bool isChannelSetting = string.Compare((string)row[Settings.Setting], blockSwitchInput, StringComparison.OrdinalIgnoreCase) == 0
                                                 || string.Compare((string)row[Settings.Setting], linkedInput, StringComparison.OrdinalIgnoreCase) == 0;

                            if (isChannelSetting)
                            {
                                int index = (int)(long)row[Settings.Value];

                                // Negative values mean unassigned and are not counted.
                                if (index > -1)
                                {
                                    channelUsage[index]++;
                                }
                            }
                        }
                    }
                }

                for (int channel = 0; channel < channelUsage.Count; channel++)
                {
                    // For each channel used more than once, a header line names the channel and
                    // the client, followed by the blocks on that client that use it.
                    if (channelUsage[channel] > 1)
                    {
                        conflictDescription = conflictDescription + string.Format(WizardResources.ChannelUsedMoreThanOnceFormat, configNames[channel], client) + Environment.NewLine;

                        foreach (var fb in functionBlocksWithCatalogue)
                        {
                            if (fb.Client != client)
                                continue;

                            // Created per block, so it only keeps one block from being listed
                            // twice when both its switch and linked settings point to the same
                            // channel.
                            List<string> listedBlocks = new List<string>();

                            using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                            {
                                foreach (DataRow row in table.Rows)
                                {
                                    bool isChannelSetting = string.Compare((string)row[Settings.Setting], blockSwitchInput, StringComparison.OrdinalIgnoreCase) == 0
                                                         || string.Compare((string)row[Settings.Setting], linkedInput, StringComparison.OrdinalIgnoreCase) == 0;

                                    if (!isChannelSetting)
                                        continue;

                                    int index = (int)(long)row[Settings.Value];

                                    if (index == channel && !listedBlocks.Contains(fb.Name))
                                    {
                                        conflictDescription = conflictDescription + WizardResources.ConflictingFunctionBlockPrefix + fb.Name + WizardResources.ConflictingFunctionBlockSuffix;
                                        listedBlocks.Add(fb.Name);
                                        channelConflict = true;
                                    }
                                }
                            }
                        }

                        conflictDescription += Environment.NewLine;
                    }
                }
            }

            // Conflicts from all clients are reported together in one warning and make the result
            // false.
            if (channelConflict)
            {
                string message = WizardResources.ChannelConflictIntro + fBName + WizardResources.ChannelConflictDescription + conflictDescription + WizardResources.ChannelConflictHint + fBName + WizardResources.ChannelConflictEnd;
                CustomMessageBox.Show(WindowType.BasicType, HeaderImage.WarningImage, message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the channel lists and marks the channels already in use
        /// </summary>
        private void LoadConfiguration()
        {
            // Collects switch channel indexes of counted blocks; linked channels are marked in the
            // lists but not added here, so they do not affect the Warning or Error decision below.
            List<int> indexes = new List<int>();  // Position in List where exist FB

            // Get function blocks by catalogue
            SelraTorFunctionBlockCatalogue catalogue = null;
            string[] values = configNames;

            // Same catalogue lookup as ValidateConfig, but against Elements.
            catalogue = Elements.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == this.fBName && x.Namespace.StartsWith(@"NORREFEN/"));

            // Both lists are cleared and refilled in channel order, so an item's position equals
            // the stored channel index.
            this.comboBox_clientFB.Items.Clear();
            this.comboBox_Client.Items.Clear();

            for (int i = 0; i < values.Length; i++)
            {
                var value1 = values[i];
                this.comboBox_clientFB.Items.Add(value1);
                this.comboBox_Client.Items.Add(value1);
            }

            #region Check count of Function Blocks

            if (catalogue != null)
            {
                var functionBlocksWithCatalogue = Elements.GetFunctionBlocksByCatalogues(catalogue);

                // With no blocks the method returns before any state is set, so the label stays as
                // the constructor left it.
                if (functionBlocksWithCatalogue == null)
                    return;

                foreach (var fb in functionBlocksWithCatalogue)
                {
                    // Only function blocks of the same client are taken into account
                    bool skip = fb == this.catalogueFunctionBlock
                        ? this.catalogueFunctionBlock.Client == null
                        : this.catalogueFunctionBlock.Client != null && this.catalogueFunctionBlock.Client != fb.Client;

                    // The edited block itself is counted only if it has a client; another block is
                    // skipped when the edited block has a client different from it, and counted
                    // whenever the edited block has none. So the edited block's own channel is
                    // marked in use too.
                    if (skip)
                        continue;

                    using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            if (string.Compare((string)row[Settings.Setting], this.blockSwitchInput, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                int index = (int)(long)row[Settings.Value];

                                bool isMoreThanMinusOne = index >= 0;
                                if (isMoreThanMinusOne)  // index -1 is for not saved/empty
                                {
                                    // The EndsWith check appends the in-use marker at most once
                                    // per item, however many blocks use that channel.
                                    if (!this.comboBox_clientFB.Items[index].ToString().EndsWith(UiManager.TextIsInUse))
                                    {
                                        this.comboBox_clientFB.Items[index].DisplayText += UiManager.TextIsInUse;
                                    }

                                    if (!this.comboBox_Client.Items[index].ToString().EndsWith(UiManager.TextIsInUse))
                                    {
                                        this.comboBox_Client.Items[index].DisplayText += UiManager.TextIsInUse;
                                    }

                                    indexes.Add(index);
                                }
                            }
                            else
                            {
                                // Check the linked channels
                                foreach (DataRow linkedRow in table.Rows)
                                {
                                    // Linked rows are found by rescanning the whole table from
                                    // each non-switch row; the EndsWith guards keep repeated
                                    // visits from appending the marker twice.
                                    if (string.Compare((string)linkedRow[Settings.Setting], this.linkedInput, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        int index = (int)(long)linkedRow[Settings.Value];

                                        if (index >= 0)
                                        {
                                            if (!this.comboBox_clientFB.Items[index].ToString().EndsWith(UiManager.TextIsInUse))
                                            {
                                                this.comboBox_clientFB.Items[index].DisplayText += UiManager.TextIsInUse;
                                            }

                                            if (!this.comboBox_Client.Items[index].ToString().EndsWith(UiManager.TextIsInUse))
                                            {
                                                this.comboBox_Client.Items[index].DisplayText += UiManager.TextIsInUse;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Error when every channel index appears among the switch indexes, e.g. four channels
            // with switch indexes 0, 1, 2, 3; Warning when only some do, e.g. 0 and 2; otherwise
            // the state is unchanged. An empty channel list leaves the flag true.
            bool allChannelsInUse = true;

            for (int i = 0; i < this.comboBox_clientFB.Items.Count; i++)
            {
                if (!indexes.Contains(i))
                {
                    allChannelsInUse = false;
                }
            }

            if (allChannelsInUse)
            {
                this.SetWizardState(ValidationState.Error);
            }
            else if (indexes.Count != 0)
            {
                this.SetWizardState(ValidationState.Warning);
            }

            #endregion
        }

        /// <summary>
        /// Shows the saved settings of the function block
        /// </summary>
        /// <returns>true if all settings were found</returns>
        private bool LoadSettings()
        {
            // Each setting starts null, so a row missing from the table can be detected after the
            // loop.
            long? indexClientFB = null;
            double? overCurrentValue = null;
            double? peakeTimeValue = null;
            long? indexClientFB2 = null;

            using (var settingList = SelraTorFunctionBlockConfiguration.GetSettingDataTable(catalogueFunctionBlock))
            {
                foreach (DataRow row in settingList.Rows)
                {
                    if (string.Compare((string)row[Settings.Setting], blockSwitchInput, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Channel indexes are unboxed as long and the current and time values as
                        // double; a row holding another type would throw here.
                        indexClientFB = (long)row[Settings.Value];
                    }
                    else if (string.Compare((string)row[Settings.Setting], overCurrentValueName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        overCurrentValue = (double)row[Settings.Value];
                    }
                    else if (string.Compare((string)row[Settings.Setting], peakeTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        peakeTimeValue = (double)row[Settings.Value];
                    }
                    else if (string.Compare((string)row[Settings.Setting], linkedInput, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        indexClientFB2 = (long)row[Settings.Value];
                    }
                }
            }

            // Returns false without touching any control if a setting is missing or the switch
            // index is past the list, e.g. a stored index of 5 with four channels.
            if (!indexClientFB.HasValue || indexClientFB.Value >= this.comboBox_clientFB.Items.Count || !peakeTimeValue.HasValue || !overCurrentValue.HasValue || !indexClientFB2.HasValue)
            {
                return false;
            }

            // The loaded switch index is also kept in originalClient for the rename decision in
            // SaveSettings.
            this.comboBox_clientFB.SelectedIndex = this.originalClient = (int)indexClientFB.Value;  //Set Combobox for switch client FB
            this.numericEditor_peackValue.Value = peakeTimeValue;
            this.numericEditor_OverLoad.Value = overCurrentValue;
            this.comboBox_Client.SelectedIndex = (int)indexClientFB2.Value;   //Set Combobox for linked channel
            return true;
        }

        /// <summary>
        /// Sets all the settings
        /// </summary>
        /// <returns></returns>
        private bool SaveSettings()
        {
            // The table is edited in place and written back through SetSettingPipeString at the
            // end.
            System.Data.DataTable functionBlockCatalogueSetting = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.catalogueFunctionBlock);

            foreach (DataRow row in functionBlockCatalogueSetting.Rows)
            {
                if (string.Compare((string)row[Settings.Setting], blockSwitchInput, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Indexes are stored as long and the current and time values as double,
                    // matching the types LoadSettings and ValidateConfig unbox.
                    row[Settings.Value] = (long)this.comboBox_clientFB.SelectedIndex;
                    // DataChanged becomes true as soon as any known setting row is written,
                    // whether or not its value differs.
                    DataChanged = true;
                    continue;
                }

                bool bothSw = string.Compare((string)row[Settings.Setting], overCurrentValueName, StringComparison.OrdinalIgnoreCase) == 0;

                if (bothSw)
                {
                    row[Settings.Value] = (double)this.numericEditor_OverLoad.Value;
                    DataChanged = true;
                    continue;
                }

                bool peakTime = string.Compare((string)row[Settings.Setting], peakeTimeName, StringComparison.OrdinalIgnoreCase) == 0;

                if (peakTime)
                {
                    // The peak editor's value is unboxed as int and stored widened to double.
                    row[Settings.Value] = (double)(int)this.numericEditor_peackValue.Value;
                    DataChanged = true;
                    continue;
                }

                bool linked = string.Compare((string)row[Settings.Setting], linkedInput, StringComparison.OrdinalIgnoreCase) == 0;

                if (linked)
                {
                    row[Settings.Value] = (long)this.comboBox_Client.SelectedIndex;
                    DataChanged = true;
                }
            }

            // The chosen channel text without the in-use marker becomes the name suffix.
            var text = comboBox_clientFB.Text.Replace(UiManager.TextIsInUse, string.Empty);

            // Renaming is considered when the switch channel changed since load or the name lacks
            // the channel text, and skipped when the name already equals the block name, an
            // underscore and that text; keeping the loaded channel whose text is already in the
            // name leaves the name alone.
            if (this.originalClient != this.comboBox_clientFB.SelectedIndex || !catalogueFunctionBlock.Name.Contains(text)) 
            {
                if (!string.Equals(this.catalogueFunctionBlock.Name, fBName + @"_" + text))
                {
                    Elements.RenameDesignBlock(this.catalogueFunctionBlock, Elements.CreateDesignBlockName(fBName + @"_" + text));
                }
            }

            // Without any written row the table is not stored again; both paths return true.
            if (!DataChanged)
            {
                return true;
            }

            SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.catalogueFunctionBlock, functionBlockCatalogueSetting);
            return true;
        }

        /// <summary>
        /// Determines if the selected channels can be saved
        /// </summary>
        /// <returns>Validation result - true the selection is valid</returns>
        private bool IsConfigurationValid()
        {
            // Without a switch channel there is nothing to save.
            if (this.comboBox_clientFB.SelectedIndex == -1)
            {
                return false;
            }

            // Choosing a switch channel unlocks the linked list disabled during Load.
            this.comboBox_Client.Enabled = true;

            if (this.comboBox_Client.SelectedIndex == -1)
            {
                return false;
            }

            // Equal switch and linked channels are refused with the Information hint; the state
            // before the hint is saved only once, so repeated equal picks keep, for example,
            // Warning for later restoring.
            if (this.comboBox_clientFB.SelectedIndex == this.comboBox_Client.SelectedIndex)
            {
                if (this.state != ValidationState.Information)
                {
                    this.previousState = this.state;
                }

                this.SetWizardState(ValidationState.Information);
                return false;
            }

            // Restores the saved state once the channels differ again; previousState is not
            // cleared, so later valid calls reapply it.
            if (this.previousState != ValidationState.None)
            {
                this.SetWizardState(this.previousState);
            }

            return true;
        }



        #endregion

        #region UIChanges 

        /// <summary>
        /// Maps a state to the info label's text and icon and records it in state; Error and
        /// Warning both use the error icon, while Unknown or None hide the label and record
        /// Unknown.
        /// </summary>
        private void SetWizardState(ValidationState state)
        {
            if (state == ValidationState.Error)
            {
                this.lab_Infodescription.Text = WizardResources.WizardFBHaveAlreadyBeenConfigured;
                this.lab_Infodescription.Appearance.Image = WizardResources.img_sign_error_16x16;
                this.lab_Infodescription.Visible = true;
                this.state = ValidationState.Error;
            }
            else if (state == ValidationState.Warning)
            {
                this.lab_Infodescription.Text = WizardResources.WizardIsUsedInTheSystem;
                this.lab_Infodescription.Appearance.Image = WizardResources.img_sign_error_16x16;
                this.lab_Infodescription.Visible = true;
                this.state = ValidationState.Warning;
            }
            else if (state == ValidationState.Information)
            {
                this.lab_Infodescription.Text = WizardResources.WizardIsUsingSameConfiguration;
                this.lab_Infodescription.Appearance.Image = WizardResources.img_sign_information_16x16;
                this.lab_Infodescription.Visible = true;
                this.state = ValidationState.Information;
            }
            else
            {
                this.lab_Infodescription.Visible = false;
                this.state = ValidationState.Unknown;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The container owns components created with it in InitializeComponent, such as the
            // form manager, and is released before base disposal.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            this.panel1 = new System.Windows.Forms.Panel();
            this.button_cancel = new Infragistics.Win.Misc.UltraButton();
            this.button_ok = new Infragistics.Win.Misc.UltraButton();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ultraFormDockArea_left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea_right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea_top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea_bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.label_subtitle = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBox_ClientFB = new Infragistics.Win.Misc.UltraGroupBox();
            this.numericEditor_OverLoad = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.numericEditor_peackValue = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label_bothSwSetting = new Infragistics.Win.Misc.UltraLabel();
            this.label_currentLimitValue = new Infragistics.Win.Misc.UltraLabel();
            this.comboBox_Client = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.comboBox_clientFB = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lab_Infodescription = new Infragistics.Win.Misc.UltraLabel();
            this.label_clientFB = new Infragistics.Win.Misc.UltraLabel();
            this.label_LinkedClientFB = new Infragistics.Win.Misc.UltraLabel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_ClientFB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox_ClientFB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor_OverLoad)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor_peackValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_Client)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_clientFB)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.button_cancel);
            this.panel1.Controls.Add(this.button_ok);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox_ClientFB);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.Name = "panel1";
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button_cancel.Name = "button_cancel";
            // 
            // button_ok
            // 
            resources.ApplyResources(this.button_ok, "button_ok");
            this.button_ok.Name = "button_ok";
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // ultraFormDockArea_left
            // 
            this.ultraFormDockArea_left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea_left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockArea_left.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea_left.FormManager = this.ultraFormManager;
            this.ultraFormDockArea_left.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ultraFormDockArea_left, "ultraFormDockArea_left");
            this.ultraFormDockArea_left.Name = "ultraFormDockArea_left";
            // 
            // ultraFormDockArea_right
            // 
            this.ultraFormDockArea_right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea_right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea_right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockArea_right.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea_right.FormManager = this.ultraFormManager;
            this.ultraFormDockArea_right.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ultraFormDockArea_right, "ultraFormDockArea_right");
            this.ultraFormDockArea_right.Name = "ultraFormDockArea_right";
            // 
            // ultraFormDockArea_top
            // 
            this.ultraFormDockArea_top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea_top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockArea_top.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea_top.FormManager = this.ultraFormManager;
            resources.ApplyResources(this.ultraFormDockArea_top, "ultraFormDockArea_top");
            this.ultraFormDockArea_top.Name = "ultraFormDockArea_top";
            // 
            // ultraFormDockArea_bottom
            // 
            this.ultraFormDockArea_bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea_bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea_bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockArea_bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea_bottom.FormManager = this.ultraFormManager;
            this.ultraFormDockArea_bottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ultraFormDockArea_bottom, "ultraFormDockArea_bottom");
            this.ultraFormDockArea_bottom.Name = "ultraFormDockArea_bottom";
            // 
            // label_subtitle
            // 
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.label_subtitle.Appearance = appearance4;
            resources.ApplyResources(this.label_subtitle, "label_subtitle");
            this.label_subtitle.Name = "label_subtitle";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label_subtitle);
            this.groupBox1.Name = "groupBox1";
            // 
            // groupBox_ClientFB
            // 
            resources.ApplyResources(this.groupBox_ClientFB, "groupBox_ClientFB");
            this.groupBox_ClientFB.Controls.Add(this.label_clientFB);
            this.groupBox_ClientFB.Controls.Add(this.lab_Infodescription);
            this.groupBox_ClientFB.Controls.Add(this.numericEditor_peackValue);
            this.groupBox_ClientFB.Controls.Add(this.comboBox_Client);
            this.groupBox_ClientFB.Controls.Add(this.comboBox_clientFB);
            this.groupBox_ClientFB.Controls.Add(this.label_bothSwSetting);
            this.groupBox_ClientFB.Controls.Add(this.numericEditor_OverLoad);
            this.groupBox_ClientFB.Controls.Add(this.label_currentLimitValue);
            this.groupBox_ClientFB.Controls.Add(this.label_LinkedClientFB);
            this.groupBox_ClientFB.Name = "groupBox_ClientFB";
            // 
            // numericEditor_OverLoad
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.numericEditor_OverLoad.Appearance = appearance1;
            this.numericEditor_OverLoad.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numericEditor_OverLoad, "numericEditor_OverLoad");
            this.numericEditor_OverLoad.MaskInput = resources.GetString("numericEditor_OverLoad.MaskInput");
            this.numericEditor_OverLoad.MaxValue = 100D;
            this.numericEditor_OverLoad.MinValue = 0D;
            this.numericEditor_OverLoad.Name = "numericEditor_OverLoad";
            this.numericEditor_OverLoad.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.numericEditor_OverLoad.PromptChar = ' ';
            this.numericEditor_OverLoad.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numericEditor_OverLoad.SpinIncrement = 1D;
            this.numericEditor_OverLoad.ValueChanged += new System.EventHandler(this._defaultValueChanged);
            // 
            // numericEditor_peackValue
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.numericEditor_peackValue.Appearance = appearance2;
            this.numericEditor_peackValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numericEditor_peackValue, "numericEditor_peackValue");
            this.numericEditor_peackValue.MaskInput = resources.GetString("numericEditor_peackValue.MaskInput");
            this.numericEditor_peackValue.MaxValue = 15;
            this.numericEditor_peackValue.MinValue = 0D;
            this.numericEditor_peackValue.Name = "numericEditor_peackValue";
            this.numericEditor_peackValue.PromptChar = ' ';
            this.numericEditor_peackValue.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numericEditor_peackValue.SpinIncrement = 1D;
            this.numericEditor_peackValue.ValueChanged += new System.EventHandler(this._defaultValueChanged);
            // 
            // label_bothSwSetting
            // 
            resources.ApplyResources(this.label_bothSwSetting, "label_bothSwSetting");
            this.label_bothSwSetting.Name = "label_bothSwSetting";
            // 
            // label_currentLimitValue
            // 
            resources.ApplyResources(this.label_currentLimitValue, "label_currentLimitValue");
            this.label_currentLimitValue.Name = "label_currentLimitValue";
            // 
            // comboBox_Client
            // 
            this.comboBox_Client.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.comboBox_Client, "comboBox_Client");
            this.comboBox_Client.Name = "comboBox_Client";
            this.comboBox_Client.ValueChanged += new System.EventHandler(this._defaultLinkedComboValueChanged);
            // 
            // comboBox_clientFB
            // 
            this.comboBox_clientFB.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.comboBox_clientFB, "comboBox_clientFB");
            this.comboBox_clientFB.Name = "comboBox_clientFB";
            this.comboBox_clientFB.ValueChanged += new System.EventHandler(this._defaultComboValueChanged);
            // 
            // lab_Infodescription
            // 
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lab_Infodescription.Appearance = appearance3;
            resources.ApplyResources(this.lab_Infodescription, "lab_Infodescription");
            this.lab_Infodescription.Name = "lab_Infodescription";
            // 
            // label_clientFB
            // 
            resources.ApplyResources(this.label_clientFB, "label_clientFB");
            this.label_clientFB.Name = "label_clientFB";
            // 
            // label_LinkedClientFB
            // 
            resources.ApplyResources(this.label_LinkedClientFB, "label_LinkedClientFB");
            this.label_LinkedClientFB.Name = "label_LinkedClientFB";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.button_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button_cancel;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ultraFormDockArea_left);
            this.Controls.Add(this.ultraFormDockArea_right);
            this.Controls.Add(this.ultraFormDockArea_top);
            this.Controls.Add(this.ultraFormDockArea_bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox_ClientFB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_Client)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor_peackValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericEditor_OverLoad)).EndInit();
            this.groupBox_ClientFB.ResumeLayout(false);
            this.groupBox_ClientFB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_clientFB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Container handed to components created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea_left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea_right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea_top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea_bottom;
        private Infragistics.Win.Misc.UltraLabel label_subtitle;
        private Infragistics.Win.Misc.UltraGroupBox groupBox1;
        private Infragistics.Win.Misc.UltraGroupBox groupBox_ClientFB;
        private Infragistics.Win.Misc.UltraButton button_ok;
        private Infragistics.Win.Misc.UltraButton button_cancel;
        /// <summary>
        /// Over-current editor: double values from 0 to 100, spin step 1.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numericEditor_OverLoad;
        /// <summary>
        /// Peak time editor: range 0 to 15, spin step 1; SaveSettings reads its value as int.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numericEditor_peackValue;
        private Infragistics.Win.Misc.UltraLabel label_bothSwSetting;
        private Infragistics.Win.Misc.UltraLabel label_currentLimitValue;
        /// <summary>
        /// Linked-channel list; LoadConfiguration fills it item for item like comboBox_clientFB.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBox_Client;
        /// <summary>
        /// Switch-channel list; its selected index is the stored switch setting.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBox_clientFB;
        /// <summary>
        /// Info label whose text, icon and visibility SetWizardState sets.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lab_Infodescription;
        private Infragistics.Win.Misc.UltraLabel label_clientFB;
        private Infragistics.Win.Misc.UltraLabel label_LinkedClientFB;

        /// <summary>
        /// Info label states; None only marks previousState as holding nothing and is never
        /// recorded in state.
        /// </summary>
        private enum ValidationState : int
        {
            Unknown = 0,
            Warning = 1,
            Error = 2,
            Information = 3,
            None = 4
        }

        #endregion


    }
}
