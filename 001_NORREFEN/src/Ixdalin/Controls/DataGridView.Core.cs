/*
 * Holds the state behind a table editor for curves and maps: values indexed [column, row],
 * optional display texts and verbal values, and x and y axes, all shown in an inner grid whose
 * headers can be edited. Setting Value, an axis or the display data runs the build-up chain
 * CreateColumns, CreateRows and CreateCells. That chain reshapes the grid only when its size
 * changes, writes the axes into the headers and renews the limit buffers. The operation point is
 * then recomputed as the cells nearest to the current axis position. Calculations and pastes first
 * gather all their targets, then pass them one by one to FireChangingEvent with LastEvent marking
 * the final one; resets are only requested through ResetValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NORREFEN.Controls;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Core of the data grid view: the inner grid, the value and axis data, the table build-up,
    /// the operation point, the events and the context menu handlers.
    /// </summary>
    public partial class DataGridView : HeaderedRaceConControl, ISupportDynamicActionList, IStateFlashing
    {
        #region Fields

        /// <summary>
        /// The grid that actually shows the table; columns, rows, headers and the selection all
        /// live there.
        /// </summary>
        private DataGridViewHeaderEdit mRootControl;

        /// <summary>
        /// Indexed [column, row]. Whenever it is not null, its first dimension sets the column
        /// count and its second the row count.
        /// </summary>
        private double[,] mValue;
        private string[,] mDisplayValue;
        private string[] mVerbalValue;
        private double[] mXAxisValue;
        private double[] mYAxisValue;
        private string[] mXAxisDisplayValue;
        private string[] mYAxisDisplayValue;
        private AxisStates mXAxisState = AxisStates.ReadOnly;
        private AxisStates mYAxisState = AxisStates.ReadOnly;
        private ReferenceIndicator[,] mReferenceIndicators;
        private ReferenceIndicator[] mXAxisReferenceIndicators;
        private ReferenceIndicator[] mYAxisReferenceIndicators;
        private string mTopLeftHeaderCellDisplayValue;

        private int mDecimalPlaces;
        private int mXAxisDecimalPlaces;
        private int mYAxisDecimalPlaces;
        private double mIncrement;
        private double mXAxisIncrement;
        private double mYAxisIncrement;
        private double mMinimum;
        /// <summary>
        /// Unlike the other minimums this one starts at Double.MinValue, so ConstrainValueX lets
        /// any low x value through until a minimum is assigned.
        /// </summary>
        private double mXAxisMinimum = Double.MinValue;
        private double mYAxisMinimum;
        private bool mAlarmBlinking;
        private bool mTextFormat;
        private bool mDirectEdit;
        private bool mRowHeaderArrowVisible;
        private bool mInnerChartFocussed;
        private DataGridViewAutoSizeRowsMode mAutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
        private bool mAutoSizeRowsFill;

        private bool mOperationPoint;
        private double mXAxisOperationPoint;
        private double mYAxisOperationPoint;
        private OperationPointStyles mOperationPointStyle = OperationPointStyles.Rectangle;
        /// <summary>
        /// Cell addresses (column, row) of the first and last cell the operation point covers;
        /// -1 while there is no operation point.
        /// </summary>
        private Point mOperationPointStart = new Point(-1, -1);
        private Point mOperationPointEnd = new Point(-1, -1);

        private LinearGradientBrush mColorSpectrum;
        private bool mShowColorSpectrum;
        /// <summary>
        /// NaN until a non-null Value is assigned; the Value setter then fills both through MinMax
        /// from that array.
        /// </summary>
        private double ValueMinimum = Double.NaN;
        private double ValueMaximum = Double.NaN;

        private bool CellWrapMode;
        private Color[] mCellWrapModeColors;
        private bool[,] mShowCellWrapModeColors;
        private bool[] mShowXAxisCellWrapModeColors;
        private bool[] mShowYAxisCellWrapModeColors;

        /// <summary>
        /// Limit state per cell, shaped like Value and recreated empty by every CreateCells call;
        /// null while there is no Value.
        /// </summary>
        private Limits[,] LimitBuffer;
        /// <summary>
        /// Sized to the larger of the column count and the axis length, so every axis point has a
        /// slot even when the axis is longer than the table; the y-axis buffer follows the same
        /// rule with rows.
        /// </summary>
        private Limits[] XAxisLimitBuffer;
        private Limits[] YAxisLimitBuffer;
        private int LimitTimerLoop;
        private int LimitTimerLoopEnd;

        /// <summary>
        /// Set by batch operations before each change: true marks the last change of the batch.
        /// </summary>
        private bool LastEvent;
        /// <summary>
        /// The cell text (cells) or the axis value (headers) at the beginning of an edit.
        /// </summary>
        private object ValueAtBeginEdit;
        /// <summary>
        /// Set only around the Columns.Clear calls of this class and cleared right after each of
        /// them.
        /// </summary>
        private bool ClearingColumns;
        private bool ReceivingModificationPoint;
        private int PreviousHorizontalScrollingOffset;

        private ContextMenuStrip ContextMenuStripTemplate;
        private ToolStripItem[] TSIClipboard;
        private ToolStripItem[] TSICalculations;
        private ToolStripItem[] TSIOPCalculations;
        private ToolStripItem[] TSIOnlyNumericCalculations;
        private ToolStripItem[] TSIHeaderEdit;
        private ToolStripMenuItem HeaderEditContextMenuItem;
        private ToolStripMenuItem TSIHeaderEditX;
        private ToolStripMenuItem TSIHeaderEditY;
        private ToolStripMenuItem TSIInterpolationX;
        private ToolStripMenuItem TSIInterpolationY;
        private ToolStripMenuItem TSIOPFix;
        private ToolStripMenuItem TSIOPClearFixed;
        private ToolStripMenuItem TSIResetToReference;
        private ToolStripMenuItem TSIOPResetToReference;
        private ToolStripMenuItem TSIResetMapToReference;

        #endregion

        #region Events

        public event EventHandler<CharacteristicInfoLimitEventArgs> AlarmCalling;
        public event EventHandler<CharacteristicInfoLimitEventArgs> AlarmCallingX;
        public event EventHandler<CharacteristicInfoLimitEventArgs> AlarmCallingY;
        public event EventHandler<CharacteristicInfoLimitEventArgs> HardLimitViolation;
        public event EventHandler<CharacteristicInfoLimitEventArgs> HardLimitViolationX;
        public event EventHandler<CharacteristicInfoLimitEventArgs> HardLimitViolationY;
        public event EventHandler<CharacteristicInfoLimitEventArgs> ConstrainLimitViolation;
        public event EventHandler<EditTextEventArgs> EditTextValidating;
        public event EventHandler<FormatChangingEventArgs> FormatChanging;
        public event EventHandler<AxisCancelEventArgs> AxisBeginEdit;
        public event EventHandler<AxisChangingEventArgs> AxisChanging;
        public event EventHandler<AxisChangedEventArgs> AxisChanged;
        public event EventHandler<AxisPointsEventsArgs> ModifyAxisPointWithDialog;
        public event EventHandler<ModificationPointChangedEventArgs> ModificationPointChanged;
        /// <summary>
        /// The sender is the colour the modification point is to be drawn with.
        /// </summary>
        public event EventHandler ModificationPointColorChanged;
        public event EventHandler<CurveValueChangingEventArgs> CurveChanging;
        public event EventHandler<CurveValueChangedEventArgs> CurveChanged;
        public event EventHandler<MapValueChangingEventArgs> MapChanging;
        public event EventHandler<MapValueChangedEventArgs> MapChanged;
        public event EventHandler<ResetValueEventArgs> ResetValue;
        public event EventHandler<ResetIncrementEventArgs> ResetIncrement;
        public event EventHandler<CalculationEventArgs> Calculation;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the inner grid.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataGridViewHeaderEdit RootControl
        {
            get { return mRootControl; }
        }

        /// <summary>
        /// Gets or sets the values, indexed [column, row]: a curve has one row, a map one row per y-axis value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[,] Value
        {
            get { return mValue; }
            set
            {
                // Compared by reference, so an array changed in place and assigned again does not
                // rebuild anything.
                if (mValue != value)
                {
                    OnPropertyChanging("Value");
                    mValue = value;
                    // Without values there is nothing the menu could act on.
                    ContextMenuStripTemplate.Enabled = mValue != null;
                    if (mValue != null)
                    {
                        mValue.MinMax(out ValueMinimum, out ValueMaximum);
                    }
                    // The columns are always rebuilt because the column type depends on the value
                    // format. CreateColumns(true) also recreates the rows, so CreateCells then
                    // finds the shape already matching.
                    ClearingColumns = true;
                    mRootControl.Columns.Clear();
                    ClearingColumns = false;
                    CreateColumns(true);
                    CreateCells();
                    // New values are reported when they lie beyond a limit.
                    SetLimit(true);
                    // Runs last, after rows and columns exist, because the covered cells are
                    // looked up in the rebuilt grid.
                    SetOperationPoint();
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Gets or sets the texts shown instead of the values, indexed like Value; null entries show the value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[,] DisplayValue
        {
            get { return mDisplayValue; }
            set
            {
                if (mDisplayValue != value)
                {
                    OnPropertyChanging("DisplayValue");
                    mDisplayValue = value;
                    // DisplayValue never changes the table shape. CreateCells rewrites all cells,
                    // and a display array smaller than the table leaves the extra cells showing
                    // their values.
                    CreateCells();
                    OnPropertyChanged("DisplayValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the verbal values a cell can take; with verbal values the cells are edited by a combo box.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] VerbalValue
        {
            get { return mVerbalValue; }
            set
            {
                if (mVerbalValue != value)
                {
                    OnPropertyChanging("VerbalValue");
                    mVerbalValue = value;
                    // The column type depends on the verbal values, so the columns are rebuilt.
                    ClearingColumns = true;
                    mRootControl.Columns.Clear();
                    ClearingColumns = false;
                    CreateColumns(true);
                    CreateCells();
                    OnPropertyChanged("VerbalValue");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[] XAxisValue
        {
            get { return mXAxisValue; }
            set
            {
                if (mXAxisValue != value)
                {
                    OnPropertyChanging("XAxisValue");
                    mXAxisValue = value;
                    // With a Value present the column count comes from Value, so only header texts
                    // and limits are refreshed; columns are rebuilt only when there is no Value
                    // and the axis length changes the count.
                    CreateColumns(false);
                    SetLimitX(false);
                    SetOperationPoint();
                    OnPropertyChanged("XAxisValue");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[] YAxisValue
        {
            get { return mYAxisValue; }
            set
            {
                if (mYAxisValue != value)
                {
                    OnPropertyChanging("YAxisValue");
                    mYAxisValue = value;
                    // Like the x-axis: rows are recreated only when the row count changes, which
                    // without a Value follows the y-axis length.
                    CreateRows(false);
                    SetLimitY(false);
                    SetOperationPoint();
                    OnPropertyChanged("YAxisValue");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] XAxisDisplayValue
        {
            get { return mXAxisDisplayValue; }
            set
            {
                if (mXAxisDisplayValue != value)
                {
                    OnPropertyChanging("XAxisDisplayValue");
                    mXAxisDisplayValue = value;
                    CreateColumns(false);
                    OnPropertyChanged("XAxisDisplayValue");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] YAxisDisplayValue
        {
            get { return mYAxisDisplayValue; }
            set
            {
                if (mYAxisDisplayValue != value)
                {
                    OnPropertyChanging("YAxisDisplayValue");
                    mYAxisDisplayValue = value;
                    CreateRows(false);
                    OnPropertyChanged("YAxisDisplayValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets the verbal values of the x-axis; an inline edit of a column header then uses a combo box.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] XAxisVerbalValue
        {
            get { return mRootControl.XAxisVerbalValue; }
            set
            {
                if (mRootControl.XAxisVerbalValue != value)
                {
                    OnPropertyChanging("XAxisVerbalValue");
                    mRootControl.XAxisVerbalValue = value;
                    OnPropertyChanged("XAxisVerbalValue");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] YAxisVerbalValue
        {
            get { return mRootControl.YAxisVerbalValue; }
            set
            {
                if (mRootControl.YAxisVerbalValue != value)
                {
                    OnPropertyChanging("YAxisVerbalValue");
                    mRootControl.YAxisVerbalValue = value;
                    OnPropertyChanged("YAxisVerbalValue");
                }
            }
        }

        /// <summary>
        /// Gets or sets how the x-axis can be changed; only InlineEditable lets the user edit the column headers.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets how the x-axis can be changed."), DefaultValue(AxisStates.ReadOnly)]
        public AxisStates XAxisState
        {
            get { return mXAxisState; }
            set
            {
                if (mXAxisState != value)
                {
                    OnPropertyChanging("XAxisState");
                    mXAxisState = value;
                    // Only InlineEditable lets the user type into the headers.
                    // SupportHeaderEditContextMenu still offers the dialog for every state except
                    // ReadOnly and NotAvailable.
                    mRootControl.ColumnHeadersEditable = mXAxisState == AxisStates.InlineEditable;
                    OnPropertyChanged("XAxisState");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets how the y-axis can be changed."), DefaultValue(AxisStates.ReadOnly)]
        public AxisStates YAxisState
        {
            get { return mYAxisState; }
            set
            {
                if (mYAxisState != value)
                {
                    OnPropertyChanging("YAxisState");
                    mYAxisState = value;
                    mRootControl.RowHeadersEditable = mYAxisState == AxisStates.InlineEditable;
                    OnPropertyChanged("YAxisState");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReferenceIndicator[] XAxisReferenceIndicators
        {
            get { return mXAxisReferenceIndicators; }
            set
            {
                // Reassigning the same array still repaints: the owner changes it in place.
                mXAxisReferenceIndicators = value;
                mRootControl.Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReferenceIndicator[] YAxisReferenceIndicators
        {
            get { return mYAxisReferenceIndicators; }
            set
            {
                mYAxisReferenceIndicators = value;
                mRootControl.Invalidate();
            }
        }

        [Category("UI Control"), Description("Gets or sets a value indicating whether the values can be changed."), DefaultValue(false)]
        public bool ReadOnly
        {
            get { return mRootControl.ReadOnly; }
            set
            {
                if (mRootControl.ReadOnly != value)
                {
                    OnPropertyChanging("ReadOnly");
                    CancelEditingCells();
                    mRootControl.ReadOnly = value;
                    OnPropertyChanged("ReadOnly");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets a value indicating whether arrows show the changes against the reference."), DefaultValue(true)]
        public bool ShowChanges
        {
            get { return mShowChanges; }
            set
            {
                if (mShowChanges != value)
                {
                    OnPropertyChanging("ShowChanges");
                    mShowChanges = value;
                    mRootControl.Invalidate();
                    OnPropertyChanged("ShowChanges");
                }
            }
        }

        [Category("UI Control"), Description("Gets or sets a value indicating whether the row headers are visible."), DefaultValue(true)]
        public bool RowHeadersVisible
        {
            get { return mRowHeadersVisible; }
            set
            {
                if (mRowHeadersVisible != value)
                {
                    OnPropertyChanging("RowHeadersVisible");
                    mRowHeadersVisible = value;
                    mRootControl.RowHeadersVisible = value;
                    OnPropertyChanged("RowHeadersVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a chart that shows the same data has the focus;
        /// the selection is then drawn as focused.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool InnerChartFocussed
        {
            get { return mInnerChartFocussed; }
            set
            {
                if (mInnerChartFocussed != value)
                {
                    mInnerChartFocussed = value;
                    mRootControl.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the "Edit Axis" menu is offered. It is shown
        /// only for axes that exist and are not read-only.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SupportHeaderEditContextMenu
        {
            get
            {
                // Reading this getter updates the visibility of both Edit Axis items as a side
                // effect, so the items reflect the axes as they were at the last read.
                TSIHeaderEditX.Visible = mXAxisValue != null && mXAxisState != AxisStates.ReadOnly && mXAxisState != AxisStates.NotAvailable;
                TSIHeaderEditY.Visible = mYAxisValue != null && mYAxisState != AxisStates.ReadOnly && mYAxisState != AxisStates.NotAvailable;
                return supportHeaderEditContextMenu && (TSIHeaderEditX.Visible || TSIHeaderEditY.Visible);
            }
            set { supportHeaderEditContextMenu = value; }
        }

        /// <summary>
        /// Cells hold numbers: neither text editing nor verbal values are active.
        /// </summary>
        private bool NumericValue
        {
            get { return !mTextFormat && mVerbalValue == null; }
        }

        /// <summary>
        /// Cells are edited by choosing one of the verbal values.
        /// </summary>
        private bool ComboBoxDisplay
        {
            get { return !mTextFormat && mVerbalValue != null; }
        }

        /// <summary>
        /// A curve has no y-axis; its values fill one row.
        /// </summary>
        private bool IsCurve
        {
            get { return mYAxisValue == null; }
        }

        /// <summary>
        /// The culture in which values are written into and read from the cells.
        /// </summary>
        private CultureInfo CultureInfo
        {
            get { return System.Globalization.CultureInfo.CurrentCulture; }
        }

        /// <summary>
        /// Gets the sides of the visible area the operation point lies beyond; None when it is visible.
        /// </summary>
        private AnchorStyles OperationPointOutDirection
        {
            get
            {
                AnchorStyles outDirection;
                // Only the out direction is used. A table without an x-axis or without cells
                // reports None.
                ValueToPoint(mXAxisOperationPoint, mYAxisOperationPoint, out outDirection);
                return outDirection;
            }
        }

        #endregion

        #region Table build-up

        private int ColumnCountNeeded
        {
            // Value decides the shape when present, otherwise the axis does. For example, a 5×3
            // Value gives 5 columns whatever the x-axis holds, and no Value with an 8-point x-axis
            // gives 8 empty columns.
            get { return mValue != null ? mValue.GetLength(0) : (mXAxisValue != null ? mXAxisValue.Length : 0); }
        }

        private int RowCountNeeded
        {
            get { return mValue != null ? mValue.GetLength(1) : (mYAxisValue != null ? mYAxisValue.Length : 0); }
        }

        /// <summary>
        /// Creates the columns (all of them when rebuild is true or the number changed) and writes
        /// the x-axis into the column headers.
        /// </summary>
        private void CreateColumns(bool rebuild)
        {
            int count = ColumnCountNeeded;
            // A changed column count is handled as a full rebuild: the old columns are cleared and
            // count new ones are created.
            if (!rebuild && mRootControl.Columns.Count != count)
            {
                ClearingColumns = true;
                mRootControl.Columns.Clear();
                ClearingColumns = false;
                rebuild = true;
            }
            if (rebuild)
            {
                for (int x = 0; x < count; x++)
                {
                    mRootControl.Columns.Add(CreateColumn());
                }
                // Rows come after the columns, because CreateRows makes none while the grid has no
                // columns.
                CreateRows(true);
            }
            for (int x = 0; x < mRootControl.Columns.Count; x++)
            {
                // For each header the display text wins over the axis number. Positions beyond
                // both arrays get an empty header.
                if (mXAxisDisplayValue != null && x < mXAxisDisplayValue.Length && mXAxisDisplayValue[x] != null)
                {
                    SetColumnValue(x, mXAxisDisplayValue[x]);
                }
                else if (mXAxisValue != null && x < mXAxisValue.Length)
                {
                    SetColumnValue(x, mXAxisValue[x]);
                }
                else
                {
                    SetColumnValue(x, null);
                }
            }
            // Recreated on every column pass, so earlier x-axis limit states are dropped and
            // SetLimitX evaluates them afresh.
            XAxisLimitBuffer = new Limits[Math.Max(mRootControl.Columns.Count, mXAxisValue != null ? mXAxisValue.Length : 0)];
            SetLimitX(false);
        }

        /// <summary>
        /// The column type follows the value format: text boxes for TextFormat, combo boxes for
        /// verbal values, numeric boxes otherwise.
        /// </summary>
        private DataGridViewColumn CreateColumn()
        {
            DataGridViewColumn column;
            if (mTextFormat)
            {
                column = new DataGridViewTextBoxColumn { CellTemplate = new DataGridViewTextBoxCell { MaxInputLength = mMaxLength } };
            }
            else if (mVerbalValue != null)
            {
                // Each column gets its own list of the verbal values. DisplayStyle Nothing draws
                // the cell without a drop-down button.
                var comboBoxColumn = new DataGridViewComboBoxColumn { CellTemplate = new DataGridViewComboBoxCustomCell() };
                comboBoxColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                comboBoxColumn.Items.AddRange(mVerbalValue);
                column = comboBoxColumn;
            }
            else
            {
                column = new DataGridViewNumericBoxColumn { Format = mFormat, DecimalPlaces = mDecimalPlaces };
            }
            column.SortMode = DataGridViewColumnSortMode.NotSortable;
            return column;
        }

        /// <summary>
        /// Creates the rows (all of them when rebuild is true or the number changed) and writes the
        /// y-axis into the row headers.
        /// </summary>
        private void CreateRows(bool rebuild)
        {
            // A grid without columns gets no rows, because DataGridView refuses to add rows before
            // any column exists.
            int count = mRootControl.Columns.Count > 0 ? RowCountNeeded : 0;
            // Unlike the columns, rows are recreated whenever the count differs, even when rebuild
            // is false.
            if (rebuild || mRootControl.Rows.Count != count)
            {
                mRootControl.Rows.Clear();
                if (count > 0)
                {
                    mRootControl.Rows.Add(count);
                }
            }
            for (int y = 0; y < mRootControl.Rows.Count; y++)
            {
                if (mYAxisDisplayValue != null && y < mYAxisDisplayValue.Length && mYAxisDisplayValue[y] != null)
                {
                    SetRowValue(y, mYAxisDisplayValue[y]);
                }
                else if (mYAxisValue != null && y < mYAxisValue.Length)
                {
                    SetRowValue(y, mYAxisValue[y]);
                }
                else
                {
                    SetRowValue(y, null);
                }
            }
            YAxisLimitBuffer = new Limits[Math.Max(mRootControl.Rows.Count, mYAxisValue != null ? mYAxisValue.Length : 0)];
            SetLimitY(false);
            AutoResize();
        }

        /// <summary>
        /// Writes Value and DisplayValue into the cells and checks every cell against the limits.
        /// </summary>
        private void CreateCells()
        {
            // The shape is checked first so the cell loop never indexes past the grid. A column
            // rebuild includes the rows, so rows are rebuilt alone only when the columns already
            // fit.
            if (mRootControl.Columns.Count != ColumnCountNeeded)
            {
                CreateColumns(false);
            }
            else if (mRootControl.Rows.Count != RowCountNeeded)
            {
                CreateRows(true);
            }
            LimitBuffer = mValue == null ? null : new Limits[mValue.GetLength(0), mValue.GetLength(1)];
            for (int y = 0; y < mRootControl.Rows.Count; y++)
            {
                for (int x = 0; x < mRootControl.Columns.Count; x++)
                {
                    // Each array is bounds-checked on its own because the grid may be sized by an
                    // axis and be larger than DisplayValue or Value; missing entries become null.
                    string display = (mDisplayValue != null && x < mDisplayValue.GetLength(0) && y < mDisplayValue.GetLength(1)) ? mDisplayValue[x, y] : null;
                    DataGridViewCell cell = mRootControl.Rows[y].Cells[x];
                    DataGridViewNumericBoxCell numericCell = cell as DataGridViewNumericBoxCell;
                    if (numericCell != null)
                    {
                        // A numeric cell keeps its number and shows the display text over it.
                        numericCell.DisplayValue = display;
                        SetValue(x, y, (mValue != null && x < mValue.GetLength(0) && y < mValue.GetLength(1)) ? (object)mValue[x, y] : null);
                    }
                    else if (display != null)
                    {
                        // Text and combo cells have no overlay, so the display text replaces the
                        // value itself.
                        SetValue(x, y, display);
                    }
                    else
                    {
                        SetValue(x, y, (mValue != null && x < mValue.GetLength(0) && y < mValue.GetLength(1)) ? (object)mValue[x, y] : null);
                    }
                }
            }
            SetLimit(false);
            AutoResize();
            mRootControl.Invalidate();
        }

        /// <summary>
        /// Fits the row headers to their contents, gives all columns the width of the widest one and fits the rows.
        /// </summary>
        private void AutoResize()
        {
            // Row headers are sized only when they are shown and there is at least one row to
            // measure.
            if (mRootControl.RowHeadersVisible && mRootControl.Rows.Count > 0)
            {
                mRootControl.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
            }
            // Mono gives every column its minimum as preferred width, so the minimum carries the
            // width of the widest text.
            foreach (DataGridViewColumn column in mRootControl.Columns)
            {
                // Starts from the width of the header text; the header font falls back to the
                // control font when the style sets none.
                int width = TextRenderer.MeasureText(System.Convert.ToString(column.HeaderCell.Value, CultureInfo), mRootControl.ColumnHeadersDefaultCellStyle.Font ?? Font).Width;
                foreach (DataGridViewRow row in mRootControl.Rows)
                {
                    width = Math.Max(width, TextRenderer.MeasureText(System.Convert.ToString(row.Cells[column.Index].FormattedValue, CultureInfo), Font).Width);
                }
                // For example, header text of 30 px, a widest cell of 42 px and cell padding of 4
                // px in total give max(5, 42 + 4 + 4) = 50 px.
                column.MinimumWidth = Math.Max(5, width + mRootControl.DefaultCellStyle.Padding.Horizontal + 4);
            }
            AutoResizeColumns();
            AutoResizeRows();
        }

        /// <summary>
        /// For example, 3.14159 with 2 places gives 3.14, and with −1 gives the full 3.14159; the
        /// decimal separator follows the culture passed in.
        /// </summary>
        private static string FormatValue(double value, int decimalPlaces, CultureInfo culture)
        {
            // Negative decimal places mean the full number, as in the header painting.
            return decimalPlaces < 0 ? value.ToString(culture) : value.ToString("F" + decimalPlaces.ToString(CultureInfo.InvariantCulture), culture);
        }

        private static StringFormat ContentAlignmentToStringAlignment(DataGridViewContentAlignment alignment)
        {
            // A new, disposable StringFormat is created on every call and the caller owns it.
            // NoWrap with EllipsisCharacter keeps the text on one line and ends an overlong text
            // with an ellipsis.
            StringFormat stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            stringFormat.Trimming = StringTrimming.EllipsisCharacter;
            // The horizontal part of the alignment sets Alignment and the vertical part sets
            // LineAlignment; NotSet falls to the defaults and is centred both ways.
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
                default:
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
            }
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.TopRight:
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case DataGridViewContentAlignment.BottomLeft:
                case DataGridViewContentAlignment.BottomCenter:
                case DataGridViewContentAlignment.BottomRight:
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
            }
            return stringFormat;
        }

        #endregion

        #region Colour spectrum

        /// <summary>
        /// Looks the value up in the brush's interpolation colours; the value range maps onto the positions 0..1.
        /// </summary>
        private static Color InterpolateColorInterpolation(LinearGradientBrush brush, double minimum, double maximum, double value)
        {
            ColorBlend blend = brush.InterpolationColors;
            double position = SpectrumPosition(minimum, maximum, value);
            // A range or value containing NaN, or a brush without interpolation colours, gives
            // Color.Empty.
            if (Double.IsNaN(position) || blend.Colors.Length == 0)
            {
                return Color.Empty;
            }
            // Positions rise from 0 to 1, and the first stop at or past the value closes its
            // segment. For example, stops 0, 0.5 and 1 with blue, green and red at position 0.75
            // give i = 2, width 0.5 and ratio (0.75 − 0.5) / 0.5 = 0.5, halfway from green to red.
            for (int i = 1; i < blend.Positions.Length; i++)
            {
                if (position <= blend.Positions[i])
                {
                    double width = blend.Positions[i] - blend.Positions[i - 1];
                    // Two stops at the same position give width 0, and the later colour is then
                    // taken in full.
                    return Blend(blend.Colors[i - 1], blend.Colors[i], width > 0 ? (position - blend.Positions[i - 1]) / width : 1);
                }
            }
            // Reached only when no stop lies at or past the position, for example a blend whose
            // last position is below 1.
            return blend.Colors[blend.Colors.Length - 1];
        }

        /// <summary>
        /// Blends linearly between the two end colours of the brush.
        /// </summary>
        private static Color InterpolateColorLinear(LinearGradientBrush brush, double minimum, double maximum, double value)
        {
            double position = SpectrumPosition(minimum, maximum, value);
            if (Double.IsNaN(position))
            {
                return Color.Empty;
            }
            // LinearColors holds the start and end colour of the brush.
            return Blend(brush.LinearColors[0], brush.LinearColors[1], position);
        }

        /// <summary>
        /// The relative position of value in [minimum, maximum], clamped to 0..1; a table of equal values gives 0.
        /// </summary>
        private static double SpectrumPosition(double minimum, double maximum, double value)
        {
            if (Double.IsNaN(value) || Double.IsNaN(minimum) || Double.IsNaN(maximum))
            {
                return Double.NaN;
            }
            // A table whose values are all equal has no span, so every value then sits at the low
            // end.
            if (maximum <= minimum)
            {
                return 0;
            }
            // For example, with minimum 10 and maximum 30, value 25 gives 0.75, value 40 is
            // clamped to 1 and value 5 to 0.
            return Math.Max(0, Math.Min(1, (value - minimum) / (maximum - minimum)));
        }

        private static Color Blend(Color from, Color to, double ratio)
        {
            // Each channel, alpha included, moves by the ratio and is rounded. Black to white at
            // 0.5 gives 127.5 per channel, which Math.Round's round-half-to-even makes 128.
            return Color.FromArgb(
                (int)Math.Round(from.A + (to.A - from.A) * ratio),
                (int)Math.Round(from.R + (to.R - from.R) * ratio),
                (int)Math.Round(from.G + (to.G - from.G) * ratio),
                (int)Math.Round(from.B + (to.B - from.B) * ratio));
        }

        #endregion

        #region Operation point

        /// <summary>
        /// Finds the cells the operation point covers. On each axis the point lies between two
        /// breakpoints; the nearer one is always covered and the other one as well when the point
        /// is within OperationPointHopping percent of the interval from it.
        /// </summary>
        private void SetOperationPoint()
        {
            // Cleared first, so any early exit (no operation point, no x-axis, no rows or an empty
            // axis) leaves nothing highlighted.
            mOperationPointStart = new Point(-1, -1);
            mOperationPointEnd = new Point(-1, -1);
            if (mOperationPoint && mXAxisValue != null && mRootControl.Rows.Count > 0)
            {
                // A curve has a single row, so its y range stays 0 to 0.
                int startX, endX, startY = 0, endY = 0;
                GetOperationPointRange(mXAxisValue, mXAxisOperationPoint, mOperationPointHoppingPercent, out startX, out endX);
                if (mYAxisValue != null)
                {
                    GetOperationPointRange(mYAxisValue, mYAxisOperationPoint, mOperationPointHoppingPercent, out startY, out endY);
                }
                // startX is −1 only for an empty x-axis, and startY likewise only for an empty
                // y-axis.
                if (startX >= 0 && startY >= 0)
                {
                    mOperationPointStart = new Point(startX, startY);
                    mOperationPointEnd = new Point(endX, endY);
                    if (mAutoScrollToOperationPoint)
                    {
                        ScrollToOperationPoint();
                    }
                }
            }
            // Repaints in every case, so a removed operation point disappears as well.
            mRootControl.Invalidate();
        }

        private static void GetOperationPointRange(double[] axis, double value, double hopping, out int start, out int end)
        {
            start = end = -1;
            if (axis.Length == 0)
            {
                return;
            }
            int index;
            double ratio;
            AxisPosition(axis, value, out index, out ratio);
            // At or beyond the last breakpoint only that cell is covered, since there is no next
            // cell to share with.
            if (index == axis.Length - 1)
            {
                start = end = index;
                return;
            }
            // hopping is compared with the 0..1 ratio. Take axis 0, 10, 20 with hopping 0.25:
            // value 12 gives ratio 0.2 and covers cell 1, and value 19 gives 0.9, so only the
            // upper side qualifies and cell 2 is covered. Value 15 meets neither side, so the
            // nearer half decides and 0.5 picks cell 1. With hopping 0.6 and value 15 both sides
            // qualify, and cells 1 to 2 are covered.
            bool lower = ratio <= hopping;
            bool upper = 1 - ratio <= hopping;
            if (!lower && !upper)
            {
                lower = ratio <= 0.5;
                upper = !lower;
            }
            start = lower ? index : index + 1;
            end = upper ? index + 1 : index;
        }

        /// <summary>
        /// Locates value on a rising or falling axis: index of the breakpoint before it and the
        /// ratio (0..1) of its way to the next one. Values beyond the axis stick to its ends.
        /// </summary>
        private static void AxisPosition(double[] axis, double value, out int index, out double ratio)
        {
            // The axis must hold at least one point; every caller here checks for an empty axis
            // first.
            index = 0;
            ratio = 0;
            int last = axis.Length - 1;
            // The direction comes from the two ends only. Last ≥ first counts as rising, so an
            // axis whose ends are equal is treated as rising.
            bool rising = axis[last] >= axis[0];
            if (last == 0 || (rising ? value <= axis[0] : value >= axis[0]))
            {
                return;
            }
            if (rising ? value >= axis[last] : value <= axis[last])
            {
                index = last;
                return;
            }
            // Walks forward to the segment that holds the value. For example, on falling axis 30,
            // 20, 10 with value 15, index moves to 1, width is 10 − 20 = −10 and ratio is (15 −
            // 20) / −10 = 0.5.
            while (index < last - 1 && (rising ? value > axis[index + 1] : value < axis[index + 1]))
            {
                index++;
            }
            double width = axis[index + 1] - axis[index];
            // Equal neighbouring breakpoints give width 0, and the ratio is then 0 instead of
            // dividing by zero.
            ratio = width != 0 ? (value - axis[index]) / width : 0;
        }

        /// <summary>
        /// Converts axis values into a position on the grid, interpolated between the centres of
        /// the neighbouring cells and kept inside the visible cell area.
        /// </summary>
        private Point ValueToPoint(double xValue, double yValue)
        {
            AnchorStyles outDirection;
            return ValueToPoint(xValue, yValue, out outDirection);
        }

        private Point ValueToPoint(double xValue, double yValue, out AnchorStyles outDirection)
        {
            outDirection = AnchorStyles.None;
            if (mXAxisValue == null || mXAxisValue.Length == 0 || mRootControl.Columns.Count == 0 || mRootControl.Rows.Count == 0)
            {
                return new Point(-1, -1);
            }
            // left and top are where the cell area starts inside the grid; right and bottom are
            // its client edges.
            int left = mRootControl.RowHeadersVisible ? mRootControl.RowHeadersWidth : 0;
            int top = mRootControl.ColumnHeadersVisible ? mRootControl.ColumnHeadersHeight : 0;
            int right = mRootControl.ClientSize.Width;
            int bottom = mRootControl.ClientSize.Height;

            // The column origin moves left by the horizontal scroll offset, so x is in the grid's
            // current client coordinates.
            double x = AxisToPixel(mXAxisValue, xValue, mRootControl.Columns.Count, i => mRootControl.Columns[i].Width,
                left - mRootControl.HorizontalScrollingOffset);
            double y;
            if (mYAxisValue == null || mYAxisValue.Length == 0)
            {
                // A curve has no y-axis, so the point sits on the centre of row 0, shifted up by
                // the rows scrolled out of view. When no row is displayed the index is −1 and
                // RowsHeight returns 0.
                y = top + mRootControl.Rows[0].Height / 2.0 - RowsHeight(0, mRootControl.FirstDisplayedScrollingRowIndex);
            }
            else
            {
                // The row origin moves up by the heights of the rows above the first displayed
                // one; Math.Max keeps the index at 0 when none is displayed.
                y = AxisToPixel(mYAxisValue, yValue, mRootControl.Rows.Count, i => mRootControl.Rows[i].Height,
                    top - RowsHeight(0, Math.Max(0, mRootControl.FirstDisplayedScrollingRowIndex)));
            }
            // Points outside the cell area are pinned to its edge and the side is recorded for
            // OperationPointOutDirection; inside the area outDirection stays None.
            if (x < left)
            {
                outDirection |= AnchorStyles.Left;
                x = left;
            }
            else if (x > right)
            {
                outDirection |= AnchorStyles.Right;
                x = right;
            }
            if (y < top)
            {
                outDirection |= AnchorStyles.Top;
                y = top;
            }
            else if (y > bottom)
            {
                outDirection |= AnchorStyles.Bottom;
                y = bottom;
            }
            return new Point((int)Math.Round(x), (int)Math.Round(y));
        }

        private static double AxisToPixel(double[] axis, double value, int cells, Func<int, int> cellSize, int origin)
        {
            int index;
            double ratio;
            AxisPosition(axis, value, out index, out ratio);
            // An axis longer than the grid is cut at the last cell.
            index = Math.Min(index, cells - 1);
            double start = origin;
            for (int i = 0; i < index; i++)
            {
                start += cellSize(i);
            }
            // The centre of the found cell moves by ratio times the distance to the next centre.
            // For example, origin 40, cells 60 and 80 wide, index 0 and ratio 0.5 give 40 + 30 =
            // 70, plus 0.5 × (60 + 80) / 2 = 35, which is 105.
            double centre = start + cellSize(index) / 2.0;
            // The last cell has no next centre, so the ratio is ignored there.
            if (ratio > 0 && index + 1 < cells)
            {
                centre += ratio * (cellSize(index) + cellSize(index + 1)) / 2.0;
            }
            return centre;
        }

        private int RowsHeight(int from, int to)
        {
            int height = 0;
            // Sums the rows from from inclusive to to exclusive; a to at or below from, such as
            // −1, gives 0.
            for (int i = from; i < to && i < mRootControl.Rows.Count; i++)
            {
                height += mRootControl.Rows[i].Height;
            }
            return height;
        }

        private void ScrollToOperationPoint()
        {
            if (mOperationPoint && mOperationPointStart.X >= 0)
            {
                // The end is scrolled to first and the start last, so the start is the cell the
                // final scroll aims at.
                ScrollToCellAddress(mOperationPointEnd);
                ScrollToCellAddress(mOperationPointStart);
            }
        }

        #endregion

        #region Limits and events

        private double ConstrainValue(double value)
        {
            // Clamps to [mMinimum, mMaximum]. For example, with 0 and 100, 120 becomes 100 and −5
            // becomes 0.
            return Math.Max(mMinimum, Math.Min(mMaximum, value));
        }

        private double ConstrainValueX(double value)
        {
            return Math.Max(mXAxisMinimum, Math.Min(mXAxisMaximum, value));
        }

        private double ConstrainValueY(double value)
        {
            return Math.Max(mYAxisMinimum, Math.Min(mYAxisMaximum, value));
        }

        private void ResetLimitX(int x)
        {
            BlinkCellX(x, Color.Empty, false);
            // The buffer is null before the first column pass and may be shorter than x, hence the
            // check.
            if (XAxisLimitBuffer != null && x < XAxisLimitBuffer.Length)
            {
                XAxisLimitBuffer[x] = Limits.No;
            }
        }

        private void OnAlarmCalling(CharacteristicInfoLimitEventArgs e)
        {
            AlarmCalling?.Invoke(this, e);
        }

        private void OnAlarmCallingX(CharacteristicInfoLimitEventArgs e)
        {
            AlarmCallingX?.Invoke(this, e);
        }

        private void OnAlarmCallingY(CharacteristicInfoLimitEventArgs e)
        {
            AlarmCallingY?.Invoke(this, e);
        }

        private void OnHardLimitViolation(CharacteristicInfoLimitEventArgs e)
        {
            HardLimitViolation?.Invoke(this, e);
        }

        private void OnHardLimitViolationX(CharacteristicInfoLimitEventArgs e)
        {
            HardLimitViolationX?.Invoke(this, e);
        }

        private void OnHardLimitViolationY(CharacteristicInfoLimitEventArgs e)
        {
            HardLimitViolationY?.Invoke(this, e);
        }

        /// <summary>
        /// The handler decides whether a value beyond a limit is taken over (Cancel = false).
        /// </summary>
        private void OnConstrainLimitViolation(CharacteristicInfoLimitEventArgs e)
        {
            // IsMessageActive is true exactly while the handlers run, and a handler may show a
            // dialog to decide Cancel.
            IsMessageActive = true;
            ConstrainLimitViolation?.Invoke(this, e);
            IsMessageActive = false;
        }

        /// <summary>
        /// Asks the handlers to parse an edited text. Without a handler the text is parsed here in
        /// the requested format, and raw and physical value are the same.
        /// </summary>
        private void OnEditTextValidating(EditTextEventArgs e)
        {
            // When a handler is attached it does all the parsing. The built-in parser below then
            // never runs, and the handler's flags are taken as they are.
            if (EditTextValidating != null)
            {
                EditTextValidating(this, e);
                return;
            }
            // Null is treated as an empty string. In the default case an empty string makes
            // Double.Parse throw FormatException, which TryParseText turns into false.
            string text = e.EditedText == null ? String.Empty : e.EditedText.Trim();
            double value;
            switch (e.RequestFormat)
            {
                case ValueObjectTypes.Hex:
                    value = StringConversion.FromHex(text);
                    break;
                case ValueObjectTypes.Binary:
                    value = StringConversion.FromBinary(text);
                    break;
                default:
                    // Thousands separators of the current culture are allowed, so in en-US the
                    // text 1,234.5 gives 1234.5.
                    value = Double.Parse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo);
                    break;
            }
            e.ParsedValue = value;
            e.ParsedPhysicalValue = value;
            e.ParsedRawValue = value;
            // R gives a round-trip text, so this string reads back to the same double.
            e.ParsedTargetStringValue = value.ToString("R", CultureInfo);
            e.ParseSuccessful = true;
        }

        /// <summary>
        /// Parses a text like ParseEditText, but reports a failure instead of showing it.
        /// </summary>
        private bool TryParseText(string text, ValueObjectTypes format, ValueRequestTypes type, out double value)
        {
            // value stays NaN on every failure path.
            value = Double.NaN;
            // Only FormatException and OverflowException become false. Any other exception from a
            // handler or converter reaches the caller, such as the catch in PasteFromClipboard.
            try
            {
                EditTextEventArgs args = new EditTextEventArgs(text, type, format);
                OnEditTextValidating(args);
                // A handler can report failure by its flag or by a NaN value; both count as
                // failure.
                if (!args.ParseSuccessful || Double.IsNaN(args.ParsedValue) || Double.IsNaN(args.ParsedPhysicalValue))
                {
                    return false;
                }
                value = args.ParsedValue;
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        private void OnFormatChanging(FormatChangingEventArgs e)
        {
            FormatChanging?.Invoke(this, e);
        }

        private void OnAxisBeginEdit(AxisCancelEventArgs e)
        {
            AxisBeginEdit?.Invoke(this, e);
        }

        private void OnAxisChanging(AxisChangingEventArgs e)
        {
            AxisChanging?.Invoke(this, e);
        }

        private void OnAxisChanged(AxisChangedEventArgs e)
        {
            AxisChanged?.Invoke(this, e);
        }

        private void OnResetIncrement()
        {
            ResetIncrement?.Invoke(this, new ResetIncrementEventArgs());
        }

        /// <summary>
        /// The selected cells as modification point: the current cell and the bounding range.
        /// </summary>
        private ModificationPointChangedEventArgs GetSelectionRange()
        {
            if (mRootControl.SelectedCells.Count == 0)
            {
                return new ModificationPointChangedEventArgs();
            }
            // Takes the bounding box of the selection, which may include unselected cells. For
            // example, cells (2,1) and (4,3) give start (2,1) and end (4,3).
            int minX = Int32.MaxValue, minY = Int32.MaxValue, maxX = Int32.MinValue, maxY = Int32.MinValue;
            foreach (DataGridViewCell cell in mRootControl.SelectedCells)
            {
                minX = Math.Min(minX, cell.ColumnIndex);
                maxX = Math.Max(maxX, cell.ColumnIndex);
                minY = Math.Min(minY, cell.RowIndex);
                maxY = Math.Max(maxY, cell.RowIndex);
            }
            Point current = mRootControl.CurrentCellAddress;
            // Without a current cell, the top-left corner of the box stands in as the current
            // cell.
            if (current.X < 0 || current.Y < 0)
            {
                current = new Point(minX, minY);
            }
            return new ModificationPointChangedEventArgs(current.X, current.Y) { StartX = minX, StartY = minY, EndX = maxX, EndY = maxY };
        }

        #endregion

        #region Calculations

        /// <summary>
        /// Applies a calculation to the selected axis values and to the selected cells.
        /// </summary>
        private void CalculateAndSetSelectionValue(CalculationModes mode, object modeValue)
        {
            // Headers are handled first and the cells in every case, so a mixed selection changes
            // both.
            if (mRootControl.SelectedHeaderCells.Count > 0)
            {
                CalculateAndSetHeaderSelectionValue(mode, modeValue);
            }
            CalculateAndSetCellSelectionValue(mode, modeValue);
        }

        /// <summary>
        /// Calculates the new axis values of the selected headers and sets them like a paste.
        /// </summary>
        private void CalculateAndSetHeaderSelectionValue(CalculationModes mode, object modeValue)
        {
            foreach (bool xAxis in new[] { true, false })
            {
                List<int> indexes = SelectedHeaderIndexes(xAxis);
                double[] axis = xAxis ? mXAxisValue : mYAxisValue;
                if (indexes.Count == 0 || axis == null)
                {
                    continue;
                }
                // Only numeric axes are calculated; verbal and text axes can only take a new value
                // through New.
                bool numeric = (xAxis ? XAxisVerbalValue : YAxisVerbalValue) == null && !(xAxis ? XAxisTextFormat : YAxisTextFormat);
                double modifier = Double.NaN;
                // The modifier is read in the current culture. A text that is not a number leaves
                // converted false, and only New can then act.
                bool converted = modeValue != null && Double.TryParse(modeValue.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo, out modifier);
                // texts spans from the first to the last selected index, and unselected gaps stay
                // null so that SetAxisValues skips them. For example, headers 2 and 4 give three
                // slots, the middle one null.
                string[] texts = new string[indexes[indexes.Count - 1] - indexes[0] + 1];
                foreach (int index in indexes)
                {
                    if (numeric && converted && index < axis.Length)
                    {
                        // The result is written with R and read again by SetAxisValues as a
                        // physical value, so the double comes back unchanged.
                        texts[index - indexes[0]] = Tools.Calculate(axis[index], mode, modifier).ToString("R", CultureInfo);
                    }
                    else if (mode == CalculationModes.New && modeValue != null)
                    {
                        texts[index - indexes[0]] = modeValue.ToString();
                    }
                }
                SetAxisValues(xAxis, texts, new HashSet<string>(), ValueObjectTypes.Physical);
            }
        }

        /// <summary>
        /// The old and the new value of one cell: numbers are calculated, other values are only replaced by New.
        /// </summary>
        private Tuple<object, object> CalculateIntermediateCellValue(DataGridViewCell cell, CalculationModes mode, object modeValue, bool converted, double modifier, UserPermissionHelper constrainHelper)
        {
            // There are three cases: a number calculated with a numeric modifier, a non-number
            // given the numeric modifier under New, and anything else, which takes the raw mode
            // value under New and is kept otherwise. For example, old 10 with modifier 5 gives
            // (10, Calculate(10, mode, 5)), and a text cell under New with text abc gives (old,
            // abc).
            object oldValue = TryParseToDouble(cell.Value);
            if (converted && oldValue is double)
            {
                return new Tuple<object, object>(oldValue, Tools.Calculate((double)oldValue, mode, modifier));
            }
            if (converted && mode == CalculationModes.New)
            {
                return new Tuple<object, object>(oldValue, modifier);
            }
            return new Tuple<object, object>(oldValue, mode == CalculationModes.New ? modeValue : oldValue);
        }

        /// <summary>
        /// Applies a calculation to the cells the operation point covers.
        /// </summary>
        private void CalculateAndSetOPValue(CalculationModes mode, object modeValue)
        {
            // Nothing happens while no operation point is active or none of its cells were found.
            if (!mOperationPoint || mOperationPointStart.X < 0)
            {
                return;
            }
            double modifier = Double.NaN;
            bool converted = modeValue != null && Double.TryParse(modeValue.ToString(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo, out modifier);
            var constrainHelper = new UserPermissionHelper();
            var modificationList = new List<Tuple<int, int, object, object>>();
            // The loops stop at the grid's edge in case the covered range reaches past the current
            // rows or columns.
            for (int y = mOperationPointStart.Y; y <= mOperationPointEnd.Y && y < mRootControl.Rows.Count; y++)
            {
                for (int x = mOperationPointStart.X; x <= mOperationPointEnd.X && x < mRootControl.Columns.Count; x++)
                {
                    var values = CalculateIntermediateCellValue(mRootControl.Rows[y].Cells[x], mode, modeValue, converted, modifier, constrainHelper);
                    if (converted && values.Item2 is double)
                    {
                        // Each numeric result is checked against the range and alarm limits into
                        // the one helper shared by the whole batch.
                        ViolationHelper.UpdateViolationType(mMinimum, mMaximum, mAlarmLow, mAlarmHigh, (double)values.Item2, constrainHelper, ConstrainValue);
                    }
                    modificationList.Add(new Tuple<int, int, object, object>(x, y, values.Item1, values.Item2));
                }
            }
            // All new values are computed before the first event fires, so the checks above have
            // seen every value when the events run.
            for (int i = 0; i < modificationList.Count; i++)
            {
                LastEvent = i == modificationList.Count - 1;
                FireChangingEvent(modificationList[i].Item1, modificationList[i].Item2, modificationList[i].Item3, modificationList[i].Item4, mFormat, constrainHelper);
            }
        }

        #endregion

        #region Clipboard

        private void ContextMenuCopy_Click(object sender, EventArgs e)
        {
            try
            {
                // No content, for example when nothing is selected, means there is nothing to
                // copy.
                DataObject content = mRootControl.GetClipboardContent();
                if (content == null)
                {
                    return;
                }
                // The table's own format carries the physical values, other programs get the
                // text as shown.
                content.SetData(typeof(ClipboardInformation).FullName, new ClipboardInformation(GetPhysicalSelectionText(), content.GetText()));
                // Clipboard failures, such as another program holding the clipboard, end up in the
                // message below.
                Clipboard.SetDataObject(content);
            }
            catch (Exception exc)
            {
                SendMessageToContainer(Properties.Resources.CopyErrorMsg, exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Copies the whole table with both axes as text; the selection stays as it was.
        /// </summary>
        private void ContextMenuCopyAll_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection is restored right after the content is read and before the
                // clipboard is touched, so a failing clipboard call leaves the user's selection as
                // it was.
                mRootControl.SaveSelection();
                mRootControl.SelectAllWithHeader();
                DataObject content = mRootControl.GetClipboardContent();
                mRootControl.RestoreSelection();
                if (content != null)
                {
                    // Only text is placed, without the table's own format, so a later paste reads
                    // it as plain text in the table's format.
                    Clipboard.SetText(content.GetText());
                }
            }
            catch (Exception exc)
            {
                SendMessageToContainer(Properties.Resources.CopyErrorMsg, exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ContextMenuPaste_Click(object sender, EventArgs e)
        {
            PasteFromClipboard();
        }

        /// <summary>
        /// Tab separated lines of the selected axis values or cells in physical units; positions
        /// inside the selected range that are not selected stay empty.
        /// </summary>
        private string GetPhysicalSelectionText()
        {
            StringBuilder text = new StringBuilder();
            if (mRootControl.SelectedHeaderCells.Count > 0 && !mRootControl.MultiSelectCellsWithHeader)
            {
                // A single axis is copied: the x-axis when any column header is selected,
                // otherwise the y-axis.
                bool xAxis = mRootControl.SelectedHeaderCells.Any(cell => cell.RowIndex < 0 && cell.ColumnIndex >= 0);
                List<int> indexes = SelectedHeaderIndexes(xAxis);
                double[] axis = xAxis ? mXAxisValue : mYAxisValue;
                string[] display = xAxis ? mXAxisDisplayValue : mYAxisDisplayValue;
                // Walks from the first to the last selected index. X values are joined by tabs and
                // y values by line breaks, and unselected positions stay empty. For example,
                // x-axis 0, 5, 10, 15 with headers 1 and 3 selected gives 5, two tabs, then 15.
                for (int i = indexes.Count > 0 ? indexes[0] : 0; indexes.Count > 0 && i <= indexes[indexes.Count - 1]; i++)
                {
                    if (i > indexes[0])
                    {
                        text.Append(xAxis ? "\t" : "\r\n");
                    }
                    if (indexes.Contains(i))
                    {
                        // The axis number wins over the display text; the display text is used
                        // only past the end of the axis.
                        text.Append(axis != null && i < axis.Length ? axis[i].ToString("R", CultureInfo) : (display != null && i < display.Length ? display[i] : null));
                    }
                }
                return text.ToString();
            }
            var cells = mRootControl.SelectedCells.Cast<DataGridViewCell>().ToList();
            if (cells.Count == 0)
            {
                return String.Empty;
            }
            // Cells are laid out over the bounding box of the selection, one line per row.
            for (int y = cells.Min(c => c.RowIndex); y <= cells.Max(c => c.RowIndex); y++)
            {
                if (text.Length > 0)
                {
                    text.Append("\r\n");
                }
                for (int x = cells.Min(c => c.ColumnIndex); x <= cells.Max(c => c.ColumnIndex); x++)
                {
                    if (x > cells.Min(c => c.ColumnIndex))
                    {
                        text.Append('\t');
                    }
                    DataGridViewCell cell = mRootControl.Rows[y].Cells[x];
                    if (cell.Selected)
                    {
                        // Numeric tables copy the stored double in R form rather than the cell's
                        // formatted text; other cells copy their value as text. For example, only
                        // cells (0,0) and (1,1) selected give the first value and a tab, a line
                        // break, then a tab and the second value.
                        text.Append(NumericValue && mValue != null && x < mValue.GetLength(0) && y < mValue.GetLength(1) ? mValue[x, y].ToString("R", CultureInfo) : System.Convert.ToString(cell.Value, CultureInfo));
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Pastes the clipboard onto the selected axis headers or, from the upper left selected
        /// cell on, onto the cells. Values copied from this table are physical; other text is
        /// read in the table's format unless a value carries its own format prefix. A single
        /// value fills every selected cell.
        /// </summary>
        private void PasteFromClipboard()
        {
            // A read-only table ignores a paste without any message.
            if (ReadOnly)
            {
                return;
            }
            try
            {
                string text;
                ValueObjectTypes format = ValueObjectTypes.Physical;
                // Data in the table's own clipboard format is taken as physical values; otherwise
                // plain text is read in the current format mFormat.
                if (!ClipboardInformation.ExtractClipboardObjectData(out text))
                {
                    text = Clipboard.GetText();
                    format = mFormat;
                }
                string[,] values = SplitClipboardText(text);
                if (values == null)
                {
                    SendMessageToContainer(Properties.Resources.PasteFailed, Properties.Resources.PasteFailedMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                var errors = new HashSet<string>();
                // Selected headers send the paste to one axis, chosen by the first selected
                // header, where a column header (RowIndex < 0) means the x-axis. Headers selected
                // together with cells (MultiSelectCellsWithHeader) send it to the cells.
                if (mRootControl.SelectedHeaderCells.Count > 0 && !mRootControl.MultiSelectCellsWithHeader)
                {
                    if (mRootControl.SelectedHeaderCells[0].RowIndex < 0)
                    {
                        SetValuesInXAxis(values, errors, format);
                    }
                    else
                    {
                        SetValuesInYAxis(values, errors, format);
                    }
                }
                else
                {
                    SetValuesInCells(values, errors, format);
                }
                // Values that could not be parsed were skipped, and they are all listed in one
                // warning after the others went through.
                if (errors.Count > 0)
                {
                    SendMessageToContainer(Properties.Resources.PasteFailed, Properties.Resources.PasteFormatFailedMsg + Environment.NewLine + String.Join(", ", errors), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exc)
            {
                SendMessageToContainer(Properties.Resources.PasteFailed, exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Splits text into lines and tab separated fields, indexed [line, field]; missing fields
        /// are null. Empty text gives null.
        /// </summary>
        private static string[,] SplitClipboardText(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }
            // Line ends are normalised first and a single trailing empty line is dropped, so the
            // text 1, tab, 2, line break, 3, line break gives two lines.
            List<string> lines = text.Replace("\r\n", "\n").Split('\n').ToList();
            if (lines.Count > 1 && lines[lines.Count - 1].Length == 0)
            {
                lines.RemoveAt(lines.Count - 1);
            }
            string[][] fields = lines.Select(line => line.Split('\t')).ToArray();
            var values = new string[fields.Length, fields.Max(line => line.Length)];
            for (int y = 0; y < fields.Length; y++)
            {
                for (int x = 0; x < fields[y].Length; x++)
                {
                    values[y, x] = fields[y][x].Length == 0 ? null : fields[y][x];
                }
            }
            return values;
        }

        private void SetValuesInCells(string[,] values, HashSet<string> errors, ValueObjectTypes format)
        {
            var targets = new List<Tuple<int, int, string>>();
            var selected = mRootControl.SelectedCells.Cast<DataGridViewCell>().ToList();
            // A single pasted value with several selected cells fills every one of them, in row
            // then column order.
            if (values.Length == 1 && selected.Count > 1)
            {
                targets.AddRange(selected.OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex).Select(c => new Tuple<int, int, string>(c.ColumnIndex, c.RowIndex, values[0, 0])));
            }
            else
            {
                // Otherwise the block starts at the smallest selected column and row, taken
                // separately, so the anchor need not itself be selected; with no selection the
                // current cell is used.
                Point anchor = selected.Count > 0 ? new Point(selected.Min(c => c.ColumnIndex), selected.Min(c => c.RowIndex)) : mRootControl.CurrentCellAddress;
                if (anchor.X < 0 || anchor.Y < 0)
                {
                    return;
                }
                // The whole block must fit, and if any part would fall outside the grid nothing is
                // pasted. For example, anchor (2,1) with 2 lines of 3 fields needs at least 5
                // columns and 3 rows.
                if (anchor.X + values.GetLength(1) > mRootControl.Columns.Count || anchor.Y + values.GetLength(0) > mRootControl.Rows.Count)
                {
                    SendMessageToContainer(Properties.Resources.PasteFailed, Properties.Resources.PasteFormatFailedMsg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                for (int y = 0; y < values.GetLength(0); y++)
                {
                    for (int x = 0; x < values.GetLength(1); x++)
                    {
                        // An empty field leaves the cell under it unchanged.
                        if (values[y, x] != null)
                        {
                            targets.Add(new Tuple<int, int, string>(anchor.X + x, anchor.Y + y, values[y, x]));
                        }
                    }
                }
            }
            var constrainHelper = new UserPermissionHelper();
            var modificationList = new List<Tuple<int, int, object, object, ValueObjectTypes>>();
            foreach (var target in targets)
            {
                object newValue = target.Item3;
                ValueObjectTypes valueFormat = format;
                // Text and verbal tables get the pasted text as it is; numeric tables parse it
                // first.
                if (NumericValue)
                {
                    string text = target.Item3.Trim();
                    string withoutPrefix;
                    ValueObjectTypes prefixFormat;
                    // A value may carry its own format prefix, which then overrides the paste
                    // format for that value only.
                    if (ClipboardInformation.DetectIncaFormatType(text, out withoutPrefix, out prefixFormat))
                    {
                        text = withoutPrefix;
                        valueFormat = prefixFormat;
                    }
                    double parsed;
                    if (!TryParseText(text, valueFormat, ValueRequestTypes.Fncvalues, out parsed))
                    {
                        errors.Add(target.Item3);
                        continue;
                    }
                    newValue = parsed;
                    ViolationHelper.UpdateViolationType(mMinimum, mMaximum, mAlarmLow, mAlarmHigh, parsed, constrainHelper, ConstrainValue);
                }
                // The old value is the cell's current content, read before any event of this batch
                // fires.
                modificationList.Add(new Tuple<int, int, object, object, ValueObjectTypes>(target.Item1, target.Item2, mRootControl.Rows[target.Item2].Cells[target.Item1].Value, newValue, valueFormat));
            }
            for (int i = 0; i < modificationList.Count; i++)
            {
                LastEvent = i == modificationList.Count - 1;
                var item = modificationList[i];
                FireChangingEvent(item.Item1, item.Item2, item.Item3, item.Item4, item.Item5, constrainHelper);
            }
        }

        /// <summary>
        /// Sets the first line of values on the x-axis from the first selected column header on.
        /// </summary>
        private void SetValuesInXAxis(string[,] values, HashSet<string> errors, ValueObjectTypes format)
        {
            // Only the first line is used, so further lines pasted onto a column header are
            // ignored.
            var texts = new string[values.GetLength(1)];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = values[0, i];
            }
            SetAxisValues(true, texts, errors, format);
        }

        /// <summary>
        /// Sets the first field of each line on the y-axis from the first selected row header on.
        /// </summary>
        private void SetValuesInYAxis(string[,] values, HashSet<string> errors, ValueObjectTypes format)
        {
            // Only the first field of each line is used.
            var texts = new string[values.GetLength(0)];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = values[i, 0];
            }
            SetAxisValues(false, texts, errors, format);
        }

        /// <summary>
        /// Sets axis values the way an inline header edit does: AxisChanging, the header value and
        /// then the checks of OnHeaderCellValueChanged with one permission helper for all.
        /// </summary>
        private void SetAxisValues(bool xAxis, string[] texts, HashSet<string> errors, ValueObjectTypes format)
        {
            List<int> indexes = SelectedHeaderIndexes(xAxis);
            // Only inline-editable axes take values, and the selection supplies the start index.
            if ((xAxis ? mXAxisState : mYAxisState) != AxisStates.InlineEditable || indexes.Count == 0)
            {
                return;
            }
            bool numeric = (xAxis ? XAxisVerbalValue : YAxisVerbalValue) == null && !(xAxis ? XAxisTextFormat : YAxisTextFormat);
            double[] axis = xAxis ? mXAxisValue : mYAxisValue;
            int count = xAxis ? mRootControl.Columns.Count : mRootControl.Rows.Count;
            var helper = new UserPermissionHelper();
            for (int i = 0; i < texts.Length; i++)
            {
                if (texts[i] == null)
                {
                    continue;
                }
                // Texts go to consecutive headers from the first selected one, whichever later
                // headers are selected. Null texts are skipped, and an index past the grid or a
                // number that cannot be parsed is collected as an error.
                int index = indexes[0] + i;
                object value = texts[i];
                double parsed = Double.NaN;
                if (index >= count || (numeric && !TryParseText(texts[i], format, xAxis ? ValueRequestTypes.X : ValueRequestTypes.Y, out parsed)))
                {
                    errors.Add(texts[i]);
                    continue;
                }
                if (numeric)
                {
                    value = parsed;
                }
                object oldAxisValue = axis != null && index < axis.Length ? (object)axis[index] : null;
                // A handler may cancel this point or replace NewValue, and the header then shows
                // the possibly replaced value.
                var changing = new AxisChangingEventArgs(xAxis ? AxisTypes.X : AxisTypes.Y, index, oldAxisValue, value, format);
                OnAxisChanging(changing);
                if (changing.Cancel)
                {
                    continue;
                }
                DataGridViewHeaderCell header = xAxis ? (DataGridViewHeaderCell)mRootControl.Columns[index].HeaderCell : mRootControl.Rows[index].HeaderCell;
                object oldHeaderValue = header.Value;
                header.Value = TryParseToDouble(changing.NewValue);
                // ValueAtBeginEdit gets the old axis value so OnHeaderCellValueChanged sees the
                // same state as after an inline edit. A column or row index of −1 marks which axis
                // the header belongs to.
                ValueAtBeginEdit = oldAxisValue;
                var args = new DataGridViewCellEventUserPermissionArgs(xAxis ? index : -1, xAxis ? -1 : index, helper);
                OnHeaderCellValueChanged(this, args);
                // A cancel from those checks puts the previous header value back.
                if (args.Cancel)
                {
                    header.Value = oldHeaderValue;
                }
            }
        }

        /// <summary>
        /// The indexes of the selected column headers (x-axis) or row headers (y-axis), ascending.
        /// </summary>
        private List<int> SelectedHeaderIndexes(bool xAxis)
        {
            // Column headers have RowIndex −1 and row headers have ColumnIndex −1. The top-left
            // header has both at −1 and is excluded by the ≥ 0 tests. Duplicates are removed and
            // the indexes sorted, so indexes[0] is the smallest.
            return mRootControl.SelectedHeaderCells
                .Where(cell => xAxis ? (cell.RowIndex < 0 && cell.ColumnIndex >= 0) : (cell.ColumnIndex < 0 && cell.RowIndex >= 0))
                .Select(cell => xAxis ? cell.ColumnIndex : cell.RowIndex)
                .Distinct().OrderBy(index => index).ToList();
        }

        #endregion

        #region Context menu and resets

        /// <summary>
        /// Calculation items carry their mode in the Tag; the reset item has none.
        /// </summary>
        private void ContextMenu_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }
            // The reset item is tested before the Tag, so it works whatever its Tag holds.
            if (item == TSIResetToReference)
            {
                PerformResetValue();
            }
            else if (item.Tag is CalculationModes)
            {
                // false marks a calculation on the selection; the operation point menu passes
                // true.
                OnCalculation((CalculationModes)item.Tag, item.Text, false);
            }
        }

        private void ContextMenuOperationPoint_Click(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item == null)
            {
                return;
            }
            if (item == TSIOPResetToReference)
            {
                // Needs reset permission and a found operation point. The request lists every
                // covered cell row by row, so start (1,2) and end (2,3) give (1,2), (2,2), (1,3)
                // and (2,3).
                if (mAllowResetToReference && mOperationPoint && mOperationPointStart.X >= 0)
                {
                    var args = new ResetValueEventArgs();
                    for (int y = mOperationPointStart.Y; y <= mOperationPointEnd.Y; y++)
                    {
                        for (int x = mOperationPointStart.X; x <= mOperationPointEnd.X; x++)
                        {
                            args.Points.Add(new Point(x, y));
                        }
                    }
                    ResetValue?.Invoke(this, args);
                }
            }
            else if (item.Tag is CalculationModes && mOperationPoint)
            {
                OnCalculation((CalculationModes)item.Tag, item.Text, true);
            }
        }

        private void ContextMenuFixOperationPoint_Click(object sender, EventArgs e)
        {
            FixOperationPoint();
        }

        private void ContextMenuClearFixedOperationPoints_Click(object sender, EventArgs e)
        {
            ClearFixedOperationPoints();
        }

        private void HeaderAxisEditContextMenuClick(object sender, EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item != null && item.Tag is AxisTypes)
            {
                AxisTypes axisType = (AxisTypes)item.Tag;
                // The dialog handler gets the axis together with that axis's decimal places.
                ModifyAxisPointWithDialog?.Invoke(this, new AxisPointsEventsArgs(axisType, axisType == AxisTypes.X ? mXAxisDecimalPlaces : mYAxisDecimalPlaces));
            }
        }

        /// <summary>
        /// Asks the owner to reset the selected cells to their reference values.
        /// </summary>
        private void PerformResetValue()
        {
            if (mAllowResetToReference && mRootControl.SelectedCells.Count > 0)
            {
                // Points are (column, row), sorted by row and then by column.
                ResetValue?.Invoke(this, new ResetValueEventArgs(mRootControl.SelectedCells.Cast<DataGridViewCell>()
                    .OrderBy(cell => cell.RowIndex).ThenBy(cell => cell.ColumnIndex)
                    .Select(cell => new Point(cell.ColumnIndex, cell.RowIndex))));
            }
        }

        /// <summary>
        /// Asks the owner to reset the whole table; no points means all of them.
        /// </summary>
        private void PerformMapReset(object sender, EventArgs e)
        {
            if (mAllowResetToReference)
            {
                ResetValue?.Invoke(this, new ResetValueEventArgs());
            }
        }

        /// <summary>
        /// Opens the drop-down list as soon as the combo box editor gets the focus.
        /// </summary>
        private void ComboBox_Enter(object sender, EventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                // The handler removes itself, so the list drops down once for this subscription
                // and not at every later focus of the same editor.
                comboBox.Enter -= ComboBox_Enter;
                comboBox.DroppedDown = true;
            }
        }

        private void ClearToolStripItems()
        {
            // Every item loses every handler it may carry. Removing a handler that is not attached
            // does nothing, so the lists need not match the attachments exactly.
            DetachClick(TSIClipboard, ContextMenuCopyAll_Click, ContextMenuCopy_Click, ContextMenuPaste_Click);
            DetachClick(TSICalculations, ContextMenu_Click);
            DetachClick(TSIOPCalculations, ContextMenuOperationPoint_Click);
            DetachClick(new ToolStripItem[] { TSIInterpolationX, TSIInterpolationY, TSIResetToReference }, ContextMenu_Click);
            DetachClick(new ToolStripItem[] { TSIHeaderEditX, TSIHeaderEditY }, HeaderAxisEditContextMenuClick);
            DetachClick(new ToolStripItem[] { TSIOPFix }, ContextMenuFixOperationPoint_Click);
            DetachClick(new ToolStripItem[] { TSIOPClearFixed }, ContextMenuClearFixedOperationPoints_Click);
            DetachClick(new ToolStripItem[] { TSIOPResetToReference }, ContextMenuOperationPoint_Click);
            DetachClick(new ToolStripItem[] { TSIResetMapToReference }, PerformMapReset);
            // The arrays are dropped, while the single item fields keep their references.
            TSIClipboard = TSICalculations = TSIOPCalculations = TSIOnlyNumericCalculations = TSIHeaderEdit = null;
        }

        private static void DetachClick(ToolStripItem[] items, params EventHandler[] handlers)
        {
            // Null arrays and null entries inside an array are skipped.
            if (items == null)
            {
                return;
            }
            foreach (ToolStripItem item in items.Where(i => i != null))
            {
                foreach (EventHandler handler in handlers)
                {
                    item.Click -= handler;
                }
            }
        }

        #endregion
    }
}
