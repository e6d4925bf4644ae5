using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace NORREFEN.SelraTor.Designer
{
  public partial class SelraTorFunctionBlockCatalogueWizard
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel tempPanel;

    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor _myChoice;
    private Infragistics.Win.Misc.UltraButton cancelButton;
    private Infragistics.Win.Misc.UltraButton OKButton;
    private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinForm.UltraFormDockArea _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom;
    private Infragistics.Win.Misc.UltraLabel _title;

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        this.tempPanel = new System.Windows.Forms.Panel();
        this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
        this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
        this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
        this._myChoice = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
        this.cancelButton = new Infragistics.Win.Misc.UltraButton();
        this.OKButton = new Infragistics.Win.Misc.UltraButton();
        this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
        this._title = new Infragistics.Win.Misc.UltraLabel();
         this.tempPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
        this.ultraGroupBox2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
        this.ultraGroupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this._myChoice)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
        this.SuspendLayout();
        // 
        // tempPanel
        // 
        this.tempPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
        this.tempPanel.Controls.Add(this._title);
        this.tempPanel.Controls.Add(this.ultraGroupBox2);
        this.tempPanel.Controls.Add(this.ultraGroupBox1);
        this.tempPanel.Controls.Add(this.cancelButton);
        this.tempPanel.Controls.Add(this.OKButton);
        this.tempPanel.Location = new System.Drawing.Point(5, 31);
        this.tempPanel.Name = "TempPanel";
        this.tempPanel.Size = new System.Drawing.Size(518, 242);
        this.tempPanel.TabIndex = 0;
        // 
        // ultraGroupBox2
        // 
        this.ultraGroupBox2.ContentAreaAppearance.BackColor = System.Drawing.SystemColors.Info;
        this.ultraGroupBox2.ContentAreaAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
        this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
        this.ultraGroupBox2.Location = new System.Drawing.Point(13, 159);
        this.ultraGroupBox2.Name = "ultraGroupBox2";
        this.ultraGroupBox2.Size = new System.Drawing.Size(494, 48);
        this.ultraGroupBox2.TabIndex = 4;

        // 
        // ultraLabel1
        // 
        this.ultraLabel1.AutoSize = true;
        this.ultraLabel1.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
        this.ultraLabel1.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
        this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ultraLabel1.ForeColor = System.Drawing.Color.Black;
        this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
        this.ultraLabel1.Name = "ultraLabel1";
        this.ultraLabel1.Size = new System.Drawing.Size(492, 46);
        this.ultraLabel1.TabIndex = 2;
        this.ultraLabel1.UseAppStyling = false;
        this.ultraLabel1.Text = $"Version: {mRelease}";

        // 
        // ultraGroupBox1
        // 
        this.ultraGroupBox1.ContentAreaAppearance.BackColor = System.Drawing.Color.White;
        this.ultraGroupBox1.ContentAreaAppearance.BorderAlpha = Infragistics.Win.Alpha.Transparent;
        this.ultraGroupBox1.Controls.Add(this._myChoice);
        this.ultraGroupBox1.Location = new System.Drawing.Point(13, 12);
        this.ultraGroupBox1.Name = "ultraGroupBoxChoice";
        this.ultraGroupBox1.Size = new System.Drawing.Size(494, 141);
        this.ultraGroupBox1.TabIndex = 3;
        this.ultraGroupBox1.Padding = new Padding(5, 5, 5, 5);
        // 
        // _myChoice
        // 
        this._myChoice.Location = new System.Drawing.Point(5, 5);
        this._myChoice.Margin = new Padding(3, 13, 3, 3);
        this._myChoice.Name = "_myChoice";
        this._myChoice.Size = new System.Drawing.Size(484, 131);
        this._myChoice.TabIndex = 0;
        this._myChoice.SelectionChanged += new System.EventHandler(this.OnFunctionBlockSelectionChanged);
        this._myChoice.DoubleClick += new System.EventHandler(this.OnDoubleClickFunctionBlock);
        // 
        // CancelButton
        // 
        this.cancelButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(433, 211);
        this.cancelButton.Name = "CancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 25);
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = "Cancel";
        // 
        // OKButton
        // 
        this.OKButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
        this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.OKButton.Enabled = false;
        this.OKButton.Location = new System.Drawing.Point(347, 211);
        this.OKButton.Name = "OKButton";
        this.OKButton.Size = new System.Drawing.Size(75, 25);
        this.OKButton.TabIndex = 0;
        this.OKButton.Text = "OK";
        // 
        // ultraFormManager1
        // 
        this.ultraFormManager1.Form = this;
        this.ultraFormManager1.FormStyleSettings.Style = Infragistics.Win.UltraWinForm.UltraFormStyle.Office2010;
        // 
        // _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left
        // 
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.AccessibleName = "BottomDockArea";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.Name = "_NORREFEN_SelraTor_Designer_SelraTorErrorConfigurationWizard_Toolbars_Dock_Area_Left";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(5, 280);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left.FormManager = this.ultraFormManager1;
        // 
        // _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right
        // 
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.AccessibleName = "RightDockArea";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(523, 0);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.Name = "_NORREFEN_SelraTor_Designer_SelraTorErrorConfigurationWizard_Toolbars_Dock_Area_Right";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(5, 280);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right.FormManager = this.ultraFormManager1;
        // 
        // _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top
        // 
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.AccessibleName = "TopDockArea";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.Name = "_NORREFEN_SelraTor_Designer_SelraTorErrorConfigurationWizard_Toolbars_Dock_Area_Top";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(528, 0);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top.FormManager = this.ultraFormManager1;
        // 
        // _NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom
        // 
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.AccessibleName = "BottomDockArea";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 308);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.Name = "_NORREFEN_SelraTor_Designer_SelraTorErrorConfigurationWizard_Toolbars_Dock_Area_Bottom";
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(528, 0);
        this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
        // 
        // _title
        // 
        this._title.AutoSize = true;
        this._title.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
        this._title.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
        BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(255)))), ((int)(((byte)(229)))));
        Font = new System.Drawing.Font("Arial", 12f, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
        this._title.ForeColor = System.Drawing.Color.Black;
        this._title.Location = new System.Drawing.Point(12, 14);
        this._title.Name = "ultraLabel2";
        this._title.Size = new System.Drawing.Size(496, 18);
        this._title.TabIndex = 0;
        this._title.UseAppStyling = false;
// 
// SelraTorFunctionBlockCatalogueWizard
// 
this.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right));
this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
this.ClientSize = new System.Drawing.Size(528, 308);
this.Controls.Add(this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Left);
this.Controls.Add(this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Right);
this.Controls.Add(this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Bottom);
this.Controls.Add(this._NORREFEN_SelraTor_Designer_Wizard_SelraTorFunctionBlockCatalogueWizard_Toolbars_Dock_Area_Top);
this.Controls.Add(this.tempPanel);
this.Dock = DockStyle.None;
this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
this.Location = new System.Drawing.Point(0, 0);
this.Name = "SelraTorFunctionBlockCatalogueWizard";
this.ShowIcon = false;
this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
this.Text = "New function to Catalogue";
this.tempPanel.ResumeLayout(false);
this.tempPanel.PerformLayout();
((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
this.ultraGroupBox2.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
this.ultraGroupBox1.ResumeLayout(false);
((System.ComponentModel.ISupportInitialize)(this._myChoice)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
this.ResumeLayout(false);
}
#endregion
}
}
