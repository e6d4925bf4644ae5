using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// The check results of the point table. NOERROR and ERROR are the names SaveSettings and
    /// LoadSettings use for a valid table and for a failed one.
    /// </summary>
    internal enum LevelKind
    {
        Valid,
        MissingValues,
        TooFewRows,
        TooManyRows,
        InvalidRange,
        NotAscending,
        InvalidEntry,
        ERROR = InvalidEntry,
        NOERROR = Valid
    }

    /// <summary>
    /// Readers of the result table's rows for the Y axis range: both read the Y column (the
    /// table's second column).
    /// </summary>
    internal sealed class RowColumnReaders
    {
        internal static readonly RowColumnReaders Instance = new RowColumnReaders();

        internal double ReadFirstColumn(DataRow row)
        {
            return (double)row[1];
        }

        internal double ReadSecondColumn(DataRow row)
        {
            return (double)row[1];
        }
    }

    public partial class SelraTorFunctionBlockCatalogueWizard
    {
        private DataTable catalogueTable;
        private DataTable resultTable;
        private SelraTorFunctionBlock functionBlock;
        // Rows added while loading do not count as changes until LoadSettings clears this.
        private bool suppressChanges = true;

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
        }

        public SelraTorElements Elements { get; set; }

        public string ConfigurationFileName { get; set; }

        public bool DataChanged { get; set; }

        public new string Name
        {
            get { return "1-D Lookup Table"; }
            set { }
        }

        public string Description
        {
            get { return "Edits the points of a 1-D lookup table block."; }
        }

        public Image Image { get { return null; } }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        public bool VisibleInToolBar { get { return false; } }

        private void SelraTorFunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            this.functionBlock = SelectedFunctionBlocks[0];
            BuildDataTables();
            LoadSettings();
            this.suppressChanges = false;
            ChangeData();
        }

        private void data_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            ChangeData();
        }

        private void data_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            ChangeData();
        }

        private void chartTypeSelector_ValueChanged(object sender, EventArgs e)
        {
            ChangeData();
        }

        /// <summary>
        /// Checks the points again and redraws the chart when they are valid (the result table
        /// needs at least two valid points).
        /// </summary>
        private void ChangeData()
        {
            if (!this.suppressChanges && DetermineWizardStep() == LevelKind.Valid)
                RefreshChart();
        }

        private void runButton_Click(object sender, EventArgs e)
        {
            if (SaveSettings() == LevelKind.NOERROR)
                this.DialogResult = DialogResult.OK;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
