/*
 * Event handlers of the gauge design form: each pushes an edited setting straight onto the
 * previewed gauge `uiGauge`, and several keep a trackbar and a numeric box in step. The
 * value-follow segment list is mirrored in a DataTable bound to an UltraGrid.
 * `CreateDataTableValueFollowSegments` rebuilds that table from the gauge's list, cell edits flow
 * back through `UpdateValueFollowSegments`, and deleting grid rows removes the matching list
 * entries in `BeforeRowsDeleted`. Segment ends are shown in scale units but stored as segment
 * counts, converted by `ConvertSegmentsToValue` and `ConvertValueToSegments`. The `bDelete` flag
 * blocks write-back while list entries are removed. Shared `Grid_*` handlers commit rows early and
 * build range error texts.
 */
namespace NORREFEN.Ixdalin.Controls
{
    /**********************************************************************
    * NORREFEN.Ixdalin.Controls    GaugeWizard.cs                                
    ***********************************************************************
    * Description:    
    *  Wizard for the gauge later or easier design of the gauge indicator at runtime 
    **********************************************************************/
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Windows.Forms;
    using Infragistics.Win.UltraWinGrid;

    using WPF = System.Windows.Media;

    internal partial class GaugeWizard : Form
    {
        #region Private member functions

        #region Scale properties tab
        private void ucColorSegmentsVisible_CheckedChanged(object sender, EventArgs e)
        {
            // The null check lets the handler fire harmlessly before a gauge has been assigned to
            // the form; most handlers below follow the same pattern.
            if (this.uiGauge != null)
            {
                this.uiGauge.ScaleColorSegmentsVisble = this.ucColorSegmentsVisible.Checked;
            }
        }
        #endregion Scale properties tab

        #region Color segements tab

        /// <summary>
        /// Rebuilds the grid's table from the gauge's segment list, in list order, so grid row i
        /// always describes `ValueFollowSegments[i]`. Later index-based write-back and deletion
        /// rely on that. The gauge must exist, since `uiGauge` is read without a null check.
        /// </summary>
        private void CreateDataTableValueFollowSegments()
        {
            if (this.dtValueFollowSegments != null)
            {
                // The old table's rows are emptied before the field is pointed at a new table, so
                // nothing else bound to the old table keeps stale rows.
                this.dtValueFollowSegments.Rows.Clear();
            }

            this.dtValueFollowSegments = new DataTable("ValueFollowSegments");
            this.dtValueFollowSegments.Locale = CultureInfo.CurrentCulture;

            // Column types must match the unboxing casts in `UpdateValueFollowSegments`: `(int)`
            // for End, `(Color)` for the fills and `(double)` for Transparency. Changing a type
            // here makes those casts throw.
            this.dtValueFollowSegments.Columns.Add("End", typeof(int));
            this.dtValueFollowSegments.Columns.Add("FillColor1", typeof(Color));
            this.dtValueFollowSegments.Columns.Add("FillColor2", typeof(Color));
            this.dtValueFollowSegments.Columns.Add("Transparency", typeof(double));

            // Disallowing null means the grid cannot commit an empty cell, so the casts on
            // write-back always see a value.
            foreach (DataColumn col in this.dtValueFollowSegments.Columns)
            {
                col.AllowDBNull = false;
            }

            foreach (ValueFollowSegment item in uiGauge.ValueFollowSegments)
            {
                // End is shown in scale units. For example, with ScaleMin 0, ScaleMax 200, 10
                // segments and EndFollowSegment 2, the row shows (200-0)/10*2+0 = 40. Transparency
                // is derived from the stored alpha and rounded.
                this.dtValueFollowSegments.Rows.Add(new object[]
                {
                    this.ConvertSegmentsToValue((int)item.EndFollowSegment),
                    item.FillColor1,
                    item.FillColor2,
                    Math.Round(NORREFEN.Convert.AlphaToTransparency(item.FillColorAlpha)),
                });
            }

            // Removing the binding first makes the grid drop all rows from the old source before
            // it binds the new table.
            this.gridValueFollowSegments.DataSource = null;   // workaround. replace the whole datasource of an UltraGrid results into wrong "supposed to be vissible" row => clear the datasource first.
            this.gridValueFollowSegments.DataSource = this.dtValueFollowSegments;

            this.uiGauge.Refresh();
        }

