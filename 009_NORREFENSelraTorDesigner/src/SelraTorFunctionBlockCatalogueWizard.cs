/*
 * Links one selected function block to one input signal from a DBC file on a CAN interface of the
 * client's device description. On load it prepares and consolidates the CAN configuration models,
 * fills the interface list from the device description, loads the DBC data and tries to restore
 * the signal already stored for the block. The CAN ID list holds the distinct IDs of the current
 * DBC file; choosing an ID refills the signal list, and each selection change rechecks duplicate
 * use and whether OK may be enabled. OK writes the signal into the client model, derives the
 * output connector format, renumbers channels and saves the model. ValidateConfig runs separately
 * on a whole element collection, checking and saving every client model.
 */
namespace NORREFEN.SelraTor.Designer
{
    using global::NORREFEN.Helper.GUI;
    using global::NORREFEN.SelraTor.Data;
    using global::NORREFEN.SelraTor.Data.Elements;
    using global::NORREFEN.SelraTor.Data.PBXCommon;
    using global::NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
    using global::NORREFEN.SelraTor.Data.PBXCommon.DBC;
    using global::NORREFEN.SelraTor.Data.PBXCommon.Helpers;
    using global::NORREFEN.SelraTor.Data.PBXCommon.PST;
    using global::Infragistics.Win.Misc;
    using global::Infragistics.Win.UltraWinEditors;
    using global::Infragistics.Win.UltraWinForm;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Drawing;
    using global::System.Globalization;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Windows.Forms;

    /// <summary>
    /// Summary description for SelraTorFunctionBlockCANInWizard.
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        /// <summary>
        /// Function block name for title
        /// </summary>
        private static string sFBName = LocalizedStrings.FBName;
        /// <summary>
        /// Channel parameter name
        /// </summary>
        private static string sChannelName = LocalizedStrings.ChannelName;
        /// <summary>
        /// Value parameter name
        /// </summary>
        private static string sValueName = LocalizedStrings.ValueName;

        /// <summary>
        /// Client property holding the device description
        /// </summary>
        private const string DeviceDescriptionProperty = SaveLoadHelper.DeviceDescription_Name;
        /// <summary>
        /// Function block property holding the DBC file name
        /// </summary>
        private const string DbcFileProperty = SaveLoadHelper.DBCFile_Name;
        /// <summary>
        /// Configuration property holding the DBC folder
        /// </summary>
        private const string DbcPathProperty = SaveLoadHelper.DBCFilePath_Name;
        /// <summary>
        /// Display format of the CAN IDs
        /// </summary>
        private const string HexFormat = "X";
        /// <summary>
        /// Decimal separator of invariant numbers
        /// </summary>
        private const string DecimalSeparator = ".";
        /// <summary>
        /// Name column of the function block settings
        /// </summary>
        private const string SettingNameColumn = "Name";
        /// <summary>
        /// Value column of the function block settings
        /// </summary>
        private const string SettingValueColumn = "Value";

        /// <summary>
        /// The selected signal function block
        /// </summary>
        private SelraTorFunctionBlock functionBlock;
        /// <summary>
        /// The client configuration model instance
        /// </summary>
        private CANConfigModel clientModel;
        /// <summary>
        /// List of all client configuration models
        /// </summary>
        private List<CANConfigModel> clientModels;
        /// <summary>
        /// The device description
        /// </summary>
        private DeviceDescription Device;
        /// <summary>
        /// The DBC file
        /// </summary>
        private string dbcFilename;
        /// <summary>
        /// The DBC folder
        /// </summary>
        private string dbcFolder;
        /// <summary>
        /// The read DBC files
        /// </summary>
        private Dictionary<string, DBCFile> AllDBCFiles;
        /// <summary>
        /// The signal index restored from the configuration
        /// </summary>
        private int SelectedSignalIndex;


        #region Docking
        private Panel contentPane;
        private global::Infragistics.Win.UltraWinForm.UltraFormManager formDockManager;
        private UltraFormDockArea formDockAreaLeft;
        private UltraFormDockArea formDockAreaRight;
        private UltraFormDockArea formDockAreaTop;
        private UltraFormDockArea formDockAreaBottom;
        /// <summary>
        /// The four ultraFormDockArea fields are added to contentPane, while the formDockArea
        /// fields are added to the form itself and tied to formDockManager.
        /// </summary>
        private UltraFormDockArea ultraFormDockArea1;
        private UltraFormDockArea ultraFormDockArea2;
        private UltraFormDockArea ultraFormDockArea3;
        private UltraFormDockArea ultraFormDockArea4;
        #endregion

        private Panel panel1;
        private UltraLabel ultraLabel1;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private UltraLabel ultraLabel4;
        /// <summary>
        /// Its text is set to the function block name in the constructor, and it holds the
        /// description label.
        /// </summary>
        private UltraGroupBox gbDBC;
        private UltraLabel ultraLabel11;
        private UltraButton btBrowse;
        private UltraLabel ld_DBC;
        /// <summary>
        /// Holds the browse button and the two DBC labels; it is enabled by LoadCANInterface.
        /// </summary>
        private UltraGroupBox gbSettings;
        private UltraLabel lbId;
        /// <summary>
        /// Bound to the device description's CAN interfaces with ValueMember "Num"; its DataValue
        /// is read back as a uint interface number.
        /// </summary>
        private UltraComboEditor cbInterface;
        /// <summary>
        /// Holds CAN IDs as uppercase hex strings without prefix, which are parsed back with
        /// NumberStyles.AllowHexSpecifier.
        /// </summary>
        private UltraComboEditor cbMB;
        /// <summary>
        /// Holds the DBCFile.DBCSignal objects of the selected CAN ID; it is enabled only while an
        /// ID is selected.
        /// </summary>
        private UltraComboEditor cbSignal;
        /// <summary>
        /// Holds interface, ID, signal and timeout selection; it is enabled at the end of a
        /// successful LoadDBCMessages.
        /// </summary>
        private UltraGroupBox ultraGroupBox1;
        private UltraButton btOk;
        private UltraButton btCancel;
        /// <summary>
        /// Opens the CAN configuration dialog; it is enabled by LoadCANInterface.
        /// </summary>
        private UltraButton button1;
        /// <summary>
        /// Range 0 to 65535 is set in InitializeComponent; SetSignalConfiguration stores its value
        /// as a uint timeout.
        /// </summary>
        private UltraNumericEditor numTimeout;
        private UltraLabel ultraLabel5;

