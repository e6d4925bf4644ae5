// Stand-in for the Infragistics WinForms suite: worksheets and the grid's spreadsheet exporter. The
// file is written by NPOI: .xlsx as Office Open XML, any other name as an Excel 97-2003 workbook.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using Infragistics.Win.UltraWinGrid;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Infragistics.Excel
{
	public interface IWorksheetCellFormat
	{
		/// <summary>Gives this cell the formatting of another.</summary>
		void SetFormatting(IWorksheetCellFormat source);
	}

	internal class Workbook
	{
		internal readonly IWorkbook Book;

		internal Workbook(bool xlsx) { Book = xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook(); }

		internal Worksheet AddWorksheet(string name) { return new Worksheet(this, Book.CreateSheet(name)); }

		public void Save(string fileName)
		{
			using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write)) Book.Write(stream);
		}
	}

	public class Worksheet
	{
		internal readonly ISheet Sheet;

		internal Worksheet(Workbook workbook, ISheet sheet) { Workbook = workbook; Sheet = sheet; Rows = new WorksheetRowCollection(this); }

		internal Workbook Workbook { get; private set; }
		public WorksheetRowCollection Rows { get; private set; }
	}

	public class WorksheetRowCollection
	{
		private readonly Worksheet sheet;

		internal WorksheetRowCollection(Worksheet sheet) { this.sheet = sheet; }

		public WorksheetRow this[int index] { get { return new WorksheetRow(sheet, sheet.Sheet.GetRow(index) ?? sheet.Sheet.CreateRow(index)); } }
	}

	public class WorksheetRow
	{
		internal WorksheetRow(Worksheet sheet, IRow row) { Cells = new WorksheetCellCollection(sheet, row); }

		public WorksheetCellCollection Cells { get; private set; }
	}

	public class WorksheetCellCollection
	{
		private readonly Worksheet sheet;
		private readonly IRow row;

		internal WorksheetCellCollection(Worksheet sheet, IRow row) { this.sheet = sheet; this.row = row; }

		public WorksheetCell this[int index] { get { return new WorksheetCell(sheet, row.GetCell(index) ?? row.CreateCell(index)); } }
	}

	public class WorksheetCell
	{
		private readonly Worksheet sheet;
		internal readonly ICell Cell;

		internal WorksheetCell(Worksheet sheet, ICell cell) { this.sheet = sheet; Cell = cell; }

		public IWorksheetCellFormat CellFormat { get { return new Format(this); } }

		public object Value {
			get {
				switch (Cell.CellType) {
					case CellType.Numeric: return DateUtil.IsCellDateFormatted(Cell) ? (object)Cell.DateCellValue : Cell.NumericCellValue;
					case CellType.Boolean: return Cell.BooleanCellValue;
					case CellType.Blank: return null;
					default: return Cell.StringCellValue;
				}
			}
			set {
				if (value == null || value is DBNull) Cell.SetBlank();
				else if (value is bool) Cell.SetCellValue((bool)value);
				else if (value is DateTime) {
					Cell.SetCellValue((DateTime)value);
					ICellStyle style = sheet.Workbook.Book.CreateCellStyle();
					style.CloneStyleFrom(Cell.CellStyle);
					style.DataFormat = sheet.Workbook.Book.CreateDataFormat().GetFormat("yyyy-mm-dd hh:mm:ss");
					Cell.CellStyle = style;
				}
				else if (value is string || value is Enum || value is char) Cell.SetCellValue(value.ToString());
				else if (value is IConvertible) Cell.SetCellValue(System.Convert.ToDouble(value));
				else Cell.SetCellValue(value.ToString());
			}
		}

		private class Format : IWorksheetCellFormat
		{
			private readonly WorksheetCell cell;

			public Format(WorksheetCell cell) { this.cell = cell; }

			/// <summary>
			/// Formatting is copied only from a Format of this stub, whose whole cell style is
			/// shared; any other source is ignored, unlike the real class, which accepts any
			/// IWorksheetCellFormat.
			/// </summary>
			public void SetFormatting(IWorksheetCellFormat source)
			{
				Format other = source as Format;
				if (other != null) cell.Cell.CellStyle = other.cell.Cell.CellStyle;
			}
		}
	}
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	using Infragistics.Excel;

	public class ExportEventArgs : EventArgs
	{
		internal ExportEventArgs(Worksheet sheet, int row, int column) { CurrentWorksheet = sheet; CurrentRowIndex = row; CurrentColumnIndex = column; }

		public Worksheet CurrentWorksheet { get; private set; }
		public int CurrentRowIndex { get; set; }
		public int CurrentColumnIndex { get; set; }
	}

	public class BeginExportEventArgs : ExportEventArgs
	{
		internal BeginExportEventArgs(Worksheet sheet) : base(sheet, 0, 0) { }
	}

	public class HeaderCellExportedEventArgs : ExportEventArgs
	{
		internal HeaderCellExportedEventArgs(Worksheet sheet, int row, int column) : base(sheet, row, column) { }
	}

	public class CellExportedEventArgs : ExportEventArgs
	{
		internal CellExportedEventArgs(Worksheet sheet, int row, int column) : base(sheet, row, column) { }
	}

	public class EndExportEventArgs : ExportEventArgs
	{
		internal EndExportEventArgs(Worksheet sheet, int row, int column) : base(sheet, row, column) { }
	}

	public delegate void BeginExportEventHandler(object sender, BeginExportEventArgs e);
	public delegate void HeaderCellExportedEventHandler(object sender, HeaderCellExportedEventArgs e);
	public delegate void CellExportedEventHandler(object sender, CellExportedEventArgs e);
	public delegate void EndExportEventHandler(object sender, EndExportEventArgs e);

	/// <summary>Writes the grid's visible columns and rows, with their captions, into a spreadsheet file.</summary>
	public class UltraGridExcelExporter : Component
	{
		public event BeginExportEventHandler BeginExport;
		public event HeaderCellExportedEventHandler HeaderCellExported;
		public event CellExportedEventHandler CellExported;
		public event EndExportEventHandler EndExport;

		/// <summary>
		/// Only the first band's top-level rows are written and nothing is returned, whereas the
		/// real exporter also writes child bands and returns the Workbook it built.
		/// </summary>
		public void Export(UltraGrid grid, string fileName)
		{
			Workbook book = new Workbook(string.Equals(Path.GetExtension(fileName), ".xlsx", StringComparison.OrdinalIgnoreCase));
			Worksheet sheet = book.AddWorksheet("Sheet1");
			BeginExportEventArgs begin = new BeginExportEventArgs(sheet);
			if (BeginExport != null) BeginExport(this, begin);
			int row = begin.CurrentRowIndex, first = begin.CurrentColumnIndex;

			System.Collections.Generic.List<UltraGridColumn> columns = new System.Collections.Generic.List<UltraGridColumn>();
			if (grid.DisplayLayout.Bands.Count > 0) foreach (UltraGridColumn c in grid.DisplayLayout.Bands[0].Columns) if (!c.Hidden) columns.Add(c);
			columns.Sort((a, b) => a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition));

			IWorkbook wb = book.Book;
			ICellStyle header = wb.CreateCellStyle();
			IFont bold = wb.CreateFont();
			bold.IsBold = true;
			header.SetFont(bold);
			header.FillForegroundColor = IndexedColors.Grey25Percent.Index;
			header.FillPattern = FillPattern.SolidForeground;
			ICellStyle data = wb.CreateCellStyle();
			foreach (ICellStyle s in new[] { header, data }) {
				s.BorderBottom = s.BorderTop = s.BorderLeft = s.BorderRight = BorderStyle.Thin;
			}

			for (int i = 0; i < columns.Count; i++) {
				WorksheetCell cell = sheet.Rows[row].Cells[first + i];
				cell.Value = columns[i].Header.Caption;
				cell.Cell.CellStyle = header;
				sheet.Sheet.SetColumnWidth(first + i, Math.Min(255 * 256, Math.Max(8, columns[i].Width / 7) * 256));
				if (HeaderCellExported != null) HeaderCellExported(this, new HeaderCellExportedEventArgs(sheet, row, first + i));
			}
			row++;
			foreach (UltraGridRow gridRow in grid.Rows) {
				if (gridRow.Hidden || gridRow.Filtered) continue;
				for (int i = 0; i < columns.Count; i++) {
					WorksheetCell cell = sheet.Rows[row].Cells[first + i];
					cell.Cell.CellStyle = data;
					object value = gridRow.Cells[columns[i]].Value;
					ValueListItem item = columns[i].ValueList == null ? null : columns[i].ValueList.ValueListItems.Find(value);
					cell.Value = item != null ? item.DisplayText : value is Color ? ((Color)value).Name : value;
					if (CellExported != null) CellExported(this, new CellExportedEventArgs(sheet, row, first + i));
				}
				row++;
			}
			if (EndExport != null) EndExport(this, new EndExportEventArgs(sheet, row, first));
			book.Save(fileName);
		}
	}
}
