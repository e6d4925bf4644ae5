/*
 * A combo box cell for DataGridView whose formatting step hands back the stored cell value
 * untouched.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// An experimental version of the BasebandDataGridViewComboBoxCell
    /// </summary>
    public class DataGridViewComboBoxCustomCell : DataGridViewComboBoxCell
    {
        protected override object GetFormattedValue(object value,
                                                    int rowIndex, ref DataGridViewCellStyle cellStyle,
                                                    TypeConverter valueTypeConverter,
                                                    TypeConverter formattedValueTypeConverter,
                                                    DataGridViewDataErrorContexts context)
        {
            // The value skips the base cell's item lookup and type conversion, so it comes back as
            // the same object, even when it is null.
            return value;
        }
    }
}
