using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;

namespace NORREFEN.SelraTor.Designer
{
    partial class SelraTorFunctionBlockCatalogueWizard
    {
        #region Private Methods.

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ultraFormManager = new UltraFormManager(components);
            ultraFormDockAreaLeft = new UltraFormDockArea();
            ultraFormDockAreaRight = new UltraFormDockArea();
            ultraFormDockAreaBottom = new UltraFormDockArea();
            ultraFormDockAreaTop = new UltraFormDockArea();
            ultraLabelDescription = new UltraLabel();
            btCancel = new UltraButton();
            btOk = new UltraButton();
            ucFunctionBlockDescription = new UltraLabel();
            ultraGroupBoxFbName = new UltraGroupBox();
            comboBoxChannelValue = new UltraComboEditor();
            ucFunctionBlockName = new UltraLabel();
            ultraGroupBoxContent = new UltraGroupBox();
            panelSettings = new Panel();
            ((ISupportInitialize)ultraFormManager).BeginInit();
            panelSettings.SuspendLayout();
            ((ISupportInitialize)ultraGroupBoxFbName).BeginInit();
            ultraGroupBoxFbName.SuspendLayout();
            ((ISupportInitialize)comboBoxChannelValue).BeginInit();
            ((ISupportInitialize)ultraGroupBoxContent).BeginInit();
            ultraGroupBoxContent.SuspendLayout();
            SuspendLayout();
            // 
            // ultraFormManager
            // 
            ultraFormManager.Form = this;
            // 
            // ultraFormDockAreaLeft
            // 
            resources.ApplyResources(ultraFormDockAreaLeft, "ultraFormDockAreaLeft");
            ultraFormDockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
            ultraFormDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            ultraFormDockAreaLeft.DockedPosition = DockedPosition.Left;
            ultraFormDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            ultraFormDockAreaLeft.FormManager = ultraFormManager;
            ultraFormDockAreaLeft.Name = "ultraFormDockAreaLeft";
            Controls.Add(ultraFormDockAreaLeft);
            Controls.Add(ultraFormDockAreaTop);
            // 
            // ultraFormDockAreaRight
            // 
            resources.ApplyResources(ultraFormDockAreaRight, "ultraFormDockAreaRight");
            ultraFormDockAreaRight.AccessibleRole = AccessibleRole.Grouping;
            ultraFormDockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            ultraFormDockAreaRight.DockedPosition = DockedPosition.Right;
            ultraFormDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            ultraFormDockAreaRight.FormManager = ultraFormManager;
            ultraFormDockAreaRight.InitialResizeAreaExtent = 8;
            ultraFormDockAreaRight.Name = "ultraFormDockAreaRight";
            Controls.Add(ultraFormDockAreaRight);
            // 
            // ultraFormDockAreaBottom
            // 
            ultraFormDockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
            ultraFormDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            ultraFormDockAreaBottom.DockedPosition = DockedPosition.Bottom;
            resources.ApplyResources(ultraFormDockAreaBottom, "ultraFormDockAreaBottom");
            ultraFormDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            ultraFormDockAreaBottom.FormManager = ultraFormManager;
            ultraFormDockAreaBottom.InitialResizeAreaExtent = 8;
            ultraFormDockAreaBottom.Name = "ultraFormDockAreaBottom";
            Controls.Add(ultraFormDockAreaBottom);
            // 
            // ultraFormDockAreaTop
            // 
            resources.ApplyResources(ultraFormDockAreaTop, "ultraFormDockAreaTop");
            ultraFormDockAreaTop.AccessibleRole = AccessibleRole.Grouping;
            ultraFormDockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            ultraFormDockAreaTop.DockedPosition = DockedPosition.Top;
            ultraFormDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            ultraFormDockAreaTop.FormManager = ultraFormManager;
            ultraFormDockAreaTop.InitialResizeAreaExtent = 8;
            ultraFormDockAreaTop.Name = "ultraFormDockAreaTop";
            // 
            // ultraLabelDescription
            // 
            resources.ApplyResources(ultraLabelDescription, "ultraLabelDescription");
            ultraLabelDescription.Name = "ultraLabelDescription";
            // 
            // btCancel
            // 
            btCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btCancel, "btCancel");
            btCancel.Name = "btCancel";
            // 
            // btOk
            // 
            resources.ApplyResources(btOk, "btOk");
            btOk.Name = "btOk";
            btOk.Click += new System.EventHandler(btOk_Click);
            // 
            // ucFunctionBlockDescription
            // 
            resources.ApplyResources(ucFunctionBlockDescription, "ucFunctionBlockDescription");
            appearance1.TextTrimming = TextTrimming.EllipsisWord;
            ucFunctionBlockDescription.Appearance = appearance1;
            ucFunctionBlockDescription.Name = "ucFunctionBlockDescription";
            // 
            // ultraGroupBoxFbName
            // 
            ultraGroupBoxFbName.Controls.Add(ucFunctionBlockDescription);
            resources.ApplyResources(ultraGroupBoxFbName, "ultraGroupBoxFbName");
            ultraGroupBoxFbName.Name = "ultraGroupBoxFbName";
            // 
            // comboBoxChannelValue
            // 
            comboBoxChannelValue.DropDownStyle = DropDownStyle.DropDown;
            resources.ApplyResources(comboBoxChannelValue, "comboBoxChannelValue");
            comboBoxChannelValue.Name = "comboBoxChannelValue";
            comboBoxChannelValue.ValueChanged += new System.EventHandler(comboBoxChannelValue_SelectedIndexChanged);
            // 
            // ucFunctionBlockName
            // 
            resources.ApplyResources(ucFunctionBlockName, "ucFunctionBlockName");
            appearance2.TextTrimming = TextTrimming.EllipsisWord;
            ucFunctionBlockName.Appearance = appearance2;
            ucFunctionBlockName.Name = "ucFunctionBlockName";
            // 
            // ultraGroupBoxContent
            // 
            ultraGroupBoxContent.Controls.Add(ucFunctionBlockName);
            ultraGroupBoxContent.Controls.Add(comboBoxChannelValue);
            ultraGroupBoxContent.Controls.Add(ultraLabelDescription);
            resources.ApplyResources(ultraGroupBoxContent, "ultraGroupBoxContent");
            ultraGroupBoxContent.Name = "ultraGroupBoxContent";
            // 
            // panelSettings
            // 
            resources.ApplyResources(panelSettings, "panelSettings");
            panelSettings.Controls.Add(ultraGroupBoxFbName);
            panelSettings.Controls.Add(btOk);
            panelSettings.Controls.Add(ultraGroupBoxContent);
            panelSettings.Controls.Add(btCancel);
            panelSettings.Cursor = Cursors.Default;
            panelSettings.Name = "panelSettings";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            resources.ApplyResources(this, "$this");
            AcceptButton = btOk;
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btCancel;
            Controls.Add(panelSettings);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SelraTorFunctionBlockCatalogueWizard";
            ShowIcon = false;
            Load += new System.EventHandler(SelraTorAgGateConfigurationWizard_Load);
            ((ISupportInitialize)ultraFormManager).EndInit();
            panelSettings.ResumeLayout(false);
            ((ISupportInitialize)ultraGroupBoxFbName).EndInit();
            ultraGroupBoxFbName.ResumeLayout(false);
            ((ISupportInitialize)comboBoxChannelValue).EndInit();
            ((ISupportInitialize)ultraGroupBoxContent).EndInit();
            ultraGroupBoxContent.ResumeLayout(false);
            ultraGroupBoxContent.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Private Methods.



        /// <summary>Required designer variable.</summary>
        private IContainer components = null;
        private UltraFormDockArea ultraFormDockAreaLeft;
        private UltraFormDockArea ultraFormDockAreaRight;
        private UltraFormDockArea ultraFormDockAreaBottom;
        private UltraFormDockArea ultraFormDockAreaTop;
        private UltraFormManager ultraFormManager;
        private UltraButton btCancel;
        private UltraButton btOk;
        private UltraLabel ultraLabelDescription;
        private UltraGroupBox ultraGroupBoxFbName;
        private UltraComboEditor comboBoxChannelValue;
        private UltraLabel ucFunctionBlockDescription;
        private UltraLabel ucFunctionBlockName;
        private UltraGroupBox ultraGroupBoxContent;
        private Panel panelSettings;
    }
}