        /// <summary>
        /// Gets the name of the configuration file to be used for the
        /// Function Block Catalogue instance created with this wizard.
        /// </summary>
        public string ConfigurationFileName { get; set; }

        /// <summary>
        /// Gets the description of this wizard which will be displayed in
        /// the New Function Block Catalogue Wizard.
        /// </summary>
        public string Description { get { return LocalizedStrings.WizardDescription; } }

        /// <summary>
        /// Gets/sets the Configuration Elements collection.
        /// </summary>
        public SelraTorElements Elements { get; set; }

        /// <summary>
        /// Gets current image for this FB Type
        /// (16x16 pixels). Return null to use VII default.
        /// </summary>
        public Image Image { get { return null; } }

        /// <summary>
        /// Gets the name of this wizard which will be displayed in
        /// the New Function Block Catalogue Wizard.
        /// </summary>
        public string Name { get { return LocalizedStrings.WizardName; } set { } }

        /// <summary>
        /// Gets the selected function blocks. Exactly one function block
        /// must be selected for the wizard to be used.
        /// </summary>
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Set to true only by SetSignalConfiguration, after the client model was saved.
        /// </summary>
        public bool DataChanged { get; set; }

        /// <summary>
        /// Gets whether or not this wizard can be copied to the VII tool bar.
        /// </summary>
        public bool VisibleInToolBar { get { return false; } }

        /// <summary>
        /// Set once the wizard has finished loading
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Container
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// Constructor. All key initialisation is performed in the OnLoad method.
        /// </summary>
        public SelraTorFunctionBlockCatalogueWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set window Title to FB name
            this.Text = sFBName + " Wizard";
            this.gbDBC.Text = sFBName;
            // lbId is the duplicate-use warning; UpdateCANInfo decides its visibility.
            this.lbId.Text = LocalizedStrings.SignalTwiceMsg;
            this.ultraLabel4.Text = LocalizedStrings.Description;

            //Initialize required structures including CAN interface definition
            DeviceDescription.Initialize();

