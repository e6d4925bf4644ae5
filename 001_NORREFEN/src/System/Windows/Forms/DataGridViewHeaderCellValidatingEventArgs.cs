using System.ComponentModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// Provides data for the DataGridViewHeaderEdit.HeaderCellValidating event.
    /// </summary>
    public class DataGridViewHeaderCellValidatingEventArgs : CancelEventArgs
    {
        private int mColumnIndex;
        private int mRowIndex;
        private object mFormattedValue;
        private string mEditedValue;

        /// <summary>
        /// Gets the zero-based column index; -1 for a row header.
        /// </summary>
        public int ColumnIndex
        {
            get { return mColumnIndex; }
        }

        /// <summary>
        /// Gets the zero-based row index; -1 for a column header.
        /// </summary>
        public int RowIndex
        {
            get { return mRowIndex; }
        }

        /// <summary>
        /// Gets or sets the formatted value that is written into the header cell after validation.
        /// </summary>
        public object FormattedValue
        {
            get { return mFormattedValue; }
            set { mFormattedValue = value; }
        }

        /// <summary>
        /// Gets the text as the user entered it in the editing control.
        /// </summary>
        public string EditedValue
        {
            get { return mEditedValue; }
        }

        /// <summary>
        /// Initializes a new instance of the DataGridViewHeaderCellValidatingEventArgs class.
        /// </summary>
        public DataGridViewHeaderCellValidatingEventArgs(int columnIndex, int rowIndex, object formattedValue, string editedValue)
        {
            mColumnIndex = columnIndex;
            mRowIndex = rowIndex;
            mFormattedValue = formattedValue;
            mEditedValue = editedValue;
        }
    }
}
