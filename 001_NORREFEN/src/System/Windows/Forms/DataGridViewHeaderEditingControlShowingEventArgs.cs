using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// Provides data for the DataGridViewHeaderControl.EditingControlShowing event.
    /// </summary>
    public class DataGridViewHeaderEditingControlShowingEventArgs : DataGridViewEditingControlShowingEventArgs
    {
        #region Field definitions

        /// <summary>
        /// Both indexes are fixed at construction and exposed read-only, so a handler cannot point
        /// the event at a different cell.
        /// </summary>
        private int mColumnIndex;
        private int mRowIndex;

        #endregion

        #region Class Property

        /// <summary>
        /// Gets the zero-based column index.
        /// </summary>
        /// <value>The column index.</value>
        /// <remarks>
        /// This indicates the index of the column within the collection of columns that belong to 
        /// the Columns property. This value will be the same as the value of ColumnIndex property 
        /// unless columns have been rearranged by the end user or the display order of columns has 
        /// been changed programmatically.
        /// </remarks>
        public int ColumnIndex
        {
            get { return mColumnIndex; }
        }

        /// <summary>
        /// Gets the zero-based row index.
        /// </summary>
        /// <value>The row index.</value>
        public int RowIndex
        {
            get { return mRowIndex; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the DataGridViewHeaderEditingControlShowingEventArgs class.
        /// </summary>
        /// <param name="control">The System.Windows.Forms.DataGridViewHeaderControl editing control.</param>
        /// <param name="cellStyle">The System.Windows.Forms.DataGridViewCellStyle in effect for the cell being edited.</param>
        /// <param name="columnIndex">The zero-based index of the column hosting the cell being edited.</param>
        /// <param name="rowIndex">The zero-based index of the row hosting the cell being edited.</param>
        public DataGridViewHeaderEditingControlShowingEventArgs(Control control, DataGridViewCellStyle cellStyle, int columnIndex, int rowIndex)
            : base(control, cellStyle)
        {
            // The indexes are stored exactly as given, with no range check; a header cell may
            // legitimately pass -1.
            mColumnIndex = columnIndex;
            mRowIndex = rowIndex;
        }
    }
}
