/*
 * Handles inline editing of the grid's X axis (column header) and Y axis (row header) values, and
 * sizes, selects, flashes and builds the context menu for the grid. A header edit moves through
 * the handlers in order: begin edit records the old axis value in ValueAtBeginEdit, the
 * editing-control handler sets up the numeric box, validating parses the text and raises
 * AxisChanging, and value-changed runs the hard and then the soft limit checks, constrains the
 * value, raises AxisChanged and stores it. The IStateFlashing callback walks the X, Y and cell
 * limit buffers on each flash and stops the flash generator once no entry is flagged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Globalization;
using System.Xml.Serialization;
using NORREFEN;
using NORREFEN.Controls;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using DataGridViewHeaderCell = System.Windows.Forms.DataGridViewHeaderCell;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Diese Steuerelement stellt eine Datengittersicht für wertebasierte
    /// Objekte dar.
    /// </summary>
    public partial class DataGridView : HeaderedRaceConControl, IStateFlashing, ISupportDynamicActionList
    {
        #region Limit Buffers
        /// <summary>
        /// Limits
        /// </summary>
        internal enum Limits
        {
            /// <summary>
            /// Values stored in XAxisLimitBuffer, YAxisLimitBuffer and LimitBuffer: No means
            /// unflagged, Minimum and Maximum are hard-limit states that blink in the minimum or
            /// maximum colour, and Low and High are alarm states that blink only when alarm
            /// blinking is on.
            /// </summary>
            No,
            Low,
            High,
            Minimum,
            Maximum
        }
        #endregion

        /// <summary>
        /// Ermittelt die Farbe eines Werts innerhalb eines Farbverlaufs.
        /// </summary>
        private delegate System.Drawing.Color InterpolateColorHandler(System.Drawing.Drawing2D.LinearGradientBrush brush, double minimum, double maximum, double value);

        #region Axis and CultureInfo

        /// <summary>
        /// A column index above -1 takes precedence, so the Y branch is reached only for row
        /// headers or when the X axis is not inline editable. Both indexes at -1 is the top-left
        /// corner cell, which is ignored.
        /// </summary>
        private void OnHeaderCellValidating(object sender, DataGridViewHeaderCellValidatingEventArgs e)
        {
            if ((e.ColumnIndex == -1) && (e.RowIndex == -1))
            {
                return;
            }
            var parsedEditedValue = 0.0;
            if ((e.ColumnIndex > -1) && (mXAxisState == AxisStates.InlineEditable))
            {
                // The event args carry the stored axis value as the old value and the formatted
                // text as the provisional new value.
                var args = new AxisChangingEventArgs(AxisTypes.X, e.ColumnIndex,
                                                     mXAxisValue[e.ColumnIndex], e.FormattedValue, XAxisFormat);
                try
                {
                    args.NewValue = e.FormattedValue;
                    // The edited text is parsed to a number only when no verbal value list is set;
                    // with verbal values the formatted text is passed on unchanged.
                    if (XAxisVerbalValue == null)
                    {
                        parsedEditedValue = ParseEditText(e.EditedValue, mFormat, ValueRequestTypes.X);
                        args.NewValue = parsedEditedValue;
                    }
                }
                catch
                {
                    // A parse failure cancels the change instead of throwing, but AxisChanging is
                    // still raised so listeners see the cancelled args.
                    args.Cancel = true;
                }
                OnAxisChanging(args);
                // A listener may replace NewValue, so the formatted value is taken back from the
                // args, and any listener cancel vetoes the edit.
                e.FormattedValue = TryParseToDouble(args.NewValue);
                e.Cancel = args.Cancel;
            }
            else if ((e.RowIndex > -1) && (mYAxisState == AxisStates.InlineEditable))
            {
                // Mirrors the X branch, using the row index, the Y axis values and the Y format.
                var args = new AxisChangingEventArgs(AxisTypes.Y, e.RowIndex,
                                                     mYAxisValue[e.RowIndex], e.FormattedValue, YAxisFormat);
                try
                {
                    args.NewValue = e.FormattedValue;
                    if (YAxisVerbalValue == null)
                    {
                        parsedEditedValue = ParseEditText(e.EditedValue, mFormat, ValueRequestTypes.Y);
                        args.NewValue = parsedEditedValue;
                    }
                }
                catch
                {
                    args.Cancel = true;
                }
                OnAxisChanging(args);
                e.FormattedValue = TryParseToDouble(args.NewValue);
                e.Cancel = args.Cancel;
            }
        }

        /// <summary>
        /// Commits an edited header value after validation. Every early return (empty text, limit
        /// rejection, listener cancel) skips the repaint and leaves ValueAtBeginEdit set.
        /// </summary>
        private void OnHeaderCellValueChanged(object sender, DataGridViewCellCancelEventArgs e)
        {
            if ((e.ColumnIndex == -1) && (e.RowIndex == -1))
            {
                return;
            }
            double parsedEditedValue = double.NaN;
            double valueinbaseunit = double.NaN;
            double valueBeforeEdit = double.NaN;
            // ValueAtBeginEdit is filled by OnHeaderCellBeginEdit. Without it the old value stays
            // NaN, and that NaN is what the soft-limit pre-check receives.
            if (ValueAtBeginEdit != null)
            {
                valueBeforeEdit = (double)ValueAtBeginEdit;
            }
            AxisChangedEventArgs args = null;
            if ((e.ColumnIndex > -1) && (mXAxisState == AxisStates.InlineEditable))
            {
                // LastEvent is true only for the last header in the selection, so AxisChanged
                // listeners can tell the final change of a multi-header edit apart from the
                // others.
                LastEvent = (mRootControl.Columns[e.ColumnIndex].HeaderCell == mRootControl.SelectedHeaderCells[mRootControl.SelectedHeaderCells.Count - 1]);
                var val = mRootControl.Columns[e.ColumnIndex].HeaderCell.Value;
                // An empty text returns without storing anything. A null value is not caught here
                // and goes to the non-numeric branch.
                if ((val != null) && (String.IsNullOrEmpty(val.ToString())))
                {
                    return;
                }
                double valueToProcessAndStore = 0.0;
                // Parsing uses the control's CultureInfo. Under a culture with ',' as group and
                // '.' as decimal separator, " 1,234.5 " parses to 1234.5 and "2e3" to 2000.
                var isDouble = (val != null) && double.TryParse(val.ToString(),
                                     System.Globalization.NumberStyles.AllowLeadingWhite |
                                     System.Globalization.NumberStyles.AllowTrailingWhite |
                                     System.Globalization.NumberStyles.AllowLeadingSign |
                                     System.Globalization.NumberStyles.AllowTrailingSign |
                                     System.Globalization.NumberStyles.AllowDecimalPoint |
                                     System.Globalization.NumberStyles.AllowThousands |
                                     System.Globalization.NumberStyles.AllowExponent, CultureInfo, out valueToProcessAndStore);
                if (isDouble)
                {
                    var convertedValue = double.NaN;
                    // convertedValue is filled from the entered number and mFormat. The limit
                    // checks compare convertedValue, while the raw parsed number is also passed to
                    // CheckConstrainAndSetLimits.
                    GetParsedEditedValue(valueToProcessAndStore, ValueRequestTypes.X, mFormat, out convertedValue);
                    Func<double, double> constrainValue = (value) => ConstrainValueX(value);

                    // Check for LimitViolation
                    ViolationResult violate = RaiseLimitViolation(e.ColumnIndex, -1, mXAxisMinimum, mXAxisMaximum, convertedValue, ((DataGridViewCellEventUserPermissionArgs)e).PermissionHelper, ViolationType.Hard);
                    // The hard limit is checked first; a hard check that is accepted or finds no
                    // violation leads on to the soft check, and a rejection at either stage cancels the
                    // header edit before any value is stored.
                    if (violate == ViolationResult.Rejected)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (violate == ViolationResult.Accepted || violate == ViolationResult.None)
                    {
                        // The soft (alarm) check is skipped when the value before the edit already
                        // violated a soft limit, so an edit that starts from an alarmed value is
                        // only checked against the hard limits.
                        if (!ViolationHelper.AlreadySoftLimitViolated(valueBeforeEdit, XAxisMinimum, XAxisMaximum, XAxisAlarmLow, XAxisAlarmHigh))
                        {
                            ViolationResult violate2 = RaiseLimitViolation(e.ColumnIndex, -1, XAxisAlarmLow, XAxisAlarmHigh, convertedValue, ((DataGridViewCellEventUserPermissionArgs)e).PermissionHelper, ViolationType.Soft);
                            if (violate2 == ViolationResult.Rejected)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                    // Constrains the value and updates limit marking through SetLimitX. It returns
                    // parsedEditedValue, which is stored as the axis value, and valueinbaseunit,
                    // which is written into the header.
                    CheckConstrainAndSetLimits(XAxisFormat, ValueRequestTypes.X, e.ColumnIndex, e.RowIndex, valueToProcessAndStore, convertedValue,
                        constrainValue, (column, row, valueE, isLowerLimit, isUpperLimit) => SetLimitX(column, row, valueE, isLowerLimit, isUpperLimit), out parsedEditedValue, out valueinbaseunit);

                    args = new AxisChangedEventArgs(AxisTypes.X, e.ColumnIndex, parsedEditedValue, LastEvent, XAxisFormat);
                    OnAxisChanged(args);
                    // Listeners can still veto after the limit handling has run. The return
                    // happens before the axis value is stored.
                    if (args.Cancel == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    XAxisValue[e.ColumnIndex] = parsedEditedValue;
                    // The header receives the base-unit value, not the text the user typed.
                    val = valueinbaseunit;
                }
                else
                {
                    // A non-numeric or null header value is passed to listeners as is and, if the
                    // display array covers this column, kept as display text.
                    args = new AxisChangedEventArgs(AxisTypes.X, e.ColumnIndex, val, LastEvent, XAxisFormat);
                    OnAxisChanged(args);
                    if (args.Cancel == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // The display array may be null or shorter than the column count, so the index
                    // is checked before writing.
                    if ((mXAxisDisplayValue != null) && (e.ColumnIndex < mXAxisDisplayValue.Length))
                    {
                        if (val == null)
                        {
                            mXAxisDisplayValue[e.ColumnIndex] = null;
                        }
                        else
                        {
                            mXAxisDisplayValue[e.ColumnIndex] = val.ToString();
                        }
                    }

                }
                SetColumnValue(e.ColumnIndex, val);
            }
            else if ((e.RowIndex > -1) && (mYAxisState == AxisStates.InlineEditable))
            {
                // Mirrors the X branch for row headers. The limit checks get -1 as the column
                // index, and the result is written to the mYAxisValue field.
                LastEvent = (mRootControl.Rows[e.RowIndex].HeaderCell == mRootControl.SelectedHeaderCells[mRootControl.SelectedHeaderCells.Count - 1]);
                object value = mRootControl.Rows[e.RowIndex].HeaderCell.Value;
                if ((value != null) && (String.IsNullOrEmpty(value.ToString())))
                {
                    return;
                }
                double valueToProcessAndStore = 0.0;
                var isDouble = (value != null) && double.TryParse(value.ToString(),
                                     System.Globalization.NumberStyles.AllowLeadingWhite |
                                     System.Globalization.NumberStyles.AllowTrailingWhite |
                                     System.Globalization.NumberStyles.AllowLeadingSign |
                                     System.Globalization.NumberStyles.AllowTrailingSign |
                                     System.Globalization.NumberStyles.AllowDecimalPoint |
                                     System.Globalization.NumberStyles.AllowThousands |
                                     System.Globalization.NumberStyles.AllowExponent, CultureInfo, out valueToProcessAndStore);
                if (isDouble)
                {
                    double convertedValue = double.NaN;
                    Func<double, double> constrainValue = (val) => ConstrainValueY(val);

                    GetParsedEditedValue(valueToProcessAndStore, ValueRequestTypes.Y, mFormat, out convertedValue);
                    // Check for LimitViolation
                    ViolationResult violate = RaiseLimitViolation(-1, e.RowIndex, mYAxisMinimum, mYAxisMaximum, convertedValue, ((DataGridViewCellEventUserPermissionArgs)e).PermissionHelper, ViolationType.Hard);
                    if (violate == ViolationResult.Rejected)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (violate == ViolationResult.Accepted || violate == ViolationResult.None)
                    {
                        if (!ViolationHelper.AlreadySoftLimitViolated(valueBeforeEdit, YAxisMinimum, YAxisMaximum, YAxisAlarmLow, YAxisAlarmHigh))
                        {
                            ViolationResult violate2 = RaiseLimitViolation(-1, e.RowIndex, YAxisAlarmLow, YAxisAlarmHigh, convertedValue, ((DataGridViewCellEventUserPermissionArgs)e).PermissionHelper, ViolationType.Soft);
                            if (violate2 == ViolationResult.Rejected)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }

                    CheckConstrainAndSetLimits(YAxisFormat, ValueRequestTypes.Y, e.ColumnIndex, e.RowIndex, valueToProcessAndStore, convertedValue,
                        constrainValue, (column, row, valueE, isLowerLimit, isUpperLimit) => SetLimitY(column, row, valueE, isLowerLimit, isUpperLimit), out parsedEditedValue, out valueinbaseunit);

                    args = new AxisChangedEventArgs(AxisTypes.Y, e.RowIndex, parsedEditedValue, LastEvent, YAxisFormat);
                    OnAxisChanged(args);
                    if (args.Cancel == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    mYAxisValue[e.RowIndex] = parsedEditedValue;
                    value = valueinbaseunit;
                }
                else
                {
                    args = new AxisChangedEventArgs(AxisTypes.Y, e.RowIndex, value, LastEvent, YAxisFormat);
                    OnAxisChanged(args);
                    if (args.Cancel == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    if ((mYAxisDisplayValue != null) && (e.RowIndex < mYAxisDisplayValue.Length))
                    {
                        if (value == null)
                        {
                            mYAxisDisplayValue[e.RowIndex] = null;
                        }
                        else
                        {
                            mYAxisDisplayValue[e.RowIndex] = value.ToString();
                        }
                    }
                }
                SetRowValue(e.RowIndex, value);
            }
            // Reached after a successful commit, or when neither axis is inline editable. Clearing
            // ValueAtBeginEdit here means the next edit starts without a stale old value.
            base.Invalidate();
            ValueAtBeginEdit = null;
        }
        #endregion

        #region HeaderCellEditing /-ed

        #region HeaderCellEditing
        /// <summary>
        /// Sets up the numeric editing box for a header edit on an inline-editable axis. Other
        /// editing controls are left alone.
        /// </summary>
        private void OnHeaderEditingControlShowing(object sender, DataGridViewHeaderEditingControlShowingEventArgs e)
        {
            if ((e.ColumnIndex == -1) && (e.RowIndex == -1))
            {
                return;
            }
            var control = e.Control as DataGridViewNumericBoxEditingControl;
            if (control != null)
            {
                if ((e.ColumnIndex > -1) && (mXAxisState == AxisStates.InlineEditable))
                {
                    control.Increment = mXAxisIncrement;
                    // A negative setting means no fixed precision, so 17 digits are allowed,
                    // enough to round-trip any double.
                    control.DecimalPlaces = mXAxisDecimalPlaces < 0 ? 17 : mXAxisDecimalPlaces;
                    control.Format = XAxisFormat;
                    // Display text is handed to the box only when the display array covers this
                    // index.
                    if ((mXAxisDisplayValue != null) && (e.ColumnIndex < mXAxisDisplayValue.Length))
                    {
                        control.DisplayValue = mXAxisDisplayValue[e.ColumnIndex];
                    }
                }
                else if ((e.RowIndex > -1) && (mYAxisState == AxisStates.InlineEditable))
                {
                    control.Increment = mYAxisIncrement;
                    control.DecimalPlaces = mYAxisDecimalPlaces < 0 ? 17 : mYAxisDecimalPlaces;
                    control.Format = YAxisFormat;
                    if ((mYAxisDisplayValue != null) && (e.RowIndex < mYAxisDisplayValue.Length))
                    {
                        control.DisplayValue = mYAxisDisplayValue[e.RowIndex];
                    }
                }
            }
        }
        #endregion
        #region HeaderCellEdit
        /// <summary>
        /// Records the current axis value before editing, but only if no AxisBeginEdit listener
        /// cancelled, so ValueAtBeginEdit matches an edit that really started.
        /// </summary>
        private void OnHeaderCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if ((e.ColumnIndex > -1) && (mXAxisState == AxisStates.InlineEditable))
            {
                var args = new AxisCancelEventArgs(AxisTypes.X, e.ColumnIndex);
                OnAxisBeginEdit(args);
                e.Cancel = args.Cancel;
                if (!e.Cancel)
                {
                    ValueAtBeginEdit = XAxisValue[e.ColumnIndex];
                }
            }
            else if ((e.RowIndex > -1) && (mYAxisState == AxisStates.InlineEditable))
            {
                var args = new AxisCancelEventArgs(AxisTypes.Y, e.RowIndex);
                OnAxisBeginEdit(args);
                e.Cancel = args.Cancel;
                if (!e.Cancel)
                {
                    ValueAtBeginEdit = YAxisValue[e.RowIndex];
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Merkt sich den horizontalen Scroll-Offset und zeichnet bei aktivem Betriebspunkt neu.
        /// </summary>
        private void OnScroll(object sender, ScrollEventArgs e)
        {
            // Scroll events raised while columns are being cleared are ignored.
            if (ClearingColumns)
            {
                return;
            }
            // The horizontal offset is stored on every scroll. A repaint is needed only while an
            // operation point is drawn.
            PreviousHorizontalScrollingOffset = mRootControl.HorizontalScrollingOffset;
            if (mOperationPoint)
            {
                mRootControl.Invalidate();
            }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // Keeps row heights in step with the control size, which matters in fill mode where
            // rows share the available height.
            AutoResizeRows();
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // In direct-edit mode a left click on a cell starts editing at once, and a left click
            // anywhere else ends the current edit.
            if (!mDirectEdit)
            {
                return;
            }
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            System.Windows.Forms.DataGridView.HitTestInfo info = mRootControl.HitTest(e.X, e.Y);
          
            if (info.Type == DataGridViewHitTestType.Cell)
            {
                mRootControl.BeginEdit(true);
            }
            else
            {
                mRootControl.EndEdit();
            }
        }

        /// <summary>
        /// Berechnet die optimale Größe des Steuerelements.
        /// </summary>
        /// <param name="proposedSize">
        /// Die Breite und Höhe als Size, die der Richtwert für das Maximum ist.
        /// </param>
        /// <returns>Size</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            #region Width
            // The width gives every column the widest preferred column width, plus the row headers
            // and one pixel. Row headers of 40, a widest column of 60 and 3 columns give 40 + 180
            // + 1 = 221.
            int width = 0;
            if (mRootControl.RowHeadersVisible)
            {
                width += mRootControl.RowHeadersWidth;
            }
            int columnwidth = 0;
            foreach (System.Windows.Forms.DataGridViewColumn c in mRootControl.Columns)
            {
                int preferredWidth = c.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);
                if (columnwidth < preferredWidth)
                {
                    columnwidth = preferredWidth;
                }
            }
            width += (columnwidth * mRootControl.ColumnCount) + 1;
            #endregion
            #region Height
            // The height is the column header height, if shown, plus the sum of all row heights.
            int height = 0;
            int rowheight;
            if (mRootControl.ColumnHeadersVisible)
            {
                height += mRootControl.ColumnHeadersHeight;
            }
            foreach (DataGridViewRow r in mRootControl.Rows)
            {
                rowheight = r.Height;
                height += rowheight;
            }
            #endregion
            // When either sum is zero, the base class calculation is used instead.
            if ((width == 0) || (height == 0))
            {
                return base.GetPreferredSize(proposedSize);
            }
            return new Size(width, height);
        }

        internal void CancelEditingCells()
        {
            // Cancelling before ending discards the typed cell value instead of committing it. Any
            // header edit is then cancelled as well.
            mRootControl.CancelEdit();
            mRootControl.EndEdit();
            mRootControl.CancelHeaderEdit();
        }

        #region ChangeStyle
        /// <summary>
        /// Ändert den Zellstil beim angegebenen Index in der angegebenen Farbe.
        /// Beim ungültigen Index passiert nicht.
        /// </summary>
        /// <param name="x">Spaltenindex</param>
        /// <param name="y">Zeilenindex</param>
        /// <param name="color">Hintergrundfarbe</param>
        public void SetCellBackColor(int x, int y, System.Drawing.Color color)
        {
            // x is the column and y the row. Indices at or beyond the row or cell count are
            // ignored.
            if ((y < mRootControl.Rows.Count) && (x < mRootControl.Rows[y].Cells.Count))
            {
                mRootControl.Rows[y].Cells[x].Style.BackColor = color;
            }
        }
        #endregion

        #region ModificationPoint
        /// <summary>
        /// Übernimmt einen empfangenen Modifikationspunkt, markiert die betroffenen
        /// Zellen und scrollt zur Zelladresse.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ModificationPointChangedReceive(object sender, ModificationPointChangedEventArgs e)
        {
            // ReceivingModificationPoint is true while the point is applied and is reset on both
            // exits after this check.
            if (e == null)
            {
                return;
            }
            ReceivingModificationPoint = true;
            // The clone is changed instead of e. When a layer is given, the layer coordinates
            // replace the Y coordinates.
            var point = e.Clone();
            if (e.Layer > -1)
            {
                point.Y = e.Layer;
                point.StartY = e.StartLayer;
                point.EndY = e.EndLayer;
            }
            mRootControl.ClearSelection();
            // The test uses the original X and Y, so a point with both negative only clears the
            // selection.
            if ((e.X < 0) && (e.Y < 0))
            {
                ReceivingModificationPoint = false;
                return;
            }
            int lastColumn = -1;
            int lastRow = -1;
            var cellsToSelect = new List<System.Drawing.Point>();
            // Both ranges are inclusive, and cells outside the grid are skipped. StartX 1, EndX 2,
            // StartY 0, EndY 0 selects (1,0) and (2,0) and makes (2,0) the current cell.
            for (int x = point.StartX; x <= point.EndX; x++)
            {
                for (int y = point.StartY; y <= point.EndY; y++)
                {
                    if ((y >= 0) && (y < mRootControl.Rows.Count) && (x >= 0) && (x < mRootControl.Rows[y].Cells.Count))
                    {
                        cellsToSelect.Add(new System.Drawing.Point(x, y));
                        lastColumn = x;
                        lastRow = y;
                    }
                }
            }
            // The current cell is set to the last valid cell of the scan before the collected
            // cells are selected.
            if ((lastColumn > -1) && (lastRow > -1))
            {
                mRootControl.CurrentCell = mRootControl[lastColumn, lastRow];
            }
            foreach (var cell in cellsToSelect)
            {
                mRootControl.Rows[cell.Y].Cells[cell.X].Selected = true;
            }
            // Scrolling uses the point's X and Y, which may be layer coordinates after the
            // replacement above.
            ScrollToCellAddress(new System.Drawing.Point(point.X, point.Y));
            ReceivingModificationPoint = false;
        }
        #endregion

        #region AutoResize
        /// <summary>
        /// Berechnet die Spaltenbreiten abhängig von der Einstellung der
        /// AutoSizeColumnsMode-Eigenschaft neu.
        /// </summary>
        public void AutoResizeColumns()
        {
            // With no auto-size mode, every column gets the widest preferred width, giving uniform
            // columns. Otherwise the grid's own auto-size is used.
            if (mRootControl.AutoSizeColumnsMode == System.Windows.Forms.DataGridViewAutoSizeColumnsMode.None)
            {
                int columnwidth = 0;
                foreach (System.Windows.Forms.DataGridViewColumn c in mRootControl.Columns)
                {
                    int pw = c.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false);
                    if (columnwidth < pw)
                    {
                        columnwidth = pw;
                    }
                }
                foreach (System.Windows.Forms.DataGridViewColumn c in mRootControl.Columns)
                {
                    c.Width = columnwidth;
                }
            }
            else
            {
                mRootControl.AutoResizeColumns();
            }
        }

        /// <summary>
        /// Berechnet die Zeilenhöhen.
        /// </summary>
        public void AutoResizeRows()
        {
            // Without rows there is nothing to divide, and the non-fill path would index row 0.
            if (mRootControl.Rows.Count == 0)
            {
                return;
            }
            if (mAutoSizeRowsFill)
            {
                int height = mRootControl.Height;
                // If the grid's first child control is a visible ScrollBar, its height is taken
                // off the available height.
                var sb = mRootControl.Controls[0] as ScrollBar;
                if ((sb != null) && (sb.Visible))
                {
                    height -= sb.Height;
                }
                // A visible column header counts as one more row when the height is shared out.
                int rowcount = mRootControl.Rows.Count;
                if (mRootControl.ColumnHeadersVisible)
                {
                    rowcount++;
                }
                // Integer division leaves a remainder that the last row takes. A height of 103
                // with 3 rows and a header gives h = 25, a header of 25, rows of 25 and 25, and a
                // last row of 103 − 75 = 28.
                int h = height / rowcount;
                // Only the header height is kept at a minimum of 4. Rows get h unclamped.
                mRootControl.ColumnHeadersHeight = Math.Max(4, h);
                for (int i = 0; i < mRootControl.Rows.Count; i++)
                {
                    if (i == mRootControl.Rows.Count - 1)
                    {
                        mRootControl.Rows[i].Height = height - (h * (rowcount - 1));
                    }
                    else
                    {
                        mRootControl.Rows[i].Height = h;
                    }
                }
            }
            else
            {
                mRootControl.AutoResizeRows();
                // Outside fill mode the header height follows the first auto-sized row.
                mRootControl.ColumnHeadersHeight = mRootControl.Rows[0].Height;
            }
        }
        #endregion

        /// <summary>
        /// Works only while the operation point menu is shown. It stores the current X and Y
        /// operation point in the fixed list, calls SetOperationPoint and repaints. Otherwise it
        /// returns false and changes nothing.
        /// </summary>
        public bool FixOperationPoint()
        {
            if (mOperationPointContextMenuVisible)
            {
                mFixedOperationPoints.Add(new FixedOperationPoint(mXAxisOperationPoint, mYAxisOperationPoint));
                SetOperationPoint();
                mRootControl.Invalidate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same guard as FixOperationPoint. It removes all fixed operation points and repaints.
        /// </summary>
        public bool ClearFixedOperationPoints()
        {
            if (mOperationPointContextMenuVisible)
            {
                mFixedOperationPoints.Clear();
                mRootControl.Invalidate();
                return true;
            }
            return false;
        }

        #region CreateValue and CreateDisplayValue
        /// <summary>
        /// Wandelt das übergebene double Array in ein zweidimensionales
        /// Array um um es im Value Attribut zu übergeben.
        /// </summary>
        public static double[,] CreateValue(double[] value)
        {
            // Turns an n-element array into an n×1 array with element i at [i, 0], so {1, 2, 3}
            // becomes three rows of one column. Null gives null.
            if (value == null)
            {
                return null;
            }
            var returnValue = new double[value.Length, 1];
            for (int i = 0; i < value.Length; i++)
            {
                returnValue[i, 0] = value[i];
            }
            return returnValue;
        }
        /// <summary>
        /// Wandelt das übergebene string Array in ein zweidimensionales
        /// Array um um es im DisplayValue Attribut zu übergeben.
        /// </summary>
        public static string[,] CreateDisplayValue(string[] value)
        {
            // String version of CreateValue with the same n×1 layout and the same null handling.
            if (value == null)
            {
                return null;
            }
            var returnValue = new string[value.Length, 1];
            for (int i = 0; i < value.Length; i++)
            {
                returnValue[i, 0] = value[i];
            }
            return returnValue;
        }
        #endregion

        #region IStateFlashing
        /// <summary>
        /// Called on each flash with state toggling on and off. It blinks flagged X headers, Y
        /// headers and cells, and stops flashing once no buffer entry is flagged.
        /// </summary>
        void IStateFlashing.SetFlashSignal(bool state)
        {
            if (LimitBuffer == null)
            {
                return;
            }
            // This flag stays true only if every entry in all three buffers is No. It then stops
            // the generator and resets the loop counter.
            bool flagReadOnly = true;
            if (XAxisLimitBuffer != null)
            {
                for (int c = 0; c < mRootControl.Columns.Count; c++)
                {
                    // Entries beyond the buffer length are skipped, so a buffer shorter than the
                    // column count is tolerated.
                    if ((c < XAxisLimitBuffer.Length) && (XAxisLimitBuffer[c] != Limits.No))
                    {
                        flagReadOnly = false;
                        System.Drawing.Color color = System.Drawing.Color.Empty;
                        if (XAxisLimitBuffer[c] == Limits.Minimum)
                        {
                            color = mMinimumColor;
                        }
                        else if (XAxisLimitBuffer[c] == Limits.Maximum)
                        {
                            color = mMaximumColor;
                        }
                        // A hard-limit entry blinks only if hard-limit blinking is on. Once the
                        // loop counter reaches LimitTimerLoopEnd and a blink count is set, the
                        // entry returns to No and its marking is reset through SetLimitX.
                        if (color != System.Drawing.Color.Empty)
                        {
                            if (mHardLimitBlinking)
                            {
                                BlinkCellX(c, color, state);
                            }
                            if ((LimitTimerLoop >= LimitTimerLoopEnd) && (HardLimitBlinkCountHasValue))
                            {
                                XAxisLimitBuffer[c] = Limits.No;
                                SetLimitX(c, true);
                            }
                        }
                        else if (mAlarmBlinking)
                        {
                            // An alarm entry blinks in the low or high alarm colour, and this path
                            // never resets the entry to No.
                            if (XAxisLimitBuffer[c] == Limits.Low)
                            {
                                color = mAlarmLowColor;
                            }
                            else if (XAxisLimitBuffer[c] == Limits.High)
                            {
                                color = mAlarmHighColor;
                            }
                            BlinkCellX(c, color, state);
                        }
                    }
                }
            }
            if (YAxisLimitBuffer != null)
            {
                for (int r = 0; r < mRootControl.Rows.Count; r++)
                {
                    if ((r < YAxisLimitBuffer.Length) && (YAxisLimitBuffer[r] != Limits.No))
                    {
                        flagReadOnly = false;
                        System.Drawing.Color color = System.Drawing.Color.Empty;
                        if (YAxisLimitBuffer[r] == Limits.Minimum)
                        {
                            color = mMinimumColor;
                        }
                        else if (YAxisLimitBuffer[r] == Limits.Maximum)
                        {
                            color = mMaximumColor;
                        }
                        if (color != System.Drawing.Color.Empty)
                        {
                            if (mHardLimitBlinking)
                            {
                                BlinkCellY(r, color, state);
                            }
                            if ((LimitTimerLoop >= LimitTimerLoopEnd) && (HardLimitBlinkCountHasValue))
                            {
                                YAxisLimitBuffer[r] = Limits.No;
                                SetLimitY(r, true);
                            }
                        }
                        else if (mAlarmBlinking)
                        {
                            if (YAxisLimitBuffer[r] == Limits.Low)
                            {
                                color = mAlarmLowColor;
                            }
                            else if (YAxisLimitBuffer[r] == Limits.High)
                            {
                                color = mAlarmHighColor;
                            }
                            BlinkCellY(r, color, state);
                        }
                    }
                }
            }
            for (int r = 0; r < mRootControl.Rows.Count; r++)
            {
                for (int c = 0; c < mRootControl.Rows[r].Cells.Count; c++)
                {
                    // LimitBuffer is indexed [column, row], so its first dimension is compared
                    // with the column index.
                    if ((c < LimitBuffer.GetLength(0)) && (r < LimitBuffer.GetLength(1)) && (LimitBuffer[c, r] != Limits.No))
                    {
                        flagReadOnly = false;
                        System.Drawing.Color color = System.Drawing.Color.Empty;
                        if (LimitBuffer[c, r] == Limits.Minimum)
                        {
                            color = mMinimumColor;
                        }
                        else if (LimitBuffer[c, r] == Limits.Maximum)
                        {
                            color = mMaximumColor;
                        }
                        if (color != System.Drawing.Color.Empty)
                        {
                            if (mHardLimitBlinking)
                            {
                                BlinkCell(c, r, color, state);
                            }
                            if ((LimitTimerLoop >= LimitTimerLoopEnd) && (HardLimitBlinkCountHasValue))
                            {
                                LimitBuffer[c, r] = Limits.No;
                                SetLimit(c, r, true);
                            }
                        }
                        else if (mAlarmBlinking)
                        {
                            if (LimitBuffer[c, r] == Limits.Low)
                            {
                                color = mAlarmLowColor;
                            }
                            else if (LimitBuffer[c, r] == Limits.High)
                            {
                                color = mAlarmHighColor;
                            }
                            BlinkCell(c, r, color, state);
                        }
                    }
                }
            }
            if (state)
            {
                // The counter advances once per on/off cycle. With LimitTimerLoopEnd 3, hard
                // entries are reset on the off call after the third on call, because the check
                // runs before the increment.
                LimitTimerLoop++;
            }
            if (flagReadOnly)
            {
                // Entries reset in this pass have already cleared the flag, so the generator stops
                // on the next call, when nothing is flagged.
                FlashGenerator.Stop(this);
                LimitTimerLoop = 0;
            }
        }

        void IStateFlashing.Finished()
        {
            
        }
        #endregion
        #region ISupportDynamicActionList
        /// <summary>
        /// Stellt die Elemente des Kontextsensiblen Menüs zurück die
        /// die <see cref="NORREFEN.Controls.ISupportDynamicActionList">ISupportDynamicActionList</see> unterstützen.
        /// </summary>
        ToolStripItem[] ISupportDynamicActionList.GetActionList()
        {
            // A read-only grid offers only the first two clipboard items. An editable grid gets
            // the full menu, built new on each call.
            var itemarray = new List<ToolStripItem>();
            if (ReadOnly)
            {
                itemarray.Add(TSIClipboard[0]);
                itemarray.Add(TSIClipboard[1]);
            }
            else
            {
                itemarray.AddRange(TSIClipboard);
                // New separator instances are created on each call, while the menu items
                // themselves are shared and only have their Enabled state updated.
                itemarray.Add(new ToolStripSeparator());
                foreach (ToolStripItem item in TSICalculations)
                {
                    // Calculation items are enabled again on every call, which undoes any
                    // disabling from an earlier call.
                    item.Enabled = true;
                }
                itemarray.AddRange(TSICalculations);

                if (mOperationPointContextMenuVisible)
                {
                    itemarray.Add(new ToolStripSeparator());
                    foreach (ToolStripItem oitem in TSIOPCalculations)
                    {
                        // Operation point calculations and fixing are enabled only while an
                        // operation point is active. Clearing needs at least one fixed point.
                        oitem.Enabled = mOperationPoint;
                    }
                    itemarray.AddRange(TSIOPCalculations);

                    itemarray.Add(new ToolStripSeparator());
                    TSIOPFix.Enabled = mOperationPoint;
                    itemarray.Add(TSIOPFix);

                    TSIOPClearFixed.Enabled = mFixedOperationPoints.Count > 0;
                    itemarray.Add(TSIOPClearFixed);
                }
                if (mResetToReferenceVisible)
                {
                    itemarray.Add(new ToolStripSeparator());
                    TSIResetToReference.Enabled = mAllowResetToReference;
                    TSIResetMapToReference.Enabled = mAllowResetToReference;
                    itemarray.Add(TSIResetToReference);
                    itemarray.Add(TSIResetMapToReference);

                    if (mOperationPointContextMenuVisible)
                    {
                        // Resetting the operation point needs both reset permission and an active
                        // operation point.
                        TSIOPResetToReference.Enabled = mAllowResetToReference && mOperationPoint;
                        itemarray.Add(TSIOPResetToReference);
                    }
                }
                if (SupportHeaderEditContextMenu)
                {
                    itemarray.Add(new ToolStripSeparator());
                    itemarray.Add(TSIHeaderEdit[0]);
                }

                foreach (ToolStripItem item in TSIOnlyNumericCalculations)
                {
                    // The AND only narrows Enabled, so an item that is already disabled stays
                    // disabled when NumericValue is true. This loop adds nothing to the list.
                    item.Enabled &= NumericValue;
                }
            }
            return itemarray.ToArray();
        }
        #endregion

    }
}
