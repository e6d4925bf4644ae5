/*
 * Shows a modal dialog that assigns one selected function block to a CAN interface of its device
 * and opens the CAN configuration editor for that device. On load it takes the single selected
 * block, loads the CAN model for the block's client or for the whole element set, reads the device
 * description, builds the interface names and preselects the line index stored in the block's
 * setting table. OK writes the chosen index back into that table, renames the block after the
 * chosen line when needed, and stores the table only if a row matched. A static check, run by
 * ValidateConfig for each configured name, reports configured blocks whose channel index falls
 * below an offset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

namespace NORREFEN.SelraTor.Designer
{
    public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        /// <summary>
        /// Used as the title prefix and as the caption of the description group box.
        /// </summary>
        private static string _functionBlockName = Resources.FBName;
        /// <summary>
        /// Splitting on ';' always yields at least one entry: an empty resource gives a single
        /// empty name, which ValidateConfig still checks.
        /// </summary>
        private static string[] _functionBlockNameExceptions = Resources.FBNames.Split(';');
        /// <summary>
        /// Setting rows are matched against this name case-insensitively, both when reading and
        /// when writing the line index.
        /// </summary>
        private static string cChannelName = Module.r<string>(2101833465u);

        /// <summary>
        /// Set only in Form1_Load, after the check that exactly one block was selected.
        /// </summary>
        private SelraTorFunctionBlock _selectedFunctionBlock;
        /// <summary>
        /// Initialised from the device description and handed to the CAN configuration dialog,
        /// which edits it.
        /// </summary>
        private CANConfigModel _canDataModel;
        /// <summary>
        /// Filled with one model per element client only when the selected block has no client;
        /// otherwise it stays empty.
        /// </summary>
        private List<CANConfigModel> _canDataModels;
        private DeviceDescription _deviceDescription;

        /// <summary>
        /// One entry per CAN interface of the first ECU's first CAN_IO, in the device description's
        /// order.
        /// </summary>
        private string[] _interfaceNames;
        /// <summary>
        /// Index read from the settings at load time; if no valid index is found it stays 0. OK
        /// compares it with the current selection to decide on a rename.
        /// </summary>
        private int _oldSelectedIndex;

        private IContainer components;

        private Panel panel1;
        private UltraFormManager ultraFormManager1;
        private UltraFormDockArea ultraFormDockArea1;
        private UltraFormDockArea ultraFormDockArea2;
        private UltraFormDockArea ultraFormDockArea3;
        private UltraFormDockArea ultraFormDockArea4;
        private UltraFormDockArea ultraFormDockArea5;
        private UltraFormDockArea ultraFormDockArea6;
        private UltraFormDockArea ultraFormDockArea7;
        private UltraFormDockArea ultraFormDockArea8;
        private Panel panel2;
        private UltraLabel ultraLabel2;
        private UltraLabel ultraLabel3;
        private UltraGroupBox ultraGroupBox2;
        private UltraComboEditor _combodiCanLine;
        private UltraGroupBox ultraGroupBox1;
        private UltraButton _btnOK;
        private UltraButton _btnCancel;
        private UltraLabel ultraLabel1;
        private UltraButton _btnConfiguration;

        public string ConfigurationFileName { get; set; }

        public string Description => Resources.WizardDescription;

        public SelraTorElements Elements { get; set; }

        public System.Drawing.Image Image => null;

        public string Name
        {
            get { return Resources.WizardName; }
            set {; }
        }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        public bool DataChanged { get; set; }

        public bool VisibleInToolBar => false;

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();

            // The combo is selected last so that it has focus when the dialog opens.
            Text = _functionBlockName + Module.q<string>(2690328878u);
            ultraGroupBox2.Text = _functionBlockName;
            ultraLabel3.Text = Resources.Description;
            _combodiCanLine.Select();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Nothing selected closes the dialog with no message; more than one selected shows a
            // warning and closes, so everything below works on exactly one block.
            if (SelectedFunctionBlocks.Count == 0)
            {
                Close();
                return;
            }

            if (SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Warning, Module.q<string>(1935657754u), null, false, false);
                Close();
                return;
            }

            _selectedFunctionBlock = SelectedFunctionBlocks[0];

            // Legacy data is loaded and missing CAN models are created before any model is loaded,
            // so the Load calls below find a model.
            SaveLoadHelper.LoadLegacyData(Elements);
            CANConfigModel.CreateAllNotExistingModels(Elements, true);

            _canDataModels = new List<CANConfigModel>();
            if (_selectedFunctionBlock.Client != null)
            {
                _canDataModel = CANConfigModel.Load(_selectedFunctionBlock.Client);
            }
            else
            {
                _canDataModel = CANConfigModel.Load(Elements);
                foreach (var elementClient in Elements.ElementClients)
                {
                    _canDataModels.Add(CANConfigModel.Load(elementClient));
                }
            }

            // The description is read from the block's client, which may be null; a missing
            // description shows a message that depends on whether a client exists, then closes the
            // dialog.
            _deviceDescription = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(Module.r<string>(3168685468u), _selectedFunctionBlock.Client);

            if (_deviceDescription == null)
            {
                if (_selectedFunctionBlock.Client != null)
                {
                    CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Error, Module.s<string>(1372668797u), null, false, false);
                }
                else
                {
                    CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Error, Module.p<string>(1548782850u), null, false, false);
                }
                Close();
                return;
            }

            _canDataModel.InitializeFromPST(_deviceDescription);

            //get interface names from CAN PST
            if (string.IsNullOrEmpty(_deviceDescription.ECU[0].CAN_IO[0].CANInterface[0].Name))
            {
                // The first interface decides for all of them: if its Name is empty, every entry
                // is the interface's Num as text (interfaces numbered 1 and 2 give "1" and "2");
                // otherwise every entry is its Name. ECU, CAN_IO and CANInterface must each have
                // at least one element, or the indexing throws.
                _interfaceNames = new string[_deviceDescription.ECU[0].CAN_IO[0].CANInterface.Length];

                for (int i = 0; i < _interfaceNames.Length; i++)
                {
                    _interfaceNames[i] = _deviceDescription.ECU[0].CAN_IO[0].CANInterface[i].Num.ToString();
                }
            }
            else
            {
                _interfaceNames = new string[_deviceDescription.ECU[0].CAN_IO[0].CANInterface.Length];

                for (int i = 0; i < _interfaceNames.Length; i++)
                {
                    _interfaceNames[i] = _deviceDescription.ECU[0].CAN_IO[0].CANInterface[i].Name;
                }
            }

            _btnConfiguration.Enabled = true;

            // This must run before ReadCanDataModel, which rejects a stored index that is not
            // below the combo's item count.
            GUIHelper.InitializeIoData(Elements, _selectedFunctionBlock, cChannelName, _interfaceNames, ref _combodiCanLine, ref ultraLabel1);

            // A missing or out-of-range index only raises a warning; the dialog stays open with no
            // line preselected.
            if (!ReadCanDataModel())
            {
                CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Warning, Module.q<string>(2801314438u) + Environment.NewLine + Module.t<string>(1361636404u), null,
                    false, false);
            }
        }

        private void _btnOK_Click(object sender, EventArgs e)
        {
            // The dialog closes with OK only after the settings have been written and any rename
            // has been done.
            if (WriteCanDataModel())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                CustomMessageBox.Show(WindowType.OKCancel, HeaderImage.Error, Module.s<string>(16919277u), null, false, false);
            }
        }

        private void _combodiCanLine_ValueChanged(object sender, EventArgs e)
        {
            // This only ever enables OK; clearing the selection does not disable it again.
            if (_combodiCanLine.SelectedIndex != -1)
            {
                _btnOK.Enabled = true;
            }
        }

        public bool ValidateConfig(SelraTorElements input)
        {
            bool result = true;
            var functionBlockNames = _functionBlockNameExceptions;
            // Every name is checked even after a failure, so each failing catalogue shows its own
            // message before false is returned.
            for (int i = 0; i < functionBlockNames.Length; i++)
            {
                var fbName = functionBlockNames[i];

                if (!CheckIoConfig(input, fbName, cChannelName, 0)) result = false;
            }
            return result;
        }

        public static bool CheckIoConfig(SelraTorElements input, string fBName, string channelName, ushort channelOffset)
        {
            // Catalogues are matched by exact name and by one of two namespace prefixes; when
            // neither is found, nothing is checked and the result is true.
            var fbCat1 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith(Module.t<string>(4042403320u)));
            var fbCat2 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith(Module.p<string>(1811975226u)));
            if (fbCat1 == null && fbCat2 == null) return true;
            IEnumerable<SelraTorFunctionBlock> fBElements1 = input.GetFunctionBlocksByCatalogues(fbCat1);
            IEnumerable<SelraTorFunctionBlock> fBElements2 = input.GetFunctionBlocksByCatalogues(fbCat2);
            IEnumerable<SelraTorFunctionBlock> fBElements;
            if (fBElements1 == null && fBElements2 == null) return true;
            if (fBElements1 != null && fBElements2 != null)
            {
                fBElements = fBElements1.Concat(fBElements2);
            }
            else if (fBElements1 != null)
            {
                fBElements = fBElements1;
            }
            else
            {
                fBElements = fBElements2;
            }

            if (fBElements == null) return true;

            // Blocks without a client are skipped.
            var used = fBElements.Where(x => x.Client != null);

            uint counter = 0;
            string clients = string.Empty;
            foreach (var fb in used)
            {
                using (DataTable ioconf = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                {
                    foreach (DataRow row in ioconf.Rows)
                    {
                        if (string.Compare((string)row[Module.t<string>(1908476237u)], channelName, StringComparison.OrdinalIgnoreCase) != 0) continue;
                        // A row counts as a problem only when its index minus the offset is
                        // negative. With offset 0, an index of 2 passes; with offset 3, the same
                        // index gives -1 and is counted.
                        if ((int)(long)row[Module.r<string>(52802936u)] - channelOffset >= 0) continue;

                        counter++;
                        // One entry is appended per offending row, so a block with two bad rows is
                        // listed twice.
                        clients += string.Format(Module.q<string>(2643165129u), fb.Name, fb.Client);
                    }
                }
            }

            if(counter > 0)
            {
                // Singular or plural wording is chosen from the counter, and a counter above one
                // is placed in the message.
                var message = Module.p<string>(3910762015u) + (counter == 1 ? Module.s<string>(844601410u) : string.Format(Module.q<string>(1086659132u), counter)) + Module.r<string>(3670844670u) + fBName + Module.t<string>(3354930182u) + (counter == 1 ? Module.r<string>(1254027578u) : Module.s<string>(2756638524u)) + Module.q<string>(1710927337u) +
                              (counter == 1 ? Module.r<string>(3270436456u) + fBName + Module.t<string>(3196221457u) : Module.s<string>(1415366060u) + fBName + Module.q<string>(1943986785u)) + Module.q<string>(3974940709u) +
                              (counter == 1 ? Module.s<string>(88326017u) : Module.r<string>(1636181949u)) + Module.p<string>(1886975649u) + clients + Module.t<string>(3900976004u) + fBName + Module.p<string>(842183419u);
                CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Error, message, null, false, false);
                return false;
            }
            return true;
        }

        private bool ReadCanDataModel()
        {
            long? canLineIndex = null;
            using (var settingTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(_selectedFunctionBlock))
            {
                foreach (DataRow row in settingTable.Rows)
                {
                    // If several rows match, the last one wins.
                    if (string.Compare((string)row[Module.t<string>(1908476237u)], cChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        canLineIndex = (long)row[Module.r<string>(52802936u)];
                    }
                }
            }

            if (!canLineIndex.HasValue || canLineIndex >= _combodiCanLine.Items.Count) return false;
            // The starting index is stored together with the selection so that OK can tell whether
            // the line changed.
            _combodiCanLine.SelectedIndex = _oldSelectedIndex = (int)canLineIndex.Value;
            return true;
        }

        private bool WriteCanDataModel()
        {
            var settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(_selectedFunctionBlock);

            // Every row whose channel column matches receives the selected index. DataChanged is
            // set only here, so a table with no matching row is not written back.
            foreach (DataRow row in settingDataTable.Rows)
            {
                if (string.Compare((string)row[Module.q<string>(3267433334u)], cChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    row[Module.s<string>(487812345u)] = (long)_combodiCanLine.SelectedIndex;

                    DataChanged = true;
                }
            }

            // A fixed substring is removed from the combo text, and the rest is the line name used
            // in the block's name.
            var canLineName = _combodiCanLine.Text.Replace(Module.q<string>(204344386u), string.Empty);

            // A rename happens when the line changed, or when the current name does not contain
            // the line name, even if the index is unchanged.
            if (_oldSelectedIndex != _combodiCanLine.SelectedIndex || !_selectedFunctionBlock.Name.Contains(canLineName))
            {
                // The new name is the catalogue name, a separator and the line name. It goes
                // through CreateDesignBlockName before renaming, and a block already named exactly
                // this is left alone.
                var fbName = _selectedFunctionBlock.Catalogue.Name + Module.s<string>(3384332858u) + canLineName;

                if (!string.Equals(_selectedFunctionBlock.Name, fbName))
                {
                    Elements.RenameDesignBlock(_selectedFunctionBlock, Elements.CreateDesignBlockName(fbName));
                }
            }

            if (DataChanged)
            {
                // The edited table is stored only when a row matched; the rename above does not
                // depend on this.
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(_selectedFunctionBlock, settingDataTable);
            }

            return true;
        }

        private void _btnConfiguration_Click(object sender, EventArgs e)
        {
            DialogResult result;
            bool changesMade;
            using (var canConfiguration = new CANConfiguration(_canDataModel))
            {
                result = canConfiguration.ShowDialog(this);

                // UnsavedChanges is read before the editor is disposed at the end of the using
                // block.
                changesMade = canConfiguration.UnsavedChanges;
            }

            if (_btnCancel.Enabled == true)
            {
                // Once the editor was confirmed with OK and reported changes, Cancel is disabled.
                // Nothing here enables it again, and the outer check keeps it disabled on later
                // visits.
                _btnCancel.Enabled = result != DialogResult.OK || changesMade == false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container also disposes the form manager that was created with it.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the Load, OK, configuration and combo handlers. AcceptButton
        /// routes Enter to the OK handler, and Cancel closes the dialog through its DialogResult
        /// and CancelButton without writing anything.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.panel1 = new Panel();
            this.ultraFormDockArea5 = new UltraFormDockArea();
            this.ultraFormDockArea6 = new UltraFormDockArea();
            this.ultraFormDockArea7 = new UltraFormDockArea();
            this.ultraFormDockArea8 = new UltraFormDockArea();
            this.panel2 = new Panel();
            this._btnCancel = new UltraButton();
            this._btnOK = new UltraButton();
            this.ultraGroupBox1 = new UltraGroupBox();
            this.ultraLabel1 = new UltraLabel();
            this._combodiCanLine = new UltraComboEditor();
            this.ultraLabel2 = new UltraLabel();
            this.ultraGroupBox2 = new UltraGroupBox();
            this.ultraLabel3 = new UltraLabel();
            this.ultraFormManager1 = new UltraFormManager(this.components);
            this.ultraFormDockArea1 = new UltraFormDockArea();
            this.ultraFormDockArea2 = new UltraFormDockArea();
            this.ultraFormDockArea3 = new UltraFormDockArea();
            this.ultraFormDockArea4 = new UltraFormDockArea();
            this._btnConfiguration = new UltraButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((ISupportInitialize)(this._combodiCanLine)).BeginInit();
            ((ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraFormDockArea5);
            this.panel1.Controls.Add(this.ultraFormDockArea6);
            this.panel1.Controls.Add(this.ultraFormDockArea7);
            this.panel1.Controls.Add(this.ultraFormDockArea8);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Cursor = Cursors.Default;
            resources.ApplyResources(this.panel1, Module.q<string>(2104895391u));
            this.panel1.Name = Module.r<string>(2990033073u);
            // 
            // ultraFormDockArea5
            // 
            this.ultraFormDockArea5.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea5.DockedPosition = DockedPosition.Top;
            this.ultraFormDockArea5.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea5, Module.q<string>(2468357758u));
            this.ultraFormDockArea5.Name = Module.s<string>(4069201511u);
            // 
            // ultraFormDockArea6
            // 
            this.ultraFormDockArea6.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea6.DockedPosition = DockedPosition.Bottom;
            this.ultraFormDockArea6.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea6, Module.r<string>(867987172u));
            this.ultraFormDockArea6.Name = Module.s<string>(815891933u);
            // 
            // ultraFormDockArea7
            // 
            this.ultraFormDockArea7.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea7.DockedPosition = DockedPosition.Left;
            this.ultraFormDockArea7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea7, Module.t<string>(3036718721u));
            this.ultraFormDockArea7.Name = Module.q<string>(1946746082u);
            // 
            // ultraFormDockArea8
            // 
            this.ultraFormDockArea8.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea8.DockedPosition = DockedPosition.Right;
            this.ultraFormDockArea8.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraFormDockArea8, Module.q<string>(2207551920u));
            this.ultraFormDockArea8.Name = Module.q<string>(2207551920u);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._btnConfiguration);
            this.panel2.Controls.Add(this._btnCancel);
            this.panel2.Controls.Add(this._btnOK);
            this.panel2.Controls.Add(this.ultraGroupBox1);
            this.panel2.Controls.Add(this.ultraGroupBox2);
            this.panel2.Cursor = Cursors.Default;
            resources.ApplyResources(this.panel2, Module.s<string>(3940865087u));
            this.panel2.Name = Module.p<string>(751385184u);
            // 
            // _btnCancel
            // 
            resources.ApplyResources(this._btnCancel, Module.t<string>(1405236932u));
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Name = Module.s<string>(4226247412u);
            // 
            // _btnOK
            // 
            resources.ApplyResources(this._btnOK, Module.t<string>(443946872u));
            this._btnOK.Name = Module.r<string>(1286649229u);
            this._btnOK.Click += new EventHandler(this._btnOK_Click);
            // 
            // ultraGroupBox1
            // 
            resources.ApplyResources(this.ultraGroupBox1, Module.p<string>(4001560250u));
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Controls.Add(this._combodiCanLine);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Name = Module.t<string>(4130398387u);
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, Module.r<string>(3008286916u));
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabel1.Appearance = appearance1;
            this.ultraLabel1.Name = Module.t<string>(2269494215u);
            // 
            // _combodiCanLine
            // 
            this._combodiCanLine.DropDownStyle = DropDownStyle.DropDownList;
            resources.ApplyResources(this._combodiCanLine, Module.r<string>(3321311950u));
            this._combodiCanLine.Name = Module.q<string>(1014508290u);
            this._combodiCanLine.ValueChanged += new EventHandler(this._combodiCanLine_ValueChanged);
            // 
            // ultraLabel2
            // 
            resources.ApplyResources(this.ultraLabel2, Module.t<string>(3680591331u));
            this.ultraLabel2.Name = Module.p<string>(1580378474u);
            // 
            // ultraGroupBox2
            // 
            resources.ApplyResources(this.ultraGroupBox2, Module.q<string>(2263044700u));
            this.ultraGroupBox2.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox2.Name = Module.p<string>(4217359190u);
            // 
            // ultraLabel3
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabel3.Appearance = appearance2;
            resources.ApplyResources(this.ultraLabel3, Module.q<string>(3148118743u));
            this.ultraLabel3.Name = Module.q<string>(3148118743u);
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // ultraFormDockArea1
            // 
            this.ultraFormDockArea1.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea1.DockedPosition = DockedPosition.Left;
            this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea1.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea1.InitialResizeAreaExtent = 9;
            resources.ApplyResources(this.ultraFormDockArea1, Module.p<string>(88190552u));
            this.ultraFormDockArea1.Name = Module.t<string>(29496645u);
            // 
            // ultraFormDockArea2
            // 
            this.ultraFormDockArea2.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea2.DockedPosition = DockedPosition.Right;
            this.ultraFormDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea2.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea2.InitialResizeAreaExtent = 9;
            resources.ApplyResources(this.ultraFormDockArea2, Module.s<string>(2228571137u));
            this.ultraFormDockArea2.Name = Module.q<string>(3017715824u);
            // 
            // ultraFormDockArea3
            // 
            this.ultraFormDockArea3.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea3.DockedPosition = DockedPosition.Top;
            this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea3.FormManager = this.ultraFormManager1;
            resources.ApplyResources(this.ultraFormDockArea3, Module.p<string>(1571176145u));
            this.ultraFormDockArea3.Name = Module.p<string>(1571176145u);
            // 
            // ultraFormDockArea4
            // 
            this.ultraFormDockArea4.AccessibleRole = AccessibleRole.Grouping;
            this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea4.DockedPosition = DockedPosition.Bottom;
            this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea4.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea4.InitialResizeAreaExtent = 9;
            resources.ApplyResources(this.ultraFormDockArea4, Module.p<string>(1621176427u));
            this.ultraFormDockArea4.Name = Module.p<string>(1621176427u);
            // 
            // _btnConfiguration
            // 
            resources.ApplyResources(this._btnConfiguration, Module.r<string>(2935271544u));
            this._btnConfiguration.Name = Module.r<string>(2935271544u);
            this._btnConfiguration.Click += new EventHandler(this._btnConfiguration_Click);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this._btnOK;
            resources.ApplyResources(this, Module.p<string>(1596176286u));
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.Controls.Add(this.ultraFormDockArea1);
            this.Controls.Add(this.ultraFormDockArea2);
            this.Controls.Add(this.ultraFormDockArea3);
            this.Controls.Add(this.ultraFormDockArea4);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Module.t<string>(3398530710u);
            this.ShowIcon = false;
            this.Load += new EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((ISupportInitialize)(this._combodiCanLine)).EndInit();
            ((ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
