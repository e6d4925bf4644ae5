/*
 * Builds a control that shows a list of characteristics, picked through a combo box in a top
 * header, with charts and data grids for the chosen one. The many fields hold the defaults for
 * chart, grid and axis styling, and the public properties store new values and pass them on to the
 * modification point charts once those exist. The constructor builds the header before the rest of
 * the UI and hooks the events that Dispose later unhooks. Dragging the combo box starts an OLE
 * drag of the selected characteristic, and the characteristic is removed only when the drop side
 * reports success. Changes to the characteristic collection raise changing and changed
 * notifications for the Characteristics property around their handling.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

#pragma warning disable 1591

namespace NORREFEN.Ixdalin.Controls
{
  public partial class CharacteristicView : HeaderedRaceConControl, IEditingControl
  {
    #region Members, Constance

    /// <summary>
    /// Backing list for the combo box entries. The constructor subscribes to its CollectionChanged
    /// and Dispose unsubscribes and sets it to null, so code that runs after disposal cannot rely
    /// on it being present.
    /// </summary>
    private ObservableCollection<CharacteristicInfo>  mCharacteristics                          = new ObservableCollection<CharacteristicInfo>();
    /// <summary>
    /// -1 means no characteristic is selected, the same convention as ComboBox.SelectedIndex. Both
    /// remove paths pass this value to RemoveCharacteristic.
    /// </summary>
    private int                                       mSelectedIndex                            = -1;
    private int                                       mSplitterDistanceCurve                    = 50;
    private int                                       mSplitterDistanceMap1                     = 25;
    private int                                       mSplitterDistanceMap2                     = 50;
    private int                                       mSplitterDistanceMap3                     = 75;
    /// <summary>
    /// On by default; the constructor turns it off when LicenseCharts is false.
    /// </summary>
    private bool                                      mChartVisible                             = true;
    private AxisOrders                                mChartYAxisOrder                          = AxisOrders.Descending;
    private Color                                     mChartCurveEllipseFill                    = Color.Orange;
    private double                                    mChartCurveEllipseSize                    = 6;
    private Color                                     mChartCurveEllipseStroke                  = Color.Black;
    private double                                    mChartCurveEllipseThickness               = 1;
    private double                                    mChartCurveValueThickness                 = 1;
    private Color                                     mChartCurveXAxisBrush                     = Color.Black;
    private Color                                     mChartCurveYAxisBrush                     = Color.Black;
    private Color                                     mChartCurveScopeBackground                = Color.White;
    private Color                                     mChartCurveScopeGridBrush                 = Color.Silver;
    private double                                    mChartCurveScopeGridOpacity               = 1;
    private double                                    mChartCurveScopeGridThickness             = 1;
    /// <summary>
    /// All three map axis colors use alpha 255, so they draw fully opaque.
    /// </summary>
    private Color                                     mChartMapXAxisColor                       = Color.FromArgb(255, 46, 139, 87);
    private Color                                     mChartMapYAxisColor                       = Color.FromArgb(255, 65, 105, 225);
    private Color                                     mChartMapZAxisColor                       = Color.FromArgb(255, 178, 34, 34);
    private bool                                      mChartMapFlipAxis                         = true;
    private bool                                      mChartMapWireframe                        = true;
    private double                                    mChartMapWireframeThickness               = 1;
    private ContentAlignment                          mChartMapLegendAlignment                  = ContentAlignment.MiddleRight;
    private bool                                      mDataGridViewAutoScrollToOperationPoint   = true;
    private int                                       mDataGridViewOperationPointHopping        = 50;
    private Color                                     mDataGridViewOperationPointColor          = Color.Red;
    private Color                                     mDataGridViewOperationPointFixedColor     = Color.Green;
    private int                                       mDataGridViewOperationPointThickness      = 1;
    private int                                       mDataGridViewOperationPointRadius         = 5;
    private bool                                      mDataGridViewShowChanges                  = true;
    private bool                                      mDataGridViewAllowResetToReference        = true;
    private Color                                     mChartCharacteristicsXAxisBrush           = Color.Black;
    private Color                                     mChartCharacteristicsYAxisBrush           = Color.Black;
    private Color                                     mChartCharacteristicsScopeBackground      = Color.White;
    private Color                                     mChartCharacteristicsScopeGridBrush       = Color.Silver;
    private double                                    mChartCharacteristicsScopeGridOpacity     = 1;
    private double                                    mChartCharacteristicsScopeGridThickness   = 1;
    private Color                                     mChartXAxisOperationPointXAxisBrush       = Color.Black;
    private Color                                     mChartXAxisOperationPointYAxisBrush       = Color.Black;
    private Color                                     mChartXAxisOperationPointScopeBackground  = Color.White;
    private Color                                     mChartXAxisOperationPointScopeGridBrush   = Color.Silver;
    private double                                    mChartXAxisOperationPointScopeGridOpacity = 1;
    private double                                    mChartXAxisOperationPointScopeGridThickness = 1;
    private Color                                     mChartYAxisOperationPointXAxisBrush       = Color.Black;
    private Color                                     mChartYAxisOperationPointYAxisBrush       = Color.Black;
    private Color                                     mChartYAxisOperationPointScopeBackground  = Color.White;
    private Color                                     mChartYAxisOperationPointScopeGridBrush   = Color.Silver;
    private double                                    mChartYAxisOperationPointScopeGridOpacity = 1;
    private double                                    mChartYAxisOperationPointScopeGridThickness = 1;
    private Color                                     mChartXAxisModificationPointXAxisBrush    = Color.Black;
    private Color                                     mChartXAxisModificationPointYAxisBrush    = Color.Black;
    private Color                                     mChartXAxisModificationPointScopeBackground  = Color.White;
    private Color                                     mChartXAxisModificationPointScopeGridBrush   = Color.Silver;
    private double                                    mChartXAxisModificationPointScopeGridOpacity = 1;
    private double                                    mChartXAxisModificationPointScopeGridThickness = 1;
    private Color                                     mChartYAxisModificationPointXAxisBrush       = Color.Black;
    private Color                                     mChartYAxisModificationPointYAxisBrush       = Color.Black;
    private Color                                     mChartYAxisModificationPointScopeBackground  = Color.White;
    private Color                                     mChartYAxisModificationPointScopeGridBrush   = Color.Silver;
    private double                                    mChartYAxisModificationPointScopeGridOpacity = 1;
    private double                                    mChartYAxisModificationPointScopeGridThickness = 1;

    #endregion

    #region Constructors, Destructors

    /// <summary>
    /// Header must exist before InitializeComponent runs, because InitializeComponent adds every
    /// header widget to it. The context menu and event hooks come afterwards so their handlers are
    /// in place only once the UI is built.
    /// </summary>
    public CharacteristicView()
      : base(false)
    {
      // Without the chart license the charts are switched off and the data grid is switched on, so
      // the view still has something to show.
      if (!LicenseCharts)
      {
        mChartVisible = false;
        mDataGridViewVisible = true;
      }
      // Lets the control act as a drop target for drag and drop.
      AllowDrop = true;
      // Stays false until a mouse press on the combo box arms drag detection; see
      // ComboBoxCharacteristicsOnMouseDown.
      DetectMouseDrag = false;
      // The header is 26 pixels high so that the X and Y axis labels fit stacked at y 0 and y 13,
      // each 13 pixels tall.
      Header = new UserControl {
                                 Dock   = DockStyle.Top,
                                 Height = 26
                               };
      PanelContent.Controls.Add(Header);
      InitializeComponent();
      // The menu is built with this control as its argument. Its Opening event cancels grid edits
      // before the menu appears.
      ContextMenuStrip = new CharacteristicViewContextMenuStrip(this);
      ContextMenuStrip.Opening += ContextMenuStripOnOpening;
      mCharacteristics.CollectionChanged += mCharacteristics_CollectionChanged;
      PanelTitle.DoubleClick += PanelTitleOnDoubleClick;
    }

    /// <summary>
    /// Lays the header out from left to right. The Z label is at 3, the combo box runs from 21 to
    /// 221, the delete icon runs from 226 to 242, and the X/Y labels sit at 246 with width 17. The
    /// axis text labels start at 261 with zero width and are anchored on all sides so they stretch
    /// with the header. The 3D/2D radio buttons are hidden, anchored right and added only when
    /// charts are licensed, with the 2D button placed right of the 3D one. Labels forward mouse
    /// events, and interactive widgets get select-on-click.
    /// </summary>
    private void InitializeComponent()
    {
      _toolTip                           = new ToolTip();
      LabelZAxis                         = new Label();
      LabelZAxis.AutoSize                = true;
      LabelZAxis.Font                    = LabelZAxis.Font;
      LabelZAxis.Location                = new Point(3, 6);
      LabelZAxis.Text                    = @"Z:";
      ForwardMouseEvents(LabelZAxis);
      Header.Controls.Add(LabelZAxis);

      ComboBoxCharacteristics            = new NORREFEN.Controls.ImageComboBox();
      ComboBoxCharacteristics.DropDownStyle    = ComboBoxStyle.DropDownList;
      ComboBoxCharacteristics.Font       = ComboBoxCharacteristics.Font;
      ComboBoxCharacteristics.Location   = new Point(21, 3);
      ComboBoxCharacteristics.Size       = new Size(200, 21);
      ComboBoxCharacteristics.Cursor     = Cursors.Hand;
      ComboBoxCharacteristics.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
      ComboBoxCharacteristics.MouseDown += ComboBoxCharacteristicsOnMouseDown;
      ComboBoxCharacteristics.MouseUp += ComboBoxCharacteristicsOnMouseUp;
      ComboBoxCharacteristics.MessageBoxEvent += OnMessageBoxEventsRaising;

      StartSelectOnClick(ComboBoxCharacteristics);
      Header.Controls.Add(ComboBoxCharacteristics);

      PictureRemoveCharacteristic        = new System.Windows.Forms.PictureBox();
      PictureRemoveCharacteristic.Font   = PictureRemoveCharacteristic.Font;
      PictureRemoveCharacteristic.Location = new Point(226, 5);
      PictureRemoveCharacteristic.Image  = Properties.Resources.Delete;
      PictureRemoveCharacteristic.Size   = new Size(16, 16);
      PictureRemoveCharacteristic.Click += PictureRemoveCharacteristic_Click;
      StartSelectOnClick(PictureRemoveCharacteristic);
      Header.Controls.Add(PictureRemoveCharacteristic);

      RadioButton3DChart                 = new RadioButton();
      RadioButton3DChart.AutoSize        = true;
      RadioButton3DChart.Checked         = !mChartCharacteristicsVisible;
      RadioButton3DChart.Font            = RadioButton3DChart.Font;
      RadioButton3DChart.Location        = new Point(0, 3);
      RadioButton3DChart.Text            = @"3D-Chart";
      RadioButton3DChart.Visible         = false;
      StartSelectOnClick(RadioButton3DChart);
      RadioButton3DChart.CheckedChanged += RadioButtonChart_CheckedChanged;
      if (LicenseCharts) Header.Controls.Add(RadioButton3DChart);
      RadioButton3DChart.Anchor          = AnchorStyles.Top | AnchorStyles.Right;
      
      RadioButton2DChart                 = new RadioButton();
      RadioButton2DChart.AutoSize        = true;
      RadioButton2DChart.Checked         = mChartCharacteristicsVisible;
      RadioButton2DChart.Font            = RadioButton2DChart.Font;
      RadioButton2DChart.Location        = new Point(RadioButton3DChart.Right + RadioButton3DChart.Margin.Right, 3);
      RadioButton2DChart.Text            = @"2D-Chart";
      RadioButton2DChart.Visible         = false;
      StartSelectOnClick(RadioButton2DChart);
      RadioButton2DChart.CheckedChanged += RadioButtonChart_CheckedChanged;
      if (LicenseCharts) Header.Controls.Add(RadioButton2DChart);
      RadioButton2DChart.Anchor          = AnchorStyles.Top | AnchorStyles.Right;

      LabelXAxis                         = new Label();
      LabelXAxis.Font                    = LabelXAxis.Font;
      LabelXAxis.Bounds                  = new Rectangle(246, 0, 17, 13);
      LabelXAxis.Text                    = @"X:";
      ForwardMouseEvents(LabelXAxis);
      Header.Controls.Add(LabelXAxis);

      LabelYAxis                         = new Label();
      LabelYAxis.Font                    = LabelYAxis.Font;
      LabelYAxis.Bounds                  = new Rectangle(246, 13, 17, 13);
      LabelYAxis.Text                    = @"Y:";
      ForwardMouseEvents(LabelYAxis);
      Header.Controls.Add(LabelYAxis);

      LabelXAxisText                     = new Label();
      LabelXAxisText.Font                = LabelXAxisText.Font;
      LabelXAxisText.Bounds              = new Rectangle(261, 0, 0, 13);
      LabelXAxisText.Anchor              = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ForwardMouseEvents(LabelXAxisText);
      Header.Controls.Add(LabelXAxisText);

      LabelYAxisText                     = new Label();
      LabelYAxisText.Font                = LabelYAxisText.Font;
      LabelYAxisText.Bounds              = new Rectangle(261, 13, 0, 13);
      LabelYAxisText.Anchor              = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      ForwardMouseEvents(LabelYAxisText);
      Header.Controls.Add(LabelYAxisText);
      
      ForwardMouseEvents(Header);
      ForwardMouseEvents(PanelContent);
    }

    /// <summary>
    /// Releases what the constructor and InitializeComponent set up, but only when disposing is
    /// true; finalizer calls skip straight to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Each object is nulled after disposal so that a second Dispose call skips it.
        if (_toolTip != null)
        {
          _toolTip.Dispose();
          _toolTip = null;
        }
        if (mCharacteristics != null)
        {
          // Unhooking before nulling stops the collection from calling back into a disposed
          // control.
          mCharacteristics.CollectionChanged -= mCharacteristics_CollectionChanged;
          mCharacteristics = null;
        }
        // The Opening handler is removed before the menu is disposed, and the property is then
        // cleared.
        if (ContextMenuStrip != null)
        {
          ContextMenuStrip.Opening -= ContextMenuStripOnOpening;
          ContextMenuStrip?.Dispose();
          ContextMenuStrip = null;
        }
        if (PanelTitle != null) PanelTitle.DoubleClick -= PanelTitleOnDoubleClick;
        if (ComboBoxCharacteristics != null)
        {
          // MouseMove is unsubscribed here too because a press without a matching release leaves
          // it attached; removing a handler that is not attached does nothing.
          ComboBoxCharacteristics.MouseMove -= ComboBoxCharacteristicsOnMouseMove;
          ComboBoxCharacteristics.MessageBoxEvent -= OnMessageBoxEventsRaising;
          ComboBoxCharacteristics.MouseDown -= ComboBoxCharacteristicsOnMouseDown;
          ComboBoxCharacteristics.MouseUp -= ComboBoxCharacteristicsOnMouseUp;
        }
        // Each label has its mouse forwarding blocked before it is disposed, reversing the
        // ForwardMouseEvents calls made in InitializeComponent.
        BlockMouseEvents(LabelZAxis, true);
        LabelZAxis?.Dispose();
        LabelZAxis = null;
        BlockMouseEvents(LabelXAxisText, true);
        LabelXAxisText?.Dispose();
        LabelXAxisText = null;
        BlockMouseEvents(LabelXAxis, true);
        LabelXAxis?.Dispose();
        LabelXAxis = null;
        BlockMouseEvents(LabelYAxis, true);
        LabelYAxis?.Dispose();
        LabelYAxis = null;
        BlockMouseEvents(LabelYAxisText, true);
        LabelYAxisText?.Dispose();
        LabelYAxisText = null;
        // Header and PanelContent were also forwarded in InitializeComponent, so they are blocked
        // here as well.
        BlockMouseEvents(Header, true);
        BlockMouseEvents(PanelContent, true);
        // Reverses the StartSelectOnClick registrations on the four interactive header widgets.
        StopSelectOnClick(PictureRemoveCharacteristic);
        StopSelectOnClick(ComboBoxCharacteristics);
        StopSelectOnClick(RadioButton2DChart);
        StopSelectOnClick(RadioButton3DChart);
        // Handlers and containers are torn down before base.Dispose so that the base class
        // disposes child controls that no longer hold these subscriptions.
        RemoveControlEventHandler();
        DisposeCurveContainer();
        DisposeMapContainer();
        DisposeContainers();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Defaults to 500. Unlike the properties below, setting it raises no change notifications and
    /// touches no chart.
    /// </summary>
    public int MaxAllowedPointsForChart { get; set; } = 500;
    /// <summary>
    /// Every styling property follows the same pattern. Setting an equal value does nothing.
    /// Otherwise OnPropertyChanging fires, the field is stored, the live chart is updated if it has
    /// been created, and OnPropertyChanged fires.
    /// </summary>
    [Category("UI Control"), Description("Gets or sets the color to draw the x-axis."), DefaultValue(typeof(Color), "Black")]
    public Color ChartXAxisModificationPointXAxisBrush
    {
      get { return mChartXAxisModificationPointXAxisBrush; }
      set
      {
        if (mChartXAxisModificationPointXAxisBrush != value)
        {
          OnPropertyChanging();
          mChartXAxisModificationPointXAxisBrush = value;
          // Before the chart exists only the field is updated; the stored value is available for
          // when the chart is created.
          if (mChartXAxisModificationPoint != null)
            mChartXAxisModificationPoint.XAxisBrush = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the color to draw the y-axis."), DefaultValue(typeof(Color), "Black")]
    public Color ChartXAxisModificationPointYAxisBrush
    {
      get { return mChartXAxisModificationPointYAxisBrush; }
      set
      {
        if (mChartXAxisModificationPointYAxisBrush != value)
        {
          OnPropertyChanging();
          mChartXAxisModificationPointYAxisBrush = value;
          if (mChartXAxisModificationPoint != null)
            mChartXAxisModificationPoint.YAxisBrush = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the color that it used as background of the scope."), DefaultValue(typeof(Color), "White")]
    public Color ChartXAxisModificationPointScopeBackground
    {
      get { return mChartXAxisModificationPointScopeBackground; }
      set
      {
        if (mChartXAxisModificationPointScopeBackground != value)
        {
          OnPropertyChanging();
          mChartXAxisModificationPointScopeBackground = value;
          if (mChartXAxisModificationPoint != null)
            mChartXAxisModificationPoint.ScopeBackground = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the color that it used to draw the scope grid."), DefaultValue(typeof(Color), "Silver")]
    public Color ChartXAxisModificationPointScopeGridBrush
    {
      get { return mChartXAxisModificationPointScopeGridBrush; }
      set
      {
        if (mChartXAxisModificationPointScopeGridBrush != value)
        {
          OnPropertyChanging();
          mChartXAxisModificationPointScopeGridBrush = value;
          if (mChartXAxisModificationPoint != null)
            mChartXAxisModificationPoint.ScopeGridBrush = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the opacity of the scope grid."), DefaultValue(1.0d)]
    public double ChartXAxisModificationPointScopeGridOpacity
    {
      get { return mChartXAxisModificationPointScopeGridOpacity; }
      set
      {
        // Doubles are compared exactly, so 1.0 and 1.0000001 count as a change and raise both
        // notifications.
        if (mChartXAxisModificationPointScopeGridOpacity != value)
        {
          OnPropertyChanging();
          mChartXAxisModificationPointScopeGridOpacity = value;
          if (mChartXAxisModificationPoint != null)
            mChartXAxisModificationPoint.ScopeGridOpacity = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the thickness of the scope grid."), DefaultValue(1.0d)]
    public double ChartXAxisModificationPointScopeGridThickness
    {
      get { return mChartXAxisModificationPointScopeGridThickness; }
      set
      {
        if (mChartXAxisModificationPointScopeGridThickness != value)
        {
          OnPropertyChanging();
          mChartXAxisModificationPointScopeGridThickness = value;
          if (mChartXAxisModificationPoint != null)
            mChartXAxisModificationPoint.ScopeGridThickness = value;
          OnPropertyChanged();
        }
      }
    }
    /// <summary>
    /// Hidden from designer serialization and returns null until the chart has been created.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal Chart2D ChartYAxisModificationPoint { get { return mChartYAxisModificationPoint; } }
    /// <summary>
    /// Same pattern as the X-axis chart properties above, but targeting the Y-axis modification
    /// point chart.
    /// </summary>
    [Category("UI Control"), Description("Gets or sets the color to draw the x-axis."), DefaultValue(typeof(Color), "Black")]
    public Color ChartYAxisModificationPointXAxisBrush
    {
      get { return mChartYAxisModificationPointXAxisBrush; }
      set
      {
        if (mChartYAxisModificationPointXAxisBrush != value)
        {
          OnPropertyChanging();
          mChartYAxisModificationPointXAxisBrush = value;
          if (mChartYAxisModificationPoint != null)
            mChartYAxisModificationPoint.XAxisBrush = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the color to draw the y-axis."), DefaultValue(typeof(Color), "Black")]
    public Color ChartYAxisModificationPointYAxisBrush
    {
      get { return mChartYAxisModificationPointYAxisBrush; }
      set
      {
        if (mChartYAxisModificationPointYAxisBrush != value)
        {
          OnPropertyChanging();
          mChartYAxisModificationPointYAxisBrush = value;
          if (mChartYAxisModificationPoint != null)
            mChartYAxisModificationPoint.YAxisBrush = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the color that it used as background of the scope."), DefaultValue(typeof(Color), "White")]
    public Color ChartYAxisModificationPointScopeBackground
    {
      get { return mChartYAxisModificationPointScopeBackground; }
      set
      {
        if (mChartYAxisModificationPointScopeBackground != value)
        {
          OnPropertyChanging();
          mChartYAxisModificationPointScopeBackground = value;
          if (mChartYAxisModificationPoint != null)
            mChartYAxisModificationPoint.ScopeBackground = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the color that it used to draw the scope grid."), DefaultValue(typeof(Color), "Silver")]
    public Color ChartYAxisModificationPointScopeGridBrush
    {
      get { return mChartYAxisModificationPointScopeGridBrush; }
      set
      {
        if (mChartYAxisModificationPointScopeGridBrush != value)
        {
          OnPropertyChanging();
          mChartYAxisModificationPointScopeGridBrush = value;
          if (mChartYAxisModificationPoint != null)
            mChartYAxisModificationPoint.ScopeGridBrush = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the opacity of the scope grid."), DefaultValue(1.0d)]
    public double ChartYAxisModificationPointScopeGridOpacity
    {
      get { return mChartYAxisModificationPointScopeGridOpacity; }
      set
      {
        if (mChartYAxisModificationPointScopeGridOpacity != value)
        {
          OnPropertyChanging();
          mChartYAxisModificationPointScopeGridOpacity = value;
          if (mChartYAxisModificationPoint != null)
            mChartYAxisModificationPoint.ScopeGridOpacity = value;
          OnPropertyChanged();
        }
      }
    }
    [Category("UI Control"), Description("Gets or sets the thickness of the scope grid."), DefaultValue(1.0d)]
    public double ChartYAxisModificationPointScopeGridThickness
    {
      get { return mChartYAxisModificationPointScopeGridThickness; }
      set
      {
        if (mChartYAxisModificationPointScopeGridThickness != value)
        {
          OnPropertyChanging();
          mChartYAxisModificationPointScopeGridThickness = value;
          if (mChartYAxisModificationPoint != null)
            mChartYAxisModificationPoint.ScopeGridThickness = value;
          OnPropertyChanged();
        }
      }
    }

    #endregion

    #region Interface IEditingControl

    /// <summary>
    /// Special keys are rejected first so the grids never claim them. Any other key counts as input
    /// only when the curve grid or the map grid holds focus. A grid that is null yields false
    /// through the null-coalescing fallback.
    /// </summary>
    bool IEditingControl.IsInputKey(Keys keys)
    {
      if (SpecialKeyHandler.HandleAsSpecialKey(keys))
        return false;
      // Curve grid is checked first; if it has focus the map grid is never consulted.
      bool isInputKey = mDataGridViewCurve?.ContainsFocus ?? false;
      if (isInputKey) return true;
      isInputKey = mDataGridViewMap?.ContainsFocus ?? false;
      return isInputKey;
    }

    #endregion
    #region Inner Events

    /// <summary>
    /// Arms drag detection on each press. The handler is removed before it is added so that
    /// repeated presses without a release never attach MouseMove twice.
    /// </summary>
    private void ComboBoxCharacteristicsOnMouseDown(object sender, MouseEventArgs e)
    {
      DetectMouseDrag = true;
      ComboBoxCharacteristics.MouseMove -= ComboBoxCharacteristicsOnMouseMove;
      ComboBoxCharacteristics.MouseMove += ComboBoxCharacteristicsOnMouseMove;
    }

    /// <summary>
    /// Disarms the drag if a release arrives before the pointer left the combo box, then forwards
    /// the release to this control's own MouseUp.
    /// </summary>
    private void ComboBoxCharacteristicsOnMouseUp(object sender, MouseEventArgs e)
    {
      if (DetectMouseDrag)
      {
        DetectMouseDrag = false;
        ComboBoxCharacteristics.MouseMove -= ComboBoxCharacteristicsOnMouseMove;
      }
      OnMouseUp(e);
    }

    /// <summary>
    /// A drag begins only when the pointer leaves the combo bounds while the button is held. With
    /// Width 200, X = 200 or X = -1 triggers it, while X = 199 does not.
    /// </summary>
    private void ComboBoxCharacteristicsOnMouseMove(object sender, MouseEventArgs args)
    {
      try
      {
        if (args.X < 0                             ||
            args.X >= ComboBoxCharacteristics.Width ||
            args.Y < 0                             ||
            args.Y >= ComboBoxCharacteristics.Height)
        {
          // The handler detaches itself, so each press can start at most one drag.
          DetectMouseDrag = false;
          ComboBoxCharacteristics.MouseMove -= ComboBoxCharacteristicsOnMouseMove;
          // Closes the dropdown so the list does not stay open over the drag.
          ComboBoxCharacteristics.DroppedDown = false;
          // With nothing selected (-1) the pointer leaving the box just ends detection and no drag
          // starts.
          if (ComboBoxCharacteristics.SelectedIndex > -1)
          {
            mSelectedCharacteristic       = mCharacteristics[ComboBoxCharacteristics.SelectedIndex];
            var data                      = new DataObject();
            // The data carries three formats: the info under CharacteristicInfo, its Tag under the
            // Tag's own type, and a DragResult that starts as Drag_Started. Removal happens only
            // if the drop side replaced it with Drag_Success.
            data.SetData(typeof(CharacteristicInfo), mSelectedCharacteristic);
            data.SetData(mSelectedCharacteristic.Tag);
            data.SetData(DragResult.Drag_Started);
            // DoDragDrop blocks until the drop finishes or is cancelled, so the checks below see
            // the final state.
            var dragDropEffect      = ComboBoxCharacteristics.DoDragDrop(data, DragDropEffects.Copy);
            if (dragDropEffect == DragDropEffects.Copy && (DragResult)data.GetData(typeof(DragResult)) == DragResult.Drag_Success)
            {
              // Whatever the drop side stored under the object format is kept in removeGroupObject
              // before the removal runs.
              removeGroupObject     = data.GetData(typeof(object));
              try
              {
                // The control is disabled while the characteristic is removed, and the finally
                // block re-enables it even if removal throws.
                Enabled             = false;
                RemoveCharacteristic(mSelectedIndex);
              }
              finally
              {
                Enabled             = true;
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        // Errors from the drag are reported to the container as a message rather than escaping the
        // event handler.
        SendMessageToContainer("Characteristic move error", @"Error occured while dragging the characteristic, Please try again! " + exception.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Wraps the collection handling in changing and changed notifications for Characteristics, so
    /// listeners see the list before and after HandleCollectionChanges.
    /// </summary>
    private void mCharacteristics_CollectionChanged(object                             sender,
                                                    NotifyCollectionChangedEventArgs e)
    {
      OnPropertyChanging(nameof(Characteristics));
      HandleCollectionChanges(e);
      OnPropertyChanged(nameof(Characteristics));
    }

    /// <summary>
    /// Combo changes that happen while Selecting is true are not copied back into SelectedIndex.
    /// </summary>
    private void ComboBox_SelectedIndexChanged(object    sender,
                                               EventArgs e)
    {
      if (!Selecting)
      {
        SelectedIndex                       = ComboBoxCharacteristics.SelectedIndex;
      }
    }

    /// <summary>
    /// Does nothing without a selection. CharacteristicRemoving handlers may cancel, and the user
    /// must confirm with Yes before the characteristic at mSelectedIndex is removed.
    /// </summary>
    private void PictureRemoveCharacteristic_Click(object    sender, EventArgs e)
    {
      if (mSelectedCharacteristic == null)
        return;
      var eventArgs           = new System.ComponentModel.CancelEventArgs();
      CharacteristicRemoving?.Invoke(this, eventArgs);
      if (eventArgs.Cancel) return;
      // A synthetic left-button release at (0, 0) is sent through ElementHostMouseUp before the
      // modal question box opens.
      ElementHostMouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 1));
      if (CustomMessageBox.ShowSync(WindowTypes.QuestionWindow,
                                  HeaderImages.Question,
                                  @"Are you sure you want to remove the selected characteristic?") ==
        DialogResult.Yes)
      {
        RemoveCharacteristic(mSelectedIndex);
      }
    }

    /// <summary>
    /// Both radio buttons share this handler, so one switch fires it twice, once for the unchecked
    /// button and once for the checked one. Both calls read RadioButton2DChart.Checked, so they set
    /// the same value.
    /// </summary>
    private void RadioButtonChart_CheckedChanged(object    sender,
                                            EventArgs e)
    {
      ChartCharacteristicsVisible           = RadioButton2DChart.Checked;
    }

    /// <summary>
    /// Any cell edit in progress in either grid is cancelled before the menu shows. Either grid may
    /// be absent, hence the null checks.
    /// </summary>
    private void ContextMenuStripOnOpening(object                       sender,
                                           System.ComponentModel.CancelEventArgs args)
    {
      if (DataGridViewMap != null) DataGridViewMap.CancelEditingCells();
      if (DataGridViewCurve != null) DataGridViewCurve.CancelEditingCells();
    }
    #endregion
  }
}