        /// <summary>
        /// Copies the four cells of the active row back into the gauge segment at the same index
        /// and repaints. It does nothing while `bDelete` is set, when no row is active, or when
        /// there is no gauge or list.
        /// </summary>
        private void UpdateValueFollowSegments()
        {
            if (this.uiGauge != null && this.uiGauge.ValueFollowSegments != null && this.gridValueFollowSegments.ActiveRow != null && !this.bDelete)
            {
                // End is converted back to a segment count. For example, 55 with ScaleMin 0,
                // ScaleMax 200 and 10 segments gives 10*55/200, truncated to 2. After the next
                // rebuild the row shows 40, so edited ends snap to segment boundaries.
                this.uiGauge.ValueFollowSegments[this.gridValueFollowSegments.ActiveRow.Index].EndFollowSegment = (uint)this.ConvertValueToSegments((int)this.gridValueFollowSegments.ActiveRow.Cells["End"].Value);
                this.uiGauge.ValueFollowSegments[this.gridValueFollowSegments.ActiveRow.Index].FillColor1 = (Color)this.gridValueFollowSegments.ActiveRow.Cells["FillColor1"].Value;
                this.uiGauge.ValueFollowSegments[this.gridValueFollowSegments.ActiveRow.Index].FillColor2 = (Color)this.gridValueFollowSegments.ActiveRow.Cells["FillColor2"].Value;
                this.uiGauge.ValueFollowSegments[this.gridValueFollowSegments.ActiveRow.Index].FillColorAlpha = NORREFEN.Convert.TransparencyToAlpha((double)this.gridValueFollowSegments.ActiveRow.Cells["Transparency"].Value);

                this.uiGauge.Refresh();
            }
        }

        private void UpdateValueFollowSegmentsEditControls()
        {
            // The chained assignment evaluates the active-row test once and applies it to all
            // listed controls, so the shape and border controls are usable only while a segment
            // row is selected.
            this.nuValueFollowSegmentGaps.Enabled = this.nuValueFollowBorderWidth.Enabled = this.cValueFollowBorderColor.Enabled = this.trValueFollowSegments.Enabled = this.nuValueFollowSegments.Enabled = this.trValueFollowSegmentRadius.Enabled = this.nuValueFollowSegmentRadius.Enabled = this.trValueFollowSegmentWidth.Enabled = this.nuValueFollowSegmentWidth.Enabled = this.gridValueFollowSegments.ActiveRow != null;
        }

        /// <summary>
        /// Adds a default segment to the gauge, rebuilds the table so it appears as the last row,
        /// then activates that row so the following edits target the new segment.
        /// </summary>
        private void btnValueFollowSegmentAdd_Click(object sender, EventArgs e)
        {
            this.uiGauge.ValueFollowSegments.Add(new ValueFollowSegment());
            this.CreateDataTableValueFollowSegments();

            if (this.gridValueFollowSegments.Rows.Count > 0)
            {
                this.gridValueFollowSegments.ActiveRow = this.gridValueFollowSegments.Rows[this.gridValueFollowSegments.Rows.Count - 1];
            }
        }

        private void btnValueFollowSegmentDelete_Click(object sender, EventArgs e)
        {
            if (this.gridValueFollowSegments.ActiveRow != null)
            {
                // The user confirms here. `Delete(false)` then skips the grid's own prompt and
                // raises `BeforeRowsDeleted`, which removes the matching gauge list entry.
                if (CustomMessageBox.ShowSync(WindowTypes.QuestionWindow, HeaderImages.Question, "Are you sure you want to delete the selected value follow segment?", string.Empty, false, false) == DialogResult.Yes)
                {
                    int index = this.gridValueFollowSegments.ActiveRow.Index;
                    this.gridValueFollowSegments.ActiveRow.Delete(false);

                    // After the deletion, the row that moved into the deleted row's position is
                    // reselected. If the last row was deleted, the index is clamped instead. For
                    // example, with 3 rows and index 2 deleted, the count becomes 2 and index 1 is
                    // selected.
                    if (this.gridValueFollowSegments.Rows.Count > 0)
                    {
                        if (index >= this.gridValueFollowSegments.Rows.Count)   // row was last row => index is increased by one => fix it 
                        {
                            index = this.gridValueFollowSegments.Rows.Count - 1;
                        }

                        this.gridValueFollowSegments.ActiveRow = this.gridValueFollowSegments.Rows[index];
                    }
                }
            }

            // The gauge repaints even when the user declined or no row was active.
            this.uiGauge.Refresh();
        }

