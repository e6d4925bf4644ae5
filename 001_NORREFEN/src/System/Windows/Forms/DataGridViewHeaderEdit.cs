/*
 * Extends the grid so that its top-left, column and row header cells can be selected as a set,
 * edited in place, painted as selected and copied to the clipboard. Moving the pointer over the
 * inner area of an editable header arms header editing. The following press and release then build
 * the header selection. A second release on the same single header, or F2 or an editing key, opens
 * an editing control on a panel laid over that header. Ending the edit writes the new text to
 * every selected header through a chain of validating, validated and value-changed events, while
 * Escape or lost focus discards it. The header selection is kept in its own collection next to the
 * grid's cell, row and column selection, and painting, key handling, select-all and clipboard
 * export all read both.
 */
using NORREFEN.Ixdalin.Controls;
using NORREFEN.Ixdalin.Designer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;

namespace System.Windows.Forms
{
	using System.Drawing;

	public class DataGridViewHeaderEdit : DataGridView
	{
		/// <summary>
		/// Hosts the header editing control. It is added to the grid's Controls only while an edit
		/// runs, and the same panel is reused for every edit.
		/// </summary>
		private Panel mHeaderEditingPanel = new Panel();
		/// <summary>
		/// Exactly one of these three kind flags is set per edit, by the private BeginHeaderEdit
		/// overload for that header kind. The editable property setters read them so that switching
		/// one kind off cancels only an edit of that kind.
		/// </summary>
		private bool TopLeftHeaderCellEditing;
		private bool ColumnEditing;
		private bool RowEditing;
		/// <summary>
		/// True from a successful core BeginHeaderEdit until CancelHeaderEdit. Every way into an
		/// edit checks it, so two header edits never nest.
		/// </summary>
		private bool HeaderEditing;
		/// <summary>
		/// Set by OnCellMouseMove while the pointer is over the inner part of an editable header,
		/// and cleared by CantEditHeader. OnMouseUp builds the header selection only while it is
		/// set.
		/// </summary>
		private bool CanEditHeader;
		/// <summary>
		/// Set in OnMouseDown once the hit test lets the press through, and cleared on the left
		/// button's release. While it is set, OnCellMouseMove stops re-evaluating hover state.
		/// </summary>
		private bool IsLeftMouseDown;
		/// <summary>
		/// Raised during a drag (cell enter or leave) or by Ctrl or Shift at release. It tells
		/// OnMouseUp to rebuild the header set from the selected columns and rows instead of
		/// toggling one clicked header. OnMouseUp resets it afterwards.
		/// </summary>
		private bool SeveralHeaderCellsSelected;
		/// <summary>
		/// Filled by SaveSelection and replayed by RestoreSelection. Both stay null until the first
		/// save.
		/// </summary>
		private DataGridViewSelectedHeaderCellCollection SelectedHeaderCellsBackup;
		private DataGridViewSelectedCellCollection SelectedCellsBackup;
		private Control mHeaderEditingControl;
		private DataGridViewHeaderCell mHeaderEditingCell;
		/// <summary>
		/// Cursor cache shared by all instances of the grid, filled lazily by the static properties
		/// below.
		/// </summary>
		private static Cursor mExcelArrowDown;
		private static Cursor mExcelArrowRight;
		private static Cursor mExcelArrowDownRight;
		/// <summary>
		/// OR-ed into a header's font when its column (or, for the next field, its row) holds a
		/// selected cell and no header selection is active.
		/// </summary>
		private FontStyle mColumnHeadersSelectedCellStyle = FontStyle.Bold;
		private FontStyle mRowHeadersSelectedCellStyle = FontStyle.Bold;
		private bool mTopLeftHeaderCellEditable;
		private bool mColumnHeadersEditable;
		private bool mRowHeadersEditable;
		/// <summary>
		/// The header selection, kept apart from the base grid's selection. Entries are header
		/// cells, possibly including TopLeftHeaderCell, and their ColumnIndex and RowIndex identify
		/// where they sit.
		/// </summary>
		private DataGridViewSelectedHeaderCellCollection mSelectedHeaderCells = new DataGridViewSelectedHeaderCellCollection();
		/// <summary>
		/// The X-axis settings shape the editor for column headers and the Y-axis settings the
		/// editor for row headers. The top-left header ignores both.
		/// </summary>
		private ValueObjectTypes mXAxisFormat = ValueObjectTypes.Decimal;
		private bool mXAxisTextFormat;
		/// <summary>
		/// Passed as MaxLength only when the text-box editor is chosen, that is when
		/// XAxisTextFormat is true.
		/// </summary>
		private int mXAxisMaxLength = 32767;
		private string[] mXAxisVerbalValue;
		private ValueObjectTypes mYAxisFormat = ValueObjectTypes.Decimal;
		private bool mYAxisTextFormat;
		private int mYAxisMaxLength = 32767;
		private string[] mYAxisVerbalValue;
		/// <summary>
		/// While true, the three SetSelected*Core overrides drop every selection change, so neither
		/// user input nor the base grid can select anything.
		/// </summary>
		private bool mDisableSelectionMode;
		/// <summary>
		/// When false, a Ctrl+click replaces the existing cell selection instead of adding to it
		/// (see SetSelectedCellCore).
		/// </summary>
		private bool mMultiSelectSelective = true;
		/// <summary>
		/// True once a drag that began in the header area has entered a value cell. Painting then
		/// leaves value cells in their selection colours even though their column or row header is
		/// selected.
		/// </summary>
		private bool mMultiSelectCellsWithHeader;

		public event EventHandler<DataGridViewHeaderCellValidatingEventArgs> HeaderCellValidating;

		public event DataGridViewCellEventHandler HeaderCellValidated;

		public event DataGridViewCellCancelEventHandler HeaderCellValueChanged;

		public event EventHandler<DataGridViewHeaderEditingControlShowingEventArgs> HeaderEditingControlShowing;

