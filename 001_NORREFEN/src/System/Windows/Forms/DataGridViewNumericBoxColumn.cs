/*
 * Defines a grid column whose cells are numeric box cells, all built from one cell template.
 * Setting Format or DecimalPlaces first writes the template, which rows added later are cloned
 * from. It then walks the rows already in the owning grid and updates the cell at this column's
 * index in each row.
 */
using NORREFEN.Ixdalin.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Column of DataGridViewNumericBoxCell cells. Format and DecimalPlaces go to the template and
    /// to every cell of the column.
    /// </summary>
    public class DataGridViewNumericBoxColumn : DataGridViewColumn
    {
        public DataGridViewNumericBoxColumn()
            : base(new DataGridViewNumericBoxCell())
        {
            // The owning grid checks the limits itself, so the cells accept every number.
            NumericBoxCellTemplate.Maximum = double.MaxValue;
            NumericBoxCellTemplate.Minimum = double.MinValue;
        }

        private DataGridViewNumericBoxCell NumericBoxCellTemplate
        {
            // The cast holds only while CellTemplate is still the cell given to the base
            // constructor; a template of another type makes every property here throw
            // InvalidCastException.
            get { return (DataGridViewNumericBoxCell)CellTemplate; }
        }

        public ValueObjectTypes Format
        {
            get { return NumericBoxCellTemplate.Format; }
            set
            {
                NumericBoxCellTemplate.Format = value;
                // A column not yet added to a grid has no rows, so only the template takes the new
                // format.
                if (DataGridView != null)
                {
                    foreach (DataGridViewRow row in DataGridView.Rows)
                    {
                        // The as-cast skips any cell at this index that is not a numeric box cell
                        // instead of throwing.
                        DataGridViewNumericBoxCell cell = row.Cells[Index] as DataGridViewNumericBoxCell;
                        if (cell != null)
                        {
                            cell.Format = value;
                        }
                    }
                }
            }
        }

        public int DecimalPlaces
        {
            get { return NumericBoxCellTemplate.DecimalPlaces; }
            set
            {
                NumericBoxCellTemplate.DecimalPlaces = value;
                if (DataGridView != null)
                {
                    foreach (DataGridViewRow row in DataGridView.Rows)
                    {
                        // Same walk as for Format, so the template and the cells already in the
                        // grid stay in step.
                        DataGridViewNumericBoxCell cell = row.Cells[Index] as DataGridViewNumericBoxCell;
                        if (cell != null)
                        {
                            cell.DecimalPlaces = value;
                        }
                    }
                }
            }
        }
    }
}
