/*
 * Edits the settings of exactly one function block of the IO_FN catalogue in a modal dialog, and
 * checks the IO_FN channel setup across the whole element set. The Load handler needs
 * SelectedFunctionBlocks to hold a single block and its client to carry a device description; it
 * stores both in fields and fills two checkboxes from the block's setting table. OK then calls
 * SaveConfig, which writes the checkboxes back and reassigns the Channel row when it is unset,
 * duplicated or out of range. ValidateConfig groups the catalogue's blocks by client and hands a
 * channel count per client to GUIHelper.CheckIoFnConfig.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.PBXCommon.Propertys;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Designer
{
    using Convert = System.Convert;

    /// <summary>
    /// The host sets SelectedFunctionBlocks and Elements before the dialog loads; DataChanged tells
    /// it afterwards whether SaveConfig wrote the settings back.
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : System.Windows.Forms.Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard, IElementHooks
    {
        #region Private Felder


        /// <summary>
        /// Row names looked up in the block's setting table.
        /// </summary>
        private const string channelName = "Channel";
        /// <summary>
        /// Its boolean value is shown in and saved from the newDataTab checkbox.
        /// </summary>
        private const string blockName = "NonVolatile_B";
        /// <summary>
        /// Its boolean value is shown in and saved from the blockInitialUnit checkbox.
        /// </summary>
        private const string target = "Target";
        /// <summary>
        /// Used as the window and group box title and as the catalogue name passed to the lookups
        /// in ValidateConfig and GUIHelper.
        /// </summary>
        private const string catalogueName = "IO_FN";

        /// <summary>
        /// Set only by the Load handler; SaveConfig reads its setting table, so it must not run
        /// before a successful load.
        /// </summary>
        private SelraTorFunctionBlock selectedFunctionBlock = null;
        /// <summary>
        /// Channel value read by LoadConfig, or -1 when the table has no Channel row.
        /// </summary>
        private int instanceNr = 0;
        /// <summary>
        /// Read from the block's client on load; SaveConfig takes the channel count from it.
        /// </summary>
        DeviceDescription deviceDescription = null;

        #endregion

        #region Public Eigenschaften

        public string ConfigurationFileName { get; set; }
        public string Description { get { return Properties.Resources.WizardDescription; } }
        public SelraTorElements Elements { get; set; }
        public Image Image { get { return null; } }
        /// <summary>
        /// The setter discards the value, so the name always comes from the resources.
        /// </summary>
        public string Name { get { return Properties.Resources.WizardName; } set { } }
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }
        /// <summary>
        /// Reset to false at the start of each SaveConfig and set to true once any row is written.
        /// </summary>
        public bool DataChanged { get; set; }
        public bool VisibleInToolBar { get { return false; } }
        #endregion

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
            // Runs after InitializeComponent so these texts replace the designer's placeholders.
            Text = catalogueName + " Configuration";
            ultraGroupBox2.Text = catalogueName;
            ultraLabel4.Text = Properties.Resources.WizardDescription;
        }

        #region Private Methoden

        /// <summary>
        /// Laden der Dialog Box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            if (SelectedFunctionBlocks == null)
            {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, "No function block selected!");
                Close();
                return;
            }

            // An empty selection closes the dialog without a message.
            if (SelectedFunctionBlocks.Count == 0)
            {
                Close();
                return;
            }
            if (SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, "Only one function block can be configured!");
                Close();
                return;
            }

            //only one function block selected
            selectedFunctionBlock = SelectedFunctionBlocks[0];
            // The device description is stored on the block's client under the property name the
            // PST load writes. Saving needs it for the channel count, so the dialog closes without it.
            deviceDescription = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(SaveLoadHelper.DeviceDescription_Name, selectedFunctionBlock.Client);
            if (deviceDescription == null)
            {
                // The button pressed is not read; the dialog closes either way.
                CustomMessageBox.Show(WindowType.OKCancel, HeaderImage.Info, "The device configuration is missing!");
                Close();
                return;
            }

            // LoadConfig has already shown the exception text on failure; this adds a second
            // warning, and the handler does not call Close.
            if (!LoadConfig())
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, "The configuration can't be read!" + Environment.NewLine + "The Configurator can't be opened!");
        }

        #region Laden und speichern des Konfigurationsdialoges

        //lese Dialog aus den PST-Strukturen aus.
        private bool LoadConfig()
        {
            // Stays -1 when the table has no Channel row.
            long m_displayGroup = -1;
            try
            {
                SelraTorFunctionBlockConfiguration.GetSettingPipeString(selectedFunctionBlock);
                System.Data.DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedFunctionBlock);

                foreach (System.Data.DataRow row in dataTable.Rows)
                {
                    // A row whose value is null is skipped before its name is compared.
                    if (row[Structure.rowValue] == null)
                        continue;// for cross check 

                    // Names are matched case-insensitively, and each row matches at most one of
                    // the three branches.
                    if (string.Compare((string)row[Structure.rowName], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The value is parsed through its string form; a non-numeric Channel
                        // throws, and the catch below turns that into a message and false.
                        if (!long.TryParse(row[Structure.rowValue].ToString(), out m_displayGroup))
                        {
                            throw new Exception("Can't convert value to Display Group Value: " + row[Structure.rowValue]);
                        }
                    }
                    else if (string.Compare((string)row[Structure.rowName], blockName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Convert.ToBoolean takes a bool or a "True"/"False" string; any other
                        // value throws and ends the load.
                        this.newDataTab.Checked = System.Convert.ToBoolean(row[Structure.rowValue]);

                    }
                    else if (string.Compare((string)row[Structure.rowName], target, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        this.blockInitialUnit.Checked = System.Convert.ToBoolean(row[Structure.rowValue]);

                    }

                }// foreach each row in the table

                this.instanceNr = (int)m_displayGroup;

                return true;
            }
            catch (Exception E)
            {
                // The caller gets only false, so this is where the cause is shown.
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, E.Message);
                return false;
            }
        }

        // helper method for saving _settings
        bool SaveConfig()
        {
            DataRow oneRow = null;
            int tempDisplayGroup = -1;

            // Rows are edited in place in this table, which is written back only when DataChanged
            // is true.
            System.Data.DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(selectedFunctionBlock);
            this.DataChanged = false;
            try
            {

                System.Collections.IEnumerator myEnumerator = dataTable.Rows.GetEnumerator();

                while (myEnumerator.MoveNext())
                {
                    oneRow = (System.Data.DataRow)myEnumerator.Current;

                    if (string.Compare((string)oneRow[Structure.rowName], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Valid channels run from 0 to max-1, with max taken from the first
                        // NonVolatile_B entry of the first function block of the first ECU; a
                        // Count of 4 allows 0 to 3.
                        Int32 max = Convert.ToInt32(deviceDescription.ECU[0].Functionblocks[0].NonVolatile_B[0].Count); // counter for Group instanceNr
                        // The double cast needs the cell to hold a boxed long; any other boxed
                        // type throws InvalidCastException, which reaches ultraButton1_Click.
                        tempDisplayGroup = (int)(long)oneRow[Structure.rowValue];

                        // Reassignment happens for an unset channel (-1), for a channel GUIHelper
                        // reports as taken by another block, or for one above max-1; with max 4, a
                        // stored 5 is replaced.
                        if (tempDisplayGroup == -1 || GUIHelper.IsChannelDuplicate(Elements, selectedFunctionBlock, catalogueName, channelName) || tempDisplayGroup > (max - 1))
                        {
                            int channelSpecificExpansionModuleId = GUIHelper.GetChannelId(Elements, catalogueName, channelName, max, selectedFunctionBlock.Client);
                            // With no channel id to give, the save fails and the message names
                            // max.
                            if (channelSpecificExpansionModuleId == -1)
                            {
                                throw new Exception(string.Format("Instance nr.{0} is not configured", max));
                            }
                            oneRow[Structure.rowValue] = channelSpecificExpansionModuleId;
                            DataChanged = true;
                        }
                    }

                    if (string.Compare((string)oneRow[Structure.rowName], target, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The Target and NonVolatile_B rows are written whenever they exist, even
                        // with unchanged values, so DataChanged is true and the table is written
                        // back on every OK.
                        oneRow[Structure.rowValue] = this.blockInitialUnit.Checked;
                        DataChanged = true;
                    }

                    if (string.Compare((string)oneRow[Structure.rowName], blockName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        oneRow[Structure.rowValue] = this.newDataTab.Checked;
                        DataChanged = true;
                    }

                } // while


                if (DataChanged)
                {
                    // Stores the edited table on the block again.
                    SelraTorFunctionBlockConfiguration.SetSettingPipeString(selectedFunctionBlock, dataTable);
                }

                return true;

            }

            //
            //handle exceptions from called subroutine : pass to caller
            //
            catch (Exception E)
            {
                // Exceptions go up to ultraButton1_Click, which shows their message and leaves the
                // dialog open.
                throw E;
            }

        } // OK

        #endregion

        /// <summary>
        /// Wired to ultraButton2, the OK button; setting DialogResult closes the modal dialog.
        /// </summary>
        private void ultraButton1_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveConfig())
                {
                    DialogResult = DialogResult.OK;
                    return;
                }

                CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, "Setting where not saved" + Environment.NewLine + "Please contact SelraTor support");

            }
            catch (Exception E)
            {
                CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, "Error by saving setings" + Environment.NewLine + E.Message);
            }
        }
        #endregion
        #region Public Methoden

        //*** IFunctionBlockConfiguration Implementation
        public bool New(SelraTorElements orginal)
        {
            // Accepts without checking the original elements.
            return true;
        }

        public void Saved(SelraTorElements clone, string fileName)
        {
        }

        public bool ValidateConfig(SelraTorElements input)
        {
            // Only the IO_FN catalogue in a namespace starting with "Function", where GUIHelper looks
            // for it, is checked. Without such a catalogue, or without blocks on a client, validation
            // passes.
            SelraTorFunctionBlockCatalogue catalogue = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => (x.Name == catalogueName) && x.Namespace.StartsWith("Function"));
            // No such catalogue means there is nothing to check.
            if (catalogue == null)
                return true;
            // Blocks without a client are left out, as they have no device description to check
            // against.
            IEnumerable<SelraTorFunctionBlock> allNonVolatile_BOnCatalogue = input.GetFunctionBlocksByCatalogues(catalogue).Where(x => x.Client != null);
            if (allNonVolatile_BOnCatalogue.Count() == 0)
                return true;

            // Each client appears once as a key, holding all its blocks from the catalogue.
            Dictionary<SelraTorClient, List<SelraTorFunctionBlock>> grupedFunctionBlocks = new Dictionary<SelraTorClient, List<SelraTorFunctionBlock>>();
            foreach (SelraTorFunctionBlock functionBlock in allNonVolatile_BOnCatalogue)
            {
                //add the client to cache, if the client not exists in the cache
                if (!grupedFunctionBlocks.ContainsKey(functionBlock.Client))
                    grupedFunctionBlocks.Add(functionBlock.Client, new List<SelraTorFunctionBlock>() { functionBlock });
                else
                    grupedFunctionBlocks[functionBlock.Client].Add(functionBlock);
            }

            Dictionary<SelraTorClient, int> deviceConfigs = new Dictionary<SelraTorClient, int>();
            // Every client is checked before any is read, so the lambda below never reads a
            // missing description; one missing description fails the whole validation.
            if (grupedFunctionBlocks.Keys.Any(client => SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(SaveLoadHelper.DeviceDescription_Name, client) == null))
            {
                CustomMessageBox.Show(WindowType.OKCancel, HeaderImage.Info, "The device configuration is missing!");
                return false;
            }
            // for each SelraTorClient load the Device Configuration
            grupedFunctionBlocks.Keys.ToList().ForEach(client =>
            {
                DeviceDescription deviceConfig = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(SaveLoadHelper.DeviceDescription_Name, client);
                // The channel count per client comes from the same path as max in SaveConfig.
                deviceConfigs.Add(client, Convert.ToInt32(deviceConfig.ECU[0].Functionblocks[0].NonVolatile_B[0].Count));
            });

            // The outcome of the check depends on GUIHelper alone once the counts are gathered.
            return GUIHelper.CheckIoFnConfig(input, catalogueName, channelName, 0, deviceConfigs);
        }
        #endregion

        /// <summary>
        /// Ressourcen nach Verwendung bereinigen
        /// </summary>
        /// <param name="disposing">ist true, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which holds the form manager.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
            this.ultraButton2 = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.blockInitialUnit = new System.Windows.Forms.CheckBox();
            this.newDataTab = new System.Windows.Forms.CheckBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraFormDockArea1 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea2 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea3 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormDockArea4 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            appearance2.BackColor = System.Drawing.SystemColors.Control;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ultraButton1);
            this.panel1.Controls.Add(this.ultraButton2);
            this.panel1.Controls.Add(this.ultraGroupBox2);
            this.panel1.Controls.Add(this.ultraGroupBox1);
            this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(9, 37);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(515, 288);
            this.panel1.TabIndex = 0;
            // 
            // ultraButton1
            // 
            this.ultraButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButton1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ultraButton1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraButton1.Location = new System.Drawing.Point(383, 245);
            this.ultraButton1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraButton1.Name = "ultraButton1";
            this.ultraButton1.Size = new System.Drawing.Size(100, 28);
            this.ultraButton1.TabIndex = 37;
            this.ultraButton1.Text = "Cancel";
            // 
            // ultraButton2
            // 
            this.ultraButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraButton2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraButton2.Location = new System.Drawing.Point(265, 245);
            this.ultraButton2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 3);
            this.ultraButton2.Name = "ultraButton2";
            this.ultraButton2.Size = new System.Drawing.Size(100, 28);
            this.ultraButton2.TabIndex = 36;
            this.ultraButton2.Text = "OK";
            this.ultraButton2.Click += new System.EventHandler(this.ultraButton1_Click);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox2.Location = new System.Drawing.Point(16, 6);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(483, 90);
            this.ultraGroupBox2.TabIndex = 2;
            this.ultraGroupBox2.Text = "%TITEL%";
            // 
            // ultraLabel4
            // 
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ultraLabel4.Appearance = appearance1;
            this.ultraLabel4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel4.Location = new System.Drawing.Point(11, 20);
            this.ultraLabel4.Margin = new System.Windows.Forms.Padding(4);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(460, 50);
            this.ultraLabel4.TabIndex = 2;
            this.ultraLabel4.Text = "%Description%";
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.blockInitialUnit);
            this.ultraGroupBox1.Controls.Add(this.newDataTab);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Location = new System.Drawing.Point(16, 103);
            this.ultraGroupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(483, 134);
            this.ultraGroupBox1.TabIndex = 18;
            this.ultraGroupBox1.Text = "Diagnose behavior";
            // 
            // newDataTab
            // 
            this.newDataTab.AutoSize = true;
            this.newDataTab.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.newDataTab.Location = new System.Drawing.Point(183, 90);
            this.newDataTab.Margin = new System.Windows.Forms.Padding(4);
            this.newDataTab.Name = "newDataTab";
            this.newDataTab.Size = new System.Drawing.Size(18, 17);
            this.newDataTab.TabIndex = 19;
            this.newDataTab.UseVisualStyleBackColor = true;
            // 
            // blockInitialUnit
            // 
            this.blockInitialUnit.AutoSize = true;
            this.blockInitialUnit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.blockInitialUnit.Location = new System.Drawing.Point(183, 46);
            this.blockInitialUnit.Margin = new System.Windows.Forms.Padding(4);
            this.blockInitialUnit.Name = "blockInitialUnit";
            this.blockInitialUnit.Size = new System.Drawing.Size(18, 17);
            this.blockInitialUnit.TabIndex = 5;
            this.blockInitialUnit.UseVisualStyleBackColor = true;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.AutoSize = true;
            this.ultraLabel1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel1.Location = new System.Drawing.Point(26, 90);
            this.ultraLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(113, 17);
            this.ultraLabel1.TabIndex = 35;
            this.ultraLabel1.Text = "New data tabel";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.AutoSize = true;
            this.ultraLabel2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ultraLabel2.Location = new System.Drawing.Point(26, 45);
            this.ultraLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(81, 17);
            this.ultraLabel2.TabIndex = 33;
            this.ultraLabel2.Text = "Block Setup";
            // 
            // ultraFormDockArea1
            // 
            this.ultraFormDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea1.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea1.Location = new System.Drawing.Point(0, 0);
            this.ultraFormDockArea1.Name = "ultraFormDockArea1";
            this.ultraFormDockArea1.Size = new System.Drawing.Size(533, 37);
            // 
            // ultraFormDockArea2
            // 
            this.ultraFormDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea2.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ultraFormDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea2.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea2.InitialResizeAreaExtent = 9;
            this.ultraFormDockArea2.Location = new System.Drawing.Point(0, 37);
            this.ultraFormDockArea2.Name = "ultraFormDockArea2";
            this.ultraFormDockArea2.Size = new System.Drawing.Size(9, 288);
            // 
            // ultraFormDockArea3
            // 
            this.ultraFormDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea3.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea3.InitialResizeAreaExtent = 9;
            this.ultraFormDockArea3.Location = new System.Drawing.Point(524, 37);
            this.ultraFormDockArea3.Name = "ultraFormDockArea3";
            this.ultraFormDockArea3.Size = new System.Drawing.Size(9, 288);
            // 
            // ultraFormDockArea4
            // 
            this.ultraFormDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.ultraFormDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraFormDockArea4.FormManager = this.ultraFormManager1;
            this.ultraFormDockArea4.InitialResizeAreaExtent = 9;
            this.ultraFormDockArea4.Location = new System.Drawing.Point(0, 325);
            this.ultraFormDockArea4.Name = "ultraFormDockArea4";
            this.ultraFormDockArea4.Size = new System.Drawing.Size(533, 9);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.ultraButton2;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ultraButton1;
            this.ClientSize = new System.Drawing.Size(533, 334);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ultraFormDockArea2);
            this.Controls.Add(this.ultraFormDockArea3);
            this.Controls.Add(this.ultraFormDockArea1);
            this.Controls.Add(this.ultraFormDockArea4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wizard Title";
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region Typen und Variablen

        /// <summary>
        /// Disposed in Dispose together with the form manager it holds.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Cancel button: it returns DialogResult.Cancel and is the form's CancelButton, so it
        /// closes without saving.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton ultraButton1;
        /// <summary>
        /// OK button and the form's AcceptButton; its Click runs ultraButton1_Click.
        /// </summary>
        private Infragistics.Win.Misc.UltraButton ultraButton2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea2;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea3;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea4;
        /// <summary>
        /// Mirrors the NonVolatile_B row of the setting table.
        /// </summary>
        private System.Windows.Forms.CheckBox newDataTab;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        /// <summary>
        /// Mirrors the Target row of the setting table.
        /// </summary>
        private System.Windows.Forms.CheckBox blockInitialUnit;


        #endregion


    }
}
