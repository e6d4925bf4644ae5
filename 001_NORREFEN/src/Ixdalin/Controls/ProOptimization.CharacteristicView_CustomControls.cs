/*
 * Lets the designer and callers set the look and behavior of this composite view in one place,
 * then relays each setting to the child map chart, curve chart, curve and map grids, or one of the
 * 2D charts. Each setting lives in a backing field, so the getter returns what was last set even
 * when the child it targets is null. A setter does its work only when the value differs from the
 * stored one. It then raises the changing notification, writes the field, pushes the value to
 * every non-null child it feeds, and raises the changed notification. The internal accessors hand
 * out the child controls themselves and are hidden from designer serialization.
 */
using System.ComponentModel;
using System.Drawing;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
    {
        /// <summary>
        /// The z-axis color of the map chart. It has no DefaultValue attribute, unlike the sibling
        /// color settings. Color equality in System.Drawing compares the name as well as the ARGB
        /// value, so switching from Color.Red to Color.FromArgb(255, 0, 0) counts as a change and
        /// raises both notifications.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color of the z-axis.")]
        public Color ChartMapZAxisColor
        {
            get
            {
                return mChartMapZAxisColor;
            }
            set
            {
                // Assigning the value already stored returns at once: no notification is raised
                // and the map chart is not touched, so repeated assignments from a property grid
                // cost nothing.
                if (mChartMapZAxisColor != value)
                {
                    // Raised before the field is written, so a handler that reads
                    // ChartMapZAxisColor at this point still gets the old color.
                    OnPropertyChanging("ChartMapZAxisColor");
                    mChartMapZAxisColor = value;
                    // The map chart may not exist yet. In that case the color is only kept in the
                    // field, and the getter still reports it.
                    if (mChartMap != null)
                    {
                        mChartMap.ZAxisColor = value;
                    }
                    // Raised only after both the field and the map chart hold the new color, so a
                    // handler sees a consistent state through either path.
                    OnPropertyChanged("ChartMapZAxisColor");
                }
            }
        }

        /// <summary>
        /// Axis flipping on the map chart. DefaultValue(true) only tells the designer and property
        /// grid which value counts as the default; it does not initialize mChartMapFlipAxis, which
        /// gets its starting value elsewhere.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the axis will be flipped when the angle reaches a certain value.")]
        [DefaultValue(true)]
        public bool ChartMapFlipAxis
        {
            get
            {
                return mChartMapFlipAxis;
            }
            set
            {
                if (mChartMapFlipAxis != value)
                {
                    // The string passed is this property's own name. Keep it in step with the
                    // property if you rename it, because nothing checks that the two match.
                    OnPropertyChanging("ChartMapFlipAxis");
                    mChartMapFlipAxis = value;
                    if (mChartMap != null)
                    {
                        mChartMap.FlipAxis = value;
                    }
                    OnPropertyChanged("ChartMapFlipAxis");
                }
            }
        }

        /// <summary>
        /// Whether the map chart animates the axis flip. It is stored and forwarded independently
        /// of ChartMapFlipAxis, so setting it to true while flipping is off is accepted as is.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the flipping of axis will be animated.")]
        [DefaultValue(false)]
        public bool ChartMapFlipAxisAnimations
        {
            get
            {
                return mChartMapFlipAxisAnimations;
            }
            set
            {
                if (mChartMapFlipAxisAnimations != value)
                {
                    OnPropertyChanging("ChartMapFlipAxisAnimations");
                    mChartMapFlipAxisAnimations = value;
                    if (mChartMap != null)
                    {
                        mChartMap.FlipAxisAnimations = value;
                    }
                    OnPropertyChanged("ChartMapFlipAxisAnimations");
                }
            }
        }

        /// <summary>
        /// Whether the map chart paints its surface brush at the x- and y-axis. The value goes only
        /// to the map chart; the curve chart and the grids are unaffected.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the surface brush is shown at the x- and y-axis.")]
        [DefaultValue(false)]
        public bool ChartMapShowSurfaceBrushAtAxis
        {
            get
            {
                return mChartMapShowSurfaceBrushAtAxis;
            }
            set
            {
                if (mChartMapShowSurfaceBrushAtAxis != value)
                {
                    OnPropertyChanging("ChartMapShowSurfaceBrushAtAxis");
                    mChartMapShowSurfaceBrushAtAxis = value;
                    if (mChartMap != null)
                    {
                        mChartMap.ShowSurfaceBrushAtAxis = value;
                    }
                    OnPropertyChanged("ChartMapShowSurfaceBrushAtAxis");
                }
            }
        }

        /// <summary>
        /// Whether the map chart draws a wireframe. ChartMapWireframeThickness is kept and
        /// forwarded on its own, so a thickness set while this is false is still stored and passed
        /// on.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether a wireframe should be shown.")]
        [DefaultValue(true)]
        public bool ChartMapWireframe
        {
            get
            {
                return mChartMapWireframe;
            }
            set
            {
                if (mChartMapWireframe != value)
                {
                    OnPropertyChanging("ChartMapWireframe");
                    mChartMapWireframe = value;
                    if (mChartMap != null)
                    {
                        mChartMap.Wireframe = value;
                    }
                    OnPropertyChanged("ChartMapWireframe");
                }
            }
        }

        /// <summary>
        /// Wireframe line thickness on the map chart. The default is written as 1d so that the
        /// attribute holds a double; an int 1 would not compare equal to the double property value,
        /// and the designer would treat 1.0 as non-default.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the thickness of the wireframe.")]
        [DefaultValue(1d)]
        public double ChartMapWireframeThickness
        {
            get
            {
                return mChartMapWireframeThickness;
            }
            set
            {
                // Compared with !=, so setting double.NaN twice raises both notifications and
                // reassigns the chart both times, because NaN never equals itself. No range check
                // is done: 0 or a negative value is stored and forwarded unchanged.
                if (mChartMapWireframeThickness != value)
                {
                    OnPropertyChanging("ChartMapWireframeThickness");
                    mChartMapWireframeThickness = value;
                    if (mChartMap != null)
                    {
                        mChartMap.WireframeThickness = value;
                    }
                    OnPropertyChanged("ChartMapWireframeThickness");
                }
            }
        }

        /// <summary>
        /// Whether the map chart shows its legend. The alignment below is kept separately and
        /// forwarded whether or not the legend is visible.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the legend should be shown.")]
        [DefaultValue(false)]
        public bool ChartMapLegendVisible
        {
            get
            {
                return mChartMapLegendVisible;
            }
            set
            {
                if (mChartMapLegendVisible != value)
                {
                    OnPropertyChanging("ChartMapLegendVisible");
                    mChartMapLegendVisible = value;
                    if (mChartMap != null)
                    {
                        mChartMap.LegendVisible = value;
                    }
                    OnPropertyChanged("ChartMapLegendVisible");
                }
            }
        }

        /// <summary>
        /// Legend placement on the map chart. The default is given as a type and a name string,
        /// which the designer converts to ContentAlignment.MiddleRight; the string must match an
        /// enum member name exactly.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the horizontal alignment of the legend.")]
        [DefaultValue(typeof(ContentAlignment), "MiddleRight")]
        public ContentAlignment ChartMapLegendAlignment
        {
            get
            {
                return mChartMapLegendAlignment;
            }
            set
            {
                if (mChartMapLegendAlignment != value)
                {
                    OnPropertyChanging("ChartMapLegendAlignment");
                    // Any ContentAlignment value, including the top and bottom ones, is stored and
                    // forwarded without being mapped or restricted.
                    mChartMapLegendAlignment = value;
                    if (mChartMap != null)
                    {
                        mChartMap.LegendAlignment = value;
                    }
                    OnPropertyChanged("ChartMapLegendAlignment");
                }
            }
        }

        /// <summary>
        /// Gives internal code the curve grid itself, and is hidden so the designer writes no code
        /// for it. Properties set directly on the returned grid bypass the relay settings here, so
        /// the matching backing field no longer reflects what the grid shows.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DataGridView DataGridViewCurve
        {
            get { return mDataGridViewCurve; }
        }

        /// <summary>
        /// Internal access to the map grid, hidden from designer serialization for the same reason.
        /// A null return means the map grid has not been created.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DataGridView DataGridViewMap
        {
            get { return mDataGridViewMap; }
        }

        /// <summary>
        /// Whether the grids keep the operation point scrolled into view. Like the other grid
        /// settings, one value drives both the curve grid and the map grid, so they cannot be set
        /// to differ through this property.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the control ensures that the operation point is in view.")]
        [DefaultValue(true)]
        public bool DataGridViewAutoScrollToOperationPoint
        {
            get
            {
                return mDataGridViewAutoScrollToOperationPoint;
            }
            set
            {
                if (mDataGridViewAutoScrollToOperationPoint != value)
                {
                    OnPropertyChanging("DataGridViewAutoScrollToOperationPoint");
                    mDataGridViewAutoScrollToOperationPoint = value;
                    // The two grids are checked separately. If the curve grid exists and the map
                    // grid does not, only the curve grid is updated, while the field still records
                    // the value for both.
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.AutoScrollToOperationPoint = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.AutoScrollToOperationPoint = value;
                    }
                    OnPropertyChanged("DataGridViewAutoScrollToOperationPoint");
                }
            }
        }

        /// <summary>
        /// Whether both grids show the color spectrum. It is not forwarded to any chart, so chart
        /// appearance does not change when it is toggled.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the color spectrum is visible.")]
        [DefaultValue(false)]
        public bool DataGridViewShowColorSpectrum
        {
            get
            {
                return mDataGridViewShowColorSpectrum;
            }
            set
            {
                if (mDataGridViewShowColorSpectrum != value)
                {
                    OnPropertyChanging("DataGridViewShowColorSpectrum");
                    mDataGridViewShowColorSpectrum = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.ShowColorSpectrum = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.ShowColorSpectrum = value;
                    }
                    OnPropertyChanged("DataGridViewShowColorSpectrum");
                }
            }
        }

        /// <summary>
        /// Marker shape for the operation point in both grids. The default is given as the enum
        /// member itself, so no string conversion is involved. Thickness and radius below apply
        /// depending on this style, but all three are stored and forwarded regardless of which
        /// style is active.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the drawing style of the operation point.")]
        [DefaultValue(OperationPointStyles.Rectangle)]
        public OperationPointStyles DataGridViewOperationPointStyle
        {
            get
            {
                return mDataGridViewOperationPointStyle;
            }
            set
            {
                if (mDataGridViewOperationPointStyle != value)
                {
                    OnPropertyChanging("DataGridViewOperationPointStyle");
                    mDataGridViewOperationPointStyle = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.OperationPointStyle = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.OperationPointStyle = value;
                    }
                    OnPropertyChanged("DataGridViewOperationPointStyle");
                }
            }
        }

        /// <summary>
        /// Percentage at which the grids extend the operation point to neighboring cells. The
        /// setter does no clamping: for example 150 is stored as 150 and handed to both grids, and
        /// -5 is handled the same way.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a percentage value that defines when the operation point is extended to other cells.")]
        [DefaultValue(50)]
        public int DataGridViewOperationPointHopping
        {
            get
            {
                return mDataGridViewOperationPointHopping;
            }
            set
            {
                if (mDataGridViewOperationPointHopping != value)
                {
                    OnPropertyChanging("DataGridViewOperationPointHopping");
                    mDataGridViewOperationPointHopping = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.OperationPointHopping = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.OperationPointHopping = value;
                    }
                    OnPropertyChanged("DataGridViewOperationPointHopping");
                }
            }
        }

        /// <summary>
        /// Operation point color. It is the one grid-prefixed setting that also reaches the charts:
        /// it is sent to the map chart, the curve chart and both grids, so a single assignment
        /// recolors the marker in all four views.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to mark the operation point.")]
        [DefaultValue(typeof(Color), "Red")]
        public Color DataGridViewOperationPointColor
        {
            get
            {
                return mDataGridViewOperationPointColor;
            }
            set
            {
                if (mDataGridViewOperationPointColor != value)
                {
                    OnPropertyChanging("DataGridViewOperationPointColor");
                    mDataGridViewOperationPointColor = value;
                    // The four children are updated in a fixed order: map chart, curve chart,
                    // curve grid, map grid. Each has its own null check, so a missing child is
                    // skipped without stopping the others. The changed notification follows only
                    // after all four.
                    if (mChartMap != null)
                    {
                        mChartMap.OperationPointColor = value;
                    }
                    if (mChartCurve != null)
                    {
                        mChartCurve.OperationPointColor = value;
                    }
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.OperationPointColor = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.OperationPointColor = value;
                    }
                    OnPropertyChanged("DataGridViewOperationPointColor");
                }
            }
        }


        /// <summary>
        /// Color for fixed operation points. Unlike DataGridViewOperationPointColor it goes only to
        /// the two grids; the map and curve charts never receive it.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to mark fixed operation points.")]
        [DefaultValue(typeof(Color), "Green")]
        public Color DataGridViewOperationPointFixedColor
        {
            get
            {
                return mDataGridViewOperationPointFixedColor;
            }
            set
            {
                if (mDataGridViewOperationPointFixedColor != value)
                {
                    OnPropertyChanging("DataGridViewOperationPointFixedColor");
                    // The field is written before the grids are updated, so the getter returns the
                    // new color even when both grids are null.
                    mDataGridViewOperationPointFixedColor = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.OperationPointFixedColor = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.OperationPointFixedColor = value;
                    }
                    OnPropertyChanged("DataGridViewOperationPointFixedColor");
                }
            }
        }

        /// <summary>
        /// Marker line thickness in the grids. The type is int, so the plain DefaultValue(1)
        /// matches; the double settings in this class need 1d instead.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the thickness to mark the operation point when rectangle or a reticle style is used.")]
        [DefaultValue(1)]
        public int DataGridViewOperationPointThickness
        {
            get
            {
                return mDataGridViewOperationPointThickness;
            }
            set
            {
                if (mDataGridViewOperationPointThickness != value)
                {
                    OnPropertyChanging("DataGridViewOperationPointThickness");
                    mDataGridViewOperationPointThickness = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.OperationPointThickness = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.OperationPointThickness = value;
                    }
                    OnPropertyChanged("DataGridViewOperationPointThickness");
                }
            }
        }

        /// <summary>
        /// Marker radius for the point style, default 5. It is forwarded to both grids even while
        /// another style is selected, so a later style change uses the radius already stored there.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the radius to mark the operation point when a point style is used.")]
        [DefaultValue(5)]
        public int DataGridViewOperationPointRadius
        {
            get
            {
                return mDataGridViewOperationPointRadius;
            }
            set
            {
                if (mDataGridViewOperationPointRadius != value)
                {
                    OnPropertyChanging("DataGridViewOperationPointRadius");
                    mDataGridViewOperationPointRadius = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.OperationPointRadius = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.OperationPointRadius = value;
                    }
                    OnPropertyChanged("DataGridViewOperationPointRadius");
                }
            }
        }

        /// <summary>
        /// Whether the grids mark value changes with an arrow. It is forwarded to both grids in the
        /// same way as the other grid display settings.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether value changes are shown by an arrow.")]
        [DefaultValue(true)]
        public bool DataGridViewShowChanges
        {
            get
            {
                return mDataGridViewShowChanges;
            }
            set
            {
                if (mDataGridViewShowChanges != value)
                {
                    OnPropertyChanging("DataGridViewShowChanges");
                    mDataGridViewShowChanges = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.ShowChanges = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.ShowChanges = value;
                    }
                    OnPropertyChanged("DataGridViewShowChanges");
                }
            }
        }

        /// <summary>
        /// Whether the user may reset values in the grids. Only the flag is relayed here; the reset
        /// itself is carried out by the grids.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets a value indicating whether the user can reset Value.")]
        [DefaultValue(true)]
        public bool DataGridViewAllowResetToReference
        {
            get
            {
                return mDataGridViewAllowResetToReference;
            }
            set
            {
                if (mDataGridViewAllowResetToReference != value)
                {
                    OnPropertyChanging("DataGridViewAllowResetToReference");
                    mDataGridViewAllowResetToReference = value;
                    if (mDataGridViewCurve != null)
                    {
                        mDataGridViewCurve.AllowResetToReference = value;
                    }
                    if (mDataGridViewMap != null)
                    {
                        mDataGridViewMap.AllowResetToReference = value;
                    }
                    OnPropertyChanged("DataGridViewAllowResetToReference");
                }
            }
        }

        /// <summary>
        /// Internal access to the characteristics chart, hidden from designer serialization.
        /// Setting axis or scope properties on it directly leaves the ChartCharacteristics backing
        /// fields unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Chart2D ChartCharacteristics
        {
            get { return mChartCharacteristics; }
        }

        /// <summary>
        /// Despite the Brush suffix the value is a Color, and it is assigned as is to the
        /// characteristics chart's XAxisBrush. The default is converted from the name Black by the
        /// designer.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to draw the x-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartCharacteristicsXAxisBrush
        {
            get
            {
                return mChartCharacteristicsXAxisBrush;
            }
            set
            {
                if (mChartCharacteristicsXAxisBrush != value)
                {
                    OnPropertyChanging("ChartCharacteristicsXAxisBrush");
                    mChartCharacteristicsXAxisBrush = value;
                    if (mChartCharacteristics != null)
                    {
                        mChartCharacteristics.XAxisBrush = value;
                    }
                    OnPropertyChanged("ChartCharacteristicsXAxisBrush");
                }
            }
        }

        /// <summary>
        /// Y-axis color for the characteristics chart. It is independent of the x-axis setting, so
        /// giving the two axes different colors is allowed.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to draw the y-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartCharacteristicsYAxisBrush
        {
            get
            {
                return mChartCharacteristicsYAxisBrush;
            }
            set
            {
                if (mChartCharacteristicsYAxisBrush != value)
                {
                    OnPropertyChanging("ChartCharacteristicsYAxisBrush");
                    mChartCharacteristicsYAxisBrush = value;
                    if (mChartCharacteristics != null)
                    {
                        mChartCharacteristics.YAxisBrush = value;
                    }
                    OnPropertyChanged("ChartCharacteristicsYAxisBrush");
                }
            }
        }

        /// <summary>
        /// Scope background color of the characteristics chart. It is forwarded only to that chart,
        /// not to the two operation point charts, which have their own background settings.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color that it used as background of the scope.")]
        [DefaultValue(typeof(Color), "White")]
        public Color ChartCharacteristicsScopeBackground
        {
            get
            {
                return mChartCharacteristicsScopeBackground;
            }
            set
            {
                if (mChartCharacteristicsScopeBackground != value)
                {
                    OnPropertyChanging("ChartCharacteristicsScopeBackground");
                    mChartCharacteristicsScopeBackground = value;
                    if (mChartCharacteristics != null)
                    {
                        mChartCharacteristics.ScopeBackground = value;
                    }
                    OnPropertyChanged("ChartCharacteristicsScopeBackground");
                }
            }
        }

        /// <summary>
        /// Grid line color of the characteristics chart scope. Opacity and thickness are separate
        /// settings, so changing the color leaves them as they are.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color that it used to draw the scope grid.")]
        [DefaultValue(typeof(Color), "Silver")]
        public Color ChartCharacteristicsScopeGridBrush
        {
            get
            {
                return mChartCharacteristicsScopeGridBrush;
            }
            set
            {
                if (mChartCharacteristicsScopeGridBrush != value)
                {
                    OnPropertyChanging("ChartCharacteristicsScopeGridBrush");
                    mChartCharacteristicsScopeGridBrush = value;
                    if (mChartCharacteristics != null)
                    {
                        mChartCharacteristics.ScopeGridBrush = value;
                    }
                    OnPropertyChanged("ChartCharacteristicsScopeGridBrush");
                }
            }
        }

        /// <summary>
        /// Scope grid opacity of the characteristics chart, default 1d. No range check is done: 1.5
        /// or -0.2 is stored and forwarded unchanged, and NaN raises notifications on every
        /// assignment.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the opacity of the scope grid.")]
        [DefaultValue(1d)]
        public double ChartCharacteristicsScopeGridOpacity
        {
            get
            {
                return mChartCharacteristicsScopeGridOpacity;
            }
            set
            {
                if (mChartCharacteristicsScopeGridOpacity != value)
                {
                    OnPropertyChanging("ChartCharacteristicsScopeGridOpacity");
                    mChartCharacteristicsScopeGridOpacity = value;
                    if (mChartCharacteristics != null)
                    {
                        mChartCharacteristics.ScopeGridOpacity = value;
                    }
                    OnPropertyChanged("ChartCharacteristicsScopeGridOpacity");
                }
            }
        }

        /// <summary>
        /// Scope grid line thickness of the characteristics chart. Like the opacity it is a double
        /// compared with !=, so only an exact difference in value counts as a change.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the thickness of the scope grid.")]
        [DefaultValue(1d)]
        public double ChartCharacteristicsScopeGridThickness
        {
            get
            {
                return mChartCharacteristicsScopeGridThickness;
            }
            set
            {
                if (mChartCharacteristicsScopeGridThickness != value)
                {
                    OnPropertyChanging("ChartCharacteristicsScopeGridThickness");
                    mChartCharacteristicsScopeGridThickness = value;
                    if (mChartCharacteristics != null)
                    {
                        mChartCharacteristics.ScopeGridThickness = value;
                    }
                    OnPropertyChanged("ChartCharacteristicsScopeGridThickness");
                }
            }
        }

        /// <summary>
        /// Internal access to the chart for the x-axis operation point. It is hidden from designer
        /// serialization, and its axis and scope settings below are kept in fields separate from
        /// those of the characteristics chart.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Chart2D ChartXAxisOperationPoint
        {
            get { return mChartXAxisOperationPoint; }
        }

        /// <summary>
        /// X-axis color of the x-axis operation point chart. Setting ChartCharacteristicsXAxisBrush
        /// does not affect it; each chart has its own field and setter.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to draw the x-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartXAxisOperationPointXAxisBrush
        {
            get
            {
                return mChartXAxisOperationPointXAxisBrush;
            }
            set
            {
                if (mChartXAxisOperationPointXAxisBrush != value)
                {
                    OnPropertyChanging("ChartXAxisOperationPointXAxisBrush");
                    mChartXAxisOperationPointXAxisBrush = value;
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.XAxisBrush = value;
                    }
                    OnPropertyChanged("ChartXAxisOperationPointXAxisBrush");
                }
            }
        }

        /// <summary>
        /// Y-axis color of the x-axis operation point chart. If that chart is null the color is
        /// only kept in this property's field.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to draw the y-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartXAxisOperationPointYAxisBrush
        {
            get
            {
                return mChartXAxisOperationPointYAxisBrush;
            }
            set
            {
                if (mChartXAxisOperationPointYAxisBrush != value)
                {
                    OnPropertyChanging("ChartXAxisOperationPointYAxisBrush");
                    mChartXAxisOperationPointYAxisBrush = value;
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.YAxisBrush = value;
                    }
                    OnPropertyChanged("ChartXAxisOperationPointYAxisBrush");
                }
            }
        }

        /// <summary>
        /// Scope background of the x-axis operation point chart, default White. It is stored and
        /// forwarded on its own, so it may differ from the characteristics chart's background.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color that it used as background of the scope.")]
        [DefaultValue(typeof(Color), "White")]
        public Color ChartXAxisOperationPointScopeBackground
        {
            get
            {
                return mChartXAxisOperationPointScopeBackground;
            }
            set
            {
                if (mChartXAxisOperationPointScopeBackground != value)
                {
                    OnPropertyChanging("ChartXAxisOperationPointScopeBackground");
                    mChartXAxisOperationPointScopeBackground = value;
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.ScopeBackground = value;
                    }
                    OnPropertyChanged("ChartXAxisOperationPointScopeBackground");
                }
            }
        }

        /// <summary>
        /// Scope grid color of the x-axis operation point chart, default Silver. The comparison
        /// follows Color equality, so a same-looking color given by ARGB instead of by name counts
        /// as a change.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color that it used to draw the scope grid.")]
        [DefaultValue(typeof(Color), "Silver")]
        public Color ChartXAxisOperationPointScopeGridBrush
        {
            get
            {
                return mChartXAxisOperationPointScopeGridBrush;
            }
            set
            {
                if (mChartXAxisOperationPointScopeGridBrush != value)
                {
                    OnPropertyChanging("ChartXAxisOperationPointScopeGridBrush");
                    mChartXAxisOperationPointScopeGridBrush = value;
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.ScopeGridBrush = value;
                    }
                    OnPropertyChanged("ChartXAxisOperationPointScopeGridBrush");
                }
            }
        }

        /// <summary>
        /// Scope grid opacity of the x-axis operation point chart. Any double, including values
        /// outside 0 to 1, is passed to the chart as is.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the opacity of the scope grid.")]
        [DefaultValue(1d)]
        public double ChartXAxisOperationPointScopeGridOpacity
        {
            get
            {
                return mChartXAxisOperationPointScopeGridOpacity;
            }
            set
            {
                if (mChartXAxisOperationPointScopeGridOpacity != value)
                {
                    OnPropertyChanging("ChartXAxisOperationPointScopeGridOpacity");
                    mChartXAxisOperationPointScopeGridOpacity = value;
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.ScopeGridOpacity = value;
                    }
                    OnPropertyChanged("ChartXAxisOperationPointScopeGridOpacity");
                }
            }
        }

        /// <summary>
        /// Scope grid thickness of the x-axis operation point chart. A value equal to the stored
        /// one raises no notifications.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the thickness of the scope grid.")]
        [DefaultValue(1d)]
        public double ChartXAxisOperationPointScopeGridThickness
        {
            get
            {
                return mChartXAxisOperationPointScopeGridThickness;
            }
            set
            {
                if (mChartXAxisOperationPointScopeGridThickness != value)
                {
                    OnPropertyChanging("ChartXAxisOperationPointScopeGridThickness");
                    mChartXAxisOperationPointScopeGridThickness = value;
                    if (mChartXAxisOperationPoint != null)
                    {
                        mChartXAxisOperationPoint.ScopeGridThickness = value;
                    }
                    OnPropertyChanged("ChartXAxisOperationPointScopeGridThickness");
                }
            }
        }

        /// <summary>
        /// Internal access to the chart for the y-axis operation point, hidden from designer
        /// serialization. Changes made directly on it bypass the backing fields of the settings
        /// below.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Chart2D ChartYAxisOperationPoint
        {
            get { return mChartYAxisOperationPoint; }
        }

        /// <summary>
        /// X-axis color of the y-axis operation point chart. It is separate from the x-axis
        /// operation point chart's setting of the same kind, so setting one leaves the other as it
        /// is.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to draw the x-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartYAxisOperationPointXAxisBrush
        {
            get
            {
                return mChartYAxisOperationPointXAxisBrush;
            }
            set
            {
                if (mChartYAxisOperationPointXAxisBrush != value)
                {
                    OnPropertyChanging("ChartYAxisOperationPointXAxisBrush");
                    mChartYAxisOperationPointXAxisBrush = value;
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.XAxisBrush = value;
                    }
                    OnPropertyChanged("ChartYAxisOperationPointXAxisBrush");
                }
            }
        }

        /// <summary>
        /// Y-axis color of the y-axis operation point chart, converted from the name Black by the
        /// designer when used as a default.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color to draw the y-axis.")]
        [DefaultValue(typeof(Color), "Black")]
        public Color ChartYAxisOperationPointYAxisBrush
        {
            get
            {
                return mChartYAxisOperationPointYAxisBrush;
            }
            set
            {
                if (mChartYAxisOperationPointYAxisBrush != value)
                {
                    OnPropertyChanging("ChartYAxisOperationPointYAxisBrush");
                    mChartYAxisOperationPointYAxisBrush = value;
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.YAxisBrush = value;
                    }
                    OnPropertyChanged("ChartYAxisOperationPointYAxisBrush");
                }
            }
        }

        /// <summary>
        /// Scope background of the y-axis operation point chart. The field is written before the
        /// chart, so the getter reflects the new value even while the chart is null.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color that it used as background of the scope.")]
        [DefaultValue(typeof(Color), "White")]
        public Color ChartYAxisOperationPointScopeBackground
        {
            get
            {
                return mChartYAxisOperationPointScopeBackground;
            }
            set
            {
                if (mChartYAxisOperationPointScopeBackground != value)
                {
                    OnPropertyChanging("ChartYAxisOperationPointScopeBackground");
                    mChartYAxisOperationPointScopeBackground = value;
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.ScopeBackground = value;
                    }
                    OnPropertyChanged("ChartYAxisOperationPointScopeBackground");
                }
            }
        }

        /// <summary>
        /// Scope grid color of the y-axis operation point chart. It is forwarded only to that
        /// chart.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the color that it used to draw the scope grid.")]
        [DefaultValue(typeof(Color), "Silver")]
        public Color ChartYAxisOperationPointScopeGridBrush
        {
            get
            {
                return mChartYAxisOperationPointScopeGridBrush;
            }
            set
            {
                if (mChartYAxisOperationPointScopeGridBrush != value)
                {
                    OnPropertyChanging("ChartYAxisOperationPointScopeGridBrush");
                    mChartYAxisOperationPointScopeGridBrush = value;
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.ScopeGridBrush = value;
                    }
                    OnPropertyChanged("ChartYAxisOperationPointScopeGridBrush");
                }
            }
        }

        /// <summary>
        /// Scope grid opacity of the y-axis operation point chart. A value such as 2.0 is accepted
        /// and handed to the chart without clamping.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the opacity of the scope grid.")]
        [DefaultValue(1d)]
        public double ChartYAxisOperationPointScopeGridOpacity
        {
            get
            {
                return mChartYAxisOperationPointScopeGridOpacity;
            }
            set
            {
                if (mChartYAxisOperationPointScopeGridOpacity != value)
                {
                    OnPropertyChanging("ChartYAxisOperationPointScopeGridOpacity");
                    mChartYAxisOperationPointScopeGridOpacity = value;
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.ScopeGridOpacity = value;
                    }
                    OnPropertyChanged("ChartYAxisOperationPointScopeGridOpacity");
                }
            }
        }

        /// <summary>
        /// Scope grid thickness of the y-axis operation point chart. It is stored and forwarded
        /// independently of the opacity and the grid color.
        /// </summary>
        [CategoryAttribute("UI Control")]
        [DescriptionAttribute("Gets or sets the thickness of the scope grid.")]
        [DefaultValue(1d)]
        public double ChartYAxisOperationPointScopeGridThickness
        {
            get
            {
                return mChartYAxisOperationPointScopeGridThickness;
            }
            set
            {
                if (mChartYAxisOperationPointScopeGridThickness != value)
                {
                    OnPropertyChanging("ChartYAxisOperationPointScopeGridThickness");
                    mChartYAxisOperationPointScopeGridThickness = value;
                    if (mChartYAxisOperationPoint != null)
                    {
                        mChartYAxisOperationPoint.ScopeGridThickness = value;
                    }
                    OnPropertyChanged("ChartYAxisOperationPointScopeGridThickness");
                }
            }
        }

        /// <summary>
        /// Internal access to the chart for the x-axis modification point, hidden from designer
        /// serialization like the other chart accessors. It returns the field as is, which is null
        /// until that chart exists.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Chart2D ChartXAxisModificationPoint
        {
            get { return mChartXAxisModificationPoint; }
        }
    }
}
