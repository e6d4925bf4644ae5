/*
 * Shows a modal dialog where the user picks the CAN interface of the connected device that one
 * selected function block uses, and checks channel assignments across a whole design. On load the
 * form reads the device description from the block's client, fills the combo box with interface
 * names or numbers, restores an earlier choice from the block's setting table and informs the user
 * when none is stored. OK writes the chosen combo index into the matching setting rows, renames
 * the block after the chosen interface when needed and stores the table. The static CheckIoConfig,
 * reached through ValidateConfig, looks at every block of a catalogue for unassigned channels and
 * for interfaces that more than one block on the same client claims. On the first kind of problem
 * it finds, it shows a message and returns false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using System.Data;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using PST = NORREFEN.SelraTor.Data.PBXCommon.PST;


namespace NORREFEN.SelraTor.Designer
{
    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        private static string FBName = WizardStringResources.FBName;
        /// <summary>
        /// Split once per type on ';'; ValidateConfig checks each resulting catalogue name in
        /// order.
        /// </summary>
        private static string[] FBNames = WizardStringResources.FBNames.Split(';');
        /// <summary>
        /// Channel name matched case-insensitively against setting rows in Load, CheckSelection,
        /// Setparamat and ValidateConfig.
        /// </summary>
        private static string iFormTheme = Module.t<string>(2985024442UL);

        /// <summary>
        /// Set in Load only when exactly one block is selected and stays null otherwise; Setparamat
        /// reads and renames it.
        /// </summary>
        private SelraTorFunctionBlock selectedFB;
        /// <summary>
        /// Never changed after construction, so ValidateConfig always looks up catalogues for the
        /// Core type.
        /// </summary>
        private GUIHelper.PBXType pbxType = GUIHelper.PBXType.Core;

        /// <summary>
        /// Device description read from the selected block's client; Load closes the form when it
        /// is null.
        /// </summary>
        private PST.DeviceDescription pstMx2;
        /// <summary>
        /// Combo entries built from the device's CAN interfaces, one per interface in the same
        /// order, so a combo index is also an interface index.
        /// </summary>
        private string[] Items;
        /// <summary>
        /// Channel index restored by CheckSelection; Setparamat compares it with the new selection
        /// to decide on a rename.
        /// </summary>
        private int prevIndex;

        private IContainer components = null;

        private System.Windows.Forms.Panel clientAreaPanel;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_LBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_RBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_TBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_BBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_TRCornerBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_BLCornerBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_TLCornerBox;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea uform_BRCornerBox;
        private System.Windows.Forms.Panel panel1;
        private Infragistics.Win.Misc.UltraLabel label3;
        private Infragistics.Win.Misc.UltraLabel label12;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor comboBox1;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.Misc.UltraLabel label11;

        #region Properties
        public string ConfigurationFileName { get; set; }
        public string Description => WizardStringResources.WizardDescription;
        /// <summary>
        /// Element model that Load passes to the GUI helper and that Setparamat uses to rename the
        /// block.
        /// </summary>
        public SelraTorElements Elements { get; set; }
        public Image Image => null;
        public string Name { get => WizardStringResources.WizardName; set { } }

        /// <summary>
        /// Must be set before the form loads, because Load reads its Count first.
        /// </summary>
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }
        public bool DataChanged { get; set; }
        public bool VisibleInToolBar => false;

        #endregion Properties

        #region Constructor
        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
            //initialize gui with data
            ultraGroupBox1.Text = FBName;
            label12.Text = WizardStringResources.Description;
            // Puts keyboard focus in the combo box, so the user can choose an interface straight
            // away.
            comboBox1.Select();
            Text = FBName + Module.t<string>(1264570611UL);
        }
        #endregion Constructor

        #region Event Handler
        /// <summary>
        /// Runs on the form's Load event; the early returns decide whether the dialog stays open,
        /// closes or asks the user to choose.
        /// </summary>
        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            bool mulitpleFBSelected;

            if (SelectedFunctionBlocks.Count == 0)
                return;

            mulitpleFBSelected = SelectedFunctionBlocks.Count > 1;

            // With several blocks selected the dialog stays open without device data, so the combo
            // box stays empty and selectedFB stays null.
            if (mulitpleFBSelected)
                return; // show wizard even without pst

            selectedFB = SelectedFunctionBlocks[0];


            // Check is device connected
            pstMx2 = SaveLoadHelper.ReadPropertyFromClient<PST.DeviceDescription>(Module.t<string>(2277706401UL), selectedFB.Client);

            // Without a device description there is nothing to offer; the message differs
            // depending on whether the block has a client at all, then the form closes.
            if (pstMx2 == null)
            {
                if (selectedFB.Client == null)
                    CustomMessageBox.Show(WindowType.Request_Paramat, HeaderImage.Exclamation, Module.p<string>(2073615285UL));
                else
                    CustomMessageBox.Show(WindowType.Request_Paramat, HeaderImage.Exclamation, Module.q<string>(37351274UL));
                Close();
                return;
            }

            // Check installed pst
            if (!string.IsNullOrEmpty(pstMx2.ECU[0].CAN_IO[0].CANInterface[0].Name))
            {
                Items = new string[pstMx2.ECU[0].CAN_IO[0].CANInterface.Length];
                for (int i = 0; i < Items.Length; i++)
                    Items[i] = pstMx2.ECU[0].CAN_IO[0].CANInterface[i].Name;
            }
            else
            {
                Items = new string[pstMx2.ECU[0].CAN_IO[0].CANInterface.Length];
                for (int i = 0; i < Items.Length; i++)
                    Items[i] = pstMx2.ECU[0].CAN_IO[0].CANInterface[i].Num.ToString();
            }

            // maybe it has already been configured. Set previous configured data.
            GUIHelper.InitializeIoData(Elements, selectedFB, iFormTheme, Items, ref comboBox1, ref label11);

            // A stored index that fits the combo is selected and loading ends quietly; otherwise
            // the user gets an informational prompt to choose.
            if (CheckSelection())
                return;

            CustomMessageBox.Show(WindowType.Request_Paramat, HeaderImage.Information, Module.r<string>(3300040871UL) + Environment.NewLine + Module.p<string>(400647180UL));
        }

        /// <summary>
        /// Assigning DialogResult closes the modal dialog with OK; on the failure branch the form
        /// stays open.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            var validSelection = Setparamat();

            if (validSelection == false)
            {
                MessageBox.Show(Module.p<string>(4137958441UL));
                return;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Wired to the combo's ValueChanged event, and it only ever enables OK. Clearing the
        /// selection later leaves the button enabled.
        /// </summary>
        private void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox1.SelectedIndex != -1)
                buttonOK.Enabled = true;
        }
        #endregion Event Handler



        #region public/internal Method
        /// <summary>
        /// Checks each catalogue name from FBNames using the form's channel name and offset 0. It
        /// stops at the first failing name, whose message CheckIoConfig has already shown.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input)
        {
            var status = true;

            var fbListArray = FBNames;

            for (var i = 0; i < fbListArray.Length; i++)
            {
                var fbName = fbListArray[i];

                if (!CheckIoConfig(input, fbName, pbxType, iFormTheme, 0))
                {
                    status = false;
                    break;
                }
            }

            return status;
        }

        /// <summary>
        /// Returns true when no catalogue matches the name and PBX type, or when it has no blocks.
        /// Only blocks with a client count. It returns false after showing a message in two cases:
        /// a channel index below zero, or the same interface used twice on one client.
        /// </summary>
        public static bool CheckIoConfig(SelraTorElements input, string fBName, GUIHelper.PBXType pbxType, string channelName, ushort channelOffset)
        {
            SelraTorFunctionBlockCatalogue fBCatalogue = null;

            // Only Core and the second PBX type choose a catalogue namespace prefix; any other
            // type leaves the catalogue null and passes.
            if (pbxType == GUIHelper.PBXType.Core)
                fBCatalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith(Module.s<string>(557786126UL)));
            else if (pbxType == GUIHelper.PBXType.Review1)
                fBCatalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith(Module.r<string>(2715501459UL)));

            if (fBCatalogue == null)
                return true;

            var fBList = input.GetFunctionBlocksByCatalogues(new[] { fBCatalogue });

            if (fBList == null)
                return true;

            // A deferred query, so every loop below filters fBList again.
            var selectedFBList = fBList.Where(x => x.Client != null);
            var count = 0U;
            var missingCan = string.Empty;

            foreach (SelraTorFunctionBlock fB in selectedFBList)
            {
                using (var dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fB))
                {
                    foreach (DataRow r in dataTable.Rows)
                    {
                        if (string.Compare((string)r[Module.s<string>(3004904443UL)], channelName, StringComparison.OrdinalIgnoreCase) != 0)
                            continue;

                        // Stored channel minus channelOffset gives the interface index. For
                        // example, a stored 3 with offset 1 gives 2, and a stored 0 with offset 1
                        // gives -1, which counts as unassigned.
                        var index = (int)(long)r[Module.s<string>(1259099037UL)] - channelOffset;
                        if (index < 0)
                        {
                            count++;
                            missingCan += string.Format(Module.s<string>(123610530UL), ((DesignBlock)fB).Name, fB.Client);
                        }
                    }
                }
            }

            // Unassigned channels are reported first, and the sharing check below then does not
            // run. Singular or plural message parts depend on count.
            if (count > 0)
            {
                var mx2MsgStr = Module.s<string>(3476128904UL) + (count == 1 ? Module.q<string>(2527513221UL) : string.Format(Module.r<string>(1703010517UL), count)) + Module.t<string>(2417409199UL) + fBName + Module.t<string>(351809894UL) + (count == 1 ? Module.t<string>(2308230075UL) : Module.q<string>(3638682671UL)) + Module.p<string>(3007846398UL) + (count == 1 ? Module.t<string>(1295094285UL) + fBName + Module.r<string>(1193328035UL) : Module.q<string>(2107219903UL) + fBName + Module.s<string>(617583994UL)) + Module.p<string>(2299482970UL) + (count == 1 ? Module.r<string>(3809723353UL) : Module.q<string>(184302011UL)) + Module.p<string>(1274517974UL) + missingCan + Module.q<string>(2556351415UL) + fBName + Module.q<string>(334012515UL);
                CustomMessageBox.Show(WindowType.Request_Paramat, HeaderImage.Exclamation, mx2MsgStr);
                return false;
            }

            var usedCan = string.Empty;
            var status = false;
            // Clients without a device description are skipped, so their blocks are not checked
            // for shared interfaces.
            foreach (NORREFEN.SelraTor.Data.Elements.SelraTorClient client in input.ElementClients)
            {
                var CANUsed = new List<int>();
                string[] items = null;

                var pstMx2 = SaveLoadHelper.ReadPropertyFromClient<PST.DeviceDescription>(Module.r<string>(2491309325UL), client);

                if (pstMx2 == null)
                    continue;

                if (!string.IsNullOrEmpty(pstMx2.ECU[0].CAN_IO[0].CANInterface[0].Name))
                {
                    items = new string[pstMx2.ECU[0].CAN_IO[0].CANInterface.Length];

                    for (var i = 0; i < items.Length; i++)
                        items[i] = pstMx2.ECU[0].CAN_IO[0].CANInterface[i].Name;
                }
                else
                {
                    items = new string[pstMx2.ECU[0].CAN_IO[0].CANInterface.Length];

                    for (var j = 0; j < items.Length; j++)
                        items[j] = pstMx2.ECU[0].CAN_IO[0].CANInterface[j].Num.ToString();
                }

                // One usage counter per interface, all starting at zero and indexed like items.
                for (var k = 0; k < items.Length; k++)
                    CANUsed.Add(0);

                foreach (NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock fB in selectedFBList)
                    if (fB.Client == client)
                    {
                        using (var dataTable = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(fB))
                        {
                            foreach (DataRow r in dataTable.Rows)
                                if (string.Compare((string)r[Module.r<string>(2049609751UL)], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    var index = (int)(long)r[Module.s<string>(1259099037UL)] - channelOffset;
                                    // Indexes here are never negative, because the loop above
                                    // returned false for any negative index.
                                    CANUsed[index]++;
                                }
                        }
                    }

                for (var i = 0; i < CANUsed.Count; i++)
                {
                    // A counter above 1 means several setting rows on this client name the same
                    // interface. For example, two blocks both at index 1 give CANUsed[1] = 2, so
                    // that interface and both block names go into the message.
                    var showError = CANUsed[i] > 1;
                    if (showError)
                    {
                        usedCan += string.Format(Module.t<string>(2052890367UL), items[i].ToString(), client) + Environment.NewLine;
                        foreach (SelraTorFunctionBlock fB in selectedFBList)
                            if (fB.Client == client)
                            {
                                using (var dataTable = NORREFEN.SelraTor.Data.SelraTorFunctionBlockConfiguration.GetSettingDataTable(fB))
                                {
                                    foreach (DataRow r in dataTable.Rows)
                                        if (string.Compare((string)r[Module.t<string>(3181663067UL)], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            var index = (int)(long)r[Module.s<string>(1259099037UL)] - channelOffset;
                                            if (index == i)
                                            {
                                                status = true;
                                                usedCan += Module.s<string>(3481979625UL) + ((DesignBlock)fB).Name + Module.q<string>(4027378028UL);
                                            }
                                        }
                                }
                            }
                    }
                }

                // Adds a blank line after each client's section, even when the section is empty.
                usedCan += Environment.NewLine;
            }

            if (status)
            {
                var msg = Module.t<string>(3939459149UL) + fBName + Module.t<string>(2598785987UL) + usedCan + Module.t<string>(166321585UL) + fBName + Module.t<string>(4227668796UL);
                CustomMessageBox.Show(WindowType.Request_Paramat, HeaderImage.Exclamation, msg);
                return false;
            }

            return true;
        }

        #endregion public/internal Method

        #region Private Method
        /// <summary>
        /// Reads the stored channel index for the form's channel name; if several rows match, the
        /// last one wins. It selects that index only when it is within the combo's item count, so a
        /// stored 4 with three items returns false.
        /// </summary>
        private bool CheckSelection()
        {
            long? firstChannelIndex = null;

            using (var channelNameFirstSelection = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedFB))
            {
                foreach (DataRow r in channelNameFirstSelection.Rows)
                {
                    var __name = (string)r[Module.s<string>(3004904443UL)];

                    if (string.Compare(__name, iFormTheme, StringComparison.OrdinalIgnoreCase) != 0)
                        continue;

                    firstChannelIndex = (long)r[Module.q<string>(1327069422UL)];
                }
            }

            if (!firstChannelIndex.HasValue || firstChannelIndex >= comboBox1.Items.Count)
                return false;

            prevIndex = (int)firstChannelIndex.Value;
            comboBox1.SelectedIndex = prevIndex;
            return true;
        }

        /// <summary>
        /// Writes the selected combo index into every setting row matching the channel name, and
        /// only then considers a rename. The table is stored only if at least one row matched.
        /// </summary>
        private bool Setparamat()
        {
            var dataTableSel = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedFB);

            foreach (DataRow r in dataTableSel.Rows)
            {
                var name = (string)r[Module.t<string>(3181663067UL)];
                if (string.Compare(name, iFormTheme, StringComparison.OrdinalIgnoreCase) != 0)
                    continue;

                DataChanged = true;

                r[Module.p<string>(3640662725UL)] = (long)comboBox1.SelectedIndex;
            }


            // The combo text, with one fixed substring removed, becomes the name suffix the block
            // should carry.
            var requestedBlockName = ((Control)comboBox1).Text.Replace(Module.s<string>(4254137965UL), string.Empty);

            bool nameChange;

            // A rename is wanted when the interface changed, or when the current name no longer
            // contains the suffix, for example after a manual rename.
            if (prevIndex != comboBox1.SelectedIndex)
                nameChange = true;
            else
                nameChange = !((DesignBlock)selectedFB).Name.Contains(requestedBlockName);

            if (nameChange == true)
            {
                var newBlockName = selectedFB.Catalogue.Name + Module.p<string>(3776183336UL) + requestedBlockName;

                // Skips the rename when the name already matches; otherwise CreateDesignBlockName
                // derives the name passed to RenameDesignBlock from the wanted one.
                if (!string.Equals(((DesignBlock)selectedFB).Name, newBlockName))
                    Elements.RenameDesignBlock(selectedFB, Elements.CreateDesignBlockName(newBlockName));
            }


            if (DataChanged)
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(selectedFB, dataTableSel);

            return true;
        }
        #endregion Private Method

        #region Dispose Method
        /// <summary>
        /// Disposes the designer-created components together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion Dispose Method

        /// <summary>
        /// Builds the dialog: a custom-styled frame with docked border areas, a panel holding both
        /// group boxes and the OK and Cancel buttons, and the Load, Click and ValueChanged
        /// handlers. Cancel closes through its DialogResult, and OK through ButtonOK_Click.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.uform_LBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uform_RBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uform_TBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uform_BBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.clientAreaPanel = new System.Windows.Forms.Panel();
            this.uform_TRCornerBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uform_BLCornerBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uform_TLCornerBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.uform_BRCornerBox = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label11 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBox1 = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label12 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.clientAreaPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // uform_LBox
            // 
            resources.ApplyResources(this.uform_LBox, Module.r<string>(1947635389UL));
            this.uform_LBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_LBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_LBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.uform_LBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_LBox.FormManager = this.ultraFormManager1;
            this.uform_LBox.InitialResizeAreaExtent = 8;
            this.uform_LBox.Name = Module.p<string>(98845585UL);
            // 
            // uform_RBox
            // 
            resources.ApplyResources(this.uform_RBox, Module.p<string>(1711453371UL));
            this.uform_RBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_RBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_RBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.uform_RBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_RBox.FormManager = this.ultraFormManager1;
            this.uform_RBox.InitialResizeAreaExtent = 8;
            this.uform_RBox.Name = Module.t<string>(3424087203UL);
            // 
            // uform_TBox
            // 
            resources.ApplyResources(this.uform_TBox, Module.q<string>(840820415UL));
            this.uform_TBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_TBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_TBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.uform_TBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_TBox.FormManager = this.ultraFormManager1;
            this.uform_TBox.Name = Module.s<string>(1157055464UL);
            // 
            // uform_BBox
            // 
            resources.ApplyResources(this.uform_BBox, Module.q<string>(2101700369UL));
            this.uform_BBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_BBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_BBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.uform_BBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_BBox.FormManager = this.ultraFormManager1;
            this.uform_BBox.InitialResizeAreaExtent = 8;
            this.uform_BBox.Name = Module.p<string>(3158166982UL);
            // 
            // clientAreaPanel
            // 
            resources.ApplyResources(this.clientAreaPanel, Module.s<string>(3922005942UL));
            this.clientAreaPanel.Controls.Add(this.uform_TRCornerBox);
            this.clientAreaPanel.Controls.Add(this.uform_BLCornerBox);
            this.clientAreaPanel.Controls.Add(this.uform_TLCornerBox);
            this.clientAreaPanel.Controls.Add(this.uform_BRCornerBox);
            this.clientAreaPanel.Controls.Add(this.panel1);
            this.clientAreaPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.clientAreaPanel.Name = Module.r<string>(1509278162UL);
            // 
            // uform_TRCornerBox
            // 
            resources.ApplyResources(this.uform_TRCornerBox, Module.s<string>(2925609873UL));
            this.uform_TRCornerBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_TRCornerBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_TRCornerBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.uform_TRCornerBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_TRCornerBox.Name = Module.r<string>(4067906941UL);
            // 
            // uform_BLCornerBox
            // 
            resources.ApplyResources(this.uform_BLCornerBox, Module.r<string>(1764119403UL));
            this.uform_BLCornerBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_BLCornerBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_BLCornerBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.uform_BLCornerBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_BLCornerBox.Name = Module.p<string>(1530759223UL);
            // 
            // uform_TLCornerBox
            // 
            resources.ApplyResources(this.uform_TLCornerBox, Module.t<string>(3915393261UL));
            this.uform_TLCornerBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_TLCornerBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_TLCornerBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.uform_TLCornerBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_TLCornerBox.Name = Module.r<string>(3510674289UL);
            // 
            // uform_BRCornerBox
            // 
            resources.ApplyResources(this.uform_BRCornerBox, Module.p<string>(1500385659UL));
            this.uform_BRCornerBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.uform_BRCornerBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.uform_BRCornerBox.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.uform_BRCornerBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.uform_BRCornerBox.Name = Module.q<string>(3244467780UL);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, Module.s<string>(2462834553UL));
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.ultraGroupBox2);
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.Name = Module.r<string>(778745893UL);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, Module.s<string>(245804686UL));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = Module.t<string>(181583422UL);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, Module.p<string>(1952507838UL));
            this.buttonOK.Name = Module.t<string>(290762546UL);
            this.buttonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ultraGroupBox2
            // 
            resources.ApplyResources(this.ultraGroupBox2, Module.p<string>(3700636235UL));
            this.ultraGroupBox2.Controls.Add(this.label3);
            this.ultraGroupBox2.Controls.Add(this.label11);
            this.ultraGroupBox2.Controls.Add(this.comboBox1);
            this.ultraGroupBox2.Name = Module.t<string>(3860803699UL);
            // 
            // label11
            // 
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.label11.Appearance = appearance6;
            resources.ApplyResources(this.label11, Module.t<string>(961099127UL));
            this.label11.Name = Module.p<string>(1003089943UL);
            // 
            // comboBox1
            // 
            resources.ApplyResources(this.comboBox1, Module.t<string>(1343226061UL));
            this.comboBox1.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.comboBox1.Name = Module.r<string>(1009812049UL);
            this.comboBox1.ValueChanged += new System.EventHandler(this.ComboBox1_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, Module.q<string>(2012426020UL));
            this.label3.Name = Module.q<string>(2012426020UL);
            // 
            // ultraGroupBox1
            // 
            resources.ApplyResources(this.ultraGroupBox1, Module.s<string>(995214023UL));
            this.ultraGroupBox1.Controls.Add(this.label12);
            this.ultraGroupBox1.Name = Module.p<string>(2992272807UL);
            // 
            // label12
            // 
            appearance5.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.label12.Appearance = appearance5;
            resources.ApplyResources(this.label12, Module.q<string>(961692725UL));
            this.label12.Name = Module.p<string>(249552978UL);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            resources.ApplyResources(this, Module.r<string>(1777678119UL));
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.clientAreaPanel);
            this.Controls.Add(this.uform_LBox);
            this.Controls.Add(this.uform_RBox);
            this.Controls.Add(this.uform_TBox);
            this.Controls.Add(this.uform_BBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Module.s<string>(2025406656UL);
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.clientAreaPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
