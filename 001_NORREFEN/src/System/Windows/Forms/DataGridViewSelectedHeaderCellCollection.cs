/*
 * Exposes the header cells selected in a header control as a read-only list, while internal
 * members add, remove and clear items through the wrapped collection. A null cell is ignored on
 * add and reported as not removed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Forms
{
    /// <summary>
    /// Contains a collection of header cells selected in a DataGridViewHeaderControl.
    /// </summary>
    public class DataGridViewSelectedHeaderCellCollection : ReadOnlyCollection<DataGridViewHeaderCell>
    {
        public DataGridViewSelectedHeaderCellCollection() : base(new Collection<DataGridViewHeaderCell>())
        {
        }

        internal void Add(DataGridViewHeaderCell cell)
        {
            if (cell == null) return;
            this.Items.Add(cell);
        }

        internal bool Remove(DataGridViewHeaderCell cell)
        {
            if (cell == null) return false;
            return this.Items.Remove(cell);
        }

        internal void Clear()
        {
            this.Items.Clear();
        }
    }
}
