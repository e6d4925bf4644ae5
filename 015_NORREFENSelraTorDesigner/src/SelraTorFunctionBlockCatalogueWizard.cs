/*
 * A modal dialog that edits three settings of one function block: the channel, the current-limit
 * value and the current-limit time. On load it checks that exactly one block is selected, lets
 * GUIHelper fill the channel combo and info label, then reads the block's setting table to
 * preselect the three editors. OK writes the editor values back into the same named rows, renames
 * the block through Elements when the channel changed or the name lacks the channel text, and
 * stores the table. The Load handler must run before OK, because it sets FB and oldSelectedValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;


namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// The host must set SelectedFunctionBlocks before the form loads, because Load reads its
    /// Count. It must also set Elements, because CheckChanges renames through it.
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : System.Windows.Forms.Form,
        IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {

        #region Public properties

        public string ConfigurationFileName
        {
            get;
            set;
        }

        public string Description
        {
            get
            {
                return Resources.WizardDescription;
            }
        }

        public SelraTorElements Elements
        {
            get;
            set;
        }

        /// <summary>
        /// No icon is supplied; the getter returns null.
        /// </summary>
        public Image Image
        {
            get
            {
                return null;
            }
        }

        public string Name
        {
            get
            {
                return Resources.WizardName;
            }
            // Assignments are ignored, so Name always returns the resource string.
            set
            {
                ;
            }
        }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks
        {
            get;
            set;
        }

        /// <summary>
        /// Only CheckChanges writes this, and it only ever sets it to true, once any of the three
        /// named rows is found.
        /// </summary>
        public bool DataChanged
        {
            get;
            set;
        }

        public bool VisibleInToolBar
        {
            get
            {
                return false;
            }
        }

        #endregion // Public properties

        #region private vars

        private SelraTorFunctionBlock FB;

        /// <summary>
        /// Channel index read from the configuration in CheckConfig and compared in CheckChanges.
        /// If CheckConfig fails it stays at the default 0.
        /// </summary>
        private int oldSelectedValue;

        private string strFBName = Resources.FBName;

        private string strChannelName = Resources.ChannelName;

        /// <summary>
        /// The ';'-separated resource becomes the channel list handed to GUIHelper for filling the
        /// combo and for validation.
        /// </summary>
        private string[] strChannelValues = Resources.ChannelValues.Split(';');

        /// <summary>
        /// Empty list of fixed IOs, passed to CheckIoConfig.
        /// </summary>
        private string[] strFixedIOs = { };

        private string strCurLimitName = Resources.CurrentLimitValueName;

        private string strCurLimitTimeName = Resources.CurrentLimitTimeName;

        /// <summary>
        /// Set when loading has finished; enables the OK button
        /// </summary>
        private bool changedData = false;

        private string strInterfaceName;

        private System.ComponentModel.IContainer components = null;

        #endregion // private vars

        #region constructor

        public SelraTorFunctionBlockCatalogueWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Gives the channel combo the initial focus.
            this.cboChannelValue.Select();

            this.Text = strFBName + " - " + "Configuration";
            this.lblFBName.Text = strFBName;
            this.lblDescription.Text = Resources.Description;
        }

        #endregion // constructor

        #region form events

        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            // Holds the file name of the module that contains this type.
            strInterfaceName = System.IO.Path.GetFileName(this.GetType().Module.ScopeName);

            // With nothing selected there is nothing to edit, so the form closes at once.
            if (this.SelectedFunctionBlocks.Count == 0)
            {
                this.Close();
                return;
            }

            if (this.SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Logon
                                    , NORREFEN.Helper.GUI.HeaderImage.SearchInformation
                                    , "More than one network element selected!"
                                    , null
                                    , false
                                    , false);

                this.Close();
                
                return;
            }

            // Get current Netwerk Element
            FB = this.SelectedFunctionBlocks[0];

            // Query and Initialize HW - IP
            GUIHelper.InitializeIoData(this.Elements
                                        , FB
                                        , strChannelName
                                        , strChannelValues
                                        , ref this.cboChannelValue
                                        , ref this.lblInfos);



            // Ist Configurationdata Available?
            if(!CheckConfig())
            {
                // Missing or invalid settings only produce a warning; the dialog stays open with
                // whatever values GUIHelper put into the controls.
                CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Logon
                                    , NORREFEN.Helper.GUI.HeaderImage.SearchInformation
                                    , "No valid configuration data available!" + Environment.NewLine + "Please check the settings!"
                                    , null
                                    , false
                                    , false);
            }

            // Set only after loading. The ValueChanged events raised while CheckConfig preselects
            // the editors therefore run with this flag false and disable OK. OK becomes enabled
            // only when the user changes one of the three controls afterwards.
            this.changedData = true;
        }

        private void cboChannelValue_ValueChanged(object sender, EventArgs e)
        {
            // Shared by the combo and both numeric editors. SelectedIndex is -1 when nothing is
            // selected, for example when text is typed into the DropDown-style combo, and then OK
            // stays disabled.
            bool inputdata = this.changedData && this.cboChannelValue.SelectedIndex != -1;

            this.btnOk.Enabled = inputdata;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!this.CheckChanges())
            {
                System.Windows.Forms.MessageBox.Show("The configuration could not be applied!");

                return;
            }

            // Setting DialogResult on a modally shown form closes it and returns OK to the caller.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        #endregion // form events

        #region public methods

        /// <summary>
        /// Verify the configuration file before loading it into the structure editor
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public bool ValidateConfig(SelraTorElements input)
        {
            // Uses none of the form's controls, so the host can call it before the dialog is
            // shown. It checks the same names and channel list that the editors use.
            return GUIHelper.CheckIoConfig(input
                                            , strFBName
                                            , strChannelName
                                            , strChannelValues
                                            , strFixedIOs);
        }

        #endregion // public methods

        #region private methods

        /// <summary>
        /// Reads the block's setting rows, matching Name case-insensitively. The unboxing casts
        /// require the channel to be stored as long and both limits as double. If a name occurs
        /// twice, the later row wins.
        /// </summary>
        private bool CheckConfig()
        {
            // Current limit time
            double? iFrequency = null;

            // Current limit value
            double? iCutOff = null;

            // Channel
            long? itrChannelValue = null;
            bool retValue = false;

            // Load Configuration
            using (System.Data.DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(FB))
            {
                foreach (System.Data.DataRow row in dataTable.Rows)
                {
                    // ChannelName
                    if (string.Compare((String)row["Name"], strChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        itrChannelValue = (long)row["Value"];
                    }

                    // Current Limit Value
                    if (string.Compare((String)row["Name"], strCurLimitName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        iCutOff = (double)row["Value"];
                    }

                    // Current Limit Time
                    if (string.Compare((String)row["Name"], strCurLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        iFrequency = (double)row["Value"];
                    }
                }
            }

            // The stored channel must be a valid combo index. With 4 items, 3 selects the last
            // entry and 4 fails. A missing limit also fails, and in every failing case the editors
            // are left untouched.
            if (!itrChannelValue.HasValue
                || itrChannelValue >= this.cboChannelValue.Items.Count
                || !iCutOff.HasValue
                || !iFrequency.HasValue)
            {
                retValue = false;
            }
            else
            {
                // Get Index for Combobox
                cboChannelValue.SelectedIndex = (int)itrChannelValue;
                oldSelectedValue = (int)itrChannelValue;

                // The cut-off is truncated to an int, so 12.7 becomes 12. The editor accepts 0 to
                // 40 and two digits.
                this.touCutOff.Value = (int)iCutOff;
                this.touFrequency.Value = iFrequency.Value;
                retValue = true;
            }

            // Return

            return retValue;
        }

        private bool CheckChanges()
        {
            // Strips the display decorations to get the bare channel text, so "IP - 3 (ALREADY
            // USED)" becomes "3".
            String strChannelValue = ((String)this.cboChannelValue.Text).Replace("IP - ", String.Empty).Replace(" (ALREADY USED)", String.Empty);
            bool changedNameExist = false;
            bool isChanged = false;

            // Get Config Table
            System.Data.DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(FB);

            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                // ChannelName
                if (string.Compare((String)row["Name"], strChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Stores the index, not the text, as long, matching how CheckConfig reads it
                    // back.
                    row["Value"] = (long)this.cboChannelValue.SelectedIndex;
                    DataChanged = true;
                }


                // Current Limit Value
                if (string.Compare((String)row["Name"], strCurLimitName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Same int truncation as on load, stored as double so CheckConfig's cast still
                    // works.
                    row["Value"] = (double)(int)this.touCutOff.Value;
                    DataChanged = true;
                }

                // Current Limit Time
                if (string.Compare((String)row["Name"], strCurLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The frequency editor is of type Double with a range of 0 to 100, so its
                    // value is kept unrounded.
                    row["Value"] = (double)this.touFrequency.Value;
                    DataChanged = true;
                }
            }

            // Changed Network Element
            if(oldSelectedValue != cboChannelValue.SelectedIndex) { 
                isChanged = true;
            }
            else if (!FB.Name.Contains(strChannelValue))
            {
                // Even with an unchanged index, a name that does not contain the channel text,
                // such as "FB : 2" while channel "3" is chosen, triggers a rename.
                isChanged = true;
            }

            // The new name has the form strFBName + " : " + channel. RenameDesignBlock receives
            // the result of CreateDesignBlockName for it, not newName directly, and the rename is
            // skipped when the name is already equal.
            if (isChanged)
            {
                // Change Name
                String newName = strFBName + " : " + strChannelValue;

                // Changed Name
                changedNameExist = !string.Equals(FB.Name, newName);

                if (changedNameExist)
                {
                    // inform elements
                    this.Elements.RenameDesignBlock(this.FB, this.Elements.CreateDesignBlockName(newName));
                }
            }

            // update configuration
            if (DataChanged)
            {
                // The table from GetSettingDataTable was edited in place above. It is written back
                // only if at least one of the three rows was found.
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.FB, dataTable);
            }

            // Every path ends here with true.
            return true;
        }

        /// <summary>
        /// The components container holds ultraFormManager1, so disposing it also releases the form
        /// manager.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion // private methods

        #region Windows Forms Designer generated code

        private Infragistics.Win.Misc.UltraLabel lblChannelValue;
        private Infragistics.Win.Misc.UltraLabel lblCutOff;
        private Infragistics.Win.Misc.UltraLabel lblFrequency;
        private System.Windows.Forms.Panel pnlMain;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraGroupBox grpConfiguration;
        private Infragistics.Win.Misc.UltraLabel lblDescription;
        private Infragistics.Win.Misc.UltraGroupBox lblFBName;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _WizardPageControl_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _WizardPageControl_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _WizardPageControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea _WizardPageControl_Toolbars_Dock_Area_Top;
        /// <summary>
        /// The DropDown style allows free text, which leaves SelectedIndex at -1 and keeps OK
        /// disabled.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboChannelValue;
        private Infragistics.Win.Misc.UltraButton btnOk;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor touFrequency;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor touCutOff;
        private Infragistics.Win.Misc.UltraLabel lblInfos;


        /// <summary>
        /// Builds the layout from resources. It wires all three editors to
        /// cboChannelValue_ValueChanged, makes btnOk the accept button and btnCancel the cancel
        /// button, and hooks Load to the handler that reads the configuration.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            this.lblFBName = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.grpConfiguration = new Infragistics.Win.Misc.UltraGroupBox();
            this.cboChannelValue = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblChannelValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCutOff = new Infragistics.Win.Misc.UltraLabel();
            this.lblFrequency = new Infragistics.Win.Misc.UltraLabel();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.lblDescription = new Infragistics.Win.Misc.UltraLabel();
            this.touFrequency = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.touCutOff = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._WizardPageControl_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._WizardPageControl_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._WizardPageControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._WizardPageControl_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.lblInfos = new Infragistics.Win.Misc.UltraLabel();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lblFBName)).BeginInit();
            this.lblFBName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpConfiguration)).BeginInit();
            this.grpConfiguration.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboChannelValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.touCutOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.touFrequency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFBName
            // 
            this.lblFBName.Controls.Add(this.lblDescription);
            resources.ApplyResources(this.lblFBName, "lblFBName");
            this.lblFBName.Name = "lblFBName";
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.grpConfiguration);
            this.pnlMain.Controls.Add(this.btnOk);
            this.pnlMain.Controls.Add(this.lblFBName);
            this.pnlMain.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // grpConfiguration
            // 
            resources.ApplyResources(this.grpConfiguration, "grpConfiguration");
            this.grpConfiguration.Controls.Add(this.lblInfos);
            this.grpConfiguration.Controls.Add(this.touCutOff);
            this.grpConfiguration.Controls.Add(this.touFrequency);
            this.grpConfiguration.Controls.Add(this.cboChannelValue);
            this.grpConfiguration.Controls.Add(this.lblChannelValue);
            this.grpConfiguration.Controls.Add(this.lblCutOff);
            this.grpConfiguration.Controls.Add(this.lblFrequency);
            this.grpConfiguration.Name = "grpConfiguration";
            // 
            // cboChannelValue
            // 
            resources.ApplyResources(this.cboChannelValue, "cboChannelValue");
            this.cboChannelValue.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cboChannelValue.Name = "cboChannelValue";
            this.cboChannelValue.ValueChanged += new System.EventHandler(this.cboChannelValue_ValueChanged);
            // 
            // lblChannelValue
            // 
            resources.ApplyResources(this.lblChannelValue, "lblChannelValue");
            this.lblChannelValue.Name = "lblChannelValue";
            // 
            // lblCutOff
            // 
            resources.ApplyResources(this.lblCutOff, "lblCutOff");
            this.lblCutOff.Name = "lblCutOff";
            // 
            // lblFrequency
            // 
            resources.ApplyResources(this.lblFrequency, "lblFrequency");
            this.lblFrequency.Name = "lblFrequency";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.btnOk.Name = "btnOk";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblDescription
            // 
            appearance26.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lblDescription.Appearance = appearance26;
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // touFrequency
            // 
            appearance28.BackColor = System.Drawing.Color.White;
            this.touFrequency.Appearance = appearance28;
            this.touFrequency.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.touFrequency, "touFrequency");
            this.touFrequency.MaskInput = "nn";
            this.touFrequency.MaxValue = 100D;
            this.touFrequency.MinValue = 0D;
            this.touFrequency.Name = "touFrequency";
            this.touFrequency.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.touFrequency.PromptChar = ' ';
            this.touFrequency.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.touFrequency.SpinIncrement = 1D;
            this.touFrequency.ValueChanged += new System.EventHandler(this.cboChannelValue_ValueChanged);
            // 
            // touCutOff
            // 
            appearance25.BackColor = System.Drawing.Color.White;
            this.touCutOff.Appearance = appearance25;
            this.touCutOff.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.touCutOff, "touCutOff");
            this.touCutOff.MaskInput = "nn";
            this.touCutOff.MaxValue = 40D;
            this.touCutOff.MinValue = 0D;
            this.touCutOff.Name = "touCutOff";
            this.touCutOff.PromptChar = ' ';
            this.touCutOff.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.touCutOff.SpinIncrement = 1D;
            this.touCutOff.ValueChanged += new System.EventHandler(this.cboChannelValue_ValueChanged);
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // _WizardPageControl_Toolbars_Dock_Area_Right
            // 
            resources.ApplyResources(this._WizardPageControl_Toolbars_Dock_Area_Right, "_WizardPageControl_Toolbars_Dock_Area_Right");
            this._WizardPageControl_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WizardPageControl_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WizardPageControl_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._WizardPageControl_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WizardPageControl_Toolbars_Dock_Area_Right.FormManager = this.ultraFormManager1;
            this._WizardPageControl_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._WizardPageControl_Toolbars_Dock_Area_Right.Name = "_WizardPageControl_Toolbars_Dock_Area_Right";
            // 
            // _WizardPageControl_Toolbars_Dock_Area_Left
            // 
            resources.ApplyResources(this._WizardPageControl_Toolbars_Dock_Area_Left, "_WizardPageControl_Toolbars_Dock_Area_Left");
            this._WizardPageControl_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WizardPageControl_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WizardPageControl_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._WizardPageControl_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WizardPageControl_Toolbars_Dock_Area_Left.FormManager = this.ultraFormManager1;
            this._WizardPageControl_Toolbars_Dock_Area_Left.Name = "_WizardPageControl_Toolbars_Dock_Area_Left";
            // 
            // _WizardPageControl_Toolbars_Dock_Area_Bottom
            // 
            resources.ApplyResources(this._WizardPageControl_Toolbars_Dock_Area_Bottom, "_WizardPageControl_Toolbars_Dock_Area_Bottom");
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._WizardPageControl_Toolbars_Dock_Area_Bottom.Name = "_WizardPageControl_Toolbars_Dock_Area_Bottom";
            // 
            // _WizardPageControl_Toolbars_Dock_Area_Top
            // 
            resources.ApplyResources(this._WizardPageControl_Toolbars_Dock_Area_Top, "_WizardPageControl_Toolbars_Dock_Area_Top");
            this._WizardPageControl_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._WizardPageControl_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._WizardPageControl_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._WizardPageControl_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._WizardPageControl_Toolbars_Dock_Area_Top.FormManager = this.ultraFormManager1;
            this._WizardPageControl_Toolbars_Dock_Area_Top.InitialResizeAreaExtent = 8;
            this._WizardPageControl_Toolbars_Dock_Area_Top.Name = "_WizardPageControl_Toolbars_Dock_Area_Top";
            // 
            // lblInfos
            // 
            appearance27.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lblInfos.Appearance = appearance27;
            resources.ApplyResources(this.lblInfos, "lblInfos");
            this.lblInfos.Name = "lblInfos";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this._WizardPageControl_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._WizardPageControl_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._WizardPageControl_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this._WizardPageControl_Toolbars_Dock_Area_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lblFBName)).EndInit();
            this.lblFBName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpConfiguration)).EndInit();
            this.grpConfiguration.ResumeLayout(false);
            this.grpConfiguration.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboChannelValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.touCutOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.touFrequency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