        /// <summary>
        /// Limits Transparency to 0–100. A value outside that range raises the grid's Error event,
        /// which `gridValueFollowSegments_Error` turns into a range message.
        /// </summary>
        private void gridValueFollowSegments_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            e.Layout.Bands[0].Columns["Transparency"].MaxValue = 100;
            e.Layout.Bands[0].Columns["Transparency"].MinValue = 0;
        }

        /// <summary>
        /// Replaces the grid's error text with a range message when the active cell's column has
        /// both limits set. Any other error keeps the grid's default text.
        /// </summary>
        private void gridValueFollowSegments_Error(object sender, ErrorEventArgs e)
        {
            if (this.gridValueFollowSegments.ActiveCell == null)
            {
                return;
            }

            // Get the column with an error    
            UltraGridColumn theErrorColumn = this.gridValueFollowSegments.ActiveCell.Column;

            // Check if the MinValue and MaxValue are set     
            if (theErrorColumn.MinValue != null && theErrorColumn.MaxValue != null)
            {
                // Set the error text
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be between {0} and {1}.", theErrorColumn.MinValue, theErrorColumn.MaxValue);
            }

            return;
        }

        /// <summary>
        /// Each committed cell edit goes straight to the gauge, so the preview follows the grid.
        /// </summary>
        private void gridValueFollowSegments_AfterCellUpdate(object sender, CellEventArgs e)
        {
            this.UpdateValueFollowSegments();
        }

        private void gridValueFollowSegments_AfterRowActivate(object sender, EventArgs e)
        {
            this.UpdateValueFollowSegmentsEditControls();
        }

        private void gridValueFollowSegments_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            // avoid ArgumentOutOfRangeException at (GaugeData;Row) -> RemoveAt(-1)
            this.gridValueFollowSegments.ActiveRow = null;
            // With no active row, the edit controls are disabled to match.
            this.UpdateValueFollowSegmentsEditControls();