            // Set focus to "Browse"
            this.btBrowse.Select();
        }

        /// <summary>
        /// Initialises the wizard from the selected function block and its configuration.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            // Filled by ConsolidateModels and passed on for display.
            List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>> canConflictedItems = null;

            // Check only one FB is selected
            if (this.SelectedFunctionBlocks.Count == 0)
            {
                // With no block selected the wizard closes without a message.
                this.Close();
                return;
            }
            if (this.SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(
                        WindowType.Message,
                        HeaderImage.Error,
                        "Please select exactly one function block.",
                        null,
                        false,
                        false);
                this.Close();
                return;
            }

            // Pin to FB selected for creation
            this.functionBlock = this.SelectedFunctionBlocks[0];

            // The same preparation steps run at the start of ValidateConfig, there on the
            // collection passed in.
            SaveLoadHelper.LoadLegacyData(this.Elements);
            CANConfigModel.CreateAllNotExistingModels(this.Elements, true);

            //Generate configuration list for consistency check with every other SelraTorCANModelConfiguration block
            this.clientModels = new List<CANConfigModel>();

            // Read the CAN configuration
            if (this.functionBlock.Client != null)
            {
                // With a client, only that client's model is edited and clientModels stays empty,
                // so UpdateCANInfo looks for duplicates in this model alone.
                this.clientModel = CANConfigModel.Load(this.functionBlock.Client);
            }
            else
            {
                // Without a client the Elements-level model is edited, and each client's model is
                // loaded into clientModels so UpdateCANInfo can also look for duplicates there.
                this.clientModel = CANConfigModel.Load(this.Elements);

                foreach (var client in this.Elements.ElementClients)
                {
                    this.clientModels.Add(CANConfigModel.Load(client));
                }
            }

            this.Device = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(DeviceDescriptionProperty, this.functionBlock.Client);
            // Only with a device description is the model initialised from it and the interface
            // list filled.
            if (this.Device != null)
            {
                this.clientModel.InitializeFromPST(this.Device);
                this.LoadCANInterface();
            }
            else if (this.functionBlock.Client == null)
            {
                // No device description and no client: the wizard cannot work, so it closes after
                // the message.
                CustomMessageBox.Show(
                        WindowType.Message,
                        HeaderImage.Exclamation,
                        "The function block is not connected to a CAN configuration client.",
                        null,
                        false,
                        false);
                this.Close();
                return;
            }
            else
            {
                // A client without a device description leaves the wizard open, but
                // LoadCANInterface is not called, so cbInterface stays empty and OnNumericUpdate
                // keeps OK disabled.
                CustomMessageBox.Show(
                        WindowType.Message,
                        HeaderImage.Exclamation,
                        "No device description was found for the CAN configuration client.",
                        null,
                        false,
                        false);
            }

            // Conflicts found while consolidating are shown but do not stop the wizard.
            CANConfigModel.ConsolidateModels(this.Elements, out canConflictedItems);
            GUIHelper.ShowConflictedMesssageBoxesMessages(canConflictedItems);

            // Unused signals are removed from the model where it was loaded from: the client's, or
            // else the Elements model.
            if (this.functionBlock.Client != null)
            {
                this.clientModel.RemoveUnusedSignals(this.functionBlock.Client);
            }
            else
            {
                this.clientModel.RemoveUnusedSignals(this.Elements);
            }
            // Renumbering writes any changed channel index into the Channel setting of the
            // affected blocks.
            RenumberSignals(this.clientModel, this.Elements);

            // Set FB properties
            this.dbcFilename = SaveLoadHelper.ReadPropertyFromFB<string>(DbcFileProperty, this.functionBlock);
            // The folder is only used as the starting folder of the browse dialog.
            this.dbcFolder = SaveLoadHelper.ReadPropertyFromConfig<string>(DbcPathProperty, this.Elements);

            // AllDBCFiles is keyed by file name; LoadDBCMessages and SignalListChanged look up
            // dbcFilename in it.
            this.AllDBCFiles = SaveLoadHelper.LoadDBCData(this.Elements, true);

            // Update the signal information
            this.LoadDBCMessages();

            // Set last, so the ValueChanged events raised while restoring the selection cannot
            // enable OK before loading has finished.
            this.initialized = true;
        }

        /// <summary>
        /// Handles DBC browse clicks
        /// </summary>
        private void OnBrowseClick(object sender, System.EventArgs e)
        {
            // Disposed in the finally block on every path, including the early return on cancel.
            OpenFileDialog OfdConfigFile = new OpenFileDialog();
            try
            {
                String file;
                string Folder;
                // Filled by LoadDBCFile and shown in ld_DBC by LoadDBCMessages.
                int IntegerPlaces = 0, DecimalPlaces = 0, logVal = 0;

                // Falls back to the Personal folder when no folder is stored or the stored one no
                // longer exists.
                if (this.dbcFolder != null && Directory.Exists(this.dbcFolder))
                {
                    OfdConfigFile.InitialDirectory = this.dbcFolder;
                }
                else
                {
                    OfdConfigFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                OfdConfigFile.Title = LocalizedStrings.DBCTitle;
                OfdConfigFile.Filter = LocalizedStrings.DBCFilter;
                OfdConfigFile.CheckFileExists = true;

                if (OfdConfigFile.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Get the selected file
                file = OfdConfigFile.SafeFileName;
                // The folder comes from the full path, while the name without path becomes the new
                // dbcFilename key.
                Folder = Path.GetDirectoryName(OfdConfigFile.FileName);

                // Parse DBC file does management of database configuration
                DBCFile dBCFile = SaveLoadHelper.LoadDBCFile(
                                OfdConfigFile.FileName,
                                file,
                                Folder,
                                this.functionBlock,
                                this.Elements,
                                out IntegerPlaces,
                                out DecimalPlaces,
                                out logVal);
                // Only on success are the file and folder fields replaced; on failure the previous
                // DBC selection stays.
                if (dBCFile != null)
                {
                    this.dbcFilename = file;
                    this.dbcFolder = Folder;

                    // LoadDBCMessages reads the signals from AllDBCFiles under the new dbcFilename
                    // and returns without changes when there is no entry with that key.
                    this.LoadDBCMessages(IntegerPlaces, DecimalPlaces, logVal);
                }
                else
                {
                    string message = "The selected DBC file could not be loaded.";
                    CustomMessageBox.Show(
                        WindowType.Warning,
                        HeaderImage.Exclamation,
                        message,
                        null,
                        false,
                        false);
                }
            }
            finally
            {
                // The variable is assigned before the try, so this check always passes.
                if (OfdConfigFile != null)
                {
                    ((IDisposable)OfdConfigFile).Dispose();
                }
            }
        }

        /// <summary>
        /// Opens the CAN configuration dialog for the client model.
        /// </summary>
        private void OnConfigurationClick(object sender, EventArgs e)
        {
            DialogResult result;
            bool unsavedChanges;

            // The using block disposes the dialog; its result and UnsavedChanges are read before
            // disposal.
            using (CANConfiguration configuration = new CANConfiguration(this.clientModel))
            {
                result = configuration.ShowDialog(this);
                unsavedChanges = configuration.UnsavedChanges;
            }

            // Changes taken over from the dialog can no longer be cancelled
            if (this.btCancel.Enabled)
            {
                // OK with unsaved changes gives false, any other combination gives true; because
                // of the outer check, once disabled Cancel stays disabled for the rest of the
                // wizard.
                this.btCancel.Enabled = result != DialogResult.OK || !unsavedChanges;
            }

            // Refreshes the OK button after the dialog may have changed the model.
            this.OnNumericUpdate(null, null);
        }

        /// <summary>
        /// Enables the controls according to the current selection.
        /// </summary>
        private void OnNumericUpdate(object sender, System.EventArgs e)
        {
            // OK needs finished loading and a selection in all three combos; the timeout value is
            // not checked.
            bool complete = this.initialized
                && this.cbInterface.SelectedIndex != -1
                && this.cbMB.SelectedIndex != -1
                && this.cbSignal.SelectedIndex != -1;

            this.btOk.Enabled = complete;
            // The signal combo is usable only while a CAN ID is selected.
            this.cbSignal.Enabled = this.cbMB.SelectedIndex != -1;
        }

        /// <summary>
        /// Applies the selected signal and closes the wizard.
        /// </summary>
        private void OnOk(object sender, EventArgs e)
        {
            bool applied = this.SetSignalConfiguration();
            if (applied)
            {
                // Setting DialogResult on a modal form closes it and returns OK to the caller.
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("The signal configuration could not be applied.");
            }
        }

        /// <summary>
        /// Handles changes of the CAN interface selection.
        /// </summary>
        private void OnInterfaceChanged(object sender, System.EventArgs e)
        {
            // Refreshes the duplicate warning and OK state for the new interface.
            this.UpdateCANInfo();
            this.OnNumericUpdate(null, null);
        }

        /// <summary>
        /// Updates the signal collection for the selected CAN ID from its DBC file.
        /// </summary>
        private void SignalListChanged(object sender, System.EventArgs e)
        {
            // With no ID selected the signal list is not rebuilt.
            if (this.cbMB.SelectedItem != null)
            {
                this.cbSignal.Enabled = true;

                // The hex text goes back to a number, for example "7FF" becomes 2047.
                uint canID = uint.Parse(this.cbMB.SelectedItem.ToString(), NumberStyles.AllowHexSpecifier);
                // Collects every signal of the current DBC file that carries this CAN ID.
                var test = this.AllDBCFiles[this.dbcFilename].Signals.FindAll(s => s.Id == canID);

                // Cleared before refilling so that signals of the previously selected ID do not
                // remain.
                this.cbSignal.Items.Clear();

                foreach (DBCFile.DBCSignal It_Signal in test.ToArray())
                {
                    this.cbSignal.Items.Add(It_Signal);
                }
            }

            // Runs after the list rebuild so the warning and OK state reflect the new signal list.
            this.UpdateCANInfo();
            this.OnNumericUpdate(null, null);
        }

        /// <summary>
        /// Handles changes of the signal selection.
        /// </summary>
        private void OnSignalTypeChanged(object sender, System.EventArgs e)
        {
            // Refreshes the duplicate warning and OK state for the new signal.
            this.UpdateCANInfo();
            this.OnNumericUpdate(null, null);
        }

        /// <summary>
        /// Shows whether the selected signal is already used by another function block.
        /// </summary>
        private void UpdateCANInfo()
        {
            // Any missing selection hides the warning, since there is nothing to compare.
            if (this.cbInterface.SelectedItem == null || this.cbMB.SelectedItem == null || this.cbSignal.SelectedItem == null)
            {
                this.lbId.Visible = false;
                return;
            }

            //Convert ID and Interface data to uints
            uint canintf = (uint)this.cbInterface.SelectedItem.DataValue;
            // Parsed from the hex text shown in cbMB, in the same way as in SignalListChanged.
            uint canID = uint.Parse(this.cbMB.SelectedItem.ToString(), NumberStyles.AllowHexSpecifier);
            // cbSignal items are DBCSignal objects, so the DataValue is cast straight back.
            DBCFile.DBCSignal SelectedDBCSignal = (DBCFile.DBCSignal)this.cbSignal.SelectedItem.DataValue;

            if (SelectedDBCSignal == null)
            {
                this.lbId.Visible = false;
                return;
            }

            // The edited model is checked first; the other clients' models are checked only when
            // it reports no duplicate.
            bool TwiceSignal = this.clientModel.CheckInSignalExisting(this.functionBlock.IDSimple, canintf, canID, SelectedDBCSignal);
            if (!TwiceSignal)
            {
                //Check the models of the other client configuration elements
                foreach (var client in this.clientModels)
                {
                    // The loop stops at the first model that reports the signal.
                    TwiceSignal = client.CheckInSignalExisting(this.functionBlock.IDSimple, canintf, canID, SelectedDBCSignal);
                    if (TwiceSignal)
                    {
                        break;
                    }
                }
            }

            // The warning shows only while a duplicate was found.
            this.lbId.Visible = TwiceSignal;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Validate CAN model content and returns if successfull.
        /// This is done on or "about" closing FB Wizard.
        /// Always checks Legacy LMU tool sources in parallel to PBX definitions.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input)
        {
            // Filled by ConsolidateModels for the collection passed in.
            List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>> canConflictedItems = null;

            // The same preparation as OnLoad, but on the collection passed in, so validation does
            // not depend on the form having been loaded.
            SaveLoadHelper.LoadLegacyData(input);
            CANConfigModel.CreateAllNotExistingModels(input, true);

            // Conflicts are shown but do not make validation fail.
            CANConfigModel.ConsolidateModels(input, out canConflictedItems);
            GUIHelper.ShowConflictedMesssageBoxesMessages(canConflictedItems);

            foreach (var client in input.ElementClients)
            {
                // Each client is checked and saved on its own; fbClients are the CAN-in blocks
                // attached to that client.
                var currentModel = CANConfigModel.Load(client);

                var fbClients = SaveLoadHelper.GetListOfCANInBlocks(client);
                // A missing model is an error only when the client has CAN-in blocks; otherwise
                // the client is skipped.
                if (currentModel == null)
                {
                    if (fbClients.Count > 0)
                    {
                        var text = "No CAN configuration was found for client " + client.Name + ".";
                        CustomMessageBox.Show(
                            WindowType.Message,
                            HeaderImage.Exclamation,
                            text,
                            null,
                            false,
                            false);
                        return false;
                    }
                    continue;
                }

                // Only a warning: validation continues for this client.
                if (fbClients.Count > 0 && currentModel.Can.Count == 0)
                {
                    var text = "CANin elements attached to client " + client.Name + ". However, no CANin blocks configuration was found.";
                    CustomMessageBox.Show(
                        WindowType.Message,
                        HeaderImage.Exclamation,
                        text,
                        null,
                        false,
                        false);
                }

                //Every CAN_In element must be linked to a signal of the client configuration
                var signalsInFb = currentModel.GetSignalsWithFbs().ToList();
                // Pairs each block with its signal; a null value means the block has no signal in
                // the client model, which fails validation at once.
                var signalsAndFbsInClient = SaveLoadHelper.GetSignalsForFunctionBlocks(signalsInFb, fbClients).ToList();
                foreach (var item in signalsAndFbsInClient)
                {
                    if (item.Value == null)
                    {
                        string message2 = "The client model " + client.Name + " includes no signal for the function block " + item.Key.Name;
                        CustomMessageBox.Show(
                            WindowType.Message,
                            HeaderImage.Exclamation,
                            message2,
                            null,
                            false,
                            false);
                        return false;
                    }
                }
                // Unused signals are removed only after every block was found to have a signal.
                currentModel.RemoveUnusedSignals(client);

                // found and CommonMessage collect duplicates over all CAN-in messages of this
                // client, so all of them are reported in one message.
                bool found = false;
                string CommonMessage = "";
                foreach (var CANin in currentModel.CanIn)
                {
                    // Grouping by name keeps the first signal of each name, so a name used twice
                    // in one message is checked once.
                    foreach (var frame in CANin.CanSignals.GroupBy(x => x.Name).Select(y => y.First()))
                    {
                        // An exact type comparison: only objects of exactly CANSignal_In_MUX take
                        // this branch, subclasses take the else branch.
                        if (frame.GetType() == typeof(CANSignal_In_MUX))
                        {
                            //Look for multiplexed signals...
                            foreach (var signal in ((CANSignal_In_MUX)frame).MultiplexedSignals.GroupBy(x => x.Name).Select(y => y.First()))
                            {
                                // Check SG CAN signal for existence
                                List<int> ListElements = new List<int>();

                                // ListElements receives the IDs of the blocks sharing the signal;
                                // they are matched against IDSimple of this client's blocks to
                                // list their names.
                                bool TwiceSignal2 = CANConfigModel.CheckSignalExisting(signal, ((CANSignal_In_MUX)frame).ChildSignals, out ListElements);

                                if (TwiceSignal2)
                                {
                                    // Each duplicate adds a header line followed by the sorted
                                    // names of the blocks sharing it.
                                    CommonMessage += "\nThe multiplexed signal " + signal.Name + " you selected at " + client.Name + " does belong to another configuration block too:";

                                    List<string> CommonElements = new List<string>();

                                    foreach (SelraTorFunctionBlock element in fbClients)
                                    {
                                        if (ListElements.Contains(element.IDSimple))
                                            CommonElements.Add("\n - " + element.Name);
                                    }
                                    // The block names are sorted and joined by the helper before
                                    // they are appended.
                                    CommonMessage += GUIHelper.SortAndJoinList(CommonElements);

                                    found = true;
                                }
                            }
                        }
                        else
                        {
                            // Check CAN In signal for existence
                            List<int> ListElements = new List<int>();

                            // Same check as for multiplexed signals, against the child signals of
                            // the CAN-in message.
                            bool TwiceSignal = CANConfigModel.CheckSignalExisting(frame, CANin.ChildSignals, out ListElements);

                            if (TwiceSignal)
                            {
                                // Each duplicate adds a header line followed by the sorted names
                                // of the blocks sharing it.
                                CommonMessage += "\nThe signal " + frame.Name + " you selected at " + client.Name + " does belong to another configuration block too:";

                                List<string> CommonElements = new List<string>();

                                foreach (SelraTorFunctionBlock element in fbClients)
                                {
                                    if (ListElements.Contains(element.IDSimple))
                                        CommonElements.Add("\n - " + element.Name);
                                }
                                // The block names are sorted and joined by the helper before they
                                // are appended.
                                CommonMessage += GUIHelper.SortAndJoinList(CommonElements);

                                found = true;
                            }
                        }
                    }
                }

                // A duplicate makes validation fail for this client; clients processed earlier
                // were already saved, later ones are not processed.
                if (found)
                {
                    CommonMessage += "Ignore this warning if mentioned smart blocks are widely used in your application.";

                    CustomMessageBox.Show(
                        WindowType.Message,
                        HeaderImage.Exclamation,
                        CommonMessage,
                        null,
                        false,
                        false);
                    return false;
                }

                //Update modified config for each element client found
                RenumberSignals(currentModel, input);
                // Saving is reached only when the client passed every check above.
                currentModel.Save(client);
            }

            // Load out model for final processeing
            var finalModel = CANConfigModel.Load(input);
            if (finalModel != null)
            {
                //again remove unused items which a user did not "Cleanup"
                finalModel.RemoveUnusedSignals(input);
            }
            // DBC data is cleaned up as the last step.
            SaveLoadHelper.CleanupDBCData(input);

            // True only when every client passed.
            return true;
        }

        /// <summary>
        /// Fills the cbInterface combobox with the CAN interfaces of the device description.
        ///
        /// This method will activate the settings panel.
        /// </summary>
        private void LoadCANInterface()
        {
            // No ECU leaves the interface list unchanged and the settings panel not enabled.
            if (this.Device.ECU.Length == 0) //no ecu was found
            {
                return;
            }

            // The current interface number is kept so it can be selected again after the list is
            // rebound; -1 means none.
            int selectedInterface = -1;
            if (this.cbInterface.SelectedItem != null)
            {
                // The DataValue holds a boxed uint, so it is unboxed as uint before conversion to
                // int.
                selectedInterface = (int)(uint)this.cbInterface.SelectedItem.DataValue;
            }

            //Display available CAN interfaces
            this.cbInterface.Items.Clear();

            // Only the name of the first interface of the first ECU and first CAN_IO decides
            // whether names or numbers are displayed; both branches bind the same list.
            if (!string.IsNullOrEmpty(this.Device.ECU[0].CAN_IO[0].CANInterface[0].Name))
            {
                this.cbInterface.DataSource = this.Device.ECU[0].CAN_IO[0].CANInterface;
                this.cbInterface.DisplayMember = "Name";
                this.cbInterface.ValueMember = "Num";
            }
            else
            {
                this.cbInterface.DataSource = this.Device.ECU[0].CAN_IO[0].CANInterface;
                this.cbInterface.DisplayMember = "Num";
                this.cbInterface.ValueMember = "Num";
            }

            // Activate configuration panel
            this.gbSettings.Enabled = true;
            // The configuration button becomes usable only once interfaces exist.
            this.button1.Enabled = true;
            // On the first call nothing was selected, so -1 matches no interface and nothing is
            // selected.
            this.CheckCANInterface(selectedInterface);
        }

        /// <summary>
        /// Selects the CAN interface with the given number.
        /// </summary>
        private void CheckCANInterface(int canInterface)
        {
            int index = -1;

            // Linear search for the interface whose Num equals the requested number.
            for (int i = 0; i < this.cbInterface.Items.Count; i++)
            {
                if (((DeviceDescriptionECUCAN_IOCANInterface)this.cbInterface.Items[i].ListObject).Num == canInterface)
                {
                    index = i;
                    break;
                }
            }

            // -1 clears the selection when no interface matches.
            this.cbInterface.SelectedIndex = index;
            if (index == -1)
            {
                // A miss refreshes the OK state here, so OK is disabled without a selected
                // interface.
                this.OnNumericUpdate(null, null);
            }
        }

        /// <summary>
        /// Fills the CAN IDs of the current DBC file.
        /// </summary>
        private void LoadDBCMessages()
        {
            // Zero integer places make LoadDBCMessages clear the ld_DBC text.
            this.LoadDBCMessages(0, 0, 0);
        }

        /// <summary>
        /// Fills the CAN IDs of the current DBC file and restores the configured signal.
        /// </summary>
        private void LoadDBCMessages(int IntegerPlaces, int DecimalPlaces, int logVal)
        {
            // Returns without touching the combos when there is no file name, the file is not in
            // AllDBCFiles or it has no signals; the previous items then remain.
            bool noSignals = this.dbcFilename == null
                || !this.AllDBCFiles.Keys.Contains(this.dbcFilename)
                || this.AllDBCFiles[this.dbcFilename].Signals.Count == 0;
            if (noSignals)
            {
                return;
            }

            // Both combos are emptied so that signals of another file do not remain.
            this.cbMB.Items.Clear();
            this.cbSignal.Items.Clear();

            // Distinct IDs are sorted as numbers before formatting, so 0x80, 0x100 and 0x7FF
            // appear as "80", "100", "7FF", not in text order.
            List<uint> ids = new List<uint>();
            foreach (DBCFile.DBCSignal signal in this.AllDBCFiles[this.dbcFilename].Signals)
            {
                if (!ids.Contains(signal.Id))
                {
                    ids.Add(signal.Id);
                }
            }
            ids.Sort();

            foreach (uint id in ids)
            {
                // "X" gives uppercase hex with no prefix, for example 2047 becomes "7FF";
                // RestoreSignalSelection looks IDs up in this format.
                this.cbMB.Items.Add(id.ToString(HexFormat));
            }

            // Zero integer places clear the label; otherwise for example 3, 2 and 1 show "3 / 2 /
            // 1".
            if (IntegerPlaces == 0)
            {
                this.ld_DBC.Text = string.Empty;
            }
            else
            {
                this.ld_DBC.Text = string.Format("{0} / {1} / {2}", IntegerPlaces, DecimalPlaces, logVal);
            }

            // The label shows the file name followed by " (DBC)".
            this.ultraLabel11.Text = this.dbcFilename + " (DBC)";

            // The message also appears for a block that has no signal configured yet.
            if (!this.RestoreSignalSelection())
            {
                CustomMessageBox.Show(
                    WindowType.Message,
                    HeaderImage.Exclamation,
                    "No configured signal could be selected." + Environment.NewLine + "Please select a CAN ID and a signal.",
                    null,
                    false,
                    false);
            }

            // The selection group is enabled even when restoring failed, so the user can pick by
            // hand.
            this.ultraGroupBox1.Enabled = true;
        }

        /// <summary>
        /// Selects the signal configured for the function block.
        /// </summary>
        /// <returns>True if the configured signal was selected.</returns>
        private bool RestoreSignalSelection()
        {
            // Searches the edited model for the first signal owned by this block.
            List<CANMb_In> canIn = this.clientModel.CanIn;
            CANSignal_In SelectedFbSignal = null;
            CANMb_In SelectedFbCanIn = null;
            bool restored = false;

            //Find if CAN signal already exists in this configuration
            foreach (CANMb_In cans in canIn)
            {
                foreach (CANSignal_In canSignal in cans.CanSignals)
                {
                    // For a multiplexor the owner is searched among its multiplexed signals; the
                    // multiplexor's own FBIDSimple is not compared.
                    if (canSignal.GetType() == typeof(CANSignal_In_MUX))
                    {
                        // SelectedFbSignal is reassigned for every signal, so a miss resets it to
                        // null before the check below.
                        SelectedFbSignal = ((CANSignal_In_MUX)canSignal).MultiplexedSignals.Where(this.IsOwnSignal).FirstOrDefault();
                    }
                    else if (canSignal.FBIDSimple == this.functionBlock.IDSimple)
                    {
                        SelectedFbSignal = canSignal;
                    }

                    if (SelectedFbSignal != null)
                    {
                        // The first match ends both loops.
                        SelectedFbCanIn = cans;
                        break;
                    }
                }

                if (SelectedFbCanIn != null)
                {
                    break;
                }
            }

            // Nothing is selected when no signal of this block exists in the model.
            if (SelectedFbSignal != null && SelectedFbCanIn != null)
            {
                //Display reading values to UI
                this.CheckCANInterface((int)SelectedFbCanIn.intf);

                //Access user control of CAN ID and refresh
                int index = this.cbMB.FindStringExact(SelectedFbCanIn.canId.ToString(HexFormat));
                // An ID not present in the current DBC file leaves cbMB unchanged.
                if (index >= 0)
                {
                    this.cbMB.SelectedIndex = index;
                }

                //Access user control of Signal and refresh
                index = this.cbSignal.FindStringExact(SelectedFbSignal.Name);
                // Only a found signal name counts as restored.
                if (index >= 0)
                {
                    this.cbSignal.SelectedIndex = index;
                    restored = true;
                }
                // Stored even as -1; SetSignalConfiguration compares it with the current index to
                // decide on renaming.
                this.SelectedSignalIndex = index;

                // Update the timeout
                this.numTimeout.Value = SelectedFbSignal.timeout;

                // Refreshes the OK state after the restored selection.
                this.OnNumericUpdate(null, null);
            }

            // Refreshes the duplicate warning on every path, including when nothing was found.
            this.UpdateCANInfo();

            return restored;
        }

        /// <summary>
        /// Sets the selected signal configuration to the Function Block.
        /// </summary>
        private bool SetSignalConfiguration()
        {
            // Locals used to derive the connector format and the model entry.
            int DecimalPlaces, IntegerPlaces;
            uint canInterface, timeout;
            string signalName;
            SelraTorConnector connector;

            // OK is enabled only with a selected signal, so SelectedItem is expected to be set
            // here.
            DBCFile.DBCSignal signal = (DBCFile.DBCSignal)this.cbSignal.SelectedItem.DataValue;

            IntegerPlaces = 0;
            DecimalPlaces = 0;

            // Save the signal name
            signalName = this.cbSignal.Text;

            // Rename the function block after the signal
            if (this.SelectedSignalIndex != this.cbSignal.SelectedIndex || !this.functionBlock.Name.StartsWith(signalName))
            {
                // The block is renamed when the signal index differs from the restored one or the
                // name does not start with the signal name; for example block "Speed_1" with the
                // same signal "Speed" keeps its name.
                string newName = signalName ?? "";
                if (!string.Equals(this.functionBlock.Name, newName))
                {
                    // The new name is built from the signal name by the element collection before
                    // renaming.
                    this.Elements.RenameDesignBlock(this.functionBlock, this.Elements.CreateDesignBlockName(newName));
                }
            }

            // Find the associated connector
            connector = this.functionBlock.GetConnectorOutputByName(sValueName);

            // Calculate the integer places and decimal places
            if (signal.Max > 0d)
            {
                // Integer places are the digits before the point: Max 250.5 gives "250.5" and 3;
                // Max 1000 has no point and gives its length, 4.
                int separator = signal.Max.ToString(CultureInfo.InvariantCulture).IndexOf(DecimalSeparator);
                if (separator != -1)
                {
                    IntegerPlaces = separator;
                }
                else
                {
                    IntegerPlaces = signal.Max.ToString(CultureInfo.InvariantCulture).Length;
                }
            }
            else
            {
                // A Max of zero or below uses the default from the localized strings.
                IntegerPlaces = Convert.ToInt16(LocalizedStrings.IntegerPlacesDefault);
            }

            // Decimal places are counted from the Factor text: 0.01 gives ".01", length 3 minus 1,
            // so 2.
            if (signal.Factor.ToString(CultureInfo.InvariantCulture).IndexOf(DecimalSeparator) != -1)
            {
                DecimalPlaces = signal.Factor.ToString().Substring(signal.Factor.ToString(CultureInfo.InvariantCulture).IndexOf(DecimalSeparator)).Length - 1;
            }
            else
            {
                // A Factor without a point uses the default from the localized strings.
                DecimalPlaces = Convert.ToInt16(LocalizedStrings.DecimalPlacesDefault);
            }

            // Set format by data type
            if (connector.Catalogue.DataType == SelraTorDataType.Enumeration)
            {
                // Enumerations get no decimals, for example "3.0".
                connector.Format = string.Format("{0}.0", IntegerPlaces);
            }
            else if (connector.Catalogue.DataType == SelraTorDataType.Real)
            {
                // Real values get total width and decimals, for example 3 integer and 2 decimal
                // places give "5.2"; other data types keep their format.
                connector.Format = string.Format("{0}.{1}", (IntegerPlaces + DecimalPlaces), DecimalPlaces);
            }

            // For example unit "km/h" and description "Vehicle speed" give "Unit: km/h - Vehicle
            // speed"; with no unit the text starts with " - ".
            connector.Description =
                (!string.IsNullOrEmpty(signal.Unit) ? "Unit: " + signal.Unit : "") +
                (!string.IsNullOrEmpty(signal.Description) ? " - " + signal.Description : "");

            // The interface number comes from the ValueMember "Num".
            canInterface = (uint)this.cbInterface.SelectedItem.DataValue;
            // The editor value is unboxed as int, then converted; the editor limits it to 0
            // through 65535.
            timeout = (uint)(int)this.numTimeout.Value;

            // Update the clientmodel
            this.clientModel.AddInSignal(signal, this.functionBlock, canInterface, timeout);

            // Renumbering after adding writes the new signal's channel index into the block
            // settings before the model is saved.
            RenumberSignals(this.clientModel, this.Elements);

            // Saved to the same place the model was loaded from in OnLoad.
            if (this.functionBlock.Client != null)
            {
                this.clientModel.Save(this.functionBlock.Client);
            }
            else
            {
                this.clientModel.Save(this.Elements);
            }

            // Tells the caller that the configuration was changed.
            this.DataChanged = true;

            // Every path that completes returns true.
            return true;
        }

        /// <summary>
        /// Renumbers the CAN input signals and updates the channel index of the affected function blocks.
        /// </summary>
        private static void RenumberSignals(CANConfigModel model, SelraTorElements elements)
        {
            // Overload for callers that do not need to know whether a setting changed.
            bool changed;
            RenumberSignals(model, elements, out changed);
        }

        /// <summary>
        /// Renumbers the CAN input signals and updates the channel index of the affected function blocks.
        /// </summary>
        private static void RenumberSignals(CANConfigModel model, SelraTorElements elements, out bool changed)
        {
            // Filled by RenumberCANInIndex with the signals whose index was changed.
            List<Tuple<CANSignal, uint, uint>> renumberedSignals = null;

            changed = false;

            // No renumbering means nothing to update, and changed stays false.
            if (!model.RenumberCANInIndex(out renumberedSignals))
            {
                return;
            }

            // pairs maps each renumbered signal to its CAN-in block, with a null value when no
            // block matches.
            List<SelraTorFunctionBlock> blocks = SaveLoadHelper.GetListOfCANInBlocks(elements);
            IEnumerable<KeyValuePair<CANSignal, SelraTorFunctionBlock>> pairs = SaveLoadHelper.GetFunctionBlocksForSignalsWithIntf(renumberedSignals, blocks);

            foreach (KeyValuePair<CANSignal, SelraTorFunctionBlock> pair in pairs)
            {
                // Signals without a block have no settings to update.
                if (pair.Value == null)
                {
                    continue;
                }

                // Only rows whose name equals the channel parameter name, ignoring case, are
                // considered.
                DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(pair.Value);
                foreach (DataRow row in settings.Rows)
                {
                    if (string.Compare((string)row[SettingNameColumn], sChannelName, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    // A row already holding the same index as a long is skipped; a value of any
                    // other type is always rewritten, for example 3L with chIdx 3 is skipped.
                    bool upToDate = row[SettingValueColumn] is long && (long)row[SettingValueColumn] == pair.Key.chIdx;
                    if (upToDate)
                    {
                        continue;
                    }

                    // Each changed row is written back at once and marks the block as changed.
                    row[SettingValueColumn] = pair.Key.chIdx;
                    SelraTorFunctionBlockConfiguration.SetSettingPipeString(pair.Value, settings);
                    changed = true;
                }
            }
        }

        /// <summary>
        /// Checks if a multiplexed signal belongs to the selected function block.
        /// </summary>
        private bool IsOwnSignal(CANSignal_In_MSIG signal)
        {
            // Used as the filter in RestoreSignalSelection for multiplexed signals.
            return signal.FBIDSimple == this.functionBlock.IDSimple;
        }

        /// <summary>
        /// Disposes the component container, which holds formDockManager, before the base form
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Original

        /// <summary>
        /// Creates the controls and wires the handlers: cbSignal to OnSignalTypeChanged,
        /// cbInterface to OnInterfaceChanged, cbMB to SignalListChanged, numTimeout to
        /// OnNumericUpdate, the buttons, and Load to OnLoad. Cancel carries DialogResult.Cancel and
        /// is the CancelButton, while OK is the AcceptButton and sets the result in OnOk; sizes and
        /// positions come from the resources.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            this.formDockManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.formDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.formDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.contentPane = new System.Windows.Forms.Panel();
            this.ultraFormDockArea1 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea2 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea3 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea4 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.lbId = new Infragistics.Win.Misc.UltraLabel();
            this.gbDBC = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.gbSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            this.btBrowse = new Infragistics.Win.Misc.UltraButton();
            this.ld_DBC = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbInterface = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cbMB = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cbSignal = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.numTimeout = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.btCancel = new Infragistics.Win.Misc.UltraButton();
            this.btOk = new Infragistics.Win.Misc.UltraButton();
            this.button1 = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.formDockManager)).BeginInit();
            this.contentPane.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbDBC)).BeginInit();
            this.gbDBC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbSettings)).BeginInit();
            this.gbSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbInterface)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSignal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // formDockManager
            // 
            this.formDockManager.Form = this;
            // 
            // formDockAreaLeft
            // 
            this.formDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.formDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaLeft.FormManager = this.formDockManager;
            this.formDockAreaLeft.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.formDockAreaLeft, "formDockAreaLeft");
            this.formDockAreaLeft.Name = "formDockAreaLeft";
            // 
            // formDockAreaRight
            // 
            this.formDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.formDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaRight.FormManager = this.formDockManager;
            this.formDockAreaRight.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.formDockAreaRight, "formDockAreaRight");
            this.formDockAreaRight.Name = "formDockAreaRight";
            // 
            // formDockAreaTop
            // 
            this.formDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.formDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaTop.FormManager = this.formDockManager;
            resources.ApplyResources(this.formDockAreaTop, "formDockAreaTop");
            this.formDockAreaTop.Name = "formDockAreaTop";
            // 
            // formDockAreaBottom
            // 
            this.formDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.formDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.formDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.formDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.formDockAreaBottom.FormManager = this.formDockManager;
            this.formDockAreaBottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.formDockAreaBottom, "formDockAreaBottom");
            this.formDockAreaBottom.Name = "formDockAreaBottom";
            // 
            // contentPane
            // 
            this.contentPane.Controls.Add(this.panel1);
            this.contentPane.Controls.Add(this.ultraFormDockArea2);
            this.contentPane.Controls.Add(this.ultraFormDockArea1);
            this.contentPane.Controls.Add(this.ultraFormDockArea3);
            this.contentPane.Controls.Add(this.ultraFormDockArea4);
            this.contentPane.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.contentPane, "contentPane");
            this.contentPane.Name = "contentPane";
            // 
            // ultraFormDockArea1
            // 
            this.ultraFormDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea1, "ultraFormDockArea1");
            this.ultraFormDockArea1.Name = "ultraFormDockArea1";
            // 
            // ultraFormDockArea2
            // 
            this.ultraFormDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea2.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea2, "ultraFormDockArea2");
            this.ultraFormDockArea2.Name = "ultraFormDockArea2";
            // 
            // ultraFormDockArea3
            // 
            this.ultraFormDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea3, "ultraFormDockArea3");
            this.ultraFormDockArea3.Name = "ultraFormDockArea3";
            // 
            // ultraFormDockArea4
            // 
            this.ultraFormDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea4, "ultraFormDockArea4");
            this.ultraFormDockArea4.Name = "ultraFormDockArea4";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btCancel);
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.gbDBC);
            this.panel1.Controls.Add(this.gbSettings);
            this.panel1.Controls.Add(this.btOk);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.cbSignal);
            this.ultraGroupBox1.Controls.Add(this.cbInterface);
            this.ultraGroupBox1.Controls.Add(this.numTimeout);
            this.ultraGroupBox1.Controls.Add(this.lbId);
            this.ultraGroupBox1.Controls.Add(this.cbMB);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // ultraLabel2
            // 
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";
            // 
            // ultraLabel3
            // 
            resources.ApplyResources(this.ultraLabel3, "ultraLabel3");
            this.ultraLabel3.Name = "ultraLabel3";
            // 
            // ultraLabel5
            // 
            resources.ApplyResources(this.ultraLabel5, "ultraLabel5");
            this.ultraLabel5.Name = "ultraLabel5";
            // 
            // cbSignal
            // 
            this.cbSignal.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.cbSignal, "cbSignal");
            this.cbSignal.Name = "cbSignal";
            this.cbSignal.ValueChanged += new System.EventHandler(this.OnSignalTypeChanged);
            // 
            // cbInterface
            // 
            this.cbInterface.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.cbInterface, "cbInterface");
            this.cbInterface.Name = "cbInterface";
            this.cbInterface.ValueChanged += new System.EventHandler(this.OnInterfaceChanged);
            // 
            // numTimeout
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.numTimeout.Appearance = appearance1;
            this.numTimeout.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.numTimeout, "numTimeout");
            this.numTimeout.MaskInput = LocalizedStrings.RegExpValidateAbsolute;
            this.numTimeout.MaxValue = 65535;
            this.numTimeout.MinValue = 0;
            this.numTimeout.Name = "numTimeout";
            this.numTimeout.PromptChar = ' ';
            this.numTimeout.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.numTimeout.SpinIncrement = 1;
            this.numTimeout.ValueChanged += new System.EventHandler(this.OnNumericUpdate);
            // 
            // lbId
            // 
            appearance2.Image = LocalizedStrings.img_sign_information_16x16;
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lbId.Appearance = appearance2;
            resources.ApplyResources(this.lbId, "lbId");
            this.lbId.Name = "lbId";
            // 
            // cbMB
            // 
            this.cbMB.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.cbMB, "cbMB");
            this.cbMB.Name = "cbMB";
            this.cbMB.ValueChanged += new System.EventHandler(this.SignalListChanged);
            // 
            // gbDBC
            // 
            resources.ApplyResources(this.gbDBC, "gbDBC");
            this.gbDBC.Controls.Add(this.ultraLabel4);
            this.gbDBC.Name = "gbDBC";
            // 
            // ultraLabel4
            // 
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabel4.Appearance = appearance4;
            resources.ApplyResources(this.ultraLabel4, "ultraLabel4");
            this.ultraLabel4.Name = "ultraLabel4";
            // 
            // gbSettings
            // 
            this.gbSettings.Controls.Add(this.ultraLabel11);
            this.gbSettings.Controls.Add(this.ld_DBC);
            this.gbSettings.Controls.Add(this.btBrowse);
            resources.ApplyResources(this.gbSettings, "gbSettings");
            this.gbSettings.Name = "gbSettings";
            // 
            // ultraLabel11
            // 
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabel11.Appearance = appearance3;
            resources.ApplyResources(this.ultraLabel11, "ultraLabel11");
            this.ultraLabel11.Name = "ultraLabel11";
            // 
            // ld_DBC
            // 
            resources.ApplyResources(this.ld_DBC, "ld_DBC");
            this.ld_DBC.Name = "ld_DBC";
            // 
            // btBrowse
            // 
            resources.ApplyResources(this.btBrowse, "btBrowse");
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Click += new System.EventHandler(this.OnBrowseClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btCancel, "btCancel");
            this.btCancel.Name = "btCancel";
            // 
            // btOk
            // 
            resources.ApplyResources(this.btOk, "btOk");
            this.btOk.Name = "btOk";
            this.btOk.Click += new System.EventHandler(this.OnOk);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.OnConfigurationClick);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.btOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.Controls.Add(this.contentPane);
            this.Controls.Add(this.formDockAreaLeft);
            this.Controls.Add(this.formDockAreaBottom);
            this.Controls.Add(this.formDockAreaRight);
            this.Controls.Add(this.formDockAreaTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.formDockManager)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.gbDBC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbDBC)).EndInit();
            this.gbSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInterface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSignal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeout)).EndInit();
            this.panel1.ResumeLayout(false);
            this.contentPane.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
