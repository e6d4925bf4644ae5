/*
 * Implements the grid's editing-control contract on top of NumericBoxEx so a
 * DataGridViewNumericBoxCell can be edited with it. The cell copies its settings in between
 * BeginInit and EndInit. After that, each edit marks the grid's current cell dirty once, and the
 * grid reads the result back as the text of Value. EditingControlWantsInputKey decides which
 * navigation keys stay in the editor and which go to the grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NORREFEN.Ixdalin.Controls;

namespace System.Windows.Forms
{
    internal class DataGridViewNumericBoxEditingControl : NumericBoxEx, IDataGridViewEditingControl
    {
        private DataGridView dataGridView;
        private bool valueChanged;
        private int rowIndex;

        public DataGridViewNumericBoxEditingControl()
        {
            TabStop = false;
        }

        public virtual DataGridView EditingControlDataGridView
        {
            get { return dataGridView; }
            set { dataGridView = value; }
        }

        public virtual object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            // The formatted value is cast to string, so any other non-null type throws
            // InvalidCastException.
            set { Text = (string)value; }
        }

        public virtual int EditingControlRowIndex
        {
            get { return rowIndex; }
            set { rowIndex = value; }
        }

        public virtual bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public virtual Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public virtual bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                // The DataGridView does not support transparent cell backcolors so the color is made opaque.
                Color opaqueColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
                BackColor = opaqueColor;
                // The grid's editing panel gets the same opaque color, so the area around the
                // editor matches it.
                dataGridView.EditingPanel.BackColor = opaqueColor;
            }
            else
            {
                BackColor = dataGridViewCellStyle.BackColor;
            }
            ForeColor = dataGridViewCellStyle.ForeColor;
            TextAlign = Helper.ToHorizontalAlignment(dataGridViewCellStyle.Alignment);
        }

        /// <summary>
        /// Keeps a key only when the editor can still act on it. Example: in left-to-right text
        /// with the caret at 0 and nothing selected, Left is not kept, so the grid can move to the
        /// previous cell. Up is kept only while Value is below Maximum.
        /// </summary>
        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                    if ((this.RightToLeft == RightToLeft.No && (SelectionLength != 0 || SelectionStart != 0)) ||
                        (this.RightToLeft == RightToLeft.Yes && (SelectionLength != 0 || SelectionStart != Text.Length)))
                        return true;
                    break;

                case Keys.Right:
                    if ((this.RightToLeft == RightToLeft.No && (SelectionLength != 0 || SelectionStart != Text.Length)) ||
                        (this.RightToLeft == RightToLeft.Yes && (SelectionLength != 0 || SelectionStart != 0)))             
                        return true;
                    break;

                case Keys.Down:
                    if (Value > Minimum)
                        return true;
                    break;
                case Keys.Up:
                    if (Value < Maximum)
                        return true;
                    break;
                case Keys.Home:
                case Keys.End:
                    if (SelectionLength != Text.Length)
                        return true;
                    break;
                case Keys.Delete:
                    if (SelectionLength > 0 || SelectionStart < Text.Length)
                        return true;
                    break;
                case Keys.Enter:
                    if (UserEdit)
                        return true;
                    break;

            }
            // Keys not claimed above go to the grid when it wants them, and to the editor
            // otherwise.
            return !dataGridViewWantsInputKey;
        }

        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            bool oldUserEdit = UserEdit;
            try
            {
                // UserEdit is true for every context except Display, and the finally block
                // restores it even if reading Value throws.
                UserEdit = (context & DataGridViewDataErrorContexts.Display) == 0;
                double provider = Value;
                return provider.ToString(ActualFormatProvider);
            }
            finally
            {
                UserEdit = oldUserEdit;
            }
        }

        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                SelectAll();
            }
            else
            {
                SelectionStart = Text.Length;
            }
        }

        private void NotifyDataGridViewOfValueChange()
        {
            // Only the first change of an edit reports dirty; later changes are ignored until the
            // grid clears EditingControlValueChanged.
            if (!valueChanged)
            {
                valueChanged = true;
                dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Text changes made while Initializing, or before the control counts as initialized,
            // are not reported to the grid.
            if (!Initializing && IsInitialized)
            {
                NotifyDataGridViewOfValueChange();
            }
        }
    }
}
