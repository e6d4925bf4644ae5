/*
 * Works out a row header cell's preferred size from its text alone. The size is the measured
 * string plus the border widths and cell padding, and then it is clipped to any positive
 * constraint. When the grid is a DataGridViewHeaderEdit, the text is measured with the
 * selected-header font style added, so the size also holds for selected rows.
 */
using System.Windows.Forms;
using System.Drawing;

namespace NORREFEN.Ixdalin.Controls
{
    public class DataGridViewNoGlyphsRowHeaderCell : DataGridViewRowHeaderCell
    {
          protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
        {
            object value = GetValue(rowIndex);

            // Values that are not strings are measured as null text.
            if (!(value is string))
            {
                value = null;
            }

            DataGridViewHeaderEdit dataGridViewHeaderEdit = DataGridView as DataGridViewHeaderEdit;
            bool useCustomSelectionHeaderStyle = (dataGridViewHeaderEdit != null);
            Font useFont = cellStyle.Font;

            if (useCustomSelectionHeaderStyle)
            {
                // The extra style bits are ORed into the cell font's style. The temporary font is
                // disposed as soon as the measuring is done.
                useFont = new Font(useFont.FontFamily, useFont.Size, useFont.Style | dataGridViewHeaderEdit.RowHeadersSelectedCellStyle, useFont.Unit, useFont.GdiCharSet, useFont.GdiVerticalFont);
            }

            Size size = MeasureTextSize(graphics, (string)value, useFont, TextFormatFlags.Default);

            if (useCustomSelectionHeaderStyle)
            {
                useFont.Dispose();
            }

            DataGridViewAdvancedBorderStyle dgvabsEffective = new DataGridViewAdvancedBorderStyle();
            try
            {
                dgvabsEffective = this.OwningRow.AdjustRowHeaderBorderStyle(this.DataGridView.AdvancedRowHeadersBorderStyle, dgvabsEffective, false, false, false, false);
            }
            catch (System.NotImplementedException)
            {
                // Mono does not implement the adjustment; the unadjusted header border style is measured.
                dgvabsEffective = this.DataGridView.AdvancedRowHeadersBorderStyle;
            }

            Rectangle borders = BorderWidths(dgvabsEffective);

            // BorderWidths puts the right and bottom widths in Width and Height. For example, 40
            // text + 0 left + 1 right + 4 padding gives 45.
            size.Width = size.Width + (borders.Left + borders.Width + cellStyle.Padding.Horizontal);
            size.Height = size.Height + (borders.Top + borders.Height + cellStyle.Padding.Vertical);

            // A constraint of zero or less means that dimension is not limited.
            if (constraintSize.Width > 0 && size.Width > constraintSize.Width)
            {
                size.Width = constraintSize.Width;
            }

            if (constraintSize.Height > 0 && size.Height > constraintSize.Height)
            {
                size.Height = constraintSize.Height;
            }

            return size;
        }
    }
}
