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
    /// Represents a control that displays a list of table definable CurveS and/or Maps.
    /// </summary>
    [Serializable]
    [DesignerAttribute(typeof(System.Windows.Forms.Design.ControlDesigner))]
    [ToolboxBitmap(typeof(SplitContainer))]
    public partial class CharacteristicView : HeaderedRaceConControl, Designer.IEditingControl
    {
        [NonSerialized] private Control Header;
        [NonSerialized] private bool DetectMouseDrag = false;
        private Orientation ViewOrientation = Orientation.Horizontal;
        private bool Selecting = false;

        [NonSerialized] private SplitContainerEx CurveContainer;
        [NonSerialized] private DoubleSplitContainer MapContainer;
        [NonSerialized] private SplitContainer OperationPointContainer;
        [NonSerialized] private SplitContainer ModificationPointContainer;
        [NonSerialized] private ToolTip _toolTip;
        [NonSerialized] internal System.Windows.Forms.PictureBox PictureRemoveCharacteristic;
        [NonSerialized] private Label LabelZAxis;
        [NonSerialized] internal ImageComboBox ComboBoxCharacteristics;
        [NonSerialized] private Label LabelXAxis;
        [NonSerialized] private Label LabelXAxisText;
        [NonSerialized] private Label LabelYAxis;
        [NonSerialized] private Label LabelYAxisText;
        [NonSerialized] private RadioButton RadioButton3DChart;
        [NonSerialized] private RadioButton RadioButton2DChart;

        #region  Event handler
        /// <summary>
        /// Occurs when the <see cref="AxisValueUpperLimit">upper axis limit</see> of the x-axis is violated.
        /// </summary>
        
		public event EventHandler<CharacteristicInfoLimitEventArgs> AlarmCallingX;
        /// <summary>
        /// Occurs when the <see cref="AxisValueUpperLimit">upper axis limit</see> of the y-axis is violated.
        /// </summary>
       
		public event EventHandler<CharacteristicInfoLimitEventArgs> AlarmCallingY;
        /// <summary>
        /// Occurs when the <see cref="AxisValueUpperLimit">upper axis limit</see> of the x- or y-axis is violated.
        /// </summary>
       
		public event EventHandler<CharacteristicInfoLimitEventArgs> AlarmCalling;
        /// <summary>
        /// Occurs when a <see cref="ValueConstrain">value constraint</see> is violated.
        /// </summary>
       
		public event EventHandler<CharacteristicInfoLimitEventArgs> ConstrainLimitViolation;
        /// <summary>
        /// Occurs after an editable item's text is valid.
        /// </summary>
      
		public event EventHandler<EditTextEventArgs> EditTextValidating;
        /// <summary>
        /// Occurs when the <see cref="AxisValueLowerLimit">lower axis limit</see> of the x-axis is violated.
        /// </summary>
        
		public event EventHandler<CharacteristicInfoLimitEventArgs> HardLimitViolationX;
        /// <summary>
        /// Occurs when the <see cref="AxisValueLowerLimit">lower axis limit</see> of the y-axis is violated.
        /// </summary>
       
		public event EventHandler<CharacteristicInfoLimitEventArgs> HardLimitViolationY;
        /// <summary>
        /// Occurs when the <see cref="AxisValueLowerLimit">lower axis limit</see> of the x- or y-axis is violated.
        /// </summary>
       
		public event EventHandler<CharacteristicInfoLimitEventArgs> HardLimitViolation;
        /// <summary>
        /// Occurs after the <see cref="SelectedCharacteristic"/> axis values has been changed. You can use the event to simulate changed axis values.
        /// </summary>
       
		public event EventHandler<AxisChangingEventArgs> AxisChanging;
        /// <summary>
        /// Occurs after the <see cref="SelectedCharacteristic"/> axis value has been changed.
        /// </summary>
        
		public event EventHandler<AxisChangedEventArgs> AxisChanged;
        /// <summary>
        /// Occurs when user wants to change the index of an axis point.
        /// </summary>
      
		public event EventHandler<AxisPointsEventsArgs> ModifyAxisPointWithDialog;
        /// <summary>
        /// Occurs when the modification point position changed.
        /// </summary>
        
		public event EventHandler<ModificationPointChangingEventArgs> ModificationPointChanging;
        /// <summary>
        /// Occurs when the modification point position changed.
        /// </summary>
        
		public event EventHandler<ModificationPointChangedEventArgs> ModificationPointChanged;
        /// <summary>
        /// Occurs when the value changed.
        /// </summary>
       
		public event EventHandler<CurveValueChangingEventArgs> CurveChanging;
        /// <summary>
        /// Occurs when the value changed.
        /// </summary>
      
		public event EventHandler<CurveValueChangedEventArgs> CurveChanged;
        /// <summary>
        /// Occurs when the value changed.
        /// </summary>
     
		public event EventHandler<MapValueChangingEventArgs> MapChanging;
        /// <summary>
        /// Occurs when the value changed.
        /// </summary>
     
		public event EventHandler<MapValueChangedEventArgs> MapChanged;
        /// <summary>
        /// Occurs when a new CharacteristicInfo has been added.
        /// </summary>
        
		public event EventHandler<CharacteristicInfoEventArgs> CharacteristicAdded;
        /// <summary>
        /// Occurs when the CharacteristicInfo has been removed.
        /// </summary>
       
		public event EventHandler<CharacteristicInfoEventArgs> CharacteristicRemoved;
        /// <summary>
        /// Occurs when a new CharacteristicInfo is about to be removed.
        /// </summary>
       
		public event EventHandler<System.ComponentModel.CancelEventArgs> CharacteristicRemoving;
        /// <summary>
        /// Occurs after the <see cref="SelectedIndex"/> property is changed.
        /// </summary>
       
		public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Occurs after the chart visibility has changed.
        /// </summary>
    
		public event EventHandler ChartVisibilityChanged;
        /// <summary>
        /// Occurs when the characteristic changed and its value needs to be reset to original value.
        /// </summary>
      
		public event EventHandler<ResetValueEventArgs> ResetValue;
        /// <summary>
        /// Occurs when the characteristic changed on x-axis and its increment value needs to be reset to original value.
        /// </summary>
      
		public event EventHandler<ResetIncrementEventArgs> ResetIncrement;
        #endregion

        /// <summary>
        /// Indicates if the max allowed points (chart)
        /// </summary>
        public bool CanChartVisibleActive()
        {
            // With nothing selected the chart is allowed, so this check only restricts once a
            // characteristic exists.
            if (SelectedCharacteristic == null) return true;
            else if (SelectedCharacteristic is Map)
                return ((Map)SelectedCharacteristic).XAxisValue.Length <= MaxAllowedPointsForChart && ((Map)SelectedCharacteristic).YAxisValue.Length <= MaxAllowedPointsForChart;
            else return ((Curve)SelectedCharacteristic).XAxisValue.Length <= MaxAllowedPointsForChart;
        }

        /// <summary>
        /// Creates a DataGridView.ColorSpectrum which has the following colors in order of the following values: 0=>green, 50=>yellow, 100%=>red.
        /// </summary>
        public LinearGradientBrush DefaultColorSpectrum()
        {
            if (mDefaultColorSpectrum == null)
            {
                // The brush is built once and cached, so every caller of DefaultColorSpectrum
                // shares the same instance. Disposing it or changing it through one caller affects
                // all the others.
                mDefaultColorSpectrum = new LinearGradientBrush(new Rectangle(0, 0, 1, 1), Color.Empty, Color.Empty, LinearGradientMode.Vertical);
                // All three colors use alpha 222, which keeps the spectrum slightly translucent
                // over the grid or chart underneath.
                Color cGreen = Color.FromArgb(222, 0, 255, 0);
                Color cYellow = Color.FromArgb(222, 255, 255, 0);
                Color cRed = Color.FromArgb(222, 255, 0, 0);
                // The capacity of 4 is only an initial size. The Colors and Positions arrays
                // assigned next hold five entries each, and those arrays are what the brush uses.
                ColorBlend cb = new ColorBlend(4);
                // Yellow and red each appear twice, so each holds as a flat band rather than a
                // single point.
                cb.Colors = new Color[] { cGreen, cYellow, cYellow, cRed, cRed };
                // The Positions array must be the same length as Colors, start at 0 and end at 1,
                // or assigning InterpolationColors throws. Green blends to yellow from 0 to 0.4,
                // yellow stays flat from 0.4 to 0.6, yellow blends to red from 0.6 to 0.9, and red
                // stays flat from 0.9 to 1.
                cb.Positions = new float[] { 0, (float)0.4, (float)0.6, (float)0.9, 1 };
                mDefaultColorSpectrum.InterpolationColors = cb;
            }
            return mDefaultColorSpectrum;
        }

        private LinearGradientBrush mDefaultColorSpectrum = null;
        /// <summary>
        /// Gets or sets a value indicating whether the charts are licensed.
        /// </summary>
        public static bool LicenseCharts { get; set; } = true;

        # region Color settings

        #region Property
        /// <summary>
        /// The <see cref="Panel"/> object where child controls are stored
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Panel Panel
        {
            // The property is overridden only to hide it from the designer, the property grid and
            // IntelliSense. The base panel is returned unchanged.
            get { return base.Panel; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the user can remove characteristics.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the user can remove characteristics.")]
        [DefaultValue(true)]
        public bool AllowRemove
        {
            // This property has no backing field and reflects the remove icon's own Visible flag.
            // It therefore needs PictureRemoveCharacteristic to exist already, and it reads false
            // while the control is hidden, whatever was last assigned.
            get { return PictureRemoveCharacteristic.Visible; }
            set { PictureRemoveCharacteristic.Visible = value; }
        }

        /// <summary>
        /// Gets the collection of characteristics contained within the CharacteristicView.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets the collection of characteristics contained within the CharacteristicView.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObservableCollection<CharacteristicInfo> Characteristics
        {
            get { return mCharacteristics; }
            // Assigning this property does not replace the collection. AddCharacteristics is
            // called with the value, and the getter keeps returning mCharacteristics.
            set { this.AddCharacteristics(value); }
        }

        private CharacteristicInfo mSelectedCharacteristic = null;
        /// <summary>
        /// Gets the actual selected characteristic.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets the actual selected characteristic.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CharacteristicInfo SelectedCharacteristic
        {
            get { return this.mSelectedCharacteristic; }
            set
            {
                // The value is only applied when it differs from the current selection, so
                // assigning the current characteristic again raises no notifications.
                if (this.mSelectedCharacteristic != value)
                {
                    this.OnPropertyChanging("SelectedCharacteristic");
                    // A characteristic that is not in Characteristics still raises
                    // PropertyChanging and PropertyChanged, but the selection stays as it was.
                    // This includes null.
                    if (mCharacteristics.Contains(value))
                    {
                        // The selection is made through SelectedIndex, so the selection logic and
                        // the SelectedIndexChanged event run in one place. The setter does not
                        // write mSelectedCharacteristic itself, so it relies on
                        // SelectCharacteristic to update that field.
                        this.SelectedIndex = mCharacteristics.IndexOf(value);
                    }
                    this.OnPropertyChanged("SelectedCharacteristic");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the selected index.")]
        public int SelectedIndex
        {
            get { return mSelectedIndex; }
            set
            {
                // Setting the same index again does nothing, so SelectCharacteristic cannot be
                // forced to rerun through this setter.
                if (mSelectedIndex != value)
                {
                    this.OnPropertyChanging("SelectedIndex");
                    // The index is stored before SelectCharacteristic runs, so any code that reads
                    // SelectedIndex during the switch already sees the new value. The value is not
                    // range-checked here.
                    mSelectedIndex = value;
                    SelectCharacteristic(value);
                    // SelectedIndexChanged is raised only after the characteristic has been
                    // switched, so handlers see the new selection.
                    OnSelectedIndexChanged();
                    this.OnPropertyChanged("SelectedIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the location of the splitter, in pixels, from the left or top edge of the curve container.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the location of the splitter, in pixels, from the left or top edge of the curve container.")]
        [DefaultValue(50)]
        public int SplitterDistanceCurve
        {
            get
            {
                // Once the container exists, the getter returns its live splitter position. A user
                // drag therefore shows up here even though the backing field still holds the last
                // assigned value.
                if (CurveContainer != null)
                    return CurveContainer.SplitterDistance;
                else
                    return mSplitterDistanceCurve;
            }
            set
            {
                // The comparison is against the stored field, not the live splitter. If the user
                // has dragged the splitter, assigning the old stored value is ignored and does not
                // move the splitter back.
                if (mSplitterDistanceCurve != value)
                {
                    this.OnPropertyChanging("SplitterDistanceCurve");
                    // The value is kept in the field even before CurveContainer exists, so it can
                    // be applied when the container is created.
                    mSplitterDistanceCurve = value;
                    if (CurveContainer != null)
                        CurveContainer.SplitterDistance = value;
                    this.OnPropertyChanged("SplitterDistanceCurve");
                }
            }
        }

        /// <summary>
        /// Gets or sets the location of the first splitter, in pixels, from the left or top edge of the map container.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the location of the first splitter, in pixels, from the left or top edge of the map container.")]
        [DefaultValue(25)]
        public int SplitterDistanceMap1
        {
            get
            {
                // This works the same way as SplitterDistanceCurve: the live container value is
                // returned when available, otherwise the stored value.
                if (MapContainer != null)
                    return MapContainer.SplitterDistance1;
                else
                    return mSplitterDistanceMap1;
            }
            set
            {
                // The comparison is against the stored field, so the same stale-value case as
                // SplitterDistanceCurve applies after a user drag.
                if (mSplitterDistanceMap1 != value)
                {
                    this.OnPropertyChanging("SplitterDistanceMap1");
                    mSplitterDistanceMap1 = value;
                    if (MapContainer != null)
                        MapContainer.SplitterDistance1 = value;
                    this.OnPropertyChanged("SplitterDistanceMap1");
                }
            }
        }

        /// <summary>
        /// Gets or sets the location of the second splitter, in pixels, from the left or top edge of the map container.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the location of the second splitter, in pixels, from the left or top edge of the map container.")]
        [DefaultValue(50)]
        public int SplitterDistanceMap2
        {
            get
            {
                // The second map splitter follows the same live-or-stored rule as the first.
                if (MapContainer != null)
                    return MapContainer.SplitterDistance2;
                else
                    return mSplitterDistanceMap2;
            }
            set
            {
                if (mSplitterDistanceMap2 != value)
                {
                    this.OnPropertyChanging("SplitterDistanceMap2");
                    mSplitterDistanceMap2 = value;
                    if (MapContainer != null)
                        MapContainer.SplitterDistance2 = value;
                    this.OnPropertyChanged("SplitterDistanceMap2");
                }
            }
        }

        /// <summary>
        /// Gets or sets the location of the third splitter, in pixels, from the left or top edge of the map container.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the location of the third splitter, in pixels, from the left or top edge of the map container.")]
        [DefaultValue(75)]
        public int SplitterDistanceMap3
        {
            get
            {
                // The third map splitter follows the same live-or-stored rule as the first.
                if (MapContainer != null)
                    return MapContainer.SplitterDistance3;
                else
                    return mSplitterDistanceMap3;
            }
            set
            {
                if (mSplitterDistanceMap3 != value)
                {
                    this.OnPropertyChanging("SplitterDistanceMap3");
                    mSplitterDistanceMap3 = value;
                    if (MapContainer != null)
                        MapContainer.SplitterDistance3 = value;
                    this.OnPropertyChanged("SplitterDistanceMap3");
                }
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the view control is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the view control is visible.")]
        public bool ViewControlVisible
        {
            // This property reads and writes the Visible flag of Header directly, so Header must
            // exist before it is used. As with any control, it reads false while the parent is
            // hidden.
            get { return Header.Visible; }
            set { Header.Visible = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the chart (graphical representation) is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the chart (graphical representation) is visible.")]
        [DefaultValue(true)]
        public bool ChartVisible
        {
            get { return mChartVisible; }
            set
            {
                // Without a chart license, the assignment is ignored silently. No exception is
                // thrown and no notification is raised, and the getter keeps returning the
                // previous value.
                if (!LicenseCharts) return;
                if (mChartVisible != value)
                {
                    this.OnPropertyChanging("ChartVisible");
                    mChartVisible = value;
                    // The 2D and 3D switch buttons appear only when charts are on and the current
                    // selection is a Map. A Curve has no 3D chart to switch to.
                    RadioButton3DChart.Visible = RadioButton2DChart.Visible = (value && mSelectedCharacteristic is Map);
                    // ControlVisibleChanged runs before ResizeContainer, so the container sizes
                    // are computed from the panel visibilities that were just updated.
                    ControlVisibleChanged();
                    ResizeContainer();
                    this.OnPropertyChanged("ChartVisible");
                }
            }
        }

        private bool mChartCharacteristicsVisible = false;
        /// <summary>
        /// Gets or sets a value indicating whether the 2D-chart of a map is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the 2D-chart of a map is visible.")]
        [DefaultValue(false)]
        public bool ChartCharacteristicsVisible
        {
            get { return mChartCharacteristicsVisible; }
            set
            {
                // This uses the same license gate as ChartVisible, so the assignment has no effect
                // when LicenseCharts is false.
                if (!LicenseCharts) return;
                if (mChartCharacteristicsVisible != value)
                {
                    this.OnPropertyChanging("ChartCharacteristicsVisible");
                    this.mChartCharacteristicsVisible = value;
                    // The two radio buttons are kept mutually exclusive by code: true checks the
                    // 2D button and false checks the 3D button.
                    RadioButton3DChart.Checked = !value;
                    RadioButton2DChart.Checked = value;
                    ControlVisibleChanged();
                    ResizeContainer();
                    this.OnPropertyChanged("ChartCharacteristicsVisible");
                }
            }
        }

        private bool mDataGridViewVisible = false;
        /// <summary>
        /// Gets or sets a value indicating whether the data grid view is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the data grid view is visible.")]
        [DefaultValue(false)]
        public bool DataGridViewVisible
        {
            get { return mDataGridViewVisible; }
            set
            {
                // The data grid is also gated by LicenseCharts, even though it is not a chart.
                if (!LicenseCharts) return;
                if (mDataGridViewVisible != value)
                {
                    this.OnPropertyChanging("DataGridViewVisible");
                    mDataGridViewVisible = value;
                    ControlVisibleChanged();
                    ResizeContainer();
                    this.OnPropertyChanged("DataGridViewVisible");
                }
            }
        }

        private bool mChartOperationPointVisible = false;
        /// <summary>
        /// Gets or sets a value indicating whether the chart (graphical representation) of the operation point is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the chart (graphical representation) of the operation point is visible.")]
        [DefaultValue(false)]
        public bool ChartOperationPointVisible
        {
            get { return mChartOperationPointVisible; }
            set
            {
                // This uses the same license gate as ChartVisible.
                if (!LicenseCharts) return;
                if (mChartOperationPointVisible != value)
                {
                    this.OnPropertyChanging("ChartOperationPointVisible");
                    this.mChartOperationPointVisible = value;
                    ControlVisibleChanged();
                    ResizeContainer();
                    this.OnPropertyChanged("ChartOperationPointVisible");
                }
            }
        }

        private bool mChartModificationPointVisible = false;
        /// <summary>
        /// Gets or sets a value indicating whether the chart (graphical representation) of the modification point is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the chart (graphical representation) of the modification point is visible.")]
        [DefaultValue(false)]
        public bool ChartModificationPointVisible
        {
            get { return mChartModificationPointVisible; }
            set
            {
                // This uses the same license gate as ChartVisible.
                if (!LicenseCharts) return;
                if (mChartModificationPointVisible != value)
                {
                    this.OnPropertyChanging("ChartModificationPointVisible");
                    this.mChartModificationPointVisible = value;
                    ControlVisibleChanged();
                    ResizeContainer();
                    this.OnPropertyChanged("ChartModificationPointVisible");
                }
            }
        }

        private bool mOperationPointNeighbor = false;
        /// <summary>
        /// Gets or sets a value indicating whether the charts (graphical representation) of the operation and modification point shows the neighbor lines.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the charts (graphical representation) of the operation and modification point shows the neighbor lines.")]
        [DefaultValue(false)]
        public bool OperationPointNeighbor
        {
            get { return mOperationPointNeighbor; }
            set
            {
                // The neighbor-line flag itself is not license-gated, unlike the visibility
                // properties above.
                if (mOperationPointNeighbor != value)
                {
                    this.OnPropertyChanging("OperationPointNeighbor");
                    mOperationPointNeighbor = value;
                    // Only a Map rebuilds its operation and modification points when this flag
                    // changes. For a Curve, the flag is only stored here.
                    if (mSelectedCharacteristic is Map)
                    {
                        ((Map)mSelectedCharacteristic).CreateOperationPoint();
                        ((Map)mSelectedCharacteristic).CreateModificationPoint();
                    }
                    this.OnPropertyChanged("OperationPointNeighbor");
                }
            }
        }

        private AxisOrders mChartXAxisOrder = AxisOrders.Ascending;
        /// <summary>
        /// Gets or sets the display order of the x-axis.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the display order of the x-axis.")]
        [DefaultValue(AxisOrders.Ascending)]
        public AxisOrders ChartXAxisOrder
        {
            get { return mChartXAxisOrder; }
            set
            {
                // A single display order is pushed to every chart that has an x-axis, so all views
                // stay consistent. Charts created later are expected to pick the order up from
                // mChartXAxisOrder.
                if (mChartXAxisOrder != value)
                {
                    this.OnPropertyChanging("ChartXAxisOrder");
                    mChartXAxisOrder = value;
                    if (mChartCurve != null)
                        mChartCurve.XAxisOrder = value;
                    if (mChartMap != null)
                        mChartMap.XAxisOrder = value;
                    if (mChartCharacteristics != null)
                        mChartCharacteristics.XAxisOrder = value;
                    if (mChartXAxisOperationPoint != null)
                        mChartXAxisOperationPoint.XAxisOrder = value;
                    if (mChartXAxisModificationPoint != null)
                        mChartXAxisModificationPoint.XAxisOrder = value;
                    this.OnPropertyChanged("ChartXAxisOrder");
                }
            }
        }

        /// <summary>
        /// Gets or sets the display order of the y-axis.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the display order of the y-axis.")]
        [DefaultValue(AxisOrders.Descending)]
        public AxisOrders ChartYAxisOrder
        {
            get { return mChartYAxisOrder; }
            set
            {
                if (mChartYAxisOrder != value)
                {
                    this.OnPropertyChanging("ChartYAxisOrder");
                    mChartYAxisOrder = value;
                    // The curve chart and the characteristics chart have no y-axis order, so only
                    // the map and the y-axis point charts are updated.
                    if (mChartMap != null)
                        mChartMap.YAxisOrder = value;
                    // The y-axis operation and modification charts plot the y-axis along their own
                    // horizontal axis, which is why their XAxisOrder is set from the y-axis order.
                    if (mChartYAxisOperationPoint != null)
                        mChartYAxisOperationPoint.XAxisOrder = value;
                    if (mChartYAxisModificationPoint != null)
                        mChartYAxisModificationPoint.XAxisOrder = value;
                    this.OnPropertyChanged("ChartYAxisOrder");
                }
            }
        }

        private bool mChartSwapAxis = false;
        /// <summary>
        /// Gets or sets a value indicating whether the x and y axis are swapped.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the x and y axis are swapped.")]
        [DefaultValue(false)]
        public bool ChartSwapAxis
        {
            get { return mChartSwapAxis; }
            set
            {
                if (mChartSwapAxis != value)
                {
                    this.OnPropertyChanging("ChartSwapAxis");
                    mChartSwapAxis = value;
                    // Swapping axes only affects the 3D map chart. The 2D charts are left
                    // unchanged.
                    if (mChartMap != null)
                        mChartMap.SwapAxis = value;
                    this.OnPropertyChanged("ChartSwapAxis");
                }
            }
        }

        /// <summary>
        /// Gets the chart curve.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Chart2D ChartCurve => mChartCurve;

        private Chart2D mChartCurve;

        /// <summary>
        /// Gets or sets a color to fill the ellipse of one data point.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a color to fill the ellipse of one data point.")]
        [DefaultValue(typeof(Color), "Orange")]
        public Color ChartCurveEllipseFill
        {
            get { return mChartCurveEllipseFill; }
            set
            {
                if (mChartCurveEllipseFill != value)
                {
                    this.OnPropertyChanging("ChartCurveEllipseFill");
                    mChartCurveEllipseFill = value;
                    // This and the other curve appearance setters always store the value, even
                    // when mChartCurve does not exist yet, so the value can be applied when the
                    // chart is created.
                    if (mChartCurve != null)
                        mChartCurve.EllipseFill = value;
                    this.OnPropertyChanged("ChartCurveEllipseFill");
                }
            }
        }

        /// <summary>
        /// Gets or sets the diameter of the ellipse of one data point.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the diameter of the ellipse of one data point.")]
        [DefaultValue((double)6)]
        public double ChartCurveEllipseSize
        {
            get { return mChartCurveEllipseSize; }
            set
            {
                if (mChartCurveEllipseSize != value)
                {
                    this.OnPropertyChanging("ChartCurveEllipseSize");
                    mChartCurveEllipseSize = value;
                    if (mChartCurve != null)
                        mChartCurve.EllipseSize = value;
                    this.OnPropertyChanged("ChartCurveEllipseSize");
                }
            }
        }

        /// <summary>
        /// Gets or sets a color to draw the border of the ellipse of one data point.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a color to draw the border of the ellipse of one data point.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartCurveEllipseStroke
        {
            get { return mChartCurveEllipseStroke; }
            set
            {
                if (mChartCurveEllipseStroke != value)
                {
                    this.OnPropertyChanging("ChartCurveEllipseStroke");
                    mChartCurveEllipseStroke = value;
                    if (mChartCurve != null)
                        mChartCurve.EllipseStroke = value;
                    this.OnPropertyChanged("ChartCurveEllipseStroke");
                }
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the border of the ellipse of one data point.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the border of the ellipse of one data point.")]
        [DefaultValue((double)1)]
        public double ChartCurveEllipseThickness
        {
            get { return mChartCurveEllipseThickness; }
            set
            {
                if (mChartCurveEllipseThickness != value)
                {
                    this.OnPropertyChanging("ChartCurveEllipseThickness");
                    mChartCurveEllipseThickness = value;
                    if (mChartCurve != null)
                        mChartCurve.EllipseThickness = value;
                    this.OnPropertyChanged("ChartCurveEllipseThickness");
                }
            }
        }

        private Color[] mChartCurveValueBrushes = null;
        /// <summary>
        /// Gets or sets an array of colors used to draw the layers.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets an array of colors used to draw the layers.")]
        [DefaultValue(null)]
        public Color[] ChartCurveValueBrushes
        {
            get { return mChartCurveValueBrushes; }
            set
            {
                // Arrays are compared by reference. Assigning a new array with identical colors
                // still counts as a change, while editing the current array in place raises
                // nothing and does not reach the chart.
                if (mChartCurveValueBrushes != value)
                {
                    this.OnPropertyChanging("ChartCurveValueBrushes");
                    mChartCurveValueBrushes = value;
                    // The array is passed to the chart as the same instance, so any later in-place
                    // edits made by the caller are visible to the chart without a notification.
                    if (mChartCurve != null)
                        mChartCurve.ValueBrushes = value;
                    this.OnPropertyChanged("ChartCurveValueBrushes");
                }
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the data lines.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the data lines.")]
        [DefaultValue((double)1)]
        public double ChartCurveValueThickness
        {
            get { return mChartCurveValueThickness; }
            set
            {
                if (mChartCurveValueThickness != value)
                {
                    this.OnPropertyChanging("ChartCurveValueThickness");
                    mChartCurveValueThickness = value;
                    if (mChartCurve != null)
                        mChartCurve.ValueThickness = value;
                    this.OnPropertyChanged("ChartCurveValueThickness");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color to draw the x-axis.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color to draw the x-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartCurveXAxisBrush
        {
            get { return mChartCurveXAxisBrush; }
            set
            {
                if (mChartCurveXAxisBrush != value)
                {
                    this.OnPropertyChanging("ChartCurveXAxisBrush");
                    mChartCurveXAxisBrush = value;
                    if (mChartCurve != null)
                        mChartCurve.XAxisBrush = value;
                    this.OnPropertyChanged("ChartCurveXAxisBrush");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color to draw the y-axis.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color to draw the y-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartCurveYAxisBrush
        {
            get { return mChartCurveYAxisBrush; }
            set
            {
                if (mChartCurveYAxisBrush != value)
                {
                    this.OnPropertyChanging("ChartCurveYAxisBrush");
                    mChartCurveYAxisBrush = value;
                    if (mChartCurve != null)
                        mChartCurve.YAxisBrush = value;
                    this.OnPropertyChanged("ChartCurveYAxisBrush");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color that it used as background of the scope.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color that it used as background of the scope.")]
        [DefaultValue(typeof(Color), "White")]
        public Color ChartCurveScopeBackground
        {
            get { return mChartCurveScopeBackground; }
            set
            {
                if (mChartCurveScopeBackground != value)
                {
                    this.OnPropertyChanging("ChartCurveScopeBackground");
                    mChartCurveScopeBackground = value;
                    if (mChartCurve != null)
                        mChartCurve.ScopeBackground = value;
                    this.OnPropertyChanged("ChartCurveScopeBackground");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color that it used to draw the scope grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color that it used to draw the scope grid.")]
        [DefaultValue(typeof(Color), "Silver")]
        public Color ChartCurveScopeGridBrush
        {
            get { return mChartCurveScopeGridBrush; }
            set
            {
                if (mChartCurveScopeGridBrush != value)
                {
                    this.OnPropertyChanging("ChartCurveScopeGridBrush");
                    mChartCurveScopeGridBrush = value;
                    if (mChartCurve != null)
                        mChartCurve.ScopeGridBrush = value;
                    this.OnPropertyChanged("ChartCurveScopeGridBrush");
                }
            }
        }

        /// <summary>
        /// Gets or sets the opacity of the scope grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the opacity of the scope grid.")]
        [DefaultValue((double)1)]
        public double ChartCurveScopeGridOpacity
        {
            get { return mChartCurveScopeGridOpacity; }
            set
            {
                if (mChartCurveScopeGridOpacity != value)
                {
                    this.OnPropertyChanging("ChartCurveScopeGridOpacity");
                    mChartCurveScopeGridOpacity = value;
                    if (mChartCurve != null)
                        mChartCurve.ScopeGridOpacity = value;
                    this.OnPropertyChanged("ChartCurveScopeGridOpacity");
                }
            }
        }

        /// <summary>
        /// Gets or sets the thickness of the scope grid.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the thickness of the scope grid.")]
        [DefaultValue((double)1)]
        public double ChartCurveScopeGridThickness
        {
            get { return mChartCurveScopeGridThickness; }
            set
            {
                if (mChartCurveScopeGridThickness != value)
                {
                    this.OnPropertyChanging("ChartCurveScopeGridThickness");
                    mChartCurveScopeGridThickness = value;
                    if (mChartCurve != null)
                        mChartCurve.ScopeGridThickness = value;
                    this.OnPropertyChanged("ChartCurveScopeGridThickness");
                }
            }
        }

        /// <summary>
        /// Gets the chart map.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Chart3D ChartMap => mChartMap;

        private Chart3D mChartMap;

        [NonSerialized] private LinearGradientBrush mColorSpectrum;
        /// <summary>
        /// Gets or sets the color spectrum of the value.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color spectrum of the value.")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LinearGradientBrush ColorSpectrum
        {
            get
            {
                // When no spectrum has been set, the shared cached default from
                // DefaultColorSpectrum is returned. The getter never returns null.
                if (mColorSpectrum == null)
                    mColorSpectrum = DefaultColorSpectrum();
                return mColorSpectrum;
            }
            set
            {
                // Brushes are compared by reference, so assigning the current brush again does
                // nothing.
                if (mColorSpectrum != value)
                {
                    this.OnPropertyChanging("ColorSpectrum");
                    mColorSpectrum = value;
                    // The new spectrum is pushed to the curve grid, the map chart and the map grid
                    // together, so all of them color values the same way.
                    if (mDataGridViewCurve != null)
                        mDataGridViewCurve.ColorSpectrum = value;
                    if (this.mChartMap != null)
                        this.mChartMap.ColorSpectrum = value;
                    if (mDataGridViewMap != null)
                        mDataGridViewMap.ColorSpectrum = value;
                    this.OnPropertyChanged("ColorSpectrum");
                }
            }
        }

        private bool mChartMapFlipAxisAnimations;

        private bool mChartMapShowSurfaceBrushAtAxis;

        private bool mChartMapLegendVisible;

        private DataGridView mDataGridViewCurve;
        private DataGridView mDataGridViewMap;
        private bool mDataGridViewShowColorSpectrum;
        private OperationPointStyles mDataGridViewOperationPointStyle;
        private Chart2D mChartCharacteristics;
        private Chart2D mChartXAxisOperationPoint;
        private Chart2D mChartYAxisOperationPoint;
        private Chart2D mChartXAxisModificationPoint;
        private Chart2D mChartYAxisModificationPoint;
        private object removeGroupObject;

        /// <summary>
        /// Gets or sets the color of the x-axis.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color of the x-axis.")]
        public Color ChartMapXAxisColor
        {
            get { return mChartMapXAxisColor; }
            set
            {
                if (mChartMapXAxisColor != value)
                {
                    this.OnPropertyChanging("ChartMapXAxisColor");
                    mChartMapXAxisColor = value;
                    // The map axis colors reach only the 3D map chart. The 2D charts use their own
                    // brush settings.
                    if (mChartMap != null)
                        mChartMap.XAxisColor = value;
                    this.OnPropertyChanged("ChartMapXAxisColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets the color of the y-axis.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the color of the y-axis.")]
        public Color ChartMapYAxisColor
        {
            get { return mChartMapYAxisColor; }
            set
            {
                if (mChartMapYAxisColor != value)
                {
                    this.OnPropertyChanging("ChartMapYAxisColor");
                    mChartMapYAxisColor = value;
                    if (mChartMap != null)
                        mChartMap.YAxisColor = value;
                    this.OnPropertyChanged("ChartMapYAxisColor");
                }
            }
        }


        #endregion
        #endregion
    }
}
