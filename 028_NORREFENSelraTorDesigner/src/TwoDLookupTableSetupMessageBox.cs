/*
 * Builds the table size dialog: two spin boxes for columns and rows, each limited to whole values
 * from 1 to 256, inside a group box on a fill panel. OK and Cancel buttons sit on the panel, and
 * an Infragistics form manager draws the docked frame areas. Layout and text come from the form's
 * resources. Enter triggers OK, whose click handler decides whether to close. Escape or Cancel
 * closes with DialogResult.Cancel and skips validation.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinEditors;
using System;

namespace NORREFEN.SelraTor.Designer
{
    public partial class TwoDLookupTableSetupMessageBox : Form
    {
        #region Metadata
        private Panel SelraTorFunctionBlockCatalogueWizard_Fill_Panel;
        private UltraButton btnOK;
        private UltraButton btnCancel;
        private UltraFormManager ultraFormManager;
        private UltraFormDockArea _TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left;
        private UltraFormDockArea _TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right;
        private UltraFormDockArea _TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top;
        private UltraFormDockArea _TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom;
        private UltraGroupBox ultraGroupBox1;
        private UltraLabel ultraLabel2;
        private NumericUpDown nudColumns;
        private NumericUpDown nudRows;
        private UltraLabel ultraLabel1;

        /// <summary>
        /// decimal.ToInt32 truncates any fraction toward zero. The spin boxes keep both values
        /// between 1 and 256.
        /// </summary>
        internal int Columns { get { return decimal.ToInt32(nudColumns.Value); } }
        internal int Rows { get { return decimal.ToInt32(nudRows.Value); } }

        #endregion


        #region auto generated code
        /// <summary>
        /// The designer variable that is used to support the visual designer.
        /// It is used to store zero or more objects that implement the <see cref="T:System.ComponentModel.IComponent" /> interface.
        /// </summary>
        private IContainer components = null;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The form manager was created with components, so disposing the container releases
            // that manager too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TwoDLookupTableSetupMessageBox));
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.nudColumns = new System.Windows.Forms.NumericUpDown();
            this.nudRows = new System.Windows.Forms.NumericUpDown();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.ultraGroupBox1);
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.btnCancel);
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Controls.Add(this.btnOK);
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel, "SelraTorFunctionBlockCatalogueWizard_Fill_Panel");
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.Name = "SelraTorFunctionBlockCatalogueWizard_Fill_Panel";
            this.ultraGroupBox1.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox1.Controls.Add(this.nudColumns);
            this.ultraGroupBox1.Controls.Add(this.nudRows);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel1);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
            this.ultraLabel2.Name = "ultraLabel2";
            resources.ApplyResources(this.nudColumns, "nudColumns");
            this.nudColumns.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudColumns.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudColumns.Name = "nudColumns";
            this.nudColumns.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            resources.ApplyResources(this.nudRows, "nudRows");
            this.nudRows.Maximum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.nudRows.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudRows.Name = "nudRows";
            this.nudRows.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.ButtonOK_Click);
            this.ultraFormManager.Form = this;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left, "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left");
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left.Name = "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left";
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right, "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right");
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right.Name = "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right";
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager;
            resources.ApplyResources(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top, "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top");
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top.Name = "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top";
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager;
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom, "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom");
            this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom.Name = "_TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom";
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel);
            this.Controls.Add(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Left);
            this.Controls.Add(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Right);
            this.Controls.Add(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Top);
            this.Controls.Add(this._TwoDTableSetupMessageBox_UltraFormManager_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TwoDLookupTableSetupMessageBox";
            this.ShowIcon = false;
            this.SelraTorFunctionBlockCatalogueWizard_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
