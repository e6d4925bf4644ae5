/*
 * A WinForms control that shows a fault table in an Infragistics grid next to a painted indicator
 * lamp, with a Clear button, Excel and tab-separated text export, and per-column visibility items.
 * Assigning Data binds the grid, applies per-column settings stored in the DataColumn extended
 * properties through the static Set helpers, reapplies the saved column order and rebuilds the
 * visibility menu items. MILState switches a timer that flips a shared on/off flag, and the lamp
 * panel draws one of two bitmaps that PaintMILImages builds beforehand and rebuilds when MILColor
 * changes. Column moves and visibility toggles by the user are written back into the ColumnOrder
 * and ColumnVisibility arrays and announced through property change notifications. Both exports
 * write the lamp state ahead of the grid contents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win;
using NORREFEN.Controls;
using NORREFEN.Ixdalin.Controls.Properties;

namespace NORREFEN.Ixdalin.Controls {
    [Serializable()]
    [Designer(typeof(ControlDesigner))]
    public class FaultMemory : HeaderedRaceConControl, ISupportDynamicActionList {
        #region Fields

        /// <summary>
        /// Each key is its own object instance, and the extended property table matches these keys
        /// by reference, so only this class can read or write these entries, through the static Get
        /// and Set methods at the end of the class.
        /// </summary>
        private static readonly object DataColumnExtendedPropertyContentAlignment = new object();
        private static readonly object DataColumnExtendedPropertyFormat = new object();
        private static readonly object DataColumnExtendedPropertyValueList = new object();
        private static readonly object DataColumnExtendedPropertyHidden = new object();
        private static readonly object DataColumnExtendedPropertyMultiLine = new object();

        /// <summary>
        /// True while the lamp shows its lit image; the state setter sets it, and MILTimer_Tick
        /// flips it while the state is Blink.
        /// </summary>
        private bool MILOn = false;
        /// <summary>
        /// Both bitmaps are built by PaintMILImages at the lamp panel's size, so MIL_Paint only has
        /// to draw one of them, and DisposeInternal releases them.
        /// </summary>
        private Bitmap MILImageOn;
        private Bitmap MILImageOff;
        [NonSerialized()]
        private ToolStripItem[] TSIExports;
        [NonSerialized()]
        private ToolStripMenuItem[] TSIColumnVisibility;

        private System.ComponentModel.IContainer components;
        [NonSerialized()]
        private System.Windows.Forms.Button buttonClear;
        [NonSerialized()]
        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid;
        [NonSerialized()]
        private System.Windows.Forms.Label labelMIL;
        [NonSerialized()]
        private System.Windows.Forms.Panel MIL;
        [NonSerialized()]
        private System.Windows.Forms.Timer MILTimer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;

        #endregion

        #region Private Fields

        private Color mMILColor = Color.OrangeRed;
        private MILStates mMILState;
        private DataTable mData;
        /// <summary>
        /// Entry i holds the band column index shown at visible position i; null means no order has
        /// been set or captured yet.
        /// </summary>
        private int[] mColumnOrder = null;
        private bool[] mColumnVisibility = null;
        /// <summary>
        /// -1 means the mouse is over no data row.
        /// </summary>
        private int mHoveredRowIndex = -1;

        #endregion

        #region Events

        [Category("Action")]
        [Description("Occurs when the user clears the fault memory.")]
        public event EventHandler Clear;
        [Category("Data")]
        [Description("Occurs when HoveredRowIndex has changed.")]
        public event EventHandler<Int32EventArgs> HoveredRowIndexChanged;

        #endregion

        #region Constructors
        public FaultMemory()
            : base(false) {

            InitializeComponent();

            // InitializeComponent placed the layout panel in this control's own Controls
            // collection; adding it to PanelContent moves it into the base control's content area.
            PanelContent.Controls.Add(tableLayoutPanel1);

            // Must be after InitializeComponent()
            ForwardMouseEvents(PanelContent);
            ForwardMouseEvents(labelMIL);
            ForwardMouseEvents(MIL);

            // Needs the lamp panel size that InitializeComponent sets, so it has to run after it.
            PaintMILImages();

            // ContextMenuStrip
            ContextMenuStrip = new FaultMemoryContextMenuStrip(this);
            // The shortcut texts are display only; the Ctrl+E and Ctrl+T keys themselves are
            // handled in OnKeyDown.
            TSIExports = new ToolStripItem[2];
            TSIExports[0] = Helper.CreateToolStripMenuItem("Export to Excel", Helper.ToShortcutString(Keys.E | Keys.Control), ContextMenuStrip_ExportToExcel);
            TSIExports[1] = Helper.CreateToolStripMenuItem("Export to Textfile", Helper.ToShortcutString(Keys.T | Keys.Control), ContextMenuStrip_ExportToText);
        }

        #endregion

        #region Disposing

        /// <summary>
        /// Runs only from Dispose(bool). It unhooks handlers from the export and visibility items
        /// before disposing them, then releases the context menu and both lamp bitmaps, nulling
        /// each field so a second call skips it.
        /// </summary>
        private void DisposeInternal(bool disposing) {
            if (disposing) {
                // Must be before Dispose()
                BlockMouseEvents(PanelContent, true);
                BlockMouseEvents(labelMIL, true);
                BlockMouseEvents(MIL, true);

                // The length check guards the two fixed indexes below.
                if (TSIExports != null &&
                    TSIExports.Length >= 2) {
                    TSIExports[0].Click -= ContextMenuStrip_ExportToExcel;
                    TSIExports[1].Click -= ContextMenuStrip_ExportToText;
                    TSIExports = null;
                }

                if (TSIColumnVisibility != null) {
                    foreach (ToolStripMenuItem tsi in TSIColumnVisibility) {
                        tsi.CheckedChanged -= TSIColumnVisibilityCheckedChanged;
                        tsi.Dispose();
                    }
                    TSIColumnVisibility = null;
                }

                ContextMenuStrip?.Dispose();
                ContextMenuStrip = null;

                if (MILImageOn != null) {
                    MILImageOn.Dispose();
                    MILImageOn = null;
                }

                if (MILImageOff != null) {
                    MILImageOff.Dispose();
                    MILImageOff = null;
                }
            }
        }
        #endregion

        #region Overrided Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Panel Panel {
            get { return base.Panel; }
        }
        #endregion

        #region Properties

        [Category("UI Control")]
        [Description("Gets or sets the blink interval, in milliseconds, of the fault indicator.")]
        [DefaultValue(500)]
        public int Interval {
            // Forwards to the timer, so a new value takes effect from the next tick; the WinForms
            // timer rejects values below 1 with an ArgumentOutOfRangeException.
            get { return MILTimer.Interval; }
            set {
                // Change notifications are raised only when the value really changes.
                if (MILTimer.Interval != value) {
                    OnPropertyChanging("Interval");
                    MILTimer.Interval = value;
                    OnPropertyChanged("Interval");
                }
            }
        }

        [Category("UI Control")]
        [Description("Gets or sets the state of the malfunction indicator lamp.")]
        [DefaultValue(typeof(MILStates), "Off")]
        public MILStates MILState {
            get { return mMILState; }
            set {
                if (mMILState != value) {
                    OnPropertyChanging("MILState");

                    mMILState = value;

                    // Blink starts lit so the lamp shows at once; each tick then toggles it, so
                    // with 500 ms the lamp is lit for 500 ms and dark for 500 ms. On and Off stop
                    // the timer so the lamp stays fixed.
                    if (mMILState == MILStates.Blink) {
                        MILOn = true;
                        MILTimer.Start();
                    }
                    else {
                        MILTimer.Stop();
                        if (mMILState == MILStates.On) {
                            MILOn = true;
                        }
                        else {
                            MILOn = false;
                        }
                    }

                    // Forces MIL_Paint to run again with the new flag.
                    MIL.Invalidate();

                    OnPropertyChanged("MILState");
                }
            }
        }

        [Category("UI Control")]
        [Description("Gets or sets the color of the malfunction indicator lamp.")]
        [DefaultValue(typeof(Color), "OrangeRed")]
        public Color MILColor {
            get { return mMILColor; }
            set {
                if (mMILColor != value) {
                    OnPropertyChanging("MILColor");

                    mMILColor = value;

                    // The colour is baked into the lit bitmap, so both images are rebuilt here.
                    PaintMILImages();

                    OnPropertyChanged("MILColor");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataTable Data {
            get { return mData; }
            set {
                // Compared by reference: assigning the same table instance again does nothing, so
                // extended properties changed on its columns are not read again until a different
                // table is assigned.
                if (mData != value) {
                    mData = value;

                    AssignDataSource();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UltraGrid DataGrid {
            get { return ultraGrid; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int[] ColumnOrder {
            get { return mColumnOrder; }
            set {
                // Also compared by reference, so changing the current array in place and assigning
                // it again does not reapply the order.
                if (mColumnOrder != value) {
                    OnPropertyChanging("ColumnOrder");

                    mColumnOrder = value;

                    ApplyColumnOrder();

                    OnPropertyChanged("ColumnOrder");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool[] ColumnVisibility {
            get { return mColumnVisibility; }
            set {
                if (mColumnVisibility != value) {
                    OnPropertyChanging("ColumnVisibility");

                    mColumnVisibility = value;

                    // Only the menu checks are set here. Each check that changes fires
                    // TSIColumnVisibilityCheckedChanged, which hides or shows the grid column and
                    // replaces mColumnVisibility with a new array built from the menu. With no
                    // menu items yet, the array is only stored and is not applied to the grid.
                    if (mColumnVisibility != null && TSIColumnVisibility != null) {
                        for (int i = 0, n = Math.Min(mColumnVisibility.Length, TSIColumnVisibility.Length); i < n; ++i) {
                            TSIColumnVisibility[i].Checked = mColumnVisibility[i];
                        }
                    }

                    OnPropertyChanged("ColumnVisibility");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HoveredRowIndex {
            get { return mHoveredRowIndex; }
        }

        /// <summary>
        /// First band of the grid, or null when the grid has no bands, for example before a data
        /// source is bound.
        /// </summary>
        private UltraGridBand Band {
            get {
                if (ultraGrid.DisplayLayout.Bands.Count == 0) return null;
                return ultraGrid.DisplayLayout.Bands[0];
            }
        }
        #endregion

        #region Event Handling Methods

        /// <summary>
        /// The chosen bitmap is stretched to the panel's client area.
        /// </summary>
        private void MIL_Paint(object sender, PaintEventArgs e) {
            if (MILOn) {
                e.Graphics.DrawImage(MILImageOn, MIL.ClientRectangle);
            }
            else {
                e.Graphics.DrawImage(MILImageOff, MIL.ClientRectangle);
            }
        }

        private void buttonClear_Click(object sender, EventArgs e) {
            OnClear(EventArgs.Empty);
        }

        private void MILTimer_Tick(object sender, EventArgs e) {
            MILOn = !MILOn;
            MIL.Invalidate();
        }

        /// <summary>
        /// Rebuilds the order from each column's VisiblePosition: for each position i it finds the
        /// column j that sits there. For example, with three columns where column 2 was dragged to
        /// the front (positions col0=1, col1=2, col2=0), the result is {2, 0, 1}. A position that
        /// no column holds leaves its slot at 0.
        /// </summary>
        private void ultraGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e) {
            OnPropertyChanging("ColumnOrder");

            // Capture current order
            mColumnOrder = new int[Band.Columns.Count];
            for (int i = 0; i < mColumnOrder.Length; ++i) {
                for (int j = 0; j < Band.Columns.Count; ++j) {
                    if (Band.Columns[j].Header.VisiblePosition == i) {
                        mColumnOrder[i] = j;
                        break;
                    }
                }
            }

            OnPropertyChanged("ColumnOrder");
        }

        /// <summary>
        /// Hit-tests the grid at the mouse point. Header elements and their direct children are
        /// skipped, so hovering a column header reports -1, the same as empty space.
        /// </summary>
        private void ultraGrid_MouseMove(object sender, MouseEventArgs e) {
            UIElement uiElement = ultraGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            int hoveredRowIndex = -1;

            if (uiElement != null && !(uiElement is HeaderUIElement) && !(uiElement.Parent is HeaderUIElement)) {
                UltraGridRow uiRow = uiElement.GetContext(typeof(UltraGridRow)) as UltraGridRow;
                if (uiRow != null) {
                    hoveredRowIndex = uiRow.Index;
                }
            }

            HoverRow(hoveredRowIndex);
        }

        private void ultraGrid_MouseLeave(object sender, EventArgs e) {
            HoverRow(-1);
        }

        private void ContextMenuStrip_ExportToExcel(object sender, EventArgs e) {
            ExportToExcel();
        }

        private void ContextMenuStrip_ExportToText(object sender, EventArgs e) {
            ExportToText();
        }

        /// <summary>
        /// Rebuilds the whole visibility array from every menu item whenever any one of them
        /// toggles, and hides or shows the matching grid column. The last column has no menu item
        /// and is not touched here.
        /// </summary>
        private void TSIColumnVisibilityCheckedChanged(object sender, EventArgs e) {
            OnPropertyChanging("ColumnVisibility");

            mColumnVisibility = new bool[Band.Columns.Count];
            for (int i = 0; i < TSIColumnVisibility.Length; ++i) {
                mColumnVisibility[i] = TSIColumnVisibility[i].Checked;
                Band.Columns[i].Hidden = !TSIColumnVisibility[i].Checked;
            }

            OnPropertyChanged("ColumnVisibility");
        }

        #endregion

        #region Overrided Raising Events

        /// <summary>
        /// Raised only by the Clear button; the control itself does not empty the table.
        /// </summary>
        private void OnClear(EventArgs e) {
            if (Clear != null) Clear(this, e);
        }

        private void OnHoveredRowIndexChanged(Int32EventArgs e) {
            if (HoveredRowIndexChanged != null) HoveredRowIndexChanged(this, e);
        }

        #endregion

        #region Raising Events

        /// <summary>
        /// The order matters: binding first makes the grid create the band and its columns, which
        /// the next three steps read and change.
        /// </summary>
        private void AssignDataSource() {
            ultraGrid.DataSource = mData;

            InitializeColumns();

            ApplyColumnOrder();

            InitializeContextMenuItems();
        }

        /// <summary>
        /// Assumes band column i is the grid column for data column i, so it relies on the grid
        /// creating its columns in the table's column order.
        /// </summary>
        private void InitializeColumns() {
            if (mData == null) return;

            // CellActivation ActivateOnly lets cells be focused and selected for copying without
            // being edited.
            for (int i = 0; i < mData.Columns.Count; i++) {
                // Column properties
                Band.Columns[i].CellActivation = Activation.ActivateOnly;
                // ContentAlignment
                switch (GetContentAlignment(mData.Columns[i])) {
                    case ContentAlignment.BottomCenter:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Bottom;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Center;
                        break;
                    case ContentAlignment.BottomLeft:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Bottom;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Left;
                        break;
                    case ContentAlignment.BottomRight:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Bottom;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Right;
                        break;
                    case ContentAlignment.MiddleCenter:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Middle;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Center;
                        break;
                    case ContentAlignment.MiddleLeft:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Middle;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Left;
                        break;
                    case ContentAlignment.MiddleRight:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Middle;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Right;
                        break;
                    case ContentAlignment.TopCenter:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Top;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Center;
                        break;
                    case ContentAlignment.TopLeft:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Top;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Left;
                        break;
                    case ContentAlignment.TopRight:
                        Band.Columns[i].CellAppearance.TextVAlign = VAlign.Top;
                        Band.Columns[i].CellAppearance.TextHAlign = HAlign.Right;
                        break;
                }
                // Format
                Band.Columns[i].Format = GetFormat(mData.Columns[i]);
                // ValueList
                FaultMemoryValueList valueList = GetValueList(mData.Columns[i]);
                // Each column that has a list gets a new grid ValueList that maps stored values to
                // display text and an image. Empty or missing lists leave the column showing raw
                // values.
                if (valueList != null && valueList.Count > 0) {
                    ValueList list = Band.Layout.ValueLists.Add();
                    list.DisplayStyle = ValueListDisplayStyle.DisplayTextAndPicture;
                    foreach (FaultMemoryValueListItem item in valueList) {
                        ValueListItem listItem = list.ValueListItems.Add(item.Value);
                        listItem.DisplayText = item.DisplayText;
                        listItem.Appearance.Image = item.Image;
                    }
                    Band.Columns[i].ValueList = list;
                }
                // Hidden
                Band.Columns[i].Hidden = GetHidden(mData.Columns[i]);
                // Multi line
                Band.Columns[i].CellMultiLine = GetMultiLine(mData.Columns[i]) ? DefaultableBoolean.True : DefaultableBoolean.Default;
            }
        }

        /// <summary>
        /// Writes the saved order back into VisiblePosition. For {2, 0, 1}, column 2 moves to
        /// position 0, column 0 to position 1 and column 1 to position 2. Entries beyond the column
        /// count, and indexes at or above it, are skipped.
        /// </summary>
        private void ApplyColumnOrder() {
            if (mColumnOrder == null || Band == null) return;

            for (int i = 0, n = Math.Min(mColumnOrder.Length, Band.Columns.Count); i < n; ++i) {
                if (mColumnOrder[i] < Band.Columns.Count) {
                    Band.Columns[mColumnOrder[i]].Header.VisiblePosition = i;
                }
            }
        }

        private void InitializeContextMenuItems() {
            // With no columns, the old visibility items are unhooked and disposed, so
            // GetActionList then offers only the export items.
            if (Band == null || Band.Columns.Count == 0) {
                if (TSIColumnVisibility != null) {
                    foreach (ToolStripMenuItem tsi in TSIColumnVisibility) {
                        tsi.CheckedChanged -= TSIColumnVisibilityCheckedChanged;
                        tsi.Dispose();
                    }
                    TSIColumnVisibility = null;
                }
                return;
            }

            // One item fewer than there are columns, so the last column can never be hidden from
            // this menu. Captions are copied from the headers at this moment.
            TSIColumnVisibility = new ToolStripMenuItem[Band.Columns.Count - 1];
            for (int i = 0; i < Band.Columns.Count - 1; ++i) {
                TSIColumnVisibility[i] = new ToolStripMenuItem(Band.Columns[i].Header.Caption);
                TSIColumnVisibility[i].CheckOnClick = true;
                TSIColumnVisibility[i].Checked = true;
                TSIColumnVisibility[i].CheckedChanged += TSIColumnVisibilityCheckedChanged;
            }
        }

        /// <summary>
        /// The event fires only when the index changes, so mouse moves inside the same row raise
        /// nothing.
        /// </summary>
        private void HoverRow(int rowIndex) {
            if (mHoveredRowIndex != rowIndex) {
                mHoveredRowIndex = rowIndex;

                OnHoveredRowIndexChanged(new Int32EventArgs(rowIndex));
            }
        }

        /// <summary>
        /// A failed export is shown in a message box and is not thrown to the caller. The handlers
        /// below insert the lamp state above the grid data.
        /// </summary>
        private void ExportToExcel() {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Excel files (*.xls)|*.xls|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK) {
                using (UltraGridExcelExporter exporter = new UltraGridExcelExporter()) {
                    exporter.BeginExport += new BeginExportEventHandler(exporter_BeginExport);
                    exporter.HeaderCellExported += new HeaderCellExportedEventHandler(exporter_HeaderCellExported);
                    exporter.CellExported += new CellExportedEventHandler(exporter_CellExported);
                    exporter.EndExport += new EndExportEventHandler(exporter_EndExport);

                    try {
                        exporter.Export(ultraGrid, dialog.FileName);
                    }
                    catch (Exception e) {
                        CustomMessageBox.ShowAsync(WindowTypes.ErrorWindow, HeaderImages.Error, e.Message, e.ToString(), true, true);
                    }
                }
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Writes "MIL" and the state into the starting row, then moves the grid output to row 2,
        /// which leaves row 1 empty. The formatting handlers copy into row 0, so they assume the
        /// export starts there.
        /// </summary>
        private void exporter_BeginExport(object sender, BeginExportEventArgs e) {
            // Export MIL
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[0].Value = "MIL";
            e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[1].Value = mMILState;
            e.CurrentRowIndex = 2;
        }

        /// <summary>
        /// These flags make sure only the first exported header cell and the first exported data
        /// cell lend their format to the lamp cells; EndExport resets them for the next export.
        /// </summary>
        private bool MILHeaderCellFormatSet = false;
        private bool MILCellFormatSet = false;

        private void exporter_HeaderCellExported(object sender, HeaderCellExportedEventArgs e) {
            // Set the formatting for the MIL
            if (!MILHeaderCellFormatSet) {
                MILHeaderCellFormatSet = true;
                // Gives the "MIL" label cell the look of the first grid header cell.
                e.CurrentWorksheet.Rows[0].Cells[0].CellFormat.SetFormatting(e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat);
            }
        }

        private void exporter_CellExported(object sender, CellExportedEventArgs e) {
            // Set the formatting for the MIL
            if (!MILCellFormatSet) {
                MILCellFormatSet = true;
                // Gives the lamp state cell the look of the first exported data cell.
                e.CurrentWorksheet.Rows[0].Cells[1].CellFormat.SetFormatting(e.CurrentWorksheet.Rows[e.CurrentRowIndex].Cells[e.CurrentColumnIndex].CellFormat);
            }
        }

        private void exporter_EndExport(object sender, EndExportEventArgs e) {
            MILHeaderCellFormatSet = false;
            MILCellFormatSet = false;
        }

        /// <summary>
        /// As with the Excel export, any exception from writing is shown in a message box instead
        /// of being thrown.
        /// </summary>
        private void ExportToText() {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "CSV (Tab delimited) files (*.txt)|*.txt|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK) {
                try {
                    TextExport(dialog.FileName);
                }
                catch (Exception e) {
                    CustomMessageBox.ShowAsync(WindowTypes.ErrorWindow, HeaderImages.Error, e.Message, e.ToString(), true, true);
                }
            }
            dialog.Dispose();
        }

        /// <summary>
        /// Writes "MIL", a tab and the state name (for example "MIL\tBlink"), then a blank line,
        /// one line of tab-separated header captions, and one tab-separated line per top-level row.
        /// Columns are taken from the band collection, so hidden columns are included and their
        /// order follows the collection rather than the on-screen positions.
        /// </summary>
        private void TextExport(string file) {
            Stream stream = new FileStream(file, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(stream);
            try {

            // Export MIL
            streamWriter.Write("MIL");
            streamWriter.Write('\t');
            streamWriter.Write(mMILState);
            streamWriter.WriteLine();
            streamWriter.WriteLine(); // Empty line

            // Header
            int count = 0;
            foreach (UltraGridColumn c in Band.Columns) {
                streamWriter.Write(c.Header.Caption);
                // Tabs go only between values: three columns give two tabs and no trailing tab.
                if (count < Band.Columns.Count - 1) {
                    streamWriter.Write('\t');
                }
                count++;
            }
            streamWriter.WriteLine();

            // Data
            foreach (UltraGridRow row in ultraGrid.Rows) {
                count = 0;
                foreach (UltraGridCell cell in row.Cells) {
                    // Each cell value is written as its ToString text, and a null value writes
                    // nothing.
                    streamWriter.Write(cell.Value);
                    if (count < row.Cells.Count - 1) {
                        streamWriter.Write('\t');
                    }
                    count++;
                }
                streamWriter.WriteLine();
            }

            }
            finally {
                // Finish
                streamWriter.Dispose();
                stream.Dispose();
            }
        }

        #endregion

        #region Overrided Methods
        /// <summary>
        /// Builds both lamp bitmaps from a clone of the background resource, and the clone is
        /// released by the using block. The lit image has black pixels recoloured to MILColor and
        /// the border and effect overlays drawn on top. The dark image uses the uncoloured
        /// background with the same overlays. Any exception is swallowed.
        /// </summary>
        private void PaintMILImages() {
            try {
                using (Image miilBackground = (Image)Resources.MILBackground.Clone()) {
                    // On
                    if (MILImageOn != null) MILImageOn.Dispose();
                    // Sized to the panel's size at this moment; if the panel is resized later,
                    // MIL_Paint stretches the bitmap to fit.
                    MILImageOn = new Bitmap(MIL.Width, MIL.Height);

                    Graphics g = Graphics.FromImage(MILImageOn);
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    // Color miilBackground
                    ImageAttributes imageAttributes = new ImageAttributes();
                    ColorMap colorMap = new ColorMap();
                    // Only exactly black pixels are remapped; pixels of any other colour keep
                    // their original colour.
                    colorMap.OldColor = Color.Black;
                    colorMap.NewColor = mMILColor;
                    ColorMap[] colorMapArray = { colorMap };
                    imageAttributes.SetRemapTable(colorMapArray, ColorAdjustType.Bitmap);

                    // Correct brightness
                    float[][] colorMatrixElements = {  
                        new float[] {1, 0, 0, 0, 0},  
                        new float[] {0, 1, 0, 0, 0},  
                        new float[] {0, 0, 1, 0, 0},  
                        new float[] {0, 0, 0, 1, 0},  
                        new float[] {0, 0, 0, 0, 1}  
                    };
                    // The matrix is the identity, so each colour channel passes through unchanged.
                    ColorMatrix colorMatrix = new ColorMatrix(colorMatrixElements);
                    imageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

                    g.DrawImage(miilBackground, MIL.ClientRectangle, 0, 0, miilBackground.Width, miilBackground.Height, GraphicsUnit.Pixel, imageAttributes);
                    g.DrawImage(Resources.MILBorder, MIL.ClientRectangle);
                    g.DrawImage(Resources.MILEffect, MIL.ClientRectangle);

                    if (imageAttributes != null) imageAttributes.Dispose();

                    g.Dispose();

                    // Off
                    if (MILImageOff != null) MILImageOff.Dispose();
                    MILImageOff = new Bitmap(MIL.Width, MIL.Height);

                    g = Graphics.FromImage(MILImageOff);
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    g.DrawImage(miilBackground, MIL.ClientRectangle);
                    g.DrawImage(Resources.MILBorder, MIL.ClientRectangle);
                    g.DrawImage(Resources.MILEffect, MIL.ClientRectangle);

                    g.Dispose();
                }
            }
            catch {
            }
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            // Exactly Ctrl+E exports to Excel and Ctrl+T exports to text; with Shift or Alt also
            // held nothing happens. The base handler still runs in every case.
            if (e.Control &&
                !e.Shift &&
                !e.Alt &&
                e.KeyCode == Keys.E) {
                ExportToExcel();
            }
            else if (e.Control &&
                !e.Shift &&
                !e.Alt &&
                e.KeyCode == Keys.T) {
                ExportToText();
            }
            base.OnKeyDown(e);
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Ctrl+A selects all rows and Ctrl+C copies the selection with headers. The base
            // method is still called afterwards, so the keystroke keeps its normal processing.
            Keys key = (keyData & Keys.KeyCode);
            Keys modifierKeys = (keyData & Keys.Modifiers);

            if (modifierKeys == Keys.Control &&
                key == Keys.A) {
                ultraGrid.Selected.Rows.AddRange(ultraGrid.Rows.All);
            }
            else if (modifierKeys == Keys.Control &&
                key == Keys.C) {
                ultraGrid.PerformAction(UltraGridAction.CopyWithHeaders, false, false);
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        #region Column Handling
        /// <summary>
        /// Throws unless data is bound and the band has columns; each column is then resized to fit
        /// the rows currently visible.
        /// </summary>
        public void AutoSizeColumns() {
            if (mData == null || Band == null || Band.Columns.Count == 0)
                throw new InvalidOperationException("Valid data must be provided to auto size the columns.");

            foreach (UltraGridColumn c in Band.Columns) {
                c.PerformAutoResize(PerformAutoSizeType.VisibleRows, true);
            }
        }

        public void AutoSizeColumn(int index) {
            if (mData == null || Band == null || Band.Columns.Count == 0)
                throw new InvalidOperationException("Valid data must be provided to auto size the columns.");
            // Valid indexes run from 0 to the column count minus 1.
            if (index < 0 || index >= Band.Columns.Count)
                throw new ArgumentOutOfRangeException("index", "Index must be non-negative and less than the count of the columns.");

            Band.Columns[index].PerformAutoResize(PerformAutoSizeType.VisibleRows);
        }

        #endregion

        #region Methods
        public void RefreshDisplay() {
            // Redraws the existing rows without rebinding the data source.
            ultraGrid.Rows.Refresh(RefreshRow.RefreshDisplay);
        }
        #endregion

        #region DataColumn

        /// <summary>
        /// Returns TopLeft when no alignment was stored. These settings are read only when Data is
        /// assigned, so set them on the columns before assigning the table.
        /// </summary>
        public static ContentAlignment GetContentAlignment(DataColumn column) {
            object contentAlignment = column.ExtendedProperties[DataColumnExtendedPropertyContentAlignment];
            if (contentAlignment != null) return (ContentAlignment)contentAlignment;
            return ContentAlignment.TopLeft;
        }

        public static void SetContentAlignment(DataColumn column, ContentAlignment value) {
            column.ExtendedProperties[DataColumnExtendedPropertyContentAlignment] = value;
        }

        public static string GetFormat(DataColumn column) {
            // Returns null when no format was stored, which leaves the grid's default formatting.
            return (string)column.ExtendedProperties[DataColumnExtendedPropertyFormat];
        }

        public static void SetFormat(DataColumn column, string value) {
            column.ExtendedProperties[DataColumnExtendedPropertyFormat] = value;
        }

        public static FaultMemoryValueList GetValueList(DataColumn column) {
            return (FaultMemoryValueList)column.ExtendedProperties[DataColumnExtendedPropertyValueList];
        }

        public static void SetValueList(DataColumn column, FaultMemoryValueList value) {
            column.ExtendedProperties[DataColumnExtendedPropertyValueList] = value;
        }

        public static bool GetHidden(DataColumn column) {
            object hidden = column.ExtendedProperties[DataColumnExtendedPropertyHidden];
            // An entry that was never set counts as false, so columns are visible by default.
            return hidden != null && (bool)hidden;
        }

        public static void SetHidden(DataColumn column, bool value) {
            column.ExtendedProperties[DataColumnExtendedPropertyHidden] = value;
        }

        public static bool GetMultiLine(DataColumn column) {
            object multiLine = column.ExtendedProperties[DataColumnExtendedPropertyMultiLine];
            // Likewise false when unset, which leaves the grid's default line handling.
            return multiLine != null && (bool)multiLine;
        }

        public static void SetMultiLine(DataColumn column, bool value) {
            column.ExtendedProperties[DataColumnExtendedPropertyMultiLine] = value;
        }

        #endregion

        #region ISupportDynamicActionList Implementation
        /// <summary>
        /// Returns the two export items, a separator created anew on each call, and, when columns
        /// exist, the column visibility items. The same export and visibility instances are
        /// returned every time.
        /// </summary>
        ToolStripItem[] ISupportDynamicActionList.GetActionList() {
            List<ToolStripItem> toolStripItems = new List<ToolStripItem>();

            // Excel
            toolStripItems.AddRange(TSIExports);
            // Separator
            toolStripItems.Add(new ToolStripSeparator());
            // Columns
            if (TSIColumnVisibility != null) {
                toolStripItems.AddRange(TSIColumnVisibility);
            }

            return toolStripItems.ToArray();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Disposes the designer components, then releases this control's own resources, then lets
        /// the base class dispose.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }

                // Dispose
                DisposeInternal(disposing);
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Infragistics generated
        /// <summary>
        /// The grid is set to read-only (no update, delete or filtering) and allows column moving
        /// within the band, which raises the AfterColPosChanged event that is used to capture the
        /// column order.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            this.buttonClear = new System.Windows.Forms.Button();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.labelMIL = new System.Windows.Forms.Label();
            this.MIL = new System.Windows.Forms.Panel();
            this.MILTimer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.Location = new System.Drawing.Point(172, 9);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 32);
            this.buttonClear.TabIndex = 2;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // ultraGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ultraGrid.DisplayLayout.Appearance = appearance1;
            this.ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.ultraGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ultraGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ultraGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.TemplateOnBottom;
            this.ultraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinBand;
            this.ultraGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.Copy;
            this.ultraGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ultraGrid.DisplayLayout.Override.CellAppearance = appearance13;
            this.ultraGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            appearance16.BackColor = System.Drawing.SystemColors.Control;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance16;
            appearance19.TextHAlignAsString = "Left";
            this.ultraGrid.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.ultraGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            this.ultraGrid.DisplayLayout.Override.RowAppearance = appearance20;
            this.ultraGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Free;
            this.ultraGrid.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            this.ultraGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.Single;
            appearance23.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance23;
            this.ultraGrid.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.ExpandOnClipped;
            this.ultraGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.ultraGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid.Location = new System.Drawing.Point(3, 50);
            this.ultraGrid.Name = "ultraGrid";
            this.ultraGrid.Size = new System.Drawing.Size(250, 144);
            this.ultraGrid.TabIndex = 3;
            this.ultraGrid.Text = "ultraGrid1";
            this.ultraGrid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.ultraGrid_AfterColPosChanged);
            this.ultraGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraGrid_MouseMove);
            this.ultraGrid.MouseLeave += new System.EventHandler(this.ultraGrid_MouseLeave);
            // 
            // labelMIL
            // 
            this.labelMIL.Location = new System.Drawing.Point(3, 11);
            this.labelMIL.Name = "labelMIL";
            this.labelMIL.Size = new System.Drawing.Size(48, 22);
            this.labelMIL.TabIndex = 4;
            this.labelMIL.Text = "MIL";
            this.labelMIL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MIL
            // 
            this.MIL.Location = new System.Drawing.Point(57, 11);
            this.MIL.Name = "MIL";
            this.MIL.Size = new System.Drawing.Size(25, 22);
            this.MIL.TabIndex = 5;
            this.MIL.Paint += new System.Windows.Forms.PaintEventHandler(this.MIL_Paint);
            // 
            // MILTimer
            // 
            this.MILTimer.Interval = 500;
            this.MILTimer.Tick += new System.EventHandler(this.MILTimer_Tick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoScroll = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ultraGrid, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(256, 182);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelMIL);
            this.panel1.Controls.Add(this.MIL);
            this.panel1.Controls.Add(this.buttonClear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(250, 41);
            this.panel1.TabIndex = 0;
            // 
            // FaultMemory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "FaultMemory";
            this.Size = new System.Drawing.Size(256, 200);
            this.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
