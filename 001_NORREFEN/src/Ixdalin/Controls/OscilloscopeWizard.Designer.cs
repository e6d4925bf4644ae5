namespace NORREFEN.Ixdalin.Controls
{
    internal partial class OscilloscopeWizard
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OscilloscopeWizard));
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPage_General = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.GroupBoxSamplepoints = new System.Windows.Forms.GroupBox();
            this.GridSamplepoints = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.group_General = new System.Windows.Forms.GroupBox();
            this.cbox_PlotStyle = new System.Windows.Forms.ComboBox();
            this.lbl_PlotStyle = new System.Windows.Forms.Label();
            this.num_Cache = new System.Windows.Forms.NumericUpDown();
            this.lbl_Cache = new System.Windows.Forms.Label();
            this.lbl_AutoScrollOffsetX = new System.Windows.Forms.Label();
            this.num_AutoScrollOffsetX = new System.Windows.Forms.NumericUpDown();
            this.group_MeasurementPointer = new System.Windows.Forms.GroupBox();
            this.num_ReticleSnap = new System.Windows.Forms.NumericUpDown();
            this.lbl_Reticle2Thickness = new System.Windows.Forms.Label();
            this.lbl_ReticleInfoBackground = new System.Windows.Forms.Label();
            this.num_Reticle2Thickness = new System.Windows.Forms.NumericUpDown();
            this.lbl_ReticleSnap = new System.Windows.Forms.Label();
            this.lbl_Reticle1Thickness = new System.Windows.Forms.Label();
            this.color_Reticle2Brush = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.check_ReticleSnapsToPoints = new System.Windows.Forms.CheckBox();
            this.num_Reticle1Thickness = new System.Windows.Forms.NumericUpDown();
            this.color_ReticleInfoBackground = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.lbl_Reticle2Brush = new System.Windows.Forms.Label();
            this.lbl_ReticleSnapsToPoints = new System.Windows.Forms.Label();
            this.color_Reticle1Brush = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.lbl_Reticle1Brush = new System.Windows.Forms.Label();
            this.lbl_ReticleInfoTransparency = new System.Windows.Forms.Label();
            this.ultraTabPage_Channels = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.GridChannels = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btn_RemoveChannel = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPage_Scale = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.group_XAxisScale = new System.Windows.Forms.GroupBox();
            this.num_XAxisScaleSubSegments = new System.Windows.Forms.NumericUpDown();
            this.lbl_DecimalPlaces = new System.Windows.Forms.Label();
            this.num_XAxisScaleSegments = new System.Windows.Forms.NumericUpDown();
            this.lbl_XAxisScaleSubSegments = new System.Windows.Forms.Label();
            this.lbl_XAxisScaleBrush = new System.Windows.Forms.Label();
            this.lbl_XAxisScaleInterval = new System.Windows.Forms.Label();
            this.num_XAxisScaleUnitFontSize = new System.Windows.Forms.NumericUpDown();
            this.lbl_XAxisScaleSegments = new System.Windows.Forms.Label();
            this.lbl_XAxisScaleNameFontSize = new System.Windows.Forms.Label();
            this.num_XAxisScaleNameFontSize = new System.Windows.Forms.NumericUpDown();
            this.color_XAxisScaleBrush = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.num_DecimalPlaces = new System.Windows.Forms.NumericUpDown();
            this.num_XAxisScaleInterval = new System.Windows.Forms.NumericUpDown();
            this.lbl_XAxisScaleUnitFontSize = new System.Windows.Forms.Label();
            this.group_YAxisScale = new System.Windows.Forms.GroupBox();
            this.check_AutoScale = new System.Windows.Forms.CheckBox();
            this.lbl_AutoScale = new System.Windows.Forms.Label();
            this.lbl_YAxisScaleSubSegments = new System.Windows.Forms.Label();
            this.num_YAxisScaleSegments = new System.Windows.Forms.NumericUpDown();
            this.num_YAxisScaleSubSegments = new System.Windows.Forms.NumericUpDown();
            this.lbl_YAxisScaleSegments = new System.Windows.Forms.Label();
            this.group_Scale = new System.Windows.Forms.GroupBox();
            this.lbl_ScaleLineLength = new System.Windows.Forms.Label();
            this.lbl_ScaleSubLineLength = new System.Windows.Forms.Label();
            this.lbl_ScaleThickness = new System.Windows.Forms.Label();
            this.num_ScaleLineLength = new System.Windows.Forms.NumericUpDown();
            this.num_ScaleSubLineLength = new System.Windows.Forms.NumericUpDown();
            this.num_ScaleThickness = new System.Windows.Forms.NumericUpDown();
            this.pnl_Control = new System.Windows.Forms.Panel();
            this.ultraTabPage_Scope = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.group_ScopeSubGrid = new System.Windows.Forms.GroupBox();
            this.num_ScopeSubGridThickness = new System.Windows.Forms.NumericUpDown();
            this.lbl_ScopeSubGridBrush = new System.Windows.Forms.Label();
            this.color_ScopeSubGridBrush = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.lbl_ScopeSubGridThickness = new System.Windows.Forms.Label();
            this.lbl_ScopeSubGridTransparency = new System.Windows.Forms.Label();
            this.group_ScopeGrid = new System.Windows.Forms.GroupBox();
            this.lbl_ScopeGridBrush = new System.Windows.Forms.Label();
            this.lbl_ScopeGridTransparency = new System.Windows.Forms.Label();
            this.lbl_ScopeGridThickness = new System.Windows.Forms.Label();
            this.color_ScopeGridBrush = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.num_ScopeGridThickness = new System.Windows.Forms.NumericUpDown();
            this.group_Legend = new System.Windows.Forms.GroupBox();
            this.lbl_LegendBackground = new System.Windows.Forms.Label();
            this.color_LegendBackground = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.lbl_LegendTransparency = new System.Windows.Forms.Label();
            this.group_GeneralScope = new System.Windows.Forms.GroupBox();
            this.lbl_ScopeBackground = new System.Windows.Forms.Label();
            this.color_ScopeBackground = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraTabPage_Alarm = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.GridAlarm = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.picHeader = new System.Windows.Forms.PictureBox();
            this.btnOK = new Infragistics.Win.Misc.UltraButton();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraColorPicker2 = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.num_ReticleInfoTransparency = new System.Windows.Forms.NumericUpDownDouble();
            this.num_ScopeSubGridTransparency = new System.Windows.Forms.NumericUpDownDouble();
            this.num_ScopeGridTransparency = new System.Windows.Forms.NumericUpDownDouble();
            this.num_LegendTransparency = new System.Windows.Forms.NumericUpDownDouble();
            this.lbl_ForeColor = new System.Windows.Forms.Label();
            this.color_ForeColor = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
            this.ultraTabPage_General.SuspendLayout();
            this.GroupBoxSamplepoints.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridSamplepoints)).BeginInit();
            this.group_General.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_Cache)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AutoScrollOffsetX)).BeginInit();
            this.group_MeasurementPointer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_ReticleSnap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Reticle2Thickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_Reticle2Brush)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Reticle1Thickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_ReticleInfoBackground)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_Reticle1Brush)).BeginInit();
            this.ultraTabPage_Channels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridChannels)).BeginInit();
            this.ultraTabPage_Scale.SuspendLayout();
            this.group_XAxisScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleSubSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleUnitFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleNameFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_XAxisScaleBrush)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_DecimalPlaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleInterval)).BeginInit();
            this.group_YAxisScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_YAxisScaleSegments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_YAxisScaleSubSegments)).BeginInit();
            this.group_Scale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScaleLineLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScaleSubLineLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScaleThickness)).BeginInit();
            this.ultraTabPage_Scope.SuspendLayout();
            this.group_ScopeSubGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeSubGridThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_ScopeSubGridBrush)).BeginInit();
            this.group_ScopeGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color_ScopeGridBrush)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeGridThickness)).BeginInit();
            this.group_Legend.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color_LegendBackground)).BeginInit();
            this.group_GeneralScope.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color_ScopeBackground)).BeginInit();
            this.ultraTabPage_Alarm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridAlarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).BeginInit();
            this.ultraTabControl.SuspendLayout();
            this.ultraTabSharedControlsPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraColorPicker2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ReticleInfoTransparency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeSubGridTransparency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeGridTransparency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LegendTransparency)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_ForeColor)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraTabPage_General
            // 
            this.ultraTabPage_General.Controls.Add(this.GroupBoxSamplepoints);
            this.ultraTabPage_General.Controls.Add(this.group_General);
            this.ultraTabPage_General.Controls.Add(this.group_MeasurementPointer);
            this.ultraTabPage_General.Location = new System.Drawing.Point(1, 20);
            this.ultraTabPage_General.Name = "ultraTabPage_General";
            this.ultraTabPage_General.Size = new System.Drawing.Size(617, 549);
            // 
            // GroupBoxSamplepoints
            // 
            this.GroupBoxSamplepoints.Controls.Add(this.GridSamplepoints);
            this.GroupBoxSamplepoints.Location = new System.Drawing.Point(3, 439);
            this.GroupBoxSamplepoints.Name = "GroupBoxSamplepoints";
            this.GroupBoxSamplepoints.Size = new System.Drawing.Size(600, 107);
            this.GroupBoxSamplepoints.TabIndex = 3;
            this.GroupBoxSamplepoints.TabStop = false;
            this.GroupBoxSamplepoints.Text = "Samplepoints";
            // 
            // GridSamplepoints
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.GridSamplepoints.DisplayLayout.Appearance = appearance1;
            this.GridSamplepoints.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.GridSamplepoints.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.GridSamplepoints.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.GridSamplepoints.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.GridSamplepoints.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.GridSamplepoints.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.GridSamplepoints.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.GridSamplepoints.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.GridSamplepoints.DisplayLayout.MaxColScrollRegions = 1;
            this.GridSamplepoints.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GridSamplepoints.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.GridSamplepoints.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.GridSamplepoints.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.GridSamplepoints.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.GridSamplepoints.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.GridSamplepoints.DisplayLayout.Override.CellAppearance = appearance8;
            this.GridSamplepoints.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.GridSamplepoints.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.GridSamplepoints.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.GridSamplepoints.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.GridSamplepoints.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.GridSamplepoints.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.GridSamplepoints.DisplayLayout.Override.RowAppearance = appearance11;
            this.GridSamplepoints.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.GridSamplepoints.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.GridSamplepoints.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.GridSamplepoints.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.GridSamplepoints.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.GridSamplepoints.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.GridSamplepoints.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.GridSamplepoints.Location = new System.Drawing.Point(6, 19);
            this.GridSamplepoints.Name = "GridSamplepoints";
            this.GridSamplepoints.Size = new System.Drawing.Size(588, 67);
            this.GridSamplepoints.TabIndex = 0;
            this.GridSamplepoints.Text = "ultraGrid1";
            this.GridSamplepoints.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.GridSamplepoints_AfterCellUpdate);
            this.GridSamplepoints.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GridSamplepoints_InitializeLayout);
            this.GridSamplepoints.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.Grid_CellChange);
            this.GridSamplepoints.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.Grid_AfterCellListCloseUp);
            this.GridSamplepoints.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.Grid_Error);
            this.GridSamplepoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            // 
            // group_General
            // 
            this.group_General.Controls.Add(this.lbl_ForeColor);
            this.group_General.Controls.Add(this.color_ForeColor);
            this.group_General.Controls.Add(this.cbox_PlotStyle);
            this.group_General.Controls.Add(this.lbl_PlotStyle);
            this.group_General.Controls.Add(this.num_Cache);
            this.group_General.Controls.Add(this.lbl_Cache);
            this.group_General.Controls.Add(this.lbl_AutoScrollOffsetX);
            this.group_General.Controls.Add(this.num_AutoScrollOffsetX);
            this.group_General.Location = new System.Drawing.Point(3, 220);
            this.group_General.Name = "group_General";
            this.group_General.Size = new System.Drawing.Size(611, 78);
            this.group_General.TabIndex = 1;
            this.group_General.TabStop = false;
            this.group_General.Text = "General";
            // 
            // cbox_PlotStyle
            // 
            this.cbox_PlotStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbox_PlotStyle.FormattingEnabled = true;
            this.cbox_PlotStyle.Location = new System.Drawing.Point(490, 23);
            this.cbox_PlotStyle.Name = "cbox_PlotStyle";
            this.cbox_PlotStyle.Size = new System.Drawing.Size(110, 21);
            this.cbox_PlotStyle.TabIndex = 5;
            this.cbox_PlotStyle.SelectedIndexChanged += new System.EventHandler(this.cbox_PlotStyle_SelectedIndexChanged);
            // 
            // lbl_PlotStyle
            // 
            this.lbl_PlotStyle.AutoSize = true;
            this.lbl_PlotStyle.BackColor = System.Drawing.Color.Transparent;
            this.lbl_PlotStyle.Location = new System.Drawing.Point(326, 26);
            this.lbl_PlotStyle.Name = "lbl_PlotStyle";
            this.lbl_PlotStyle.Size = new System.Drawing.Size(51, 13);
            this.lbl_PlotStyle.TabIndex = 4;
            this.lbl_PlotStyle.Text = "Plot Style";
            // 
            // num_Cache
            // 
            this.num_Cache.Location = new System.Drawing.Point(172, 24);
            this.num_Cache.Maximum = new decimal(new int[] { 50000, 0, 0, 0 });
            this.num_Cache.Name = "num_Cache";
            this.num_Cache.Size = new System.Drawing.Size(110, 20);
            this.num_Cache.TabIndex = 1;
            this.num_Cache.ValueChanged += new System.EventHandler(this.num_Cache_ValueChanged);
            // 
            // lbl_Cache
            // 
            this.lbl_Cache.AutoSize = true;
            this.lbl_Cache.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Cache.Location = new System.Drawing.Point(8, 26);
            this.lbl_Cache.Name = "lbl_Cache";
            this.lbl_Cache.Size = new System.Drawing.Size(87, 13);
            this.lbl_Cache.TabIndex = 0;
            this.lbl_Cache.Text = "Cache (Samples)";
            // 
            // lbl_AutoScrollOffsetX
            // 
            this.lbl_AutoScrollOffsetX.AutoSize = true;
            this.lbl_AutoScrollOffsetX.BackColor = System.Drawing.Color.Transparent;
            this.lbl_AutoScrollOffsetX.Location = new System.Drawing.Point(8, 52);
            this.lbl_AutoScrollOffsetX.Name = "lbl_AutoScrollOffsetX";
            this.lbl_AutoScrollOffsetX.Size = new System.Drawing.Size(89, 13);
            this.lbl_AutoScrollOffsetX.TabIndex = 2;
            this.lbl_AutoScrollOffsetX.Text = "Auto Scroll Offset";
            // 
            // num_AutoScrollOffsetX
            // 
            this.num_AutoScrollOffsetX.Location = new System.Drawing.Point(172, 50);
            this.num_AutoScrollOffsetX.Maximum = new decimal(new int[] { 90, 0, 0, 0 });
            this.num_AutoScrollOffsetX.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
            this.num_AutoScrollOffsetX.Name = "num_AutoScrollOffsetX";
            this.num_AutoScrollOffsetX.Size = new System.Drawing.Size(110, 20);
            this.num_AutoScrollOffsetX.TabIndex = 3;
            this.num_AutoScrollOffsetX.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.num_AutoScrollOffsetX.ValueChanged += new System.EventHandler(this.num_AutoScrollOffset_ValueChanged);
            // 
            // group_MeasurementPointer
            // 
            this.group_MeasurementPointer.Controls.Add(this.num_ReticleSnap);
            this.group_MeasurementPointer.Controls.Add(this.lbl_Reticle2Thickness);
            this.group_MeasurementPointer.Controls.Add(this.lbl_ReticleInfoBackground);
            this.group_MeasurementPointer.Controls.Add(this.num_Reticle2Thickness);
            this.group_MeasurementPointer.Controls.Add(this.lbl_ReticleSnap);
            this.group_MeasurementPointer.Controls.Add(this.lbl_Reticle1Thickness);
            this.group_MeasurementPointer.Controls.Add(this.num_ReticleInfoTransparency);
            this.group_MeasurementPointer.Controls.Add(this.color_Reticle2Brush);
            this.group_MeasurementPointer.Controls.Add(this.check_ReticleSnapsToPoints);
            this.group_MeasurementPointer.Controls.Add(this.num_Reticle1Thickness);
            this.group_MeasurementPointer.Controls.Add(this.color_ReticleInfoBackground);
            this.group_MeasurementPointer.Controls.Add(this.lbl_Reticle2Brush);
            this.group_MeasurementPointer.Controls.Add(this.lbl_ReticleSnapsToPoints);
            this.group_MeasurementPointer.Controls.Add(this.color_Reticle1Brush);
            this.group_MeasurementPointer.Controls.Add(this.lbl_Reticle1Brush);
            this.group_MeasurementPointer.Controls.Add(this.lbl_ReticleInfoTransparency);
            this.group_MeasurementPointer.Location = new System.Drawing.Point(3, 304);
            this.group_MeasurementPointer.Name = "group_MeasurementPointer";
            this.group_MeasurementPointer.Size = new System.Drawing.Size(611, 129);
            this.group_MeasurementPointer.TabIndex = 2;
            this.group_MeasurementPointer.TabStop = false;
            this.group_MeasurementPointer.Text = "Measurement Pointer";
            // 
            // num_ReticleSnap
            // 
            this.num_ReticleSnap.DecimalPlaces = 1;
            this.num_ReticleSnap.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_ReticleSnap.Location = new System.Drawing.Point(172, 49);
            this.num_ReticleSnap.Name = "num_ReticleSnap";
            this.num_ReticleSnap.Size = new System.Drawing.Size(110, 20);
            this.num_ReticleSnap.TabIndex = 3;
            this.num_ReticleSnap.ValueChanged += new System.EventHandler(this.num_ReticleSnap_ValueChanged);
            // 
            // lbl_Reticle2Thickness
            // 
            this.lbl_Reticle2Thickness.AutoSize = true;
            this.lbl_Reticle2Thickness.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Reticle2Thickness.Location = new System.Drawing.Point(326, 78);
            this.lbl_Reticle2Thickness.Name = "lbl_Reticle2Thickness";
            this.lbl_Reticle2Thickness.Size = new System.Drawing.Size(98, 13);
            this.lbl_Reticle2Thickness.TabIndex = 12;
            this.lbl_Reticle2Thickness.Text = "Cursor 2 Thickness";
            // 
            // lbl_ReticleInfoBackground
            // 
            this.lbl_ReticleInfoBackground.AutoSize = true;
            this.lbl_ReticleInfoBackground.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ReticleInfoBackground.Location = new System.Drawing.Point(8, 77);
            this.lbl_ReticleInfoBackground.Name = "lbl_ReticleInfoBackground";
            this.lbl_ReticleInfoBackground.Size = new System.Drawing.Size(119, 13);
            this.lbl_ReticleInfoBackground.TabIndex = 4;
            this.lbl_ReticleInfoBackground.Text = "Cursor Info Background";
            // 
            // num_Reticle2Thickness
            // 
            this.num_Reticle2Thickness.DecimalPlaces = 1;
            this.num_Reticle2Thickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_Reticle2Thickness.Location = new System.Drawing.Point(490, 76);
            this.num_Reticle2Thickness.Name = "num_Reticle2Thickness";
            this.num_Reticle2Thickness.Size = new System.Drawing.Size(110, 20);
            this.num_Reticle2Thickness.TabIndex = 13;
            this.num_Reticle2Thickness.ValueChanged += new System.EventHandler(this.num_Reticle2Thickness_ValueChanged);
            // 
            // lbl_ReticleSnap
            // 
            this.lbl_ReticleSnap.AutoSize = true;
            this.lbl_ReticleSnap.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ReticleSnap.Location = new System.Drawing.Point(8, 51);
            this.lbl_ReticleSnap.Name = "lbl_ReticleSnap";
            this.lbl_ReticleSnap.Size = new System.Drawing.Size(101, 13);
            this.lbl_ReticleSnap.TabIndex = 2;
            this.lbl_ReticleSnap.Text = "Cursor Snap Radius";
            // 
            // lbl_Reticle1Thickness
            // 
            this.lbl_Reticle1Thickness.AutoSize = true;
            this.lbl_Reticle1Thickness.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Reticle1Thickness.Location = new System.Drawing.Point(326, 26);
            this.lbl_Reticle1Thickness.Name = "lbl_Reticle1Thickness";
            this.lbl_Reticle1Thickness.Size = new System.Drawing.Size(98, 13);
            this.lbl_Reticle1Thickness.TabIndex = 8;
            this.lbl_Reticle1Thickness.Text = "Cursor 1 Thickness";
            // 
            // color_Reticle2Brush
            // 
            this.color_Reticle2Brush.Color = System.Drawing.Color.Black;
            this.color_Reticle2Brush.Location = new System.Drawing.Point(490, 101);
            this.color_Reticle2Brush.Name = "color_Reticle2Brush";
            this.color_Reticle2Brush.Size = new System.Drawing.Size(110, 21);
            this.color_Reticle2Brush.TabIndex = 15;
            this.color_Reticle2Brush.Text = "Black";
            this.color_Reticle2Brush.ColorChanged += new System.EventHandler(this.color_Reticle2Brush_ColorChanged);
            // 
            // check_ReticleSnapsToPoints
            // 
            this.check_ReticleSnapsToPoints.AutoSize = true;
            this.check_ReticleSnapsToPoints.Location = new System.Drawing.Point(172, 27);
            this.check_ReticleSnapsToPoints.Name = "check_ReticleSnapsToPoints";
            this.check_ReticleSnapsToPoints.Size = new System.Drawing.Size(15, 14);
            this.check_ReticleSnapsToPoints.TabIndex = 1;
            this.check_ReticleSnapsToPoints.UseVisualStyleBackColor = true;
            this.check_ReticleSnapsToPoints.CheckedChanged += new System.EventHandler(this.check_ReticleSnapsToPoints_CheckedChanged);
            // 
            // num_Reticle1Thickness
            // 
            this.num_Reticle1Thickness.DecimalPlaces = 1;
            this.num_Reticle1Thickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_Reticle1Thickness.Location = new System.Drawing.Point(490, 24);
            this.num_Reticle1Thickness.Name = "num_Reticle1Thickness";
            this.num_Reticle1Thickness.Size = new System.Drawing.Size(110, 20);
            this.num_Reticle1Thickness.TabIndex = 9;
            this.num_Reticle1Thickness.ValueChanged += new System.EventHandler(this.num_Reticle1Thickness_ValueChanged);
            // 
            // color_ReticleInfoBackground
            // 
            this.color_ReticleInfoBackground.Color = System.Drawing.Color.Black;
            this.color_ReticleInfoBackground.Location = new System.Drawing.Point(172, 74);
            this.color_ReticleInfoBackground.Name = "color_ReticleInfoBackground";
            this.color_ReticleInfoBackground.Size = new System.Drawing.Size(110, 21);
            this.color_ReticleInfoBackground.TabIndex = 5;
            this.color_ReticleInfoBackground.Text = "Black";
            this.color_ReticleInfoBackground.ColorChanged += new System.EventHandler(this.color_ReticleInfoBackground_ColorChanged);
            // 
            // lbl_Reticle2Brush
            // 
            this.lbl_Reticle2Brush.AutoSize = true;
            this.lbl_Reticle2Brush.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Reticle2Brush.Location = new System.Drawing.Point(326, 104);
            this.lbl_Reticle2Brush.Name = "lbl_Reticle2Brush";
            this.lbl_Reticle2Brush.Size = new System.Drawing.Size(73, 13);
            this.lbl_Reticle2Brush.TabIndex = 14;
            this.lbl_Reticle2Brush.Text = "Cursor 2 Color";
            // 
            // lbl_ReticleSnapsToPoints
            // 
            this.lbl_ReticleSnapsToPoints.AutoSize = true;
            this.lbl_ReticleSnapsToPoints.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ReticleSnapsToPoints.Location = new System.Drawing.Point(8, 25);
            this.lbl_ReticleSnapsToPoints.Name = "lbl_ReticleSnapsToPoints";
            this.lbl_ReticleSnapsToPoints.Size = new System.Drawing.Size(118, 13);
            this.lbl_ReticleSnapsToPoints.TabIndex = 0;
            this.lbl_ReticleSnapsToPoints.Text = "Cursor Snaps To Points";
            // 
            // color_Reticle1Brush
            // 
            this.color_Reticle1Brush.Color = System.Drawing.Color.Black;
            this.color_Reticle1Brush.Location = new System.Drawing.Point(490, 49);
            this.color_Reticle1Brush.Name = "color_Reticle1Brush";
            this.color_Reticle1Brush.Size = new System.Drawing.Size(110, 21);
            this.color_Reticle1Brush.TabIndex = 11;
            this.color_Reticle1Brush.Text = "Black";
            this.color_Reticle1Brush.ColorChanged += new System.EventHandler(this.color_Reticle1Brush_ColorChanged);
            // 
            // lbl_Reticle1Brush
            // 
            this.lbl_Reticle1Brush.AutoSize = true;
            this.lbl_Reticle1Brush.BackColor = System.Drawing.Color.Transparent;
            this.lbl_Reticle1Brush.Location = new System.Drawing.Point(326, 52);
            this.lbl_Reticle1Brush.Name = "lbl_Reticle1Brush";
            this.lbl_Reticle1Brush.Size = new System.Drawing.Size(73, 13);
            this.lbl_Reticle1Brush.TabIndex = 10;
            this.lbl_Reticle1Brush.Text = "Cursor 1 Color";
            // 
            // lbl_ReticleInfoTransparency
            // 
            this.lbl_ReticleInfoTransparency.AutoSize = true;
            this.lbl_ReticleInfoTransparency.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ReticleInfoTransparency.Location = new System.Drawing.Point(8, 103);
            this.lbl_ReticleInfoTransparency.Name = "lbl_ReticleInfoTransparency";
            this.lbl_ReticleInfoTransparency.Size = new System.Drawing.Size(126, 13);
            this.lbl_ReticleInfoTransparency.TabIndex = 6;
            this.lbl_ReticleInfoTransparency.Text = "Cursor Info Transparency";
            // 
            // ultraTabPage_Channels
            // 
            this.ultraTabPage_Channels.Controls.Add(this.GridChannels);
            this.ultraTabPage_Channels.Controls.Add(this.btn_RemoveChannel);
            this.ultraTabPage_Channels.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPage_Channels.Name = "ultraTabPage_Channels";
            this.ultraTabPage_Channels.Size = new System.Drawing.Size(617, 549);
            // 
            // GridChannels
            // 
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.GridChannels.DisplayLayout.Appearance = appearance13;
            this.GridChannels.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.GridChannels.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.GridChannels.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.GridChannels.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.GridChannels.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.GridChannels.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.GridChannels.DisplayLayout.GroupByBox.Hidden = true;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.GridChannels.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.GridChannels.DisplayLayout.MaxColScrollRegions = 1;
            this.GridChannels.DisplayLayout.MaxRowScrollRegions = 1;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GridChannels.DisplayLayout.Override.ActiveCellAppearance = appearance17;
            appearance18.BackColor = System.Drawing.SystemColors.Highlight;
            appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.GridChannels.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            this.GridChannels.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.GridChannels.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            this.GridChannels.DisplayLayout.Override.CardAreaAppearance = appearance19;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.GridChannels.DisplayLayout.Override.CellAppearance = appearance20;
            this.GridChannels.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.GridChannels.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.GridChannels.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            appearance22.TextHAlignAsString = "Left";
            this.GridChannels.DisplayLayout.Override.HeaderAppearance = appearance22;
            this.GridChannels.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.GridChannels.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this.GridChannels.DisplayLayout.Override.RowAppearance = appearance23;
            this.GridChannels.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.GridChannels.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.GridChannels.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.GridChannels.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.GridChannels.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.GridChannels.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.GridChannels.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.GridChannels.Location = new System.Drawing.Point(14, 232);
            this.GridChannels.Name = "GridChannels";
            this.GridChannels.Size = new System.Drawing.Size(587, 275);
            this.GridChannels.TabIndex = 1;
            this.GridChannels.Text = "ultraGrid1";
            this.GridChannels.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.GridChannels_AfterCellUpdate);
            this.GridChannels.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GridChannels_InitializeLayout);
            this.GridChannels.AfterRowActivate += new System.EventHandler(this.GridChannels_AfterRowActivate);
            this.GridChannels.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.Grid_CellChange);
            this.GridChannels.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.Grid_AfterCellListCloseUp);
            this.GridChannels.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.GridChannels_BeforeRowsDeleted);
            this.GridChannels.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.Grid_Error);
            this.GridChannels.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            // 
            // btn_RemoveChannel
            // 
            appearance27.Image = resources.GetObject("appearance27.Image");
            appearance27.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance27.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.btn_RemoveChannel.Appearance = appearance27;
            this.btn_RemoveChannel.ImageSize = new System.Drawing.Size(20, 20);
            this.btn_RemoveChannel.Location = new System.Drawing.Point(14, 513);
            this.btn_RemoveChannel.Name = "btn_RemoveChannel";
            this.btn_RemoveChannel.Size = new System.Drawing.Size(33, 33);
            this.btn_RemoveChannel.TabIndex = 2;
            this.btn_RemoveChannel.Click += new System.EventHandler(this.btn_RemoveChannel_Click);
            // 
            // ultraTabPage_Scale
            // 
            this.ultraTabPage_Scale.Controls.Add(this.group_XAxisScale);
            this.ultraTabPage_Scale.Controls.Add(this.group_YAxisScale);
            this.ultraTabPage_Scale.Controls.Add(this.group_Scale);
            this.ultraTabPage_Scale.Controls.Add(this.pnl_Control);
            this.ultraTabPage_Scale.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPage_Scale.Name = "ultraTabPage_Scale";
            this.ultraTabPage_Scale.Size = new System.Drawing.Size(617, 549);
            // 
            // group_XAxisScale
            // 
            this.group_XAxisScale.Controls.Add(this.num_XAxisScaleSubSegments);
            this.group_XAxisScale.Controls.Add(this.lbl_DecimalPlaces);
            this.group_XAxisScale.Controls.Add(this.num_XAxisScaleSegments);
            this.group_XAxisScale.Controls.Add(this.lbl_XAxisScaleSubSegments);
            this.group_XAxisScale.Controls.Add(this.lbl_XAxisScaleBrush);
            this.group_XAxisScale.Controls.Add(this.lbl_XAxisScaleInterval);
            this.group_XAxisScale.Controls.Add(this.num_XAxisScaleUnitFontSize);
            this.group_XAxisScale.Controls.Add(this.lbl_XAxisScaleSegments);
            this.group_XAxisScale.Controls.Add(this.lbl_XAxisScaleNameFontSize);
            this.group_XAxisScale.Controls.Add(this.num_XAxisScaleNameFontSize);
            this.group_XAxisScale.Controls.Add(this.color_XAxisScaleBrush);
            this.group_XAxisScale.Controls.Add(this.num_DecimalPlaces);
            this.group_XAxisScale.Controls.Add(this.num_XAxisScaleInterval);
            this.group_XAxisScale.Controls.Add(this.lbl_XAxisScaleUnitFontSize);
            this.group_XAxisScale.Location = new System.Drawing.Point(314, 220);
            this.group_XAxisScale.Name = "group_XAxisScale";
            this.group_XAxisScale.Size = new System.Drawing.Size(300, 214);
            this.group_XAxisScale.TabIndex = 15;
            this.group_XAxisScale.TabStop = false;
            this.group_XAxisScale.Text = "Time axis";
            // 
            // num_XAxisScaleSubSegments
            // 
            this.num_XAxisScaleSubSegments.Location = new System.Drawing.Point(179, 180);
            this.num_XAxisScaleSubSegments.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.num_XAxisScaleSubSegments.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_XAxisScaleSubSegments.Name = "num_XAxisScaleSubSegments";
            this.num_XAxisScaleSubSegments.Size = new System.Drawing.Size(110, 20);
            this.num_XAxisScaleSubSegments.TabIndex = 29;
            this.num_XAxisScaleSubSegments.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_XAxisScaleSubSegments.ValueChanged += new System.EventHandler(this.num_XAxisScaleSubSegments_ValueChanged);
            // 
            // lbl_DecimalPlaces
            // 
            this.lbl_DecimalPlaces.AutoSize = true;
            this.lbl_DecimalPlaces.BackColor = System.Drawing.Color.Transparent;
            this.lbl_DecimalPlaces.Location = new System.Drawing.Point(8, 26);
            this.lbl_DecimalPlaces.Name = "lbl_DecimalPlaces";
            this.lbl_DecimalPlaces.Size = new System.Drawing.Size(80, 13);
            this.lbl_DecimalPlaces.TabIndex = 16;
            this.lbl_DecimalPlaces.Text = "Decimal Places";
            // 
            // num_XAxisScaleSegments
            // 
            this.num_XAxisScaleSegments.Location = new System.Drawing.Point(179, 154);
            this.num_XAxisScaleSegments.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_XAxisScaleSegments.Name = "num_XAxisScaleSegments";
            this.num_XAxisScaleSegments.Size = new System.Drawing.Size(110, 20);
            this.num_XAxisScaleSegments.TabIndex = 27;
            this.num_XAxisScaleSegments.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_XAxisScaleSegments.ValueChanged += new System.EventHandler(this.num_XAxisScaleSegments_ValueChanged);
            // 
            // lbl_XAxisScaleSubSegments
            // 
            this.lbl_XAxisScaleSubSegments.AutoSize = true;
            this.lbl_XAxisScaleSubSegments.BackColor = System.Drawing.Color.Transparent;
            this.lbl_XAxisScaleSubSegments.Location = new System.Drawing.Point(8, 182);
            this.lbl_XAxisScaleSubSegments.Name = "lbl_XAxisScaleSubSegments";
            this.lbl_XAxisScaleSubSegments.Size = new System.Drawing.Size(76, 13);
            this.lbl_XAxisScaleSubSegments.TabIndex = 28;
            this.lbl_XAxisScaleSubSegments.Text = "Sub Segments";
            // 
            // lbl_XAxisScaleBrush
            // 
            this.lbl_XAxisScaleBrush.AutoSize = true;
            this.lbl_XAxisScaleBrush.BackColor = System.Drawing.Color.Transparent;
            this.lbl_XAxisScaleBrush.Location = new System.Drawing.Point(8, 52);
            this.lbl_XAxisScaleBrush.Name = "lbl_XAxisScaleBrush";
            this.lbl_XAxisScaleBrush.Size = new System.Drawing.Size(31, 13);
            this.lbl_XAxisScaleBrush.TabIndex = 18;
            this.lbl_XAxisScaleBrush.Text = "Color";
            // 
            // lbl_XAxisScaleInterval
            // 
            this.lbl_XAxisScaleInterval.AutoSize = true;
            this.lbl_XAxisScaleInterval.BackColor = System.Drawing.Color.Transparent;
            this.lbl_XAxisScaleInterval.Location = new System.Drawing.Point(8, 78);
            this.lbl_XAxisScaleInterval.Name = "lbl_XAxisScaleInterval";
            this.lbl_XAxisScaleInterval.Size = new System.Drawing.Size(42, 13);
            this.lbl_XAxisScaleInterval.TabIndex = 20;
            this.lbl_XAxisScaleInterval.Text = "Interval";
            // 
            // num_XAxisScaleUnitFontSize
            // 
            this.num_XAxisScaleUnitFontSize.DecimalPlaces = 1;
            this.num_XAxisScaleUnitFontSize.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_XAxisScaleUnitFontSize.Location = new System.Drawing.Point(179, 128);
            this.num_XAxisScaleUnitFontSize.Name = "num_XAxisScaleUnitFontSize";
            this.num_XAxisScaleUnitFontSize.Size = new System.Drawing.Size(110, 20);
            this.num_XAxisScaleUnitFontSize.TabIndex = 25;
            this.num_XAxisScaleUnitFontSize.ValueChanged += new System.EventHandler(this.num_XAxisScaleUnitFontSize_ValueChanged);
            // 
            // lbl_XAxisScaleSegments
            // 
            this.lbl_XAxisScaleSegments.AutoSize = true;
            this.lbl_XAxisScaleSegments.BackColor = System.Drawing.Color.Transparent;
            this.lbl_XAxisScaleSegments.Location = new System.Drawing.Point(8, 156);
            this.lbl_XAxisScaleSegments.Name = "lbl_XAxisScaleSegments";
            this.lbl_XAxisScaleSegments.Size = new System.Drawing.Size(54, 13);
            this.lbl_XAxisScaleSegments.TabIndex = 26;
            this.lbl_XAxisScaleSegments.Text = "Segments";
            // 
            // lbl_XAxisScaleNameFontSize
            // 
            this.lbl_XAxisScaleNameFontSize.AutoSize = true;
            this.lbl_XAxisScaleNameFontSize.BackColor = System.Drawing.Color.Transparent;
            this.lbl_XAxisScaleNameFontSize.Location = new System.Drawing.Point(8, 104);
            this.lbl_XAxisScaleNameFontSize.Name = "lbl_XAxisScaleNameFontSize";
            this.lbl_XAxisScaleNameFontSize.Size = new System.Drawing.Size(82, 13);
            this.lbl_XAxisScaleNameFontSize.TabIndex = 22;
            this.lbl_XAxisScaleNameFontSize.Text = "Name Font Size";
            // 
            // num_XAxisScaleNameFontSize
            // 
            this.num_XAxisScaleNameFontSize.DecimalPlaces = 1;
            this.num_XAxisScaleNameFontSize.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_XAxisScaleNameFontSize.Location = new System.Drawing.Point(179, 102);
            this.num_XAxisScaleNameFontSize.Name = "num_XAxisScaleNameFontSize";
            this.num_XAxisScaleNameFontSize.Size = new System.Drawing.Size(110, 20);
            this.num_XAxisScaleNameFontSize.TabIndex = 23;
            this.num_XAxisScaleNameFontSize.ValueChanged += new System.EventHandler(this.num_XAxisScaleNameFontSize_ValueChanged);
            // 
            // color_XAxisScaleBrush
            // 
            this.color_XAxisScaleBrush.Color = System.Drawing.Color.Black;
            this.color_XAxisScaleBrush.Location = new System.Drawing.Point(179, 48);
            this.color_XAxisScaleBrush.Name = "color_XAxisScaleBrush";
            this.color_XAxisScaleBrush.Size = new System.Drawing.Size(110, 21);
            this.color_XAxisScaleBrush.TabIndex = 19;
            this.color_XAxisScaleBrush.Text = "Black";
            this.color_XAxisScaleBrush.ColorChanged += new System.EventHandler(this.color_XAxisScaleBrush_ColorChanged);
            // 
            // num_DecimalPlaces
            // 
            this.num_DecimalPlaces.Location = new System.Drawing.Point(179, 24);
            this.num_DecimalPlaces.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.num_DecimalPlaces.Name = "num_DecimalPlaces";
            this.num_DecimalPlaces.Size = new System.Drawing.Size(110, 20);
            this.num_DecimalPlaces.TabIndex = 17;
            this.num_DecimalPlaces.ValueChanged += new System.EventHandler(this.num_DecimalPlaces_ValueChanged);
            // 
            // num_XAxisScaleInterval
            // 
            this.num_XAxisScaleInterval.Location = new System.Drawing.Point(179, 76);
            this.num_XAxisScaleInterval.Name = "num_XAxisScaleInterval";
            this.num_XAxisScaleInterval.Size = new System.Drawing.Size(110, 20);
            this.num_XAxisScaleInterval.TabIndex = 21;
            this.num_XAxisScaleInterval.ValueChanged += new System.EventHandler(this.num_XAxisScaleInterval_ValueChanged);
            // 
            // lbl_XAxisScaleUnitFontSize
            // 
            this.lbl_XAxisScaleUnitFontSize.AutoSize = true;
            this.lbl_XAxisScaleUnitFontSize.BackColor = System.Drawing.Color.Transparent;
            this.lbl_XAxisScaleUnitFontSize.Location = new System.Drawing.Point(8, 130);
            this.lbl_XAxisScaleUnitFontSize.Name = "lbl_XAxisScaleUnitFontSize";
            this.lbl_XAxisScaleUnitFontSize.Size = new System.Drawing.Size(73, 13);
            this.lbl_XAxisScaleUnitFontSize.TabIndex = 24;
            this.lbl_XAxisScaleUnitFontSize.Text = "Unit Font Size";
            // 
            // group_YAxisScale
            // 
            this.group_YAxisScale.Controls.Add(this.check_AutoScale);
            this.group_YAxisScale.Controls.Add(this.lbl_AutoScale);
            this.group_YAxisScale.Controls.Add(this.lbl_YAxisScaleSubSegments);
            this.group_YAxisScale.Controls.Add(this.num_YAxisScaleSegments);
            this.group_YAxisScale.Controls.Add(this.num_YAxisScaleSubSegments);
            this.group_YAxisScale.Controls.Add(this.lbl_YAxisScaleSegments);
            this.group_YAxisScale.Location = new System.Drawing.Point(3, 330);
            this.group_YAxisScale.Name = "group_YAxisScale";
            this.group_YAxisScale.Size = new System.Drawing.Size(300, 104);
            this.group_YAxisScale.TabIndex = 8;
            this.group_YAxisScale.TabStop = false;
            this.group_YAxisScale.Text = "Value axis";
            // 
            // check_AutoScale
            // 
            this.check_AutoScale.AutoSize = true;
            this.check_AutoScale.Location = new System.Drawing.Point(173, 26);
            this.check_AutoScale.Name = "check_AutoScale";
            this.check_AutoScale.Size = new System.Drawing.Size(15, 14);
            this.check_AutoScale.TabIndex = 10;
            this.check_AutoScale.UseVisualStyleBackColor = true;
            this.check_AutoScale.CheckedChanged += new System.EventHandler(this.check_AutoScale_CheckedChanged);
            // 
            // lbl_AutoScale
            // 
            this.lbl_AutoScale.AutoSize = true;
            this.lbl_AutoScale.BackColor = System.Drawing.Color.Transparent;
            this.lbl_AutoScale.Location = new System.Drawing.Point(8, 26);
            this.lbl_AutoScale.Name = "lbl_AutoScale";
            this.lbl_AutoScale.Size = new System.Drawing.Size(59, 13);
            this.lbl_AutoScale.TabIndex = 9;
            this.lbl_AutoScale.Text = "Auto Scale";
            // 
            // lbl_YAxisScaleSubSegments
            // 
            this.lbl_YAxisScaleSubSegments.AutoSize = true;
            this.lbl_YAxisScaleSubSegments.BackColor = System.Drawing.Color.Transparent;
            this.lbl_YAxisScaleSubSegments.Location = new System.Drawing.Point(8, 78);
            this.lbl_YAxisScaleSubSegments.Name = "lbl_YAxisScaleSubSegments";
            this.lbl_YAxisScaleSubSegments.Size = new System.Drawing.Size(76, 13);
            this.lbl_YAxisScaleSubSegments.TabIndex = 13;
            this.lbl_YAxisScaleSubSegments.Text = "Sub Segments";
            // 
            // num_YAxisScaleSegments
            // 
            this.num_YAxisScaleSegments.Location = new System.Drawing.Point(173, 50);
            this.num_YAxisScaleSegments.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_YAxisScaleSegments.Name = "num_YAxisScaleSegments";
            this.num_YAxisScaleSegments.Size = new System.Drawing.Size(110, 20);
            this.num_YAxisScaleSegments.TabIndex = 12;
            this.num_YAxisScaleSegments.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_YAxisScaleSegments.ValueChanged += new System.EventHandler(this.num_YAxisScaleSegments_ValueChanged);
            // 
            // num_YAxisScaleSubSegments
            // 
            this.num_YAxisScaleSubSegments.Location = new System.Drawing.Point(173, 76);
            this.num_YAxisScaleSubSegments.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.num_YAxisScaleSubSegments.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_YAxisScaleSubSegments.Name = "num_YAxisScaleSubSegments";
            this.num_YAxisScaleSubSegments.Size = new System.Drawing.Size(110, 20);
            this.num_YAxisScaleSubSegments.TabIndex = 14;
            this.num_YAxisScaleSubSegments.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_YAxisScaleSubSegments.ValueChanged += new System.EventHandler(this.num_YAxisScaleSubSegments_ValueChanged);
            // 
            // lbl_YAxisScaleSegments
            // 
            this.lbl_YAxisScaleSegments.AutoSize = true;
            this.lbl_YAxisScaleSegments.BackColor = System.Drawing.Color.Transparent;
            this.lbl_YAxisScaleSegments.Location = new System.Drawing.Point(8, 52);
            this.lbl_YAxisScaleSegments.Name = "lbl_YAxisScaleSegments";
            this.lbl_YAxisScaleSegments.Size = new System.Drawing.Size(54, 13);
            this.lbl_YAxisScaleSegments.TabIndex = 11;
            this.lbl_YAxisScaleSegments.Text = "Segments";
            // 
            // group_Scale
            // 
            this.group_Scale.Controls.Add(this.lbl_ScaleLineLength);
            this.group_Scale.Controls.Add(this.lbl_ScaleSubLineLength);
            this.group_Scale.Controls.Add(this.lbl_ScaleThickness);
            this.group_Scale.Controls.Add(this.num_ScaleLineLength);
            this.group_Scale.Controls.Add(this.num_ScaleSubLineLength);
            this.group_Scale.Controls.Add(this.num_ScaleThickness);
            this.group_Scale.Location = new System.Drawing.Point(3, 220);
            this.group_Scale.Name = "group_Scale";
            this.group_Scale.Size = new System.Drawing.Size(300, 104);
            this.group_Scale.TabIndex = 1;
            this.group_Scale.TabStop = false;
            this.group_Scale.Text = "Axes";
            // 
            // lbl_ScaleLineLength
            // 
            this.lbl_ScaleLineLength.AutoSize = true;
            this.lbl_ScaleLineLength.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScaleLineLength.Location = new System.Drawing.Point(8, 26);
            this.lbl_ScaleLineLength.Name = "lbl_ScaleLineLength";
            this.lbl_ScaleLineLength.Size = new System.Drawing.Size(63, 13);
            this.lbl_ScaleLineLength.TabIndex = 2;
            this.lbl_ScaleLineLength.Text = "Line Length";
            // 
            // lbl_ScaleSubLineLength
            // 
            this.lbl_ScaleSubLineLength.AutoSize = true;
            this.lbl_ScaleSubLineLength.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScaleSubLineLength.Location = new System.Drawing.Point(8, 52);
            this.lbl_ScaleSubLineLength.Name = "lbl_ScaleSubLineLength";
            this.lbl_ScaleSubLineLength.Size = new System.Drawing.Size(85, 13);
            this.lbl_ScaleSubLineLength.TabIndex = 4;
            this.lbl_ScaleSubLineLength.Text = "Sub Line Length";
            // 
            // lbl_ScaleThickness
            // 
            this.lbl_ScaleThickness.AutoSize = true;
            this.lbl_ScaleThickness.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScaleThickness.Location = new System.Drawing.Point(8, 78);
            this.lbl_ScaleThickness.Name = "lbl_ScaleThickness";
            this.lbl_ScaleThickness.Size = new System.Drawing.Size(56, 13);
            this.lbl_ScaleThickness.TabIndex = 6;
            this.lbl_ScaleThickness.Text = "Thickness";
            // 
            // num_ScaleLineLength
            // 
            this.num_ScaleLineLength.DecimalPlaces = 1;
            this.num_ScaleLineLength.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_ScaleLineLength.Location = new System.Drawing.Point(172, 24);
            this.num_ScaleLineLength.Name = "num_ScaleLineLength";
            this.num_ScaleLineLength.Size = new System.Drawing.Size(110, 20);
            this.num_ScaleLineLength.TabIndex = 3;
            this.num_ScaleLineLength.ValueChanged += new System.EventHandler(this.num_ScaleLineLength_ValueChanged);
            // 
            // num_ScaleSubLineLength
            // 
            this.num_ScaleSubLineLength.DecimalPlaces = 1;
            this.num_ScaleSubLineLength.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_ScaleSubLineLength.Location = new System.Drawing.Point(172, 50);
            this.num_ScaleSubLineLength.Name = "num_ScaleSubLineLength";
            this.num_ScaleSubLineLength.Size = new System.Drawing.Size(110, 20);
            this.num_ScaleSubLineLength.TabIndex = 5;
            this.num_ScaleSubLineLength.ValueChanged += new System.EventHandler(this.num_ScaleSubLineLength_ValueChanged);
            // 
            // num_ScaleThickness
            // 
            this.num_ScaleThickness.DecimalPlaces = 1;
            this.num_ScaleThickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_ScaleThickness.Location = new System.Drawing.Point(172, 76);
            this.num_ScaleThickness.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.num_ScaleThickness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_ScaleThickness.Name = "num_ScaleThickness";
            this.num_ScaleThickness.Size = new System.Drawing.Size(110, 20);
            this.num_ScaleThickness.TabIndex = 7;
            this.num_ScaleThickness.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_ScaleThickness.ValueChanged += new System.EventHandler(this.num_ScaleThickness_ValueChanged);
            // 
            // pnl_Control
            // 
            this.pnl_Control.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnl_Control.Location = new System.Drawing.Point(14, 14);
            this.pnl_Control.Name = "pnl_Control";
            this.pnl_Control.Size = new System.Drawing.Size(589, 200);
            this.pnl_Control.TabIndex = 0;
            // 
            // ultraTabPage_Scope
            // 
            this.ultraTabPage_Scope.Controls.Add(this.group_ScopeSubGrid);
            this.ultraTabPage_Scope.Controls.Add(this.group_ScopeGrid);
            this.ultraTabPage_Scope.Controls.Add(this.group_Legend);
            this.ultraTabPage_Scope.Controls.Add(this.group_GeneralScope);
            this.ultraTabPage_Scope.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPage_Scope.Name = "ultraTabPage_Scope";
            this.ultraTabPage_Scope.Size = new System.Drawing.Size(617, 549);
            // 
            // group_ScopeSubGrid
            // 
            this.group_ScopeSubGrid.Controls.Add(this.num_ScopeSubGridThickness);
            this.group_ScopeSubGrid.Controls.Add(this.lbl_ScopeSubGridBrush);
            this.group_ScopeSubGrid.Controls.Add(this.num_ScopeSubGridTransparency);
            this.group_ScopeSubGrid.Controls.Add(this.color_ScopeSubGridBrush);
            this.group_ScopeSubGrid.Controls.Add(this.lbl_ScopeSubGridThickness);
            this.group_ScopeSubGrid.Controls.Add(this.lbl_ScopeSubGridTransparency);
            this.group_ScopeSubGrid.Location = new System.Drawing.Point(314, 298);
            this.group_ScopeSubGrid.Name = "group_ScopeSubGrid";
            this.group_ScopeSubGrid.Size = new System.Drawing.Size(300, 105);
            this.group_ScopeSubGrid.TabIndex = 11;
            this.group_ScopeSubGrid.TabStop = false;
            this.group_ScopeSubGrid.Text = "Scope Sub Grid";
            // 
            // num_ScopeSubGridThickness
            // 
            this.num_ScopeSubGridThickness.DecimalPlaces = 1;
            this.num_ScopeSubGridThickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_ScopeSubGridThickness.Location = new System.Drawing.Point(179, 76);
            this.num_ScopeSubGridThickness.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.num_ScopeSubGridThickness.Name = "num_ScopeSubGridThickness";
            this.num_ScopeSubGridThickness.Size = new System.Drawing.Size(110, 20);
            this.num_ScopeSubGridThickness.TabIndex = 17;
            this.num_ScopeSubGridThickness.ValueChanged += new System.EventHandler(this.num_ScopeSubGridThickness_ValueChanged);
            // 
            // lbl_ScopeSubGridBrush
            // 
            this.lbl_ScopeSubGridBrush.AutoSize = true;
            this.lbl_ScopeSubGridBrush.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeSubGridBrush.Location = new System.Drawing.Point(8, 26);
            this.lbl_ScopeSubGridBrush.Name = "lbl_ScopeSubGridBrush";
            this.lbl_ScopeSubGridBrush.Size = new System.Drawing.Size(31, 13);
            this.lbl_ScopeSubGridBrush.TabIndex = 12;
            this.lbl_ScopeSubGridBrush.Text = "Color";
            // 
            // color_ScopeSubGridBrush
            // 
            this.color_ScopeSubGridBrush.Color = System.Drawing.Color.Black;
            this.color_ScopeSubGridBrush.Location = new System.Drawing.Point(179, 22);
            this.color_ScopeSubGridBrush.Name = "color_ScopeSubGridBrush";
            this.color_ScopeSubGridBrush.Size = new System.Drawing.Size(110, 21);
            this.color_ScopeSubGridBrush.TabIndex = 13;
            this.color_ScopeSubGridBrush.Text = "Black";
            this.color_ScopeSubGridBrush.ColorChanged += new System.EventHandler(this.color_ScopeSubGridBrush_ColorChanged);
            // 
            // lbl_ScopeSubGridThickness
            // 
            this.lbl_ScopeSubGridThickness.AutoSize = true;
            this.lbl_ScopeSubGridThickness.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeSubGridThickness.Location = new System.Drawing.Point(8, 78);
            this.lbl_ScopeSubGridThickness.Name = "lbl_ScopeSubGridThickness";
            this.lbl_ScopeSubGridThickness.Size = new System.Drawing.Size(56, 13);
            this.lbl_ScopeSubGridThickness.TabIndex = 16;
            this.lbl_ScopeSubGridThickness.Text = "Thickness";
            // 
            // lbl_ScopeSubGridTransparency
            // 
            this.lbl_ScopeSubGridTransparency.AutoSize = true;
            this.lbl_ScopeSubGridTransparency.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeSubGridTransparency.Location = new System.Drawing.Point(8, 52);
            this.lbl_ScopeSubGridTransparency.Name = "lbl_ScopeSubGridTransparency";
            this.lbl_ScopeSubGridTransparency.Size = new System.Drawing.Size(72, 13);
            this.lbl_ScopeSubGridTransparency.TabIndex = 14;
            this.lbl_ScopeSubGridTransparency.Text = "Transparency";
            // 
            // group_ScopeGrid
            // 
            this.group_ScopeGrid.Controls.Add(this.lbl_ScopeGridBrush);
            this.group_ScopeGrid.Controls.Add(this.lbl_ScopeGridTransparency);
            this.group_ScopeGrid.Controls.Add(this.lbl_ScopeGridThickness);
            this.group_ScopeGrid.Controls.Add(this.color_ScopeGridBrush);
            this.group_ScopeGrid.Controls.Add(this.num_ScopeGridTransparency);
            this.group_ScopeGrid.Controls.Add(this.num_ScopeGridThickness);
            this.group_ScopeGrid.Location = new System.Drawing.Point(3, 298);
            this.group_ScopeGrid.Name = "group_ScopeGrid";
            this.group_ScopeGrid.Size = new System.Drawing.Size(300, 105);
            this.group_ScopeGrid.TabIndex = 4;
            this.group_ScopeGrid.TabStop = false;
            this.group_ScopeGrid.Text = "Scope Grid";
            // 
            // lbl_ScopeGridBrush
            // 
            this.lbl_ScopeGridBrush.AutoSize = true;
            this.lbl_ScopeGridBrush.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeGridBrush.Location = new System.Drawing.Point(8, 26);
            this.lbl_ScopeGridBrush.Name = "lbl_ScopeGridBrush";
            this.lbl_ScopeGridBrush.Size = new System.Drawing.Size(31, 13);
            this.lbl_ScopeGridBrush.TabIndex = 5;
            this.lbl_ScopeGridBrush.Text = "Color";
            // 
            // lbl_ScopeGridTransparency
            // 
            this.lbl_ScopeGridTransparency.AutoSize = true;
            this.lbl_ScopeGridTransparency.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeGridTransparency.Location = new System.Drawing.Point(8, 52);
            this.lbl_ScopeGridTransparency.Name = "lbl_ScopeGridTransparency";
            this.lbl_ScopeGridTransparency.Size = new System.Drawing.Size(72, 13);
            this.lbl_ScopeGridTransparency.TabIndex = 7;
            this.lbl_ScopeGridTransparency.Text = "Transparency";
            // 
            // lbl_ScopeGridThickness
            // 
            this.lbl_ScopeGridThickness.AutoSize = true;
            this.lbl_ScopeGridThickness.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeGridThickness.Location = new System.Drawing.Point(8, 78);
            this.lbl_ScopeGridThickness.Name = "lbl_ScopeGridThickness";
            this.lbl_ScopeGridThickness.Size = new System.Drawing.Size(56, 13);
            this.lbl_ScopeGridThickness.TabIndex = 9;
            this.lbl_ScopeGridThickness.Text = "Thickness";
            // 
            // color_ScopeGridBrush
            // 
            this.color_ScopeGridBrush.Color = System.Drawing.Color.Black;
            this.color_ScopeGridBrush.Location = new System.Drawing.Point(172, 22);
            this.color_ScopeGridBrush.Name = "color_ScopeGridBrush";
            this.color_ScopeGridBrush.Size = new System.Drawing.Size(110, 21);
            this.color_ScopeGridBrush.TabIndex = 6;
            this.color_ScopeGridBrush.Text = "Black";
            this.color_ScopeGridBrush.ColorChanged += new System.EventHandler(this.color_ScopeGridBrush_ColorChanged);
            // 
            // num_ScopeGridThickness
            // 
            this.num_ScopeGridThickness.DecimalPlaces = 1;
            this.num_ScopeGridThickness.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_ScopeGridThickness.Location = new System.Drawing.Point(172, 76);
            this.num_ScopeGridThickness.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.num_ScopeGridThickness.Name = "num_ScopeGridThickness";
            this.num_ScopeGridThickness.Size = new System.Drawing.Size(110, 20);
            this.num_ScopeGridThickness.TabIndex = 10;
            this.num_ScopeGridThickness.ValueChanged += new System.EventHandler(this.num_ScopeGridThickness_ValueChanged);
            // 
            // group_Legend
            // 
            this.group_Legend.Controls.Add(this.num_LegendTransparency);
            this.group_Legend.Controls.Add(this.lbl_LegendBackground);
            this.group_Legend.Controls.Add(this.color_LegendBackground);
            this.group_Legend.Controls.Add(this.lbl_LegendTransparency);
            this.group_Legend.Location = new System.Drawing.Point(3, 430);
            this.group_Legend.Name = "group_Legend";
            this.group_Legend.Size = new System.Drawing.Size(611, 52);
            this.group_Legend.TabIndex = 1;
            this.group_Legend.TabStop = false;
            this.group_Legend.Text = "Legend";
            // 
            // lbl_LegendBackground
            // 
            this.lbl_LegendBackground.AutoSize = true;
            this.lbl_LegendBackground.BackColor = System.Drawing.Color.Transparent;
            this.lbl_LegendBackground.Location = new System.Drawing.Point(8, 26);
            this.lbl_LegendBackground.Name = "lbl_LegendBackground";
            this.lbl_LegendBackground.Size = new System.Drawing.Size(65, 13);
            this.lbl_LegendBackground.TabIndex = 2;
            this.lbl_LegendBackground.Text = "Background";
            // 
            // color_LegendBackground
            // 
            this.color_LegendBackground.Color = System.Drawing.Color.Black;
            this.color_LegendBackground.Location = new System.Drawing.Point(172, 22);
            this.color_LegendBackground.Name = "color_LegendBackground";
            this.color_LegendBackground.Size = new System.Drawing.Size(110, 21);
            this.color_LegendBackground.TabIndex = 3;
            this.color_LegendBackground.Text = "Black";
            this.color_LegendBackground.ColorChanged += new System.EventHandler(this.color_LegendBackground_ColorChanged);
            // 
            // lbl_LegendTransparency
            // 
            this.lbl_LegendTransparency.AutoSize = true;
            this.lbl_LegendTransparency.BackColor = System.Drawing.Color.Transparent;
            this.lbl_LegendTransparency.Location = new System.Drawing.Point(319, 26);
            this.lbl_LegendTransparency.Name = "lbl_LegendTransparency";
            this.lbl_LegendTransparency.Size = new System.Drawing.Size(72, 13);
            this.lbl_LegendTransparency.TabIndex = 16;
            this.lbl_LegendTransparency.Text = "Transparency";
            // 
            // group_GeneralScope
            // 
            this.group_GeneralScope.Controls.Add(this.lbl_ScopeBackground);
            this.group_GeneralScope.Controls.Add(this.color_ScopeBackground);
            this.group_GeneralScope.Location = new System.Drawing.Point(3, 220);
            this.group_GeneralScope.Name = "group_GeneralScope";
            this.group_GeneralScope.Size = new System.Drawing.Size(611, 52);
            this.group_GeneralScope.TabIndex = 1;
            this.group_GeneralScope.TabStop = false;
            this.group_GeneralScope.Text = "General";
            // 
            // lbl_ScopeBackground
            // 
            this.lbl_ScopeBackground.AutoSize = true;
            this.lbl_ScopeBackground.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ScopeBackground.Location = new System.Drawing.Point(8, 26);
            this.lbl_ScopeBackground.Name = "lbl_ScopeBackground";
            this.lbl_ScopeBackground.Size = new System.Drawing.Size(99, 13);
            this.lbl_ScopeBackground.TabIndex = 2;
            this.lbl_ScopeBackground.Text = "Scope Background";
            // 
            // color_ScopeBackground
            // 
            this.color_ScopeBackground.Color = System.Drawing.Color.Black;
            this.color_ScopeBackground.Location = new System.Drawing.Point(172, 22);
            this.color_ScopeBackground.Name = "color_ScopeBackground";
            this.color_ScopeBackground.Size = new System.Drawing.Size(110, 21);
            this.color_ScopeBackground.TabIndex = 3;
            this.color_ScopeBackground.Text = "Black";
            this.color_ScopeBackground.ColorChanged += new System.EventHandler(this.color_ScopeBackground_ColorChanged);
            // 
            // ultraTabPage_Alarm
            // 
            this.ultraTabPage_Alarm.Controls.Add(this.GridAlarm);
            this.ultraTabPage_Alarm.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPage_Alarm.Name = "ultraTabPage_Alarm";
            this.ultraTabPage_Alarm.Size = new System.Drawing.Size(617, 549);
            // 
            // GridAlarm
            // 
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.GridAlarm.DisplayLayout.Appearance = appearance28;
            this.GridAlarm.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.GridAlarm.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.GridAlarm.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance29.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance29.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance29.BorderColor = System.Drawing.SystemColors.Window;
            this.GridAlarm.DisplayLayout.GroupByBox.Appearance = appearance29;
            appearance30.ForeColor = System.Drawing.SystemColors.GrayText;
            this.GridAlarm.DisplayLayout.GroupByBox.BandLabelAppearance = appearance30;
            this.GridAlarm.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.GridAlarm.DisplayLayout.GroupByBox.Hidden = true;
            appearance31.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance31.BackColor2 = System.Drawing.SystemColors.Control;
            appearance31.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance31.ForeColor = System.Drawing.SystemColors.GrayText;
            this.GridAlarm.DisplayLayout.GroupByBox.PromptAppearance = appearance31;
            this.GridAlarm.DisplayLayout.MaxColScrollRegions = 1;
            this.GridAlarm.DisplayLayout.MaxRowScrollRegions = 1;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            appearance32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.GridAlarm.DisplayLayout.Override.ActiveCellAppearance = appearance32;
            appearance33.BackColor = System.Drawing.SystemColors.Highlight;
            appearance33.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.GridAlarm.DisplayLayout.Override.ActiveRowAppearance = appearance33;
            this.GridAlarm.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.GridAlarm.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            this.GridAlarm.DisplayLayout.Override.CardAreaAppearance = appearance34;
            appearance35.BorderColor = System.Drawing.Color.Silver;
            appearance35.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.GridAlarm.DisplayLayout.Override.CellAppearance = appearance35;
            this.GridAlarm.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.GridAlarm.DisplayLayout.Override.CellPadding = 0;
            appearance36.BackColor = System.Drawing.SystemColors.Control;
            appearance36.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance36.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance36.BorderColor = System.Drawing.SystemColors.Window;
            this.GridAlarm.DisplayLayout.Override.GroupByRowAppearance = appearance36;
            appearance37.TextHAlignAsString = "Left";
            this.GridAlarm.DisplayLayout.Override.HeaderAppearance = appearance37;
            this.GridAlarm.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            this.GridAlarm.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this.GridAlarm.DisplayLayout.Override.RowAppearance = appearance38;
            this.GridAlarm.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.GridAlarm.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.GridAlarm.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance39.BackColor = System.Drawing.SystemColors.ControlLight;
            this.GridAlarm.DisplayLayout.Override.TemplateAddRowAppearance = appearance39;
            this.GridAlarm.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.GridAlarm.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.GridAlarm.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.GridAlarm.Location = new System.Drawing.Point(14, 232);
            this.GridAlarm.Name = "GridAlarm";
            this.GridAlarm.Size = new System.Drawing.Size(588, 314);
            this.GridAlarm.TabIndex = 1;
            this.GridAlarm.Text = "ultraGrid1";
            this.GridAlarm.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.GridAlarm_AfterCellUpdate);
            this.GridAlarm.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.GridAlarm_InitializeLayout);
            this.GridAlarm.AfterRowActivate += new System.EventHandler(this.GridAlarm_AfterRowActivate);
            this.GridAlarm.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.Grid_CellChange);
            this.GridAlarm.AfterCellListCloseUp += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.Grid_AfterCellListCloseUp);
            this.GridAlarm.Error += new Infragistics.Win.UltraWinGrid.ErrorEventHandler(this.Grid_Error);
            this.GridAlarm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            // 
            // ultraTabControl
            // 
            this.ultraTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraTabControl.BackColorInternal = System.Drawing.SystemColors.Control;
            appearance40.BackColor = System.Drawing.SystemColors.Control;
            appearance40.BackColor2 = System.Drawing.SystemColors.Control;
            this.ultraTabControl.ClientAreaAppearance = appearance40;
            this.ultraTabControl.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl.Controls.Add(this.ultraTabPage_General);
            this.ultraTabControl.Controls.Add(this.ultraTabPage_Channels);
            this.ultraTabControl.Controls.Add(this.ultraTabPage_Scale);
            this.ultraTabControl.Controls.Add(this.ultraTabPage_Scope);
            this.ultraTabControl.Controls.Add(this.ultraTabPage_Alarm);
            this.ultraTabControl.Location = new System.Drawing.Point(9, 100);
            this.ultraTabControl.Name = "ultraTabControl";
            this.ultraTabControl.SharedControls.AddRange(new System.Windows.Forms.Control[] {
            this.pnl_Control});
            this.ultraTabControl.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl.Size = new System.Drawing.Size(619, 570);
            this.ultraTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Office2007Ribbon;
            this.ultraTabControl.TabIndex = 0;
            ultraTab1.TabPage = this.ultraTabPage_General;
            ultraTab1.Text = "General";
            ultraTab2.TabPage = this.ultraTabPage_Channels;
            ultraTab2.Text = "Channels";
            ultraTab3.TabPage = this.ultraTabPage_Scale;
            ultraTab3.Text = "Scale";
            ultraTab4.TabPage = this.ultraTabPage_Scope;
            ultraTab4.Text = "Scope";
            ultraTab5.TabPage = this.ultraTabPage_Alarm;
            ultraTab5.Text = "Alarm";
            this.ultraTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5});
            this.ultraTabControl.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.Office2003;
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Controls.Add(this.pnl_Control);
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(617, 549);
            // 
            // picHeader
            // 
            this.picHeader.Image = ((System.Drawing.Image)(resources.GetObject("picHeader.Image")));
            this.picHeader.Location = new System.Drawing.Point(-5, 0);
            this.picHeader.Name = "picHeader";
            this.picHeader.Size = new System.Drawing.Size(650, 94);
            this.picHeader.TabIndex = 12;
            this.picHeader.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(472, 676);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(553, 676);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            // 
            // ultraColorPicker2
            // 
            this.ultraColorPicker2.Location = new System.Drawing.Point(265, 42);
            this.ultraColorPicker2.Name = "ultraColorPicker2";
            this.ultraColorPicker2.Size = new System.Drawing.Size(144, 21);
            this.ultraColorPicker2.TabIndex = 74;
            this.ultraColorPicker2.Text = "Control";
            // 
            // num_ReticleInfoTransparency
            // 
            this.num_ReticleInfoTransparency.Location = new System.Drawing.Point(172, 101);
            this.num_ReticleInfoTransparency.Name = "num_ReticleInfoTransparency";
            this.num_ReticleInfoTransparency.Size = new System.Drawing.Size(110, 20);
            this.num_ReticleInfoTransparency.TabIndex = 7;
            this.num_ReticleInfoTransparency.ValueChanged += new System.EventHandler(this.num_ReticleInfoTransparency_ValueChanged);
            // 
            // num_ScopeSubGridTransparency
            // 
            this.num_ScopeSubGridTransparency.Location = new System.Drawing.Point(179, 50);
            this.num_ScopeSubGridTransparency.Name = "num_ScopeSubGridTransparency";
            this.num_ScopeSubGridTransparency.Size = new System.Drawing.Size(110, 20);
            this.num_ScopeSubGridTransparency.TabIndex = 15;
            this.num_ScopeSubGridTransparency.ValueChanged += new System.EventHandler(this.num_ScopeSubGridTransparency_ValueChanged);
            // 
            // num_ScopeGridTransparency
            // 
            this.num_ScopeGridTransparency.Location = new System.Drawing.Point(172, 50);
            this.num_ScopeGridTransparency.Name = "num_ScopeGridTransparency";
            this.num_ScopeGridTransparency.Size = new System.Drawing.Size(110, 20);
            this.num_ScopeGridTransparency.TabIndex = 8;
            this.num_ScopeGridTransparency.ValueChanged += new System.EventHandler(this.num_ScopeGridTransparency_ValueChanged);
            // 
            // num_LegendTransparency
            // 
            this.num_LegendTransparency.Location = new System.Drawing.Point(490, 24);
            this.num_LegendTransparency.Name = "num_LegendTransparency";
            this.num_LegendTransparency.Size = new System.Drawing.Size(110, 20);
            this.num_LegendTransparency.TabIndex = 17;
            this.num_LegendTransparency.ValueChanged += new System.EventHandler(this.num_LegendTransparency_ValueChanged);
            // 
            // lbl_ForeColor
            // 
            this.lbl_ForeColor.AutoSize = true;
            this.lbl_ForeColor.BackColor = System.Drawing.Color.Transparent;
            this.lbl_ForeColor.Location = new System.Drawing.Point(326, 52);
            this.lbl_ForeColor.Name = "lbl_ForeColor";
            this.lbl_ForeColor.Size = new System.Drawing.Size(88, 13);
            this.lbl_ForeColor.TabIndex = 20;
            this.lbl_ForeColor.Text = "Foreground Color";
            // 
            // color_ForeColor
            // 
            this.color_ForeColor.Color = System.Drawing.Color.Black;
            this.color_ForeColor.Location = new System.Drawing.Point(490, 48);
            this.color_ForeColor.Name = "color_ForeColor";
            this.color_ForeColor.Size = new System.Drawing.Size(110, 21);
            this.color_ForeColor.TabIndex = 21;
            this.color_ForeColor.Text = "Black";
            this.color_ForeColor.ColorChanged += new System.EventHandler(this.color_ForeColor_ColorChanged);
            // 
            // OscilloscopeWizard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(640, 713);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ultraTabControl);
            this.Controls.Add(this.picHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OscilloscopeWizard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Oscilloscope Wizard";
            this.ultraTabPage_General.ResumeLayout(false);
            this.GroupBoxSamplepoints.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridSamplepoints)).EndInit();
            this.group_General.ResumeLayout(false);
            this.group_General.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_Cache)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_AutoScrollOffsetX)).EndInit();
            this.group_MeasurementPointer.ResumeLayout(false);
            this.group_MeasurementPointer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_ReticleSnap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Reticle2Thickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_Reticle2Brush)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Reticle1Thickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_ReticleInfoBackground)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_Reticle1Brush)).EndInit();
            this.ultraTabPage_Channels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridChannels)).EndInit();
            this.ultraTabPage_Scale.ResumeLayout(false);
            this.group_XAxisScale.ResumeLayout(false);
            this.group_XAxisScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleSubSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleUnitFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleNameFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_XAxisScaleBrush)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_DecimalPlaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_XAxisScaleInterval)).EndInit();
            this.group_YAxisScale.ResumeLayout(false);
            this.group_YAxisScale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_YAxisScaleSegments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_YAxisScaleSubSegments)).EndInit();
            this.group_Scale.ResumeLayout(false);
            this.group_Scale.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScaleLineLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScaleSubLineLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScaleThickness)).EndInit();
            this.ultraTabPage_Scope.ResumeLayout(false);
            this.group_ScopeSubGrid.ResumeLayout(false);
            this.group_ScopeSubGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeSubGridThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_ScopeSubGridBrush)).EndInit();
            this.group_ScopeGrid.ResumeLayout(false);
            this.group_ScopeGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color_ScopeGridBrush)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeGridThickness)).EndInit();
            this.group_Legend.ResumeLayout(false);
            this.group_Legend.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color_LegendBackground)).EndInit();
            this.group_GeneralScope.ResumeLayout(false);
            this.group_GeneralScope.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.color_ScopeBackground)).EndInit();
            this.ultraTabPage_Alarm.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridAlarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl)).EndInit();
            this.ultraTabControl.ResumeLayout(false);
            this.ultraTabSharedControlsPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraColorPicker2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ReticleInfoTransparency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeSubGridTransparency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_ScopeGridTransparency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LegendTransparency)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.color_ForeColor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picHeader;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.Misc.UltraButton btnOK;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPage_General;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker ultraColorPicker2;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPage_Channels;
        private System.Windows.Forms.NumericUpDown num_Cache;
        private System.Windows.Forms.Label lbl_Cache;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPage_Scale;
        private Infragistics.Win.Misc.UltraButton btn_RemoveChannel;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPage_Scope;
        private System.Windows.Forms.NumericUpDown num_AutoScrollOffsetX;
        private System.Windows.Forms.Label lbl_AutoScrollOffsetX;
        private System.Windows.Forms.Label lbl_ScopeGridBrush;
        private System.Windows.Forms.NumericUpDownDouble num_ScopeGridTransparency;
        private System.Windows.Forms.Label lbl_ScopeBackground;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_ScopeBackground;
        private System.Windows.Forms.Label lbl_ScopeGridTransparency;
        private System.Windows.Forms.NumericUpDown num_ScopeGridThickness;
        private System.Windows.Forms.Label lbl_ScopeGridThickness;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_ScopeGridBrush;
        private System.Windows.Forms.NumericUpDown num_ScopeSubGridThickness;
        private System.Windows.Forms.Label lbl_ScopeSubGridThickness;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_ScopeSubGridBrush;
        private System.Windows.Forms.Label lbl_ScopeSubGridBrush;
        private System.Windows.Forms.NumericUpDownDouble num_ScopeSubGridTransparency;
        private System.Windows.Forms.Label lbl_ScopeSubGridTransparency;
        private System.Windows.Forms.NumericUpDown num_YAxisScaleSubSegments;
        private System.Windows.Forms.Label lbl_YAxisScaleSubSegments;
        private System.Windows.Forms.NumericUpDown num_YAxisScaleSegments;
        private System.Windows.Forms.Label lbl_YAxisScaleSegments;
        private System.Windows.Forms.NumericUpDown num_ScaleLineLength;
        private System.Windows.Forms.NumericUpDown num_DecimalPlaces;
        private System.Windows.Forms.NumericUpDown num_XAxisScaleNameFontSize;
        private System.Windows.Forms.Label lbl_XAxisScaleNameFontSize;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_XAxisScaleBrush;
        private System.Windows.Forms.Label lbl_XAxisScaleBrush;
        private System.Windows.Forms.NumericUpDown num_XAxisScaleInterval;
        private System.Windows.Forms.Label lbl_XAxisScaleInterval;
        private System.Windows.Forms.NumericUpDown num_ScaleThickness;
        private System.Windows.Forms.Label lbl_ScaleThickness;
        private System.Windows.Forms.Label lbl_ScaleLineLength;
        private System.Windows.Forms.NumericUpDown num_ScaleSubLineLength;
        private System.Windows.Forms.Label lbl_DecimalPlaces;
        private System.Windows.Forms.Label lbl_ScaleSubLineLength;
        private System.Windows.Forms.NumericUpDown num_XAxisScaleSubSegments;
        private System.Windows.Forms.Label lbl_XAxisScaleSubSegments;
        private System.Windows.Forms.NumericUpDown num_XAxisScaleSegments;
        private System.Windows.Forms.Label lbl_XAxisScaleSegments;
        private System.Windows.Forms.NumericUpDown num_XAxisScaleUnitFontSize;
        private System.Windows.Forms.Label lbl_XAxisScaleUnitFontSize;
        private System.Windows.Forms.Label lbl_Reticle1Thickness;
        private System.Windows.Forms.NumericUpDown num_Reticle1Thickness;
        private System.Windows.Forms.Label lbl_ReticleSnapsToPoints;
        private System.Windows.Forms.CheckBox check_ReticleSnapsToPoints;
        private System.Windows.Forms.Label lbl_ReticleSnap;
        private System.Windows.Forms.NumericUpDown num_ReticleSnap;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_Reticle1Brush;
        private System.Windows.Forms.Label lbl_Reticle1Brush;
        private System.Windows.Forms.GroupBox group_MeasurementPointer;
        private System.Windows.Forms.GroupBox group_XAxisScale;
        private System.Windows.Forms.Panel pnl_Control;
        private System.Windows.Forms.GroupBox group_ScopeSubGrid;
        private System.Windows.Forms.GroupBox group_ScopeGrid;
        private System.Windows.Forms.GroupBox group_YAxisScale;
        private System.Windows.Forms.GroupBox group_Scale;
        private System.Windows.Forms.Label lbl_Reticle2Thickness;
        private System.Windows.Forms.NumericUpDown num_Reticle2Thickness;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_Reticle2Brush;
        private System.Windows.Forms.Label lbl_Reticle2Brush;
        private System.Windows.Forms.Label lbl_AutoScale;
        private System.Windows.Forms.CheckBox check_AutoScale;
        private System.Windows.Forms.Label lbl_ReticleInfoBackground;
        private System.Windows.Forms.NumericUpDownDouble num_ReticleInfoTransparency;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_ReticleInfoBackground;
        private System.Windows.Forms.Label lbl_ReticleInfoTransparency;
        private System.Windows.Forms.GroupBox group_General;
        private System.Windows.Forms.GroupBox group_GeneralScope;
        private System.Windows.Forms.GroupBox GroupBoxSamplepoints;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPage_Alarm;
        private Infragistics.Win.UltraWinGrid.UltraGrid GridChannels;
        private Infragistics.Win.UltraWinGrid.UltraGrid GridSamplepoints;
        private Infragistics.Win.UltraWinGrid.UltraGrid GridAlarm;
        private System.Windows.Forms.ComboBox cbox_PlotStyle;
        private System.Windows.Forms.Label lbl_PlotStyle;
        private System.Windows.Forms.GroupBox group_Legend;
        private System.Windows.Forms.Label lbl_LegendBackground;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_LegendBackground;
        private System.Windows.Forms.NumericUpDownDouble num_LegendTransparency;
        private System.Windows.Forms.Label lbl_LegendTransparency;
        private System.Windows.Forms.Label lbl_ForeColor;
        private Infragistics.Win.UltraWinEditors.UltraColorPicker color_ForeColor;
    }
}
