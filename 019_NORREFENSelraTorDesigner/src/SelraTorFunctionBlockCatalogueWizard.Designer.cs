using System;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.Designer
{
    partial class SelraTorFunctionBlockCatalogueWizard
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();

            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            this.panelConfig = new System.Windows.Forms.Panel();
            this.OKCancelButton = new Infragistics.Win.Misc.UltraButton();
            this.okbutton = new Infragistics.Win.Misc.UltraButton();
            this.groupBoxSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.NumericSpeed = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.NumericSpeedSign = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.NumericSpeedCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.NumericSpeedSignCombo = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblInfoNegativeSpeed = new Infragistics.Win.Misc.UltraLabel();
            this.lblInfoSpeedLimit = new Infragistics.Win.Misc.UltraLabel();
            this.labelCustomDataInfo = new Infragistics.Win.Misc.UltraLabel();
            this.labelCustomDataInfo2 = new Infragistics.Win.Misc.UltraLabel();
            this.labelChannel = new Infragistics.Win.Misc.UltraLabel();
            this.groupBoxConfig = new Infragistics.Win.Misc.UltraGroupBox();
            this.labelInfo = new Infragistics.Win.Misc.UltraLabel();
            this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager();
            this.dock_area_left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.dock_area_right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.dock_area_top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.dock_area_bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeedSign)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeedCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeedSignCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
            this.panelConfig.SuspendLayout();
            this.groupBoxConfig.SuspendLayout();
            this.groupBoxSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelConfig
            // 
            resources.ApplyResources(this.panelConfig, "panelConfig");
            this.panelConfig.Controls.Add(this.OKCancelButton);
            this.panelConfig.Controls.Add(this.okbutton);
            this.panelConfig.Controls.Add(this.groupBoxSettings);
            this.panelConfig.Controls.Add(this.groupBoxConfig);
            this.panelConfig.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelConfig.Name = "panelConfig";
            // 
            // OKCancelButton
            // 
            resources.ApplyResources(this.OKCancelButton, "OKCancelButton");
            this.OKCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.OKCancelButton.Name = "OKCancelButton";
            // 
            // okbutton
            // 
            resources.ApplyResources(this.okbutton, "okbutton");
            this.okbutton.Name = "okbutton";
            this.okbutton.Click += new System.EventHandler(this.okbutton_Click);
            // 
            // groupBoxSettings
            // 
            resources.ApplyResources(this.groupBoxSettings, "groupBoxSettings");
            this.groupBoxSettings.Controls.Add(this.NumericSpeed);
            this.groupBoxSettings.Controls.Add(this.NumericSpeedSign);
            this.groupBoxSettings.Controls.Add(this.NumericSpeedCombo);
            this.groupBoxSettings.Controls.Add(this.NumericSpeedSignCombo);
            this.groupBoxSettings.Controls.Add(this.lblInfoNegativeSpeed);
            this.groupBoxSettings.Controls.Add(this.lblInfoSpeedLimit);
            this.groupBoxSettings.Controls.Add(this.labelCustomDataInfo);
            this.groupBoxSettings.Controls.Add(this.labelCustomDataInfo2);
            this.groupBoxSettings.Controls.Add(this.labelChannel);
            this.groupBoxSettings.Name = "groupBoxSettings";
            // 
            // NumericSpeed
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.NumericSpeed.Appearance = appearance1;
            this.NumericSpeed.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.NumericSpeed, "NumericSpeed");
            this.NumericSpeed.MaskInput = "nnn";
            this.NumericSpeed.MaxValue = 100d;
            this.NumericSpeed.MinValue = 0d;
            this.NumericSpeed.Name = "NumericSpeed";
            this.NumericSpeed.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.NumericSpeed.PromptChar = ' ';
            this.NumericSpeed.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.NumericSpeed.SpinIncrement = 1d;
            this.NumericSpeed.ValueChanged += new System.EventHandler(this.okbuttonState);
            // 
            // NumericSpeedSign
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.NumericSpeedSign.Appearance = appearance4;
            this.NumericSpeedSign.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.NumericSpeedSign, "NumericSpeedSign");
            this.NumericSpeedSign.MaskInput = "nn";
            this.NumericSpeedSign.MaxValue = 25;
            this.NumericSpeedSign.MinValue = 0d;
            this.NumericSpeedSign.Name = "NumericSpeedSign";
            this.NumericSpeedSign.PromptChar = ' ';
            this.NumericSpeedSign.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.NumericSpeedSign.SpinIncrement = 1d;
            this.NumericSpeedSign.ValueChanged += new System.EventHandler(this.okbuttonState);
            // 
            // NumericSpeedCombo
            // 
            resources.ApplyResources(this.NumericSpeedCombo, "NumericSpeedCombo");
            this.NumericSpeedCombo.Name = "NumericSpeedCombo";
            this.NumericSpeedCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.NumericSpeedCombo.ValueChanged += new System.EventHandler(this.NumericSpeedCombo_ValueChanged);
            // 
            // NumericSpeedSignCombo
            // 
            resources.ApplyResources(this.NumericSpeedSignCombo, "NumericSpeedSignCombo");
            this.NumericSpeedSignCombo.Name = "NumericSpeedSignCombo";
            this.NumericSpeedSignCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.NumericSpeedSignCombo.ValueChanged += new System.EventHandler(this.NumericSpeedSignCombo_ValueChanged);
            // 
            // lblInfoNegativeSpeed
            // 
            resources.ApplyResources(this.lblInfoNegativeSpeed, "lblInfoNegativeSpeed");
            this.lblInfoNegativeSpeed.Name = "lblInfoNegativeSpeed";
            // 
            // lblInfoSpeedLimit
            // 
            resources.ApplyResources(this.lblInfoSpeedLimit, "lblInfoSpeedLimit");
            this.lblInfoSpeedLimit.Name = "lblInfoSpeedLimit";
            // 
            // labelCustomDataInfo
            // 
            appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.labelCustomDataInfo.Appearance = appearance3;
            resources.ApplyResources(this.labelCustomDataInfo, "labelCustomDataInfo");
            this.labelCustomDataInfo.Name = "labelCustomDataInfo";
            // 
            // labelCustomDataInfo2
            // 
            resources.ApplyResources(this.labelCustomDataInfo2, "labelCustomDataInfo2");
            this.labelCustomDataInfo2.Name = "labelCustomDataInfo2";
            // 
            // labelChannel
            // 
            resources.ApplyResources(this.labelChannel, "labelChannel");
            this.labelChannel.Name = "labelChannel";
            // 
            // groupBoxConfig
            // 
            resources.ApplyResources(this.groupBoxConfig, "groupBoxConfig");
            this.groupBoxConfig.Controls.Add(this.labelInfo);
            this.groupBoxConfig.Name = "groupBoxConfig";
            // 
            // labelInfo
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.labelInfo.Appearance = appearance2;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            // 
            // ultraFormManager1
            // 
            this.ultraFormManager1.Form = this;
            // 
            // dock_area_left
            // 
            this.dock_area_left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.dock_area_left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.dock_area_left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.dock_area_left.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dock_area_left.FormManager = this.ultraFormManager1;
            this.dock_area_left.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.dock_area_left, "dock_area_left");
            this.dock_area_left.Name = "dock_area_left";
            // 
            // dock_area_right
            // 
            this.dock_area_right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.dock_area_right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.dock_area_right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.dock_area_right.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dock_area_right.FormManager = this.ultraFormManager1;
            this.dock_area_right.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.dock_area_right, "dock_area_right");
            this.dock_area_right.Name = "dock_area_right";
            // 
            // dock_area_top
            // 
            this.dock_area_top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.dock_area_top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.dock_area_top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.dock_area_top.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dock_area_top.FormManager = this.ultraFormManager1;
            resources.ApplyResources(this.dock_area_top, "dock_area_top");
            this.dock_area_top.Name = "dock_area_top";
            // 
            // dock_area_bottom
            // 
            this.dock_area_bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.dock_area_bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.dock_area_bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.dock_area_bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dock_area_bottom.FormManager = this.ultraFormManager1;
            this.dock_area_bottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.dock_area_bottom, "dock_area_bottom");
            this.dock_area_bottom.Name = "dock_area_bottom";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.okbutton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.OKCancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panelConfig);
            this.Controls.Add(this.dock_area_left);
            this.Controls.Add(this.dock_area_right);
            this.Controls.Add(this.dock_area_top);
            this.Controls.Add(this.dock_area_bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.valuesSelection);
            this.panelConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxConfig)).EndInit();
            this.groupBoxConfig.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSettings)).EndInit();
            this.groupBoxSettings.ResumeLayout(false);
            this.groupBoxSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeedSign)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeedCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NumericSpeedSignCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #region New implemented since Infragistics..
        private Panel panelConfig;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea dock_area_left;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea dock_area_right;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea dock_area_top;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea dock_area_bottom;
        private Infragistics.Win.Misc.UltraLabel labelInfo;

        private Infragistics.Win.Misc.UltraGroupBox groupBoxConfig;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxSettings;
        private Infragistics.Win.Misc.UltraButton OKCancelButton;
        private Infragistics.Win.Misc.UltraButton okbutton;

        private Infragistics.Win.UltraWinEditors.UltraNumericEditor NumericSpeed;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor NumericSpeedSign;

        private Infragistics.Win.Misc.UltraLabel lblInfoNegativeSpeed;
        private Infragistics.Win.Misc.UltraLabel lblInfoSpeedLimit;

        private Infragistics.Win.UltraWinEditors.UltraComboEditor NumericSpeedCombo;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor NumericSpeedSignCombo;

        private Infragistics.Win.Misc.UltraLabel labelCustomDataInfo;
        private Infragistics.Win.Misc.UltraLabel labelCustomDataInfo2;
        private Infragistics.Win.Misc.UltraLabel labelChannel;
        #endregion
    }
}
