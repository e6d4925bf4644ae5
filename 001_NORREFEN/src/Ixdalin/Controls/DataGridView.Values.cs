/*
 * Handles editing, scrolling and bulk calculation for a grid of curve or map values, where mValue
 * holds the physical numbers and the row and column header cells hold the axis values. A user
 * calculation goes from OnCalculation to Calculate, which picks a text, list or numeric input
 * dialog from the selection and format flags; Interpolate instead computes new values directly.
 * Either path builds a list of cell changes and replays it through FireChangingEvent.
 * FireChangingEvent raises a Changing event that subscribers may alter or cancel, checks hard and
 * soft limits, constrains and stores the value, writes the grid cell and raises a Changed event.
 * One UserPermissionHelper is shared across a batch so the user is asked at most once, and
 * LastEvent marks the final change so the value range is recomputed only then.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq.Expressions;
using NORREFEN.Ixdalin.Designer;
using NORREFEN.Controls;
using Infragistics.Excel;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using System.Globalization;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Security.Permissions;
using System.Windows.Threading;
using NORREFEN.Ixdalin.Controls.Properties;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// A cell view representation for the measurement display.
    /// </summary>
    public partial class DataGridView : HeaderedRaceConControl, ISupportDynamicActionList, IStateFlashing
    {
        #region Helper Methods

        /// <summary>
        /// Scrolls the grid so the cell at cellAddress becomes visible, with X taken as the column
        /// index and Y as the row index; out-of-range addresses are ignored. Example: with 20
        /// columns, the first displayed column at 5, six fully shown columns and X = 14, the test
        /// 14 &gt; 5 + 6 - 1 = 10 holds, so the first column becomes min(19, 14 - 6 + 1) = 9 and
        /// columns 9 to 14 are shown.
        /// </summary>
        private void ScrollToCellAddress(Point cellAddress)
        {
            if (cellAddress.X < 0 || cellAddress.Y < 0)
                return;
            if (cellAddress.X >= mRootControl.Columns.Count)
                return;
            if (cellAddress.Y >= mRootControl.Rows.Count)
                return;

            try
            {
                var columnIndex = mRootControl.Columns[cellAddress.X].Index;
                // The target lies left of the view, so it becomes the first displayed column.
                if (columnIndex < mRootControl.FirstDisplayedScrollingColumnIndex)
                    mRootControl.FirstDisplayedScrollingColumnIndex = cellAddress.X;
                columnIndex = mRootControl.Columns[cellAddress.X].Index;
                // Passing false counts only fully visible columns, so a partly cut-off target
                // column still triggers a scroll.
                var columns = mRootControl.DisplayedColumnCount(false);
                if (columnIndex > mRootControl.FirstDisplayedScrollingColumnIndex + columns - 1)
                    mRootControl.FirstDisplayedScrollingColumnIndex = Math.Min(mRootControl.Columns.Count - 1, cellAddress.X - columns + 1);
                // Rows use the same two-sided check as columns: jump up when above the view,
                // otherwise shift down just enough for the row to be the last fully shown one.
                var rowIndex = mRootControl.Rows[cellAddress.Y].Index;
                if (rowIndex < mRootControl.FirstDisplayedScrollingRowIndex)
                    mRootControl.FirstDisplayedScrollingRowIndex = cellAddress.Y;
                rowIndex = mRootControl.Rows[cellAddress.Y].Index;
                var rows = mRootControl.DisplayedRowCount(false);
                if (rowIndex > mRootControl.FirstDisplayedScrollingRowIndex + rows - 1)
                    mRootControl.FirstDisplayedScrollingRowIndex = Math.Min(mRootControl.Rows.Count - 1, cellAddress.Y - rows + 1);
            }
            catch (InvalidOperationException) { }
        }

        /// <summary>
        /// Changes the grid's selection mode without losing what the user had selected or the
        /// clipboard copy setting. Nothing happens when the mode is already the requested one.
        /// </summary>
        private void SwitchSelectionMode(DataGridViewSelectionMode selectionMode)
        {
            if (mRootControl.SelectionMode != selectionMode)
            {
                // SaveSelection before the mode change and RestoreSelection after it bracket the
                // switch, so the selection is carried into the new mode.
                mRootControl.SaveSelection();
                DataGridViewClipboardCopyMode clipboardBackup = mRootControl.ClipboardCopyMode;
                // ReceivingModificationPoint stays true only while the mode and selection are
                // being reset, and is cleared once the clipboard mode is put back.
                ReceivingModificationPoint = true;
                mRootControl.SelectionMode = selectionMode;
                mRootControl.RestoreSelection();
                mRootControl.ClipboardCopyMode = clipboardBackup;
                ReceivingModificationPoint = false;
            }
        }

        /// <summary>
        /// Formats a number as text in the control's current value format. Binary truncates to long
        /// first, so 5.7 gives "101". Hex truncates to ulong and prefixes "0x" with uppercase
        /// digits in invariant culture, so 255 gives "0xFF". The remaining formats use the thread
        /// culture's default double formatting.
        /// </summary>
        string GetNumberText(double num)
        {
            switch (mFormat)
            {
                case ValueObjectTypes.Binary:
                    return System.Convert.ToString((long)num, 2);
                case ValueObjectTypes.Physical:
                case ValueObjectTypes.Decimal:
                    return num.ToString();
                case ValueObjectTypes.Hex:
                    ulong uintValue = (ulong)num;
                    string converted = "0x" + uintValue.ToString("X", CultureInfo.InvariantCulture);
                    return converted;
                default:
                    return num.ToString();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Applies one cell edit end to end and returns true when the edit was cancelled by a
        /// subscriber or rejected at a limit. It returns false when the control is read-only or
        /// nothing changed. formatType says how newValue is encoded, and constrainHelper carries
        /// the user's limit decision shared across a batch.
        /// </summary>
        private bool FireChangingEvent(int column, int row, object oldValue, object newValue, ValueObjectTypes formatType, UserPermissionHelper constrainHelper)
        {
            if (!ReadOnly)
            {
                // The edit goes ahead when display strings exist, when exactly one of old and new
                // is null, or when the values differ. If both are null, the second and third tests
                // are both false.
                if (mDisplayValue != null || oldValue == null != (newValue == null) || (newValue != null && !newValue.Equals(oldValue)))
                {
                    bool cancel = false;
                    // currentFormat keeps the caller's encoding for parsing and the Changed event,
                    // while the Changing event args are built with mFormat.
                    ValueObjectTypes currentFormat = formatType;
                    // For numeric grids, string values are turned into doubles here so subscribers
                    // and the limit checks see numbers. Text that does not parse stays a string
                    // and skips the limit path below.
                    if (NumericValue)
                    {
                        oldValue = TryParseToDouble(oldValue);
                        newValue = TryParseToDouble(newValue);
                    }
                    // Curves are addressed by column only, so the curve Changing args carry no
                    // row.
                    if (IsCurve)
                    {
                        CurveValueChangingEventArgs e = new CurveValueChangingEventArgs(column, oldValue, newValue, mFormat);

                        if (CurveChanging != null)
                            CurveChanging(this, e);

                        // Subscribers may replace NewValue or set Cancel; both are read back after
                        // the event.
                        newValue = e.NewValue;
                        cancel = e.Cancel;
                    }
                    else
                    {
                        MapValueChangingEventArgs e = new MapValueChangingEventArgs(column, row, oldValue, newValue, mFormat);

                        if (MapChanging != null)
                            MapChanging(this, e);

                        newValue = e.NewValue;
                        cancel = e.Cancel;
                    }

                    // Parsed again because a subscriber may have supplied the new value as text.
                    if (NumericValue)
                    {
                        newValue = TryParseToDouble(newValue);
                    }

                    if (!cancel)
                    {
                        double phyDblValue = 0;
                        //If value is double do limit check and Parse to EditText value
                        if (newValue is double)
                        {
                            //First Check If value is within range or not
                            //If yes - is it violate hard limit or Soft Limit or both or None
                            double phyDblNewValue = (double)newValue;
                            // Converts the edited value from currentFormat into a physical value,
                            // because mMinimum, mMaximum and the alarm limits are physical.
                            GetParsedEditedValue(phyDblNewValue, ValueRequestTypes.Fncvalues, currentFormat, out phyDblValue);
                            Func<double, double> limit = ConstrainValue;
                            // Hard limits come first. A rejection ends the edit here, before
                            // mValue or the grid cell is touched.
                            ViolationResult result = RaiseLimitViolation(column, row, mMinimum, mMaximum, phyDblValue, constrainHelper, ViolationType.Hard);
                            if (result == ViolationResult.Rejected)
                            {

                                return true;
                            }
                            else if (result == ViolationResult.Accepted || result == ViolationResult.None)
                            {
                                //Now check soft Limit only if
                                //old value available and its not already violated soft before change
                                if (oldValue is double)
                                {
                                    double dblOldValue = (double)oldValue;
                                    // The soft limit is raised only when the old value was not
                                    // already outside it, so editing a value that was already in
                                    // alarm does not prompt again.
                                    if (!ViolationHelper.AlreadySoftLimitViolated(dblOldValue, Minimum, Maximum, AlarmLow, AlarmHigh))
                                    {
                                        ViolationResult soft = RaiseLimitViolation(column, row, mAlarmLow, mAlarmHigh, phyDblValue, constrainHelper, ViolationType.Soft);
                                        if (soft == ViolationResult.Rejected)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                            double physicalValue = double.NaN;
                            // Clamps the physical value with ConstrainValue and gets back both the
                            // physical value to store and the value in the edited format to show.
                            CheckConstrainAndSetLimits(mFormat, ValueRequestTypes.Fncvalues, column, row, phyDblNewValue, phyDblValue, limit, SetLimit, out physicalValue, out phyDblNewValue);
                            mValue[column, row] = physicalValue;
                            newValue = phyDblNewValue;
                        }
                        else if (mDisplayValue != null)
                        {
                            // for bit coded strings and such cases
                            if (column < mDisplayValue.GetLength(0) && row < mDisplayValue.GetLength(1))
                            {
                                if (newValue == null)
                                {
                                    mDisplayValue[column, row] = null;
                                }
                                else
                                {
                                    mDisplayValue[column, row] = newValue.ToString();
                                }
                            }
                        }
                        // The stored range is recomputed only on the final change of a batch, not
                        // once per cell.
                        if (LastEvent)
                            mValue.MinMax(out ValueMinimum, out ValueMaximum);

                        SetValue(column, row, newValue);
                        if (IsCurve)
                        {
                            if (CurveChanged != null)
                                CurveChanged(this, new CurveValueChangedEventArgs(column, newValue, LastEvent, currentFormat));
                        }
                        else
                        {
                            if (MapChanged != null)
                                MapChanged(this, new MapValueChangedEventArgs(column, row, newValue, LastEvent, currentFormat));
                        }
                    }
                    // Cleared so a later single edit is not treated as the end of a batch unless
                    // its caller sets LastEvent again.
                    LastEvent = false;
                    return cancel;
                }
            }

            return false;
        }

        /// <summary>
        /// Clamps a physical value with the hard-limit function, records it through SetLimit and
        /// works out the matching value in the edited format. For a non-physical format the raw
        /// value is kept unless clamping changed the physical value. In that case the clamped
        /// physical value is converted back through OnEditTextValidating, and formattedValue stays
        /// 0 when that parse fails. Example: if limit maps 120 to 100 for a Hex edit, the text
        /// "100" is parsed as physical and its parsed raw value is returned.
        /// </summary>
        private void CheckConstrainAndSetLimits(ValueObjectTypes format, ValueRequestTypes reqType, int column, int row,
            double rawValue, double physicalValue, Func<double, double> limit, Func<int, int, double, bool, bool, bool> SetLimit,
            out double constrainedPhysical, out double formattedValue)
        {
            constrainedPhysical = limit(physicalValue);// use only hard limit to contrain
            SetLimit(column, row, constrainedPhysical, true, true);
            formattedValue = 0;
            // check value change only if the physical value change happens
            if (format != ValueObjectTypes.Physical)
            {
                if (physicalValue != constrainedPhysical)
                {
                    EditTextEventArgs textEditArgs = new EditTextEventArgs(constrainedPhysical.ToString(), reqType, ValueObjectTypes.Physical);
                    OnEditTextValidating(textEditArgs);
                    if (textEditArgs.ParseSuccessful)
                        formattedValue = textEditArgs.ParsedRawValue;
                }
                else
                    formattedValue = rawValue;
            }
            else
                formattedValue = constrainedPhysical;
        }

        /// <summary>
        /// Checks a physical value against [min, max] and reports None, Accepted or Rejected.
        /// isHardLimitViolated is true whenever the value is above max, for soft checks as well. A
        /// NaN value fails both comparisons and so gives None. Only the first violation for a
        /// helper with AskUser set shows a prompt; later ones reuse the stored UserDecision.
        /// </summary>
        private ViolationResult RaiseLimitViolation(int x, int y, double min, double max, double phyDblValue, UserPermissionHelper constrainHelper, ViolationType violationType)
        {
            CharacteristicInfoLimitEventArgs violationArgs;
            bool isHardLimitViolated = phyDblValue > max;
            bool violated = (phyDblValue < min || isHardLimitViolated);
            if (violated)
            {
                if (constrainHelper.AskUser)
                {
                    // For a hard check, the proposed constraint is the bound that was crossed; for
                    // a soft check it is the value itself. Example: min 0, max 100, value 130,
                    // hard check: the constraint is 100 and the above-max flag is true.
                    double constraintValue = violationType == ViolationType.Hard ? (isHardLimitViolated ? max : min) : phyDblValue;
                    violationArgs = new CharacteristicInfoLimitEventArgs(phyDblValue, isHardLimitViolated,
                        x, y, constraintValue, violationType);
                    // When the batch has broken both a soft and a hard limit, one combined prompt
                    // is shown with the group's hard-limit value as the proposed constraint.
                    if (constrainHelper.GroupSoftLimitViolated && constrainHelper.GroupHardLimitViolated)
                    {
                        violationArgs.ViolatedType = ViolationType.HardAndSoft;
                        violationArgs.ConstraintValue = constrainHelper.GroupHardLimit;
                    }
                    // Invoke runs the handler synchronously on the control's thread, so Cancel is
                    // already set by the user's answer when it is read below.
                    Invoke(new Action(() =>
                    {
                        OnConstrainLimitViolation(violationArgs);
                    }));
                    // The answer is stored and AskUser is cleared, so every other cell in the same
                    // batch follows this decision without a new prompt.
                    constrainHelper.UserDecision = !violationArgs.Cancel;
                    constrainHelper.AskUser = false;
                    if (violationArgs.Cancel)
                    {
                        return ViolationResult.Rejected;
                    }
                    else
                    {
                        return ViolationResult.Accepted;
                    }
                }
                else
                {
                    if (constrainHelper.UserDecision)
                    {
                        return ViolationResult.Accepted;
                    }
                    else
                    {
                        return ViolationResult.Rejected;
                    }
                }
            }
            // None means the value lies inside [min, max]. The caller then does not reject the
            // edit, but still runs the soft-limit check for it.
            return ViolationResult.None;
        }

        /// <summary>
        /// Turns an edited number into a physical value by passing its text to OnEditTextValidating
        /// as Decimal input. Physical values and infinities are passed through unchanged. The
        /// handler's result is used only when the parse succeeds and the physical value is not NaN;
        /// otherwise the input number is returned as the physical value.
        /// </summary>
        private void GetParsedEditedValue(double dblNewValue, ValueRequestTypes reqTypes, ValueObjectTypes currentFormat, out double phyDblValue)
        {
            double dblPhysicalValue = dblNewValue;

            if (currentFormat != ValueObjectTypes.Physical &&
                dblNewValue != Double.PositiveInfinity && dblNewValue != Double.NegativeInfinity)
            {
                EditTextEventArgs textEditArgs = new EditTextEventArgs(dblNewValue.ToString(), reqTypes, ValueObjectTypes.Decimal);
                OnEditTextValidating(textEditArgs);
                //First check if validation is success and did attached event also handled physical value properly
                //if event is not handled then physical will contain NAN unless its parsed by numeric parsing mechansim
                //So even if edit value parsin is success - but still if NAN is there then physical and raw are sam
                if (textEditArgs.ParseSuccessful && !double.IsNaN(textEditArgs.ParsedPhysicalValue))
                    dblPhysicalValue = textEditArgs.ParsedPhysicalValue;
            }
            phyDblValue = dblPhysicalValue;
        }

        /// <summary>
        /// Keep the trying to parse of logic in one place - as its used by many methods
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns>If newValue is not a double and could be parsed a double is returned</returns>
        private double ParseEditText(object newValue, ValueObjectTypes reqFormat, ValueRequestTypes types = ValueRequestTypes.Fncvalues)
        {
            // Returns 0 when the handler reports no successful parse but both parsed values are
            // real numbers.
            double parsedValue = 0;
            try
            {
                EditTextEventArgs textEditArgs = new EditTextEventArgs(newValue.ToString(), types, reqFormat);
                OnEditTextValidating(textEditArgs);

                // A NaN from the handler is treated as bad input and goes through the same error
                // path as any exception.
                if (double.IsNaN(textEditArgs.ParsedValue) || double.IsNaN(textEditArgs.ParsedPhysicalValue))
                    throw new FormatException("Value is NaN");
                if (textEditArgs.ParseSuccessful)
                {
                    parsedValue = textEditArgs.ParsedValue;
                }
            }
            catch (Exception exp)
            {
                // The message box is posted with BeginInvoke so it does not block. The exception
                // is then rethrown, so callers still see the failure; a null newValue also ends
                // here, through ToString.
                BeginInvoke(new Action(() =>
                {
                    CustomMessageBox.ShowAsync(WindowTypes.ErrorWindow, HeaderImages.Error,
                    "Error while parsing the input.", exp.Message, false, true);
                }));

                throw;
            }
            return parsedValue;
        }

        /// <summary>
        /// Replaces a non-double value with the double parsed from its text using the control's
        /// CultureInfo, with thousands separators and exponents allowed. Nulls, doubles and text
        /// that does not parse are returned as they are, so callers must still check the result's
        /// type.
        /// </summary>
        private object TryParseToDouble(object obj)
        {
            double parsedValue;
            if (obj != null && !(obj is double) &&
                    double.TryParse(obj.ToString(), NumberStyles.Number | NumberStyles.AllowExponent, //Non Wrapping units leads to error if we try to parse K=1==K=0 as double e.g.
                                    CultureInfo, out parsedValue))
                obj = parsedValue;
            return obj;
        }

        /// <summary>
        /// Writes a value into the grid cell at the given column and row, ignoring addresses
        /// outside the grid. Doubles are written as "G17" text in the control's culture so that the
        /// full double precision is kept; for example 0.1 becomes 0.10000000000000001.
        /// </summary>
        private void SetValue(int column, int row, object value)
        {
            if (row < 0 || row >= mRootControl.Rows.Count)
                return;

            if (column < 0 || column >= mRootControl.Rows[row].Cells.Count)
                return;

            if (value is double)
                mRootControl.Rows[row].Cells[column].Value = ((double)value).ToString("G17", CultureInfo);
            else
                mRootControl.Rows[row].Cells[column].Value = value;
        }
        /// <summary>
        /// Sets a column header, which holds an x-axis value, rounding doubles to the x-axis
        /// decimal places. Indexes outside the grid are ignored.
        /// </summary>
        private void SetColumnValue(int index, object value)
        {
            if (index < 0 || index >= mRootControl.ColumnCount)
                return;
            if (value is double)
                mRootControl.Columns[index].HeaderCell.Value = FormatValue((double)value, mXAxisDecimalPlaces, CultureInfo);
            else
                mRootControl.Columns[index].HeaderCell.Value = value;
        }
        /// <summary>
        /// Sets a row header, which holds a y-axis value, rounding doubles to the y-axis decimal
        /// places. Indexes outside the grid are ignored.
        /// </summary>
        private void SetRowValue(int index, object value)
        {
            if (index < 0 || index >= mRootControl.RowCount)
                return;
            if (value is double)
                mRootControl.Rows[index].HeaderCell.Value = FormatValue((double)value, mYAxisDecimalPlaces, CultureInfo);
            else
                mRootControl.Rows[index].HeaderCell.Value = value;
        }

        #endregion

        #region Calculation
        /// <summary>
        /// Invokes a specific calculation mode.
        /// </summary>
        /// <param name="mode">The calculation mode to perform.</param>
        private void OnCalculation(CalculationModes mode, string text, bool operationPoint)
        {
            // Subscribers to Calculation can take over a mode; either Cancel or Handled skips the
            // built-in Calculate.
            if (Calculation != null)
            {
                CalculationEventArgs e = new CalculationEventArgs(mode);
                Calculation(this, e);
                if (e.Cancel)
                    return;
                if (e.Handled)
                    return;
            }

            Calculate(mode, text, operationPoint);
        }

        /// <summary>
        /// Carries out a calculation on the current selection. Interpolation modes need no input.
        /// Every other mode asks for an input through a text, list or numeric dialog, chosen from
        /// the selection and the format flags, and then applies the result. Any exception is
        /// reported to the container as a message instead of being thrown.
        /// </summary>
        private void Calculate(CalculationModes mode, string text, bool operationPoint)
        {
            try
            {
                if (mode == CalculationModes.InterpolationX || mode == CalculationModes.InterpolationY)
                    Interpolate(mode);
                else
                {
                    // A new operation-point value first brings the operation point into view.
                    if (operationPoint && mode == CalculationModes.New)
                        ScrollToOperationPoint();
                    object modifyResult = null;
                    bool modified = false, textboxForm = false, comboBoxForm = false, acceptInput = true;
                    string[] verbals = mVerbalValue;
                    object currentValue = mRootControl.CurrentCell.Value;
                    // Header cells selected together with body cells: a combo-box display refuses
                    // input. An axis header allows text input only when both the body and that
                    // axis are text, and refuses input when only one of them is text or the axis
                    // has verbal values.
                    if (mRootControl.SelectedHeaderCells.Count > 0 && mRootControl.MultiSelectCellsWithHeader)
                    {//Selection with Header Present, take External
                        if (ComboBoxDisplay)
                        {
                            acceptInput = false;
                        }

                        // Column header cells have a negative RowIndex, so this branch is the
                        // x-axis.
                        if (mRootControl.SelectedHeaderCells[0].RowIndex < 0) // X-Axis selected = Response
                        {
                            if (TextFormat && XAxisTextFormat)
                            {
                                textboxForm = true;
                                comboBoxForm = false;
                            }
                            else if ((TextFormat && !XAxisTextFormat) || (!TextFormat && XAxisTextFormat) || XAxisVerbalValue != null)
                            {
                                acceptInput = false;
                            }
                        }
                        else if (mRootControl.SelectedHeaderCells[0].ColumnIndex < 0) // Y-Axis selected = Line
                        {
                            if (TextFormat && YAxisTextFormat)
                            {
                                textboxForm = true;
                                comboBoxForm = false;
                            }
                            else if ((TextFormat && !YAxisTextFormat) || (!TextFormat && YAxisTextFormat) || YAxisVerbalValue != null)
                            {
                                acceptInput = false;
                            }
                        }
                    }
                    // Body cells alone use the body's text and combo-box settings.
                    if (mRootControl.SelectedHeaderCells.Count == 0 && mRootControl.SelectedCells.Count > 0)
                    {
                        textboxForm = TextFormat;
                        comboBoxForm = ComboBoxDisplay;
                    }

                    // Header cells alone edit the axis value itself, so the prompt starts from the
                    // header's value and uses that axis's format and verbal list. The corner
                    // header (both indexes negative) cannot be edited.
                    if (mRootControl.SelectedHeaderCells.Count > 0 && !mRootControl.MultiSelectCellsWithHeader)
                    {
                        currentValue = mRootControl.SelectedHeaderCells[0].Value;
                        if (mRootControl.SelectedHeaderCells[0].RowIndex < 0 && mRootControl.SelectedHeaderCells[0].ColumnIndex < 0)//SHARE
                        {
                            acceptInput = false;
                        }
                        else if (mRootControl.SelectedHeaderCells[0].RowIndex < 0) // X-Axis selected = Response
                        {
                            textboxForm = XAxisTextFormat;
                            comboBoxForm = XAxisVerbalValue != null;
                            verbals = XAxisVerbalValue;
                        }
                        else if (mRootControl.SelectedHeaderCells[0].ColumnIndex < 0) // Y-Axis selected = Line
                        {
                            textboxForm = YAxisTextFormat;
                            comboBoxForm = YAxisVerbalValue != null;
                            verbals = YAxisVerbalValue;
                        }
                    }

                    // Order of precedence: text dialog, then list dialog, then numeric dialog. If
                    // none applies, the operation is refused with a message.
                    if (textboxForm)
                    {
                        // IsMessageActive is true only while the modal dialog is open.
                        IsMessageActive = true;
                        string result = InputForm.Show(text, currentValue as string);
                        IsMessageActive = false;
                        modified = result != null;
                        if (modified)
                            modifyResult = result;
                    }
                    else if (comboBoxForm)
                    {
                        IsMessageActive = true;
                        modifyResult = InputForm.Show(text, (object[])verbals, currentValue);
                        IsMessageActive = false;
                        modified = (modifyResult != null);
                    }
                    else if (acceptInput)
                    {
                        ValueObjectTypes format = mFormat;
                        // Axis edits use the axis format and decimal places; operation-point edits
                        // always use the body settings.
                        if (mRootControl.SelectedHeaderCells.Count > 0 && !operationPoint)
                        {
                            format = mRootControl.SelectedHeaderCells[0].RowIndex < 0 ? XAxisFormat : YAxisFormat;
                        }
                        int decimalPlaces = mDecimalPlaces;
                        if (mRootControl.SelectedHeaderCells.Count > 0 && !operationPoint)
                        {
                            decimalPlaces = mRootControl.SelectedHeaderCells[0].RowIndex < 0 ? mXAxisDecimalPlaces : mYAxisDecimalPlaces;
                        }

                        double convert = double.NaN;
                        // When the current value does not parse, TryParse sets convert to 0, so
                        // the dialog then starts from 0 and not from NaN.
                        double.TryParse((currentValue ?? string.Empty).ToString(), NumberStyles.Float | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands, CultureInfo, out convert);
                        IsMessageActive = true;
                        double? result = InputForm.Show(text, format, decimalPlaces, convert, mode);
                        IsMessageActive = false;
                        modified = (result != null);
                        if (modified)
                            modifyResult = result;
                    }
                    else
                    {
                        modified = false;
                        SendMessageToContainer(Properties.Resources.OperationExecError, Properties.Resources.OperationExecErrorMsg, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    // A null dialog result means the user cancelled, and nothing is applied.
                    if (modified)
                    {
                        if (!operationPoint)
                            CalculateAndSetSelectionValue(mode, modifyResult);
                        else
                            CalculateAndSetOPValue(mode, modifyResult);
                    }
                }
            }
            catch (Exception exc)
            {
                SendMessageToContainer(Properties.Resources.OperationExecError, exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        
        /// <summary>
        /// Replaces the selected range with values interpolated between its end points. Selected
        /// headers interpolate the axis values; selected body cells interpolate mValue along the x
        /// or y axis, depending on the mode. Body changes are replayed through FireChangingEvent,
        /// so they get the same events and limit checks as manual edits. Failures are reported as
        /// an interpolation error message.
        /// </summary>
        private void Interpolate(CalculationModes mode)
        {
            try
            {
                if (mode != CalculationModes.InterpolationX && mode != CalculationModes.InterpolationY)
                {
                    throw new NotImplementedException("The calculation mode '" + mode.ToString() + "' is not implemented by this method.");
                }
                if (mRootControl.SelectedHeaderCells.Count > 0)
                {
                    bool xAxisSelected = false;
                    int iSmallest = Int32.MaxValue, iGreatest = Int32.MinValue;
                    foreach (DataGridViewCell cell in mRootControl.SelectedHeaderCells)
                    {
                        // Column header cells have ColumnIndex >= 0; the axis is taken from each
                        // cell in turn, so the last header cell decides it.
                        xAxisSelected = cell.ColumnIndex >= 0;
                        if (iSmallest > cell.ColumnIndex && xAxisSelected)
                            iSmallest = cell.ColumnIndex;
                        if (iSmallest > cell.RowIndex && !xAxisSelected)
                            iSmallest = cell.RowIndex;
                        if (iGreatest < cell.ColumnIndex && xAxisSelected)
                            iGreatest = cell.ColumnIndex;
                        if (iGreatest < cell.RowIndex && !xAxisSelected)
                            iGreatest = cell.RowIndex;
                    }
                    var array = xAxisSelected ? mXAxisValue : mYAxisValue;
                    // The axis array is interpolated on a copy, so the stored axis changes only
                    // through SetValues.
                    var axisInterpolation = array.Clone() as double[];
                    Tools.Interpolate(axisInterpolation, iSmallest, iGreatest);
                    // Only the interpolated span is taken, end points included. Example: headers 2
                    // to 5 give 5 - 2 + 1 = 4 values.
                    var interpolateValues = GetSubArray(axisInterpolation, iSmallest, iGreatest - iSmallest + 1);
                    Action<string[,], HashSet<string>, ValueObjectTypes> SetValues = SetValuesInYAxis;
                    var interpolatedArray = new string[interpolateValues.Length, 1];
                    var interpolateFormat = YAxisFormat;
                    if (xAxisSelected)
                    {
                        SetValues = SetValuesInXAxis;
                        // The x-axis expects a single row of values, and the y-axis a single
                        // column.
                        interpolatedArray = new string[1, interpolateValues.Length];
                        interpolateFormat = XAxisFormat;
                    }
                    for (int i = 0; i < interpolateValues.Length; i++)
                    {
                        if (xAxisSelected)
                            interpolatedArray[0, i] = interpolateValues[i].ToString(System.Globalization.CultureInfo.CurrentCulture);
                        else
                            interpolatedArray[i, 0] = interpolateValues[i].ToString(System.Globalization.CultureInfo.CurrentCulture);
                    }
                    SetValues(interpolatedArray, new HashSet<string>(), interpolateFormat);
                }
                // Also runs after the header branch when headers and body cells are selected
                // together.
                if (mRootControl.SelectedHeaderCells.Count == 0 || mRootControl.MultiSelectCellsWithHeader)
                {
                    Point minCell = new Point(Int32.MaxValue, Int32.MaxValue),
                        maxCell = new Point(Int32.MinValue, Int32.MinValue);
                    foreach (DataGridViewCell cell in mRootControl.SelectedCells)
                    {
                        if (minCell.X > cell.ColumnIndex)
                            minCell.X = cell.ColumnIndex;
                        if (minCell.Y > cell.RowIndex)
                            minCell.Y = cell.RowIndex;
                        if (maxCell.X < cell.ColumnIndex)
                            maxCell.X = cell.ColumnIndex;
                        if (maxCell.Y < cell.RowIndex)
                            maxCell.Y = cell.RowIndex;
                    }
                    // The bounding box of the selection, which includes any unselected cells
                    // inside it. Example: cells (1,2) and (3,4) give a region at (1,2) of size 3
                    // by 3.
                    var interpolationRegion = new Rectangle(minCell, new Size(maxCell.X - minCell.X + 1, maxCell.Y - minCell.Y + 1));
                    var interpolation = mValue.Clone() as double[,];
                    Tools.Interpolate(mode == CalculationModes.InterpolationX ? mXAxisValue : mYAxisValue,
                        mode == CalculationModes.InterpolationX, interpolation, interpolationRegion);
                    // Only cells whose value actually changes produce events.
                    var differentCells = IdentifyDifferentCells(interpolationRegion, mValue, interpolation);
                    var constrainHelper = new UserPermissionHelper();
                    var modificationList = new List<Tuple<int, int, object, object, ValueObjectTypes, UserPermissionHelper>>();
                    foreach (var cell in differentCells)
                    {
                        // Every change is added to the shared helper before any event fires, so a
                        // limit prompt can reflect the whole batch.
                        ViolationHelper.UpdateViolationType(mMinimum, mMaximum, mAlarmLow, mAlarmHigh,
                            interpolation[cell.X, cell.Y], constrainHelper, ConstrainValue);
                        // The values are already physical, so FireChangingEvent skips the text
                        // conversion for them.
                        var fireChangingEvent = new Tuple<int, int, object, object, ValueObjectTypes, UserPermissionHelper>
                            (cell.X, cell.Y, (object)mValue[cell.X, cell.Y], (object)interpolation[cell.X, cell.Y], ValueObjectTypes.Physical, constrainHelper);
                        modificationList.Add(fireChangingEvent);
                    }
                    for (int i = 0; i < modificationList.Count; i++)
                    {
                        // Only the last change is flagged, so the value range is recomputed once
                        // after the batch.
                        LastEvent = i == modificationList.Count - 1;
                        FireChangingEvent(modificationList[i].Item1,
                            modificationList[i].Item2, modificationList[i].Item3, modificationList[i].Item4,
                            modificationList[i].Item5, modificationList[i].Item6);
                    }
                }
            }
            catch (Exception exc)
            {
                SendMessageToContainer(Properties.Resources.InterpolationFailed, Properties.Resources.InterpolationFailedMsg + " " + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Copies count elements starting at start into a new array; a range beyond the source
        /// makes Array.Copy throw.
        /// </summary>
        private double[] GetSubArray(double[] array, int start, int count)
        {
            var subArray = new double[count];
            Array.Copy(array, start, subArray, 0, count);
            return subArray;
        }

        /// <summary>
        /// Returns the indexes in the half-open range [from, to) where the two arrays differ.
        /// Equals is used, so two NaN values count as equal.
        /// </summary>
        private IList<int> IdentifyDifferentCells(int from, int to, double[] value1, double[] value2)
        {
            var cells = new List<int>();
            for (int i = from; i < to; i++)
            {
                if (!value1[i].Equals(value2[i]))
                    cells.Add(i);
            }
            return cells;
        }

        /// <summary>
        /// Returns the cells inside region, whose right and bottom edges are exclusive, where the
        /// two grids differ. X is the first array index and Y the second. As with the array
        /// version, NaN matches NaN.
        /// </summary>
        private IList<Point> IdentifyDifferentCells(Rectangle region, double[,] value1, double[,] value2)
        {
            var cells = new List<Point>();
            for (int i = region.Left; i < region.Right; i++)
            {
                for (int j = region.Top; j < region.Bottom; j++)
                {
                    if (!value1[i, j].Equals(value2[i, j]))
                        cells.Add(new Point(i, j));
                }
            }
            return cells;
        }

        /// <summary>
        /// Applies an arithmetic or New calculation to every selected body cell. Other modes return
        /// without doing anything. The modifier is parsed from modeValue in the control's culture,
        /// and converted records whether that parse succeeded. Header-only selections are left
        /// untouched.
        /// </summary>
        private void CalculateAndSetCellSelectionValue(CalculationModes mode, object modeValue)
        {
            if (mode != CalculationModes.Add && mode != CalculationModes.Subtract &&
                mode != CalculationModes.Multiply && mode != CalculationModes.Divide &&
                mode != CalculationModes.Percent && mode != CalculationModes.New)
                return;

            double modifier = Double.NaN;
            bool converted = modeValue != null &&
                double.TryParse(modeValue.ToString(), NumberStyles.Float | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands, CultureInfo, out modifier);
            if (mRootControl.SelectedHeaderCells.Count == 0 || mRootControl.MultiSelectCellsWithHeader)
            {
                var constrainHelper = new UserPermissionHelper();
                var modificationList = new List<Tuple<int, int, object, object, ValueObjectTypes, UserPermissionHelper>>();
                foreach (DataGridViewCell cell in mRootControl.SelectedCells)
                {
                    // Item1 and Item2 of the returned pair are used as the cell's old and new
                    // values.
                    var newValues = CalculateIntermediateCellValue(cell, mode, modeValue, converted, modifier, constrainHelper);
                    // Limit aggregation needs a number, so it is done only when the modifier
                    // parsed.
                    if (converted)
                        ViolationHelper.UpdateViolationType(mMinimum, mMaximum, mAlarmLow, mAlarmHigh,
                            (double)newValues.Item2, constrainHelper, ConstrainValue);
                    var fireChangingEvent = new Tuple<int, int, object, object, ValueObjectTypes, UserPermissionHelper>
                        (cell.ColumnIndex, cell.RowIndex, newValues.Item1, newValues.Item2, mFormat, constrainHelper);
                    modificationList.Add(fireChangingEvent);
                }
                // Changes are collected before any is fired, so the shared helper already covers
                // the whole selection when the first prompt can appear; only the final change sets
                // LastEvent.
                for (int i = 0; i < modificationList.Count; i++)
                {
                    LastEvent = i == modificationList.Count - 1;
                    FireChangingEvent(modificationList[i].Item1,
                        modificationList[i].Item2, modificationList[i].Item3, modificationList[i].Item4,
                        modificationList[i].Item5, modificationList[i].Item6);
                }
            }
        }
        #endregion
    }
}
