/*
 * Handles the events of a settings form that edits a linear gauge preview held in uiGaugeLinear.
 * Most handlers copy one control's value into a gauge property, and most of those skip the work
 * while the gauge is null. Trackbar handlers copy their value into a paired numeric control
 * instead. The color segments live in the gauge's ScaleColorSegments collection and are mirrored
 * row for row in a DataTable bound to a grid; edits and deletes map a grid row index to the same
 * collection index. Three flags (bMinimumInitialized/bMaximumInitialized, bDelete,
 * bChangedOrientationEnums) stop handlers from acting while related controls are being rebuilt.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace NORREFEN.Ixdalin.Controls
{
    internal partial class GaugeLinearWizard : Form
    {
        /// <summary>
        /// Shared click handler for the background picture boxes; each box's Tag holds the
        /// background image index. The Tag is converted with the invariant culture so the index
        /// parses the same in every locale, and a Tag that cannot be converted to UInt32 throws
        /// here.
        /// </summary>
        private void picBackground_Click(object sender, EventArgs e)
        {
            var picBackground = (PictureBox) sender;

            uiGaugeLinear.GaugeBackgroundImageIndex = System.Convert.ToUInt32(picBackground.Tag, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Moves the preview's value to the trackbar position; unlike most handlers there is no
        /// null check, so the gauge must already exist when this event can fire.
        /// </summary>
        private void trValue_ValueChanged(object sender, EventArgs e)
        {
            uiGaugeLinear.Value = trValue.Value;
        }

        #region "Scale"

        /// <summary>
        /// The new count is stored on the gauge before ApplyScaleDecimalPlaces is called, so that
        /// call runs after the gauge already holds it.
        /// </summary>
        private void nuScaleDecimalPlaces_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleDecimalPlaces = (byte) nuScaleDecimalPlaces.Value;

                ApplyScaleDecimalPlaces();
            }
        }

        private void chScaleDescriptionVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleDescriptionVisible = chScaleDescriptionVisible.Checked;
            }
        }

        private void ucScaleColor_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleColor = (System.Drawing.Color) ucScaleColor.Value;
            }
        }

        /// <summary>
        /// Mirrors the trackbar into the numeric control; assigning a NumericUpDown value outside
        /// its Minimum..Maximum throws, so both controls need matching ranges.
        /// </summary>
        private void trScaleColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            nuScaleColorTransparency.Value = trScaleColorTransparency.Value;
        }

        /// <summary>
        /// Keeps the scale minimum, the value trackbar, the maximum's lower bound and all four
        /// alarm controls' ranges consistent. bMinimumInitialized is true for the whole body, so a
        /// nested ValueChanged raised on nuScaleMin while these ranges are adjusted does not run
        /// the body a second time.
        /// </summary>
        private void nuScaleMin_ValueChanged(object sender, EventArgs e)
        {
            if (!bMinimumInitialized)
            {
                bMinimumInitialized = true;

                // One step of the displayed precision, 1 / 10^places: with 0 places the step is 1,
                // with 2 places it is 0.01.
                double dDecimalPlacesSmallestPart = 1.0/Math.Pow(10, uiGaugeLinear.ScaleDecimalPlaces);

                uiGaugeLinear.ScaleMin = nuScaleMin.Value;

                trValue.Minimum = nuScaleMin.Value;

                // The maximum must sit at least one step above the minimum; with 2 decimal places
                // and a minimum of 10, the maximum cannot go below 10.01.
                nuScaleMax.Minimum = nuScaleMin.Value + dDecimalPlacesSmallestPart;

                // The alarm ranges are read back from the gauge, not from the numeric controls, so
                // they follow what the gauge holds; both bounds are refreshed here and in the
                // maximum handler so alarms stay within ScaleMin..ScaleMax.
                nuAlarmLow.Maximum =
                nuAlarmHigh.Maximum =
                trAlarmHigh.Maximum =
                trAlarmLow.Maximum = uiGaugeLinear.ScaleMax;

                nuAlarmLow.Minimum =
                nuAlarmHigh.Minimum =
                trAlarmHigh.Minimum =
                trAlarmLow.Minimum = uiGaugeLinear.ScaleMin;

                bMinimumInitialized = false;
            }
        }

        /// <summary>
        /// Counterpart of nuScaleMin_ValueChanged for the upper end, with its own flag so a nested
        /// ValueChanged on nuScaleMax does not rerun the body.
        /// </summary>
        private void nuScaleMax_ValueChanged(object sender, EventArgs e)
        {
            if (!bMaximumInitialized)
            {
                bMaximumInitialized = true;

                double dDecimalPlacesSmallestPart = 1.0 / Math.Pow(10, uiGaugeLinear.ScaleDecimalPlaces);

                uiGaugeLinear.ScaleMax = nuScaleMax.Value;

                trValue.Maximum = nuScaleMax.Value;

                // The minimum must stay one step below the maximum; with 1 decimal place and a
                // maximum of 100, the minimum can reach at most 99.9.
                nuScaleMin.Maximum = nuScaleMax.Value - dDecimalPlacesSmallestPart;

                nuAlarmLow.Maximum = 
                nuAlarmHigh.Maximum =
                trAlarmHigh.Maximum =
                trAlarmLow.Maximum = uiGaugeLinear.ScaleMax;

                nuAlarmLow.Minimum =
                nuAlarmHigh.Minimum =
                trAlarmHigh.Minimum =
                trAlarmLow.Minimum = uiGaugeLinear.ScaleMin;

                bMaximumInitialized = false;
            }
        }

        private void ucScaleDescriptionColor_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleDescriptionColor = (System.Drawing.Color) ucScaleDescriptionColor.Value;
            }
        }

        private void nuScaleInterval_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleInterval = nuScaleInterval.Value;
            }
        }

        /// <summary>
        /// Trackbar-to-numeric mirror; the numeric control's own handler is where the value leaves
        /// these two controls.
        /// </summary>
        private void trScaleLengthPercent_ValueChanged(object sender, EventArgs e)
        {
            nuScaleLength.Value = trScaleLengthPercent.Value;
        }

        /// <summary>
        /// In vertical orientation cOrientation_SelectedIndexChanged loads the gauge's Y position
        /// into this trackbar, so what it edits depends on the orientation.
        /// </summary>
        private void trScaleOriginX_ValueChanged(object sender, EventArgs e)
        {
            nuScalePositionX.Value = trScaleOriginX.Value;
        }

        private void trScaleOriginY_ValueChanged(object sender, EventArgs e)
        {
            nuScalePositionY.Value = trScaleOriginY.Value;
        }

        private void txtScaleUnit_TextChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleUnit = txtScaleUnit.Text;
            }
        }

        private void nuScaleheight_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleHeight = (uint) nuScaleHeight.Value;
            }
        }

        #region "Scale Segments"

        private void nuScaleSegmentsWidth_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleIntervalWidth = (uint) nuScaleSegmentsWidth.Value;
            }
        }

        private void nuScaleSegmentsHeight_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleIntervalHeight = (uint) nuScaleSegmentsHeight.Value;
            }
        }

        private void ucScaleSegmentsColor_ColorChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleIntervalColor = (System.Drawing.Color) ucScaleSegmentsColor.Value;
            }
        }

        private void trScaleSegmentsColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            nuScaleSegmentsColorTransparency.Value = trScaleSegmentsColorTransparency.Value;
        }

        private void ucScaleSegmentsBorderColor_ColorChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleIntervalBorderColor = (System.Drawing.Color) ucScaleSegmentsBorderColor.Value;
            }
        }

        private void trScaleSegmentsBorderColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            nuScaleSegmentsBorderColorTransparency.Value = trScaleSegmentsBorderColorTransparency.Value;
        }

        private void chScaleSegmentsBorderVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleIntervalBorderVisible = chScaleSegmentsBorderVisible.Checked;
            }
        }

        #endregion

        #region "Color Segments"

        private void ucColorSegmentsVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleColorSegmentsVisible = ucColorSegmentsVisible.Checked;
            }
        }

        /// <summary>
        /// Rebuilds the grid's table from the gauge's segment collection, which is the source of
        /// truth; row i always describes segment i, which UpdateColorSegmentsValues and the delete
        /// handlers rely on.
        /// </summary>
        private void CreateDataTableColorSegments()
        {
            // The rows of the previous table are cleared before a new table replaces it.
            if (dtColorSegments != null)
            {
                dtColorSegments.Rows.Clear();
            }

            dtColorSegments = new DataTable("ColorSegments")
            {
                Locale = CultureInfo.CurrentCulture
            };

            // Column order must match the positional object arrays added below; reordering these
            // lines would put values in the wrong columns or fail on type.
            dtColorSegments.Columns.Add("Visible", typeof (bool));
            dtColorSegments.Columns.Add("Start", typeof (int));
            dtColorSegments.Columns.Add("End", typeof (int));
            dtColorSegments.Columns.Add("Position", typeof (uint));
            dtColorSegments.Columns.Add("Thickness", typeof (uint));
            dtColorSegments.Columns.Add("Color1", typeof (System.Drawing.Color));
            dtColorSegments.Columns.Add("Color2", typeof (System.Drawing.Color));
            dtColorSegments.Columns.Add("Transparency", typeof(double));

            // Every column rejects DBNull, so a cell cannot be left blank and the casts in
            // UpdateColorSegmentsValues always get a value.
            foreach (DataColumn column in dtColorSegments.Columns)
            {
                column.AllowDBNull = false;
            }

            // Rows are added in collection order; the stored alpha is turned into a transparency
            // value and rounded to a whole number for display.
            foreach (ColorSegmentLinear colorSegmentLinear in uiGaugeLinear.ScaleColorSegments)
            {
                dtColorSegments.Rows.Add(new object[]
                {
                    colorSegmentLinear.Visible,
                    colorSegmentLinear.ValueStart,
                    colorSegmentLinear.ValueEnd,
                    colorSegmentLinear.HorizontalPosition,
                    colorSegmentLinear.HeightPercent,
                    colorSegmentLinear.FillColor1,
                    colorSegmentLinear.FillColor2,
                    Math.Round(NORREFEN.Convert.AlphaToTransparency(colorSegmentLinear.ColorAlpha))
                });
            }

            // Clearing DataSource before assigning the new table makes the grid rebind even though
            // the property is set again right away.
            gridColorSegments.DataSource = null;
            gridColorSegments.DataSource = dtColorSegments;

            uiGaugeLinear.Refresh();
        }

        /// <summary>
        /// Writes every cell of the active row back into the segment at the same index, then
        /// redraws. It does nothing while bDelete is true, with no active row, or when the gauge or
        /// its collection is null.
        /// </summary>
        private void UpdateColorSegmentsValues()
        {
            if (uiGaugeLinear != null && uiGaugeLinear.ScaleColorSegments != null && gridColorSegments.ActiveRow != null && !bDelete)
            {
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].Visible = (bool) gridColorSegments.ActiveRow.Cells["Visible"].Value;
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].ValueStart = (int) gridColorSegments.ActiveRow.Cells["Start"].Value;
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].ValueEnd = (int)gridColorSegments.ActiveRow.Cells["End"].Value;
                // Position and Thickness go through Convert.ToUInt32 because the uint columns can
                // hold the cell value as another numeric type; Transparency is turned back into an
                // alpha value.
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].HorizontalPosition = System.Convert.ToUInt32(gridColorSegments.ActiveRow.Cells["Position"].Value);
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].HeightPercent = System.Convert.ToUInt32(gridColorSegments.ActiveRow.Cells["Thickness"].Value);
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].FillColor1 = (System.Drawing.Color) gridColorSegments.ActiveRow.Cells["Color1"].Value;
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].FillColor2 = (System.Drawing.Color) gridColorSegments.ActiveRow.Cells["Color2"].Value;
                uiGaugeLinear.ScaleColorSegments[gridColorSegments.ActiveRow.Index].ColorAlpha = NORREFEN.Convert.TransparencyToAlpha(System.Convert.ToDouble(gridColorSegments.ActiveRow.Cells["Transparency"].Value));

                uiGaugeLinear.Refresh();
            }
        }

        /// <summary>
        /// Limits the Start column to the active row's End and the End column to its Start, so
        /// editing cannot produce Start &gt; End. Example: a row with Start 20 and End 80 gives
        /// Start a maximum of 80 and End a minimum of 20. The limits are column-wide, so they are
        /// recomputed on each activation and edit.
        /// </summary>
        private void UpdateColorSegmentsActiveRow()
        {
            if (gridColorSegments.ActiveRow != null)
            {
                // The cell holds a boxed int, so it is unboxed to int first and then widened to
                // double for the limit.
                gridColorSegments.DisplayLayout.Bands[0].Columns["Start"].MaxValue = (double) (int) gridColorSegments.ActiveRow.Cells["End"].Value;
                gridColorSegments.DisplayLayout.Bands[0].Columns["End"].MinValue = (double) (int) gridColorSegments.ActiveRow.Cells["Start"].Value;
            }
        }

        /// <summary>
        /// A new segment spans the whole scale, truncated to int: a scale of 0.5 to 99.9 gives a
        /// segment from 0 to 99. The table is rebuilt and its last row, the new segment, is
        /// activated.
        /// </summary>
        private void btnAddColorSegment_Click(object sender, EventArgs e)
        {
            var colorSegmentLinear = new ColorSegmentLinear();
            colorSegmentLinear.ValueStart = (int)uiGaugeLinear.ScaleMin;
            colorSegmentLinear.ValueEnd = (int)uiGaugeLinear.ScaleMax;

            uiGaugeLinear.ScaleColorSegments.Add(colorSegmentLinear);

            CreateDataTableColorSegments();

            if (gridColorSegments.Rows.Count > 0)
            {
                gridColorSegments.ActiveRow = gridColorSegments.Rows[gridColorSegments.Rows.Count - 1];
            }
        }

        /// <summary>
        /// After confirmation the active row is deleted without the grid's own prompt; that raises
        /// BeforeRowsDeleted, which removes the matching gauge segment. Then the row at the same
        /// position, or the new last row, is activated. Example: with 3 rows, deleting index 2
        /// leaves 2 rows, so index 2 becomes 1.
        /// </summary>
        private void btnColorSegmentDelete_Click(object sender, EventArgs e)
        {
            if (gridColorSegments.ActiveRow != null && CustomMessageBox.ShowSync(WindowTypes.QuestionWindow, HeaderImages.Question, "Are you sure you want to delete the selected color segment?", string.Empty, false, false) == DialogResult.Yes)
            {
                int index = gridColorSegments.ActiveRow.Index;

                gridColorSegments.ActiveRow.Delete(false);

                if (gridColorSegments.Rows.Count > 0)
                {
                    if (index >= gridColorSegments.Rows.Count)
                    {
                        index = gridColorSegments.Rows.Count - 1;
                    }

                    gridColorSegments.ActiveRow = gridColorSegments.Rows[index];
                }
            }
           
            // The preview is redrawn even when the user answers No or no row is active.
            uiGaugeLinear.Refresh();
        }

        /// <summary>
        /// Value ranges for the numeric grid columns, in percent; Thickness starts at 1, not 0.
        /// Grid_Error builds its message from these limits.
        /// </summary>
        private void gridColorSegments_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns["Transparency"].MaxValue = 100;
            e.Layout.Bands[0].Columns["Transparency"].MinValue = 0;

            e.Layout.Bands[0].Columns["Position"].MaxValue = 100;
            e.Layout.Bands[0].Columns["Position"].MinValue = 0;

            e.Layout.Bands[0].Columns["Thickness"].MaxValue = 100;
            e.Layout.Bands[0].Columns["Thickness"].MinValue = 1;
        }

        /// <summary>
        /// The edited values are written to the gauge first, then the Start/End limits are
        /// recomputed from the row's new values.
        /// </summary>
        private void gridColorSegments_AfterCellUpdate(object sender, CellEventArgs e)
        {
            UpdateColorSegmentsValues();

            UpdateColorSegmentsActiveRow();
        }

        private void gridColorSegments_AfterRowActivate(object sender, EventArgs e)
        {
            UpdateColorSegmentsActiveRow();
        }

        /// <summary>
        /// Removes the segments behind the rows about to be deleted. The active row is cleared
        /// first, and the indexes are sorted and removed from highest to lowest so each removal
        /// leaves the lower indexes valid. Example: rows 1 and 3 remove index 3, then 1; removing 1
        /// first would shift the old row 3 to index 2.
        /// </summary>
        private void gridColorSegments_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            gridColorSegments.ActiveRow = null;

            if (uiGaugeLinear != null && uiGaugeLinear.ScaleColorSegments != null)
            {
                int[] indexes = new int[e.Rows.Length];
                for (int i = 0; i < e.Rows.Length; i++)
                {
                    indexes[i] = e.Rows[i].Index;
                }

                Array.Sort(indexes);
                for (int i = indexes.Length - 1; i >= 0; i--)
                {
                    // bDelete is raised around each removal, so UpdateColorSegmentsValues does
                    // nothing while it is set.
                    bDelete = true;

                    uiGaugeLinear.ScaleColorSegments.RemoveAt(indexes[i]);

                    bDelete = false;
                }
            }
        }

        /// <summary>
        /// Once the last row is gone, the table is rebuilt from the gauge's collection, so the grid
        /// binds to a fresh table.
        /// </summary>
        private void gridColorSegments_AfterRowsDeleted(object sender, EventArgs e)
        {
            if (dtColorSegments.Rows.Count == 0)
            {
                CreateDataTableColorSegments();
            }
        }

        #endregion

        #region "Alarm Frontiers"

        private void trAlarmFrontiersColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            nuAlarmFrontiersColorTransparency.Value = trAlarmFrontiersColorTransparency.Value;
        }

        private void trAlarmFrontiersHeight_ValueChanged(object sender, EventArgs e)
        {
            nuAlarmFrontiersHeight.Value = trAlarmFrontiersHeight.Value;
        }

        private void trAlarmLow_ValueChanged(object sender, EventArgs e)
        {
            nuAlarmLow.Value = trAlarmLow.Value;
        }

        private void trAlarmHigh_ValueChanged(object sender, EventArgs e)
        {
            nuAlarmHigh.Value = trAlarmHigh.Value;
        }

        private void ucAlarmLowColor_ColorChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.AlarmLowColor = (System.Drawing.Color) ucAlarmLowColor.Value;
            }
        }

        private void ucAlarmHighColor_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.AlarmHighColor = (System.Drawing.Color) ucAlarmHighColor.Value;
            }
        }

        /// <summary>
        /// Enables or disables the low-alarm controls with the checkbox. On enabling, the
        /// trackbar's current value is applied to the gauge again. There is no null check on the
        /// gauge here.
        /// </summary>
        private void chAlarmLowActive_CheckedChanged(object sender, EventArgs e)
        {
            uiGaugeLinear.AlarmLowEnabled = chAlarmLowActive.Checked;

            if (!chAlarmLowActive.Checked)
            {
                trAlarmLow.Enabled = false;
                nuAlarmLow.Enabled = false;
                ucAlarmLowColor.Enabled = false;
            }
            else
            {
                trAlarmLow.Enabled = true;
                nuAlarmLow.Enabled = true;
                ucAlarmLowColor.Enabled = true;

                uiGaugeLinear.AlarmLow = trAlarmLow.Value;
            }
        }

        /// <summary>
        /// High-alarm counterpart of chAlarmLowActive_CheckedChanged, with the same enable and
        /// reapply steps.
        /// </summary>
        private void chAlarmHighActive_CheckedChanged(object sender, EventArgs e)
        {
            uiGaugeLinear.AlarmHighEnabled = chAlarmHighActive.Checked;

            if (!chAlarmHighActive.Checked)
            {
                trAlarmHigh.Enabled = false;
                nuAlarmHigh.Enabled = false;
                ucAlarmHighColor.Enabled = false;
            }
            else
            {
                trAlarmHigh.Enabled = true;
                nuAlarmHigh.Enabled = true;
                ucAlarmHighColor.Enabled = true;

                uiGaugeLinear.AlarmHigh = trAlarmHigh.Value;
            }
        }

        /// <summary>
        /// The selected index is cast straight to DashStyle, so the combo items must be in the
        /// enum's numeric order (Solid is 0).
        /// </summary>
        private void cAlarmFrontiersDashStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.AlarmFrontiersDashStyle = (System.Drawing.Drawing2D.DashStyle)cAlarmFrontiersDashStyle.SelectedIndex;
            }
        }

        #endregion

        #region "Value"

        private void ucValueColor_ColorChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ValueColor = (System.Drawing.Color) ucValueColor.Value;
            }
        }

        private void trValueColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            nuValueColorTransparency.Value = trValueColorTransparency.Value;
        }

        private void nuValueHeight_ValueChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ValueHeight = (uint) nuValueHeight.Value;
            }
        }

        #endregion
        
        #endregion

        /// <summary>
        /// Shared by the grids: closing a cell's dropdown ends edit mode so the picked value is
        /// committed at once, without the user leaving the cell.
        /// </summary>
        private void Grid_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null) return;

            grid.PerformAction(UltraGridAction.ExitEditMode);
        }


        /// <summary>
        /// Checkbox cells are committed on every toggle, so the change reaches the gauge through
        /// AfterCellUpdate at once.
        /// </summary>
        private void Grid_CellChange(object sender, CellEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null) return;

            if (e.Cell.Column.DataType == typeof (bool))
            {
                grid.PerformAction(UltraGridAction.ExitEditMode);
            }
        }

        /// <summary>
        /// Replaces the grid's error text with the active column's range. If the column has neither
        /// limit, the text is left unchanged. Example: an invalid Thickness gives "The value must
        /// be between 1 and 100."
        /// </summary>
        private void Grid_Error(object sender, Infragistics.Win.UltraWinGrid.ErrorEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null) return;
            if (grid.ActiveCell == null) return;
            var column = grid.ActiveCell.Column;

            if( column.MinValue == null && column.MaxValue == null ) return;
            
            if( column.MinValue != null && column.MaxValue != null ) {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be between {0} and {1}.", column.MinValue, column.MaxValue);
            } else if( column.MinValue != null ) {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be equal to or greater than {0}.", column.MinValue);
            } else if( column.MaxValue != null ) {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be equal to or less than {0}.", column.MaxValue);
            }
        }

        /// <summary>
        /// Enter commits the edit for text, numeric and color columns; bool columns are not listed
        /// because Grid_CellChange already commits them. Keys.Enter and Keys.Return are the same
        /// key code.
        /// </summary>
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null) return;
            if (grid.ActiveCell == null) return;

            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                if (
                    grid.ActiveCell.Column.DataType == typeof(string) ||
                    grid.ActiveCell.Column.DataType == typeof(int) ||
                    grid.ActiveCell.Column.DataType == typeof(uint) ||
                    grid.ActiveCell.Column.DataType == typeof(byte) ||
                    grid.ActiveCell.Column.DataType == typeof(System.Drawing.Color) ||
                    grid.ActiveCell.Column.DataType == typeof(double)
                    )
                {
                    grid.PerformAction(UltraGridAction.ExitEditMode);
                }
            }
        }

        /// <summary>
        /// The selected index is cast to Orientation, so the combo's item order must match the enum
        /// values.
        /// </summary>
        private void cScaleDescriptionOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleDescriptionOrientation = (Orientation)cScaleDescriptionOrientation.SelectedIndex;
            }
        }

        #region "Color Segments"

        private void ucColorSegmentsBorderVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ScaleColorSegmentsBorderVisible = ucColorSegmentsBorderVisible.Checked;
            }
        }

        #endregion

        #region "Alarm"

        private void chAlarmBlinking_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.AlarmBlinking = chAlarmBlinking.Checked;
            }
        }

        /// <summary>
        /// The line-specific controls (dash style, height and width) are enabled only when the
        /// style is Line.
        /// </summary>
        private void cAlarmFrontiersStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.AlarmFrontiersStyle = (AlarmFrontierStyles)cAlarmFrontiersStyle.SelectedIndex;

                cAlarmFrontiersDashStyle.Enabled =
                trAlarmFrontiersHeight.Enabled =
                nuAlarmFrontiersHeight.Enabled =
                nuAlarmFrontiersWidth.Enabled =
                trAlarmFrontiersWidth.Enabled = (uiGaugeLinear.AlarmFrontiersStyle == AlarmFrontierStyles.Line);
            }
        }

        #endregion

        private void trAlarmLayerColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            nuAlarmLayerColorTransparency.Value = trAlarmLayerColorTransparency.Value;
        }

        private void trAlarmFrontiersWidth_ValueChanged(object sender, EventArgs e)
        {
            nuAlarmFrontiersWidth.Value = trAlarmFrontiersWidth.Value;
        }

        /// <summary>
        /// Switching orientation swaps the alignment combos to the matching enum type and reloads
        /// the position trackbars. bChangedOrientationEnums stays true throughout, so the combos'
        /// SelectedIndexChanged handlers do not write a passing index into the gauge while their
        /// data sources change.
        /// </summary>
        private void cOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                bChangedOrientationEnums = true;

                uiGaugeLinear.Orientation = (Orientation) cOrientation.SelectedIndex;

                SetWindowStyle();

                // A horizontal gauge takes vertical alignments for its description and value text,
                // and a vertical gauge takes horizontal ones.
                switch (uiGaugeLinear.Orientation)
                {
                    case Orientation.Horizontal:
                    {
                        cDescriptionOrientation.DataSource = Enum.GetValues(typeof (ScaleDescriptionVerticalAlignment));
                        cValueOrientation.DataSource = Enum.GetValues(typeof (ValueVerticalAlignment));

                        trScaleOriginX.Value = uiGaugeLinear.ScalePositionPercent.X;
                        trScaleOriginY.Value = uiGaugeLinear.ScalePositionPercent.Y;
                    }
                        break;
                    case Orientation.Vertical:
                    {
                        cDescriptionOrientation.DataSource = Enum.GetValues(typeof (ScaleDescriptionHorizontalAlignment));
                        cValueOrientation.DataSource = Enum.GetValues(typeof (ValueHorizontalAlignment));

                        // In vertical orientation X and Y are swapped, so trScaleOriginX shows the
                        // gauge's Y percent and trScaleOriginY its X percent; setting a trackbar
                        // value also runs its handler, which updates the paired numeric.
                        trScaleOriginX.Value = uiGaugeLinear.ScalePositionPercent.Y;
                        trScaleOriginY.Value = uiGaugeLinear.ScalePositionPercent.X;
                    }
                        break;
                }

                // The combos are set from the gauge's stored alignments while the flag is still
                // raised, so the gauge keeps its values. This relies on each alignment's numeric
                // value matching its position in the Enum.GetValues list.
                cDescriptionOrientation.SelectedIndex = (int) uiGaugeLinear.ScaleDescriptionAlignment;
                cValueOrientation.SelectedIndex = (int) uiGaugeLinear.ValueAlignment;

                bChangedOrientationEnums = false;
            }
        }

        /// <summary>
        /// Applies the alignment only when the user changes it; changes made during
        /// cOrientation_SelectedIndexChanged are skipped through bChangedOrientationEnums.
        /// </summary>
        private void cDescriptionOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null && !bChangedOrientationEnums)
            {
                uiGaugeLinear.ScaleDescriptionAlignment = (ScaleDescriptionAlignment) cDescriptionOrientation.SelectedIndex;
            }
        }

        private void cValueOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null && !bChangedOrientationEnums)
            {
                uiGaugeLinear.ValueAlignment = (ValueAlignment) cValueOrientation.SelectedIndex;
            }
        }

        private void chVisibleChannelDescription_CheckedChanged(object sender, EventArgs e) 
        {
            if (uiGaugeLinear != null) {
                uiGaugeLinear.ChannelNameVisible = chChannelDescriptionVisible.Checked;
            }
        }

        private void chCannelUnitVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ChannelUnitVisible = chCannelUnitVisible.Checked;
            }
        }

        private void chValueVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                uiGaugeLinear.ValueTextVisible = chValueVisible.Checked;
            }
        }

        /// <summary>
        /// The trackbar value is cast to decimal because NumericUpDown.Value is decimal.
        /// </summary>
        private void trChannelDescriptionX_ValueChanged(object sender, EventArgs e)
        {
            nuChannelDescriptionX.Value = (decimal) trChannelDescriptionX.Value;
        }

        private void trChannelUnitX_ValueChanged(object sender, EventArgs e)
        {
            nuChannelUnitX.Value = (decimal)trChannelUnitX.Value;
        }

        private void trChannelDescriptionY_ValueChanged(object sender, EventArgs e)
        {
            nuChannelDescriptionY.Value = (decimal) trChannelDescriptionY.Value;
        }

        private void trChannelUnitY_ValueChanged(object sender, EventArgs e)
        {
            nuChannelUnitY.Value = (decimal)trChannelUnitY.Value;
        }

        private void trValuePositionX_ValueChanged(object sender, EventArgs e) {
            nuValuePositionX.Value = (decimal)trValuePositionX.Value;
        }

        private void trValuePositionY_ValueChanged(object sender, EventArgs e) {
            nuValuePositionY.Value = (decimal)trValuePositionY.Value;
        }

        /// <summary>
        /// The dialog starts with the gauge's current font. Only OK applies the choice, and the
        /// text box then shows the font's ToString form. Cancel leaves both unchanged.
        /// </summary>
        private void btnChannelDescriptionFont_Click(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                var fd = new FontDialog();
                fd.Font = uiGaugeLinear.ChannelNameFont;

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    uiGaugeLinear.ChannelNameFont = fd.Font;
                    txtChannelDescriptionFont.Text = uiGaugeLinear.ChannelNameFont.ToString();
                }
            }
        }

        /// <summary>
        /// Same flow as btnChannelDescriptionFont_Click, applied to the channel unit font and its
        /// text box.
        /// </summary>
        private void btnChannelUnitFont_Click(object sender, EventArgs e)
        {
            if (uiGaugeLinear != null)
            {
                var fd = new FontDialog();
                fd.Font = uiGaugeLinear.ChannelUnitFont;

                if (fd.ShowDialog() == DialogResult.OK)
                {
                    uiGaugeLinear.ChannelUnitFont = fd.Font;
                    txtChannelUnitFont.Text = uiGaugeLinear.ChannelUnitFont.ToString();
                }
            }
        }
    }
}
