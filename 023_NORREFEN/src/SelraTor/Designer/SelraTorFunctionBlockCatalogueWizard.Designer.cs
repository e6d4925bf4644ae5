namespace NORREFEN.SelraTor.Designer
{
    partial class SelraTorFunctionBlockCatalogueWizard
    {
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor chartTypeSelector;
        private Infragistics.Win.UltraWinGrid.UltraGrid settingsGrid;
        private Infragistics.Win.UltraWinChart.UltraChart chart;
        private Infragistics.UltraChart.Resources.Appearance.XYSeries xySeries;
        private Infragistics.Win.Misc.UltraPanel chartPanel;
        private Infragistics.Win.Misc.UltraPanel overlayPanel;
        private Infragistics.Win.Misc.UltraLabel statusLabel;
        private Infragistics.Win.Misc.UltraButton runButton;
        private Infragistics.Win.Misc.UltraButton cancelButton;

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            this.components = new System.ComponentModel.Container();
            this.chartTypeSelector = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.settingsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.chart = new Infragistics.Win.UltraWinChart.UltraChart();
            this.chartPanel = new Infragistics.Win.Misc.UltraPanel();
            this.overlayPanel = new Infragistics.Win.Misc.UltraPanel();
            this.statusLabel = new Infragistics.Win.Misc.UltraLabel();
            this.runButton = new Infragistics.Win.Misc.UltraButton();
            this.cancelButton = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.chartTypeSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsGrid)).BeginInit();
            this.chartPanel.SuspendLayout();
            this.overlayPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartTypeSelector
            // 
            this.chartTypeSelector.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            valueListItem1.DataValue = 0;
            valueListItem1.DisplayText = "Linear, extrapolated at the ends";
            valueListItem2.DataValue = 1;
            valueListItem2.DisplayText = "Linear, constant at the ends";
            valueListItem3.DataValue = 2;
            valueListItem3.DisplayText = "Nearest point";
            valueListItem4.DataValue = 3;
            valueListItem4.DisplayText = "Next point";
            valueListItem5.DataValue = 4;
            valueListItem5.DisplayText = "Previous point";
            this.chartTypeSelector.Items.AddRange(new Infragistics.Win.ValueListItem[] { valueListItem1, valueListItem2, valueListItem3, valueListItem4, valueListItem5 });
            this.chartTypeSelector.Location = new System.Drawing.Point(12, 12);
            this.chartTypeSelector.Name = "chartTypeSelector";
            this.chartTypeSelector.Size = new System.Drawing.Size(260, 21);
            this.chartTypeSelector.TabIndex = 0;
            this.chartTypeSelector.ValueChanged += new System.EventHandler(this.chartTypeSelector_ValueChanged);
            // 
            // settingsGrid
            // 
            this.settingsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.settingsGrid.Location = new System.Drawing.Point(12, 42);
            this.settingsGrid.Name = "settingsGrid";
            this.settingsGrid.Size = new System.Drawing.Size(260, 370);
            this.settingsGrid.TabIndex = 1;
            this.settingsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ConfigureGridLayout);
            this.settingsGrid.BeforePerformAction += new Infragistics.Win.UltraWinGrid.BeforeUltraGridPerformActionEventHandler(this.HandleBeforeGridAction);
            // 
            // chart
            // 
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Name = "chart";
            this.chart.ChartDrawItem += new Infragistics.UltraChart.Shared.Events.ChartDrawItemEventHandler(this.HandleChartDrawItem);
            // 
            // statusLabel
            // 
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // overlayPanel
            // 
            this.overlayPanel.Controls.Add(this.statusLabel);
            this.overlayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.overlayPanel.Name = "overlayPanel";
            // 
            // chartPanel
            // 
            this.chartPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.chartPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.chartPanel.Controls.Add(this.overlayPanel);
            this.chartPanel.Controls.Add(this.chart);
            this.chartPanel.Location = new System.Drawing.Point(284, 12);
            this.chartPanel.Name = "chartPanel";
            this.chartPanel.Size = new System.Drawing.Size(344, 400);
            // 
            // runButton
            // 
            this.runButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.runButton.Enabled = false;
            this.runButton.Location = new System.Drawing.Point(472, 424);
            this.runButton.Name = "runButton";
            this.runButton.Size = new System.Drawing.Size(75, 25);
            this.runButton.TabIndex = 2;
            this.runButton.Text = "OK";
            this.runButton.Click += new System.EventHandler(this.runButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(553, 424);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.runButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(640, 460);
            this.Controls.Add(this.chartTypeSelector);
            this.Controls.Add(this.settingsGrid);
            this.Controls.Add(this.chartPanel);
            this.Controls.Add(this.runButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "1-D Lookup Table";
            this.Load += new System.EventHandler(this.SelraTorFunctionBlockCatalogueWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chartTypeSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.settingsGrid)).EndInit();
            this.overlayPanel.ResumeLayout(false);
            this.chartPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
