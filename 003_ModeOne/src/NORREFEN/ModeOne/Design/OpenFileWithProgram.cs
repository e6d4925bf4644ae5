/*
 * Shows a modal dialog that lists candidate programs in an Infragistics grid and lets the user
 * pick one to open a given file with. The constructor validates its inputs, binds the caller's
 * collection to the grid, and preselects the first row. Grid events keep the open button enabled
 * only while exactly one row is selected, and keep the "Path" column resized. Confirming stores
 * the chosen object, with the file name written into it, in Program. Cancelling leaves Program
 * null. The caller reads Program after the form closes.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using NORREFEN.Helper.Infragistics;
using NORREFEN.ModeOne.Data;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using lang = NORREFEN.ModeOne.Design.Language.Lang;

namespace NORREFEN.ModeOne.Design
{
    public class OpenFileWithProgram : System.Windows.Forms.Form
    {
        /// <summary>
        /// Full path passed to the constructor; it is copied into the chosen program when the user
        /// confirms.
        /// </summary>
        private string fileName = null;

        /// <summary>
        /// Holds the selection result; stays null until openFileButton_Click runs and is reset to
        /// null on cancel.
        /// </summary>
        private OpenFileObject program = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Infragistics.Win.UltraWinGrid.UltraGrid programsTable;
        private Infragistics.Win.Misc.UltraGroupBox showProgramsGroupBox;
        private Infragistics.Win.Misc.UltraButton openFileCancelButton;
        private Infragistics.Win.Misc.UltraButton openFileButton;
        private UltraToolbarsManager OpenFileWithProgramToolbarsManager;
        private System.Windows.Forms.Panel showProgramsPanel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea infragisticsDockArea3;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea infragisticsDockArea4;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea infragisticsDockArea1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea infragisticsDockArea2;
        private System.ComponentModel.IContainer components = null;

        public OpenFileWithProgram(string fileName, Collection<OpenFileObject> programs)
        {
            // An empty string is rejected here, as well as null, because FileInfo below needs a
            // usable path.
            if (string.IsNullOrEmpty(fileName))
                throw new ArgumentException(lang.ArgumentException_NoFileName, nameof(fileName));

            if (programs == null)
                throw new ArgumentNullException(nameof(programs));

            if (programs.Count == 0)
                throw new ArgumentNullException(lang.ArgumentException_NoProgramAvailable, nameof(programs));

            this.InitializeComponent();

            this.fileName = fileName;

            // Only the name part is shown, so "C:\docs\a.txt" adds " a.txt" to the label's
            // resource text.
            FileInfo xxx = new FileInfo(this.fileName);

            this.label2.Text += " " + xxx.Name;

            this.programsTable.DataSource = programs;

            // With the null-conditional, a null Rows makes the comparison false, so nothing is
            // selected.
            if (this.programsTable.Rows?.Count > 0)
            {
                this.programsTable.Rows[0].Selected = true;
            }
        }

        public OpenFileObject Program => this.program;

        private void openFileCancelButton_Click(object sender, EventArgs e)
        {
            // Escape also ends up here, because InitializeComponent makes this button the form's
            // CancelButton.
            this.program = null;

            this.Close();
        }

        private void openFileButton_Click(object sender, EventArgs e)
        {
            // Takes the bound OpenFileObject behind the selected row; this is the caller's own
            // instance, not a new one.
            this.program = (OpenFileObject)this.programsTable.Selected.Rows[0].ListObject;

            // Writes the file path into that shared object, so the caller's collection item
            // carries it after the dialog closes.
            this.program.FileName = this.fileName;

            this.Close();
        }

        private void UpdateOpenFileButton()
        {
            bool enabled = this.programsTable.Selected.Rows.Count == 1;

            if (enabled)
                this.openFileButton.Enabled = true;
            else
                this.openFileButton.Enabled = false;
        }

        private void programsTable_AfterRowFilterChanged(object sender, Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventArgs e)
        {
            this.UltraWinGrid_AutoResizeGluedColumns(sender, new EventArgs());
        }

        private void programsTable_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            this.UpdateOpenFileButton();
        }

        /// <summary>
        /// Applies the same single-selection rule as UpdateOpenFileButton before reusing the open
        /// handler.
        /// </summary>
        private void programsTable_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            if (this.programsTable.Selected.Rows.Count == 1)
            {
                this.openFileButton_Click(sender, new EventArgs());
            }
        }

        private void programsTable_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            // Returns early while no columns exist, since the named column lookups below need the
            // bound type's "Path", "Image" and "FileName" members.
            if (this.programsTable.Rows.Band.Columns.Count == 0)
                return;

            // Every column starts hidden and read-only; only "Path" and "FileName" are made
            // visible again below.
            foreach (var column in this.programsTable.Rows.Band.Columns)
            {
                column.CellActivation = Activation.NoEdit;
                column.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                column.Hidden = true;
            }

            // Replaces the EditAndSelectText click action set in InitializeComponent, so clicking
            // a cell selects the whole row.
            this.programsTable.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;

            this.programsTable.Rows.Band.Columns["Path"].Header.Caption = lang.CaptionDescription;
            this.programsTable.Rows.Band.Columns["Path"].Hidden = false;

            this.programsTable.Rows.Band.Columns["Image"].Header.VisiblePosition = 0;

            this.programsTable.Rows.Band.Columns["FileName"].Header.Caption = lang.CaptionProgram;
            this.programsTable.Rows.Band.Columns["FileName"].Hidden = false;
            this.programsTable.Rows.Band.Columns["FileName"].Width = 300;

            this.programsTable.Rows.Band.Columns["Image"].Width = 150;
            this.programsTable.Rows.Band.Columns["Image"].Header.VisiblePosition = 1;

            this.programsTable.DisplayLayout.Bands[0].Override.MinRowHeight = 28;

            this.UltraWinGrid_AutoResizeGluedColumns(this, new EventArgs());
        }

        /// <summary>
        /// Copies each row's "Picture" value into the "Image" cell's appearance, so the picture is
        /// drawn as an image rather than as a raw value.
        /// </summary>
        private void programsTable_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e)
        {
            e.Row.Cells["Image"].Appearance.Image = e.Row.Cells["Picture"].Value;
        }

        /// <summary>
        /// Shared by the Resize, filter-change and layout handlers, all of which pass the "Path"
        /// column to the helper.
        /// </summary>
        private void UltraWinGrid_AutoResizeGluedColumns(object sender, EventArgs e)
        {
            UltraWinGridHelper.ResizeGluedColumn(ref this.programsTable, "Path");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies resources between BeginInit/SuspendLayout and
        /// EndInit/ResumeLayout. It wires the grid events, so the layout and row handlers above can
        /// run once DataSource is assigned in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenFileWithProgram));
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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.programsTable = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.showProgramsGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.openFileCancelButton = new Infragistics.Win.Misc.UltraButton();
            this.openFileButton = new Infragistics.Win.Misc.UltraButton();
            this.OpenFileWithProgramToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.showProgramsPanel = new System.Windows.Forms.Panel();
            this.infragisticsDockArea3 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.infragisticsDockArea4 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.infragisticsDockArea1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.infragisticsDockArea2 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.programsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showProgramsGroupBox)).BeginInit();
            this.showProgramsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OpenFileWithProgramToolbarsManager)).BeginInit();
            this.showProgramsPanel.SuspendLayout();
            this.SuspendLayout();

            // 
            // pictureBox1
            // 

            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::NORREFEN.ModeOne.Design.Properties.Resources.document_view1;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;

            // 
            // label1
            // 

            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";

            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";

            //
            //showProgramsGroupBox
            //
            resources.ApplyResources(this.showProgramsGroupBox, "showProgramsGroupBox");
            this.showProgramsGroupBox.Controls.Add(this.programsTable);
            this.showProgramsGroupBox.Name = "showProgramsGroupBox";

            //
            //programsTable
            //

            resources.ApplyResources(this.programsTable, "programsTable");
            this.programsTable.Name = "programsTable";

            resources.ApplyResources(appearance1, "appearance1");
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.White;
            appearance1.ForeColor = System.Drawing.Color.Black;
            this.programsTable.DisplayLayout.Appearance = appearance1;

            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.Color.White;
            this.programsTable.DisplayLayout.GroupByBox.Appearance = appearance2;

            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.programsTable.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.programsTable.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;

            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.programsTable.DisplayLayout.GroupByBox.PromptAppearance = appearance4;

            this.programsTable.DisplayLayout.MaxColScrollRegions = 1;
            this.programsTable.DisplayLayout.MaxRowScrollRegions = 1;

            appearance7.BackColor = System.Drawing.Color.White;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.programsTable.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            this.programsTable.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.programsTable.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            this.programsTable.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.programsTable.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
            this.programsTable.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            this.programsTable.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.programsTable.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;

            appearance8.BackColor = System.Drawing.Color.White;
            this.programsTable.DisplayLayout.Override.CardAreaAppearance = appearance8;

            appearance9.BorderColor = System.Drawing.Color.White;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.programsTable.DisplayLayout.Override.CellAppearance = appearance9;
            this.programsTable.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.programsTable.DisplayLayout.Override.CellPadding = 0;

            appearance10.BackColor = System.Drawing.Color.FromArgb(142, 184, 240);
            this.programsTable.DisplayLayout.Override.FilterCellAppearance = appearance10;

            appearance11.BackColor = System.Drawing.Color.FromArgb(142, 184, 240);
            this.programsTable.DisplayLayout.Override.FilterCellAppearanceActive = appearance11;
            this.programsTable.DisplayLayout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
            this.programsTable.DisplayLayout.Override.FilterOperandStyle = FilterOperandStyle.Edit;
            this.programsTable.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
            this.programsTable.DisplayLayout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
            this.programsTable.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;

            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.Color.White;
            this.programsTable.DisplayLayout.Override.GroupByRowAppearance = appearance12;

            resources.ApplyResources(appearance6, "appearance6");
            this.programsTable.DisplayLayout.Override.HeaderAppearance = appearance6;
            this.programsTable.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            this.programsTable.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;

            appearance13.BackColor = System.Drawing.Color.FromArgb(255, 249, 170);
            this.programsTable.DisplayLayout.Override.RowAlternateAppearance = appearance13;

            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BorderColor = System.Drawing.Color.White;
            this.programsTable.DisplayLayout.Override.RowAppearance = appearance14;
            this.programsTable.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

            appearance15.BackColor = System.Drawing.Color.Orange;
            appearance15.ForeColor = System.Drawing.Color.Black;
            this.programsTable.DisplayLayout.Override.SelectedRowAppearance = appearance15;
            this.programsTable.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.programsTable.DisplayLayout.Override.SummaryDisplayArea = SummaryDisplayAreas.None;

            appearance5.BackColor = System.Drawing.SystemColors.ControlLight;
            this.programsTable.DisplayLayout.Override.TemplateAddRowAppearance = appearance5;

            this.programsTable.DisplayLayout.ColScrollRegions[0].Scrollbar = Scrollbar.Hide;
            this.programsTable.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.programsTable.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.programsTable.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AlignWithDataRows;
            this.programsTable.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            this.programsTable.UseFlatMode = DefaultableBoolean.True;

            this.programsTable.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.programsTable_InitializeLayout);
            this.programsTable.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.programsTable_InitializeRow);
            this.programsTable.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.programsTable_AfterRowFilterChanged);
            this.programsTable.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.programsTable_AfterSelectChange);
            this.programsTable.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.programsTable_DoubleClickRow);
            this.programsTable.Resize += new System.EventHandler(this.UltraWinGrid_AutoResizeGluedColumns);

            //
            //openFileCancelButton
            //
            resources.ApplyResources(this.openFileCancelButton, "openFileCancelButton");
            this.openFileCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.openFileCancelButton.Name = "openFileCancelButton";
            this.openFileCancelButton.Click += new System.EventHandler(this.openFileCancelButton_Click);

            //
            //openFileButton
            //
            resources.ApplyResources(this.openFileButton, "openFileButton");
            this.openFileButton.Name = "openFileButton";
            this.openFileButton.Click += new System.EventHandler(this.openFileButton_Click);

            //
            //OpenFileWithProgramToolbarsManager
            //
            this.OpenFileWithProgramToolbarsManager.IsGlassSupported = false;
            this.OpenFileWithProgramToolbarsManager.Office2007UICompatibility = false;
            this.OpenFileWithProgramToolbarsManager.DesignerFlags = 1;
            this.OpenFileWithProgramToolbarsManager.DockWithinContainer = this;
            this.OpenFileWithProgramToolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.OpenFileWithProgramToolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
            this.OpenFileWithProgramToolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.Default;
            this.OpenFileWithProgramToolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
            this.OpenFileWithProgramToolbarsManager.Ribbon.Visible = true;

            // 
            // showProgramsPanel
            // 
            resources.ApplyResources(this.showProgramsPanel, "showProgramsPanel");
            this.showProgramsPanel.Cursor = System.Windows.Forms.Cursors.Default;
            this.showProgramsPanel.Name = "showProgramsPanel";

            this.showProgramsPanel.Controls.Add(this.label1);
            this.showProgramsPanel.Controls.Add(this.label2);

            this.showProgramsPanel.Controls.Add(this.openFileButton);
            this.showProgramsPanel.Controls.Add(this.openFileCancelButton);
            this.showProgramsPanel.Controls.Add(this.pictureBox1);
            this.showProgramsPanel.Controls.Add(this.showProgramsGroupBox);

            // 
            //infragisticsDockArea3
            // 
            this.infragisticsDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.infragisticsDockArea3.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.infragisticsDockArea3.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.infragisticsDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infragisticsDockArea3.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.infragisticsDockArea3, "infragisticsDockArea3");
            this.infragisticsDockArea3.Name = "infragisticsDockArea3";
            this.infragisticsDockArea3.ToolbarsManager = this.OpenFileWithProgramToolbarsManager;

            // 
            //infragisticsDockArea4
            // 
            this.infragisticsDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.infragisticsDockArea4.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.infragisticsDockArea4.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.infragisticsDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infragisticsDockArea4.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.infragisticsDockArea4, "infragisticsDockArea4");
            this.infragisticsDockArea4.Name = "infragisticsDockArea4";
            this.infragisticsDockArea4.ToolbarsManager = this.OpenFileWithProgramToolbarsManager;

            // 
            //infragisticsDockArea1
            // 
            this.infragisticsDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.infragisticsDockArea1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.infragisticsDockArea1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.infragisticsDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infragisticsDockArea1.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.infragisticsDockArea1, "infragisticsDockArea1");
            this.infragisticsDockArea1.Name = "infragisticsDockArea1";
            this.infragisticsDockArea1.ToolbarsManager = this.OpenFileWithProgramToolbarsManager;

            // 
            //infragisticsDockArea2
            // 
            this.infragisticsDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.infragisticsDockArea2.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.infragisticsDockArea2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.infragisticsDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infragisticsDockArea2.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.infragisticsDockArea2, "infragisticsDockArea2");
            this.infragisticsDockArea2.Name = "infragisticsDockArea2";
            this.infragisticsDockArea2.ToolbarsManager = this.OpenFileWithProgramToolbarsManager;

            //
            //OpenFileWithProgram
            //

            resources.ApplyResources(this, "$this");

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.openFileCancelButton;
            this.Controls.Add(this.showProgramsPanel);
            this.Controls.Add(this.infragisticsDockArea3);
            this.Controls.Add(this.infragisticsDockArea4);
            this.Controls.Add(this.infragisticsDockArea2);
            this.Controls.Add(this.infragisticsDockArea1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

            this.Name = "OpenFileWithProgram";

            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;

            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.programsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showProgramsGroupBox)).EndInit();
            this.showProgramsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OpenFileWithProgramToolbarsManager)).EndInit();
            this.showProgramsPanel.ResumeLayout(false);
            this.showProgramsPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
