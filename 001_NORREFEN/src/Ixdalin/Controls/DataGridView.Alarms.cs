/*
 * Holds the alarm and limit settings, context-menu switches, construction and teardown of a grid
 * control that wraps an inner DataGridViewHeaderEdit docked into PanelContent. Each property
 * setter here follows the same order: return early if the value is unchanged, raise
 * OnPropertyChanging, store the value, refresh whatever depends on it, then raise
 * OnPropertyChanged. Handlers therefore run once before the store and once after the refresh.
 * Per-axis alarm thresholds and switches refresh through SetLimitX or SetLimitY, and the general
 * ones through SetLimit, all with true. Color and blinking changes call all three refreshes with
 * false. The constructor wires the inner grid's events, fills the context-menu item arrays and
 * builds the green–yellow–red spectrum brush; Dispose unregisters from FlashGenerator and releases
 * the menu.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NORREFEN.Controls;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Represents the data grid view.
    /// </summary>
    public partial class DataGridView : HeaderedRaceConControl, ISupportDynamicActionList, IStateFlashing
    {
        /// <summary>
        /// Colors are interpolated through this delegate, not through a direct method call. It
        /// starts as InterpolateColorInterpolation, and because it is an instance field, each
        /// control can be pointed at a different method without changing the code that invokes
        /// InterpolateColor.
        /// </summary>
        private InterpolateColorHandler InterpolateColor = InterpolateColorInterpolation;

        /// <summary>
        /// Gets or sets a value indicating whether the low alarm of the x-axis is enabled (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the low alarm of the x-axis is enabled (soft-limit)."), DefaultValue(true)]
        public bool XAxisAlarmLowEnabled
        {
            get
            {
                return mXAxisAlarmLowEnabled;
            }
            set
            {
                // An equal assignment returns here, so neither notification fires and SetLimitX
                // does not run again for a value that did not change.
                if (mXAxisAlarmLowEnabled != value)
                {
                    OnPropertyChanging("XAxisAlarmLowEnabled");
                    mXAxisAlarmLowEnabled = value;
                    // SetLimitX runs between the two notifications, so PropertyChanged handlers
                    // see the state after the x-axis limits have been refreshed. Threshold and
                    // enable changes pass true; color and blinking changes pass false to the same
                    // method.
                    SetLimitX(true);
                    OnPropertyChanged("XAxisAlarmLowEnabled");
                }
            }
        }
        private bool supportHeaderEditContextMenu = true;

        /// <summary>
        /// This starts as NaN rather than 0. Any code that tests it must use double.IsNaN, because
        /// == against NaN is false even when both sides are NaN.
        /// </summary>
        private double mTopLeftHeaderCellValue = Double.NaN;
        private bool mShowChanges = true;
        private bool mRowHeadersVisible = true;
        private bool mAutoScrollToOperationPoint = true;
        private double mOperationPointHoppingPercent = 0.5;
        private int mOperationPointHopping = 50;
        private double mXAxisMaximum = 100;
        private double mYAxisMaximum = 100;
        private Color mOperationPointColor = Color.Red;
        private Color mOperationPointFixedColor = Color.Green;
        private int mOperationPointThickness = 1;
        private int mOperationPointRadius = 5;
        /// <summary>
        /// The collection is created here, so it is non-null and empty before any fixed operation
        /// point is added.
        /// </summary>
        private Collection<FixedOperationPoint> mFixedOperationPoints = new Collection<FixedOperationPoint>();
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        /// <summary>
        /// short.MaxValue is 32767. The field is an int, but it starts at the largest 16-bit signed
        /// value.
        /// </summary>
        private int mMaxLength = short.MaxValue;
        private Color mMinimumColor = Color.Red;
        private double mMaximum = 100;
        private Color mMaximumColor = Color.Red;
        private bool mHardLimitBlinking = true;
        private int mHardLimitBlinkCount = 3;
        private Color mArrowUpColor = Color.Red;
        private Color mArrowDownColor = Color.Blue;
        /// <summary>
        /// All soft-limit thresholds start as NaN while their enable flags start as true. A
        /// threshold has a number only once one is assigned.
        /// </summary>
        private double mXAxisAlarmLow = Double.NaN;
        private bool mXAxisAlarmLowEnabled = true;
        private double mYAxisAlarmLow = Double.NaN;

        /// <summary>
        /// Gets or sets a value indicating whether the low alarm of the y-axis is enabled (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the low alarm of the y-axis is enabled (soft-limit)."), DefaultValue(true)]
        public bool YAxisAlarmLowEnabled
        {
            get
            {
                return mYAxisAlarmLowEnabled;
            }
            set
            {
                if (mYAxisAlarmLowEnabled != value)
                {
                    OnPropertyChanging("YAxisAlarmLowEnabled");
                    mYAxisAlarmLowEnabled = value;
                    // Only the y-axis refresh runs here. The x-axis limits and the general limits
                    // are not recomputed when this flag changes.
                    SetLimitY(true);
                    OnPropertyChanged("YAxisAlarmLowEnabled");
                }
            }
        }
        private bool mYAxisAlarmLowEnabled = true;
        private bool mAlarmMinimumEnabled = true;

        /// <summary>
        /// Gets or sets the low value of alarm of the y-axis (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the low value of alarm of the y-axis (soft-limit).")]
        public double YAxisAlarmLow
        {
            get
            {
                return mYAxisAlarmLow;
            }
            set
            {
                // Because NaN is unequal to everything, including itself, this check lets a NaN
                // assignment through even when the field already holds NaN. Setting NaN twice in a
                // row therefore raises both notifications and calls SetLimitY each time.
                if (mYAxisAlarmLow != value)
                {
                    OnPropertyChanging("YAxisAlarmLow");
                    mYAxisAlarmLow = value;
                    SetLimitY(true);
                    OnPropertyChanged("YAxisAlarmLow");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the minimum alarm is enabled (hard-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the minimum alarm is enabled (hard-limit)."), DefaultValue(true)]
        public bool AlarmMinimumEnabled
        {
            get
            {
                return mAlarmMinimumEnabled;
            }
            set
            {
                // The hard-limit switches refresh through SetLimit, the same method used by
                // AlarmLow and AlarmHigh, and not through the per-axis SetLimitX or SetLimitY.
                if (mAlarmMinimumEnabled != value)
                {
                    OnPropertyChanging("AlarmMinimumEnabled");
                    mAlarmMinimumEnabled = value;
                    SetLimit(true);
                    OnPropertyChanged("AlarmMinimumEnabled");
                }
            }
        }
        /// <summary>
        /// These general thresholds start as NaN with enable flags true and colors Yellow. Keep the
        /// initializers in step with the DefaultValue attributes on their properties, because the
        /// Windows Forms designer leaves out of generated code any value that equals DefaultValue.
        /// </summary>
        private double mAlarmLow = Double.NaN;
        private bool mAlarmLowEnabled = true;
        private Color mAlarmLowColor = Color.Yellow;
        private double mXAxisAlarmHigh = Double.NaN;
        private bool mXAxisAlarmHighEnabled = true;
        private double mYAxisAlarmHigh = Double.NaN;
        private bool mYAxisAlarmHighEnabled = true;
        private bool mAlarmMaximumEnabled = true;
        private double mAlarmHigh = Double.NaN;
        private bool mAlarmHighEnabled = true;
        private Color mAlarmHighColor = Color.Yellow;

        /// <summary>
        /// Gets or sets the low value of alarm (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the low value of alarm (soft-limit).")]
        public double AlarmLow
        {
            get
            {
                return mAlarmLow;
            }
            set
            {
                // Any double is accepted, including one above AlarmHigh; this setter does not
                // check the order of low and high.
                if (mAlarmLow != value)
                {
                    OnPropertyChanging("AlarmLow");
                    mAlarmLow = value;
                    SetLimit(true);
                    OnPropertyChanged("AlarmLow");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the low alarm is enabled (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the low alarm is enabled (soft-limit)."), DefaultValue(true)]
        public bool AlarmLowEnabled
        {
            get
            {
                return mAlarmLowEnabled;
            }
            set
            {
                // Turning the flag off keeps the stored AlarmLow value, so turning it back on
                // restores the same threshold without reassigning it.
                if (mAlarmLowEnabled != value)
                {
                    OnPropertyChanging("AlarmLowEnabled");
                    mAlarmLowEnabled = value;
                    SetLimit(true);
                    OnPropertyChanged("AlarmLowEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the low color of alarm.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the low color of alarm."), DefaultValue(typeof(Color), "Yellow")]
        public Color AlarmLowColor
        {
            get
            {
                return mAlarmLowColor;
            }
            set
            {
                // A color change affects how every limit group is drawn, so SetLimitX, SetLimitY
                // and SetLimit each run with false, not just one of them.
                if (mAlarmLowColor != value)
                {
                    OnPropertyChanging("AlarmLowColor");
                    mAlarmLowColor = value;
                    SetLimitX(false);
                    SetLimitY(false);
                    SetLimit(false);
                    OnPropertyChanged("AlarmLowColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets the high value of alarm of the x-axis (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the high value of alarm of the x-axis (soft-limit).")]
        public double XAxisAlarmHigh
        {
            get
            {
                return mXAxisAlarmHigh;
            }
            set
            {
                // Only the x-axis refresh runs; the y-axis and general thresholds are left as they
                // are.
                if (mXAxisAlarmHigh != value)
                {
                    OnPropertyChanging("XAxisAlarmHigh");
                    mXAxisAlarmHigh = value;
                    SetLimitX(true);
                    OnPropertyChanged("XAxisAlarmHigh");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the high alarm of the x-axis is enabled (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the high alarm of the x-axis is enabled (soft-limit)."), DefaultValue(true)]
        public bool XAxisAlarmHighEnabled
        {
            get
            {
                return mXAxisAlarmHighEnabled;
            }
            set
            {
                // This toggles the x-axis high threshold alone. The low side keeps its own flag,
                // XAxisAlarmLowEnabled, so either side can be switched off separately.
                if (mXAxisAlarmHighEnabled != value)
                {
                    OnPropertyChanging("XAxisAlarmHighEnabled");
                    mXAxisAlarmHighEnabled = value;
                    SetLimitX(true);
                    OnPropertyChanged("XAxisAlarmHighEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the high value of alarm of the y-axis (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the high value of alarm of the y-axis (soft-limit).")]
        public double YAxisAlarmHigh
        {
            get
            {
                return mYAxisAlarmHigh;
            }
            set
            {
                // Like YAxisAlarmLow, this refreshes only through SetLimitY.
                if (mYAxisAlarmHigh != value)
                {
                    OnPropertyChanging("YAxisAlarmHigh");
                    mYAxisAlarmHigh = value;
                    SetLimitY(true);
                    OnPropertyChanged("YAxisAlarmHigh");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the high alarm of the y-axis is enabled (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the high alarm of the y-axis is enabled (soft-limit)."), DefaultValue(true)]
        public bool YAxisAlarmHighEnabled
        {
            get
            {
                return mYAxisAlarmHighEnabled;
            }
            set
            {
                if (mYAxisAlarmHighEnabled != value)
                {
                    OnPropertyChanging("YAxisAlarmHighEnabled");
                    mYAxisAlarmHighEnabled = value;
                    SetLimitY(true);
                    OnPropertyChanged("YAxisAlarmHighEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the maximum alarm is enabled (hard-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the maximum alarm is enabled (hard-limit)."), DefaultValue(true)]
        public bool AlarmMaximumEnabled
        {
            get
            {
                return mAlarmMaximumEnabled;
            }
            set
            {
                // This maximum switch shares SetLimit(true) with AlarmMinimumEnabled and with the
                // general soft thresholds.
                if (mAlarmMaximumEnabled != value)
                {
                    OnPropertyChanging("AlarmMaximumEnabled");
                    mAlarmMaximumEnabled = value;
                    SetLimit(true);
                    OnPropertyChanged("AlarmMaximumEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the high value of alarm (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the high value of alarm (soft-limit).")]
        public double AlarmHigh
        {
            get
            {
                return mAlarmHigh;
            }
            set
            {
                // NaN passes this check every time, as in YAxisAlarmLow, so reassigning NaN
                // repeats the notifications and the SetLimit call.
                if (mAlarmHigh != value)
                {
                    OnPropertyChanging("AlarmHigh");
                    mAlarmHigh = value;
                    SetLimit(true);
                    OnPropertyChanged("AlarmHigh");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the high alarm is enabled (soft-limit).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the high alarm is enabled (soft-limit)."), DefaultValue(true)]
        public bool AlarmHighEnabled
        {
            get
            {
                return mAlarmHighEnabled;
            }
            set
            {
                if (mAlarmHighEnabled != value)
                {
                    OnPropertyChanging("AlarmHighEnabled");
                    mAlarmHighEnabled = value;
                    SetLimit(true);
                    OnPropertyChanged("AlarmHighEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the high color of alarm.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the high color of alarm."), DefaultValue(typeof(Color), "Yellow")]
        public Color AlarmHighColor
        {
            get
            {
                return mAlarmHighColor;
            }
            set
            {
                // This mirrors AlarmLowColor: all three limit refreshes run with false, in the
                // same order.
                if (mAlarmHighColor != value)
                {
                    OnPropertyChanging("AlarmHighColor");
                    mAlarmHighColor = value;
                    SetLimitX(false);
                    SetLimitY(false);
                    SetLimit(false);
                    OnPropertyChanged("AlarmHighColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the alarm is blinking.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the alarm is blinking."), DefaultValue(false)]
        public bool AlarmBlinking
        {
            get
            {
                return mAlarmBlinking;
            }
            set
            {
                // Blinking changes how every limit group is presented, so all three refreshes run
                // with false, as in the color setters.
                if (mAlarmBlinking != value)
                {
                    OnPropertyChanging("AlarmBlinking");
                    mAlarmBlinking = value;
                    SetLimitX(false);
                    SetLimitY(false);
                    SetLimit(false);
                    OnPropertyChanged("AlarmBlinking");
                }
            }
        }

        /// <summary>
        /// Gets or sets the reference indicators.
        /// </summary>
        public ReferenceIndicator[,] ReferenceIndicators
        {
            get
            {
                return mReferenceIndicators;
            }
            set
            {
                // The check compares array references. Changing elements inside the current array
                // and assigning the same array again skips the repaint. New contents need either a
                // new array or a separate Invalidate on the grid.
                if (mReferenceIndicators != value)
                {
                    OnPropertyChanging("ReferenceIndicators");
                    mReferenceIndicators = value;
                    // This only queues a repaint of the inner grid. Unlike the alarm setters, it
                    // calls no SetLimit method.
                    mRootControl.Invalidate();
                    OnPropertyChanged("ReferenceIndicators");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can reset Value.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the user can reset Value."), DefaultValue(true)]
        public bool AllowResetToReference
        {
            get
            {
                return mAllowResetToReference;
            }
            set
            {
                // The flag is only stored and announced. Nothing is repainted or rebuilt here, so
                // it takes effect wherever it is read next.
                if (mAllowResetToReference != value)
                {
                    OnPropertyChanging("AllowResetToReference");
                    mAllowResetToReference = value;
                    OnPropertyChanged("AllowResetToReference");
                }
            }
        }
        private bool mAllowResetToReference = true;
        private bool mResetToReferenceVisible = true;
        private bool mOperationPointContextMenuVisible = true;
        private bool mFormatContextMenuVisible = true;
        private bool mFormatVisible = true;

        /// <summary>
        /// Gets or sets a value indicating whether the menu items to reset Value and the operation point are visible to the user.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the menu items to reset Value and the operation point are visible to the user."), DefaultValue(true)]
        public bool ResetToReferenceVisible
        {
            get
            {
                return mResetToReferenceVisible;
            }
            set
            {
                // This flag, like the other menu-visibility flags below, only stores and notifies.
                // No menu item that is already showing is changed here.
                if (mResetToReferenceVisible != value)
                {
                    OnPropertyChanging("ResetToReferenceVisible");
                    mResetToReferenceVisible = value;
                    OnPropertyChanged("ResetToReferenceVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the operation point items in the ContextMenuStrip are visible.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the operation point items in the ContextMenuStrip are visible."), DefaultValue(true)]
        public bool OperationPointContextMenuVisible
        {
            get
            {
                return mOperationPointContextMenuVisible;
            }
            set
            {
                // The operation-point menu items are built in the constructor. This flag changes
                // none of them directly.
                if (mOperationPointContextMenuVisible != value)
                {
                    OnPropertyChanging("OperationPointContextMenuVisible");
                    mOperationPointContextMenuVisible = value;
                    OnPropertyChanged("OperationPointContextMenuVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the format items in the ContextMenuStrip are visible.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the format items in the ContextMenuStrip are visible."), DefaultValue(true)]
        public bool FormatContextMenuVisible
        {
            get
            {
                return mFormatContextMenuVisible;
            }
            set
            {
                // The format items share this store-and-notify pattern and have no refresh step.
                if (mFormatContextMenuVisible != value)
                {
                    OnPropertyChanging("FormatContextMenuVisible");
                    mFormatContextMenuVisible = value;
                    OnPropertyChanged("FormatContextMenuVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the menu item to choose a format is visible to the user.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the menu item to choose a format is visible to the user."), DefaultValue(true)]
        public bool FormatVisible
        {
            get
            {
                return mFormatVisible;
            }
            set
            {
                // FormatVisible and FormatContextMenuVisible are separate fields, so changing one
                // leaves the other as it was.
                if (mFormatVisible != value)
                {
                    OnPropertyChanging("FormatVisible");
                    mFormatVisible = value;
                    OnPropertyChanged("FormatVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the SelectionMode is ignored (no selection is possible).
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the SelectionMode is ignored (no selection is possible)."), DefaultValue(false)]
        public bool DisableSelectionMode
        {
            get
            {
                // There is no backing field here. The value lives on the inner grid, so both
                // accessors need mRootControl to exist, and the constructor creates it before
                // anything else.
                return mRootControl.DisableSelectionMode;
            }
            set
            {
                if (mRootControl.DisableSelectionMode != value)
                {
                    OnPropertyChanging("DisableSelectionMode");
                    mRootControl.DisableSelectionMode = value;
                    OnPropertyChanged("DisableSelectionMode");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataGridView"/> class.
        /// </summary>
        public DataGridView()
            : base(false)
        {
            // The inner grid is created first, because the event wiring, the styling below and
            // DisableSelectionMode all dereference mRootControl.
            mRootControl = new DataGridViewHeaderEdit();
            mRootControl.Dock = DockStyle.Fill;
            mRootControl.BorderStyle = BorderStyle.None;

            // Every subscription routes an inner-grid event to a handler on this control, so its
            // editing, painting, selection, scrolling, sizing and mouse behavior are driven from
            // this class.
            mRootControl.DataError += OnDataError;
            mRootControl.KeyDown += OnKeyDown;
            mRootControl.CellPainting += OnCellPainting;
            mRootControl.Paint += OnPaint;
            mRootControl.CellBeginEdit += OnCellBeginEdit;
            mRootControl.CellEndEdit += OnCellEndEdit;
            mRootControl.CellMouseEnter += OnCellMouseEnter;
            mRootControl.ColumnHeaderMouseDoubleClick += OnColumnHeaderMouseDoubleClick;
            mRootControl.EditingControlShowing += OnEditingControlShowing;
            mRootControl.RowHeaderMouseDoubleClick += OnRowHeaderMouseDoubleClick;
            mRootControl.SelectionChanged += OnSelectionChanged;
            // HeaderCellValidating, HeaderCellValueChanged, HeaderEditingControlShowing and
            // HeaderCellBeginEdit are not events of the standard grid, which is why mRootControl
            // is a DataGridViewHeaderEdit.
            mRootControl.HeaderCellValidating += OnHeaderCellValidating;
            mRootControl.HeaderCellValueChanged += OnHeaderCellValueChanged;
            mRootControl.HeaderEditingControlShowing += OnHeaderEditingControlShowing;
            mRootControl.HeaderCellBeginEdit += OnHeaderCellBeginEdit;
            mRootControl.Scroll += OnScroll;
            mRootControl.SizeChanged += OnSizeChanged;
            mRootControl.MouseUp += OnMouseUp;

            // The grid is added to PanelContent only after its handlers are attached. Dispose
            // later calls BlockMouseEvents on this same grid.
            ForwardMouseEvents(mRootControl);
            PanelContent.Controls.Add(mRootControl);

            // all cells and headers share the same padding and centered alignment
            Padding cellPadding = new Padding(8, 0, 0, 0);
            // Padding(8, 0, 0, 0) adds 8 pixels on the left side only. Padding is a struct, so
            // each style gets its own copy of the value.
            mRootControl.DefaultCellStyle.Padding = cellPadding;
            mRootControl.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mRootControl.ColumnHeadersDefaultCellStyle.Padding = cellPadding;
            mRootControl.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            mRootControl.RowHeadersDefaultCellStyle.Padding = cellPadding;
            mRootControl.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // Sizing is fixed: nothing auto-sizes, and users cannot resize, add or delete rows or
            // columns, so only code sets the grid's shape.
            mRootControl.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            mRootControl.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            mRootControl.AllowUserToAddRows = false;
            mRootControl.AllowUserToDeleteRows = false;
            mRootControl.AllowUserToResizeColumns = false;
            mRootControl.AllowUserToResizeRows = false;
            mRootControl.MultiSelectSelective = false;
            // Rows created after this point copy the template, so they get a
            // DataGridViewNoGlyphsRowHeaderCell as their header cell.
            mRootControl.RowTemplate.HeaderCell = new DataGridViewNoGlyphsRowHeaderCell();

            ContextMenuStripTemplate = new DataGridViewContextMenuStrip(this);
            // These array lengths must match the highest index filled below: clipboard 3,
            // calculations 6 (indices 0–5), operation-point calculations 5, numeric-only 9 (0–8)
            // and header edit 1. Writing past the end throws IndexOutOfRangeException.
            TSIClipboard = new ToolStripItem[3];
            TSICalculations = new ToolStripItem[6];
            TSIOPCalculations = new ToolStripItem[5];
            TSIOnlyNumericCalculations = new ToolStripItem[9];
            TSIHeaderEdit = new ToolStripItem[1];

            // The menu starts disabled. The Opening handler is attached to the same instance that
            // is now held in both ContextMenuStripTemplate and ContextMenuStrip.
            ContextMenuStripTemplate.Enabled = false;
            ContextMenuStrip = ContextMenuStripTemplate;
            ContextMenuStrip.Opening += ContextMenuStripOnOpening;

            // clipboard
            TSIClipboard[0] = Helper.CreateToolStripMenuItem("Copy all data", Helper.ToShortcutString(Keys.Control | Keys.Alt | Keys.C), ContextMenuCopyAll_Click);
            TSIClipboard[1] = Helper.CreateToolStripMenuItem("Copy", Helper.ToShortcutString(Keys.Control | Keys.C), ContextMenuCopy_Click);
            TSIClipboard[2] = Helper.CreateToolStripMenuItem("Paste", Helper.ToShortcutString(Keys.Control | Keys.V), ContextMenuPaste_Click);

            // calculations on the selected cells
            TSICalculations[0] = TSIOnlyNumericCalculations[0] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeAdd, "+", ContextMenu_Click);
            // Several items share ContextMenu_Click, and the CalculationModes value in Tag is what
            // tells them apart.
            TSICalculations[0].Tag = CalculationModes.Add;
            TSICalculations[1] = TSIOnlyNumericCalculations[1] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeMultiply, "*", ContextMenu_Click);
            TSICalculations[1].Tag = CalculationModes.Multiply;
            TSICalculations[2] = TSIOnlyNumericCalculations[2] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeDivide, "/", ContextMenu_Click);
            TSICalculations[2].Tag = CalculationModes.Divide;
            // New ("=") goes into TSICalculations only. It is the one calculation left out of the
            // numeric-only set, which holds Add, Multiply, Divide and Percent at indices 0–3.
            TSICalculations[3] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeNew, "=", ContextMenu_Click);
            TSICalculations[3].Tag = CalculationModes.New;
            TSICalculations[4] = TSIOnlyNumericCalculations[3] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModePercent, "%", ContextMenu_Click);
            TSICalculations[4].Tag = CalculationModes.Percent;

            // axis editing
            HeaderEditContextMenuItem = Helper.CreateToolStripMenuItem("Edit Axis");
            TSIHeaderEdit[0] = HeaderEditContextMenuItem;
            TSIHeaderEditX = Helper.AddToolStripMenuItem(HeaderEditContextMenuItem, "X-Axis", HeaderAxisEditContextMenuClick);
            TSIHeaderEditX.Tag = AxisTypes.X;
            TSIHeaderEditY = Helper.AddToolStripMenuItem(HeaderEditContextMenuItem, "Y-Axis", HeaderAxisEditContextMenuClick);
            TSIHeaderEditY.Tag = AxisTypes.Y;

            // interpolation
            ToolStripDropDownItem interpolationItem = Helper.CreateToolStripMenuItem("Interpolation");
            // The interpolation submenu fills index 5 of TSICalculations and index 4 of
            // TSIOnlyNumericCalculations. Its two children reuse ContextMenu_Click with the
            // InterpolationX and InterpolationY tags.
            TSICalculations[5] = TSIOnlyNumericCalculations[4] = interpolationItem;
            TSIInterpolationX = Helper.AddToolStripMenuItem(interpolationItem, "X-Direction", ContextMenu_Click);
            TSIInterpolationX.Tag = CalculationModes.InterpolationX;
            TSIInterpolationY = Helper.AddToolStripMenuItem(interpolationItem, "Y-Direction", ContextMenu_Click);
            TSIInterpolationY.Tag = CalculationModes.InterpolationY;

            // calculations on the operation point
            TSIOPCalculations[0] = TSIOnlyNumericCalculations[5] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeAddOperationPoint, "Ctrl + +", ContextMenuOperationPoint_Click);
            // Their shortcut labels are literal strings such as "Ctrl + +", not text built by
            // Helper.ToShortcutString like the clipboard entries.
            TSIOPCalculations[0].Tag = CalculationModes.Add;
            TSIOPCalculations[1] = TSIOnlyNumericCalculations[6] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeMultiplyOperationPoint, "Ctrl + *", ContextMenuOperationPoint_Click);
            TSIOPCalculations[1].Tag = CalculationModes.Multiply;
            TSIOPCalculations[2] = TSIOnlyNumericCalculations[7] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeDivideOperationPoint, "Ctrl + /", ContextMenuOperationPoint_Click);
            TSIOPCalculations[2].Tag = CalculationModes.Divide;
            TSIOPCalculations[3] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeNewOperationPoint, "Ctrl + Enter", ContextMenuOperationPoint_Click);
            TSIOPCalculations[3].Tag = CalculationModes.New;
            TSIOPCalculations[4] = TSIOnlyNumericCalculations[8] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModePercentOperationPoint, "Ctrl + %", ContextMenuOperationPoint_Click);
            TSIOPCalculations[4].Tag = CalculationModes.Percent;

            // Fixing a point and clearing fixed points are separate items with their own handlers,
            // not entries in the TSIOPCalculations array.
            TSIOPFix = Helper.CreateToolStripMenuItem("Fix Operating Point", Helper.ToShortcutString(Keys.Control | Keys.Shift | Keys.L), ContextMenuFixOperationPoint_Click);
            TSIOPClearFixed = Helper.CreateToolStripMenuItem("Clear Fixed Operating Points", ContextMenuClearFixedOperationPoints_Click);

            // resets
            TSIResetToReference = Helper.CreateToolStripMenuItem("Reset selected point(s) to reference", Helper.ToShortcutString(Keys.Control | Keys.R), ContextMenu_Click);
            // The cast picks the overload whose second argument is a shortcut string, so the item
            // is created with no shortcut text and still gets ContextMenuOperationPoint_Click.
            TSIOPResetToReference = Helper.CreateToolStripMenuItem("Reset Operating Point to reference", (string)null, ContextMenuOperationPoint_Click);
            // Unlike the two other reset items, this one calls PerformMapReset directly instead of
            // a shared click handler.
            TSIResetMapToReference = Helper.CreateToolStripMenuItem("Reset map to reference page", Helper.ToShortcutString(Keys.Control | Keys.Shift | Keys.R), PerformMapReset);

            // color spectrum: green, yellow, red
            mColorSpectrum = new LinearGradientBrush(new Rectangle(0, 0, 1, 1), Color.Empty, Color.Empty, LinearGradientMode.Vertical);
            Color green = Color.FromArgb(0, 255, 0);
            Color yellow = Color.FromArgb(255, 255, 0);
            Color red = Color.FromArgb(255, 0, 0);
            // ColorBlend(4) presizes arrays of 4, but both arrays are then replaced by 5-element
            // ones. GDI+ requires Colors and Positions to have equal lengths, with positions
            // starting at 0 and ending at 1.
            ColorBlend blend = new ColorBlend(4);
            blend.Colors = new Color[] { green, yellow, yellow, red, red };
            // Traced: 0–0.4 fades green to yellow, 0.4–0.6 stays yellow, 0.6–0.9 fades yellow to
            // red, and 0.9–1 stays red. At 0.75 the fraction is (0.75−0.6)/0.3 = 0.5, which gives
            // about (255, 128, 0).
            blend.Positions = new float[] { 0f, 0.4f, 0.6f, 0.9f, 1f };
            mColorSpectrum.InterpolationColors = blend;
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true. With false, only base.Dispose
            // runs.
            if (disposing)
            {
                // This IStateFlashing instance is removed from FlashGenerator before the menu and
                // the mouse forwarding are torn down.
                FlashGenerator.RemoveItem(this);
                ClearToolStripItems();
                // Both ContextMenuStripTemplate and ContextMenuStrip are nulled after disposing,
                // so a second Dispose call skips this block instead of disposing the menu again.
                if (ContextMenuStripTemplate != null)
                {
                    ContextMenuStripTemplate.Dispose();
                    ContextMenuStripTemplate = null;
                    ContextMenuStrip = null;
                }
                // This acts on the same inner grid that the constructor passed to
                // ForwardMouseEvents.
                BlockMouseEvents(mRootControl, true);
            }
            // base.Dispose runs last, on both paths, after this control's own resources are
            // released.
            base.Dispose(disposing);
        }
    }
}
