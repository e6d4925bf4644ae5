// Stand-in for the Infragistics WinForms suite: the data grid. A hosted DataGridView shows and
// edits the DataSource; layout, band, column, row and cell objects map onto it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum CellClickAction { Default, Edit, EditAndSelectText, RowSelect, CellSelect }
	public enum Activation { AllowEdit, ActivateOnly, NoEdit, Disabled }
	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
	public enum ScrollStyle { Deferred, Immediate }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti, ExternalSortSingle, ExternalSortMulti }
	public enum AllowAddNew { Default, Yes, No, TemplateOnBottom, TemplateOnTop, FixedAddRowOnTop, FixedAddRowOnBottom }
	public enum UltraGridAction { ExitEditMode, CommitRow, CopyWithHeaders, Paste }
	public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }
	public enum AllowColSizing { Default, None, Free, Synchronized }
	public enum RowSizing { Default, Fixed, Free, AutoFixed, AutoFree, Sychronized }
	public enum FilterClearButtonLocation { Default, Row, Cell, RowAndCell, Hidden }
	public enum FilterOperatorDefaultValue { Default, Equals, StartsWith, Contains, Like }
	public enum FilterOperatorLocation { Default, WithOperand, AboveOperand, Hidden }
	public enum FilterUIType { Default, HeaderIcons, FilterRow }
	public enum FilterOperandStyle { Default, None, Edit, Combo, DropDownList }
	public enum SortIndicator { Default, None, Ascending, Descending, Disabled }
	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }
	public enum ViewStyleBand { Default, Vertical, Horizontal, OutlookGroupBy }
	public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }
	public enum AllowMultiCellOperation { Default, None, Copy, Cut, Delete, Paste, Undo, Redo, All }
	public enum Scrollbar { Default, Show, Hide, ShowIfNeeded }
	public enum ColumnStyle { Default, Edit, DropDown, DropDownList, CheckBox, Double, Integer, Color }
	public enum RefreshRow { RefreshDisplay, FireInitializeRow, ReloadData }
	public enum ColumnSizingArea { Default, HeadersOnly, CellsOnly, EntireColumn }
	public enum RowSizingArea { Default, RowSelectorsOnly, RowBordersOnly, EntireRow }
	public enum TipStyle { Default, Show, Hide, ExpandOnClipped }
	public enum SummaryDisplayAreas { Default, None, Top, Bottom }
	public enum EmptyRowStyle { AlignWithDataRows, PrefixWithEmptyCell, HideRowSelector, ExtendFirstCell }

	public class CellEventArgs : EventArgs
	{
		public CellEventArgs(UltraGridCell cell) { Cell = cell; }
		public UltraGridCell Cell { get; private set; }
	}

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
		public UltraGridLayout Layout { get; private set; }
	}

	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; private set; }
	}

	public class ErrorEventArgs : EventArgs
	{
		public ErrorEventArgs(string errorText) { ErrorText = errorText; }
		public string ErrorText { get; set; }
	}

	public class BeforeRowsDeletedEventArgs : CancelEventArgs
	{
		public BeforeRowsDeletedEventArgs(UltraGridRow[] rows) { Rows = rows; }
		public UltraGridRow[] Rows { get; private set; }
	}

	public class AfterColPosChangedEventArgs : EventArgs
	{
	}

	public class AfterRowFilterChangedEventArgs : EventArgs
	{
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
	}

	public class BeforeUltraGridPerformActionEventArgs : CancelEventArgs
	{
		public BeforeUltraGridPerformActionEventArgs(UltraGridAction action) { UltraGridAction = action; }
		public UltraGridAction UltraGridAction { get; private set; }
	}

	public class DoubleClickRowEventArgs : EventArgs
	{
	}

	public delegate void CellEventHandler(object sender, CellEventArgs e);
	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void ErrorEventHandler(object sender, ErrorEventArgs e);
	public delegate void BeforeRowsDeletedEventHandler(object sender, BeforeRowsDeletedEventArgs e);
	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);
	public delegate void AfterRowFilterChangedEventHandler(object sender, AfterRowFilterChangedEventArgs e);
	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
	public delegate void BeforeUltraGridPerformActionEventHandler(object sender, BeforeUltraGridPerformActionEventArgs e);

	/// <summary>The hit-test element of a column header.</summary>
	public class HeaderUIElement : UIElement
	{
		public HeaderUIElement(UIElement parent, ColumnHeader header) : base(parent, header, header.Column) { }
	}

	/// <summary>Grid settings; a value set on a band overrides the layout's.</summary>
	public class UltraGridOverride
	{
		/// <summary>
		/// Every setting is stored, but ApplyLayout reads only some of them. CellPadding, the
		/// border styles, the filter operand, operator-location and clear-button settings,
		/// TipStyleCell, SummaryDisplayArea, SelectTypeCell, SelectTypeCol and the active,
		/// filter-cell, group-by, card-area and template-row appearances change nothing here,
		/// whereas Infragistics applies all of them.
		/// </summary>
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal UltraGrid Grid;

		private T G<T>([CallerMemberName] string name = null) { object v; return values.TryGetValue(name, out v) ? (T)v : default(T); }

		private void S(object value, [CallerMemberName] string name = null)
		{
			Appearance old = values.ContainsKey(name) ? values[name] as Appearance : null;
			if (old != null && Grid != null) old.Changed -= Grid.OnLayoutAppearanceChanged;
			values[name] = value;
			if (value is Appearance && Grid != null) ((Appearance)value).Changed += Grid.OnLayoutAppearanceChanged;
			if (Grid != null) Grid.ApplyLayout();
		}

		internal bool Has(string name) { return values.ContainsKey(name); }

		internal void Attach(UltraGrid grid)
		{
			Grid = grid;
			foreach (object v in values.Values) if (v is Appearance) ((Appearance)v).Changed += grid.OnLayoutAppearanceChanged;
		}

		public AllowAddNew AllowAddNew { get { return G<AllowAddNew>(); } set { S(value); } }
		public AllowColMoving AllowColMoving { get { return G<AllowColMoving>(); } set { S(value); } }
		public AllowColSizing AllowColSizing { get { return G<AllowColSizing>(); } set { S(value); } }
		public AllowColSwapping AllowColSwapping { get { return G<AllowColSwapping>(); } set { S(value); } }
		public DefaultableBoolean AllowDelete { get { return G<DefaultableBoolean>(); } set { S(value); } }
		public AllowMultiCellOperation AllowMultiCellOperations { get { return G<AllowMultiCellOperation>(); } set { S(value); } }
		public DefaultableBoolean AllowRowFiltering { get { return G<DefaultableBoolean>(); } set { S(value); } }
		public DefaultableBoolean AllowUpdate { get { return G<DefaultableBoolean>(); } set { S(value); } }
		public UIElementBorderStyle BorderStyleCell { get { return G<UIElementBorderStyle>(); } set { S(value); } }
		public UIElementBorderStyle BorderStyleRow { get { return G<UIElementBorderStyle>(); } set { S(value); } }
		public CellClickAction CellClickAction { get { return G<CellClickAction>(); } set { S(value); } }
		public int CellPadding { get { return G<int>(); } set { S(value); } }
		public ColumnSizingArea ColumnSizingArea { get { return G<ColumnSizingArea>(); } set { S(value); } }
		public FilterClearButtonLocation FilterClearButtonLocation { get { return G<FilterClearButtonLocation>(); } set { S(value); } }
		public FilterOperandStyle FilterOperandStyle { get { return G<FilterOperandStyle>(); } set { S(value); } }
		public FilterOperatorDefaultValue FilterOperatorDefaultValue { get { return G<FilterOperatorDefaultValue>(); } set { S(value); } }
		public FilterOperatorLocation FilterOperatorLocation { get { return G<FilterOperatorLocation>(); } set { S(value); } }
		public int FilterRowSpacingAfter { get { return G<int>(); } set { S(value); } }
		public FilterUIType FilterUIType { get { return G<FilterUIType>(); } set { S(value); } }
		public HeaderClickAction HeaderClickAction { get { return G<HeaderClickAction>(); } set { S(value); } }
		public HeaderStyle HeaderStyle { get { return G<HeaderStyle>(); } set { S(value); } }
		public int MinRowHeight { get { return G<int>(); } set { S(value); } }
		public DefaultableBoolean RowSelectors { get { return G<DefaultableBoolean>(); } set { S(value); } }
		public RowSizing RowSizing { get { return G<RowSizing>(); } set { S(value); } }
		public RowSizingArea RowSizingArea { get { return G<RowSizingArea>(); } set { S(value); } }
		public SelectType SelectTypeCell { get { return G<SelectType>(); } set { S(value); } }
		public SelectType SelectTypeCol { get { return G<SelectType>(); } set { S(value); } }
		public SelectType SelectTypeRow { get { return G<SelectType>(); } set { S(value); } }
		public SummaryDisplayAreas SummaryDisplayArea { get { return G<SummaryDisplayAreas>(); } set { S(value); } }
		public TipStyle TipStyleCell { get { return G<TipStyle>(); } set { S(value); } }
		public Appearance ActiveCellAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance ActiveRowAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance CardAreaAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance CellAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance FilterCellAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance FilterCellAppearanceActive { get { return G<Appearance>(); } set { S(value); } }
		public Appearance FilterRowAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance GroupByRowAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance HeaderAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance RowAlternateAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance RowAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance SelectedRowAppearance { get { return G<Appearance>(); } set { S(value); } }
		public Appearance TemplateAddRowAppearance { get { return G<Appearance>(); } set { S(value); } }
	}

	/// <summary>
	/// These values are only stored and no group-by box is ever drawn, so Hidden false shows
	/// nothing, unlike Infragistics, which shows the box above the rows.
	/// </summary>
	public class GroupByBox
	{
		public Appearance Appearance { get; set; }
		public Appearance BandLabelAppearance { get; set; }
		public Appearance PromptAppearance { get; set; }
		public UIElementBorderStyle BorderStyle { get; set; }
		public bool Hidden { get; set; }
	}

	public class EmptyRowSettings
	{
		public EmptyRowStyle Style { get; set; }
	}

	public class ColScrollRegion
	{
		private Scrollbar scrollbar;
		internal UltraGrid Grid;

		public Scrollbar Scrollbar {
			get { return scrollbar; }
			set {
				scrollbar = value;
				if (Grid != null) Grid.View.ScrollBars = value == Scrollbar.Hide ? (Grid.View.ScrollBars & ~ScrollBars.Horizontal) : (Grid.View.ScrollBars | ScrollBars.Horizontal);
			}
		}
	}

	public class ColScrollRegionsCollection
	{
		private readonly ColScrollRegion region = new ColScrollRegion();

		internal ColScrollRegionsCollection(UltraGrid grid) { region.Grid = grid; }

		/// <summary>
		/// There is always exactly one region here, and MaxColScrollRegions is ignored, while
		/// Infragistics lets the user split the grid into several column scroll regions.
		/// </summary>
		public int Count { get { return 1; } }
		public ColScrollRegion this[int index] { get { if (index != 0) throw new ArgumentOutOfRangeException("index"); return region; } }
	}

	public class ValueListsCollection : IEnumerable
	{
		private readonly List<ValueList> lists = new List<ValueList>();

		public int Count { get { return lists.Count; } }
		public ValueList this[int index] { get { return lists[index]; } }

		public ValueList Add()
		{
			ValueList list = new ValueList();
			lists.Add(list);
			return list;
		}

		public IEnumerator GetEnumerator() { return lists.GetEnumerator(); }
	}

	public class BandsCollection : IEnumerable
	{
		internal readonly List<UltraGridBand> Bands = new List<UltraGridBand>();

		public int Count { get { return Bands.Count; } }
		public UltraGridBand this[int index] { get { return Bands[index]; } }

		public IEnumerator GetEnumerator() { return Bands.GetEnumerator(); }
	}

	/// <summary>The grid's layout: bands, settings and styles.</summary>
	public class UltraGridLayout
	{
		private readonly UltraGrid grid;
		private readonly AppearanceSlot appearance;
		private DefaultableBoolean captionVisible;
		private UIElementBorderStyle borderStyle;
		private AutoFitStyle autoFitStyle;

		internal UltraGridLayout(UltraGrid grid)
		{
			this.grid = grid;
			Override = new UltraGridOverride();
			Override.Attach(grid);
			Bands = new BandsCollection();
			GroupByBox = new GroupByBox();
			EmptyRowSettings = new EmptyRowSettings();
			ValueLists = new ValueListsCollection();
			ColScrollRegions = new ColScrollRegionsCollection(grid);
			appearance = new AppearanceSlot(grid.ApplyLayout);
			UIElement = new UIElement(null, grid);
			UIElement.HitTest = grid.HitTest;
		}

		public UltraGridOverride Override { get; private set; }
		public BandsCollection Bands { get; private set; }
		public GroupByBox GroupByBox { get; private set; }
		public EmptyRowSettings EmptyRowSettings { get; private set; }
		public ValueListsCollection ValueLists { get; private set; }
		public ColScrollRegionsCollection ColScrollRegions { get; private set; }
		public UIElement UIElement { get; private set; }
		public Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
		public DefaultableBoolean CaptionVisible { get { return captionVisible; } set { captionVisible = value; grid.ApplyLayout(); } }
		public UIElementBorderStyle BorderStyle { get { return borderStyle; } set { borderStyle = value; grid.ApplyLayout(); } }
		public AutoFitStyle AutoFitStyle { get { return autoFitStyle; } set { autoFitStyle = value; grid.ApplyLayout(); } }
		public int MaxColScrollRegions { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public ViewStyleBand ViewStyleBand { get; set; }

		internal Appearance AppearanceOrNull { get { return appearance.HasValue ? appearance.Value : null; } }
	}

	public class UltraGridBand
	{
		internal UltraGridBand(UltraGridLayout layout, UltraGrid grid)
		{
			Layout = layout;
			Columns = new ColumnsCollection();
			Override = new UltraGridOverride();
			Override.Attach(grid);
		}

		public UltraGridLayout Layout { get; private set; }
		public ColumnsCollection Columns { get; private set; }
		public UltraGridOverride Override { get; private set; }
	}

	public sealed class ColumnEnumerator : IEnumerator, IDisposable
	{
		private readonly List<UltraGridColumn> columns;
		private int index = -1;

		internal ColumnEnumerator(List<UltraGridColumn> columns) { this.columns = columns; }

		public UltraGridColumn Current { get { return columns[index]; } }
		object IEnumerator.Current { get { return Current; } }

		public bool MoveNext() { return ++index < columns.Count; }
		public void Reset() { index = -1; }
		public void Dispose() { }
	}

	public class ColumnsCollection : IEnumerable
	{
		internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();

		public int Count { get { return List.Count; } }
		public UltraGridColumn this[int index] { get { return List[index]; } }

		public UltraGridColumn this[string key] {
			get {
				UltraGridColumn column = List.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
				if (column == null) throw new ArgumentException("Key not found: " + key, "key");
				return column;
			}
		}

		public ColumnEnumerator GetEnumerator() { return new ColumnEnumerator(List); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public abstract class HeaderBase
	{
		public abstract string Caption { get; set; }
		public abstract Appearance Appearance { get; set; }
		public abstract int VisiblePosition { get; set; }
	}

	public class ColumnHeader : HeaderBase
	{
		private readonly AppearanceSlot appearance;

		internal ColumnHeader(UltraGridColumn column)
		{
			Column = column;
			appearance = new AppearanceSlot(column.ApplyStyle);
		}

		public UltraGridColumn Column { get; private set; }
		public override string Caption { get { return Column.Col.HeaderText; } set { Column.Col.HeaderText = value; } }
		public override Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

		public override int VisiblePosition {
			get { return Column.Col.DisplayIndex; }
			set { Column.Grid.Internal(() => Column.Col.DisplayIndex = Math.Max(0, Math.Min(value, Column.Grid.View.Columns.Count - 1))); }
		}

		internal Appearance AppearanceOrNull { get { return appearance.HasValue ? appearance.Value : null; } }
	}

	/// <summary>A column of the band, shown by a DataGridView column.</summary>
	public class UltraGridColumn
	{
		private readonly AppearanceSlot cellAppearance;
		private Activation activation;
		private ValueList valueList;
		private SortIndicator sortIndicator;
		private DefaultableBoolean cellMultiLine;
		private CellClickAction cellClickAction;
		internal DataGridViewColumn Col;
		internal readonly UltraGrid Grid;

		internal UltraGridColumn(UltraGrid grid, UltraGridBand band, DataGridViewColumn col, Type dataType)
		{
			Grid = grid;
			Band = band;
			Col = col;
			DataType = dataType ?? typeof(object);
			Header = new ColumnHeader(this);
			cellAppearance = new AppearanceSlot(ApplyStyle);
		}

		public UltraGridBand Band { get; private set; }
		public ColumnHeader Header { get; private set; }
		public string Key { get { return Col.DataPropertyName != "" ? Col.DataPropertyName : Col.Name; } }
		public Type DataType { get; private set; }
		public object MinValue { get; set; }
		public object MaxValue { get; set; }
		public Infragistics.Win.AutoCompleteMode AutoCompleteMode { get; set; }
		public Appearance CellAppearance { get { return cellAppearance.Value; } set { cellAppearance.Value = value; } }
		public bool Hidden { get { return !Col.Visible; } set { Col.Visible = !value; } }
		public int Width { get { return Col.Width; } set { Col.Width = Math.Max(value, Col.MinimumWidth); } }
		public string Format { get { return Col.DefaultCellStyle.Format; } set { Col.DefaultCellStyle.Format = value; } }
		public CellClickAction CellClickAction { get { return cellClickAction; } set { cellClickAction = value; } }

		public Activation CellActivation { get { return activation; } set { activation = value; ApplyStyle(); } }
		public DefaultableBoolean CellMultiLine { get { return cellMultiLine; } set { cellMultiLine = value; ApplyStyle(); } }
		public ValueList ValueList { get { return valueList; } set { valueList = value; if (Col.DataGridView != null) Col.DataGridView.InvalidateColumn(Col.Index); } }
		/// <summary>
		/// Style, the mask settings and AutoCompleteMode are only stored, while Infragistics picks
		/// the cell editor and input mask from them.
		/// </summary>
		public ColumnStyle Style { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDataMode { get; set; }
		public string MaskInput { get; set; }
		public IFormatProvider FormatInfo { get { return Col.DefaultCellStyle.FormatProvider; } set { Col.DefaultCellStyle.FormatProvider = value; } }

		public SortIndicator SortIndicator {
			get { return sortIndicator; }
			set {
				sortIndicator = value;
				if ((value == SortIndicator.Ascending || value == SortIndicator.Descending) && Col.DataGridView != null && Col.DataGridView.DataSource != null) {
					// A source the DataGridView cannot sort is left unsorted without an error,
					// whereas Infragistics sorts the rows itself whatever the source.
					try { Col.DataGridView.Sort(Col, value == SortIndicator.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending); }
					catch (InvalidOperationException) { }
				}
			}
		}

		public void PerformAutoResize(PerformAutoSizeType type) { PerformAutoResize(type, true); }

		public void PerformAutoResize(PerformAutoSizeType type, bool includeHeader)
		{
			if (Col.DataGridView == null || !Col.Visible) return;
			Col.DataGridView.AutoResizeColumn(Col.Index, type == PerformAutoSizeType.VisibleRows
				? (includeHeader ? DataGridViewAutoSizeColumnMode.DisplayedCells : DataGridViewAutoSizeColumnMode.DisplayedCellsExceptHeader)
				: (includeHeader ? DataGridViewAutoSizeColumnMode.AllCells : DataGridViewAutoSizeColumnMode.AllCellsExceptHeader));
		}

		internal Appearance CellAppearanceOrNull { get { return cellAppearance.HasValue ? cellAppearance.Value : null; } }

		internal bool ReadOnly { get { return activation != Activation.AllowEdit; } }

		internal void ApplyStyle()
		{
			if (Col == null) return;
			if (Col.ReadOnly != ReadOnly) {
				try { Col.ReadOnly = ReadOnly; }
				catch (InvalidOperationException) { }
			}
			DataGridViewCellStyle s = Col.DefaultCellStyle;
			Appearance a = CellAppearanceOrNull;
			if (a != null) {
				if (!a.BackColor.IsEmpty) s.BackColor = a.BackColor;
				if (!a.ForeColor.IsEmpty) s.ForeColor = a.ForeColor;
				if (a.TextHAlign != HAlign.Default || a.TextVAlign != VAlign.Default) s.Alignment = a.CellAlignment();
			}
			if (activation == Activation.Disabled) s.ForeColor = SystemColors.GrayText;
			s.WrapMode = cellMultiLine == DefaultableBoolean.True ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
			Appearance h = Header.AppearanceOrNull;
			if (h != null) {
				if (!h.BackColor.IsEmpty) Col.HeaderCell.Style.BackColor = h.BackColor;
				if (!h.ForeColor.IsEmpty) Col.HeaderCell.Style.ForeColor = h.ForeColor;
				if (h.TextHAlign != HAlign.Default || h.TextVAlign != VAlign.Default) Col.HeaderCell.Style.Alignment = h.CellAlignment();
			}
		}
	}

	public class UltraGridCell
	{
		internal UltraGridCell(UltraGridRow row, UltraGridColumn column) { Row = row; Column = column; }

		public UltraGridRow Row { get; private set; }
		public UltraGridColumn Column { get; private set; }

		internal DataGridViewCell ViewCell { get { return Row.ViewRow.Cells[Column.Col.Index]; } }

		public object Value {
			get { return ViewCell.Value; }
			set { ViewCell.Value = value; }
		}

		/// <summary>The cell's own style; its image is drawn in the cell.</summary>
		public Appearance Appearance {
			// Only this appearance's Picture is drawn, in PaintCell; its colours and alignment are
			// never applied to the cell, unlike in Infragistics.
			get {
				DataGridViewCell cell = ViewCell;
				Appearance a = cell.Tag as Appearance;
				if (a == null) {
					cell.Tag = a = new Appearance();
					a.Changed += (s, e) => { if (cell.DataGridView != null) cell.DataGridView.InvalidateCell(cell); };
				}
				return a;
			}
		}
	}

	public class CellsCollection : IEnumerable
	{
		private readonly UltraGridRow row;

		internal CellsCollection(UltraGridRow row) { this.row = row; }

		public int Count { get { return row.Grid.Columns.Count; } }
		public UltraGridCell this[int index] { get { return new UltraGridCell(row, row.Grid.Columns[index]); } }
		public UltraGridCell this[string key] { get { return new UltraGridCell(row, row.Grid.Band.Columns[key]); } }
		public UltraGridCell this[UltraGridColumn column] { get { return new UltraGridCell(row, column); } }

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < Count; i++) yield return this[i];
		}
	}

	public class UltraGridRow
	{
		private bool hidden;
		internal readonly UltraGrid Grid;
		internal readonly DataGridViewRow ViewRow;
		internal bool Filtered;

		internal UltraGridRow(UltraGrid grid, DataGridViewRow row)
		{
			Grid = grid;
			ViewRow = row;
			Cells = new CellsCollection(this);
		}

		public CellsCollection Cells { get; private set; }
		public int Index { get { return ViewRow.Index; } }
		public object ListObject { get { return ViewRow.DataBoundItem; } }
		public bool IsUnmodifiedTemplateAddRow { get { return ViewRow.IsNewRow; } }
		public bool Hidden { get { return hidden; } set { hidden = value; Grid.UpdateVisibility(this); } }
		public bool Selected { get { return ViewRow.Selected; } set { ViewRow.Selected = value; } }
		public int Height { get { return ViewRow.Height; } set { ViewRow.Height = value; } }

		/// <summary>Removes the row's object from the data source after BeforeRowsDeleted.</summary>
		public bool Delete(bool displayPrompt) { return Grid.DeleteRows(new[] { this }, displayPrompt); }
	}

	public class RowsCollection : IEnumerable
	{
		private readonly UltraGrid grid;

		internal RowsCollection(UltraGrid grid) { this.grid = grid; }

		public int Count {
			get { int n = grid.View.Rows.Count; return n > 0 && grid.View.Rows[n - 1].IsNewRow ? n - 1 : n; }
		}
		public UltraGridRow this[int index] { get { if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index"); return grid.Wrap(grid.View.Rows[index]); } }
		public UltraGridBand Band { get { return grid.Band; } }

		public UltraGridRow[] All {
			get {
				UltraGridRow[] rows = new UltraGridRow[Count];
				for (int i = 0; i < rows.Length; i++) rows[i] = this[i];
				return rows;
			}
		}

		public void Refresh(RefreshRow action)
		{
			if (action == RefreshRow.FireInitializeRow) grid.FireInitializeRows(true);
			if (action == RefreshRow.ReloadData) grid.ReloadData();
			grid.View.Invalidate();
		}

		public IEnumerator GetEnumerator() { return ((IEnumerable)All).GetEnumerator(); }
	}

	public class SelectedRowsCollection : IEnumerable
	{
		private readonly UltraGrid grid;

		internal SelectedRowsCollection(UltraGrid grid) { this.grid = grid; }

		private List<UltraGridRow> Rows {
			get {
				List<UltraGridRow> rows = new List<UltraGridRow>();
				foreach (DataGridViewRow r in grid.View.SelectedRows) if (!r.IsNewRow) rows.Add(grid.Wrap(r));
				rows.Sort((a, b) => a.Index.CompareTo(b.Index));
				return rows;
			}
		}

		public int Count { get { return Rows.Count; } }
		public UltraGridRow this[int index] { get { return Rows[index]; } }

		public void AddRange(UltraGridRow[] rows) { foreach (UltraGridRow row in rows) row.Selected = true; }
		public void Clear() { grid.View.ClearSelection(); }

		public IEnumerator GetEnumerator() { return Rows.GetEnumerator(); }
	}

	/// <summary>
	/// Only selected rows can be read here, while Infragistics also exposes selected cells and
	/// columns.
	/// </summary>
	public class Selected
	{
		internal Selected(UltraGrid grid) { Rows = new SelectedRowsCollection(grid); }
		public SelectedRowsCollection Rows { get; private set; }
	}

	public abstract class UltraGridBase : Control
	{
		public abstract UltraGridRow ActiveRow { get; set; }
	}

	/// <summary>The grid control: a DataGridView bound to the DataSource, with an optional caption
	/// and filter row above it.</summary>
	public class UltraGrid : UltraGridBase, ISupportInitialize
	{
		internal readonly DataGridView View = new DataGridView();
		private readonly Label caption = new Label();
		private readonly Panel filterBar = new Panel();
		private readonly Dictionary<DataGridViewRow, UltraGridRow> rows = new Dictionary<DataGridViewRow, UltraGridRow>();
		private readonly Dictionary<UltraGridColumn, TextBox> filters = new Dictionary<UltraGridColumn, TextBox>();
		private object dataSource;
		/// <summary>
		/// The stub has no DataMember property, so binding always uses the empty member, while
		/// Infragistics lets the caller pick a member of the data source.
		/// </summary>
		private readonly string dataMember = string.Empty;
		private int internalChange, initializing;
		private bool colPosPending;
		private int lastActiveRow = -1;
		private ComboBox listEditor;
		private Control textEditor;

		public UltraGrid()
		{
			DisplayLayout = new UltraGridLayout(this);
			Selected = new Selected(this);
			Rows = new RowsCollection(this);
			View.Dock = DockStyle.Fill;
			View.BindingContext = new BindingContext();
			View.AutoGenerateColumns = false;
			View.BackgroundColor = SystemColors.Window;
			View.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			View.AllowUserToAddRows = false;
			caption.Dock = DockStyle.Top;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			caption.BackColor = SystemColors.ActiveCaption;
			caption.ForeColor = SystemColors.ActiveCaptionText;
			caption.Visible = false;
			filterBar.Dock = DockStyle.Top;
			filterBar.Height = 22;
			filterBar.Visible = false;
			Controls.Add(View);
			Controls.Add(filterBar);
			Controls.Add(caption);
			HookView();
		}

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event AfterColPosChangedEventHandler AfterColPosChanged;
		public event AfterRowFilterChangedEventHandler AfterRowFilterChanged;
		public event AfterSelectChangeEventHandler AfterSelectChange;
		public event DoubleClickRowEventHandler DoubleClickRow;
		public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;
		public event EventHandler AfterRowsDeleted;
		public event CellEventHandler CellChange;
		public event CellEventHandler AfterCellUpdate;
		public event CellEventHandler AfterCellListCloseUp;
		public event ErrorEventHandler Error;
		public event EventHandler AfterRowActivate;
		public event BeforeUltraGridPerformActionEventHandler BeforePerformAction;

		public UltraGridLayout DisplayLayout { get; private set; }
		public RowsCollection Rows { get; private set; }
		public Selected Selected { get; private set; }
		public DefaultableBoolean UseFlatMode { get; set; }

		public object DataSource {
			get { return dataSource; }
			set { dataSource = value; Bind(); }
		}

		public override UltraGridRow ActiveRow {
			get {
				DataGridViewRow r = View.CurrentRow;
				return r == null || r.Index < 0 ? null : Wrap(r);
			}
			set {
				if (value == null) { EndEditSafe(); View.CurrentCell = null; return; }
				DataGridViewCell cell = View.CurrentCell != null && View.CurrentCell.RowIndex == value.Index && View.CurrentCell.Visible ? View.CurrentCell : FirstVisibleCell(value.ViewRow);
				if (cell != null) View.CurrentCell = cell;
			}
		}

		public UltraGridCell ActiveCell {
			get {
				DataGridViewCell c = View.CurrentCell;
				UltraGridColumn column = c == null ? null : ColumnOf(c.ColumnIndex);
				return column == null || c.RowIndex < 0 ? null : new UltraGridCell(Wrap(View.Rows[c.RowIndex]), column);
			}
		}

		public override string Text { get { return base.Text; } set { base.Text = value; caption.Text = value; } }

		internal UltraGridBand Band { get { return DisplayLayout.Bands.Count == 0 ? null : DisplayLayout.Bands[0]; } }
		internal List<UltraGridColumn> Columns { get { return Band == null ? new List<UltraGridColumn>() : Band.Columns.List; } }

		internal UltraGridRow Wrap(DataGridViewRow r)
		{
			UltraGridRow row;
			if (!rows.TryGetValue(r, out row)) rows[r] = row = new UltraGridRow(this, r);
			return row;
		}

		internal UltraGridColumn ColumnOf(int viewIndex)
		{
			if (viewIndex < 0) return null;
			return Columns.Find(c => c.Col.Index == viewIndex);
		}

		internal void Internal(Action action)
		{
			internalChange++;
			try { action(); }
			finally { internalChange--; }
		}

		/// <summary>Carries out an action of the grid; returns false where it could not.</summary>
		public bool PerformAction(UltraGridAction action) { return PerformAction(action, false, false); }

		public bool PerformAction(UltraGridAction action, bool shift, bool control)
		{
			BeforeUltraGridPerformActionEventArgs before = new BeforeUltraGridPerformActionEventArgs(action);
			if (BeforePerformAction != null) BeforePerformAction(this, before);
			if (before.Cancel) return false;
			switch (action) {
				case UltraGridAction.ExitEditMode:
					return EndEditSafe();
				case UltraGridAction.CommitRow:
					if (!EndEditSafe()) return false;
					if (dataSource != null) View.BindingContext[dataSource, dataMember].EndCurrentEdit();
					return true;
				case UltraGridAction.CopyWithHeaders:
					View.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
					DataObject data = View.GetClipboardContent();
					if (data == null) return false;
					try { Clipboard.SetDataObject(data, true); return true; }
					catch (Exception) { return false; }
				case UltraGridAction.Paste:
					return Paste();
			}
			return false;
		}

		private bool EndEditSafe()
		{
			if (!View.IsCurrentCellInEditMode) return true;
			View.CommitEdit(DataGridViewDataErrorContexts.Commit);
			return View.EndEdit();
		}

		private bool Paste()
		{
			string text;
			try { text = Clipboard.GetText(); }
			catch (Exception) { return false; }
			if (string.IsNullOrEmpty(text) || View.CurrentCell == null) return false;
			int rowIndex = View.CurrentCell.RowIndex;
			foreach (string line in text.TrimEnd('\r', '\n').Split('\n')) {
				if (rowIndex >= Rows.Count) break;
				int col = View.CurrentCell.ColumnIndex;
				foreach (string value in line.TrimEnd('\r').Split('\t')) {
					if (col >= View.Columns.Count) break;
					DataGridViewCell cell = View.Rows[rowIndex].Cells[col++];
					if (cell.ReadOnly) continue;
					try { cell.Value = cell.ValueType != null && cell.ValueType != typeof(object) ? TypeDescriptor.GetConverter(cell.ValueType).ConvertFromString(value) : value; }
					catch (Exception ex) { RaiseError(ex.Message); }
				}
				rowIndex++;
			}
			return true;
		}

		private DataGridViewCell FirstVisibleCell(DataGridViewRow r)
		{
			if (!r.Visible) return null;
			DataGridViewColumn first = null;
			foreach (DataGridViewColumn c in View.Columns) if (c.Visible && (first == null || c.DisplayIndex < first.DisplayIndex)) first = c;
			return first == null ? null : r.Cells[first.Index];
		}

		private void Bind()
		{
			initializing++;
			try {
				rows.Clear();
				View.DataSource = null;
				View.Columns.Clear();
				DisplayLayout.Bands.Bands.Clear();
				if (dataSource != null) {
					View.DataMember = dataMember;
					View.DataSource = dataSource;
					UltraGridBand band = new UltraGridBand(DisplayLayout, this);
					// The grid makes the columns itself: the DataGridView drops and remakes the ones it generates
					// whenever it rebinds (as it does once its handle is made), and the band's settings with them.
					foreach (PropertyDescriptor p in View.BindingContext[dataSource, dataMember].GetItemProperties()) {
						// Collection-typed properties are skipped, so the grid shows one flat
						// band, while Infragistics shows such properties as child bands under each
						// row.
						if (!p.IsBrowsable || typeof(ICollection).IsAssignableFrom(p.PropertyType)) continue;
						DataGridViewColumn col = p.PropertyType == typeof(bool) ? new DataGridViewCheckBoxColumn()
							: typeof(Image).IsAssignableFrom(p.PropertyType) ? (DataGridViewColumn)new DataGridViewImageColumn() : new DataGridViewTextBoxColumn();
						col.Name = col.DataPropertyName = p.Name;
						col.HeaderText = p.DisplayName;
						col.ValueType = p.PropertyType;
						View.Columns.Add(col);
						band.Columns.List.Add(new UltraGridColumn(this, band, col, p.PropertyType));
					}
					DisplayLayout.Bands.Bands.Add(band);
				}
				ApplyLayout();
			}
			finally { initializing--; }
			if (dataSource != null && InitializeLayout != null) InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
			ApplyLayout();
			BuildFilterBar();
			FireInitializeRows(false);
			lastActiveRow = View.CurrentCell == null ? -1 : View.CurrentCell.RowIndex;
		}

		internal void ReloadData()
		{
			if (dataSource != null) ((CurrencyManager)View.BindingContext[dataSource, dataMember]).Refresh();
		}

		internal void FireInitializeRows(bool reInitialize)
		{
			if (InitializeRow == null) return;
			// The reInitialize argument is ignored and the event args carry no ReInitialize flag,
			// which Infragistics sets when a row is initialized again.
			foreach (UltraGridRow row in Rows.All) InitializeRow(this, new InitializeRowEventArgs(row));
		}

		/// <summary>Edits a cell of a value list column in a drop-down list over the cell.</summary>
		private void ShowList(UltraGridColumn column, int rowIndex)
		{
			CloseList();
			Rectangle r = View.GetCellDisplayRectangle(column.Col.Index, rowIndex, false);
			if (r.Width <= 0) return;
			ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Bounds = r };
			foreach (ValueListItem item in column.ValueList.ValueListItems) box.Items.Add(item);
			box.SelectedItem = column.ValueList.ValueListItems.Find(View.Rows[rowIndex].Cells[column.Col.Index].Value);
			box.SelectedIndexChanged += (s, e) => {
				ValueListItem item = box.SelectedItem as ValueListItem;
				if (item == null) return;
				object value = item.DataValue;
				try { if (value != null && column.DataType != typeof(object)) value = System.Convert.ChangeType(value, System.Nullable.GetUnderlyingType(column.DataType) ?? column.DataType, CultureInfo.CurrentCulture); }
				catch (Exception ex) { RaiseError("Unable to update the data value: " + ex.Message); return; }
				View.Rows[rowIndex].Cells[column.Col.Index].Value = value;
			};
			box.DropDownClosed += (s, e) => {
				CellEventArgs args = CellArgs(rowIndex, column.Col.Index);
				if (args != null && AfterCellListCloseUp != null) AfterCellListCloseUp(this, args);
				if (IsHandleCreated) BeginInvoke((Action)CloseList);
			};
			box.Leave += (s, e) => { if (IsHandleCreated) BeginInvoke((Action)CloseList); };
			listEditor = box;
			View.Controls.Add(box);
			box.Focus();
			box.DroppedDown = true;
		}

		private void CloseList()
		{
			if (listEditor == null) return;
			ComboBox box = listEditor;
			listEditor = null;
			box.Dispose();
		}

		internal void OnLayoutAppearanceChanged(object sender, EventArgs e) { ApplyLayout(); }

		private T Setting<T>(Func<UltraGridOverride, T> get, string name)
		{
			UltraGridBand band = Band;
			// A band value counts as set once it has been assigned, even to Default, and then
			// hides the layout's value. Infragistics falls back to the layout when the band's
			// value is Default.
			if (band != null && band.Override.Has(name)) return get(band.Override);
			return get(DisplayLayout.Override);
		}

		/// <summary>Maps the layout's settings onto the DataGridView.</summary>
		internal void ApplyLayout()
		{
			if (DisplayLayout == null) return;
			UltraGridLayout layout = DisplayLayout;
			AllowAddNew addNew = Setting(o => o.AllowAddNew, "AllowAddNew");
			// Every add-new mode other than Default and No gives the DataGridView's own new row at
			// the bottom. So TemplateOnTop and FixedAddRowOnTop still add at the bottom here,
			// unlike Infragistics, which puts those rows on top.
			View.AllowUserToAddRows = addNew != AllowAddNew.Default && addNew != AllowAddNew.No && dataSource != null && Setting(o => o.AllowUpdate, "AllowUpdate") != DefaultableBoolean.False;
			View.AllowUserToDeleteRows = Setting(o => o.AllowDelete, "AllowDelete") != DefaultableBoolean.False;
			View.ReadOnly = Setting(o => o.AllowUpdate, "AllowUpdate") == DefaultableBoolean.False;
			View.AllowUserToOrderColumns = Setting(o => o.AllowColMoving, "AllowColMoving") != AllowColMoving.NotAllowed;
			View.AllowUserToResizeColumns = Setting(o => o.AllowColSizing, "AllowColSizing") != AllowColSizing.None;
			View.AllowUserToResizeRows = Setting(o => o.RowSizing, "RowSizing") != RowSizing.Fixed;
			View.RowHeadersVisible = Setting(o => o.RowSelectors, "RowSelectors") != DefaultableBoolean.False;
			CellClickAction click = Setting(o => o.CellClickAction, "CellClickAction");
			SelectType rowSelect = Setting(o => o.SelectTypeRow, "SelectTypeRow");
			View.SelectionMode = click == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.RowHeaderSelect;
			View.MultiSelect = rowSelect != SelectType.Single && rowSelect != SelectType.None;
			HeaderClickAction header = Setting(o => o.HeaderClickAction, "HeaderClickAction");
			foreach (DataGridViewColumn c in View.Columns) {
				// SortMulti acts like SortSingle, since the DataGridView sorts by one column only,
				// while Infragistics sorts by several columns when the user holds Ctrl.
				c.SortMode = header == HeaderClickAction.SortSingle || header == HeaderClickAction.SortMulti ? DataGridViewColumnSortMode.Automatic
					: header == HeaderClickAction.ExternalSortSingle || header == HeaderClickAction.ExternalSortMulti ? DataGridViewColumnSortMode.Programmatic
					: DataGridViewColumnSortMode.NotSortable;
			}
			int minHeight = Setting(o => o.MinRowHeight, "MinRowHeight");
			if (minHeight > 0) {
				View.RowTemplate.MinimumHeight = Math.Min(minHeight, 65536);
				View.RowTemplate.Height = Math.Max(View.RowTemplate.Height, minHeight);
				foreach (DataGridViewRow r in View.Rows) if (r.Height < minHeight) r.Height = minHeight;
			}
			Appearance cell = Setting(o => o.CellAppearance, "CellAppearance") ?? Setting(o => o.RowAppearance, "RowAppearance");
			if (cell != null) {
				if (!cell.BackColor.IsEmpty) View.DefaultCellStyle.BackColor = cell.BackColor;
				if (!cell.ForeColor.IsEmpty) View.DefaultCellStyle.ForeColor = cell.ForeColor;
			}
			Appearance alternate = Setting(o => o.RowAlternateAppearance, "RowAlternateAppearance");
			if (alternate != null && !alternate.BackColor.IsEmpty) View.AlternatingRowsDefaultCellStyle.BackColor = alternate.BackColor;
			Appearance selected = Setting(o => o.SelectedRowAppearance, "SelectedRowAppearance");
			if (selected != null) {
				if (!selected.BackColor.IsEmpty) View.DefaultCellStyle.SelectionBackColor = selected.BackColor;
				if (!selected.ForeColor.IsEmpty) View.DefaultCellStyle.SelectionForeColor = selected.ForeColor;
			}
			Appearance head = Setting(o => o.HeaderAppearance, "HeaderAppearance");
			if (head != null && (!head.BackColor.IsEmpty || !head.ForeColor.IsEmpty)) {
				View.EnableHeadersVisualStyles = false;
				if (!head.BackColor.IsEmpty) View.ColumnHeadersDefaultCellStyle.BackColor = head.BackColor;
				if (!head.ForeColor.IsEmpty) View.ColumnHeadersDefaultCellStyle.ForeColor = head.ForeColor;
			}
			Appearance back = layout.AppearanceOrNull;
			if (back != null && !back.BackColor.IsEmpty) View.BackgroundColor = back.BackColor;
			View.BorderStyle = layout.BorderStyle == UIElementBorderStyle.None ? BorderStyle.None : BorderStyle.FixedSingle;
			// ExtendLastColumn is treated like None here, while Infragistics widens the last
			// column to fill the free space.
			View.AutoSizeColumnsMode = layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
			caption.Visible = layout.CaptionVisible == DefaultableBoolean.True;
			bool filtering = Setting(o => o.AllowRowFiltering, "AllowRowFiltering") == DefaultableBoolean.True
				&& Setting(o => o.FilterUIType, "FilterUIType") == FilterUIType.FilterRow;
			if (filterBar.Visible != filtering) { filterBar.Visible = filtering; BuildFilterBar(); }
			Appearance filterAppearance = Setting(o => o.FilterRowAppearance, "FilterRowAppearance");
			if (filterAppearance != null && !filterAppearance.BackColor.IsEmpty) foreach (TextBox box in filters.Values) box.BackColor = filterAppearance.BackColor;
			foreach (UltraGridColumn c in Columns) c.ApplyStyle();
		}

		private void BuildFilterBar()
		{
			foreach (TextBox box in filters.Values) box.Dispose();
			filters.Clear();
			if (!filterBar.Visible) return;
			foreach (UltraGridColumn column in Columns) {
				// The filter row is a strip of plain text boxes, one per column, matched against
				// each cell's formatted text. Infragistics gives each filter cell its own operator
				// and a typed operand.
				TextBox box = new TextBox();
				box.BorderStyle = BorderStyle.FixedSingle;
				box.TextChanged += (s, e) => ApplyFilters();
				filters[column] = box;
				filterBar.Controls.Add(box);
			}
			ApplyLayout();
			PlaceFilters();
		}

		private void PlaceFilters()
		{
			if (!filterBar.Visible) return;
			foreach (KeyValuePair<UltraGridColumn, TextBox> pair in filters) {
				DataGridViewColumn col = pair.Key.Col;
				Rectangle r = col.DataGridView == null || !col.Visible ? Rectangle.Empty : View.GetColumnDisplayRectangle(col.Index, false);
				pair.Value.Visible = r.Width > 0;
				if (r.Width > 0) pair.Value.SetBounds(r.X, 0, r.Width, filterBar.Height);
			}
		}

		private void ApplyFilters()
		{
			FilterOperatorDefaultValue op = Setting(o => o.FilterOperatorDefaultValue, "FilterOperatorDefaultValue");
			foreach (UltraGridRow row in Rows.All) {
				bool match = true;
				foreach (KeyValuePair<UltraGridColumn, TextBox> pair in filters) {
					string f = pair.Value.Text;
					if (f.Length == 0) continue;
					object v = row.ViewRow.Cells[pair.Key.Col.Index].FormattedValue;
					string text = v == null ? string.Empty : v.ToString();
					// Like is handled as a plain substring search here, while Infragistics treats
					// the operand as a wildcard pattern.
					match &= op == FilterOperatorDefaultValue.Contains || op == FilterOperatorDefaultValue.Like ? text.IndexOf(f, StringComparison.CurrentCultureIgnoreCase) >= 0
						: op == FilterOperatorDefaultValue.Equals ? string.Equals(text, f, StringComparison.CurrentCultureIgnoreCase)
						: text.StartsWith(f, StringComparison.CurrentCultureIgnoreCase);
				}
				row.Filtered = !match;
				UpdateVisibility(row);
			}
			if (AfterRowFilterChanged != null) AfterRowFilterChanged(this, new AfterRowFilterChangedEventArgs());
		}

		internal void UpdateVisibility(UltraGridRow row)
		{
			bool visible = !row.Hidden && !row.Filtered;
			if (row.ViewRow.Visible == visible) return;
			CurrencyManager cm = dataSource == null ? null : View.BindingContext[dataSource, dataMember] as CurrencyManager;
			if (!visible && cm != null && cm.Position == row.Index) {
				// The current row cannot be hidden: the current position moves to another shown row.
				foreach (DataGridViewRow other in View.Rows) {
					if (other.Index == row.Index || !other.Visible || other.IsNewRow) continue;
					DataGridViewCell cell = FirstVisibleCell(other);
					if (cell != null) View.CurrentCell = cell;
					if (cm.Position == row.Index) cm.Position = other.Index;
					break;
				}
			}
			try { row.ViewRow.Visible = visible; }
			catch (InvalidOperationException) {
				View.CurrentCell = null;
				cm.SuspendBinding();
				try { row.ViewRow.Visible = visible; }
				catch (InvalidOperationException) { }
				finally { cm.ResumeBinding(); }
			}
		}

		/// <summary>Deletes rows from the data source after BeforeRowsDeleted (and the prompt) agree.</summary>
		internal bool DeleteRows(UltraGridRow[] doomed, bool displayPrompt)
		{
			BeforeRowsDeletedEventArgs e = new BeforeRowsDeletedEventArgs(doomed);
			if (BeforeRowsDeleted != null) BeforeRowsDeleted(this, e);
			if (e.Cancel) return false;
			if (displayPrompt && MessageBox.Show(this, string.Format("You have selected {0} row(s) for deletion.\nChoose Yes to delete the row(s) or No to exit.", doomed.Length),
				"Delete Rows", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return false;
			EndEditSafe();
			CurrencyManager cm = (CurrencyManager)View.BindingContext[dataSource, dataMember];
			List<int> indexes = new List<int>();
			foreach (UltraGridRow row in doomed) if (row.Index >= 0 && !row.IsUnmodifiedTemplateAddRow) indexes.Add(row.Index);
			indexes.Sort();
			for (int i = indexes.Count - 1; i >= 0; i--) {
				rows.Remove(View.Rows[indexes[i]]);
				cm.RemoveAt(indexes[i]);
			}
			if (!(cm.List is IBindingList)) cm.Refresh();
			if (AfterRowsDeleted != null) AfterRowsDeleted(this, EventArgs.Empty);
			return true;
		}

		internal UIElement HitTest(Point point)
		{
			Point p = View.PointToClient(PointToScreen(point));
			DataGridView.HitTestInfo hit = View.HitTest(p.X, p.Y);
			UIElement root = DisplayLayout.UIElement;
			UltraGridColumn column = ColumnOf(hit.ColumnIndex);
			if (hit.Type == DataGridViewHitTestType.ColumnHeader && column != null) return new HeaderUIElement(root, column.Header);
			if (hit.RowIndex < 0 || hit.RowIndex >= View.Rows.Count) return root;
			UltraGridRow row = Wrap(View.Rows[hit.RowIndex]);
			UIElement rowElement = new UIElement(root, row);
			if (hit.Type == DataGridViewHitTestType.Cell && column != null) return new UIElement(rowElement, new UltraGridCell(row, column), column);
			return rowElement;
		}

		private void RaiseError(string text)
		{
			ErrorEventArgs e = new ErrorEventArgs(text);
			if (Error != null) Error(this, e);
			// The message box is shown whatever the handler does, while Infragistics lets a
			// handler set Cancel on its Error event args to suppress the dialog.
			MessageBox.Show(this, e.ErrorText, "Data Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private CellEventArgs CellArgs(int rowIndex, int columnIndex)
		{
			UltraGridColumn column = ColumnOf(columnIndex);
			if (column == null || rowIndex < 0 || rowIndex >= View.Rows.Count) return null;
			return new CellEventArgs(new UltraGridCell(Wrap(View.Rows[rowIndex]), column));
		}

		private CellClickAction ClickAction(UltraGridColumn column)
		{
			if (column != null && column.CellClickAction != CellClickAction.Default) return column.CellClickAction;
			return Setting(o => o.CellClickAction, "CellClickAction");
		}

		private static bool OutOfRange(object value, object limit, int sign)
		{
			if (limit == null || value == null || value is DBNull) return false;
			try {
				int c = value is IConvertible && limit is IConvertible && !(value is string)
					? System.Convert.ToDouble(value, CultureInfo.CurrentCulture).CompareTo(System.Convert.ToDouble(limit, CultureInfo.CurrentCulture))
					: ((IComparable)value).CompareTo(limit);
				return c * sign > 0;
			}
			catch (Exception) { return false; }
		}

		private void HookView()
		{
			View.DataError += (s, e) => {
				e.ThrowException = false;
				if ((e.Context & (DataGridViewDataErrorContexts.Parsing | DataGridViewDataErrorContexts.Commit)) == 0) return;
				RaiseError(e.Exception == null ? "Unable to update the data value." : "Unable to update the data value: " + e.Exception.Message);
				e.Cancel = true;
			};
			View.CellValidating += (s, e) => {
				UltraGridColumn column = ColumnOf(e.ColumnIndex);
				if (column == null || !View.IsCurrentCellInEditMode || (column.MinValue == null && column.MaxValue == null)) return;
				object value;
				try {
					value = e.FormattedValue is string && column.DataType != typeof(string)
						? TypeDescriptor.GetConverter(column.DataType).ConvertFromString(null, CultureInfo.CurrentCulture, (string)e.FormattedValue)
						: e.FormattedValue;
				}
				catch (Exception) { return; }
				if (OutOfRange(value, column.MinValue, -1) || OutOfRange(value, column.MaxValue, 1)) {
					RaiseError("Unable to update the data value: the value is out of range.");
					e.Cancel = true;
				}
			};
			View.CellBeginEdit += (s, e) => {
				UltraGridColumn column = ColumnOf(e.ColumnIndex);
				CellClickAction action = ClickAction(column);
				if (column != null && (column.ReadOnly || action == CellClickAction.RowSelect || action == CellClickAction.CellSelect)) e.Cancel = true;
				else if (column != null && column.ValueList != null) { e.Cancel = true; ShowList(column, e.RowIndex); }
			};
			View.CellClick += (s, e) => {
				if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
				UltraGridColumn column = ColumnOf(e.ColumnIndex);
				CellClickAction action = ClickAction(column);
				if (column == null || column.ReadOnly) return;
				if (action == CellClickAction.Edit || action == CellClickAction.EditAndSelectText || action == CellClickAction.Default) View.BeginEdit(action == CellClickAction.EditAndSelectText);
			};
			View.CellDoubleClick += (s, e) => {
				if (e.RowIndex < 0 || e.RowIndex >= View.Rows.Count) return;
				UltraGridColumn column = ColumnOf(e.ColumnIndex);
				if (column != null && column.DataType == typeof(Color) && !column.ReadOnly && !View.ReadOnly) {
					using (ColorDialog dialog = new ColorDialog()) {
						object v = View.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
						if (v is Color) dialog.Color = (Color)v;
						if (dialog.ShowDialog(this) == DialogResult.OK) {
							View.EndEdit();
							View.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = dialog.Color;
						}
					}
				}
				if (DoubleClickRow != null && !View.Rows[e.RowIndex].IsNewRow) DoubleClickRow(this, new DoubleClickRowEventArgs());
			};
			View.CurrentCellDirtyStateChanged += (s, e) => {
				if (!View.IsCurrentCellDirty || View.CurrentCell == null) return;
				CellEventArgs args = CellArgs(View.CurrentCell.RowIndex, View.CurrentCell.ColumnIndex);
				if (args != null && CellChange != null) CellChange(this, args);
			};
			View.CellValueChanged += (s, e) => {
				if (initializing > 0) return;
				CellEventArgs args = CellArgs(e.RowIndex, e.ColumnIndex);
				if (args != null && AfterCellUpdate != null) AfterCellUpdate(this, args);
			};
			View.EditingControlShowing += (s, e) => {
				if (textEditor != null) textEditor.TextChanged -= OnEditorTextChanged;
				textEditor = e.Control;
				textEditor.TextChanged += OnEditorTextChanged;
			};
			View.CellFormatting += (s, e) => {
				UltraGridColumn column = ColumnOf(e.ColumnIndex);
				ValueListItem item = column == null || column.ValueList == null ? null : column.ValueList.ValueListItems.Find(e.Value);
				if (item != null) { e.Value = item.DisplayText; e.FormattingApplied = true; }
			};
			View.CurrentCellChanged += (s, e) => {
				int index = View.CurrentCell == null ? -1 : View.CurrentCell.RowIndex;
				if (index == lastActiveRow || initializing > 0) return;
				lastActiveRow = index;
				if (index >= 0 && AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
			};
			View.SelectionChanged += (s, e) => {
				if (initializing == 0 && AfterSelectChange != null) AfterSelectChange(this, new AfterSelectChangeEventArgs());
			};
			View.UserDeletedRow += (s, e) => { if (AfterRowsDeleted != null) AfterRowsDeleted(this, EventArgs.Empty); };
			View.UserDeletingRow += (s, e) => {
				if (e.Row.IsNewRow) return;
				BeforeRowsDeletedEventArgs args = new BeforeRowsDeletedEventArgs(new[] { Wrap(e.Row) });
				if (BeforeRowsDeleted != null) BeforeRowsDeleted(this, args);
				e.Cancel = args.Cancel;
			};
			View.RowsAdded += (s, e) => {
				if (initializing > 0 || InitializeRow == null) return;
				for (int i = e.RowIndex; i < e.RowIndex + e.RowCount && i < View.Rows.Count; i++) {
					if (!View.Rows[i].IsNewRow) InitializeRow(this, new InitializeRowEventArgs(Wrap(View.Rows[i])));
				}
			};
			View.ColumnDisplayIndexChanged += (s, e) => {
				if (initializing > 0 || internalChange > 0 || colPosPending) return;
				colPosPending = true;
				Action raise = () => {
					colPosPending = false;
					if (AfterColPosChanged != null) AfterColPosChanged(this, new AfterColPosChangedEventArgs());
				};
				if (IsHandleCreated) BeginInvoke(raise); else raise();
				PlaceFilters();
			};
			View.ColumnWidthChanged += (s, e) => PlaceFilters();
			View.ColumnStateChanged += (s, e) => PlaceFilters();
			View.Scroll += (s, e) => PlaceFilters();
			View.Resize += (s, e) => PlaceFilters();
			View.CellPainting += PaintCell;
			View.KeyDown += (s, e) => OnKeyDown(e);
			View.KeyUp += (s, e) => OnKeyUp(e);
			View.KeyPress += (s, e) => OnKeyPress(e);
			View.MouseMove += (s, e) => OnMouseMove(Shift(e));
			View.MouseDown += (s, e) => OnMouseDown(Shift(e));
			View.MouseUp += (s, e) => OnMouseUp(Shift(e));
			View.MouseClick += (s, e) => OnMouseClick(Shift(e));
			View.MouseDoubleClick += (s, e) => OnMouseDoubleClick(Shift(e));
			View.MouseEnter += (s, e) => OnMouseEnter(e);
			View.MouseLeave += (s, e) => OnMouseLeave(e);
			View.Click += (s, e) => OnClick(e);
			View.DoubleClick += (s, e) => OnDoubleClick(e);
		}

		private MouseEventArgs Shift(MouseEventArgs e) { return new MouseEventArgs(e.Button, e.Clicks, e.X + View.Left, e.Y + View.Top, e.Delta); }

		private void OnEditorTextChanged(object sender, EventArgs e)
		{
			if (View.CurrentCell == null || CellChange == null || !View.IsCurrentCellInEditMode) return;
			CellEventArgs args = CellArgs(View.CurrentCell.RowIndex, View.CurrentCell.ColumnIndex);
			if (args != null) CellChange(this, args);
		}

		/// <summary>Draws cell images (cell or column appearance) and colour swatches.</summary>
		private void PaintCell(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
			UltraGridColumn column = ColumnOf(e.ColumnIndex);
			if (column == null) return;
			Appearance cellAppearance = View.Rows[e.RowIndex].Cells[e.ColumnIndex].Tag as Appearance;
			Image image = cellAppearance != null && cellAppearance.Picture != null ? cellAppearance.Picture
				: column.CellAppearanceOrNull != null ? column.CellAppearanceOrNull.Picture : null;
			bool color = e.Value is Color;
			if (image == null && !color) return;
			e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
			Rectangle r = Rectangle.Inflate(e.CellBounds, -2, -2);
			int side = Math.Max(0, r.Height);
			if (color) {
				Rectangle swatch = new Rectangle(r.X, r.Y, Math.Min(side * 2, r.Width), side);
				using (Brush brush = new SolidBrush((Color)e.Value)) e.Graphics.FillRectangle(brush, swatch);
				e.Graphics.DrawRectangle(Pens.Black, swatch);
				r.X += swatch.Width + 3; r.Width -= swatch.Width + 3;
			}
			else if (!(e.Value is Image)) {
				int w = Math.Min(Math.Min(image.Width, side * image.Width / Math.Max(1, image.Height)), r.Width);
				e.Graphics.DrawImage(image, new Rectangle(r.X, r.Y + (r.Height - Math.Min(image.Height, side)) / 2, w, Math.Min(image.Height, side)));
				r.X += w + 3; r.Width -= w + 3;
			}
			string text = color ? ((Color)e.Value).Name : e.FormattedValue as string;
			if (!string.IsNullOrEmpty(text) && r.Width > 0) {
				bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
				TextRenderer.DrawText(e.Graphics, text, e.CellStyle.Font, r, selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor,
					TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
			}
			e.Handled = true;
		}

		public void BeginInit() { initializing++; }

		public void EndInit()
		{
			initializing--;
			ApplyLayout();
		}
	}
}
