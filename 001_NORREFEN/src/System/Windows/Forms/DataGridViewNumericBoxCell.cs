/*
 * Defines a grid cell that stores a double and edits it with a numeric editing control, keeping
 * its own copies of format, decimal places, display text, increment, range and thousands
 * separator. Each property setter calls an internal Set method. That method stores the field and,
 * when this cell's row is the one being edited, pushes the value into the live editor; most
 * setters then ask the grid to repaint. GetFormattedValue picks the shown text from these
 * settings. InitializeEditingControl and PositionEditingControl prepare and place the editor when
 * editing starts. Changing the range also clamps the stored value into it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

using NORREFEN.Ixdalin.Controls;

namespace System.Windows.Forms
{
    using System.Drawing;

    public class DataGridViewNumericBoxCell : DataGridViewTextBoxCell
    {
        #region Constants

        /// <summary>
        /// Defaults the constructor assigns; where a property carries a DefaultValue attribute, the
        /// designer compares against the same constant to decide whether the setting differs from
        /// its default.
        /// </summary>
        internal const ValueObjectTypes DATAGRIDVIEWNUMERICUPDOWNCELL_defaultFormat = ValueObjectTypes.Decimal;
        internal const int DATAGRIDVIEWNUMERICUPDOWNCELL_defaultDecimalPlaces = 0;
        /// <summary>
        /// A null display value means no replacement text, so the number itself is shown.
        /// </summary>
        internal const string DATAGRIDVIEWNUMERICUPDOWNCELL_defaultDisplayValue = null;
        internal const double DATAGRIDVIEWNUMERICUPDOWNCELL_defaultIncrement = 1.0;
        internal const double DATAGRIDVIEWNUMERICUPDOWNCELL_defaultMaximum = 100.0;
        internal const double DATAGRIDVIEWNUMERICUPDOWNCELL_defaultMinimum = 0.0;
        internal const bool DATAGRIDVIEWNUMERICUPDOWNCELL_defaultThousandsSeparator = false;

        #endregion

        #region Private member variables

        private ValueObjectTypes format;
        /// <summary>
        /// A negative count means full precision: GetFormattedValue falls back to plain ToString
        /// and the editor is given 17 places.
        /// </summary>
        private int decimalPlaces;
        /// <summary>
        /// When non-empty, this text is shown instead of the number whenever GetFormattedValue
        /// accepts the value.
        /// </summary>
        private string displayValue;
        private double increment;
        private double minimum;
        private double maximum;
        private bool thousandsSeparator;

        #endregion

        #region Class properties

        [DefaultValue(typeof(ValueObjectTypes), "Decimal")]
        public ValueObjectTypes Format
        {
            get { return format; }
            set
            {
                if (format != value)
                {
                    // SetFormat updates a live editor on this row as well, and OnCommonChange then
                    // repaints the cell, or the whole column for a header cell; the other setters
                    // follow the same two steps.
                    SetFormat(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        [DefaultValue(DATAGRIDVIEWNUMERICUPDOWNCELL_defaultDecimalPlaces)]
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set
            {
                if (decimalPlaces != value)
                {
                    SetDecimalPlaces(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        [DefaultValue(DATAGRIDVIEWNUMERICUPDOWNCELL_defaultDisplayValue)]
        public string DisplayValue
        {
            get { return displayValue; }
            set
            {
                if (displayValue != value)
                {
                    SetDisplayValue(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        private DataGridViewNumericBoxEditingControl EditingNumericUpDown
        {
            // Null when the grid is editing with a control of another type, so the Set methods
            // read it only after OwnsEditingNumericUpDown has confirmed the type and row.
            get { return DataGridView.EditingControl as DataGridViewNumericBoxEditingControl; }
        }

        /// <summary>
        /// The grid creates an editor of this type, DataGridViewNumericBoxEditingControl, when the
        /// cell enters edit mode.
        /// </summary>
        public override Type EditType
        {
            get { return defaultEditType; }
        }

        public double Increment
        {
            get { return increment; }
            // Only stores the value and forwards it to a live editor; unlike the other setters it
            // does not request a repaint.
            set { SetIncrement(RowIndex, value); }
        }

        public double Maximum
        {
            get { return maximum; }
            set
            {
                if (maximum != value)
                {
                    SetMaximum(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        public double Minimum
        {
            get { return minimum; }
            set
            {
                if (minimum != value)
                {
                    SetMinimum(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        [DefaultValue(DATAGRIDVIEWNUMERICUPDOWNCELL_defaultThousandsSeparator)]
        public bool ThousandsSeparator
        {
            get { return thousandsSeparator; }
            set
            {
                if (thousandsSeparator != value)
                {
                    SetThousandsSeparator(RowIndex, value);
                    OnCommonChange();
                }
            }
        }

        /// <summary>
        /// A value type set on the base wins; when none is set, the cell's values are typed as
        /// double.
        /// </summary>
        public override Type ValueType
        {
            get
            {
                Type valueType = base.ValueType;
                if (valueType != null)
                {
                    return valueType;
                }
                else
                {
                    return defaultValueType;
                }
            }
        }

        #endregion

        #region Class methods

        public DataGridViewNumericBoxCell()
            : base()
        {
            format = DATAGRIDVIEWNUMERICUPDOWNCELL_defaultFormat;
            decimalPlaces = DATAGRIDVIEWNUMERICUPDOWNCELL_defaultDecimalPlaces;
            increment = DATAGRIDVIEWNUMERICUPDOWNCELL_defaultIncrement;
            minimum = DATAGRIDVIEWNUMERICUPDOWNCELL_defaultMinimum;
            maximum = DATAGRIDVIEWNUMERICUPDOWNCELL_defaultMaximum;
            thousandsSeparator = DATAGRIDVIEWNUMERICUPDOWNCELL_defaultThousandsSeparator;
        }

        /// <summary>
        /// The settings are copied through the public setters, so the copy goes through the same
        /// range adjustment and refresh logic as a normal assignment.
        /// </summary>
        public override object Clone()
        {
            DataGridViewNumericBoxCell cell = base.Clone() as DataGridViewNumericBoxCell;
            if (cell != null)
            {
                cell.Format = this.Format;
                cell.DecimalPlaces = this.DecimalPlaces;
                cell.Increment = this.Increment;
                cell.Maximum = this.Maximum;
                cell.Minimum = this.Minimum;
                cell.ThousandsSeparator = this.ThousandsSeparator;
                cell.DisplayValue = this.DisplayValue;
            }
            return cell;
        }

        /// <summary>
        /// Clamps into [minimum, maximum]: with 0 and 100, -5 gives 0, 150 gives 100 and 42 stays
        /// 42.
        /// </summary>
        private double Constrain(double value)
        {
            if (value < minimum)
                value = minimum;
            if (value > maximum)
                value = maximum;
            return value;
        }

        /// <summary>
        /// Throws when the cell has no grid or the grid has no editor. Otherwise, when the editor
        /// is a NumericUpDownEx whose second child control is a TextBox, that box's undo history is
        /// cleared before the base detaches the editor.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void DetachEditingControl()
        {
            DataGridView dataGridView = DataGridView;
            if (dataGridView == null || dataGridView.EditingControl == null)
            {
                throw new InvalidOperationException("Cell is detached or its grid has no editing control.");
            }

            NumericUpDownEx ctl = dataGridView.EditingControl as NumericUpDownEx;
            if (ctl != null)
            {
                System.Windows.Forms.TextBox editor = ctl.Controls[1] as System.Windows.Forms.TextBox;
                if (editor != null)
                {
                    editor.ClearUndo();
                }
            }
            base.DetachEditingControl();
        }

        /// <summary>
        /// Example: a cell 30 pixels high with a 13-pixel font gives a preferred height of 16, so a
        /// middle alignment moves the editor down by 7 and a bottom alignment by 14. Top
        /// alignments, and any cell no taller than 16, keep the original Y.
        /// </summary>
        private static Rectangle GetAdjustedEditingControlBounds(Rectangle editingControlBounds, DataGridViewCellStyle cellStyle)
        {
            // Add a 1 pixel padding on the left and right of the editing control
            editingControlBounds.X += 1;
            // Clamped at zero so a cell narrower than 2 pixels does not get a negative width.
            editingControlBounds.Width = Math.Max(0, editingControlBounds.Width - 2);

            // Adjust the vertical location of the editing control:
            int preferredHeight = cellStyle.Font.Height + 3;
            if (preferredHeight < editingControlBounds.Height)
            {
                switch (cellStyle.Alignment)
                {
                    case DataGridViewContentAlignment.MiddleLeft:
                    case DataGridViewContentAlignment.MiddleCenter:
                    case DataGridViewContentAlignment.MiddleRight:
                        editingControlBounds.Y += (editingControlBounds.Height - preferredHeight) / 2;
                        break;

                    case DataGridViewContentAlignment.BottomLeft:
                    case DataGridViewContentAlignment.BottomCenter:
                    case DataGridViewContentAlignment.BottomRight:
                        editingControlBounds.Y += editingControlBounds.Height - preferredHeight;
                        break;
                }
            }
            return editingControlBounds;
        }

        /// <summary>
        /// Moves the base icon 16 pixels inward: to the right when the grid is right-to-left, to
        /// the left otherwise.
        /// </summary>
        protected override Rectangle GetErrorIconBounds(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex)
        {
            Rectangle errorIconBounds = base.GetErrorIconBounds(graphics, cellStyle, rowIndex);

            // If cell is on RightToLeft cells are offset to the left hand side so we need to remove
            // this offset from the icon so that it appears within the bounds of the cell.
            if (DataGridView.RightToLeft == RightToLeft.Yes)
            {
                errorIconBounds.X = errorIconBounds.Left + 16;
            }
            else
            {
                errorIconBounds.X = errorIconBounds.Left - 16;
            }
            return errorIconBounds;
        }

        /// <summary>
        /// Starts from the base text and replaces it only when the raw value and that text parse,
        /// with the same provider and styles, to the same number. The replacement is, in order: the
        /// display value if set, binary or hex text for those formats, plain ToString for negative
        /// decimal places, otherwise a fixed-point string.
        /// </summary>
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            object formattedValue = base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
            string str = formattedValue as string;
            if (!string.IsNullOrEmpty(str) && value != null)
            {
                IFormatProvider provider = GetFormatProvider(cellStyle);
                double valValue;
                double.TryParse(value.ToString(), NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowExponent | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider, out valValue);
                double strValue;
                double.TryParse(str, NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowExponent | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, provider, out strValue);
                if (valValue == strValue)
                {
                    if (!string.IsNullOrEmpty(displayValue))
                    {
                        return displayValue;
                    }
                    else
                    {
                        if (format == ValueObjectTypes.Binary)
                        {
                            return StringConversion.ToBinary(valValue);
                        }
                        if (format == ValueObjectTypes.Hex)
                        {
                            return StringConversion.ToHex(valValue);
                        }
                        if (this.DecimalPlaces < 0)
                        {
                            return strValue.ToString(provider);
                        }
                        // Example: with 2 decimal places and the separator on, the format is "N2"
                        // and 1234.5 becomes "1,234.50" under an invariant-style culture; with the
                        // separator off it is "F2" and gives "1234.50".
                        return strValue.ToString((ThousandsSeparator ? "N" : "F") + this.DecimalPlaces.ToString(CultureInfo.InvariantCulture), provider);
                    }
                }
            }
            return formattedValue;
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            if (this.DataGridView == null)
            {
                // A cell that is not in a grid reports a size of -1 by -1.
                return new Size(-1, -1);
            }
            return base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
        }

        /// <summary>
        /// Copies every setting into the editor between BeginInit and EndInit. The editor's
        /// OnTextChanged reports a change only when not Initializing and IsInitialized, so these
        /// assignments are meant not to mark the cell dirty before the base initialization runs.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            NumericBoxEx ctl = DataGridView.EditingControl as NumericBoxEx;
            if (ctl != null)
            {
                ctl.BeginInit();
                // Mono hands the grid to the editor only in the base call below; .NET does it before.
                ((IDataGridViewEditingControl)ctl).EditingControlDataGridView = DataGridView;
                ctl.BorderStyle = BorderStyle.None;
                ctl.Format = Format;
                if (this.DecimalPlaces < 0)
                {
                    // A negative setting means full precision, which the editor receives as 17
                    // places.
                    ctl.DecimalPlaces = 17;
                }
                else
                {
                    ctl.DecimalPlaces = DecimalPlaces;
                }
                ctl.Increment = this.Increment;
                ctl.Maximum = this.Maximum;
                ctl.Minimum = this.Minimum;
                ctl.ThousandsSeparator = ThousandsSeparator;
                ctl.DisplayValue = DisplayValue;
                // May be null; the editor then decides the culture itself.
                ctl.FormatProvider = dataGridViewCellStyle.FormatProvider;
                string str = initialFormattedValue as string;
                // A null or non-string initial value leaves the editor empty rather than setting
                // Text to null.
                if (str == null)
                {
                    ctl.Text = string.Empty;
                }
                else
                {
                    ctl.Text = str;
                }
                ctl.EndInit();
            }

            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        /// <summary>
        /// Each branch accepts only keys that can begin a number in the current format. The (char)
        /// cast works for the top-row digits because Keys.D0 to Keys.D9 have the codes of '0' to
        /// '9'. Keypad keys have other codes, so they are checked as a range. The negative sign of
        /// the cell's culture is mapped to a key through VkKeyScan only when it is one character
        /// long.
        /// </summary>
        public override bool KeyEntersEditMode(KeyEventArgs e)
        {
            NumberFormatInfo format = IFormatProviderExtensions.GetFormat<NumberFormatInfo>(GetFormatProvider(Style));
            Keys negativeKey = Keys.None;
            string negativeSign = format.NegativeSign;
            if (!string.IsNullOrEmpty(negativeSign) && negativeSign.Length == 1)
            {
                negativeKey = (Keys)System.NativeMethods.VkKeyScan(negativeSign[0]);
            }

            if (this.format == ValueObjectTypes.Binary)
            {
                // Binary: only 0 and 1, on either row, with no modifier.
                if ((((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad1)) || ((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D1))) && (!e.Shift && !e.Alt && !e.Control))
                {
                    return true;
                }
            }
            else if (this.format == ValueObjectTypes.Hex)
            {
                // Hex: digits without Shift or Alt, or the letters A to F with Shift allowed;
                // Control always rejects.
                if ((((Char.IsDigit((char)e.KeyCode) || ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9))) && (!e.Shift && !e.Alt)) || ((e.KeyCode >= Keys.A) && (e.KeyCode <= Keys.F))) && !e.Control)
                {
                    return true;
                }
            }
            else
            {
                // Decimal and other formats: digits, the culture's minus key or the keypad minus,
                // all without modifiers.
                if (Char.IsDigit((char)e.KeyCode) || ((negativeKey == e.KeyCode || Keys.Subtract == e.KeyCode) || ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9))))
                {
                    if (!e.Shift && !e.Alt && !e.Control)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Does nothing while the grid is missing, disposing or disposed. RowIndex -1 marks a cell
        /// shared by the column or used as a header, so the whole column is invalidated; otherwise
        /// only this cell is refreshed.
        /// </summary>
        private void OnCommonChange()
        {
            if ((this.DataGridView != null) && !this.DataGridView.IsDisposed && !this.DataGridView.Disposing)
            {
                if (this.RowIndex == -1)
                {
                    this.DataGridView.InvalidateColumn(this.ColumnIndex);
                }
                else
                {
                    this.DataGridView.UpdateCellValue(this.ColumnIndex, this.RowIndex);
                }
            }
        }

        /// <summary>
        /// True only when a row is given, the grid's editor is a
        /// DataGridViewNumericBoxEditingControl, and that editor is editing the same row.
        /// </summary>
        private bool OwnsEditingNumericUpDown(int rowIndex)
        {
            if (rowIndex == -1 || this.DataGridView == null)
            {
                return false;
            }
            DataGridViewNumericBoxEditingControl control = this.DataGridView.EditingControl as DataGridViewNumericBoxEditingControl;
            return ((control != null) && (rowIndex == ((IDataGridViewEditingControl)control).EditingControlRowIndex));
        }

        /// <summary>
        /// Both location and size are set in every case, using the panel bounds, or the cell bounds
        /// when the base throws NotImplementedException, narrowed by
        /// GetAdjustedEditingControlBounds.
        /// </summary>
        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // First determine the standard editing panel bounds to match the base implementation
            Rectangle editingPanelBounds;
            try
            {
                editingPanelBounds = base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            }
            catch (NotImplementedException)
            {
                // Mono has no editing panel and hosts the editor on the grid itself, over the cell.
                editingPanelBounds = cellBounds;
            }

            // Then adjust these bounds for the editing control
            editingPanelBounds = DataGridViewNumericBoxCell.GetAdjustedEditingControlBounds(editingPanelBounds, cellStyle);
            DataGridView.EditingControl.Location = new Point(editingPanelBounds.X, editingPanelBounds.Y);
            DataGridView.EditingControl.Size = new Size(editingPanelBounds.Width, editingPanelBounds.Height);
        }

        internal void SetFormat(int rowIndex, ValueObjectTypes value)
        {
            format = value;
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                this.EditingNumericUpDown.Format = value;
            }
        }

        internal void SetDecimalPlaces(int rowIndex, int value)
        {
            this.decimalPlaces = value;
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                // Matches InitializeEditingControl: a negative count reaches the editor as 17
                // places.
                if (value < 0)
                {
                    this.EditingNumericUpDown.DecimalPlaces = 17;
                }
                else
                {
                    this.EditingNumericUpDown.DecimalPlaces = value;
                }
            }
        }

        internal void SetDisplayValue(int rowIndex, string value)
        {
            this.displayValue = value;
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                this.EditingNumericUpDown.DisplayValue = value;
            }
        }

        internal void SetIncrement(int rowIndex, double value)
        {
            this.increment = value;
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                this.EditingNumericUpDown.Increment = value;
            }
        }

        /// <summary>
        /// Pulls the minimum down when the new maximum is below it, then clamps the stored value.
        /// Example: range 0 to 100 with value 80; setting 50 stores 50 as the value, while setting
        /// -10 makes the range -10 to -10 and the value -10. A value that does not parse is left as
        /// is.
        /// </summary>
        internal void SetMaximum(int rowIndex, double value)
        {
            maximum = value;
            if (minimum > maximum)
                minimum = maximum;
            object obj = this.GetValue(rowIndex);
            double valValue;
            if ((obj != null) && double.TryParse(obj.ToString(), NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowExponent | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, GetFormatProvider(this.Style), out valValue))
            {
                double newValValue = Constrain(valValue);
                if (newValValue != valValue)
                {
                    this.SetValue(rowIndex, newValValue);
                }
            }
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                this.EditingNumericUpDown.Maximum = value;
            }
        }

        /// <summary>
        /// Mirrors SetMaximum: a minimum above the maximum raises the maximum to match. Example:
        /// range 0 to 10 with value 5; setting 20 gives the range 20 to 20, and the value is
        /// clamped to 20.
        /// </summary>
        internal void SetMinimum(int rowIndex, double value)
        {
            minimum = value;
            if (minimum > maximum)
                maximum = value;
            object obj = this.GetValue(rowIndex);
            double valValue;
            if ((obj != null) && double.TryParse(obj.ToString(), NumberStyles.Float | NumberStyles.AllowThousands | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowExponent | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent, GetFormatProvider(this.Style), out valValue))
            {
                double newValValue = Constrain(valValue);
                if (newValValue != valValue)
                {
                    this.SetValue(rowIndex, newValValue);
                }
            }
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                this.EditingNumericUpDown.Minimum = value;
            }
        }

        internal void SetThousandsSeparator(int rowIndex, bool value)
        {
            this.thousandsSeparator = value;
            if (OwnsEditingNumericUpDown(rowIndex))
            {
                this.EditingNumericUpDown.ThousandsSeparator = value;
            }
        }

        /// <summary>
        /// The cell's name, with the column and row printed in the invariant culture so the text
        /// does not vary by locale.
        /// </summary>
        public override string ToString()
        {
            return "DataGridViewNumericUpDownCell { ColumnIndex=" + ColumnIndex.ToString(CultureInfo.InvariantCulture) + ", RowIndex=" + RowIndex.ToString(CultureInfo.InvariantCulture) + " }";
        }

        /// <summary>
        /// A style without a format provider falls back to the current culture, so parsing and
        /// formatting always have a provider.
        /// </summary>
        private IFormatProvider GetFormatProvider(DataGridViewCellStyle style)
        {
            return style.FormatProvider ?? CultureInfo.CurrentCulture;
        }

        #endregion
        #region Static fields

        /// <summary>
        /// Static, shared by every instance; EditType and ValueType fall back to these.
        /// </summary>
        private static Type defaultEditType = typeof(DataGridViewNumericBoxEditingControl);
        private static Type defaultValueType = typeof(double);

        #endregion
    }
}