		public event DataGridViewCellCancelEventHandler HeaderCellBeginEdit;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Panel HeaderEditingPanel
		{
			get
			{
				return mHeaderEditingPanel;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Control HeaderEditingControl
		{
			get
			{
				return mHeaderEditingControl;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DataGridViewHeaderCell HeaderEditingCell
		{
			get
			{
				return mHeaderEditingCell;
			}
		}

		public bool IsHeaderEditing
		{
			get
			{
				return HeaderEditing;
			}
		}

		public static Cursor ExcelArrowDown
		{
			get
			{
				// The cursor is built from embedded resource bytes on first access and kept for
				// the life of the process.
				if (mExcelArrowDown == null)
				{
					MemoryStream memoryStream = new MemoryStream(NORREFEN.Ixdalin.Controls.Properties.Resources.ExcelArrowDown);
					mExcelArrowDown = new Cursor(memoryStream);
					memoryStream.Close();
					memoryStream.Dispose();
				}
				return mExcelArrowDown;
			}
		}

		public static Cursor ExcelArrowRight
		{
			get
			{
				if (mExcelArrowRight == null)
				{
					MemoryStream memoryStream = new MemoryStream(NORREFEN.Ixdalin.Controls.Properties.Resources.ExcelArrowRight);
					mExcelArrowRight = new Cursor(memoryStream);
					memoryStream.Close();
					memoryStream.Dispose();
				}
				return mExcelArrowRight;
			}
		}

		public static Cursor ExcelArrowDownRight
		{
			get
			{
				if (mExcelArrowDownRight == null)
				{
					MemoryStream memoryStream = new MemoryStream(NORREFEN.Ixdalin.Controls.Properties.Resources.ExcelArrowDownRight);
					mExcelArrowDownRight = new Cursor(memoryStream);
					memoryStream.Close();
					memoryStream.Dispose();
				}
				return mExcelArrowDownRight;
			}
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the TopLeftHeaderCell is editable.")]
		public bool TopLeftHeaderCellEditable
		{
			get
			{
				return mTopLeftHeaderCellEditable;
			}
			set
			{
				if (mTopLeftHeaderCellEditable != value)
				{
					// Switching editing off resets the hover state and cursor, drops the header
					// selection and cancels a running edit of this kind only. Switching it on
					// changes nothing else until the next mouse move.
					mTopLeftHeaderCellEditable = value;
					if (!mTopLeftHeaderCellEditable)
					{
						CantEditHeader();
						mSelectedHeaderCells.Clear();
						if (TopLeftHeaderCellEditing)
						{
							CancelHeaderEdit();
						}
						Invalidate();
					}
				}
			}
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the column headers are editable.")]
		public bool ColumnHeadersEditable
		{
			get
			{
				return mColumnHeadersEditable;
			}
			set
			{
				if (mColumnHeadersEditable != value)
				{
					// Same pattern as TopLeftHeaderCellEditable, but it cancels only when a column
					// header is being edited.
					mColumnHeadersEditable = value;
					if (!mColumnHeadersEditable)
					{
						CantEditHeader();
						mSelectedHeaderCells.Clear();
						if (ColumnEditing)
						{
							CancelHeaderEdit();
						}
						Invalidate();
					}
				}
			}
		}

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Gets or sets a value indicating whether the row headers are editable.")]
		public bool RowHeadersEditable
		{
			get
			{
				return mRowHeadersEditable;
			}
			set
			{
				if (mRowHeadersEditable != value)
				{
					// Same pattern as above, but it cancels only when a row header is being
					// edited.
					mRowHeadersEditable = value;
					if (!mRowHeadersEditable)
					{
						CantEditHeader();
						mSelectedHeaderCells.Clear();
						if (RowEditing)
						{
							CancelHeaderEdit();
						}
						Invalidate();
					}
				}
			}
		}

		[DefaultValue(typeof(FontStyle), "Bold")]
		[Category("Appearance")]
		[Description("Gets or sets the font style of a column header if the column contains a selected cell.")]
		public FontStyle ColumnHeadersSelectedCellStyle
		{
			get
			{
				return mColumnHeadersSelectedCellStyle;
			}
			set
			{
				if (mColumnHeadersSelectedCellStyle != value)
				{
					// Repaint is needed because the style is applied during cell painting, not
					// stored on the header cells.
					mColumnHeadersSelectedCellStyle = value;
					Invalidate();
				}
			}
		}

		[DefaultValue(typeof(FontStyle), "Bold")]
		[Category("Appearance")]
		[Description("Gets or sets the font style of a row header if the row contains a selected cell.")]
		public FontStyle RowHeadersSelectedCellStyle
		{
			get
			{
				return mRowHeadersSelectedCellStyle;
			}
			set
			{
				if (mRowHeadersSelectedCellStyle != value)
				{
					mRowHeadersSelectedCellStyle = value;
					Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DataGridViewSelectedHeaderCellCollection SelectedHeaderCells
		{
			get
			{
				// The live collection is returned, so callers that add or remove entries change
				// what is painted, copied and edited.
				return mSelectedHeaderCells;
			}
		}

		public ValueObjectTypes XAxisFormat
		{
			get
			{
				return mXAxisFormat;
			}
			set
			{
				// Together with XAxisTextFormat and XAxisVerbalValue, this decides which editor
				// CreateHeaderEditingControl builds for a column header.
				mXAxisFormat = value;
			}
		}

		[DefaultValue(false)]
		public bool XAxisTextFormat
		{
			get
			{
				return mXAxisTextFormat;
			}
			set
			{
				mXAxisTextFormat = value;
			}
		}

		[DefaultValue(32767)]
		public int XAxisMaxLength
		{
			get
			{
				return mXAxisMaxLength;
			}
			set
			{
				mXAxisMaxLength = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string[] XAxisVerbalValue
		{
			get
			{
				return mXAxisVerbalValue;
			}
			set
			{
				// The array becomes the drop-down items of the combo editor. It is used only when
				// the matching format is CusEnum and text format is off.
				mXAxisVerbalValue = value;
			}
		}

		public ValueObjectTypes YAxisFormat
		{
			get
			{
				return mYAxisFormat;
			}
			set
			{
				mYAxisFormat = value;
			}
		}

		[DefaultValue(false)]
		public bool YAxisTextFormat
		{
			get
			{
				return mYAxisTextFormat;
			}
			set
			{
				mYAxisTextFormat = value;
			}
		}

		[DefaultValue(32767)]
		public int YAxisMaxLength
		{
			get
			{
				return mYAxisMaxLength;
			}
			set
			{
				mYAxisMaxLength = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] YAxisVerbalValue
		{
			get
			{
				return mYAxisVerbalValue;
			}
			set
			{
				mYAxisVerbalValue = value;
			}
		}

		[DefaultValue(false)]
		public bool DisableSelectionMode
		{
			get
			{
				return mDisableSelectionMode;
			}
			set
			{
				// This calls the class's own ClearSelection, which also empties the header set.
				// The flag is set afterwards, so the clearing itself is not blocked by the Core
				// overrides.
				if (value)
				{
					ClearSelection();
				}
				mDisableSelectionMode = value;
			}
		}

		public bool MultiSelectCellsWithHeader
		{
			get
			{
				// Read-only for callers. It is set during drags in OnCellMouseEnter and reset on
				// mouse down and on grid key handling.
				return mMultiSelectCellsWithHeader;
			}
		}

		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether a selective multi select (Keys.Control) is possible.")]
		[Category("Behavior")]
		public bool MultiSelectSelective
		{
			get
			{
				return mMultiSelectSelective;
			}
			set
			{
				if (mMultiSelectSelective != value)
				{
					// Read by SetSelectedCellCore on each selection change, so a new value takes
					// effect on the next click.
					mMultiSelectSelective = value;
				}
			}
		}

		public DataGridViewHeaderEdit()
		{
			// Header visual styles are turned off so that the colours and fonts set in
			// OnCellPainting take effect on header cells.
			DoubleBuffered = true;
			EnableHeadersVisualStyles = false;
		}

		protected override void Dispose(bool disposing)
		{
			// A running edit is cancelled before the panel is disposed. This detaches the editing
			// control and unhooks its LostFocus handler first. The control is then disposed
			// separately, since CancelHeaderEdit only removes it.
			if (disposing)
			{
				if (mSelectedHeaderCells != null)
				{
					mSelectedHeaderCells.Clear();
					mSelectedHeaderCells = null;
				}
				if (mHeaderEditingPanel != null)
				{
					if (HeaderEditing)
					{
						CancelHeaderEdit();
					}
					mHeaderEditingPanel.Dispose();
					mHeaderEditingPanel = null;
				}
				if (mHeaderEditingControl != null)
				{
					mHeaderEditingControl.Dispose();
					mHeaderEditingControl = null;
				}
			}
			base.Dispose(disposing);
		}

		protected override void SetSelectedCellCore(int columnIndex, int rowIndex, bool selected)
		{
			if (!mDisableSelectionMode)
			{
				// Only when selective multi-select is off: a Ctrl+click that selects a cell while
				// one or more are already selected first clears the old selection. For example,
				// with cell (1,1) selected, Ctrl+click on (3,3) leaves only (3,3) selected.
				if (MultiSelect && !mMultiSelectSelective && (Control.ModifierKeys & Keys.Control) == Keys.Control && selected && SelectedCells.Count >= 1)
				{
					base.ClearSelection();
				}
				base.SetSelectedCellCore(columnIndex, rowIndex, selected);
			}
		}

		protected override void SetSelectedColumnCore(int columnIndex, bool selected)
		{
			// Column and row selection are blocked the same way as cells while
			// DisableSelectionMode is on.
			if (!mDisableSelectionMode)
			{
				base.SetSelectedColumnCore(columnIndex, selected);
			}
		}

		protected override void SetSelectedRowCore(int rowIndex, bool selected)
		{
			if (!mDisableSelectionMode)
			{
				base.SetSelectedRowCore(rowIndex, selected);
			}
		}

		protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
		{
			// The first branch runs while a header press is under way or any header is selected.
			// In that case the headers carry the selection look. Otherwise the second branch only
			// emboldens headers whose column or row holds a selected cell.
			if ((CanEditHeader && IsLeftMouseDown) || mSelectedHeaderCells.Count > 0)
			{
				// Header cells, the top-left one included (-1,-1), found in the header set are
				// painted with the selection colours.
				if (e.ColumnIndex < 0 || e.RowIndex < 0)
				{
					foreach (DataGridViewHeaderCell mSelectedHeaderCell in mSelectedHeaderCells)
					{
						if (mSelectedHeaderCell.ColumnIndex == e.ColumnIndex && mSelectedHeaderCell.RowIndex == e.RowIndex)
						{
							e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor;
							e.CellStyle.BackColor = e.CellStyle.SelectionBackColor;
							break;
						}
					}
				}
				else if (!mMultiSelectCellsWithHeader && ClipboardCopyMode != DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText)
				{
					// A value cell that shares a column or row with a selected header has its
					// selection colours replaced by its normal colours. This applies unless a drag
					// reached value cells or headers are copied with the data.
					foreach (DataGridViewHeaderCell mSelectedHeaderCell2 in mSelectedHeaderCells)
					{
						if (mSelectedHeaderCell2.ColumnIndex == e.ColumnIndex || mSelectedHeaderCell2.RowIndex == e.RowIndex)
						{
							e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
							e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
							break;
						}
					}
				}
				// Column headers of fully selected columns, and row headers of fully selected rows
				// below, are also painted as selected.
				if (e.ColumnIndex > -1 && e.RowIndex < 0)
				{
					foreach (DataGridViewColumn selectedColumn in SelectedColumns)
					{
						if (selectedColumn.Index == e.ColumnIndex)
						{
							e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor;
							e.CellStyle.BackColor = e.CellStyle.SelectionBackColor;
							break;
						}
					}
				}
				else if (e.ColumnIndex < 0 && e.RowIndex > -1)
				{
					foreach (DataGridViewRow selectedRow in SelectedRows)
					{
						if (selectedRow.Index == e.RowIndex)
						{
							e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor;
							e.CellStyle.BackColor = e.CellStyle.SelectionBackColor;
							break;
						}
					}
				}
				else if (e.ColumnIndex > -1 && e.RowIndex > -1 && ClipboardCopyMode != DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText)
				{
					// Value cells inside selected columns or rows lose their selection look for
					// the same reason as above, again unless a drag reached value cells.
					foreach (DataGridViewColumn selectedColumn2 in SelectedColumns)
					{
						if (selectedColumn2.Index == e.ColumnIndex && !mMultiSelectCellsWithHeader)
						{
							e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
							e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
							break;
						}
					}
					foreach (DataGridViewRow selectedRow2 in SelectedRows)
					{
						if (selectedRow2.Index == e.RowIndex && !mMultiSelectCellsWithHeader)
						{
							e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
							e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
							break;
						}
					}
				}
			}
			else if (e.RowIndex < 0)
			{
				// A column header gets the extra font style if any selected cell lies in its
				// column. For example, a Regular header font OR-ed with Bold paints bold.
				foreach (DataGridViewCell selectedCell in SelectedCells)
				{
					if (selectedCell.ColumnIndex == e.ColumnIndex)
					{
						e.CellStyle.Font = new Font(e.CellStyle.Font.FontFamily, e.CellStyle.Font.Size, e.CellStyle.Font.Style | mColumnHeadersSelectedCellStyle, e.CellStyle.Font.Unit, e.CellStyle.Font.GdiCharSet, e.CellStyle.Font.GdiVerticalFont);
						break;
					}
				}
			}
			else if (e.ColumnIndex < 0)
			{
				foreach (DataGridViewCell selectedCell2 in SelectedCells)
				{
					if (selectedCell2.RowIndex == e.RowIndex)
					{
						e.CellStyle.Font = new Font(e.CellStyle.Font.FontFamily, e.CellStyle.Font.Size, e.CellStyle.Font.Style | mRowHeadersSelectedCellStyle, e.CellStyle.Font.Unit, e.CellStyle.Font.GdiCharSet, e.CellStyle.Font.GdiVerticalFont);
						break;
					}
				}
			}
			base.OnCellPainting(e);
		}

		protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
		{
			// During a drag, any cell crossed marks the release as a multi-header selection.
			// Entering a value cell switches to mixed selection. Entering a header of the kind the
			// selection mode selects switches back.
			if (IsLeftMouseDown)
			{
				SeveralHeaderCellsSelected = true;
				if (e.RowIndex > -1 && e.ColumnIndex > -1)
				{
					mMultiSelectCellsWithHeader = true;
				}
				else if ((SelectionMode == DataGridViewSelectionMode.ColumnHeaderSelect && e.RowIndex < 0) || (SelectionMode == DataGridViewSelectionMode.RowHeaderSelect && e.ColumnIndex < 0))
				{
					mMultiSelectCellsWithHeader = false;
				}
				// In a header-select mode, entering the other header strip during a drag (column
				// headers in RowHeaderSelect, row headers in ColumnHeaderSelect) skips the base
				// handler for that cell.
				if ((e.RowIndex < 0 && SelectionMode == DataGridViewSelectionMode.RowHeaderSelect) || (e.ColumnIndex < 0 && SelectionMode == DataGridViewSelectionMode.ColumnHeaderSelect))
				{
					return;
				}
			}
			base.OnCellMouseEnter(e);
		}

		protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
		{
			if (IsLeftMouseDown)
			{
				SeveralHeaderCellsSelected = true;
			}
			base.OnCellMouseLeave(e);
		}

		protected override void OnCellMouseMove(DataGridViewCellMouseEventArgs e)
		{
			if (!IsLeftMouseDown)
			{
				// Hover state is rebuilt on every move: the old value is kept for the comparison
				// below, then reset, then possibly set again for the header under the pointer.
				bool canEditHeader = CanEditHeader;
				CantEditHeader();
				if (e.ColumnIndex < 0 && e.RowIndex < 0)
				{
					// e.X and e.Y are relative to the hovered cell. The outer 20% band keeps the
					// grid's own select cursor. With ColumnHeadersHeight 40, the top 8 pixels of a
					// column header show the down arrow and the rest arms editing. A header kind
					// that is not editable always shows the arrow.
					if ((0 <= e.Y && (double)e.Y <= (double)ColumnHeadersHeight * 0.2 && 0 <= e.X && (double)e.X <= (double)RowHeadersWidth * 0.2) || !mTopLeftHeaderCellEditable)
					{
						Cursor = ExcelArrowDownRight;
					}
					else
					{
						CanEditHeader = true;
					}
				}
				else if (e.ColumnIndex > -1 && e.RowIndex < 0)
				{
					if (e.ColumnIndex < Columns.Count)
					{
						if ((0 <= e.Y && (double)e.Y <= (double)ColumnHeadersHeight * 0.2) || !mColumnHeadersEditable)
						{
							Cursor = ExcelArrowDown;
						}
						else
						{
							CanEditHeader = true;
						}
					}
				}
				else if (e.ColumnIndex < 0 && e.RowIndex > -1 && e.RowIndex < Rows.Count)
				{
					// For row headers the band is the left 20% of the width. With RowHeadersWidth
					// 50, that is the first 10 pixels.
					if ((0 <= e.X && (double)e.X <= (double)RowHeadersWidth * 0.2) || !mRowHeadersEditable)
					{
						Cursor = ExcelArrowRight;
					}
					else
					{
						CanEditHeader = true;
					}
				}
				if (canEditHeader != CanEditHeader && IsLeftMouseDown)
				{
					Invalidate();
				}
			}
			base.OnCellMouseMove(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// A click outside the header editing panel commits the running header edit before
			// anything else handles the press.
			if (HeaderEditing && !mHeaderEditingPanel.Bounds.Contains(e.Location))
			{
				EndHeaderEdit();
			}
			// Ctrl+press clears both the cell and the header selection. SetSelectedCellCore
			// decides afterwards whether Ctrl adds to the selection.
			if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				ClearSelection();
			}
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			HitTestInfo result = HitTest(e.X, e.Y);
			// The hit test's private kind field is read by reflection. When that number falls in
			// the listed ranges, the press is left entirely to the base grid: IsLeftMouseDown is
			// not set and the header set is kept. If the read fails, num stays 0 and the check
			// passes.
			FieldInfo field = result.GetType().GetField("typeInternal", BindingFlags.Instance | BindingFlags.NonPublic);
			if (field != null)
			{
				int num = 0;
				try
				{
					num = (int)field.GetValue(result);
				}
				catch
				{
				}
				if ((num >= 4 && num <= 7) || (num >= 10 && num <= 17))
				{
					return;
				}
			}
			mMultiSelectCellsWithHeader = false;
			IsLeftMouseDown = true;
			if (result.Type == DataGridViewHitTestType.TopLeftHeader || result.Type == DataGridViewHitTestType.ColumnHeader || result.Type == DataGridViewHitTestType.RowHeader || result.Type == DataGridViewHitTestType.Cell)
			{
				// The header set survives only when the press hits the one header already selected
				// while editing is armed. That case lets OnMouseUp start the edit. Any other press
				// on a header or cell empties the set.
				if (mSelectedHeaderCells.Count != 1 || mSelectedHeaderCells[0].ColumnIndex != result.ColumnIndex || mSelectedHeaderCells[0].RowIndex != result.RowIndex || !CanEditHeader)
				{
					mSelectedHeaderCells.Clear();
				}
				if (result.Type == DataGridViewHitTestType.TopLeftHeader || result.Type == DataGridViewHitTestType.ColumnHeader || result.Type == DataGridViewHitTestType.RowHeader)
				{
					// Pressing a header ends a running cell edit, discarding it, so that a cell
					// edit and a header edit are never open together.
					if (IsCurrentCellInEditMode)
					{
						CancelEdit();
						EndEdit();
					}
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && IsLeftMouseDown)
			{
				IsLeftMouseDown = false;
				if (CanEditHeader)
				{
					// Ctrl or Shift at release means the base grid has extended the column or row
					// selection, so the header set is taken from that selection instead of the
					// clicked header.
					if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
					{
						SeveralHeaderCellsSelected = true;
					}
					if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
					{
						SeveralHeaderCellsSelected = true;
					}
					if (SeveralHeaderCellsSelected)
					{
						// The set is rebuilt from scratch: every selected column's header first,
						// then every selected row's header.
						mSelectedHeaderCells.Clear();
						foreach (DataGridViewColumn selectedColumn in SelectedColumns)
						{
							mSelectedHeaderCells.Add(selectedColumn.HeaderCell);
						}
						foreach (DataGridViewRow selectedRow in SelectedRows)
						{
							mSelectedHeaderCells.Add(selectedRow.HeaderCell);
						}
					}
					else
					{
						HitTestInfo hitTestInfo = HitTest(e.X, e.Y);
						if (hitTestInfo.Type == DataGridViewHitTestType.TopLeftHeader || hitTestInfo.Type == DataGridViewHitTestType.ColumnHeader || hitTestInfo.Type == DataGridViewHitTestType.RowHeader || hitTestInfo.Type == DataGridViewHitTestType.Cell)
						{
							// A plain click toggles into editing. The first release adds the
							// header to the set. A second release on a header already in the set
							// opens the editor on it with its text selected.
							DataGridViewHeaderCell headerCell = GetHeaderCell(hitTestInfo.ColumnIndex, hitTestInfo.RowIndex);
							if (mSelectedHeaderCells.Contains(headerCell))
							{
								BeginHeaderEdit(selectAll: true, new Point(hitTestInfo.ColumnIndex, hitTestInfo.RowIndex));
							}
							else
							{
								mSelectedHeaderCells.Add(headerCell);
							}
						}
					}
					SeveralHeaderCellsSelected = false;
				}
				Invalidate();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			try
			{
				if (CanEditHeader && !IsLeftMouseDown)
				{
					// When armed hover moves off every cell onto empty grid area, editing is
					// disarmed and the grid repainted.
					HitTestInfo hitTestInfo = HitTest(e.X, e.Y);
					if (hitTestInfo.Type == DataGridViewHitTestType.None)
					{
						CantEditHeader();
						Invalidate();
					}
				}
				base.OnMouseMove(e);
			}
			catch
			{
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			// Leaving the control always disarms header editing and restores the default cursor.
			CantEditHeader();
			base.OnMouseLeave(e);
		}

		protected override bool ProcessKeyEventArgs(ref Message m)
		{
			if (!HeaderEditing && mSelectedHeaderCells.Count > 0 && SelectedCells.Count > 0 && !HeaderEditing)
			{
				// The key event is rebuilt from the message's key code plus the current modifiers,
				// so that the header cell and the first selected cell can be asked whether this
				// key starts an edit.
				KeyEventArgs keyEventArgs = new KeyEventArgs((Keys)(int)(long)m.WParam | ModifierKeys);
				if (mSelectedHeaderCells[0].KeyEntersEditMode(keyEventArgs) || keyEventArgs.KeyCode == Keys.F2)
				{
					// If the first selected header accepts the key, or the key is F2, a header
					// edit opens at that header's address and the key is consumed. If
					// BeginHeaderEdit fails, the key falls through to the next check.
					if (BeginHeaderEdit(selectAll: true, new Point(mSelectedHeaderCells[0].ColumnIndex, mSelectedHeaderCells[0].RowIndex)))
					{
						return true;
					}
				}
				// An edit key that did not open a header edit is still reported handled while
				// headers are selected, so the base grid does not start editing the selected cell.
				if (SelectedCells[0].KeyEntersEditMode(keyEventArgs))
				{
					return true;
				}
			}
			return base.ProcessKeyEventArgs(ref m);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (HeaderEditing)
			{
				KeyEventArgs keyEventArgs = new KeyEventArgs(keyData);
				// While a header edit runs, arrow keys and Home and End are reported handled here
				// and base.ProcessCmdKey never sees them.
				if (keyEventArgs.KeyCode == Keys.Left || keyEventArgs.KeyCode == Keys.Right || keyEventArgs.KeyCode == Keys.Up || keyEventArgs.KeyCode == Keys.Down || keyEventArgs.KeyCode == Keys.Home || keyEventArgs.KeyCode == Keys.End)
				{
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		[UIPermission(SecurityAction.LinkDemand, Window = UIPermissionWindow.AllWindows)]
		protected override bool ProcessDialogKey(Keys keyData)
		{
			KeyEventArgs keyEventArgs = new KeyEventArgs(keyData);
			if (HeaderEditing)
			{
				// During a header edit, Enter and Tab commit and Escape discards. The 0 keys
				// return false without calling base.ProcessDialogKey.
				if (keyEventArgs.KeyCode == Keys.Return || keyEventArgs.KeyCode == Keys.Tab)
				{
					EndHeaderEdit();
					return true;
				}
				if (keyEventArgs.KeyCode == Keys.Escape)
				{
					CancelHeaderEdit();
					return true;
				}
				if (keyEventArgs.KeyCode == Keys.D0 || keyEventArgs.KeyCode == Keys.NumPad0)
				{
					return false;
				}
			}
			else if (IsCurrentCellInEditMode && keyEventArgs.KeyCode == Keys.Return)
			{
				EndEdit();
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override bool ProcessDataGridViewKey(KeyEventArgs e)
		{
			KeyEventArgs keyEventArgs = e;
			// Ctrl+0 is swallowed while headers are selected, so the base grid never acts on it.
			if (mSelectedHeaderCells.Count > 0 && e.Control && (e.KeyCode == Keys.D0 || e.KeyCode == Keys.NumPad0))
			{
				return true;
			}
			// Ctrl+A selects all through SelectAll(false), which expands the current kind of
			// header selection. Ctrl+Alt+A selects every cell plus every column and row header.
			if (e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.A)
			{
				SelectAll(false);
				return true;
			}
			if (e.Control && !e.Shift && e.Alt && e.KeyCode == Keys.A)
			{
				SelectAllWithHeader();
				return true;
			}
			if (mSelectedHeaderCells.Count > 0)
			{
				// With a column-header selection in ColumnHeaderSelect mode, Up and Down, Tab and
				// certain Shift combinations are consumed. Row-header mode below does the same
				// with Left and Right.
				if (SelectionMode == DataGridViewSelectionMode.ColumnHeaderSelect)
				{
					if (e.KeyData == (Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift) || e.KeyData == (Keys.Back | Keys.Space | Keys.Shift) || e.KeyData == Keys.Up || e.KeyData == Keys.Down)
					{
						return true;
					}
					if (e.KeyCode == Keys.Tab || e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
					{
						return true;
					}
				}
				else if (SelectionMode == DataGridViewSelectionMode.RowHeaderSelect)
				{
					if (e.KeyData == (Keys.LButton | Keys.MButton | Keys.Space | Keys.Shift) || e.KeyData == (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Space | Keys.Shift) || e.KeyData == Keys.Right || e.KeyData == Keys.Left)
					{
						return true;
					}
					if (e.KeyCode == Keys.Tab || e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
					{
						return true;
					}
				}
			}
			mMultiSelectCellsWithHeader = false;
			// The base grid moves the current cell first. Afterwards a column or row header set
			// follows it. For example, with column 2's header selected, Right moves the current
			// cell to column 3 and the set becomes column 3's header. With Shift and MultiSelect,
			// the set becomes all selected columns' headers.
			bool num = base.ProcessDataGridViewKey(keyEventArgs);
			if (num && mSelectedHeaderCells.Count > 0)
			{
				if (mSelectedHeaderCells[0].ColumnIndex > -1 && mSelectedHeaderCells[0].RowIndex < 0)
				{
					if (CurrentCellAddress.X >= 0)
					{
						mSelectedHeaderCells.Clear();
						if (MultiSelect && e.Shift)
						{
							foreach (DataGridViewColumn selectedColumn in SelectedColumns)
							{
								mSelectedHeaderCells.Add(selectedColumn.HeaderCell);
							}
						}
						else
						{
							mSelectedHeaderCells.Add(Columns[CurrentCellAddress.X].HeaderCell);
						}
					}
				}
				else if (mSelectedHeaderCells[0].ColumnIndex < 0 && mSelectedHeaderCells[0].RowIndex > -1 && CurrentCellAddress.Y >= 0)
				{
					mSelectedHeaderCells.Clear();
					if (MultiSelect && e.Shift)
					{
						foreach (DataGridViewRow selectedRow in SelectedRows)
						{
							mSelectedHeaderCells.Add(selectedRow.HeaderCell);
						}
					}
					else
					{
						mSelectedHeaderCells.Add(Rows[CurrentCellAddress.Y].HeaderCell);
					}
				}
			}
			return num;
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			// Every selection change resets copying to exclude header text. SelectAllWithHeader
			// sets the include-header mode only after its own selection change for this reason.
			ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			base.OnSelectionChanged(e);
		}

		public override DataObject GetClipboardContent()
		{
			// Header export is used only while headers are selected and copying excludes header
			// text. Otherwise the base grid's export runs. During a header edit, nothing is
			// exported.
			if (mSelectedHeaderCells.Count > 0 && ClipboardCopyMode == DataGridViewClipboardCopyMode.EnableWithoutHeaderText)
			{
				if (HeaderEditing)
				{
					return null;
				}
				// Bounds of the selected header indexes, skipping the top-left cell. A column
				// header contributes its column index. Any row header contributes its row index
				// and switches the layout from one line to one entry per line. If only the
				// top-left header is selected, the bounds stay MaxValue and MinValue and the loops
				// below do not run.
				int num = int.MaxValue;
				int num2 = int.MinValue;
				bool flag = true;
				bool flag2 = mSelectedHeaderCells.Contains(TopLeftHeaderCell);
				{
					foreach (DataGridViewHeaderCell mSelectedHeaderCell in mSelectedHeaderCells)
					{
						if (ReferenceEquals(mSelectedHeaderCell, TopLeftHeaderCell))
						{
							continue;
						}
						int num3 = mSelectedHeaderCell.ColumnIndex;
						if (num3 == -1)
						{
							num3 = mSelectedHeaderCell.RowIndex;
							flag = false;
						}
						if (num3 < num)
						{
							num = num3;
						}
						if (num3 > num2)
						{
							num2 = num3;
						}
					}
					DataObject dataObject = new DataObject();
					StringBuilder stringBuilder = new StringBuilder(1024);
					DataGridViewDataErrorContexts context = DataGridViewDataErrorContexts.Formatting | DataGridViewDataErrorContexts.ClipboardContent;
					string[] array = new string[3]
					{
						DataFormats.Text,
						DataFormats.UnicodeText,
						DataFormats.CommaSeparatedValue
					};
					// The same content is written once for each of the three formats. The builder
					// is cleared before each pass.
					foreach (string text in array)
					{
						stringBuilder.Length = 0;
						if (flag)
						{
							if (flag2)
							{
								// In the single-line layout, the top-left header leads the line
								// and ends it only if it is the only selected header.
								stringBuilder.Append(GetClipboardContent(TopLeftHeaderCell.GetEditedFormattedValue(-1, context), firstCell: true, mSelectedHeaderCells.Count == 1, inFirstRow: true, inLastRow: true, text) as string);
							}
							// Gaps are kept. For selected column headers 1 and 3 holding A and C,
							// index 2 yields an empty field, so the Text output is A, tab, tab, C.
							// No line break follows, because every field counts as being in the
							// last row.
							int num4 = num;
							while (num4 <= num2)
							{
								object value = null;
								if (mSelectedHeaderCells.Contains(Columns[num4].HeaderCell))
								{
									value = Columns[num4].HeaderCell.GetEditedFormattedValue(-1, context);
								}
								stringBuilder.Append(GetClipboardContent(value, !flag2 && num4 == num, num4 == num2, inFirstRow: true, inLastRow: true, text) as string);
								num4++;
							}
						}
						else
						{
							if (flag2)
							{
								stringBuilder.Append(GetClipboardContent(TopLeftHeaderCell.GetEditedFormattedValue(-1, context), firstCell: true, lastCell: true, inFirstRow: true, mSelectedHeaderCells.Count == 1, text) as string);
							}
							int num5 = num;
							while (num5 <= num2)
							{
								object value2 = null;
								if (mSelectedHeaderCells.Contains(Rows[num5].HeaderCell))
								{
									value2 = Rows[num5].HeaderCell.GetEditedFormattedValue(-1, context);
								}
								// In the vertical layout each header is its own row. Only the
								// highest index is the last row, so each earlier entry ends with
								// CR LF.
								stringBuilder.Append(GetClipboardContent(value2, firstCell: true, lastCell: true, !flag2 && num5 == num, num5 == num2, text) as string);
								num5++;
							}
						}
						dataObject.SetData(text, autoConvert: false, stringBuilder.ToString());
					}
					return dataObject;
				}
			}
			return base.GetClipboardContent();
		}

		public virtual bool BeginHeaderEdit(bool selectAll, Point address)
		{
			if (!HeaderEditing)
			{
				// Negative coordinates encode header positions: (-1,-1) is the top-left header,
				// (x,-1) column x's header and (-1,y) row y's header. A kind that is not editable,
				// an index out of range or a running edit returns false.
				if (address.X < 0 && address.Y < 0 && mTopLeftHeaderCellEditable)
				{
					return BeginHeaderEdit(selectAll, TopLeftHeaderCell);
				}
				if (address.X > -1 && address.Y < 0 && mColumnHeadersEditable)
				{
					if (address.X < Columns.Count)
					{
						return BeginHeaderEdit(selectAll, Columns[address.X]);
					}
				}
				else if (address.X < 0 && address.Y > -1 && mRowHeadersEditable && address.Y < Rows.Count)
				{
					return BeginHeaderEdit(selectAll, Rows[address.Y]);
				}
			}
			return false;
		}

		public bool EndHeaderEdit()
		{
			if (HeaderEditing)
			{
				if (mHeaderEditingControl != null)
				{
					// Each changed header is compared with both the editor's formatted value and,
					// for the numeric editor, its display text. A header whose current text equals
					// either one is skipped, so its events are not raised.
					object editingControlFormattedValue = ((IDataGridViewEditingControl)mHeaderEditingControl).EditingControlFormattedValue;
					DataGridViewNumericBoxEditingControl dataGridViewNumericBoxEditingControl = mHeaderEditingControl as DataGridViewNumericBoxEditingControl;
					string b = editingControlFormattedValue.ToString();
					if (dataGridViewNumericBoxEditingControl != null)
					{
						b = dataGridViewNumericBoxEditingControl.DisplayValue;
					}
					UserPermissionHelper userPermissionHelper = new UserPermissionHelper();
					foreach (DataGridViewHeaderCell mSelectedHeaderCell in mSelectedHeaderCells)
					{
						if (string.CompareOrdinal(mSelectedHeaderCell.FormattedValue?.ToString(), editingControlFormattedValue.ToString()) == 0 || string.CompareOrdinal(mSelectedHeaderCell.FormattedValue?.ToString(), b) == 0)
						{
							continue;
						}
						DataGridViewHeaderCellValidatingEventArgs dataGridViewHeaderCellValidatingEventArgs = new DataGridViewHeaderCellValidatingEventArgs(mSelectedHeaderCell.ColumnIndex, mSelectedHeaderCell.RowIndex, editingControlFormattedValue, b);
						// A validating handler that cancels stops the loop and discards the edit.
						// Headers already handled in this loop keep their new values.
						OnHeaderCellValidating(dataGridViewHeaderCellValidatingEventArgs);
						if (dataGridViewHeaderCellValidatingEventArgs.Cancel)
						{
							return CancelHeaderEdit();
						}
						OnHeaderCellValidated(new DataGridViewCellEventArgs(mSelectedHeaderCell.ColumnIndex, mSelectedHeaderCell.RowIndex));
						object value = mSelectedHeaderCell.Value;
						// The value written is the validating args' FormattedValue, so a
						// validating handler can change what gets stored.
						mSelectedHeaderCell.Value = dataGridViewHeaderCellValidatingEventArgs.FormattedValue;
						DataGridViewCellEventUserPermissionArgs dataGridViewCellEventUserPermissionArgs = new DataGridViewCellEventUserPermissionArgs(mSelectedHeaderCell.ColumnIndex, mSelectedHeaderCell.RowIndex, userPermissionHelper);
						// One permission helper is shared by every header in this loop. Cancelling
						// the value-changed event restores only this header's old value. A false
						// UserDecision stops the loop and ends the edit.
						OnHeaderCellValueChanged(dataGridViewCellEventUserPermissionArgs);
						if (dataGridViewCellEventUserPermissionArgs.Cancel)
						{
							mSelectedHeaderCell.Value = value;
						}
						if (!userPermissionHelper.UserDecision)
						{
							return CancelHeaderEdit();
						}
					}
				}
				// After the values are written, the editor is torn down the same way as for a
				// cancel.
				return CancelHeaderEdit();
			}
			return false;
		}

		public bool CancelHeaderEdit()
		{
			if (HeaderEditing)
			{
				// The flags are cleared before the control is removed. A LostFocus raised by the
				// removal then finds no edit running, and CancelHeaderEdit returns false without
				// work.
				HeaderEditing = false;
				TopLeftHeaderCellEditing = false;
				ColumnEditing = false;
				RowEditing = false;
				base.Controls.Remove(mHeaderEditingPanel);
				mHeaderEditingPanel.Controls.Remove(mHeaderEditingControl);
				if (mHeaderEditingControl != null)
				{
					mHeaderEditingControl.LostFocus -= HeaderEditingControlOnLostFocus;
				}
				mHeaderEditingControl = null;
				mHeaderEditingCell = null;
				Invalidate();
				return true;
			}
			return false;
		}

		public void RefreshHeaderEdit()
		{
			// Reloads the editor from the edited header's current formatted value, so changes made
			// to the header during an edit become visible in the editor.
			if (HeaderEditing)
			{
				((IDataGridViewEditingControl)mHeaderEditingControl).EditingControlFormattedValue = mHeaderEditingCell.FormattedValue;
			}
		}

		public void RefreshHeaderEdit(string displayValue)
		{
			if (HeaderEditing)
			{
				// Updates only the display text, and only when the editor is a NumericUpDownEx.
				// Other editors are left untouched.
				if (mHeaderEditingControl is NumericUpDownEx numericUpDownEx)
				{
					numericUpDownEx.DisplayValue = displayValue;
				}
			}
		}

		public void SaveSelection()
		{
			// One backup collection is reused across saves and emptied before each copy of the
			// header set.
			if (SelectedHeaderCellsBackup == null)
			{
				SelectedHeaderCellsBackup = new DataGridViewSelectedHeaderCellCollection();
			}
			else
			{
				SelectedHeaderCellsBackup.Clear();
			}
			foreach (DataGridViewHeaderCell mSelectedHeaderCell in mSelectedHeaderCells)
			{
				SelectedHeaderCellsBackup.Add(mSelectedHeaderCell);
			}
			// The cell part stores the base SelectedCells collection object as returned, not
			// copies of its entries.
			SelectedCellsBackup = SelectedCells;
		}

		public void RestoreSelection()
		{
			// Does nothing until SaveSelection has run once. Otherwise the current selection is
			// cleared and the saved header and cell selection reapplied.
			if (SelectedHeaderCellsBackup != null)
			{
				ClearSelection();
				foreach (DataGridViewHeaderCell selectedHeaderCellsBackup in SelectedHeaderCellsBackup)
				{
					mSelectedHeaderCells.Add(selectedHeaderCellsBackup);
				}
				foreach (DataGridViewCell selectedCellsBackup in SelectedCellsBackup)
				{
					selectedCellsBackup.Selected = true;
				}
				Invalidate();
			}
		}

		public new void ClearSelection()
		{
			mSelectedHeaderCells.Clear();
			base.ClearSelection();
		}

		public void SelectAll(bool onlyCells = false)
		{
			// The copy mode is reset first, undoing the include-header mode that
			// SelectAllWithHeader may have set.
			ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
			if (!onlyCells)
			{
				SelectAllAtSelection(SelectAllColumnHeaderCells, SelectAllRowHeaderCells, SelectAllValueCells);
			}
			else
			{
				SelectAllValueCells();
			}
			Invalidate();
		}

		private void SelectAllAtSelection(Action columnHeaderCells, Action rowHeaderCells, Action valueCells)
		{
			// Select-all widens the kind of header already selected. Any header with a negative
			// RowIndex counts as a column header, and that includes the top-left cell. So when the
			// top-left cell and row headers are selected, all column headers are chosen. With no
			// header selected, all value cells are selected.
			if (mSelectedHeaderCells.Any((DataGridViewHeaderCell cell) => cell.RowIndex < 0))
			{
				columnHeaderCells();
			}
			else if (mSelectedHeaderCells.Any((DataGridViewHeaderCell cell) => cell.ColumnIndex < 0))
			{
				rowHeaderCells();
			}
			else
			{
				valueCells();
			}
		}

		private void SelectAllColumnHeaderCells()
		{
			// ClearSelection also drops the base cell selection, so only the column headers end up
			// selected.
			ClearSelection();
			foreach (DataGridViewColumn column in Columns)
			{
				mSelectedHeaderCells.Add(column.HeaderCell);
			}
		}

		private void SelectAllRowHeaderCells()
		{
			ClearSelection();
			foreach (DataGridViewRow row in Rows)
			{
				mSelectedHeaderCells.Add(row.HeaderCell);
			}
		}

		private void SelectAllValueCells()
		{
			// Only the header set is emptied before base.SelectAll. The base selection is replaced
			// by the select-all call itself.
			mSelectedHeaderCells.Clear();
			base.SelectAll();
		}

		public void SelectAllWithHeader()
		{
			base.SelectAll();
			mSelectedHeaderCells.Clear();
			foreach (DataGridViewColumn column in Columns)
			{
				mSelectedHeaderCells.Add(column.HeaderCell);
			}
			foreach (DataGridViewRow row in Rows)
			{
				mSelectedHeaderCells.Add(row.HeaderCell);
			}
			// The include-header mode is set last, after base.SelectAll has changed the selection,
			// because OnSelectionChanged resets the mode on each change.
			ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			Invalidate();
		}

		public void Paste()
		{
			// Pasting is routed through the base key-down handler as a Ctrl+V press, so it takes
			// the same path as a keyboard paste.
			base.OnKeyDown(new KeyEventArgs(Keys.V | Keys.Control));
		}

		private bool BeginHeaderEdit(bool selectAll, DataGridViewHeaderCell headerCell)
		{
			// The top-left header gets the numeric editor with default settings, whatever the
			// X-axis and Y-axis configuration is.
			TopLeftHeaderCellEditing = true;
			DataGridViewCellStyle inheritedStyle = headerCell.InheritedStyle;
			return BeginHeaderEdit(selectAll, headerCell, GetCellBounds(headerCell.ColumnIndex, headerCell.RowIndex, inheritedStyle), inheritedStyle, CreateHeaderEditingControl(null, textFormat: false, 0, ValueObjectTypes.Decimal));
		}

		private bool BeginHeaderEdit(bool selectAll, DataGridViewColumn column)
		{
			ColumnEditing = true;
			DataGridViewCellStyle inheritedStyle = column.HeaderCell.InheritedStyle;
			// Column headers are edited with the X-axis settings.
			return BeginHeaderEdit(selectAll, column.HeaderCell, GetCellBounds(column.Index, column.HeaderCell.RowIndex, inheritedStyle), inheritedStyle, CreateHeaderEditingControl(mXAxisVerbalValue, mXAxisTextFormat, mXAxisMaxLength, mXAxisFormat));
		}

		private bool BeginHeaderEdit(bool selectAll, DataGridViewRow row)
		{
			RowEditing = true;
			DataGridViewCellStyle inheritedStyle = row.HeaderCell.InheritedStyle;
			// Row headers are edited with the Y-axis settings.
			return BeginHeaderEdit(selectAll, row.HeaderCell, GetCellBounds(row.HeaderCell.ColumnIndex, row.Index, inheritedStyle), inheritedStyle, CreateHeaderEditingControl(mYAxisVerbalValue, mYAxisTextFormat, mYAxisMaxLength, mYAxisFormat));
		}

		private Rectangle GetCellBounds(int columnIndex, int rowIndex, DataGridViewCellStyle style)
		{
			Rectangle cellDisplayRectangle = GetCellDisplayRectangle(columnIndex, rowIndex, cutOverflow: false);
			return RemovePadding(cellDisplayRectangle, style.Padding);
		}

		private Rectangle RemovePadding(Rectangle rectangle, Padding padding)
		{
			// The rectangle is widened by the padding on every side. For example, with padding 2
			// all round, (10,10,50,20) becomes (8,8,54,24).
			rectangle.X -= padding.Left;
			rectangle.Y -= padding.Top;
			rectangle.Width += padding.Horizontal;
			rectangle.Height += padding.Vertical;
			return rectangle;
		}

		private bool BeginHeaderEdit(bool selectAll, DataGridViewHeaderCell headerCell, Rectangle bounds, DataGridViewCellStyle style, Control headerEditingControl)
		{
			// A running edit returns true and a read-only grid returns false, so neither opens a
			// second editor. The editing control created by the caller is then left unused.
			if (HeaderEditing || ReadOnly)
			{
				return HeaderEditing;
			}
			// Subscribers to HeaderCellBeginEdit can veto the edit before any state changes.
			DataGridViewCellCancelEventArgs dataGridViewCellCancelEventArgs = new DataGridViewCellCancelEventArgs(headerCell.ColumnIndex, headerCell.RowIndex);
			OnHeaderCellBeginEdit(dataGridViewCellCancelEventArgs);
			if (dataGridViewCellCancelEventArgs.Cancel)
			{
				return false;
			}
			HeaderEditing = true;
			mHeaderEditingCell = headerCell;
			// The base cell places the grid's own editing panel over the header. Its location and
			// size are then copied to the header panel, so the header editor matches how a cell
			// editor would sit.
			headerCell.PositionEditingPanel(bounds, bounds, style, !RowHeadersVisible && (AdvancedCellBorderStyle.All == DataGridViewAdvancedCellBorderStyle.Single || CellBorderStyle == DataGridViewCellBorderStyle.SingleVertical), !ColumnHeadersVisible && (AdvancedCellBorderStyle.All == DataGridViewAdvancedCellBorderStyle.Single || CellBorderStyle == DataGridViewCellBorderStyle.SingleHorizontal), FirstDisplayedCell?.ColumnIndex == headerCell.ColumnIndex, FirstDisplayedCell?.RowIndex == headerCell.RowIndex);
			mHeaderEditingPanel.Location = EditingPanel.Location;
			mHeaderEditingPanel.Size = EditingPanel.Size;
			mHeaderEditingPanel.BackColor = style.BackColor;
			base.Controls.Add(mHeaderEditingPanel);
			mHeaderEditingControl = headerEditingControl;
			// Losing focus cancels the edit. CancelHeaderEdit unhooks this handler so that the
			// discarded control no longer calls back.
			mHeaderEditingControl.LostFocus += HeaderEditingControlOnLostFocus;
			((IDataGridViewEditingControl)mHeaderEditingControl).EditingControlDataGridView = this;
			((IDataGridViewEditingControl)mHeaderEditingControl).EditingControlFormattedValue = headerCell.FormattedValue;
			// Subscribers to HeaderEditingControlShowing see the control after it holds the
			// header's value and before it is sized and styled. Size, location and style are
			// applied after they return.
			OnHeaderEditingControlShowing(new DataGridViewHeaderEditingControlShowingEventArgs(mHeaderEditingControl, style, headerCell.ColumnIndex, headerCell.RowIndex));
			mHeaderEditingControl.Size = EditingPanel.Size;
			// The control is centred vertically in the panel. A 24-pixel panel and a 20-pixel
			// control give y = 2.
			mHeaderEditingControl.Location = new Point(0, (mHeaderEditingPanel.Height - mHeaderEditingControl.Height) / 2);
			((IDataGridViewEditingControl)mHeaderEditingControl).ApplyCellStyleToEditingControl(style);
			((IDataGridViewEditingControl)mHeaderEditingControl).PrepareEditingControlForEdit(selectAll);
			mHeaderEditingPanel.Controls.Add(mHeaderEditingControl);
			mHeaderEditingPanel.BringToFront();
			mHeaderEditingControl.Focus();
			return true;
		}

		private void HeaderEditingControlOnLostFocus(object sender, EventArgs e)
		{
			CancelHeaderEdit();
		}

		/// <summary>
		/// The header cell is found only among selected rows and columns or the top-left cell. It
		/// returns null for any other position, so a plain click outside the selection adds nothing
		/// to the header set.
		/// </summary>
		private DataGridViewHeaderCell GetHeaderCell(int columnIndex, int rowIndex)
		{
			// Search order is the selected columns first, then the selected rows, then the
			// top-left cell. The first match wins.
			foreach (DataGridViewColumn selectedColumn in SelectedColumns)
			{
				if (selectedColumn.Index == columnIndex)
				{
					return selectedColumn.HeaderCell;
				}
			}
			foreach (DataGridViewRow selectedRow in SelectedRows)
			{
				if (selectedRow.Index == rowIndex)
				{
					return selectedRow.HeaderCell;
				}
			}
			if (TopLeftHeaderCell.ColumnIndex == columnIndex && TopLeftHeaderCell.RowIndex == rowIndex)
			{
				return TopLeftHeaderCell;
			}
			return null;
		}

		private void CantEditHeader()
		{
			CanEditHeader = false;
			// Resetting the cursor here undoes the arrow cursors set while hovering the outer
			// header band.
			Cursor = DefaultCursor;
		}

		private Control CreateHeaderEditingControl(string[] verbalValue, bool textFormat, int maxLength, ValueObjectTypes format)
		{
			// Text format takes priority and gives a borderless text box limited to maxLength
			// characters.
			if (textFormat)
			{
				DataGridViewTextBoxEditingControl dataGridViewTextBoxEditingControl = new DataGridViewTextBoxEditingControl();
				dataGridViewTextBoxEditingControl.BorderStyle = BorderStyle.None;
				dataGridViewTextBoxEditingControl.MaxLength = maxLength;
				return dataGridViewTextBoxEditingControl;
			}
			// Verbal values with the CusEnum format give a fixed drop-down list. Committing a
			// choice ends the edit at once, so the chosen entry is written without Enter.
			if (verbalValue != null && format == ValueObjectTypes.CusEnum)
			{
				DataGridViewComboBoxEditingControl dataGridViewComboBoxEditingControl = new DataGridViewComboBoxEditingControl();
				dataGridViewComboBoxEditingControl.SelectionChangeCommitted += delegate
				{
					EndHeaderEdit();
				};
				dataGridViewComboBoxEditingControl.DropDownStyle = ComboBoxStyle.DropDownList;
				dataGridViewComboBoxEditingControl.Items.AddRange(verbalValue);
				return dataGridViewComboBoxEditingControl;
			}
			// Any other combination falls back to the borderless numeric editor, whose
			// DisplayValue EndHeaderEdit also compares.
			DataGridViewNumericBoxEditingControl dataGridViewNumericBoxEditingControl = new DataGridViewNumericBoxEditingControl();
			dataGridViewNumericBoxEditingControl.BorderStyle = BorderStyle.None;
			return dataGridViewNumericBoxEditingControl;
		}

		private static object GetClipboardContent(object value, bool firstCell, bool lastCell, bool inFirstRow, bool inLastRow, string format)
		{
			StringBuilder stringBuilder = new StringBuilder(64);
			// Only CSV, Text and UnicodeText produce output. Any other format returns null. A null
			// value still produces its separator, so empty fields keep their place.
			bool flag = string.Equals(format, DataFormats.CommaSeparatedValue, StringComparison.OrdinalIgnoreCase);
			if (flag || string.Equals(format, DataFormats.Text, StringComparison.OrdinalIgnoreCase) || string.Equals(format, DataFormats.UnicodeText, StringComparison.OrdinalIgnoreCase))
			{
				if (value != null)
				{
					bool escapeApplied = false;
					int length = stringBuilder.Length;
					FormatPlainText(value.ToString(), flag, new StringWriter(stringBuilder, CultureInfo.CurrentCulture), ref escapeApplied);
					// FormatPlainText writes the closing quote itself, and the opening quote is
					// inserted here at the field's start once escaping is known to be needed.
					if (escapeApplied)
					{
						stringBuilder.Insert(length, '"');
					}
				}
				if (lastCell)
				{
					if (!inLastRow)
					{
						stringBuilder.Append('\r');
						stringBuilder.Append('\n');
					}
				}
				else
				{
					// Fields that are not last are followed by a comma for CSV and a tab
					// otherwise. A last cell adds CR LF unless it lies in the last row.
					stringBuilder.Append(flag ? ',' : '\t');
				}
				return stringBuilder.ToString();
			}
			return null;
		}

		internal static void FormatPlainText(string s, bool csv, TextWriter output, ref bool escapeApplied)
		{
			if (s == null)
			{
				return;
			}
			int length = s.Length;
			for (int i = 0; i < length; i++)
			{
				char c = s[i];
				switch (c)
				{
				// In CSV a comma forces quoting. For example, a,"b" becomes "a,""b""" once the
				// caller adds the opening quote.
				case ',':
					if (csv)
					{
						escapeApplied = true;
					}
					output.Write(',');
					break;
				case '"':
					if (csv)
					{
						output.Write("\"\"");
						escapeApplied = true;
					}
					else
					{
						output.Write('"');
					}
					break;
				// In tab-separated text a tab inside a value becomes a space so that it cannot
				// split the field. In CSV the tab is kept.
				case '\t':
					if (!csv)
					{
						output.Write(' ');
					}
					else
					{
						output.Write('\t');
					}
					break;
				default:
					output.Write(c);
					break;
				}
			}
			// Only the closing quote is written here. The matching opening quote is the caller's
			// job.
			if (escapeApplied)
			{
				output.Write('"');
			}
		}

		protected virtual void OnHeaderCellValidating(DataGridViewHeaderCellValidatingEventArgs e)
		{
			if (HeaderCellValidating != null)
			{
				// Handlers may set Cancel to abort the whole edit or change FormattedValue to
				// alter what EndHeaderEdit stores.
				HeaderCellValidating(this, e);
			}
		}

		protected virtual void OnHeaderCellValidated(DataGridViewCellEventArgs e)
		{
			if (HeaderCellValidated != null)
			{
				HeaderCellValidated(this, e);
			}
		}

		protected virtual void OnHeaderCellValueChanged(DataGridViewCellEventUserPermissionArgs e)
		{
			// The args passed here also carry the shared permission helper. Setting Cancel
			// restores the header's previous value.
			if (HeaderCellValueChanged != null)
			{
				HeaderCellValueChanged(this, e);
			}
		}

		protected virtual void OnHeaderEditingControlShowing(DataGridViewHeaderEditingControlShowingEventArgs e)
		{
			if (HeaderEditingControlShowing != null)
			{
				// Raised once per edit, while the control is attached to the grid but not yet
				// sized, styled or shown.
				HeaderEditingControlShowing(this, e);
			}
		}

		protected virtual void OnHeaderCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			if (HeaderCellBeginEdit != null)
			{
				// Raised before any edit state is set, so cancelling leaves the grid unchanged.
				HeaderCellBeginEdit(this, e);
			}
		}
	}
}