            // Gauge entries are removed by the grid rows' indexes, which match list positions
            // because the table is built in list order.
            if (this.uiGauge != null && this.uiGauge.ValueFollowSegments != null)
            {
                int[] indexes = new int[e.Rows.Length];
                for (int i = 0; i < e.Rows.Length; i++)
                {
                    indexes[i] = e.Rows[i].Index;
                }

                // Removal goes from the highest index down, so earlier removals do not shift the
                // positions of later ones. For example, with rows 1 and 3 selected in a list of 5,
                // entry 3 is removed first and then entry 1.
                Array.Sort(indexes);
                for (int i = indexes.Length - 1; i >= 0; i--)
                {
                    // `bDelete` is set around each removal so that `UpdateValueFollowSegments`
                    // cannot write grid values into the list while it is being shortened.
                    this.bDelete = true;
                    this.uiGauge.ValueFollowSegments.RemoveAt(indexes[i]);
                    this.bDelete = false;
                }
            }
        }

        /// <summary>
        /// Once every row is gone, the table is rebuilt from the gauge's list and rebound to the
        /// grid.
        /// </summary>
        private void gridValueFollowSegments_AfterRowsDeleted(object sender, EventArgs e)
        {
            if (this.dtValueFollowSegments.Rows.Count == 0)
            {
                this.CreateDataTableValueFollowSegments();
            }
        }

        /// <summary>
        /// Maps a scale value to a segment count by proportion over the scale range. Values below
        /// ScaleMin are first raised to ScaleMin, so the result starts at 0. The cast truncates, so
        /// a value between two boundaries falls to the lower one.
        /// </summary>
        private int ConvertValueToSegments(int Value)
        {
            int wert = Value;
            if (wert < this.uiGauge.ScaleMin)
            {
                wert = (int)this.uiGauge.ScaleMin;
            }

            return (int)(this.uiGauge.ValueFollowSegmentsCount * (wert - this.uiGauge.ScaleMin) / (this.uiGauge.ScaleMax - this.uiGauge.ScaleMin));
        }

        private int ConvertSegmentsToValue(int Segments)
        {
            // Inverse of `ConvertValueToSegments`: scale range per segment times the count, offset
            // by ScaleMin. For example, ScaleMin 0, ScaleMax 200, 10 segments and count 3 give
            // 20*3+0 = 60.
            int wert = (int)(((this.uiGauge.ScaleMax - this.uiGauge.ScaleMin) / this.uiGauge.ValueFollowSegmentsCount) * Segments + this.uiGauge.ScaleMin);
            return wert;
        }

        /// <summary>
        /// The trackbar only mirrors into the numeric box. The numeric box's handler then updates
        /// the gauge and sets the trackbar back with this handler detached, so the two do not
        /// re-trigger each other.
        /// </summary>
        private void trValueFollowSegments_ValueChanged(object sender, EventArgs e)
        {
            this.nuValueFollowSegments.Value = this.trValueFollowSegments.Value;
        }

        private void trValueFollowSegmentRadius_ValueChanged(object sender, EventArgs e)
        {
            this.nuValueFollowSegmentRadius.Value = this.trValueFollowSegmentRadius.Value;
        }

        private void trValueFollowSegmentWidth_ValueChanged(object sender, EventArgs e)
        {
            this.nuValueFollowSegmentWidth.Value = this.trValueFollowSegmentWidth.Value;
        }

        private void ucValueFollowSegmentVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ValueFollowSegmentsVisible = this.ucValueFollowSegmentVisible.Checked;
            }
        }

        private void nuValueFollowSegmentGaps_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ValueFollowSegmentsGap = (uint)this.nuValueFollowSegmentGaps.Value;
            }
        }

        private void nuValueFollowBorderWidth_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ValueFollowSegmentsBorderWidth = (uint)this.nuValueFollowBorderWidth.Value;
            }
        }

        private void cValueFollowBorderColor_ColorChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ValueFollowSegmentsBorderColor = (Color)this.cValueFollowBorderColor.Value;
            }
        }

        private void nuValueFollowSegments_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // Besides setting the new count, every segment end is recomputed from the scale
                // value shown in the table, so ends keep their scale position. For example, End 40
                // on a 0–200 scale becomes segment 4 at 20 segments, where it was 2 at 10.
                this.uiGauge.ValueFollowSegmentsCount = (uint)this.nuValueFollowSegments.Value;
                if (this.trValueFollowSegments != null)
                {
                    // The trackbar's handler is detached while its value is set, which stops the
                    // trackbar from writing back into this box and re-entering this handler.
                    this.trValueFollowSegments.ValueChanged -= this.trValueFollowSegments_ValueChanged;
                    this.trValueFollowSegments.Value = (int)this.nuValueFollowSegments.Value;
                    this.trValueFollowSegments.ValueChanged += this.trValueFollowSegments_ValueChanged;
                }

                if (this.uiGauge != null && this.dtValueFollowSegments != null)
                {
                    // The table rows are walked by index into the gauge list, which assumes both
                    // have the same order and length.
                    for (int i = 0; i < this.dtValueFollowSegments.Rows.Count; i++)
                    {
                        this.uiGauge.ValueFollowSegments[i].EndFollowSegment = (uint)this.ConvertValueToSegments((int)this.dtValueFollowSegments.Rows[i]["End"]);
                    }

                    this.uiGauge.Refresh();
                }
            }
        }

        private void nuValueFollowSegmentRadius_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // Same pattern as the segment count: set the gauge, then update the trackbar with
                // its handler detached.
                this.uiGauge.ValueFollowSegmentsRadius = (uint)this.nuValueFollowSegmentRadius.Value;
                if (this.trValueFollowSegmentRadius != null)
                {
                    this.trValueFollowSegmentRadius.ValueChanged -= this.trValueFollowSegmentRadius_ValueChanged;
                    this.trValueFollowSegmentRadius.Value = (int)this.nuValueFollowSegmentRadius.Value;
                    this.trValueFollowSegmentRadius.ValueChanged += this.trValueFollowSegmentRadius_ValueChanged;
                }
            }
        }

        private void nuValueFollowSegmentWidth_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The width box sets `ValueFollowSegmentsRadiusWidth` and syncs its trackbar
                // without re-triggering it.
                this.uiGauge.ValueFollowSegmentsRadiusWidth = (uint)this.nuValueFollowSegmentWidth.Value;
                if (this.trValueFollowSegmentWidth != null)
                {
                    this.trValueFollowSegmentWidth.ValueChanged -= this.trValueFollowSegmentWidth_ValueChanged;
                    this.trValueFollowSegmentWidth.Value = (int)this.nuValueFollowSegmentWidth.Value;
                    this.trValueFollowSegmentWidth.ValueChanged += this.trValueFollowSegmentWidth_ValueChanged;
                }
            }
        }
        #endregion Color segment tab

        #region Scale tab
        private void ucScaleDescriptionColor_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ScaleDescriptionColor = (Color)this.ucScaleDescriptionColor.Value;
            }
        }
        #endregion

        #region Background Picture tab
        /// <summary>
        /// Removes the hover border from all 17 background thumbnails, so at most one shows a
        /// border after `picBackground_MouseEnter`.
        /// </summary>
        private void ResetBackgroundBorderStyle()
        {
            this.picBackground1.BorderStyle = BorderStyle.None;
            this.picBackground2.BorderStyle = BorderStyle.None;
            this.picBackground3.BorderStyle = BorderStyle.None;
            this.picBackground4.BorderStyle = BorderStyle.None;
            this.picBackground5.BorderStyle = BorderStyle.None;
            this.picBackground6.BorderStyle = BorderStyle.None;
            this.picBackground7.BorderStyle = BorderStyle.None;
            this.picBackground8.BorderStyle = BorderStyle.None;
            this.picBackground9.BorderStyle = BorderStyle.None;
            this.picBackground10.BorderStyle = BorderStyle.None;
            this.picBackground11.BorderStyle = BorderStyle.None;
            this.picBackground12.BorderStyle = BorderStyle.None;
            this.picBackground13.BorderStyle = BorderStyle.None;
            this.picBackground14.BorderStyle = BorderStyle.None;
            this.picBackground15.BorderStyle = BorderStyle.None;
            this.picBackground16.BorderStyle = BorderStyle.None;
            this.picBackground17.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// When the pointer moves from a thumbnail onto the tab page itself, the hover border is
        /// cleared.
        /// </summary>
        private void ultraTabPageControl4_MouseEnter(object sender, EventArgs e)
        {
            this.ResetBackgroundBorderStyle();
        }

        /// <summary>
        /// A single handler serves all thumbnails, so `sender` identifies the hovered PictureBox.
        /// The others are reset first, then this one gets a single border.
        /// </summary>
        private void picBackground_MouseEnter(object sender, EventArgs e)
        {
            this.ResetBackgroundBorderStyle();
            var p = (PictureBox)sender;
            p.BorderStyle = BorderStyle.FixedSingle;
        }

        private void picBackground_Click(object sender, EventArgs e)
        {
            var p = (PictureBox)sender;
            // Each thumbnail's Tag holds its background image index. It is converted with the
            // invariant culture, and a Tag that cannot convert to uint throws here.
            this.uiGauge.GaugeBackgroundImageIndex = System.Convert.ToUInt32(p.Tag, CultureInfo.InvariantCulture);
        }

        private void combo_RotateType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The combo's selected index is cast straight to the enum, so item order in the
                // combo must match the enum's numeric values. The same holds for the other
                // index-to-enum casts below.
                this.uiGauge.GaugeImageRotate = (RotateTypes)this.combo_RotateType.SelectedIndex;
            }
        }
        #endregion 

        #region Arrow settings

        private void trArrowColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the trackbar into its numeric box; the gauge itself is updated only through
            // the numeric box.
            this.nuArrowColorTransparency.Value = this.trArrowColorTransparency.Value;
        }

        private void cArrowDashStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ArrowDashStyle = (DashStyle)this.cArrowDashStyle.SelectedIndex;
            }
        }
        #endregion

        /// <summary>
        /// Shared grid handler: committing the row as soon as a dropdown list closes pushes the
        /// chosen value into the data source without the user leaving the row.
        /// </summary>
        private void Grid_AfterCellListCloseUp(object sender, CellEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null)
            {
                return;
            }

            grid.PerformAction(UltraGridAction.CommitRow);
        }

        private void Grid_CellChange(object sender, CellEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null)
            {
                return;
            }

            // Checkbox cells in bool columns commit at once; other columns keep the normal commit
            // on leaving the row.
            if (e.Cell.Column.DataType == typeof(bool))
            {
                grid.PerformAction(UltraGridAction.CommitRow);
            }
        }

        /// <summary>
        /// Shared error handler: the message depends on which limits the active cell's column has.
        /// It covers both limits, only a minimum, or only a maximum, and leaves the grid's own text
        /// when neither is set.
        /// </summary>
        private void Grid_Error(object sender, ErrorEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null)
            {
                return;
            }

            if (grid.ActiveCell == null)
            {
                return;
            }

            UltraGridColumn theErrorColumn = grid.ActiveCell.Column;
            if (theErrorColumn.MinValue == null && theErrorColumn.MaxValue == null)
            {
                return;
            }

            if (theErrorColumn.MinValue != null && theErrorColumn.MaxValue != null)
            {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be between {0} and {1}.", theErrorColumn.MinValue, theErrorColumn.MaxValue);
            }
            else if (theErrorColumn.MinValue != null)
            {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be equal to or greater than {0}.", theErrorColumn.MinValue);
            }
            else if (theErrorColumn.MaxValue != null)
            {
                e.ErrorText = string.Format(CultureInfo.CurrentCulture, "The value must be equal to or less than {0}.", theErrorColumn.MaxValue);
            }
        }

        /// <summary>
        /// Shared key handler: Enter commits the row when the active cell's column holds one of the
        /// listed types. Other types commit only in the usual way.
        /// </summary>
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            var grid = sender as UltraGrid;
            if (grid == null)
            {
                return;
            }

            if (grid.ActiveCell == null)
            {
                return;
            }

            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
            {
                if (grid.ActiveCell.Column.DataType == typeof(string) || grid.ActiveCell.Column.DataType == typeof(int) || grid.ActiveCell.Column.DataType == typeof(uint) ||
                    grid.ActiveCell.Column.DataType == typeof(byte) || grid.ActiveCell.Column.DataType == typeof(Color) || grid.ActiveCell.Column.DataType == typeof(double))
                {
                    grid.PerformAction(UltraGridAction.CommitRow);
                }
            }
        }

        #region Alarm settings
        /// <summary>
        /// Enables or disables the low-alarm controls with the checkbox. On enabling, the
        /// trackbar's current value is copied into `AlarmLow`, so the gauge uses the limit already
        /// shown.
        /// </summary>
        private void chAlarmLowActive_CheckedChanged(object sender, EventArgs e)
        {
            this.uiGauge.AlarmLowEnabled = this.chAlarmLowActive.Checked;

            if (!this.chAlarmLowActive.Checked)
            {
                this.trAlarmLow.Enabled = false;
                this.nuAlarmLow.Enabled = false;
                this.ucAlarmLowColor.Enabled = false;
            }
            else
            {
                this.trAlarmLow.Enabled = true;
                this.nuAlarmLow.Enabled = true;
                this.ucAlarmLowColor.Enabled = true;

                this.uiGauge.AlarmLow = this.trAlarmLow.Value;
            }
        }

        /// <summary>
        /// Mirror of the low-alarm handler for the high alarm. On enabling, `AlarmHigh` takes the
        /// trackbar's current value.
        /// </summary>
        private void chAlarmHighActive_CheckedChanged(object sender, EventArgs e)
        {
            this.uiGauge.AlarmHighEnabled = this.chAlarmHighActive.Checked;

            if (!this.chAlarmHighActive.Checked)
            {
                this.trAlarmHigh.Enabled = false;
                this.nuAlarmHigh.Enabled = false;
                this.ucAlarmHighColor.Enabled = false;
            }
            else
            {
                this.trAlarmHigh.Enabled = true;
                this.nuAlarmHigh.Enabled = true;
                this.ucAlarmHighColor.Enabled = true;

                this.uiGauge.AlarmHigh = this.trAlarmHigh.Value;
            }
        }

        /// <summary>
        /// Only the numeric box is set here; its own handler is what reaches the gauge.
        /// </summary>
        private void trAlarmLow_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmLow.Value = this.trAlarmLow.Value;
        }

        private void trAlarmHigh_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmHigh.Value = this.trAlarmHigh.Value;
        }

        private void ucAlarmLowColor_ColorChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.AlarmLowColor = (Color)this.ucAlarmLowColor.Value;
            }
        }

        private void ucAlarmHighColor_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.AlarmHighColor = (Color)this.ucAlarmHighColor.Value;
            }
        }

        private void trAlarmFrontiersColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmFrontiersColorTransparency.Value = this.trAlarmFrontiersColorTransparency.Value;
        }

        private void trAlarmFrontiersHeight_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmFrontiersHeight.Value = this.trAlarmFrontiersHeight.Value;
        }

        private void cAlarmFrontiersDashStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.AlarmFrontiersDashStyle = (DashStyle)this.cAlarmFrontiersDashStyle.SelectedIndex;
            }
        }

        private void trAlarmFrontiersRadius_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmFrontiersRadius.Value = this.trAlarmFrontiersRadius.Value;
        }

        private void chAlarmBlinking_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.AlarmBlinking = this.chAlarmBlinking.Checked;
            }
        }

        private void trAlarmLayerColorTransparency_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmLayerColorTransparency.Value = this.trAlarmLayerColorTransparency.Value;
        }

        private void cAlarmFrontiersStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The selected index becomes the frontier style. Width, dash style and height
                // apply only to the Line style, so their controls are enabled only for it.
                this.uiGauge.AlarmFrontiersStyle = (AlarmFrontierStyles)this.cAlarmFrontiersStyle.SelectedIndex;

                this.nuAlarmFrontiersWidth.Enabled = this.trAlarmFrontiersWidth.Enabled = this.uiGauge.AlarmFrontiersStyle == AlarmFrontierStyles.Line;
                this.cAlarmFrontiersDashStyle.Enabled = this.trAlarmFrontiersHeight.Enabled = this.nuAlarmFrontiersHeight.Enabled = this.uiGauge.AlarmFrontiersStyle == AlarmFrontierStyles.Line;
            }
        }
        #endregion

        #region Arrow settings

        private void cArrowStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // Dash style and line width apply only to the Line arrow style, so they are
                // enabled only then.
                this.uiGauge.ArrowStyle = (ValueStyles)this.cArrowStyle.SelectedIndex;

                this.cArrowDashStyle.Enabled = this.nuArrowLineWidth.Enabled = this.uiGauge.ArrowStyle == ValueStyles.Line;
            }
        }

        private void nuArrowLineWidth_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ArrowLineWidth = (uint)this.nuArrowLineWidth.Value;
            }
        }

        private void trAlarmFrontiersWidth_ValueChanged(object sender, EventArgs e)
        {
            this.nuAlarmFrontiersWidth.Value = this.trAlarmFrontiersWidth.Value;
        }
        #endregion

        #region General settings

        private void chVisibleChannelDescription_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ChannelNameVisible = this.chChannelDescriptionVisible.Checked;
            }
        }

        private void chCannelUnitVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ChannelUnitVisible = this.chCannelUnitVisible.Checked;
            }
        }

        private void chValueVisible_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ValueTextVisible = this.chValueVisible.Checked;
            }
        }
        #endregion

        #region Channel / Value position and fonts

        private void trChannelDescriptionX_ValueChanged(object sender, EventArgs e)
        {
            this.nuChannelDescriptionX.Value = this.trChannelDescriptionX.Value;
        }

        private void trChannelUnitX_ValueChanged(object sender, EventArgs e)
        {
            this.nuChannelUnitX.Value = this.trChannelUnitX.Value;
        }

        private void trChannelDescriptionY_ValueChanged(object sender, EventArgs e)
        {
            this.nuChannelDescriptionY.Value = this.trChannelDescriptionY.Value;
        }

        private void trChannelUnitY_ValueChanged(object sender, EventArgs e)
        {
            this.nuChannelUnitY.Value = this.trChannelUnitY.Value;
        }

        private void trValuePositionX_ValueChanged(object sender, EventArgs e)
        {
            this.nuValuePositionX.Value = this.trValuePositionX.Value;
        }

        private void trValuePositionY_ValueChanged(object sender, EventArgs e)
        {
            this.nuValuePositionY.Value = this.trValuePositionY.Value;
        }

        /// <summary>
        /// The font dialog opens with the gauge's current font. Only on OK is the new font stored
        /// and its `ToString()` text shown beside the button; cancelling changes nothing.
        /// </summary>
        private void btnChannelDescriptionFont_Click(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                FontDialog fDialog = new FontDialog();
                fDialog.Font = this.uiGauge.ChannelNameFont;
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    this.uiGauge.ChannelNameFont = fDialog.Font;
                    this.txtChannelDescriptionFont.Text = this.uiGauge.ChannelNameFont.ToString();
                }
            }
        }

        private void btnScaleDescriptionFont_Click(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                FontDialog fDialog = new FontDialog();
                fDialog.Font = this.uiGauge.ScaleDescriptionFont;
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    this.uiGauge.ScaleDescriptionFont = fDialog.Font;
                    this.txtScaleDescriptionFont.Text = this.uiGauge.ScaleDescriptionFont.ToString();
                }
            }
        }

        private void btnChannelUnitFont_Click(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                FontDialog fDialog = new FontDialog();
                fDialog.Font = this.uiGauge.ChannelUnitFont;
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    this.uiGauge.ChannelUnitFont = fDialog.Font;
                    this.txtChannelUnitFont.Text = this.uiGauge.ChannelUnitFont.ToString();
                }
            }
        }

        private void btnValueFont_Click(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                FontDialog fDialog = new FontDialog();

                fDialog.Font = this.uiGauge.ValueTextFont;
                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    this.uiGauge.ValueTextFont = fDialog.Font;
                    this.txtValueFont.Text = this.uiGauge.ValueTextFont.ToString();
                }
            }
        }

        private void txtChannelDescription_TextChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // Surrounding whitespace is trimmed before the text becomes the gauge's channel
                // name.
                this.uiGauge.ChannelName = this.txtChannelDescription.Text.Trim();
            }
        }

        private void txtChannelUnit_TextChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The unit text is trimmed before it reaches the gauge, as with the channel name.
                this.uiGauge.ChannelUnit = this.txtChannelUnit.Text.Trim();
            }
        }

        #endregion

        #region Scale

        private void chAutoScale_CheckedChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.AutoScale = this.chAutoScale.Checked;
            }
        }

        private void nuScaleDescriptionConversion_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The decimal from the numeric box is truncated to int by the cast.
                this.uiGauge.ScaleDescriptionConversion = (int)this.nuScaleDescriptionConversion.Value;
            }
        }

        private void nuScaleInterval_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The interval is passed on as the numeric box's decimal value without conversion.
                this.uiGauge.ScaleInterval = this.nuScaleInterval.Value;
            }
        }

        private void ucScaleIntervalColor_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                this.uiGauge.ScaleIntervalColor = (Color)this.ucScaleIntervalColor.Value;
            }
        }

        private void nuScaleDegreesStart_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The start angle is stored as int and the trackbar is synced with its handler
                // detached, following the pattern of the segment controls.
                this.uiGauge.ScaleAngleStart = (int)this.nuScaleDegreesStart.Value;
                if (this.trScaleDegreesStart != null)
                {
                    this.trScaleDegreesStart.ValueChanged -= this.trScaleDegreesStart_ValueChanged;
                    this.trScaleDegreesStart.Value = (int)this.nuScaleDegreesStart.Value;
                    this.trScaleDegreesStart.ValueChanged += this.trScaleDegreesStart_ValueChanged;
                }
            }
        }

        private void nuScaleAngleDegrees_ValueChanged(object sender, EventArgs e)
        {
            if (this.uiGauge != null)
            {
                // The span is stored as uint, and the trackbar is synced without firing its
                // handler.
                this.uiGauge.ScaleAngleDegrees = (uint)this.nuScaleAngleDegrees.Value;
                if (this.trScaleAngleDegrees != null)
                {
                    this.trScaleAngleDegrees.ValueChanged -= this.trScaleAngleDegrees_ValueChanged;
                    this.trScaleAngleDegrees.Value = (int)this.nuScaleAngleDegrees.Value;
                    this.trScaleAngleDegrees.ValueChanged += this.trScaleAngleDegrees_ValueChanged;
                }
            }
        }
        #endregion
        #endregion
    }
}
