/*
 * Shows a modal dialog in which the user picks one or two target devices and a PST file for each.
 * On OK it renames or creates the matching clients in the shared SelraTorElements, loads each
 * changed PST file into its client and swaps in the function block catalogues taken from that
 * file. New stores the elements and shows the form. The Load handler then tidies client names and
 * properties and fills the controls from client 1 (pool) and client 2 (statistics). The browse
 * handlers keep the chosen paths in fields, SetComponentStates gates the OK button on those paths,
 * and btnOk runs CheckPreconditions, which writes every change into Elements; ValidateConfig
 * separately checks per-client counts against each device's table limits and catalogue lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;

namespace NORREFEN.SelraTor.Designer {


    /// <summary>
    /// Changes the Elements instance handed to New in place. DataChanged is raised by each step
    /// that alters clients, the communication group or a chosen file.
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : Form, IElementWizard, IFunctionBlockCatalogueWizard, IStructureEditorWizard, IElementHooks {


        /// <summary>
        /// Appended to the selected pool device's display text to form the name of client 1.
        /// RemoveDuplicateClients uses this suffix to recognise a client already named by this
        /// dialog.
        /// </summary>
        private const string ADDITIONAL_SUFFIX_POOL_DEVICE = "_A";

        /// <summary>
        /// Appended to the selected statistics device's display text to form the name of client 2.
        /// RemoveDuplicateClients checks for it in the same way as the pool suffix.
        /// </summary>
        private const string ADDITIONAL_SUFFIX_STATISTICS_DEVICE = "_B";


        /// <summary>
        /// Becomes true once the user picks a pool PST file in this dialog. Until then the path is
        /// re-read from client 1, and CheckPreconditions keeps client 1's stored catalogues instead
        /// of reloading its PST file.
        /// </summary>
        private bool isPoolDeviceFileSelected;

        /// <summary>
        /// Full path of the pool PST file, read from client 1's FIRMWARE_VERSION property or picked
        /// in the file dialog. Null means no file is known, which keeps OK disabled.
        /// </summary>
        private string target_pool_device;

        /// <summary>
        /// Statistics counterpart of isPoolDeviceFileSelected; it decides whether client 2 is
        /// reloaded from a file on OK.
        /// </summary>
        private bool isStatisticsDeviceFileSelected;

        /// <summary>
        /// Full path of the statistics PST file. It is only needed for OK when the statistics combo
        /// is not on index 0.
        /// </summary>
        private string target_statistics_device;


        private IContainer components = null;

        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left;
        private UltraFormManager ultraFormManager;
        private UltraButton btnOk;
        private UltraButton btnCancel;
        private UltraLabel lblDescription;
        private UltraGroupBox gbDescription;
        private UltraGroupBox gbPoolDevice;
        private Panel pnlMain;
        private UltraButton btnTargetDevicePoolDevice;
        private UltraLabel tbTargetDevicePoolDevice;
        private UltraLabel lblTargetDevicePoolDevice;
        private UltraComboEditor cbeTargetDevicePoolDevice;
        private UltraLabel lblPstFilePoolDevice;
        private UltraGroupBox gbStatisticsDevice;
        private UltraLabel lblPstFileStatisticsDevice;
        private UltraLabel lblTargetDeviceStatisticsDevice;
        private UltraComboEditor cbeTargetDeviceStatisticsDevice;
        private UltraButton btnTargetDeviceStatisticsDevice;
        private UltraLabel tbTargetDeviceStatisticsDevice;


        public string ConfigurationFileName { get; set; }


        public string Description {
            get {
                return ResourceStrings.WizardDescription;
            }
        }


        public SelraTorElements Elements { get; set; }


        public Image Image {
            get {
                return ResourceStrings.img_sign_document_16x16;
            }
        }


        /// <summary>
        /// The setter discards the value, so the name always comes from the resources.
        /// </summary>
        public string Name {
            get {
                return ResourceStrings.WizardName;
            }
            set {
            }
        }


        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }


        /// <summary>
        /// Several steps set this to true. RemoveDuplicateClients assigns it outright during Load,
        /// so it starts from that method's result.
        /// </summary>
        public bool DataChanged { get; set; }


        public bool VisibleInToolBar {
            get {
                return true;
            }
        }


        public SelraTorFunctionBlockCatalogueWizard() {
            InitializeComponent();
        }


        /// <summary>
        /// Needs Elements to be set before the form is shown, which New does. The handler deletes
        /// the obsolete common client, normalises names and properties, sets both combos to their
        /// first item, and then fills each device group from client 1 and client 2 if they exist.
        /// </summary>
        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e) {

            IEnumerable<SelraTorClient> clients;

            SelraTorClient client;

            object[] items;

            int index;

            ValueListItem vli;


            clients = Elements.ElementClients;

            // Remove the obsolete common client.

            client = clients.FirstOrDefault(x => x.Name == CClients.COMMON && x.ClientType == ClientTypes.ePXCommon);

            if (client != null) {

                Elements.DeleteClient(client);

            }

            RemoveDuplicateClients();

            // For the statistics combo, index 0 means no second device. CheckPreconditions treats
            // it as single-device mode, and SetComponentStates disables the statistics controls
            // for it.
            cbeTargetDevicePoolDevice.SelectedIndex = 0;

            cbeTargetDeviceStatisticsDevice.SelectedIndex = 0;


            // Pool device.

            client = clients.FirstOrDefault(x => x.Id == 1);

            if (client != null) {

                items = cbeTargetDevicePoolDevice.Items.All;

                for (index = 0; index < items.Length; index++) {

                    vli = (ValueListItem)items[index];

                    // Matched by prefix because client names carry a suffix. For example, display
                    // text "X" matches client "X_A". The combo is then disabled, so an existing
                    // client's device type cannot be switched here.
                    if (client.Name.StartsWith(vli.DisplayText)) {

                        cbeTargetDevicePoolDevice.SelectedItem = vli;

                        cbeTargetDevicePoolDevice.Enabled = false;

                        break;

                    }

                }

                // The PST path is stored in the client's FIRMWARE_VERSION property. Only the file
                // name is shown, while the full path stays in the field for the browse dialog and
                // CheckPreconditions.
                target_pool_device = SaveLoadHelper.ReadPropertyFromClient<string>(CProperties.FIRMWARE_VERSION, client);

                if (target_pool_device != null) {

                    tbTargetDevicePoolDevice.Text = Path.GetFileName(target_pool_device);

                }

            }


            // Called here as well because the early return for a missing client 2 would skip the
            // final call.
            SetComponentStates();

            // Statistics device.

            client = clients.FirstOrDefault(x => x.Id == 2);

            // Without client 2 the statistics combo stays on index 0, which keeps its browse
            // controls disabled.
            if (client == null) {
                return;
            }

            items = cbeTargetDeviceStatisticsDevice.Items.All;

            for (index = 0; index < items.Length; index++) {

                vli = (ValueListItem)items[index];

                if (client.Name.StartsWith(vli.DisplayText)) {

                    cbeTargetDeviceStatisticsDevice.SelectedItem = vli;

                    cbeTargetDeviceStatisticsDevice.Enabled = false;

                    break;

                }

            }

            target_statistics_device = SaveLoadHelper.ReadPropertyFromClient<string>(CProperties.FIRMWARE_VERSION, client);

            if (target_statistics_device != null) {

                tbTargetDeviceStatisticsDevice.Text = Path.GetFileName(target_statistics_device);

            }

            SetComponentStates();

        }


        /// <summary>
        /// Switching either combo can change whether OK and the statistics controls are enabled, so
        /// states are recomputed on each change.
        /// </summary>
        private void cbeTargetDevicePoolDevice_ValueChanged(object sender, EventArgs e) {

            SetComponentStates();

        }


        private void cbeTargetDeviceStatisticsDevice_ValueChanged(object sender, EventArgs e) {

            SetComponentStates();

        }


        /// <summary>
        /// Opens a PST file picker for the pool device. It starts in the folder of the last known
        /// pool file when that folder still exists.
        /// </summary>
        private void btnTargetDevicePoolDevice_Click(object sender, EventArgs e) {

            string path;

            bool isDirectoryFound;

            SelraTorClient client;


            using (OpenFileDialog ofd = new OpenFileDialog()) {

                // Get PST file client.

                client = Elements.ElementClients.FirstOrDefault(x => x.Id == 1);

                // Until the user has picked a file, the start folder comes from the path stored in
                // client 1 rather than from a stale field value.
                if (isPoolDeviceFileSelected == false) {

                    target_pool_device = SaveLoadHelper.ReadPropertyFromClient<string>(CProperties.FIRMWARE_VERSION, client);

                }

                if (target_pool_device != null) {

                    path = Path.GetDirectoryName(target_pool_device);
                    isDirectoryFound = Directory.Exists(path);

                }
                else {

                    path = null;
                    isDirectoryFound = false;

                }

                if (isDirectoryFound) {
                    ofd.InitialDirectory = path;
                }
                else {
                    // Falls back to the user's personal documents folder when no path is known or
                    // its directory no longer exists.
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                ofd.Title = ResourceStrings.PSTTitle;
                ofd.Filter = ResourceStrings.PSTFilter;
                ofd.CheckFileExists = true;

                // A cancelled dialog leaves the path, the selection flag and DataChanged
                // unchanged.
                if (ofd.ShowDialog(this) != DialogResult.OK) {

                    return;

                }

                target_pool_device = ofd.FileName;

                // Marks the pool client for reloading from this file when OK is pressed.
                isPoolDeviceFileSelected = true;

                tbTargetDevicePoolDevice.Text = Path.GetFileName(ofd.FileName);

                DataChanged = true;

            }

            SetComponentStates();

        }


        /// <summary>
        /// Mirrors the pool handler for client 2, using the statistics path field and flag.
        /// </summary>
        private void btnTargetDeviceStatisticsDevice_Click(object sender, EventArgs e) {

            string path;

            bool isDirectoryFound;

            SelraTorClient client;


            using (OpenFileDialog ofd = new OpenFileDialog()) {

                // Get PST file client.

                client = Elements.ElementClients.FirstOrDefault(x => x.Id == 2);

                if (isStatisticsDeviceFileSelected == false) {

                    target_statistics_device = SaveLoadHelper.ReadPropertyFromClient<string>(CProperties.FIRMWARE_VERSION, client);

                }

                if (target_statistics_device != null) {

                    path = Path.GetDirectoryName(target_statistics_device);
                    isDirectoryFound = Directory.Exists(path);

                }
                else {

                    path = null;
                    isDirectoryFound = false;

                }

                if (isDirectoryFound) {
                    ofd.InitialDirectory = path;
                }
                else {
                    ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                ofd.Title = ResourceStrings.PSTTitle;
                ofd.Filter = ResourceStrings.PSTFilter;
                ofd.CheckFileExists = true;


                if (ofd.ShowDialog(this) != DialogResult.OK) {

                    return;

                }

                target_statistics_device = ofd.FileName;

                isStatisticsDeviceFileSelected = true;

                tbTargetDeviceStatisticsDevice.Text = Path.GetFileName(ofd.FileName);

                DataChanged = true;

            }

            SetComponentStates();

        }


        /// <summary>
        /// Setting DialogResult to None keeps the modal form open, so the user can read the message
        /// and try again. Changes that CheckPreconditions made before it hit the error stay in
        /// Elements.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e) {

            ErrorInfo pei = CheckPreconditions();


            if (pei.isError) {

                CustomMessageBox.Show(WindowType.Error, HeaderImage.NoImage, pei.errorMessage, null, false, false);

                DialogResult = DialogResult.None;

            }
            else {

                DialogResult = DialogResult.OK;
                
            }

        }


        #region IElementWizard Members


        /// <summary>
        /// To validate the configuration.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool ValidateConfig(SelraTorElements input) {

            // Runs three checks in order and returns false at the first failure, after showing a
            // message box. It checks table limits per client, then input connector overflow, then
            // whether each function block's catalogue is listed for its client. It returns true
            // only when all three pass.
            IEnumerable<SelraTorFunctionBlock> function_blocks;

            List<string> ldStatements;

            List<string> ldCatalogues;

            List<string> catalogList;

            DeviceDescription pstFile;

            DeviceDescriptionECUSysconfig sysConfig;

            bool isError;

            bool isSysConfigListError;

            bool isVisInServiceOverflowing;

            StringBuilder result;

            SelraTorFunctionBlockCatalogue[] openCatalogues;


            // Check the table limits of every client.

            foreach (SelraTorClient client in input.ElementClients) {

                // Uses the device description stored on the client by LoadPSTData.
                pstFile = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(CProperties.PST_INFO, client);
                // A device without a loaded description has no table limits to check.
                if (pstFile == null) {

                    continue;

                }

                // Only the first ECU entry is read. A missing or empty Sysconfig list falls back
                // to GetDefaultSysConfig.
                if (pstFile.ECU[0].Sysconfig == null) {

                    isSysConfigListError = true;

                }
                else {

                    isSysConfigListError = pstFile.ECU[0].Sysconfig.Count() == 0;

                }

                if (isSysConfigListError) {

                    sysConfig = DeviceDescription.GetDefaultSysConfig();

                }
                else {

                    sysConfig = pstFile.ECU[0].Sysconfig[0];

                }

                // The || chain stops at the first exceeded table, so only one overflow message per
                // client is shown. For example, with MAX_CALLTAB_ENTRIES 10 and 11 blocks on the
                // client, CheckCallTable reports and the link tables are not checked.
                isError = !CheckCallTable(input, client, sysConfig)
                    || !CheckIntInLinkTable(input, client, sysConfig)
                    || !CheckExtInLinkTable(input, client, sysConfig)
                    || !CheckExtOutLinkTable(input, client, sysConfig)
                    || !CheckExtInServiceLinkTable(input, client, sysConfig)
                    || !CheckExtOutServiceLinkTable(input, client, sysConfig)
                    || !CheckLogTable(input, client, sysConfig);

                if (isError) {

                    return false;

                }

            }

            ldStatements = new List<string>();

            foreach (var fb in input.ElementFunctionBlocks) {

                // An input connector is flagged in two cases: it is in Patch mode with more than
                // one variable, or it has exactly one variable and events enabled. For example, a
                // Patch connector with 2 variables is listed.
                foreach (SelraTorConnector visible_in_service in fb.ConnectorInputs) {

                    // Check for internal connector overflowing.

                    isVisInServiceOverflowing = (visible_in_service.PoolingMode == SelraTorPoolingMode.Patch && visible_in_service.Variables.Count() > 1)
                        || (visible_in_service.Variables.Count() == 1 && visible_in_service.EventEnabled);

                    if (isVisInServiceOverflowing) {

                        // All flagged connectors are collected first so they appear together in a
                        // single warning.
                        ldStatements.Add(" (Internal Connectors)" + " Block: " + fb.Name + " (" + visible_in_service.Catalogue.Name);

                    }

                }

            }


            // Build result message.

            if (ldStatements.Count > 0) {

                result = new StringBuilder();

                result.AppendLine(string.Empty);

                result.AppendLine(ResourceStrings.CaptionWarning);

                result.AppendLine(ResourceStrings.doubleLine);

                foreach (String s in ldStatements) {

                    result.AppendLine(s);

                }

                // The warning is shown with an OK-only box, but it still makes validation fail.
                CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.NoImage, result.ToString(), null, false, false);

                return false;
            }


            openCatalogues = input.ElementFunctionBlockCatalogues.ToArray();

            if (openCatalogues == null) {

                return true;

            }

            // The membership check below covers only function blocks that belong to the currently
            // loaded catalogues.
            function_blocks = input.GetFunctionBlocksByCatalogues(openCatalogues);

            if (function_blocks == null) {

                return true;

            }


            // Check that every function block belongs to a catalogue of its client.

            ldCatalogues = new List<string>();

            foreach (SelraTorClient client in input.ElementClients) {

                // Clients with no stored catalogue list are skipped, so their function blocks are
                // never reported.
                catalogList = SaveLoadHelper.ReadPropertyFromClient<List<string>>(CProperties.FUNCTION_BLOCK_CATALOGUES, client);

                if ((catalogList == null) || (catalogList.Count == 0)) {

                    continue;

                }

                IEnumerable<SelraTorFunctionBlock> fb = function_blocks.Where(x => x.Client == client);

                foreach (SelraTorFunctionBlock fbMember in fb) {

                    // Compared by the catalogue's namespace-qualified string. Blocks whose
                    // catalogue is missing from their client's list are collected by name.
                    if (catalogList.Contains(fbMember.Catalogue.ToStringWithNamespace())) {

                        continue;

                    }

                    ldCatalogues.Add(fbMember.Name);

                }

            }

            if (ldCatalogues.Count == 0) {

                return true;

            }

            // The names are joined with ':', and any COMMA resource text inside the joined part is
            // replaced with the COLON resource text.
            CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.NoImage, ResourceStrings.ErrMsgWrongClient + ResourceStrings.COMMA + string.Join(":", ldCatalogues.ToArray()).Replace(ResourceStrings.COMMA, ResourceStrings.COLON), null, false, false);

            return false;

        }


        /// <summary>
        /// Each Check method counts one kind of entry for one client and compares the count with a
        /// limit from sysConfig. A count equal to the limit passes; above it, ShowError reports the
        /// table and false is returned. Here one call table entry is needed per function block of
        /// the client.
        /// </summary>
        private bool CheckCallTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {

            int byteCount;

            uint overflow;

            bool isValid;


            var functionBlocks = elements.ElementFunctionBlocks.Where(x => x.Client == client);

            byteCount = functionBlocks.Count();

            overflow = sysConfig.MAX_CALLTAB_ENTRIES;

            if (byteCount > overflow) { 

                ShowError(ResourceStrings.ErrMsgClientFunctionBlocks, client.Name, overflow);

                isValid = false;

            }
            else {

                isValid = true;

            }

            return isValid;
        
        }


        private bool CheckIntInLinkTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {

            int byteCount;

            uint overflow;

            bool isValid;


            // Internal input links are variables whose source and destination blocks both belong
            // to this client.
            var variables = elements.ElementVariables.Where(x => x.Source.FunctionBlock.Client == client && x.Destination.FunctionBlock.Client == client);

            byteCount = variables.Count();

            overflow = sysConfig.MAX_INT_IN_LINKTAB_ENTRIES;

            if (byteCount > overflow) { 

                ShowError(ResourceStrings.ErrMsgClientVariablesIntIn, client.Name, overflow);

                isValid = false;

            }
            else {

                isValid = true;

            }

            return isValid;
        
        }


        private bool CheckExtInLinkTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {

            int byteCount;

            uint overflow;

            bool isValid;

            // External input links are variables that come from another client's block into this
            // client's block.
            var variables = elements.ElementVariables.Where(x => x.Source.FunctionBlock.Client != client && x.Destination.FunctionBlock.Client == client);

            byteCount = variables.Count();

            overflow = sysConfig.MAX_EXT_IN_LINKTAB_ENTRIES;

            if (byteCount > overflow) {

                ShowError(ResourceStrings.ErrMsgClientVariablesExtIn, client.Name, overflow);

                isValid = false;

            }
            else {

                isValid = true;

            }

            return isValid;
        
        }


        private bool CheckExtOutLinkTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {

            int byteCount;

            uint overflow;

            bool isValid;


            // External output links are variables that leave this client's block for another
            // client's block.
            var variables = elements.ElementVariables.Where(x => x.Source.FunctionBlock.Client == client && x.Destination.FunctionBlock.Client != client);

            byteCount = variables.Count();

            overflow = sysConfig.MAX_EXT_OUT_LINKTAB_ENTRIES;

            if (byteCount > overflow) {

                ShowError(ResourceStrings.ErrMsgClientVariablesExtOut, client.Name, overflow);

                isValid = false;
            
            }
            else {

                isValid = true;

            }

            return isValid;
        
        }


        private bool CheckExtInServiceLinkTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {
            
            int byteCount;

            uint overflow;

            bool isValid;


            // Counts this client's event-enabled input connectors.
            var connectors = elements.ElementConnectors.Where(x => x.FunctionBlock.Client == client && x.IsInput && x.EventEnabled);
            byteCount = connectors.Count();

            overflow = sysConfig.MAX_EXT_IN_VIS_LINKTAB_ENTRIES;

            if (byteCount > overflow) {
                
                ShowError(ResourceStrings.ErrMsgClientArraySubUnitsExtIn, client.Name, overflow);

                isValid = false;
            
            }
            else {

                isValid = true;

            }


            return isValid;
        
        }


        private bool CheckExtOutServiceLinkTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {

            int byteCount;

            uint overflow;

            bool isValid;


            // Counts this client's event-enabled output connectors.
            var connectors = elements.ElementConnectors.Where(x => x.FunctionBlock.Client == client && !x.IsInput && x.EventEnabled);
            byteCount = connectors.Count();

            overflow = sysConfig.MAX_EXT_OUT_VIS_LINKTAB_ENTRIES;

            if (byteCount > overflow) {

                ShowError(ResourceStrings.ErrMsgClientArraySubUnitsExtOut, client.Name, overflow);

                isValid = false;
            
            }
            else {

                isValid = true;

            }


            return isValid;

        }


        private bool CheckLogTable(SelraTorElements elements, SelraTorClient client, DeviceDescriptionECUSysconfig sysConfig) {

            int byteCount;

            uint overflow;

            bool isValid;


            // A connector counts once if either its change or its cycle logging setting is
            // nonzero, even when both are set.
            var connectors = elements.ElementConnectors.Where(x => x.FunctionBlock.Client == client && (x.DataLogChange != 0 || x.DataLogCycle != 0));

            byteCount = connectors.Count();

            overflow = sysConfig.MAX_LOGTAB_ENTRIES;

            if (byteCount > overflow) {

                ShowError(ResourceStrings.ErrMsgClientProvidedLog, client.Name, overflow);

                isValid = false;

            }
            else {

                isValid = true;

            }

            return isValid;
        
        }


        /// <summary>
        /// Builds the message from four resource fragments, placing the table text and client name
        /// between them and formatting the limit into the last fragment.
        /// </summary>
        private void ShowError(string tableName, string client, uint overflow) {

            CustomMessageBox.Show(WindowType.OkOnly, HeaderImage.NoImage,
                ResourceStrings.ErrMsgTableOverflow +
                tableName +
                ResourceStrings.ErrMsgTableOverflow1 +
                client +
                ResourceStrings.ErrMsgTableOverflow2 +
                string.Format(ResourceStrings.ErrMsgTableOverflow3, overflow), null, false, false);

        }


        /// <summary>
        /// Elements is assigned before ShowDialog so the Load handler can read it. Returns true
        /// only for an OK result, which btnOk_Click sets only after CheckPreconditions succeeds.
        /// The Cancel button's fixed Cancel result makes it return false.
        /// </summary>
        public bool New(SelraTorElements orginal) {

            DialogResult result;


            Elements = orginal;

            result = ShowDialog();

            if (result == DialogResult.OK) {
                
                return true;
            
            }

            return false;

        }


        public void Saved(SelraTorElements clone, string fileName) {
        }


        #endregion


        #region Internal Functions

        /// <summary>
        /// Applies the dialog's choices to Elements and returns the first error. The order is: set
        /// the communication group, then rename or add the clients (removing client 2 in
        /// single-device mode), then reload each changed client from its PST file and update the
        /// catalogues, and finally remove catalogues that no client delivers.
        /// </summary>
        private ErrorInfo CheckPreconditions() {

            ErrorInfo pei;

            List<string> clientNames;

            bool isSingleDevice;

            string tempPath;

            string pstFileName;

            List<string> catalogues;

            DeviceDescription pstInfo;

            int index;

            List<string> allCatalogues = new List<string>();


            SetCommunicationGroup(ResourceStrings.DefaultCommunicationGroup);

            clientNames = new List<string>();

            // Statistics index 0 means only the pool device is configured.
            isSingleDevice = cbeTargetDeviceStatisticsDevice.SelectedIndex == 0;

            if (isSingleDevice) {

                clientNames.Add(cbeTargetDevicePoolDevice.SelectedItem.DisplayText + ADDITIONAL_SUFFIX_POOL_DEVICE);

                pei = AddClients(clientNames);

                if (pei.isError) {

                    return pei;

                }

                // Removal fails with an error while client 2 is still in use, which blocks
                // single-device mode until its elements are reassigned or deleted.
                pei = RemoveClient(2);

                if (pei.isError) {

                    return pei;

                }

            }
            else {

                clientNames.Add(cbeTargetDevicePoolDevice.SelectedItem.DisplayText + ADDITIONAL_SUFFIX_POOL_DEVICE);

                clientNames.Add(cbeTargetDeviceStatisticsDevice.SelectedItem.DisplayText + ADDITIONAL_SUFFIX_STATISTICS_DEVICE);

                pei = AddClients(clientNames);

                if (pei.isError) {

                    return pei;

                }

            }


            foreach (SelraTorClient client in Elements.ElementClients) {

                // A fresh random folder under the temp path receives the catalogue files extracted
                // for this client.
                tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                // Only clients with Id 1 or 2 are handled by this dialog.
                if (client.Id < 1 || client.Id > 2) {

                    continue;

                }

                // Keep the catalogues of a client whose PST file was not changed.

                if ((client.Id == 1 && !isPoolDeviceFileSelected) || (client.Id == 2 && !isStatisticsDeviceFileSelected)) {

                    catalogues = SaveLoadHelper.ReadPropertyFromClient<List<string>>(CProperties.FUNCTION_BLOCK_CATALOGUES, client);

                    if (catalogues != null) {

                        allCatalogues.AddRange(catalogues);

                    }

                    // Unchanged clients add their stored list to allCatalogues, so
                    // RemoveDuplicateFunctionBlocks does not delete their catalogues.
                    continue;

                }

                // The client is matched by its new name. The pool name takes the pool path, and
                // any other client takes the statistics path.
                if (client.Name == cbeTargetDevicePoolDevice.SelectedItem.DisplayText + ADDITIONAL_SUFFIX_POOL_DEVICE) {

                    pstFileName = target_pool_device;

                }
                else {

                    pstFileName = target_statistics_device;

                }

                // File.Exists also returns false for a null path, so a client without a chosen
                // file fails here.
                if (File.Exists(pstFileName) == false) {

                    return new ErrorInfo(true, ResourceStrings.ErrMsgNoPstFound);

                }


                // Update client from PST file.

                SaveLoadHelper.LoadPSTData(pstFileName, client);

                pstInfo = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(CProperties.PST_INFO, client);

                // The first ECU's short description from the loaded file must prefix the client
                // name. This rejects a PST file that belongs to a device other than the one
                // selected in the combo.
                if (!client.Name.StartsWith(pstInfo.ECU[0].ShortDescription)) {

                    return new ErrorInfo(true, ResourceStrings.ErrMsgIncompatiblePst);

                }

                // Extracts the catalogue files into the temp folder and returns their paths, which
                // UpdateCatalogues then imports.
                using (PSTFile pstFile = new PSTFile(pstFileName)) {

                    catalogues = pstFile.ExtractFunctionBlocks(tempPath).ToList();

                }

                pei = UpdateCatalogues(catalogues);

                if (pei.isError) {

                    return pei;

                }

                // The temp folder is removed only after UpdateCatalogues has read the extracted
                // files.
                if (Directory.Exists(tempPath)) {

                    Directory.Delete(tempPath, true);

                }

                // The stored list keeps bare names, for example ".../A.B.C.x" becomes "A.B.C".
                // These are the strings that ValidateConfig and RemoveDuplicateFunctionBlocks
                // compare against.
                for (index = 0; index < catalogues.Count; index++) {

                    catalogues[index] = Path.GetFileNameWithoutExtension(catalogues[index]);

                }

                SaveLoadHelper.WritePropertyToClient(CProperties.FUNCTION_BLOCK_CATALOGUES, catalogues, client);

                allCatalogues.AddRange(catalogues);

            }


            // Any catalogue that no client delivers and that is not in use is deleted, and such a
            // deletion comes back as an error.
            pei = RemoveDuplicateFunctionBlocks(allCatalogues);

            if (pei.isError) {

                return pei;

            }

            return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

        }


        /// <summary>
        /// Always returns true and marks the data as changed, even when the group already had this
        /// value.
        /// </summary>
        private bool SetCommunicationGroup(string communicationGroup) {

            bool hasChanged;

            Elements.CommunicationGroup = communicationGroup;

            hasChanged = true;

            DataChanged = true;

            return hasChanged;
        
        }


        /// <summary>
        /// Renames the existing clients or adds the missing ones.
        /// </summary>
        /// <param name="clientNames"></param>
        /// <returns></returns>
        private ErrorInfo AddClients(List<string> clientNames) {

            IEnumerable<SelraTorClient> clients;

            SelraTorClient client;


            if (clientNames.Count == 0) {

                return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

            }

            clients = Elements.ElementClients;

            // Position in the list maps to client Id: index 0 goes to Id 1 and index 1 goes to Id
            // 2. Existing clients are renamed in place, and missing ones are added as ePXModules
            // clients. An empty list returns early without touching DataChanged.
            for (int index = 0; index < clientNames.Count; index++) {

                client = clients.FirstOrDefault(x => x.Id == index + 1);

                if (client != null) {

                    client.Name = clientNames[index];

                    continue;

                }

                // A null result from AddClient aborts with an error. Renames already made in
                // earlier iterations remain.
                if (Elements.AddClient(clientNames[index], ClientTypes.ePXModules) == null) {

                    return new ErrorInfo(true, ResourceStrings.ErrMsgAddClient);

                }

            }

            DataChanged = true;

            return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

        }


        /// <summary>
        /// A missing client is not treated as an error. A client that is still in use is kept, and
        /// its Id is formatted into the message.
        /// </summary>
        private ErrorInfo RemoveClient(int id) {

            SelraTorClient client;


            client = Elements.ElementClients.FirstOrDefault(x => x.Id == id);

            if (client == null) {

                return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

            }

            if (Elements.ValidateClientInUse(client)) {

                return new ErrorInfo(true, string.Format(ResourceStrings.ErrMsgClientInUse, id));

            }

            Elements.DeleteClient(client);

            DataChanged = true;

            return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

        }


        /// <summary>
        /// CheckCatalogueFiles validates every file first, so one inconsistent file stops the
        /// update before any catalogue is imported or replaced.
        /// </summary>
        private ErrorInfo UpdateCatalogues(List<string> catalogueFiles) {

            ErrorInfo result;

            string catalogueName;

            SelraTorFunctionBlockCatalogue catalogue;

            SelraTorElements elements;


            result = CheckCatalogueFiles(catalogueFiles);

            if (result.isError) {

                return result;

            }

            foreach (string catalogueFile in catalogueFiles ?? new List<string>()) {

                catalogueName = Path.GetFileNameWithoutExtension(catalogueFile);

                catalogue = Elements.GetCatalogueByName(catalogueName);

                if (catalogue == null) {

                    // Fallback lookup by the last name segment and the first namespace segment.
                    // For example, "A.B.C" looks for name "C" in a namespace starting with "A".
                    string name = catalogueName.Split(new char[] { '.' }).Last();

                    string namespacePrefix = catalogueName.Split(new char[] { '.' }).First();

                    catalogue = Elements.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == name && x.Namespace.StartsWith(namespacePrefix));

                    if (catalogue == null) {

                        catalogue = GetBackwardsCompatibleCatalogue(catalogueName);

                    }

                }

                // A catalogue that cannot be found under any name is imported as new.
                if (catalogue == null) {

                    Elements.ImportCatalogues(catalogueFile);

                    continue;

                }

                // A catalogue in use only takes over the new properties.

                if (Elements.ValidateCatalogueInUse(catalogue)) {

                    // A catalogue in use keeps its object, and only the properties of the first
                    // catalogue in the file are copied onto it, so blocks that reference it stay
                    // attached.
                    elements = SelraTorElements.LoadFile(catalogueFile);

                    catalogue.CloneProperties(elements.ElementFunctionBlockCatalogues.First());

                    continue;

                }

                // An unused catalogue is deleted and re-imported from the file.
                Elements.DeleteCatalogue(catalogue);

                Elements.ImportCatalogues(catalogueFile);

            }

            return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

        }


        /// <summary>
        /// Checks that the file name of each catalogue matches its namespace and name.
        /// </summary>
        /// <param name="catalogueFiles"></param>
        /// <returns></returns>
        private ErrorInfo CheckCatalogueFiles(List<string> catalogueFiles) {

            SelraTorElements elements;

            string catalogueName;

            string name;

            string namespaceName;


            // Each file is imported into a fresh SelraTorElements, so only its own first catalogue
            // is compared with the file name.
            foreach (string catalogueFile in catalogueFiles) {

                elements = new SelraTorElements();

                elements.ImportCatalogues(catalogueFile);

                catalogueName = Path.GetFileNameWithoutExtension(catalogueFile);

                // For example, "A.B.C" gives name "C" and namespace "A.B", and these must equal
                // the imported catalogue's Name and Namespace.
                name = catalogueName.Split(new char[] { '.' }).Last();

                namespaceName = catalogueName.Replace("." + name, "");

                if (name != elements.ElementFunctionBlockCatalogues.FirstOrDefault().Name
                    || namespaceName != elements.ElementFunctionBlockCatalogues.FirstOrDefault().Namespace) {

                    return new ErrorInfo(true, ResourceStrings.ErrMsgInconsistentFB + catalogueName);

                }

            }

            return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

        }


        [Obsolete("This method is used to find math catalogues with names delivered in PBX Suite versions prior to 2.1.0.", false)]
        private SelraTorFunctionBlockCatalogue GetBackwardsCompatibleCatalogue(string cata) {

            SelraTorFunctionBlockCatalogue result;


            // Only the last name segment is kept, and the search is limited to namespaces starting
            // with "System.Math".
            cata = cata.Split(new char[] { '.' }).Last();

            result = Elements.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == cata && x.Namespace.StartsWith("System.Math"));

            return result;

        }


        /// <summary>
        /// Runs during Load before the combos are filled. It moves four properties from the
        /// configuration onto the clients and gives clients 1 and 2 their default resource names
        /// unless the dialog has already suffixed them.
        /// </summary>
        private void RemoveDuplicateClients() {

            List<bool> duplicateClientsRemoved = new List<bool>();

            SelraTorClient client;

            // The moves work on a copied list of clients rather than on the ElementClients
            // sequence itself.
            var elementClients = new List<SelraTorClient>(Elements.ElementClients);


            // Move the configuration properties to the clients.

            duplicateClientsRemoved.Add(SaveLoadHelper.MovePropertyFromConfigToClient(CProperties.FIRMWARE_VERSION, Elements, elementClients));
            // Each move reports a flag, and all flags are collected so that any single true result
            // sets DataChanged.
            duplicateClientsRemoved.Add(SaveLoadHelper.MovePropertyFromConfigToClient(CProperties.PST_INFO, Elements, elementClients));
            duplicateClientsRemoved.Add(SaveLoadHelper.MovePropertyFromConfigToClient(CProperties.SYSCONFIG, Elements, elementClients));
            duplicateClientsRemoved.Add(SaveLoadHelper.MovePropertyFromConfigToClient(CProperties.COMMUNICATION_GROUP, Elements, elementClients));


            client = elementClients.FirstOrDefault(c => c.Id == 1);

            // A client 1 name without the "_A" suffix is replaced by the pool default name, which
            // the Load loop then matches against the combo items by prefix.
            if (client != null && !client.Name.EndsWith(ADDITIONAL_SUFFIX_POOL_DEVICE)) {

                client.Name = ResourceStrings.POOL_DEVICE;

                duplicateClientsRemoved.Add(true);

            }


            client = elementClients.FirstOrDefault(c => c.Id == 2);

            if (client != null && !client.Name.EndsWith(ADDITIONAL_SUFFIX_STATISTICS_DEVICE)) {

                client.Name = ResourceStrings.STATISTICS_DEVICE;

                duplicateClientsRemoved.Add(true);

            }

        
            // Assigns DataChanged rather than OR-ing into it, so it becomes false when nothing was
            // moved or renamed.
            DataChanged = duplicateClientsRemoved.Contains(true);

        }


        /// <summary>
        /// Deletes catalogues whose qualified string is missing from wizardCatalogesFound, unless
        /// they are in use. Returns an error that lists the deleted ones, which keeps the dialog
        /// open through btnOk_Click even though the deletions have already been made.
        /// </summary>
        private ErrorInfo RemoveDuplicateFunctionBlocks(List<string> wizardCatalogesFound ) {

            List<string> ldStatements;

            List<SelraTorFunctionBlockCatalogue> ldCatalogues;


            ldStatements = new List<string>();

            ldCatalogues = new List<SelraTorFunctionBlockCatalogue>();
            var catalog = Elements.ElementFunctionBlockCatalogues;


            // Extract catalogue names.

            wizardCatalogesFound = wizardCatalogesFound.Distinct().ToList();

            // Duplicate names were removed first. Catalogues whose qualified string is in the list
            // are kept.
            foreach (var cat in catalog) {

                var existing = wizardCatalogesFound.Contains(cat.ToStringWithNamespace());

                if (existing) { 
                    
                    continue; // Skip found data.

                }

                ldCatalogues.Add(Elements.GetCatalogueByName(cat.ToStringWithNamespace()));
            }


            // Delete the catalogues that are not in use.

            foreach (var catalogueEntry in ldCatalogues) {

                // Catalogues still in use are kept without being reported.
                if (Elements.ValidateCatalogueInUse(catalogueEntry))  {

                    continue;

                }
                Elements.DeleteCatalogue(catalogueEntry);

                ldStatements.Add(catalogueEntry.ToStringWithNamespace());

            }


            if (ldStatements.Count == 0) {

                return new ErrorInfo(false, ResourceStrings.ErrMsgNoError);

            }

            // The deleted names are joined with the COMMA_STRING resource, and then the COLON
            // resource text is replaced with the COMMA resource text.
            return new ErrorInfo(true, ResourceStrings.ErrMsgDeleteFb + " " + "(" + string.Join(ResourceStrings.COMMA_STRING, ldStatements.ToArray()).Replace(ResourceStrings.COLON, ResourceStrings.COMMA));

        }


        private void SetComponentStates() {

            bool isEnabled;


            // 'btnOk' component

            if (target_pool_device != null) {

                // OK needs a pool path, plus a statistics path unless index 0 is selected. For
                // example, with a pool path set and statistics index 1 but no statistics file, OK
                // is disabled until a file is picked.
                if (cbeTargetDeviceStatisticsDevice.SelectedIndex == 0) {

                    isEnabled = true;

                }
                else {

                    isEnabled = cbeTargetDeviceStatisticsDevice.SelectedIndex != 0 && target_statistics_device != null;

                }

            }
            else {

                isEnabled = false;

            }

            if (isEnabled) {

                btnOk.Enabled = true;

            }
            else {

                btnOk.Enabled = false;

            }


            // Statistics device components

            isEnabled = cbeTargetDeviceStatisticsDevice.SelectedIndex != 0;

            // The statistics browse controls are enabled only when a second device is selected.
            if (isEnabled) {

                lblPstFileStatisticsDevice.Enabled = true;
                btnTargetDeviceStatisticsDevice.Enabled = true;
                tbTargetDeviceStatisticsDevice.Enabled = true;

            }
            else {

                lblPstFileStatisticsDevice.Enabled = false;
                btnTargetDeviceStatisticsDevice.Enabled = false;
                tbTargetDeviceStatisticsDevice.Enabled = false;

            }

        }

        #endregion


        /// <summary>
        /// Disposing the components container also disposes the form manager created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {

            if (disposing && (components != null)) {

                components.Dispose();

            }

            base.Dispose(disposing);
        }


        /// <summary>
        /// Lays out the form. The statistics combo gets three fixed items and the pool combo two,
        /// all with texts from resources and not nullable. OK is the AcceptButton but has no
        /// DialogResult of its own, so only btnOk_Click closes the form with OK. Cancel is the
        /// CancelButton and carries DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.gbStatisticsDevice = new Infragistics.Win.Misc.UltraGroupBox();
            this.tbTargetDeviceStatisticsDevice = new Infragistics.Win.Misc.UltraLabel();
            this.btnTargetDeviceStatisticsDevice = new Infragistics.Win.Misc.UltraButton();
            this.lblPstFileStatisticsDevice = new Infragistics.Win.Misc.UltraLabel();
            this.lblTargetDeviceStatisticsDevice = new Infragistics.Win.Misc.UltraLabel();
            this.cbeTargetDeviceStatisticsDevice = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.gbPoolDevice = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblPstFilePoolDevice = new Infragistics.Win.Misc.UltraLabel();
            this.lblTargetDevicePoolDevice = new Infragistics.Win.Misc.UltraLabel();
            this.cbeTargetDevicePoolDevice = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.btnTargetDevicePoolDevice = new Infragistics.Win.Misc.UltraButton();
            this.tbTargetDevicePoolDevice = new Infragistics.Win.Misc.UltraLabel();
            this.gbDescription = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbStatisticsDevice)).BeginInit();
            this.gbStatisticsDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTargetDeviceStatisticsDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPoolDevice)).BeginInit();
            this.gbPoolDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTargetDevicePoolDevice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDescription)).BeginInit();
            this.gbDescription.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Left";
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Right";
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Top";
            // 
            // _SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom
            // 
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom, "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom");
            this._SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom.Name = "_SelraTorFunctionBlockCatalogueWizard_UltraFormManager_Dock_Area_Bottom";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.gbDescription);
            this.pnlMain.Controls.Add(this.gbStatisticsDevice);
            this.pnlMain.Controls.Add(this.gbPoolDevice);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // gbStatisticsDevice
            // 
            this.gbStatisticsDevice.Controls.Add(this.btnTargetDeviceStatisticsDevice);
            this.gbStatisticsDevice.Controls.Add(this.lblPstFileStatisticsDevice);
            this.gbStatisticsDevice.Controls.Add(this.lblTargetDeviceStatisticsDevice);
            this.gbStatisticsDevice.Controls.Add(this.cbeTargetDeviceStatisticsDevice);
            this.gbStatisticsDevice.Controls.Add(this.tbTargetDeviceStatisticsDevice);
            resources.ApplyResources(this.gbStatisticsDevice, "gbStatisticsDevice");
            this.gbStatisticsDevice.Name = "gbStatisticsDevice";
            // 
            // tbTargetDeviceStatisticsDevice
            // 
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisPath;
            this.tbTargetDeviceStatisticsDevice.Appearance = appearance3;
            resources.ApplyResources(this.tbTargetDeviceStatisticsDevice, "tbTargetDeviceStatisticsDevice");
            this.tbTargetDeviceStatisticsDevice.Name = "tbTargetDeviceStatisticsDevice";
            // 
            // btnTargetDeviceStatisticsDevice
            // 
            resources.ApplyResources(this.btnTargetDeviceStatisticsDevice, "btnTargetDeviceStatisticsDevice");
            this.btnTargetDeviceStatisticsDevice.Name = "btnTargetDeviceStatisticsDevice";
            this.btnTargetDeviceStatisticsDevice.Click += new System.EventHandler(this.btnTargetDeviceStatisticsDevice_Click);
            // 
            // lblPstFileStatisticsDevice
            // 
            resources.ApplyResources(this.lblPstFileStatisticsDevice, "lblPstFileStatisticsDevice");
            this.lblPstFileStatisticsDevice.Name = "lblPstFileStatisticsDevice";
            // 
            // lblTargetDeviceStatisticsDevice
            // 
            resources.ApplyResources(this.lblTargetDeviceStatisticsDevice, "lblTargetDeviceStatisticsDevice");
            this.lblTargetDeviceStatisticsDevice.Name = "lblTargetDeviceStatisticsDevice";
            // 
            // cbeTargetDeviceStatisticsDevice
            // 
            resources.ApplyResources(this.cbeTargetDeviceStatisticsDevice, "cbeTargetDeviceStatisticsDevice");
            this.cbeTargetDeviceStatisticsDevice.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem1.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem1.ForceApplyResources = "";
            valueListItem2.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem2.ForceApplyResources = "";
            valueListItem3.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem3.ForceApplyResources = "";
            this.cbeTargetDeviceStatisticsDevice.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.cbeTargetDeviceStatisticsDevice.Name = "cbeTargetDeviceStatisticsDevice";
            this.cbeTargetDeviceStatisticsDevice.Nullable = false;
            this.cbeTargetDeviceStatisticsDevice.ValueChanged += new System.EventHandler(this.cbeTargetDeviceStatisticsDevice_ValueChanged);
            // 
            // gbPoolDevice
            // 
            this.gbPoolDevice.Controls.Add(this.lblTargetDevicePoolDevice);
            this.gbPoolDevice.Controls.Add(this.cbeTargetDevicePoolDevice);
            this.gbPoolDevice.Controls.Add(this.btnTargetDevicePoolDevice);
            this.gbPoolDevice.Controls.Add(this.tbTargetDevicePoolDevice);
            this.gbPoolDevice.Controls.Add(this.lblPstFilePoolDevice);
            resources.ApplyResources(this.gbPoolDevice, "gbPoolDevice");
            this.gbPoolDevice.Name = "gbPoolDevice";
            // 
            // lblPstFilePoolDevice
            // 
            resources.ApplyResources(this.lblPstFilePoolDevice, "lblPstFilePoolDevice");
            this.lblPstFilePoolDevice.Name = "lblPstFilePoolDevice";
            // 
            // lblTargetDevicePoolDevice
            // 
            resources.ApplyResources(this.lblTargetDevicePoolDevice, "lblTargetDevicePoolDevice");
            this.lblTargetDevicePoolDevice.Name = "lblTargetDevicePoolDevice";
            // 
            // cbeTargetDevicePoolDevice
            // 
            resources.ApplyResources(this.cbeTargetDevicePoolDevice, "cbeTargetDevicePoolDevice");
            this.cbeTargetDevicePoolDevice.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            valueListItem4.DataValue = "ValueListItem0";
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem4.ForceApplyResources = "";
            valueListItem5.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem5, "valueListItem5");
            valueListItem5.ForceApplyResources = "";
            this.cbeTargetDevicePoolDevice.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5});
            this.cbeTargetDevicePoolDevice.Name = "cbeTargetDevicePoolDevice";
            this.cbeTargetDevicePoolDevice.Nullable = false;
            this.cbeTargetDevicePoolDevice.ValueChanged += new System.EventHandler(this.cbeTargetDevicePoolDevice_ValueChanged);
            // 
            // btnTargetDevicePoolDevice
            // 
            resources.ApplyResources(this.btnTargetDevicePoolDevice, "btnTargetDevicePoolDevice");
            this.btnTargetDevicePoolDevice.Name = "btnTargetDevicePoolDevice";
            this.btnTargetDevicePoolDevice.Click += new System.EventHandler(this.btnTargetDevicePoolDevice_Click);
            // 
            // tbTargetDevicePoolDevice
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisPath;
            this.tbTargetDevicePoolDevice.Appearance = appearance2;
            resources.ApplyResources(this.tbTargetDevicePoolDevice, "tbTargetDevicePoolDevice");
            this.tbTargetDevicePoolDevice.Name = "tbTargetDevicePoolDevice";
            // 
            // gbDescription
            // 
            this.gbDescription.Controls.Add(this.lblDescription);
            resources.ApplyResources(this.gbDescription, "gbDescription");
            this.gbDescription.Name = "gbDescription";
            // 
            // lblDescription
            // 
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisPath;
            this.lblDescription.Appearance = appearance1;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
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
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.pnlMain);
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
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbStatisticsDevice)).EndInit();
            this.gbStatisticsDevice.ResumeLayout(false);
            this.gbStatisticsDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTargetDeviceStatisticsDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbPoolDevice)).EndInit();
            this.gbPoolDevice.ResumeLayout(false);
            this.gbPoolDevice.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeTargetDevicePoolDevice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbDescription)).EndInit();
            this.gbDescription.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
