/*
 * Shows a modal dialog that edits the channel and two numeric settings of one selected function
 * block. On Load it checks that exactly one block is selected, fills the channel combo through
 * GUIHelper, and copies the block's setting table into the combo and two numeric editors. The OK
 * button can only become enabled once that load succeeded. On OK the editor values are written
 * back into the setting rows, the block is renamed after the chosen channel when needed, and the
 * table is stored back on the block. Callers must set SelectedFunctionBlocks and Elements before
 * showing the form, because Load reads both.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;

namespace NORREFEN.SelraTor.Designer
{
  public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
  {
    private string moduleName;
    private SelraTorFunctionBlock fb;
    /// <summary>
    /// Channel index read at load; OK compares it with the current selection to decide whether to
    /// rename the block.
    /// </summary>
    private int startSelectedIndex;
    private UltraGroupBox ultraGroupBox1;
    private UltraLabel lblChannel;
    private UltraLabel lblType;
    private UltraLabel label3;
    private UltraFormDockArea top;
    private UltraFormDockArea left;
    private UltraFormDockArea right;
    private UltraFormDockArea bottom;
    private UltraFormManager ultraFormManager1;
    private UltraGroupBox ultraGroupBoxIO;
    private UltraComboEditor comboIO;
    private UltraLabel label1;
    private UltraNumericEditor neTime;
    private UltraNumericEditor neValue;
    private UltraButton btnCancel;
    private UltraButton btnOk;
    private Panel ultraPanel1;
    private UltraLabel label2;
    private IContainer components = (IContainer) null;

    public string ConfigurationFileName { get; set; }

    public string Description => LocalizedStrings.WizardDescription;

    public SelraTorElements Elements { get; set; }

    public Image Image => (Image) null;

    public string Name
    {
      get => LocalizedStrings.WizardName;
      set
      {
      }
    }

    public System.Collections.Generic.List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

    public bool DataChanged { get; set; }

    public bool VisibleInToolBar => false;

    private string _fbName = LocalizedStrings.FBName;
    private string _channelName = LocalizedStrings.ChannelName;
    /// <summary>
    /// Semicolon-separated list split into one entry per channel value, e.g. "A;B" gives two
    /// entries.
    /// </summary>
    private string[] _ioValues = LocalizedStrings.ChannelValues.Split(';');
    private string[] _columnNames = new string[0];
    private string _currentLimitValueName = LocalizedStrings.CurrentLimitValueName;
    private string _currentLimitTimeName = LocalizedStrings.CurrentLimitTimeName;
    /// <summary>
    /// Becomes true only after the stored settings loaded; comboIO_ValueChanged reads it to gate
    /// the OK button.
    /// </summary>
    private bool _ok = false;

    public SelraTorFunctionBlockCatalogueWizard()
    {
      this.InitializeComponent();
        this.comboIO.Select();
      this.Text = this._fbName + " Configurator";
      this.ultraGroupBoxIO.Text = this._fbName;
      this.label2.Text = LocalizedStrings.Description;
    }

    private void wizardForm_Load(object sender, EventArgs e)
    {
      // Count is read directly, so a null SelectedFunctionBlocks throws here.
      bool multipleSelected = SelectedFunctionBlocks.Count > 1;
      this.moduleName = Path.GetFileName(this.GetType().Module.ScopeName);
      if (SelectedFunctionBlocks.Count == 0)
      {
        CustomMessageBox.Show(WindowType.OK, HeaderImage.INFORMATION, "Select a Function Block before you continue...");
        this.Close();
      }
      else if (multipleSelected)
      {
        CustomMessageBox.Show(WindowType.OK, HeaderImage.INFORMATION, "Please select only one Function Block" + Environment.NewLine + "for this wizard and try again.");
        this.Close();
      }
      else
      {
        this.fb = this.SelectedFunctionBlocks[0];
        // The combo and label are passed by ref to the helper, which fills the channel choices
        // before the stored index is applied.
        GUIHelper.InitializeIoData(this.Elements, this.fb, this._channelName, this._ioValues, ref this.comboIO, ref this.label1);
        // On failure _ok stays false, so the OK button cannot be enabled and only Cancel leaves
        // the dialog.
        if (!this.InitializeLoadWizardValues())
          return;
        this._ok = true;
      }
    }

    /// <summary>
    /// All three editors' ValueChanged events route here; SelectedIndex -1 means no channel is
    /// chosen.
    /// </summary>
    private void comboIO_ValueChanged(object sender, EventArgs e) => this.btnOk.Enabled = this._ok && this.comboIO.SelectedIndex != -1;

    private void btnOK_Click(object sender, EventArgs e)
    {
      bool saved = this.ValidateWizardValues();
      if (saved)
      {
        this.DialogResult = DialogResult.OK;
      }
      else
      {
        MessageBox.Show("The Config cannot be saved with the selected settings.");
      }
    }

    /// <summary>
    /// Checks a configuration with the same function block name, channel name and channel values
    /// that fill the combo.
    /// </summary>
    public bool ValidateConfig(SelraTorElements input) => GUIHelper.CheckIoConfig(input, this._fbName, this._channelName, this._ioValues, this._columnNames);

    /// <summary>
    /// Matches rows by Name, ignoring case. Returns false when the channel row is missing, when its
    /// index is beyond the combo items, or when the value setting is missing; the time setting is
    /// optional. With 4 items, a stored channel of 4 fails because 4 &gt;= 4.
    /// </summary>
    private bool InitializeLoadWizardValues()
    {
      long? channelIndex = new long?();
      double? timeSetting = new double?();
      double? valueSetting = new double?();
      // The casts unbox row["Value"], so a stored type other than exactly long or double throws
      // InvalidCastException.
      using (DataTable settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.fb))
      {
        foreach (DataRow row in settingDataTable.Rows)
        {
          if (string.Compare((string) row["Name"], this._channelName, StringComparison.OrdinalIgnoreCase) == 0)
            channelIndex = new long?((long) row["Value"]);
          else if (string.Compare((string) row["Name"], this._currentLimitValueName, StringComparison.OrdinalIgnoreCase) == 0)
            timeSetting = new double?((double) row["Value"]);
          else if (string.Compare((string) row["Name"], this._currentLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
            valueSetting = new double?((double) row["Value"]);
        }
      }
      if (!channelIndex.HasValue || channelIndex.Value >= (long) this.comboIO.Items.Count || !valueSetting.HasValue)
        return false;
      this.comboIO.SelectedIndex = this.startSelectedIndex = (int) channelIndex.Value;
      this.neValue.Value = (object) valueSetting;
      if (timeSetting.HasValue)
        this.neTime.Value = (object) (int) timeSetting.Value;
      return true;
    }

    private bool ValidateWizardValues()
    {
      // Not disposed, because the same table is handed to SetSettingPipeString below.
      DataTable settingDataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.fb);
      foreach (DataRow row in settingDataTable.Rows)
      {
        if (string.Compare((string) row["Name"], this._channelName, StringComparison.OrdinalIgnoreCase) == 0)
        {
          row["Value"] = (object) (long) this.comboIO.SelectedIndex;
          this.DataChanged = true;
        }
        else if (string.Compare((string) row["Name"], this._currentLimitValueName, StringComparison.OrdinalIgnoreCase) == 0)
        {
          row["Value"] = (object) (double) (int) this.neTime.Value;
          this.DataChanged = true;
        }
        else if (string.Compare((string) row["Name"], this._currentLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
        {
          row["Value"] = (object) (double) this.neValue.Value;
          this.DataChanged = true;
        }
      }
      // Strips the list markers, e.g. "- Ch 2 (ALREADY USED)" becomes "Ch 2".
      string text = this.comboIO.Text.Replace("- ", string.Empty).Replace(" (ALREADY USED)", string.Empty);
      // Contains is a substring test, so "Ch 1" is found in "FB Ch 10" and no rename happens while
      // the index is unchanged.
      if (this.startSelectedIndex != this.comboIO.SelectedIndex || !((DesignBlock) this.fb).Name.Contains(text))
      {
        string blockName = this._fbName + " " + text;
        // The name returned by CreateDesignBlockName is the one applied, not blockName itself.
        if (!string.Equals(((DesignBlock) this.fb).Name, blockName))
          this.Elements.RenameDesignBlock(this.fb, this.Elements.CreateDesignBlockName(blockName));
      }
      // DataChanged is set whenever a matching row exists, not only when its value differs.
      if (this.DataChanged)
        SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.fb, settingDataTable);
      return true;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// neValue is a double limited to 0–100 and neTime is limited to 0–15. Cancel carries
    /// DialogResult.Cancel, while OK carries none, so btnOK_Click decides whether the dialog
    /// closes.
    /// </summary>
    private void InitializeComponent()
    {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.components = new System.ComponentModel.Container();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.neValue = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lblType = new Infragistics.Win.Misc.UltraLabel();
            this.neTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.label3 = new Infragistics.Win.Misc.UltraLabel();
            this.comboIO = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblChannel = new Infragistics.Win.Misc.UltraLabel();
            this.top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ultraGroupBoxIO = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOk = new Infragistics.Win.Misc.UltraButton();
            this.ultraPanel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.neTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboIO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxIO)).BeginInit();
            this.ultraGroupBoxIO.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Controls.Add(this.comboIO);
            this.ultraGroupBox1.Controls.Add(this.neValue);
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Controls.Add(this.lblChannel);
            this.ultraGroupBox1.Controls.Add(this.lblType);
            this.ultraGroupBox1.Controls.Add(this.neTime);
            this.ultraGroupBox1.Controls.Add(this.label3);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // neValue
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.neValue.Appearance = appearance1;
            this.neValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.neValue, "neValue");
            this.neValue.MaskInput = "nnnnnMA";
            this.neValue.MaxValue = 100D;
            this.neValue.MinValue = 0D;
            this.neValue.Name = "neValue";
            this.neValue.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.neValue.PromptChar = ' ';
            this.neValue.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.neValue.SpinIncrement = 1D;
            this.neValue.ValueChanged += new System.EventHandler(this.comboIO_ValueChanged);
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // neTime
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.neTime.Appearance = appearance3;
            this.neTime.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.neTime, "neTime");
            this.neTime.MaskInput = "nnnnnM";
            this.neTime.MaxValue = 15;
            this.neTime.MinValue = 0D;
            this.neTime.Name = "neTime";
            this.neTime.PromptChar = ' ';
            this.neTime.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.neTime.SpinIncrement = 1D;
            this.neTime.ValueChanged += new System.EventHandler(this.comboIO_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboIO
            // 
            this.comboIO.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            resources.ApplyResources(this.comboIO, "comboIO");
            this.comboIO.Name = "comboIO";
            this.comboIO.ValueChanged += new System.EventHandler(this.comboIO_ValueChanged);
            // 
            // lblChannel
            // 
            resources.ApplyResources(this.lblChannel, "lblChannel");
            this.lblChannel.Name = "lblChannel";
            // 
            // top
            // 
            this.top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            resources.ApplyResources(this.top, "top");
            this.top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.top.ForeColor = System.Drawing.SystemColors.ControlText;
            this.top.FormManager = this.ultraFormManager1;
            this.top.InitialResizeAreaExtent = 8;
            this.top.Name = "top";
            // 
            // bottom
            // 
            this.bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            resources.ApplyResources(this.bottom, "bottom");
            this.bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bottom.FormManager = this.ultraFormManager1;
            this.bottom.InitialResizeAreaExtent = 8;
            this.bottom.Name = "bottom";
            // 
            // right
            // 
            this.right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            resources.ApplyResources(this.right, "right");
            this.right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.right.ForeColor = System.Drawing.SystemColors.ControlText;
            this.right.FormManager = this.ultraFormManager1;
            this.right.InitialResizeAreaExtent = 8;
            this.right.Name = "right";
            // 
            // left
            // 
            this.left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            resources.ApplyResources(this.left, "left");
            this.left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.left.ForeColor = System.Drawing.SystemColors.ControlText;
            this.left.FormManager = this.ultraFormManager1;
            this.left.Name = "left";
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // ultraGroupBoxIO
            // 
            resources.ApplyResources(this.ultraGroupBoxIO, "ultraGroupBoxIO");
            this.ultraGroupBoxIO.Controls.Add(this.label2);
            this.ultraGroupBoxIO.Name = "ultraGroupBoxIO";
            // 
            // label1
            // 
            appearance4.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.label1.Appearance = appearance4;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.label2.Appearance = appearance2;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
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
            this.btnOk.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // ultraPanel1
            // 
            this.ultraPanel1.Controls.Add(this.ultraGroupBoxIO);
            this.ultraPanel1.Controls.Add(this.ultraGroupBox1);
            this.ultraPanel1.Controls.Add(this.btnOk);
            this.ultraPanel1.Controls.Add(this.btnCancel);
            this.ultraPanel1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.ultraPanel1, "ultraPanel1");
            this.ultraPanel1.Name = "ultraPanel1";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.ultraPanel1);
            this.Controls.Add(this.top);
            this.Controls.Add(this.bottom);
            this.Controls.Add(this.right);
            this.Controls.Add(this.left);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.wizardForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.neValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.neTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboIO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBoxIO)).EndInit();
            this.ultraGroupBoxIO.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

    }
  }
}
