/*
 * A form that edits a function block's catalogue of V/Y number pairs in a grid and plots them in
 * an XY chart. BuildDataTables binds one table to the grid as catalogueTable and another to the
 * chart series as resultTable. LoadSettings fills catalogueTable from the block's "P1" (V) and
 * "Out" (Y) settings. SaveSettings writes the rows back as ";"-joined strings, with the row count
 * and the chart type index, once DetermineWizardStep reports no error. RefreshChart rebuilds
 * resultTable and rebinds the series. The grid and chart event handlers pad rows for pasted data
 * and hide chart points according to the selected chart type.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data.Elements;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Shared.Events;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Shared;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        #region Event Handler

        /// <summary>
        /// Before a paste into a real (not template) row, appends rows so the clipboard lines fit
        /// from the active row down. The active row counts as one of the free rows. Example: active
        /// index 3, 5 rows, four tab-separated clipboard lines: the first line is dropped as a
        /// header, leaving 3 lines. Free rows are 5-3=2, so one new row with V=0 and Y=0 is added.
        /// </summary>
        private void HandleBeforeGridAction(object sender, BeforeUltraGridPerformActionEventArgs e)
        {

            // selected rows and lines from clipboard are not the same
            if (e.UltraGridAction == UltraGridAction.Paste)
            {
                if (((UltraGridBase)sender).ActiveRow.IsUnmodifiedTemplateAddRow == false)
                {
                    int selectedLines = ((Infragistics.Win.UltraWinGrid.UltraGridBase)sender).ActiveRow.Index;
                    int filledRows = ((UltraGrid)sender).Rows.Count;
                    int lines = Clipboard.GetText().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length;
                    // Text with more than one line whose first line holds a tab is treated as a
                    // sheet copy with a header line.
                    bool excel = lines > 1 && Clipboard.GetText().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)[0].Contains("\t");

                    if (excel)
                        lines--;

                    int emptyRows = filledRows - selectedLines;

                    while (emptyRows < lines)
                    {
                        DataRow newRow = catalogueTable.NewRow();
                        newRow["V"] = 0;
                        newRow["Y"] = 0;
                        catalogueTable.Rows.Add(newRow);
                        emptyRows++;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the first and last point of every drawn point set, then thins the inner points by
        /// chart type.
        /// </summary>
        private void HandleChartDrawItem(object sender, ChartDrawItemEventArgs e)
        {
            PointSet BVal = e.Primitive as Infragistics.UltraChart.Core.Primitives.PointSet;

            if (BVal != null)
            {
                var count = BVal.points.Length;
                bool rulesDrawing = count > 0;

                if (rulesDrawing)
                {
                    BVal.points[0].Visible = false;
                    BVal.points[count - 1].Visible = false;

                    bool drawLine = chartTypeSelector.SelectedIndex == 2;
                    bool drawPoint = chartTypeSelector.SelectedIndex == 3 || chartTypeSelector.SelectedIndex == 4;

                    if (drawLine)
                    {
                        // Line mode (index 2) hides two of every three points from index 2. With 9
                        // points, indexes 0, 2, 3, 5, 6 and 8 are hidden, leaving 1, 4 and 7.
                        for (int i = 2; i < count - 2; i += 3)
                        {
                            BVal.points[i + 0].Visible = false;
                            BVal.points[i + 1].Visible = false;
                        }
                    }

                    if (drawPoint)
                    {
                        // Point modes (index 3 or 4) hide every other point from index 2. With 9
                        // points, only 1, 3, 5 and 7 stay visible.
                        for (int i = 2; i < count - 2; i += 2)
                            BVal.points[i].Visible = false;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns true for any input, including null.
        /// </summary>
        public bool ValidateConfig(SelraTorElements input)
        {
            bool result = true;

            return result;
        }

        private void BuildDataTables()
        {
            DataTable formatTable = new DataTable("Format");
            formatTable.Columns.Add("V", typeof(double));
            formatTable.Columns.Add("Y", typeof(double));
            DataTable graphTable = new DataTable("Graph");
            graphTable.Columns.Add("V", typeof(double));
            graphTable.Columns.Add("Y", typeof(double));
            this.xySeries = new XYSeries();
            this.xySeries.DataBind(graphTable, "V", "Y");
            this.chart.Series.Add(this.xySeries);
            this.settingsGrid.DataSource = formatTable;
            // Grid values are formatted with the invariant culture whatever the machine's locale.
            foreach (UltraGridColumn column in this.settingsGrid.DisplayLayout.Bands[0].Columns)
                column.FormatInfo = System.Globalization.CultureInfo.InvariantCulture;

            this.catalogueTable = formatTable;
            this.resultTable = graphTable;

            // Added and deleted rows both go to data_RowChanged, and cell edits go to
            // data_ColumnChanged.
            formatTable.ColumnChanged += new DataColumnChangeEventHandler(data_ColumnChanged);
            formatTable.RowChanged += new DataRowChangeEventHandler(data_RowChanged);
            formatTable.RowDeleted += new DataRowChangeEventHandler(data_RowChanged);
        }

        private bool LoadSettings()
        {
            catalogueTable.Clear();
            double[] Output = null;
            double[] Input = null;

            using (System.Data.DataTable Configuration = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.functionBlock))
            {
                foreach (DataRow row in Configuration.Rows)
                {
                    // Setting names are matched case-insensitively.
                    if (string.Compare((string)row["Name"], "Out", StringComparison.OrdinalIgnoreCase) == 0)
                        Output = SplitAndConvert<double>((string)row["Value"], ";");

                    if (string.Compare((string)row["Name"], "P1", StringComparison.OrdinalIgnoreCase) == 0)
                        Input = SplitAndConvert<double>((string)row["Value"], ";");

                    if (string.Compare((string)row["Name"], "InputIndex", StringComparison.OrdinalIgnoreCase) == 0)
                        this.chartTypeSelector.SelectedIndex = (int)(long)row["Value"];
                }
            }

            // If either list is missing or their lengths differ, the catalogue stays cleared and
            // suppressChanges is left unchanged.
            if (Output == null || Input == null || Output.Length != Input.Length)
                return false;

            for (int i = 0; i < Output.Length; i++)
                catalogueTable.Rows.Add(Input[i], Output[i]);
            // Cleared only after every row is added.
            suppressChanges = false;

            if (this.chartTypeSelector.SelectedItem == null)
                ApplyStepState(LevelKind.ERROR);
            else
                DetermineWizardStep();

            return true;
        }

        private LevelKind SaveSettings()
        {
            // Any result other than NOERROR from the step check is returned unchanged and nothing
            // is written.
            LevelKind returnValue = DetermineWizardStep();

            if (returnValue != LevelKind.NOERROR)
                return returnValue;

            if (this.chartTypeSelector.SelectedItem == null)
                return LevelKind.ERROR;

            double[] outputs = new double[this.catalogueTable.Rows.Count];
            double[] inputs = new double[this.catalogueTable.Rows.Count];

            for (int Row = 0; Row < this.catalogueTable.Rows.Count; Row++)
            {
                DataRow aRow = this.catalogueTable.Rows[Row];
                // Each row needs a double in both columns, or the unboxing casts throw.
                outputs[Row] = (double)aRow["Y"];
                inputs[Row] = (double)aRow["V"];
            }
            // Y values go to "Out" and V values go to "P1", the same pairing LoadSettings reads.
            string InputDelClick = JoinValues<double>(outputs, ";");
            string outputDelClick = JoinValues<double>(inputs, ";");

            System.Data.DataTable Configuration = SelraTorFunctionBlockConfiguration.GetSettingDataTable(this.functionBlock);

            foreach (DataRow row in Configuration.Rows)
            {
                if (string.Compare((string)row["Name"], "Count", StringComparison.OrdinalIgnoreCase) == 0)
                    row["Value"] = this.catalogueTable.Rows.Count;

                if (string.Compare((string)row["Name"], "Out", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    row["Value"] = InputDelClick;
                    // DataChanged is set only when an "Out" or "P1" row exists, and this method
                    // never resets it.
                    DataChanged = true;
                }

                if (string.Compare((string)row["Name"], "P1", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    row["Value"] = outputDelClick;
                    DataChanged = true;
                }

                if (string.Compare((string)row["Name"], "InputIndex", StringComparison.OrdinalIgnoreCase) == 0)
                    row["Value"] = (long)this.chartTypeSelector.SelectedIndex;
            }

            // The configuration is written back only when DataChanged is set; otherwise
            // suppressChanges is just lowered.
            if (DataChanged)
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(this.functionBlock, Configuration);
            else
                this.suppressChanges = false;

            return LevelKind.NOERROR;
        }

        private void RefreshChart()
        {
            // suppressChanges reads true for the whole of BuildResultTable and the rebind, and
            // false afterwards.
            this.suppressChanges = true;
            BuildResultTable();

            if (xySeries != null)
                xySeries.DataBind();
            this.suppressChanges = false;
        }
    }
}
