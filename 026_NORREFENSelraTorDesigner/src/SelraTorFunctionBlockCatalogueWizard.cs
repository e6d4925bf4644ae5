/*
 * Provides a modal dialog that edits the settings of one selected function block, and a check that
 * runs over all such blocks in a design. On Load the form requires exactly one entry in
 * SelectedFunctionBlocks. It then fills the combo boxes from resource lists, chosen by whether the
 * block's catalogue namespace starts with "Client", and marks channels already taken by other
 * blocks of the same client. Last, it copies the block's stored settings into the controls. Every
 * edit runs the same validation, which enables OK and drives the status label through showStatus.
 * OK writes the controls back into the block's setting table, renames the block after its channel
 * where needed and stores the table; ValidateConfig separately scans all blocks for missing values
 * and for channels used twice on one client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;

namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// Wizard for FBC Function Block Catalogue
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        /// <summary>
        /// Set on Load to the file name of the module that holds this type.
        /// </summary>
        private string fileName;
        /// <summary>
        /// The single function block being edited. Load sets it from SelectedFunctionBlocks[0], and
        /// createWizard, loadDataInControls and saveConfiguration read it, so they depend on Load
        /// having run first.
        /// </summary>
        private SelraTorFunctionBlock fb;
        /// <summary>
        /// Level last applied by showStatus. It starts as Hidden from the constructor and is copied
        /// into previousStatus when an error replaces it.
        /// </summary>
        private StatusLevel currentStatus;
        /// <summary>
        /// Channel index read from the stored settings; saveConfiguration compares it with the
        /// current selection to decide whether the block is renamed.
        /// </summary>
        private int loadedChannelIndex;

        #region Properties

        /// <summary>
        /// Returns or sets the configuration file name.
        /// Could be empty.
        /// </summary>
        /// <value>The name of the configuration file.</value>
        public string ConfigurationFileName { get; set; }

        #region Properties of IStructureEditorWizard

        /// <summary>
        /// Description of the wizard.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            // Text comes from the resources, so it follows the resource culture.
            get { return ResourceStrings.WizardDescription; }
        }

        /// <summary>
        /// Returns or sets the SelraTor element containing all devices
        /// </summary>
        /// <value>The elements.</value>
        public SelraTorElements Elements { get; set; }

        /// <summary>
        /// Icon Image for the wizard.
        /// </summary>
        /// <value>The image.</value>
        public Image Image
        {
            // No icon is supplied; callers always get null.
            get { return null; }
        }

        /// <summary>
        /// Name of the wizard.
        /// </summary>
        /// <value>The name.</value>
        public new string Name
        {
            get { return ResourceStrings.WizardName; }
            // Assignments are discarded, so Name always returns the resource string and hides
            // Form.Name for code using this type.
            set { }
        }

        /// <summary>
        /// Returns the selected Structure elements.
        /// </summary>
        /// <value>The selected function bocks.</value>
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Returns if the data have been changed.
        /// </summary>
        /// <value><c>true</c> if [data changed]; otherwise, <c>false</c>.</value>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Erforderlich zum ausblenden im Element Structure in der ToolBar
        /// Required for hiding in the element structure in the toolbar
        /// </summary>
        /// <value><c>true</c> if [visible in tool bar]; otherwise, <c>false</c>.</value>
        public bool VisibleInToolBar
        {
            // Always false, so the wizard is not offered in the element structure toolbar.
            get { return false; }
        }

        #endregion

        #endregion

        /// <summary>
        /// Setting names and value lists read from resources. The names are matched
        /// case-insensitively against the Name column of setting tables, and the lists are split on
        /// ';' so that the position of each entry is the value stored in the settings.
        /// </summary>
        string _fbName = ResourceStrings.FBName;
        string _channelName = ResourceStrings.ChannelName;
        /// <summary>
        /// Channel list for blocks whose catalogue namespace does not start with Client; the PBX190
        /// list below is used for Client namespaces. The array index is the stored channel value.
        /// </summary>
        string[] _channelValues = ResourceStrings.ChannelValues.Split(';');
        string[] _channelValuesPBX190 = ResourceStrings.ChannelValues_PBX190.Split(';');
        string _modeName = ResourceStrings.ModeName;
        /// <summary>
        /// Mode labels indexed by stored mode value; the code compares entries with "Linked A" and
        /// "Linked B" to decide when a linked channel is required.
        /// </summary>
        string[] _modeValues = ResourceStrings.Mode.Split(';');
        string _linkedChannelName = ResourceStrings.LinkedChannelName;
        string _currentLimitValueName = ResourceStrings.CurrentLimitValueName;
        string _currentLimitTimeName = ResourceStrings.CurrentLimitTimeName;
        string _frequencyName = ResourceStrings.FrequencyName;

        /// <summary>
        /// Status to restore once a clash between channel and linked channel is gone; Unset means
        /// there is nothing to restore.
        /// </summary>
        private StatusLevel previousStatus = StatusLevel.Unset;
        /// <summary>
        /// Becomes true only after loadDataInControls succeeds. Until then the validation handler
        /// keeps OK disabled, including for value changes raised while the controls are being
        /// filled.
        /// </summary>
        private bool isLoaded = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelraTorFunctionBlockCatalogueWizard"/> class.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard()
        {
            // The controls exist only after InitializeComponent, so the focus, title and label
            // setup must follow it.
            InitializeComponent();
            cbMode.Select();
            // Window title is the resource block name followed by " Wizard".
            Text = _fbName + " Wizard";

            gbxFBCModule.Text = _fbName;
            lbFBComment.Text = ResourceStrings.Description;
            // Hidden is the starting level, matching the label not being shown yet.
            currentStatus = StatusLevel.Hidden;
        }

        #region private Methodes

        #region Events

        /// <summary>
        /// Handles the Load event of the SelraTorFunctionBlockCatalogueWizard control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            // Takes only the file name part of the module scope name.
            fileName = Path.GetFileName(GetType().Module.ScopeName);

            // With no selection there is nothing to edit, so an error box is shown and the form
            // closes before fb is touched.
            if (SelectedFunctionBlocks.Count == 0)
            {
                CustomMessageBox.Show(WindowType.WindowsMessageBox, HeaderImage.Error16,
                                      "Es wurden keine Funktionsblock gewählt!" + Environment.NewLine + "Bitte einen Funktionsblock auswählen!", null, false, false);
                Close();
                return;
            }

            // More than one selected block is refused in the same way, since the form edits
            // exactly one block.
            if (SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(WindowType.WindowsMessageBox, HeaderImage.Error16, "Die Steuerung kann nur einen Funktionsblock bedienen!", null, false, false);
                Close();
                return;
            }

            // createWizard must run before loadDataInControls: it fills the combo items that the
            // loaded indices select, and loadDataInControls rejects a channel index at or past the
            // item count.
            fb = SelectedFunctionBlocks[0];
            createWizard();

            // If any of the six settings is missing, isLoaded stays false and OK cannot be enabled
            // for the life of the dialog.
            if (loadDataInControls())
                isLoaded = true;
        }

        /// <summary>
        /// Handles the ValueChanged event of the numeric editors.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>        
        private void nudCurrentLimit_Value_ValueChanged(object sender, EventArgs e) // Eingaben prüfen - Validate input
        {
            // Shared by the three numeric editors and, with null arguments, by the combo handlers.
            // OK is enabled only when loading succeeded and isValuesValidate passes; every other
            // case disables it.
            if (isLoaded && isValuesValidate())
            {
                btnOk.Enabled = true;
                return;
            }

            btnOk.Enabled = false;
        }

        /// <summary>
        /// Handles the Click event of the btnOk control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>        
        private void btnOk_Click(object sender, EventArgs e) // Alle Einstellungen speichern - Save all settings
        {
            // On a false result the dialog stays open with a message and DialogResult unchanged.
            var isOk = saveConfiguration();
            if (!isOk)
            {
                MessageBox.Show("Es wurden keine Einstellungen gespeichert!");
                return;
            }

            // Setting DialogResult closes the modal form and reports OK to the caller; btnOk has
            // no DialogResult of its own in InitializeComponent, so this assignment is what closes
            // it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Handles the ValueChanged event of the cbMode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>        
        private void cbMode_ValueChanged(object sender, EventArgs e)
        {
            // Any mode choice enables the channel box and sets its placeholder text.
            cbChannel.NullText = "Select channel";
            cbChannel.Enabled = true;

            // Only the two linked modes need a linked channel. For other modes the linked box is
            // cleared to -1, which validation then ignores and saveConfiguration stores as
            // Math.Max(0, -1) = 0.
            if (cbMode.SelectedItem.ToString() == "Linked A" || cbMode.SelectedItem.ToString() == "Linked B")
            {
                cbLinkedChannel.Enabled = true;
                cbLinkedChannel.NullText = "Select linked channel";
            }
            else
            {
                cbLinkedChannel.Enabled = false;
                cbLinkedChannel.SelectedIndex = -1;
                cbLinkedChannel.NullText = "Not used";
            }

            // Revalidate so that OK and the status label follow the new mode.
            nudCurrentLimit_Value_ValueChanged(null, null);
        }

        /// <summary>
        /// Handles the ValueChanged event of the cbChannel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>        
        private void cbChannel_ValueChanged(object sender, EventArgs e)
        {
            // A new channel can create or remove a clash with the linked channel, so validation
            // runs again.
            nudCurrentLimit_Value_ValueChanged(null, null);
        }

        /// <summary>
        /// Handles the ValueChanged event of the cbLinkedChannel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>        
        private void cbLinkedChannel_ValueChanged(object sender, EventArgs e)
        {
            // Same revalidation for a new linked channel.
            nudCurrentLimit_Value_ValueChanged(null, null);
        }

        #endregion

        #region delegate function

        /// <summary>
        /// Indicates whether the specified catalogue is the device catalogue of this function block.
        /// </summary>
        /// <param name="x">The catalogue.</param>
        /// <returns><c>true</c> if x matches; otherwise, <c>false</c> .</returns>
        private bool Is(SelraTorFunctionBlockCatalogue x)
        {
            // Used as the FirstOrDefault predicate in ValidateConfig: matches the catalogue named
            // like the resource block name under a namespace starting with "Device".
            return x.Name == _fbName && x.Namespace.StartsWith("Device");
        }

        /// <summary>
        /// Indicates whether the specified catalogue is the client catalogue of this function block.
        /// </summary>
        /// <param name="x">The catalogue.</param>
        /// <returns><c>true</c> if x matches; otherwise, <c>false</c> .</returns>
        private bool Is2(SelraTorFunctionBlockCatalogue x)
        {
            // Counterpart of Is for the catalogue under a namespace starting with "Client".
            return x.Name == _fbName && x.Namespace.StartsWith("Client");
        }

        #endregion

        /// <summary>
        /// Creates the wizard.
        /// </summary>
        private void createWizard()
        {
            // Collects each channel index used as main channel by another block of the same
            // client; it decides the status shown when the dialog opens.
            List<int> usedChannels = new List<int>();
            string[] channelValues = _channelValues;
            string namespacePrefix = "Device";

            // The namespace of fb's catalogue chooses both the channel list and the catalogue
            // searched for sibling blocks: a Client prefix selects the PBX190 list, any other
            // prefix the Device list.
            if (fb.Catalogue.ToStringWithNamespace().StartsWith("Client"))
            {
                channelValues = _channelValuesPBX190;
                namespacePrefix = "Client";
            }

            // Lists are cleared first so that item indices match the resource arrays exactly,
            // since stored values are these indices.
            cbChannel.Items.Clear();
            cbLinkedChannel.Items.Clear();
            cbMode.Items.Clear();

            // Both channel boxes get the same items, so one index means the same channel in either
            // box.
            foreach (string channel in channelValues)
            {
                cbChannel.Items.Add(channel);
                cbLinkedChannel.Items.Add(channel);
            }

            foreach (string mode in _modeValues)
                cbMode.Items.Add(mode);

            // If no catalogue matches by name and prefix, no channel is marked and the status
            // label stays hidden.
            SelraTorFunctionBlockCatalogue catalogue = Elements.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == _fbName && x.Namespace.StartsWith(namespacePrefix));
            if (catalogue != null)
            {
                IEnumerable<SelraTorFunctionBlock> blocks = Elements.GetFunctionBlocksByCatalogues(new[] { catalogue });
                // A null block list leaves the method before the status check, so no message is
                // shown.
                if (blocks == null)
                    return;

                foreach (SelraTorFunctionBlock block in blocks)
                {
                    // only other function blocks of the same client
                    if (block == fb || (fb.Client != null && block.Client != fb.Client))
                        continue;

                    // Each block's settings come back as a DataTable whose rows hold a Name and a
                    // Value; the table is disposed after that block is scanned.
                    using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block))
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            if (string.Compare((string)dr["Name"], _channelName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // Negative values mean no channel is set and are skipped. A used
                                // channel is marked by appending an em space (U+2003) to its
                                // display text in both boxes, and the EndsWith check stops a
                                // second marker. Example: channel 2 used by two siblings gets one
                                // trailing em space, while index 2 is added to usedChannels twice.
                                int channel = (int)(long)dr["Value"];
                                if (channel < 0)
                                    continue;

                                if (!cbChannel.Items[channel].ToString().EndsWith("\u2003"))
                                    cbChannel.Items[channel].DisplayText += "\u2003";

                                if (!cbLinkedChannel.Items[channel].ToString().EndsWith("\u2003"))
                                    cbLinkedChannel.Items[channel].DisplayText += "\u2003";

                                // Only main channels are counted here; channels used as linked
                                // channels are marked but not added to usedChannels.
                                usedChannels.Add(channel);
                            }
                            else if (string.Compare((string)dr["Name"], _modeName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                // For a sibling in a linked mode, its linked channel is marked as
                                // taken too, by scanning the same table again for the
                                // linked-channel row.
                                int mode = (int)(long)dr["Value"];
                                if (mode < 0)
                                    continue;

                                if (_modeValues[mode] != "Linked A" && _modeValues[mode] != "Linked B")
                                    continue;

                                foreach (DataRow linkedRow in table.Rows)
                                {
                                    if (string.Compare((string)linkedRow["Name"], _linkedChannelName, StringComparison.OrdinalIgnoreCase) != 0)
                                        continue;

                                    int linkedChannel = (int)(long)linkedRow["Value"];
                                    if (linkedChannel < 0)
                                        continue;

                                    if (!cbChannel.Items[linkedChannel].ToString().EndsWith("\u2003"))
                                        cbChannel.Items[linkedChannel].DisplayText += "\u2003";

                                    if (!cbLinkedChannel.Items[linkedChannel].ToString().EndsWith("\u2003"))
                                        cbLinkedChannel.Items[linkedChannel].DisplayText += "\u2003";
                                }
                            }
                        }
                    }
                }
            }

            // Status on open: Warning if every channel index occurs in usedChannels, Information
            // if at least one does, otherwise the label stays hidden. Example: with four channels
            // and siblings on 0 and 2, index 1 is missing, so Information is shown. With no
            // channel items the loop never clears the flag, so Warning is shown.
            bool allChannelsUsed = true;
            for (int i = 0; i < cbChannel.Items.Count; i++)
            {
                if (!usedChannels.Contains(i))
                    allChannelsUsed = false;
            }

            if (allChannelsUsed)
                showStatus(StatusLevel.Warning);
            else if (usedChannels.Count != 0)
                showStatus(StatusLevel.Information);
        }

        /// <summary>
        /// Checks whether the current input is complete and consistent.
        /// </summary>
        /// <returns><c>true</c> if the input is valid; otherwise, <c>false</c>.</returns>
        private bool isValuesValidate()
        {
            // Mode and channel must both be selected; a linked mode also needs a linked channel.
            if (cbMode.SelectedIndex == -1 || cbChannel.SelectedIndex == -1)
                return false;

            string mode = cbMode.SelectedItem.ToString();

            if ((mode == "Linked A" || mode == "Linked B") && cbLinkedChannel.SelectedIndex == -1)
                return false;

            // A linked channel equal to the main channel is an error. The current non-error level
            // is first kept in previousStatus so it can be shown again later; the Error check
            // stops repeated calls from saving Error as the level to restore.
            if ((mode == "Linked A" || mode == "Linked B") && cbChannel.SelectedIndex == cbLinkedChannel.SelectedIndex)
            {
                if (currentStatus != StatusLevel.Error)
                    previousStatus = currentStatus;

                showStatus(StatusLevel.Error);
                return false;
            }

            // When valid, the saved level is shown again. previousStatus is not reset, so every
            // later valid call shows it again; before any clash it is Unset and the label keeps
            // the state createWizard gave it.
            if (previousStatus != StatusLevel.Unset)
                showStatus(previousStatus);

            return true;
        }

        /// <summary>
        /// Shows the status message.
        /// </summary>
        /// <param name="level">The status level.</param>
        private void showStatus(StatusLevel level)
        {
            // Maps a level to icon, text and visibility and records it in currentStatus. Warning
            // and Error share the error icon. Hidden and Unset both reach the last branch, which
            // hides the label and records Hidden.
            if (level == StatusLevel.Warning)
            {
                lblMessage.Visible = true;
                lblMessage.Appearance.Image = ResourceStrings.img_sign_error_16x16;
                lblMessage.Text = "All channels of this client are already in use!";
                currentStatus = StatusLevel.Warning;
            }
            else if (level == StatusLevel.Information)
            {
                lblMessage.Visible = true;
                lblMessage.Appearance.Image = ResourceStrings.img_sign_information_16x16;
                lblMessage.Text = "Marked channels are already used by other function blocks of this client.";
                currentStatus = StatusLevel.Information;
            }
            else if (level == StatusLevel.Error)
            {
                lblMessage.Visible = true;
                currentStatus = StatusLevel.Error;
                lblMessage.Appearance.Image = ResourceStrings.img_sign_error_16x16;
                lblMessage.Text = "Channel and linked channel must not be the same!";
            }
            else
            {
                lblMessage.Visible = false;
                currentStatus = StatusLevel.Hidden;
            }
        }

        /// <summary>
        /// Loads the data into the controls.
        /// </summary>
        /// <returns><c>true</c> if all settings were found; otherwise, <c>false</c>.</returns>
        private bool loadDataInControls()
        {
            // Each setting starts as null so that a missing row can be detected; if a name occurs
            // twice, the last matching row wins. Channel, mode, linked channel and time are read
            // as long, limit and frequency as double.
            long? channel = null;
            double? currentLimitValue = null;
            double? frequency = null;
            long? mode = null;
            long? linkedChannel = null;
            long? currentLimitTime = null;

            using (DataTable set = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
            {
                foreach (DataRow dr in set.Rows)
                {
                    // fb - basic stettings 
                    if (string.Compare((string)dr["Name"], _channelName, StringComparison.OrdinalIgnoreCase) == 0)
                        channel = (long)dr["Value"];

                    // CurrentLimit - settings

                    if (string.Compare((string)dr["Name"], _currentLimitValueName, StringComparison.OrdinalIgnoreCase) == 0)
                        currentLimitValue = (double)dr["Value"];

                    // Each name is tested separately, not with else-if, so one row is compared
                    // against all six names.
                    if (string.Compare((string)dr["Name"], _currentLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                        currentLimitTime = (long)dr["Value"];

                    if (string.Compare((string)dr["Name"], _modeName, StringComparison.OrdinalIgnoreCase) == 0)
                        mode = (long)dr["Value"];

                    if (string.Compare((string)dr["Name"], _linkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                        linkedChannel = (long)dr["Value"];

                    if (string.Compare((string)dr["Name"], _frequencyName, StringComparison.OrdinalIgnoreCase) == 0)
                        frequency = (double)dr["Value"];
                }
            }

            // All six settings must be present and the channel index must be below the item count,
            // otherwise the controls are left empty and false is returned. Example: a stored
            // channel 5 with four channel items returns false.
            if (!channel.HasValue || channel >= cbChannel.Items.Count || !currentLimitValue.HasValue || !frequency.HasValue
                || !mode.HasValue || !linkedChannel.HasValue || !currentLimitTime.HasValue)
                return false;

            // The loaded channel is remembered for the rename check in saveConfiguration. These
            // assignments raise ValueChanged while isLoaded is still false, so the handlers
            // disable OK; the next edit that passes validation enables it again.
            cbChannel.SelectedIndex = loadedChannelIndex = (int)channel.Value;
            nudFrequency.Value = frequency;
            nudCurrentLimit_Value.Value = currentLimitValue;
            nudCurrentLimit_Time.Value = currentLimitTime;
            // Setting the mode fires cbMode_ValueChanged, which sets the enabled state and
            // placeholder texts of both channel boxes.
            cbMode.SelectedIndex = (int)mode.Value;

            // Only stored mode indices 3 and 4 restore the linked channel; for all other modes the
            // linked box is left without a selection.
            if (mode == 3 || mode == 4)
                cbLinkedChannel.SelectedIndex = (int)linkedChannel.Value;
            else
                cbLinkedChannel.SelectedIndex = -1;

            return true;
        }

        /// <summary>
        /// SaveFunctionBlockConfiguration to SelraTorFunctionBlockConfiguration.
        /// </summary>
        /// <returns></returns>
        private bool saveConfiguration()
        {
            // This table stays open to the end because it is handed to SetSettingPipeString once
            // the rows are updated.
            DataTable setting = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb);

            foreach (DataRow dr in setting.Rows)
            {
                // Module Settings
                if (string.Compare((string)dr["Name"], _channelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Combo indices are stored directly as long values, being positions in the
                    // resource lists.
                    dr["Value"] = (long)cbChannel.SelectedIndex;
                    DataChanged = true;
                }

                // CurrentLimit settings

                if (string.Compare((string)dr["Name"], _currentLimitValueName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The editor value is unboxed as int and widened to double, the type
                    // loadDataInControls reads back for this row.
                    dr["Value"] = (double)(int)nudCurrentLimit_Value.Value;
                    DataChanged = true;
                }

                if (string.Compare((string)dr["Name"], _currentLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Time is unboxed as int and stored as long, matching the long read in
                    // loadDataInControls.
                    dr["Value"] = (long)(int)nudCurrentLimit_Time.Value;
                    DataChanged = true;
                }

                if (string.Compare((string)dr["Name"], _modeName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    dr["Value"] = (long)cbMode.SelectedIndex;
                    DataChanged = true;
                }

                if (string.Compare((string)dr["Name"], _linkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // With no selection (-1) a 0 is stored, so the saved linked channel is never
                    // negative; load restores it only for mode indices 3 and 4.
                    dr["Value"] = (long)Math.Max(0, cbLinkedChannel.SelectedIndex);
                    DataChanged = true;
                }

                if (string.Compare((string)dr["Name"], _frequencyName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Frequency is stored as double, the editor's numeric type.
                    dr["Value"] = (double)nudFrequency.Value;
                    DataChanged = true;
                }
            }

            #region check device name change

            // The chosen channel text without the em-space marker becomes part of the block name.
            // Example: a resource name FB and channel text "CH1" plus marker give the proposed
            // name "FB_CH1".
            string filterName = (cbChannel.Text).Replace("\u2003", string.Empty);

            // Renaming happens when the channel changed since load or the current name lacks the
            // channel text. The proposed name passes through CreateDesignBlockName, and that
            // result is what RenameDesignBlock applies.
            if (loadedChannelIndex != cbChannel.SelectedIndex || !fb.Name.Contains(filterName))
            {
                var rename = _fbName + "_" + filterName;
                if (!string.Equals(fb.Name, rename))
                    Elements.RenameDesignBlock(fb, Elements.CreateDesignBlockName(rename));
            }

            // DataChanged is set by any matched row whether or not its value differed, so the
            // table is written back whenever at least one known setting exists.
            if (DataChanged)
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(fb, setting);

            return true;

            #endregion
        }

        /// <summary>
        /// Validates config
        /// </summary>
        /// <param name="input">input</param>
        /// <returns></returns>
        public bool ValidateConfig(SelraTorElements input)
        {
            // Blocks of both the Device and the Client catalogue are checked; if neither catalogue
            // exists the design is accepted.
            SelraTorFunctionBlockCatalogue catalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault(Is);
            SelraTorFunctionBlockCatalogue catalogue2 = input.ElementFunctionBlockCatalogues.FirstOrDefault(Is2);
            if (catalogue == null && catalogue2 == null)
                return true;

            IEnumerable<SelraTorFunctionBlock> fbs = input.GetFunctionBlocksByCatalogues(new[] { catalogue });
            IEnumerable<SelraTorFunctionBlock> fbs2 = input.GetFunctionBlocksByCatalogues(new[] { catalogue2 });
            Dictionary<string, IEnumerable<SelraTorFunctionBlock>> dictionary = new Dictionary<string, IEnumerable<SelraTorFunctionBlock>>();
            IEnumerable<SelraTorFunctionBlock> enumerable;

            if (fbs == null && fbs2 == null)
                return true;

            // The per-namespace dictionary is filled only when both block lists are non-null, so
            // the channel conflict pass below runs only then. The Extension keys hold the same
            // filtered blocks as their base keys.
            if (fbs != null && fbs2 != null)
            {
                enumerable = fbs.Concat(fbs2);
                dictionary.Add("Device", fbs.Where(x => x.Client != null));
                dictionary.Add("DeviceExtension", fbs.Where(x => x.Client != null));
                dictionary.Add("Client", fbs2.Where(x => x.Client != null));
                dictionary.Add("ClientExtension", fbs2.Where(x => x.Client != null));
            }
            else if (fbs != null)
            {
                enumerable = fbs;
            }
            else
            {
                enumerable = fbs2;
            }

            // Only blocks attached to a client are checked.
            IEnumerable<SelraTorFunctionBlock> withClient = enumerable.Where(x => x.Client != null);
            // num counts invalid rows, not blocks: a block with both mode and channel negative
            // adds 2 and appears twice in mistakes.
            uint num = 0u;
            string mistakes = string.Empty;

            // check for incomplete settings
            foreach (SelraTorFunctionBlock design in withClient)
            {
                using (DataTable settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(design))
                {
                    foreach (DataRow dataRow in settingDataTable.Rows)
                    {
                        if (string.Compare((string)dataRow["Name"], _modeName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            if ((int)(long)dataRow["Value"] < 0)
                            {
                                num++;
                                mistakes += string.Format("{0} ({1}); ", design.Name, design.Client);
                            }
                        }
                        else if (string.Compare((string)dataRow["Name"], _channelName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            if ((int)(long)dataRow["Value"] < 0)
                            {
                                num++;
                                mistakes += string.Format("{0} ({1}); ", design.Name, design.Client);
                            }
                        }
                        else if (string.Compare((string)dataRow["Name"], _linkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // A negative linked channel counts only if the block's mode is one of
                            // the two linked modes.
                            if ((int)(long)dataRow["Value"] >= 0)
                                continue;

                            foreach (DataRow modeRow in settingDataTable.Rows)
                            {
                                if (string.Compare((string)modeRow["Name"], _modeName, StringComparison.OrdinalIgnoreCase) != 0)
                                    continue;

                                int mode = (int)(long)modeRow["Value"];
                                if (mode >= 0 && (_modeValues[mode] == "Linked A" || _modeValues[mode] == "Linked B"))
                                {
                                    num++;
                                    mistakes += string.Format("{0} ({1}): linked channel missing; ", design.Name, design.Client);
                                }
                            }
                        }
                    }
                }
            }

            if (num != 0u)
            {
                // The wording follows num: singular for 1, plural with the count otherwise.
                // Returning false here skips the conflict check.
                string message = "There " + (num == 1u ? "is one invalid setting" : string.Format("are {0} invalid settings", num)) + " in the "
                                 + _fbName + " block" + (num == 1u ? "" : "s") + "." + Environment.NewLine
                                 + (num == 1u ? "The " + _fbName + " block is" : "The " + _fbName + " blocks are") + " not configured completely. "
                                 + (num == 1u ? "Affected block" : "Affected blocks") + ":" + Environment.NewLine
                                 + mistakes + Environment.NewLine + "Please check the settings of the " + _fbName + " blocks.";
                CustomMessageBox.Show(WindowType.WindowsMessageBox, HeaderImage.Warning16, message, null, false, false);
                return false;
            }

            // check channels used more than once on the same client
            bool hasConflict = false;
            string conflicts = string.Empty;

            foreach (string key in dictionary.Keys)
            {
                IEnumerable<SelraTorFunctionBlock> blocks = dictionary[key];
                // Only the "Device" key uses the Device channel list; the other three keys use the
                // PBX190 list, whose length sizes the usage counters.
                string[] channelValues = key == "Device" ? _channelValues : _channelValuesPBX190;

                // For each client, channelUsage[i] counts blocks using channel i as main channel
                // plus linked-mode blocks using it as linked channel.
                foreach (SelraTorClient client in input.ElementClients)
                {
                    List<int> channelUsage = new List<int>();
                    for (int i = 0; i < channelValues.Length; i++)
                        channelUsage.Add(0);

                    foreach (SelraTorFunctionBlock block in blocks)
                    {
                        if (block.Client != client)
                            continue;

                        using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block))
                        {
                            foreach (DataRow row in table.Rows)
                            {
                                if (string.Compare((string)row["Name"], _channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    channelUsage[(int)(long)row["Value"]]++;
                                }
                                else if (string.Compare((string)row["Name"], _modeName, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    int mode = (int)(long)row["Value"];
                                    if (_modeValues[mode] != "Linked A" && _modeValues[mode] != "Linked B")
                                        continue;

                                    foreach (DataRow linkedRow in table.Rows)
                                    {
                                        if (string.Compare((string)linkedRow["Name"], _linkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                                            channelUsage[(int)(long)linkedRow["Value"]]++;
                                    }
                                }
                            }
                        }
                    }

                    // A count above 1 is a conflict. Each client block in withClient whose channel
                    // or linked-channel row equals that index is listed under the heading.
                    // Example: two blocks on channel 1 of one client give a count of 2 and both
                    // names under one heading.
                    for (int channel = 0; channel < channelUsage.Count; channel++)
                    {
                        if (channelUsage[channel] <= 1)
                            continue;

                        conflicts = conflicts + string.Format("Channel {0} on {1}:", channelValues[channel].ToString(), client) + Environment.NewLine;

                        foreach (SelraTorFunctionBlock otherClient in withClient)
                        {
                            if (otherClient.Client != client)
                                continue;

                            // names stops a block from being listed twice when both its channel
                            // and its linked channel equal the conflicting index.
                            List<string> names = new List<string>();
                            using (DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(otherClient))
                            {
                                foreach (DataRow item2 in table.Rows)
                                {
                                    if (string.Compare((string)item2["Name"], _channelName, StringComparison.OrdinalIgnoreCase) != 0
                                        && string.Compare((string)item2["Name"], _linkedChannelName, StringComparison.OrdinalIgnoreCase) != 0)
                                        continue;

                                    if ((int)(long)item2["Value"] == channel && !names.Contains(otherClient.Name))
                                    {
                                        hasConflict = true;
                                        conflicts = conflicts + "  - " + otherClient.Name + Environment.NewLine;
                                        names.Add(otherClient.Name);
                                    }
                                }
                            }
                        }

                        conflicts += Environment.NewLine;
                    }
                }
            }

            // Any listed block makes a warning box appear and the configuration is rejected.
            if (hasConflict)
            {
                string message = "Ungültige Einstellungen in FB'" + _fbName + "' Block und anderen Clients:" + Environment.NewLine + conflicts
                                 + Environment.NewLine + "Dies führt zu Frequenz änderungen im FB'" + _fbName + "'.";
                CustomMessageBox.Show(WindowType.WindowsMessageBox, HeaderImage.Warning16, message, null, false, false);
                return false;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which holds the form manager, before
            // the base form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container passed to UltraFormManager so the manager is disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelMain;
        private UltraLabel lblMessage;
        private UltraFormManager ultraFormManager;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom;
        private UltraLabel lbFBComment;
        private UltraGroupBox gbxFBCModule;
        private UltraGroupBox gbxSettings;
        private UltraComboEditor cbLinkedChannel;
        private UltraComboEditor cbChannel;
        private UltraComboEditor cbMode;
        private UltraLabel lblMode;
        private UltraLabel lblChannel;
        private UltraLabel lblLinkedChannel;
        /// <summary>
        /// InitializeComponent gives frequency a double range of 0 to 100, the current limit 0 to
        /// 15 and the time 0 to 20000; all three editors share one validation handler.
        /// </summary>
        private UltraNumericEditor nudFrequency;
        private UltraNumericEditor nudCurrentLimit_Value;
        private UltraNumericEditor nudCurrentLimit_Time;
        private UltraLabel lblFrequency;
        private UltraLabel lblCurrentLimitValue;
        private UltraLabel lblCurrentLimitTime;
        private UltraButton btnOk;
        private UltraButton btnCancel;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.panelMain = new System.Windows.Forms.Panel();
            this.btnCancel = new UltraButton();
            this.btnOk = new UltraButton();
            this.gbxSettings = new UltraGroupBox();
            this.lblMessage = new UltraLabel();
            this.cbMode = new UltraComboEditor();
            this.cbChannel = new UltraComboEditor();
            this.cbLinkedChannel = new UltraComboEditor();
            this.lblMode = new UltraLabel();
            this.lblChannel = new UltraLabel();
            this.lblLinkedChannel = new UltraLabel();
            this.nudFrequency = new UltraNumericEditor();
            this.nudCurrentLimit_Value = new UltraNumericEditor();
            this.nudCurrentLimit_Time = new UltraNumericEditor();
            this.lblFrequency = new UltraLabel();
            this.lblCurrentLimitValue = new UltraLabel();
            this.lblCurrentLimitTime = new UltraLabel();
            this.gbxFBCModule = new UltraGroupBox();
            this.lbFBComment = new UltraLabel();
            this.ultraFormManager = new UltraFormManager(this.components);
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left = new UltraFormDockArea();
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right = new UltraFormDockArea();
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top = new UltraFormDockArea();
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom = new UltraFormDockArea();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxSettings)).BeginInit();
            this.gbxSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLinkedChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCurrentLimit_Value)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCurrentLimit_Time)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxFBCModule)).BeginInit();
            this.gbxFBCModule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            resources.ApplyResources(this.panelMain, "panelMain");
            this.panelMain.Controls.Add(this.gbxSettings);
            this.panelMain.Controls.Add(this.gbxFBCModule);
            this.panelMain.Controls.Add(this.btnCancel);
            this.panelMain.Controls.Add(this.btnOk);
            this.panelMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelMain.Name = "panelMain";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gbxSettings
            // 
            this.gbxSettings.Controls.Add(this.lblMessage);
            this.gbxSettings.Controls.Add(this.cbMode);
            this.gbxSettings.Controls.Add(this.cbChannel);
            this.gbxSettings.Controls.Add(this.cbLinkedChannel);
            this.gbxSettings.Controls.Add(this.lblMode);
            this.gbxSettings.Controls.Add(this.lblChannel);
            this.gbxSettings.Controls.Add(this.lblLinkedChannel);
            this.gbxSettings.Controls.Add(this.nudFrequency);
            this.gbxSettings.Controls.Add(this.nudCurrentLimit_Value);
            this.gbxSettings.Controls.Add(this.nudCurrentLimit_Time);
            this.gbxSettings.Controls.Add(this.lblFrequency);
            this.gbxSettings.Controls.Add(this.lblCurrentLimitValue);
            this.gbxSettings.Controls.Add(this.lblCurrentLimitTime);
            resources.ApplyResources(this.gbxSettings, "gbxSettings");
            this.gbxSettings.Name = "gbxSettings";
            // 
            // lblMessage
            // 
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lblMessage.Appearance = appearance4;
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // cbMode
            // 
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbMode.Name = "cbMode";
            this.cbMode.ValueChanged += new System.EventHandler(this.cbMode_ValueChanged);
            // 
            // cbChannel
            // 
            resources.ApplyResources(this.cbChannel, "cbChannel");
            this.cbChannel.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbChannel.Name = "cbChannel";
            this.cbChannel.ValueChanged += new System.EventHandler(this.cbChannel_ValueChanged);
            // 
            // cbLinkedChannel
            // 
            resources.ApplyResources(this.cbLinkedChannel, "cbLinkedChannel");
            this.cbLinkedChannel.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cbLinkedChannel.Name = "cbLinkedChannel";
            this.cbLinkedChannel.ValueChanged += new System.EventHandler(this.cbLinkedChannel_ValueChanged);
            // 
            // lblMode
            // 
            resources.ApplyResources(this.lblMode, "lblMode");
            this.lblMode.Name = "lblMode";
            // 
            // lblChannel
            // 
            resources.ApplyResources(this.lblChannel, "lblChannel");
            this.lblChannel.Name = "lblChannel";
            // 
            // lblLinkedChannel
            // 
            resources.ApplyResources(this.lblLinkedChannel, "lblLinkedChannel");
            this.lblLinkedChannel.Name = "lblLinkedChannel";
            // 
            // nudFrequency
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.nudFrequency.Appearance = appearance1;
            this.nudFrequency.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.nudFrequency, "nudFrequency");
            this.nudFrequency.MaskInput = "nnn.nn";
            this.nudFrequency.MaxValue = 100D;
            this.nudFrequency.MinValue = 0D;
            this.nudFrequency.Name = "nudFrequency";
            this.nudFrequency.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.nudFrequency.PromptChar = ' ';
            this.nudFrequency.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.nudFrequency.SpinIncrement = 1D;
            this.nudFrequency.ValueChanged += new System.EventHandler(this.nudCurrentLimit_Value_ValueChanged);
            // 
            // nudCurrentLimit_Value
            // 
            appearance2.BackColor = System.Drawing.Color.White;
            this.nudCurrentLimit_Value.Appearance = appearance2;
            this.nudCurrentLimit_Value.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.nudCurrentLimit_Value, "nudCurrentLimit_Value");
            this.nudCurrentLimit_Value.MaskInput = "nn";
            this.nudCurrentLimit_Value.MaxValue = 15D;
            this.nudCurrentLimit_Value.MinValue = 0D;
            this.nudCurrentLimit_Value.Name = "nudCurrentLimit_Value";
            this.nudCurrentLimit_Value.PromptChar = ' ';
            this.nudCurrentLimit_Value.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.nudCurrentLimit_Value.SpinIncrement = 1D;
            this.nudCurrentLimit_Value.ValueChanged += new System.EventHandler(this.nudCurrentLimit_Value_ValueChanged);
            // 
            // nudCurrentLimit_Time
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.nudCurrentLimit_Time.Appearance = appearance3;
            this.nudCurrentLimit_Time.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.nudCurrentLimit_Time, "nudCurrentLimit_Time");
            this.nudCurrentLimit_Time.MaskInput = "nnnnn";
            this.nudCurrentLimit_Time.MaxValue = 20000D;
            this.nudCurrentLimit_Time.MinValue = 0D;
            this.nudCurrentLimit_Time.Name = "nudCurrentLimit_Time";
            this.nudCurrentLimit_Time.PromptChar = ' ';
            this.nudCurrentLimit_Time.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.nudCurrentLimit_Time.SpinIncrement = 1D;
            this.nudCurrentLimit_Time.ValueChanged += new System.EventHandler(this.nudCurrentLimit_Value_ValueChanged);
            // 
            // lblFrequency
            // 
            resources.ApplyResources(this.lblFrequency, "lblFrequency");
            this.lblFrequency.Name = "lblFrequency";
            // 
            // lblCurrentLimitValue
            // 
            resources.ApplyResources(this.lblCurrentLimitValue, "lblCurrentLimitValue");
            this.lblCurrentLimitValue.Name = "lblCurrentLimitValue";
            // 
            // lblCurrentLimitTime
            // 
            resources.ApplyResources(this.lblCurrentLimitTime, "lblCurrentLimitTime");
            this.lblCurrentLimitTime.Name = "lblCurrentLimitTime";
            // 
            // gbxFBCModule
            // 
            this.gbxFBCModule.Controls.Add(this.lbFBComment);
            resources.ApplyResources(this.gbxFBCModule, "gbxFBCModule");
            this.gbxFBCModule.Name = "gbxFBCModule";
            // 
            // lbFBComment
            // 
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lbFBComment.Appearance = appearance5;
            resources.ApplyResources(this.lbFBComment, "lbFBComment");
            this.lbFBComment.Name = "lbFBComment";
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left";
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right";
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top";
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxSettings)).EndInit();
            this.gbxSettings.ResumeLayout(false);
            this.gbxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLinkedChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCurrentLimit_Value)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCurrentLimit_Time)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxFBCModule)).EndInit();
            this.gbxFBCModule.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Levels for the status label. Unset only marks previousStatus as empty; showStatus treats
        /// it like Hidden.
        /// </summary>
        private enum StatusLevel
        {
            Hidden = 0,
            Information = 1,
            Warning = 2,
            Error = 3,
            Unset = 4
        }
    }
}
