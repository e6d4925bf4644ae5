/*
 * Hosts a 3D surface chart inside a Windows Forms control that shows and edits a two-dimensional
 * array of doubles. Most public properties forward to the inner chart and raise property change
 * notifications only when the value actually changes. Keyboard shortcuts and context menu items
 * lead to OnCalculation. There, a Calculation subscriber either handles the edit, or the control
 * asks for a value and applies it cell by cell through SetValue. In SetValue, hard limits, soft
 * alarm limits and MapChanging subscribers can cancel or alter each write. A static list and
 * dictionary let charts with the same z-axis name share one view, but only charts created while
 * SharedViews is true take part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.Ixdalin.Controls.Properties;
using NORREFEN.Ixdalin.Designer;
using NORREFEN.Ixdalin.WindowsFormsIntegration;
using NORREFEN.Ixdalin.XamlControls;
using NORREFEN.Controls;
using Chart3DEventArgs = NORREFEN.Ixdalin.XamlControls.Chart3DEventArgs;
using ContentAlignment = System.Drawing.ContentAlignment;
#pragma warning disable 1591

namespace NORREFEN.Ixdalin.Controls
{
  /// <summary>
  /// Windows Forms-Control that can show two-dimensional array.
  /// </summary>
  [Serializable]
  [Designer(typeof(ControlDesigner))]
  public class Chart3D : HeaderedRaceConControl, ISupportDynamicActionList
  {
    /// <summary>
    /// Hosted chart that holds the data, selection, operation point and view. Almost every property
    /// reads and writes through it, so the constructor creates it before touching any property,
    /// shortcut or event.
    /// </summary>
    [NonSerialized]
    private NORREFEN.Ixdalin.WindowsFormsIntegration.Chart3D InnerChart;

    /// <summary>
    /// Menu assigned to ContextMenuStrip. It stays disabled until Value holds an array, so an empty
    /// chart offers no usable items. Dispose releases it through the ContextMenuStrip property.
    /// </summary>
    [NonSerialized]
    private ContextMenuStrip ContextMenuStripTemplate;

    /// <summary>
    /// Selection calculation entries: five arithmetic items tagged with a CalculationModes value,
    /// plus an untagged Interpolation parent whose two children carry the interpolation tags. The
    /// click handlers skip items without a Tag.
    /// </summary>
    [NonSerialized]
    private ToolStripItem[] TSICalculations;

    /// <summary>
    /// Resets the cells of the current selection. Its Enabled state is taken from
    /// mAllowResetToReference each time GetActionList builds the menu.
    /// </summary>
    [NonSerialized]
    private ToolStripItem TSIResetToReference;

    /// <summary>
    /// Operation point counterparts of TSICalculations, routed to ContextMenuOperationPoint_Click.
    /// GetActionList enables them only while OperationPoint is true.
    /// </summary>
    [NonSerialized]
    private ToolStripItem[] TSIOPCalculations;

    /// <summary>
    /// Fixes the current operation point on mCharacteristic. It is offered only when a
    /// characteristic is attached and the operation point menu is visible.
    /// </summary>
    [NonSerialized]
    private ToolStripItem TSIOPFix;

    /// <summary>
    /// Enabled only while the attached characteristic has at least one fixed operation point.
    /// </summary>
    [NonSerialized]
    private ToolStripItem TSIOPClearFixed;

    /// <summary>
    /// Resets every cell in the operation point index range. It is enabled only when resetting is
    /// allowed and OperationPoint is on.
    /// </summary>
    [NonSerialized]
    private ToolStripItem TSIOPResetToReference;

    /// <summary>
    /// Single-slot array holding the Edit Axis submenu, so GetActionList can add it like the other
    /// item groups.
    /// </summary>
    [NonSerialized]
    private ToolStripItem[] TSIHeaderEdit;

    /// <summary>
    /// Axis entry tagged AxisTypes.Y. HeaderAxisEditContextMenuClick reads the tag to choose the
    /// axis and its decimal places.
    /// </summary>
    [NonSerialized]
    private ToolStripMenuItem TSIHeaderEditY;

    /// <summary>
    /// Axis entry tagged AxisTypes.X. GetActionList hides it while XAxisState is NotAvailable.
    /// </summary>
    [NonSerialized]
    private ToolStripMenuItem TSIHeaderEditX;

    /// <summary>
    /// Parent of the two axis entries. It has no click handler of its own.
    /// </summary>
    [NonSerialized]
    private ToolStripDropDownItem HeaderEditContextMenuItem;

    /// <summary>
    /// Resets the whole map through the same parameterless ResetValue args as the Ctrl+Shift+R
    /// shortcut.
    /// </summary>
    [NonSerialized]
    private ToolStripItem TSIResetMapToReference;

    /// <summary>
    /// Every chart constructed while SharedViews was true, shared across all instances.
    /// InnerChart_ViewChanged walks it to copy a view to charts with the same z-axis name, and
    /// Dispose removes each chart again.
    /// </summary>
    private static List<Chart3D> Charts = new List<Chart3D>();

    /// <summary>
    /// Last view seen for each z-axis name, shared by all instances. The ZAxisName setter applies
    /// the stored view when a chart switches to a name that is already a key.
    /// </summary>
    private static Dictionary<string, Chart3DView> Views = new Dictionary<string, Chart3DView>();

    /// <summary>
    /// Optional characteristic that the fix and clear operation point actions work on. While it is
    /// null, those actions do nothing and GetActionList leaves their menu items out.
    /// </summary>
    private CharacteristicInfo mCharacteristic;

    /// <summary>
    /// NaN means no lower soft limit. Every comparison with NaN is false, so RaiseLimitViolation
    /// never reports a low soft violation while this stays NaN.
    /// </summary>
    private double mAlarmLow = double.NaN;

    /// <summary>
    /// NaN means no upper soft limit. For example, with AlarmLow 10 and AlarmHigh NaN, a new value
    /// of 5 is still reported as a soft violation, but 500 is not.
    /// </summary>
    private double mAlarmHigh = double.NaN;

    /// <summary>
    /// Controls whether the operation point menu entries appear. It also controls whether the fix
    /// and clear actions run at all, including from the Ctrl+Shift+L shortcut.
    /// </summary>
    private bool mOperationPointContextMenuVisible = true;

    /// <summary>
    /// Checked by the keyboard reset paths and copied into the Enabled state of the reset menu
    /// items.
    /// </summary>
    private bool mAllowResetToReference = true;

    /// <summary>
    /// Hides the reset group in the menu. It does not block the reset keyboard shortcuts.
    /// </summary>
    private bool mResetToReferenceVisible = true;

    /// <summary>
    /// Editability of the x-axis. Only GetActionList reads it here, to hide the Edit Axis entry
    /// when the state is NotAvailable.
    /// </summary>
    private AxisStates mXAxisState;

    /// <summary>
    /// Same role as mXAxisState, for the y-axis entry.
    /// </summary>
    private AxisStates mYAxisState;

    /// <summary>
    /// Occurs when user changes value.
    /// </summary>
    public event EventHandler<CalculationEventArgs> Calculation;

    /// <summary>
    /// Raised before the inner selection moves. Subscribers can cancel the move, or change NewX and
    /// NewY, which are then copied back into the pending selection.
    /// </summary>
    public event EventHandler<ModificationPointChangingEventArgs> ModificationPointChanging;

    /// <summary>
    /// Raised after the selection changed. It carries the full selection rectangle, or -1 for every
    /// coordinate when nothing is selected.
    /// </summary>
    public event EventHandler<ModificationPointChangedEventArgs> ModificationPointChanged;

    /// <summary>
    /// Raised for each cell write that passed the limit checks. Subscribers may cancel the write or
    /// replace NewValue.
    /// </summary>
    public event EventHandler<MapValueChangingEventArgs> MapChanging;

    /// <summary>
    /// Raised once per written cell, before the array element is stored. LastEvent is true only for
    /// the final cell of a batch.
    /// </summary>
    public event EventHandler<MapValueChangedEventArgs> MapChanged;

    /// <summary>
    /// Raised from the Edit Axis menu with the axis and its decimal places. The control opens no
    /// dialog itself.
    /// </summary>
    public event EventHandler<AxisPointsEventsArgs> ModifyAxisPointWithDialog;

    /// <summary>
    /// Raised with a list of cells for selection and operation point resets, and with parameterless
    /// args for a whole map reset. The control changes no values itself, so subscribers must apply
    /// the reference data.
    /// </summary>
    public event EventHandler<ResetValueEventArgs> ResetValue;

    public event EventHandler<ResetIncrementEventArgs> ResetIncrement;

    /// <summary>
    /// Raised after every view change, once any shared view has been copied to the matching charts.
    /// </summary>
    public event EventHandler<Chart3DEventArgs> ViewChanged;

    /// <summary>
    /// Forwards the inner chart's focus change, keeping the inner chart as sender.
    /// </summary>
    public event EventHandler InnerChartFocusChanged;

    /// <summary>
    /// Forwarded from the hosted element, with the inner chart as sender and its mouse coordinates.
    /// </summary>
    public event EventHandler<MouseEventArgs> InnerChartMouseDown;

    /// <summary>
    /// Also raised synthetically by OnConstrainLimitViolation, with screen coordinates of the
    /// cursor.
    /// </summary>
    public event EventHandler<MouseEventArgs> InnerChartMouseUp;

    /// <summary>
    /// Raised on the UI thread when a new value breaks a hard or soft limit and the batch has not
    /// yet been decided. The answer is stored on the batch's UserPermissionHelper and reused for
    /// later violations while AskUser stays false.
    /// </summary>
    public event EventHandler<CharacteristicInfoLimitEventArgs> ConstrainLimitViolation;

    public override SelectionRules SelectionRules
    {
      get
      {
        var selectionRules = base.SelectionRules;
        // A chart placed directly in a SplitterPanel gets SelectionRules.None, so the designer
        // offers no move or resize grips. The exact type comparison means subclasses of
        // SplitterPanel don't match.
        if (Parent != null && Parent.GetType() == typeof(SplitterPanel))
        {
          selectionRules = SelectionRules.None;
        }

        return selectionRules;
      }
    }

    /// <summary>
    /// Read only in the constructor, the ZAxisName setter and InnerChart_ViewChanged. Changing it
    /// after charts exist neither registers nor unregisters them.
    /// </summary>
    public static bool SharedViews { get; set; }

    /// <inheritdoc/>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Panel Panel => base.Panel;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal CharacteristicInfo Characteristic
    {
      get => mCharacteristic;
      // Not forwarded to the inner chart and raises no change notification. The equality check
      // only skips reassigning the same reference.
      set
      {
        if (mCharacteristic != value)
        {
          mCharacteristic = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the editability of the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the editability of the x-axis.")]
    [DefaultValue(AxisStates.ReadOnly)]
    public AxisStates XAxisState
    {
      get => mXAxisState;
      set
      {
        // The state is kept in this control rather than in the inner chart, and it only affects
        // the menu built by GetActionList.
        if (mXAxisState != value)
        {
          OnPropertyChanging(nameof(XAxisState));
          mXAxisState = value;
          OnPropertyChanged(nameof(XAxisState));
        }
      }
    }

    /// <summary>
    /// Gets or sets the editability of the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the editability of the y-axis.")]
    [DefaultValue(AxisStates.ReadOnly)]
    public AxisStates YAxisState
    {
      get => mYAxisState;
      set
      {
        if (mYAxisState != value)
        {
          OnPropertyChanging(nameof(YAxisState));
          mYAxisState = value;
          OnPropertyChanged(nameof(YAxisState));
        }
      }
    }

    /// <summary>
    /// Gets or sets the name of the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the name of the x-axis.")]
    [DefaultValue(null)]
    public string XAxisName
    {
      get => InnerChart.XAxisName;
      set
      {
        // Like most properties below, this one reads and writes InnerChart directly. It raises
        // OnPropertyChanging and OnPropertyChanged only when the new value differs from the inner
        // chart's current one.
        if (InnerChart.XAxisName != value)
        {
          OnPropertyChanging(nameof(XAxisName));
          InnerChart.XAxisName = value;
          OnPropertyChanged(nameof(XAxisName));
        }
      }
    }

    /// <summary>
    /// Gets or sets the unit of the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the unit of the x-axis.")]
    [DefaultValue(null)]
    public string XAxisUnit
    {
      get => InnerChart.XAxisUnit;
      set
      {
        if (InnerChart.XAxisUnit != value)
        {
          OnPropertyChanging(nameof(XAxisUnit));
          InnerChart.XAxisUnit = value;
          OnPropertyChanged(nameof(XAxisUnit));
        }
      }
    }

    /// <summary>
    /// Gets or sets the name of the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the name of the y-axis.")]
    [DefaultValue(null)]
    public string YAxisName
    {
      get => InnerChart.YAxisName;
      set
      {
        if (InnerChart.YAxisName != value)
        {
          OnPropertyChanging(nameof(YAxisName));
          InnerChart.YAxisName = value;
          OnPropertyChanged(nameof(YAxisName));
        }
      }
    }

    /// <summary>
    /// Gets or sets the unit of the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the unit of the y-axis.")]
    [DefaultValue(null)]
    public string YAxisUnit
    {
      get => InnerChart.YAxisUnit;
      set
      {
        if (InnerChart.YAxisUnit != value)
        {
          OnPropertyChanging(nameof(YAxisUnit));
          InnerChart.YAxisUnit = value;
          OnPropertyChanged(nameof(YAxisUnit));
        }
      }
    }

    /// <summary>
    /// Gets or sets the name of the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the name of the z-axis.")]
    [DefaultValue(null)]
    public string ZAxisName
    {
      get => InnerChart.ZAxisName;
      set
      {
        if (InnerChart.ZAxisName != value)
        {
          OnPropertyChanging(nameof(ZAxisName));

          // With shared views, the view stored for the new name is applied before the name
          // changes. A null, empty or unknown name resets the view instead, so the chart doesn't
          // keep the view of the name it had before.
          if (SharedViews)
          {
            if (!string.IsNullOrEmpty(value) && Views.TryGetValue(value, out Chart3DView view))
            {
              InnerChart.ApplyView(view);
            }
            else
            {
              InnerChart.ResetView();
            }
          }

          InnerChart.ZAxisName = value;
          OnPropertyChanged(nameof(ZAxisName));
        }
      }
    }

    /// <summary>
    /// Gets or sets the unit of the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the unit of the z-axis.")]
    [DefaultValue(null)]
    public string ZAxisUnit
    {
      get => InnerChart.ZAxisUnit;
      set
      {
        if (InnerChart.ZAxisUnit != value)
        {
          OnPropertyChanging(nameof(ZAxisUnit));
          InnerChart.ZAxisUnit = value;
          OnPropertyChanged(nameof(ZAxisUnit));
        }
      }
    }

    /// <summary>
    /// Gets or sets the points at the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the points at the x-axis.")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public double[] XAxisValue
    {
      get => InnerChart.XAxisValue;
      set
      {
        // Arrays compare by reference, so assigning the same instance after changing its contents
        // is skipped and raises no notification.
        if (InnerChart.XAxisValue != value)
        {
          OnPropertyChanging(nameof(XAxisValue));
          InnerChart.XAxisValue = value;
          OnPropertyChanged(nameof(XAxisValue));
        }
      }
    }

    /// <summary>
    /// Gets or sets the display order of the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the display order of the x-axis.")]
    [DefaultValue(AxisOrders.Ascending)]
    public AxisOrders XAxisOrder
    {
      get
      {
        // The inner chart stores only a flag: Descending maps to true, and any other AxisOrders
        // value maps to false.
        return InnerChart.XAxisDescending ? AxisOrders.Descending : AxisOrders.Ascending;
      }

      set
      {
        // Comparing through the getter makes the setter a no-op when the flag already matches the
        // requested order.
        if (XAxisOrder != value)
        {
          OnPropertyChanging(nameof(XAxisOrder));
          InnerChart.XAxisDescending = value == AxisOrders.Descending;
          OnPropertyChanged(nameof(XAxisOrder));
        }
      }
    }

    /// <summary>
    /// Gets or sets the points at the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the points at the y-axis.")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public double[] YAxisValue
    {
      get => InnerChart.YAxisValue;
      set
      {
        // Reference comparison as for XAxisValue; changing elements in place is not detected here.
        if (InnerChart.YAxisValue != value)
        {
          OnPropertyChanging(nameof(YAxisValue));
          InnerChart.YAxisValue = value;
          OnPropertyChanged(nameof(YAxisValue));
        }
      }
    }

    /// <summary>
    /// Gets or sets the display order of the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the display order of the y-axis.")]
    [DefaultValue(AxisOrders.Descending)]
    public AxisOrders YAxisOrder
    {
      get
      {
        return InnerChart.YAxisDescending ? AxisOrders.Descending : AxisOrders.Ascending;
      }

      set
      {
        if (YAxisOrder != value)
        {
          OnPropertyChanging(nameof(YAxisOrder));
          InnerChart.YAxisDescending = value == AxisOrders.Descending;
          OnPropertyChanged(nameof(YAxisOrder));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the x and y axis are swapped.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the x and y axis are swapped.")]
    [DefaultValue(false)]
    public bool SwapAxis
    {
      get => InnerChart.SwapAxis;
      set
      {
        if (InnerChart.SwapAxis != value)
        {
          OnPropertyChanging(nameof(SwapAxis));
          InnerChart.SwapAxis = value;
          OnPropertyChanged(nameof(SwapAxis));
        }
      }
    }

    /// <summary>
    /// Gets or sets the measured two dimensional Double-Array value.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the measured two dimensional Double-Array value.")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public double[,] Value
    {
      get => InnerChart.Value;
      set
      {
        // Reference comparison, so writes into the current array, such as those in SetValue, never
        // pass through this setter.
        if (InnerChart.Value != value)
        {
          OnPropertyChanging(nameof(Value));
          InnerChart.Value = value;
          // Enables the menu only while there is data, so calculation and reset items cannot be
          // started against a null array.
          ContextMenuStripTemplate.Enabled = value != null;
          OnPropertyChanged(nameof(Value));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the axis is being created with appropriate proportional values.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the axis is being created with appropriate proportional values.")]
    [DefaultValue(typeof(bool), "true")]
    public bool FixedAxisPoints
    {
      get => InnerChart.FixedAxisPoints;
      set
      {
        if (InnerChart.FixedAxisPoints != value)
        {
          OnPropertyChanging(nameof(FixedAxisPoints));
          InnerChart.FixedAxisPoints = value;
          OnPropertyChanged(nameof(FixedAxisPoints));
        }
      }
    }

    /// <summary>
    /// Gets or sets the scale minimum of the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the scale minimum of the z-axis.")]
    [DefaultValue(0d)]
    public double ZAxisScaleMin
    {
      get => InnerChart.ZAxisScaleMin;
      set
      {
        if (InnerChart.ZAxisScaleMin != value)
        {
          OnPropertyChanging(nameof(ZAxisScaleMin));
          InnerChart.ZAxisScaleMin = value;
          OnPropertyChanged(nameof(ZAxisScaleMin));
        }
      }
    }

    /// <summary>
    /// Gets or sets the scale maximum of the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the scale maximum of the z-axis.")]
    [DefaultValue(100d)]
    public double ZAxisScaleMax
    {
      get => InnerChart.ZAxisScaleMax;
      set
      {
        if (InnerChart.ZAxisScaleMax != value)
        {
          OnPropertyChanging(nameof(ZAxisScaleMax));
          InnerChart.ZAxisScaleMax = value;
          OnPropertyChanged(nameof(ZAxisScaleMax));
        }
      }
    }

    /// <summary>
    /// Gets or sets the scale interval of the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the scale interval of the z-axis.")]
    [DefaultValue(20d)]
    public double ZAxisScaleInterval
    {
      get => InnerChart.ZAxisScaleInterval;
      set
      {
        if (InnerChart.ZAxisScaleInterval != value)
        {
          OnPropertyChanging(nameof(ZAxisScaleInterval));
          InnerChart.ZAxisScaleInterval = value;
          OnPropertyChanged(nameof(ZAxisScaleInterval));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the z-axis is scaled automatically.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the z-axis is scaled automatically.")]
    [DefaultValue(true)]
    public bool AutoScale
    {
      get => InnerChart.AutoScale;
      set
      {
        if (InnerChart.AutoScale != value)
        {
          OnPropertyChanging(nameof(AutoScale));
          InnerChart.AutoScale = value;
          OnPropertyChanged(nameof(AutoScale));
        }
      }
    }

    /// <summary>
    /// Gets or sets the color of the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color of the x-axis.")]
    public Color XAxisColor
    {
      get => InnerChart.XAxisColor;
      set
      {
        if (InnerChart.XAxisColor != value)
        {
          OnPropertyChanging(nameof(XAxisColor));
          InnerChart.XAxisColor = value;
          OnPropertyChanged(nameof(XAxisColor));
        }
      }
    }

    public bool ShouldSerializeXAxisColor()
    {
      // The designer writes XAxisColor to code only when it differs from this default, and
      // ResetXAxisColor restores the same value, so the two literals must stay equal.
      return XAxisColor != Color.FromArgb(255, 46, 139, 87);
    }

    public void ResetXAxisColor()
    {
      XAxisColor = Color.FromArgb(255, 46, 139, 87);
    }

    /// <summary>
    /// Gets or sets the color of the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color of the y-axis.")]
    public Color YAxisColor
    {
      get => InnerChart.YAxisColor;
      set
      {
        if (InnerChart.YAxisColor != value)
        {
          OnPropertyChanging(nameof(YAxisColor));
          InnerChart.YAxisColor = value;
          OnPropertyChanged(nameof(YAxisColor));
        }
      }
    }

    public bool ShouldSerializeYAxisColor()
    {
      // Same serialization pattern as XAxisColor. This default and the one in ResetYAxisColor must
      // match.
      return YAxisColor != Color.FromArgb(255, 65, 105, 225);
    }

    public void ResetYAxisColor()
    {
      YAxisColor = Color.FromArgb(255, 65, 105, 225);
    }

    /// <summary>
    /// Gets or sets the color of the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color of the z-axis.")]
    public Color ZAxisColor
    {
      get => InnerChart.ZAxisColor;
      set
      {
        if (InnerChart.ZAxisColor != value)
        {
          OnPropertyChanging(nameof(ZAxisColor));
          InnerChart.ZAxisColor = value;
          OnPropertyChanged(nameof(ZAxisColor));
        }
      }
    }

    public bool ShouldSerializeZAxisColor()
    {
      // Same serialization pattern as XAxisColor, with the z-axis default repeated in
      // ResetZAxisColor.
      return ZAxisColor != Color.FromArgb(255, 178, 34, 34);
    }

    public void ResetZAxisColor()
    {
      ZAxisColor = Color.FromArgb(255, 178, 34, 34);
    }

    /// <summary>
    /// Gets or sets the color of the panel at the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color of the panel at the x-axis.")]
    public Color XAxisPanelColor
    {
      get => InnerChart.XAxisPanelColor;
      set
      {
        if (InnerChart.XAxisPanelColor != value)
        {
          OnPropertyChanging(nameof(XAxisPanelColor));
          InnerChart.XAxisPanelColor = value;
          OnPropertyChanged(nameof(XAxisPanelColor));
        }
      }
    }

    public bool ShouldSerializeXAxisPanelColor()
    {
      // Same pattern for the x-axis panel. The alpha of 150 is part of the default, so an opaque
      // color of the same RGB counts as changed.
      return XAxisPanelColor != Color.FromArgb(150, 224, 224, 224);
    }

    public void ResetXAxisPanelColor()
    {
      XAxisPanelColor = Color.FromArgb(150, 224, 224, 224);
    }

    /// <summary>
    /// Gets or sets the color of the panel at the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color of the panel at the y-axis.")]
    public Color YAxisPanelColor
    {
      get => InnerChart.YAxisPanelColor;
      set
      {
        if (InnerChart.YAxisPanelColor != value)
        {
          OnPropertyChanging(nameof(YAxisPanelColor));
          InnerChart.YAxisPanelColor = value;
          OnPropertyChanged(nameof(YAxisPanelColor));
        }
      }
    }

    public bool ShouldSerializeYAxisPanelColor()
    {
      // Same default as the x-axis panel. Both panel properties serialize independently.
      return YAxisPanelColor != Color.FromArgb(150, 224, 224, 224);
    }

    public void ResetYAxisPanelColor()
    {
      YAxisPanelColor = Color.FromArgb(150, 224, 224, 224);
    }

    /// <summary>
    /// Gets or sets the minimum value (hard-limit).
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the minimum value (hard-limit).")]
    [DefaultValue(0d)]
    public double Minimum
    {
      // Hard lower limit. OnValueChanging checks new values against it, and ConstrainValue clamps
      // to it when the batch helpers build their actions.
      get => InnerChart.Minimum;
      set
      {
        if (InnerChart.Minimum != value)
        {
          OnPropertyChanging(nameof(Minimum));
          InnerChart.Minimum = value;
          OnPropertyChanged(nameof(Minimum));
        }
      }
    }

    /// <summary>
    /// Gets or sets the maximum value (hard-limit).
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the maximum value (hard-limit).")]
    [DefaultValue(100d)]
    public double Maximum
    {
      // Hard upper limit, used with Minimum in the same two places. With Minimum 0 and Maximum
      // 100, a new value of 120 counts as a hard violation.
      get => InnerChart.Maximum;
      set
      {
        if (InnerChart.Maximum != value)
        {
          OnPropertyChanging(nameof(Maximum));
          InnerChart.Maximum = value;
          OnPropertyChanged(nameof(Maximum));
        }
      }
    }

    /// <summary>
    /// Gets or sets the low value of alarm (soft-limit).
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the low value of alarm (soft-limit).")]
    public double AlarmLow
    {
      // Kept in this control, not in the inner chart, and raises no change notification.
      // OnValueChanging and the batch helpers compare against it.
      get => mAlarmLow;
      set
      {
        // Since NaN never equals itself, assigning NaN while the field is NaN still enters this
        // branch; it only reassigns the same value.
        if (mAlarmLow != value)
        {
          mAlarmLow = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the high value of alarm (soft-limit).
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the high value of alarm (soft-limit).")]
    public double AlarmHigh
    {
      // Upper soft limit with the same storage and lack of notification as AlarmLow.
      get => mAlarmHigh;
      set
      {
        if (mAlarmHigh != value)
        {
          mAlarmHigh = value;
        }
      }
    }

    /// <summary>
    /// Gets or sets the color spectrum of the value.
    /// </summary>
    [Category("UI Control")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Gets or sets the color spectrum of the value.")]
    public LinearGradientBrush ColorSpectrum
    {
      get => InnerChart.ColorSpectrum;
      set
      {
        // Brushes compare by reference, so changing the current brush in place does not pass
        // through this setter.
        if (InnerChart.ColorSpectrum != value)
        {
          OnPropertyChanging(nameof(ColorSpectrum));
          InnerChart.ColorSpectrum = value;
          OnPropertyChanged(nameof(ColorSpectrum));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the operation point is activated.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the operation point is activated.")]
    [DefaultValue(false)]
    public bool OperationPoint
    {
      // Gates every operation point calculation: OnCalculation and CalculateAndSetOPValue return
      // early while it is false, and GetActionList disables the operation point items.
      get => InnerChart.OperationPoint;
      set
      {
        if (InnerChart.OperationPoint != value)
        {
          OnPropertyChanging(nameof(OperationPoint));
          InnerChart.OperationPoint = value;
          OnPropertyChanged(nameof(OperationPoint));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the operation point items in the ContextMenuStrip are visible.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the operation point items in the ContextMenuStrip are visible.")]
    [DefaultValue(true)]
    public bool OperationPointContextMenuVisible
    {
      get => mOperationPointContextMenuVisible;
      set
      {
        if (mOperationPointContextMenuVisible != value)
        {
          OnPropertyChanging(nameof(OperationPointContextMenuVisible));
          mOperationPointContextMenuVisible = value;
          OnPropertyChanged(nameof(OperationPointContextMenuVisible));
        }
      }
    }

    /// <summary>
    /// Gets or sets the color to mark the operation point.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color to mark the operation point.")]
    [DefaultValue(typeof(Color), "DarkRed")]
    public Color OperationPointColor
    {
      get => InnerChart.OperationPointColor;
      set
      {
        if (InnerChart.OperationPointColor != value)
        {
          OnPropertyChanging(nameof(OperationPointColor));
          InnerChart.OperationPointColor = value;
          OnPropertyChanged(nameof(OperationPointColor));
        }
      }
    }

    /// <summary>
    /// Gets or sets the operation point of the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the operation point of the x-axis.")]
    public double XAxisOperationPoint
    {
      get => InnerChart.XAxisOperationPoint;
      set
      {
        if (InnerChart.XAxisOperationPoint != value)
        {
          OnPropertyChanging(nameof(XAxisOperationPoint));
          InnerChart.XAxisOperationPoint = value;
          OnPropertyChanged(nameof(XAxisOperationPoint));
        }
      }
    }

    /// <summary>
    /// Gets or sets the operation point of the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the operation point of the y-axis.")]
    public double YAxisOperationPoint
    {
      get => InnerChart.YAxisOperationPoint;
      set
      {
        if (InnerChart.YAxisOperationPoint != value)
        {
          OnPropertyChanging(nameof(YAxisOperationPoint));
          InnerChart.YAxisOperationPoint = value;
          OnPropertyChanged(nameof(YAxisOperationPoint));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the modification point is enabled.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the modification point is enabled.")]
    [DefaultValue(true)]
    public bool ModificationPointEnabled
    {
      get => InnerChart.ModificationPointEnabled;
      set
      {
        if (InnerChart.ModificationPointEnabled != value)
        {
          OnPropertyChanging(nameof(ModificationPointEnabled));
          InnerChart.ModificationPointEnabled = value;
          OnPropertyChanged(nameof(ModificationPointEnabled));
        }
      }
    }

    /// <summary>
    /// Gets or sets the color to mark the modification point.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color to mark the modification point.")]
    [DefaultValue(typeof(Color), "DarkBlue")]
    public Color ModificationPointColor
    {
      get => InnerChart.ModificationPointColor;
      set
      {
        if (InnerChart.ModificationPointColor != value)
        {
          OnPropertyChanging(nameof(ModificationPointColor));
          InnerChart.ModificationPointColor = value;
          OnPropertyChanged(nameof(ModificationPointColor));
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of decimal places at the x-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the number of decimal places at the x-axis.")]
    [DefaultValue(0)]
    public int XAxisDecimalPlaces
    {
      get => InnerChart.XAxisDecimalPlaces;
      set
      {
        if (InnerChart.XAxisDecimalPlaces != value)
        {
          OnPropertyChanging(nameof(XAxisDecimalPlaces));
          InnerChart.XAxisDecimalPlaces = value;
          OnPropertyChanged(nameof(XAxisDecimalPlaces));
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of decimal places at the y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the number of decimal places at the y-axis.")]
    [DefaultValue(0)]
    public int YAxisDecimalPlaces
    {
      get => InnerChart.YAxisDecimalPlaces;
      set
      {
        if (InnerChart.YAxisDecimalPlaces != value)
        {
          OnPropertyChanging(nameof(YAxisDecimalPlaces));
          InnerChart.YAxisDecimalPlaces = value;
          OnPropertyChanged(nameof(YAxisDecimalPlaces));
        }
      }
    }

    /// <summary>
    /// Gets or sets the number of decimal places at the z-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the number of decimal places at the z-axis.")]
    [DefaultValue(0)]
    public int DecimalPlaces
    {
      get => InnerChart.DecimalPlaces;
      set
      {
        if (InnerChart.DecimalPlaces != value)
        {
          OnPropertyChanging(nameof(DecimalPlaces));
          InnerChart.DecimalPlaces = value;
          OnPropertyChanged(nameof(DecimalPlaces));
        }
      }
    }

    /// <summary>
    /// Gets or sets the increment that the value of one point is increased or decreased.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the increment that the value of one point is increased or decreased.")]
    [DefaultValue(0d)]
    public double Increment
    {
      // Step used by the M and N shortcuts. It is applied without a dialog to the selection, or,
      // with Ctrl, to the operation point.
      get => InnerChart.Increment;
      set
      {
        if (InnerChart.Increment != value)
        {
          OnPropertyChanging(nameof(Increment));
          InnerChart.Increment = value;
          OnPropertyChanged(nameof(Increment));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the value can be edited in the user interface (UI).
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the value can be edited in the user interface (UI).")]
    [DefaultValue(false)]
    public bool IsReadOnly
    {
      // When true, GetActionList returns an empty list, so the dynamic menu offers no items.
      get => InnerChart.IsReadOnly;
      set
      {
        if (InnerChart.IsReadOnly != value)
        {
          OnPropertyChanging(nameof(IsReadOnly));
          InnerChart.IsReadOnly = value;
          OnPropertyChanged(nameof(IsReadOnly));
        }
      }
    }

    /// <summary>
    /// Gets or sets the degrees of one rotation step by keyboard.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the degrees of one rotation step by keyboard.")]
    [DefaultValue(1d)]
    public double KeyboardRotationOffset
    {
      get => InnerChart.KeyboardRotationOffset;
      set
      {
        if (InnerChart.KeyboardRotationOffset != value)
        {
          OnPropertyChanging(nameof(KeyboardRotationOffset));
          InnerChart.KeyboardRotationOffset = value;
          OnPropertyChanged(nameof(KeyboardRotationOffset));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the angles of the rotations should be limited.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the angles of the rotations should be limited.")]
    [DefaultValue(true)]
    public bool LimitRotationAngles
    {
      get => InnerChart.LimitRotationAngles;
      set
      {
        if (InnerChart.LimitRotationAngles != value)
        {
          OnPropertyChanging(nameof(LimitRotationAngles));
          InnerChart.LimitRotationAngles = value;
          OnPropertyChanged(nameof(LimitRotationAngles));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the axis will be flipped when the angle reaches a certain value.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the axis will be flipped when the angle reaches a certain value.")]
    [DefaultValue(true)]
    public bool FlipAxis
    {
      get => InnerChart.FlipAxis;
      set
      {
        if (InnerChart.FlipAxis != value)
        {
          OnPropertyChanging(nameof(FlipAxis));
          InnerChart.FlipAxis = value;
          OnPropertyChanged(nameof(FlipAxis));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the flipping of axis will be animated.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the flipping of axis will be animated.")]
    [DefaultValue(false)]
    public bool FlipAxisAnimations
    {
      get => InnerChart.FlipAxisAnimations;
      set
      {
        if (InnerChart.FlipAxisAnimations != value)
        {
          OnPropertyChanging(nameof(FlipAxisAnimations));
          InnerChart.FlipAxisAnimations = value;
          OnPropertyChanged(nameof(FlipAxisAnimations));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the surface brush is shown at the x- and y-axis.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the surface brush is shown at the x- and y-axis.")]
    [DefaultValue(false)]
    public bool ShowSurfaceBrushAtAxis
    {
      get => InnerChart.ShowSurfaceBrushAtAxis;
      set
      {
        if (InnerChart.ShowSurfaceBrushAtAxis != value)
        {
          OnPropertyChanging(nameof(ShowSurfaceBrushAtAxis));
          InnerChart.ShowSurfaceBrushAtAxis = value;
          OnPropertyChanged(nameof(ShowSurfaceBrushAtAxis));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the legend should be shown.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the legend should be shown.")]
    [DefaultValue(true)]
    public bool LegendVisible
    {
      get => InnerChart.LegendVisible;
      set
      {
        if (InnerChart.LegendVisible != value)
        {
          OnPropertyChanging(nameof(LegendVisible));
          InnerChart.LegendVisible = value;
          OnPropertyChanged(nameof(LegendVisible));
        }
      }
    }

    /// <summary>
    /// Gets or sets the horizontal alignment of the legend.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the horizontal alignment of the legend.")]
    [DefaultValue(typeof(ContentAlignment), "TopRight")]
    public ContentAlignment LegendAlignment
    {
      get => InnerChart.LegendAlignment;
      set
      {
        if (InnerChart.LegendAlignment != value)
        {
          OnPropertyChanging(nameof(LegendAlignment));
          InnerChart.LegendAlignment = value;
          OnPropertyChanged(nameof(LegendAlignment));
        }
      }
    }

    /// <summary>
    /// Gets or sets the zoom.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the zoom.")]
    [DefaultValue(1d)]
    public double Zoom
    {
      get => InnerChart.Zoom;
      set
      {
        if (InnerChart.Zoom != value)
        {
          OnPropertyChanging(nameof(Zoom));
          InnerChart.Zoom = value;
          OnPropertyChanged(nameof(Zoom));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the surface is visible.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the surface is visible.")]
    [DefaultValue(true)]
    public bool Surface
    {
      get => InnerChart.Surface;
      set
      {
        if (InnerChart.Surface != value)
        {
          OnPropertyChanging(nameof(Surface));
          InnerChart.Surface = value;
          OnPropertyChanged(nameof(Surface));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether a wireframe should be shown.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether a wireframe should be shown.")]
    [DefaultValue(true)]
    public bool Wireframe
    {
      get => InnerChart.Wireframe;
      set
      {
        if (InnerChart.Wireframe != value)
        {
          OnPropertyChanging(nameof(Wireframe));
          InnerChart.Wireframe = value;
          OnPropertyChanged(nameof(Wireframe));
        }
      }
    }

    /// <summary>
    /// Gets or sets the color of the wireframe.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the color of the wireframe.")]
    [DefaultValue(typeof(Color), "Black")]
    public Color WireframeColor
    {
      get => InnerChart.WireframeColor;
      set
      {
        if (InnerChart.WireframeColor != value)
        {
          OnPropertyChanging(nameof(WireframeColor));
          InnerChart.WireframeColor = value;
          OnPropertyChanged(nameof(WireframeColor));
        }
      }
    }

    /// <summary>
    /// Gets or sets the thickness of the wireframe.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets the thickness of the wireframe.")]
    [DefaultValue(1d)]
    public double WireframeThickness
    {
      get => InnerChart.WireframeThickness;
      set
      {
        if (InnerChart.WireframeThickness != value)
        {
          OnPropertyChanging(nameof(WireframeThickness));
          InnerChart.WireframeThickness = value;
          OnPropertyChanged(nameof(WireframeThickness));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the user can reset Value.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the user can reset Value.")]
    [DefaultValue(true)]
    public bool AllowResetToReference
    {
      get => mAllowResetToReference;
      set
      {
        if (mAllowResetToReference != value)
        {
          OnPropertyChanging(nameof(AllowResetToReference));
          mAllowResetToReference = value;
          OnPropertyChanged(nameof(AllowResetToReference));
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the menu item to reset Value is visible to the user.
    /// </summary>
    [Category("UI Control")]
    [Description("Gets or sets a value indicating whether the menu item to reset Value is visible to the user.")]
    [DefaultValue(true)]
    public bool ResetToReferenceVisible
    {
      get => mResetToReferenceVisible;
      set
      {
        if (mResetToReferenceVisible != value)
        {
          OnPropertyChanging(nameof(ResetToReferenceVisible));
          mResetToReferenceVisible = value;
          OnPropertyChanged(nameof(ResetToReferenceVisible));
        }
      }
    }

    public Chart3D()
      : base(false)
    {
      // Only charts created while SharedViews is true are registered, so the flag must be set
      // before construction to take effect. All instances share the Charts list, so the shared
      // views reach every registered chart.
      if (SharedViews)
      {
        Charts.Add(this);
      }

      // The inner chart has to exist before InitializeShortcuts, the handler wiring and the
      // YAxisOrder assignment, since all three write to it.
      InnerChart = new NORREFEN.Ixdalin.WindowsFormsIntegration.Chart3D();
      InnerChart.Dock = DockStyle.Fill;
      PanelContent.Controls.Add(InnerChart);

      InitializeShortcuts();
      AddInnerChartEventHandler();

      // Descending matches the DefaultValue attribute of YAxisOrder, so the designer doesn't
      // serialize the starting value.
      YAxisOrder = AxisOrders.Descending;

      // Created disabled; the Value setter enables it once an array is assigned.
      ContextMenuStripTemplate = new Chart3DContextMenuStrip(this);
      // Array sizes match the items filled in below: six selection entries, five operation point
      // entries and the single Edit Axis submenu.
      TSICalculations = new ToolStripItem[6];
      TSIOPCalculations = new ToolStripItem[5];
      TSIHeaderEdit = new ToolStripItem[1];
      ContextMenuStripTemplate.Enabled = false;
      ContextMenuStrip = ContextMenuStripTemplate;

      TSICalculations[0] = Helper.CreateToolStripMenuItem(Resources.CalculationModeAdd, "+", ContextMenu_Click);
      TSICalculations[0].Tag = CalculationModes.Add;
      TSICalculations[1] = Helper.CreateToolStripMenuItem(Resources.CalculationModeMultiply, "*", ContextMenu_Click);
      TSICalculations[1].Tag = CalculationModes.Multiply;
      TSICalculations[2] = Helper.CreateToolStripMenuItem(Resources.CalculationModeDivide, "/", ContextMenu_Click);
      TSICalculations[2].Tag = CalculationModes.Divide;
      TSICalculations[3] = Helper.CreateToolStripMenuItem(Resources.CalculationModeNew, "=", ContextMenu_Click);
      TSICalculations[3].Tag = CalculationModes.New;
      TSICalculations[4] = Helper.CreateToolStripMenuItem(Resources.CalculationModePercent, "%", ContextMenu_Click);
      TSICalculations[4].Tag = CalculationModes.Percent;
      // The Interpolation parent has no handler and no Tag. Only its X and Y children carry the
      // interpolation modes, so clicking the parent does nothing.
      var tsiInterpolation = Helper.CreateToolStripMenuItem("Interpolation");
      TSICalculations[5] = tsiInterpolation;
      Helper.AddToolStripMenuItem(tsiInterpolation, "X-Direction", ContextMenu_Click).Tag = CalculationModes.InterpolationX;
      Helper.AddToolStripMenuItem(tsiInterpolation, "Y-Direction", ContextMenu_Click).Tag = CalculationModes.InterpolationY;

      // The shortcut texts here are display strings only; the keys themselves are bound on
      // InnerChart in InitializeShortcuts.
      TSIOPCalculations[0] = Helper.CreateToolStripMenuItem(Resources.CalculationModeAddOperationPoint, "Ctrl + +", ContextMenuOperationPoint_Click);
      TSIOPCalculations[0].Tag = CalculationModes.Add;
      TSIOPCalculations[1] = Helper.CreateToolStripMenuItem(Resources.CalculationModeMultiplyOperationPoint, "Ctrl + *", ContextMenuOperationPoint_Click);
      TSIOPCalculations[1].Tag = CalculationModes.Multiply;
      TSIOPCalculations[2] = Helper.CreateToolStripMenuItem(Resources.CalculationModeDivideOperationPoint, "Ctrl + /", ContextMenuOperationPoint_Click);
      TSIOPCalculations[2].Tag = CalculationModes.Divide;
      TSIOPCalculations[3] = Helper.CreateToolStripMenuItem(Resources.CalculationModeNewOperationPoint, "Ctrl + Enter", ContextMenuOperationPoint_Click);
      TSIOPCalculations[3].Tag = CalculationModes.New;
      TSIOPCalculations[4] = Helper.CreateToolStripMenuItem(Resources.CalculationModePercentOperationPoint, "Ctrl + %", ContextMenuOperationPoint_Click);
      TSIOPCalculations[4].Tag = CalculationModes.Percent;
      TSIOPFix = Helper.CreateToolStripMenuItem("Fix Operating Point", Helper.ToShortcutString(Keys.L | Keys.Shift | Keys.Control), ContextMenuFixOperationPoint_Click);
      TSIOPClearFixed = Helper.CreateToolStripMenuItem("Clear Fixed Operating Points", ContextMenuClearFixedOperationPoints_Click);

      // Reset items get their own handlers instead of going through OnCalculation, so no
      // Calculation event is raised for them.
      TSIResetToReference = Helper.CreateToolStripMenuItem("Reset selected point(s) to reference", Helper.ToShortcutString(Keys.R | Keys.Control), ResetToReference);
      TSIResetMapToReference = Helper.CreateToolStripMenuItem("Reset map to reference page", Helper.ToShortcutString(Keys.R | Keys.Shift | Keys.Control), ResetMapToReference);
      TSIOPResetToReference = Helper.CreateToolStripMenuItem("Reset Operating Point to reference", ResetOPToReference);

      HeaderEditContextMenuItem = Helper.CreateToolStripMenuItem("Edit Axis");
      TSIHeaderEdit[0] = HeaderEditContextMenuItem;
      // X and Y share one handler, which tells the axes apart by the Tag set next.
      TSIHeaderEditX = Helper.AddToolStripMenuItem(HeaderEditContextMenuItem, "X-Axis", HeaderAxisEditContextMenuClick);
      TSIHeaderEditX.Tag = AxisTypes.X;
      TSIHeaderEditY = Helper.AddToolStripMenuItem(HeaderEditContextMenuItem, "Y-Axis", HeaderAxisEditContextMenuClick);
      TSIHeaderEditY.Tag = AxisTypes.Y;
    }

    private void HeaderAxisEditContextMenuClick(object sender, EventArgs e)
    {
      if (sender is ToolStripMenuItem tsmi && tsmi.Tag != null)
      {
        // The Tag is unboxed as AxisTypes, so any Tag of another type would throw here.
        var axisType = (AxisTypes)tsmi.Tag;
        if (axisType == AxisTypes.X)
        {
          // The x-axis decimal places travel with the event, so a subscriber's dialog can format
          // the axis points the same way the chart does.
          ModifyAxisPointWithDialog?.Invoke(this, new AxisPointsEventsArgs(axisType, XAxisDecimalPlaces));
        }
        else if (axisType == AxisTypes.Y)
        {
          ModifyAxisPointWithDialog?.Invoke(this, new AxisPointsEventsArgs(axisType, YAxisDecimalPlaces));
        }
      }
    }

    private void InitializeShortcuts()
    {
      // Helper.ToKeys maps each symbol character to a Keys value. The results are used alone for
      // the selection shortcuts and combined with Control for the operation point shortcuts.
      Keys add = Helper.ToKeys('+');
      Keys multiply = Helper.ToKeys('*');
      Keys divide = Helper.ToKeys('/');
      Keys percent = Helper.ToKeys('%');
      Keys equal = Helper.ToKeys('=');

      InnerChart.AddSelectionShortcut = add;
      // The alternatives bind the numeric keypad keys, so both the main keyboard symbol and the
      // keypad key work.
      InnerChart.AddSelectionShortcutAlternative = Keys.Add;
      // M and N step the selection by Increment without a dialog; the Control variants below step
      // the operation point the same way.
      InnerChart.DecrementSelectionShortcut = Keys.N;
      InnerChart.DivideSelectionShortcut = divide;
      InnerChart.DivideSelectionShortcutAlternative = Keys.Divide;
      InnerChart.IncrementSelectionShortcut = Keys.M;
      InnerChart.MultiplySelectionShortcut = multiply;
      InnerChart.MultiplySelectionShortcutAlternative = Keys.Multiply;
      InnerChart.NewValueSelectionShortcut = equal;
      InnerChart.PercentSelectionShortcut = percent;
      // Ctrl+R for the selection reset matches the text shown on TSIResetToReference.
      InnerChart.ResetSelectionToReferenceShortcut = Keys.R | Keys.Control;
      InnerChart.AddOperationPointShortcut = Keys.Control | add;
      InnerChart.AddOperationPointShortcutAlternative = Keys.Add | Keys.Control;
      InnerChart.DecrementOperationPointShortcut = Keys.N | Keys.Control;
      InnerChart.DivideOperationPointShortcut = Keys.Control | divide;
      InnerChart.DivideOperationPointShortcutAlternative = Keys.Divide | Keys.Control;
      InnerChart.FixOperationPointShortcut = Keys.L | Keys.Shift | Keys.Control;
      InnerChart.IncrementOperationPointShortcut = Keys.M | Keys.Control;
      InnerChart.MultiplyOperationPointShortcut = Keys.Control | multiply;
      InnerChart.MultiplyOperationPointShortcutAlternative = Keys.Multiply | Keys.Control;
      // LButton, MButton and Back have the values 1, 4 and 8, which together equal Keys.Enter
      // (13). This binding is therefore Ctrl+Enter, as the menu text says.
      InnerChart.NewValueOperationPointShortcut = Keys.LButton | Keys.MButton | Keys.Back | Keys.Control;
      InnerChart.PercentOperationPointShortcut = Keys.Control | percent;
      InnerChart.ResetMapToReferenceShortcut = Keys.R | Keys.Shift | Keys.Control;
    }

    private void AddInnerChartEventHandler()
    {
      // Every handler attached here has a matching removal in RemoveInnerChartEventHandler, and
      // the two lists must be kept in step.
      InnerChart.SelectionChanging += InnerChart_SelectionChanging;
      InnerChart.SelectionChanged += InnerChart_SelectionChanged;
      InnerChart.ValueChanging += InnerChart_ValueChanging;
      InnerChart.ValueChanged += InnerChart_ValueChanged;
      InnerChart.ViewChanged += InnerChart_ViewChanged;
      InnerChart.FocusChanged += InnerChart_FocusChanged;
      ((ElementHost)InnerChart).MouseDown += InnerChart_MouseDown;
      ((ElementHost)InnerChart).MouseUp += InnerChart_MouseUp;
      InnerChart.AddSelection += InnerChart_AddSelection;
      InnerChart.DecrementSelection += InnerChart_DecrementSelection;
      InnerChart.DivideSelection += InnerChart_DivideSelection;
      InnerChart.IncrementSelection += InnerChart_IncrementSelection;
      InnerChart.MultiplySelection += InnerChart_MultiplySelection;
      InnerChart.NewValueSelection += InnerChart_NewValueSelection;
      InnerChart.PercentSelection += InnerChart_PercentSelection;
      InnerChart.ResetSelectionToReference += InnerChart_ResetSelectionToReference;
      InnerChart.AddOperationPoint += InnerChart_AddOperationPoint;
      InnerChart.DecrementOperationPoint += InnerChart_DecrementOperationPoint;
      InnerChart.DivideOperationPoint += InnerChart_DivideOperationPoint;
      InnerChart.FixOperationPoint += InnerChart_FixOperationPoint;
      InnerChart.IncrementOperationPoint += InnerChart_IncrementOperationPoint;
      InnerChart.MultiplyOperationPoint += InnerChart_MultiplyOperationPoint;
      InnerChart.NewValueOperationPoint += InnerChart_NewValueOperationPoint;
      InnerChart.PercentOperationPoint += InnerChart_PercentOperationPoint;
      InnerChart.ResetMapToReference += InnerChart_ResetMapToReference;
    }

    /// <summary>
    /// Unregisters from the shared Charts list whatever SharedViews is now, so a disposed chart
    /// never stays in the list.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        Charts.Remove(this);

        // Unhooks the inner chart's events so it no longer calls back into this disposed control.
        if (InnerChart != null)
        {
          RemoveInnerChartEventHandler();
        }

        // Menu item handlers are removed before the menu is disposed. The fields are nulled, so a
        // second Dispose skips them.
        ClearToolStripItems();
        if (ContextMenuStrip != null)
        {
          ContextMenuStrip.Dispose();
          ContextMenuStrip = null;
        }

        // Unless ContextMenuStrip was replaced after construction, the template is the object that
        // was disposed just above.
        ContextMenuStripTemplate = null;
      }

      base.Dispose(disposing);
    }

    private void ClearToolStripItems()
    {
      // Removing a handler that was never added is a no-op, so the untagged Interpolation parent
      // passes through this loop without effect.
      if (TSICalculations != null)
      {
        foreach (var tsmi in TSICalculations)
        {
          tsmi.Click -= ContextMenu_Click;
        }

        TSICalculations = null;
      }

      if (TSIResetToReference != null)
      {
        TSIResetToReference.Click -= ResetToReference;
        TSIResetToReference = null;
      }

      // The operation point items are handled the same way as the selection items above.
      if (TSIOPCalculations != null)
      {
        foreach (var tsmi in TSIOPCalculations)
        {
          tsmi.Click -= ContextMenuOperationPoint_Click;
        }

        TSIOPCalculations = null;
      }

      if (TSIOPFix != null)
      {
        TSIOPFix.Click -= ContextMenuFixOperationPoint_Click;
        TSIOPFix = null;
      }

      if (TSIOPClearFixed != null)
      {
        TSIOPClearFixed.Click -= ContextMenuClearFixedOperationPoints_Click;
        TSIOPClearFixed = null;
      }

      if (TSIOPResetToReference != null)
      {
        TSIOPResetToReference.Click -= ResetOPToReference;
        TSIOPResetToReference = null;
      }
    }

    private void RemoveInnerChartEventHandler()
    {
      // Mirrors AddInnerChartEventHandler one for one.
      InnerChart.SelectionChanging -= InnerChart_SelectionChanging;
      InnerChart.SelectionChanged -= InnerChart_SelectionChanged;
      InnerChart.ValueChanging -= InnerChart_ValueChanging;
      InnerChart.ValueChanged -= InnerChart_ValueChanged;
      InnerChart.ViewChanged -= InnerChart_ViewChanged;
      InnerChart.FocusChanged -= InnerChart_FocusChanged;
      ((ElementHost)InnerChart).MouseDown -= InnerChart_MouseDown;
      ((ElementHost)InnerChart).MouseUp -= InnerChart_MouseUp;
      InnerChart.AddSelection -= InnerChart_AddSelection;
      InnerChart.DecrementSelection -= InnerChart_DecrementSelection;
      InnerChart.DivideSelection -= InnerChart_DivideSelection;
      InnerChart.IncrementSelection -= InnerChart_IncrementSelection;
      InnerChart.MultiplySelection -= InnerChart_MultiplySelection;
      InnerChart.NewValueSelection -= InnerChart_NewValueSelection;
      InnerChart.PercentSelection -= InnerChart_PercentSelection;
      InnerChart.ResetSelectionToReference -= InnerChart_ResetSelectionToReference;
      InnerChart.AddOperationPoint -= InnerChart_AddOperationPoint;
      InnerChart.DecrementOperationPoint -= InnerChart_DecrementOperationPoint;
      InnerChart.DivideOperationPoint -= InnerChart_DivideOperationPoint;
      InnerChart.FixOperationPoint -= InnerChart_FixOperationPoint;
      InnerChart.IncrementOperationPoint -= InnerChart_IncrementOperationPoint;
      InnerChart.MultiplyOperationPoint -= InnerChart_MultiplyOperationPoint;
      InnerChart.NewValueOperationPoint -= InnerChart_NewValueOperationPoint;
      InnerChart.PercentOperationPoint -= InnerChart_PercentOperationPoint;
      InnerChart.ResetMapToReference -= InnerChart_ResetMapToReference;
    }

    private void InnerChart_FocusChanged(object sender, EventArgs e)
    {
      // Forwards with the inner chart's sender rather than this control.
      InnerChartFocusChanged?.Invoke(sender, e);
    }

    private void InnerChart_MouseDown(object sender, MouseEventArgs e)
    {
      InnerChartMouseDown?.Invoke(sender, e);
    }

    private void InnerChart_MouseUp(object sender, MouseEventArgs e)
    {
      InnerChartMouseUp?.Invoke(sender, e);
    }

    private void OnResetValue(ResetValueEventArgs e)
    {
      // Every reset path, whether for the selection, the operation point or the whole map, ends
      // here.
      ResetValue?.Invoke(this, e);
    }

    private void OnResetIncrement()
    {
      OnResetIncrement(new ResetIncrementEventArgs());
    }

    private void OnResetIncrement(ResetIncrementEventArgs e)
    {
      ResetIncrement?.Invoke(this, e);
    }

    private void OnMapChanging(MapValueChangingEventArgs e)
    {
      // OnValidatedValueChanging is the only caller, so subscribers see only values that passed
      // the limit checks.
      MapChanging?.Invoke(this, e);
    }

    private void OnConstrainLimitViolation(CharacteristicInfoLimitEventArgs e)
    {
      // IsMessageActive is true for as long as the subscriber's handler runs, and it is cleared
      // afterwards.
      IsMessageActive = true;
      // Sends a synthetic left-button release at the cursor's screen position to InnerChartMouseUp
      // subscribers, so they see a release before the violation handler runs.
      InnerChart_MouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, Cursor.Position.X, Cursor.Position.Y, 1));
      ConstrainLimitViolation?.Invoke(this, e);
      IsMessageActive = false;
    }

    private ViolationResult RaiseLimitViolation(int x, int y, double min, double max, double phyDblValue, UserPermissionHelper constrainHelper, ViolationType violationType)
    {
      CharacteristicInfoLimitEventArgs e;
      // Example with min 0 and max 100: a new value of 120 gives breaksMax true and a violation;
      // -5 gives breaksMax false but still a violation; 50 gives neither.
      var breaksMax = phyDblValue > max;
      var breaksLimitValue = phyDblValue < min || breaksMax;
      if (breaksLimitValue)
      {
        // Only the first violation of a batch raises the event. The answer is stored in
        // UserDecision and AskUser is cleared, so later violations sharing this helper reuse it
        // without another event.
        if (constrainHelper.AskUser)
        {
          // A hard violation proposes the broken limit as the replacement: with min 0 and max 100,
          // 120 gives 100 and -5 gives 0. A soft violation proposes the value unchanged.
          var constraintValue = violationType == ViolationType.Hard ? breaksMax ? max : min : phyDblValue;
          e = new CharacteristicInfoLimitEventArgs(phyDblValue, breaksMax, x, y, constraintValue, violationType);
          // When the helper reports both group limits as broken, the event becomes HardAndSoft and
          // proposes the group's hard limit instead.
          if (constrainHelper.GroupSoftLimitViolated && constrainHelper.GroupHardLimitViolated)
          {
            e.ViolatedType = ViolationType.HardAndSoft;
            e.ConstraintValue = constrainHelper.GroupHardLimit;
          }

          // Control.Invoke runs the handler synchronously on the UI thread, so e.Cancel has its
          // final value when it is read below.
          Invoke(new Action(() => OnConstrainLimitViolation(e)));
          constrainHelper.UserDecision = !e.Cancel;
          constrainHelper.AskUser = false;
          return e.Cancel ? ViolationResult.Rejected : ViolationResult.Accepted;
        }
        else
        {
          return constrainHelper.UserDecision ? ViolationResult.Accepted : ViolationResult.Rejected;
        }
      }

      // None means the value lies within [min, max], or the bound on the side it would break is
      // NaN.
      return ViolationResult.None;
    }

    private void OnMapChanged(MapValueChangedEventArgs e)
    {
      MapChanged?.Invoke(this, e);
    }

    private void ContextMenu_Click(object sender, EventArgs e)
    {
      if (sender is ToolStripMenuItem tsmi && tsmi.Tag != null)
      {
        // The final false sends the calculation to the selection rather than the operation point.
        OnCalculation((CalculationModes)tsmi.Tag, tsmi.Text, false);
      }
    }

    private void ContextMenuOperationPoint_Click(object sender, EventArgs e)
    {
      if (sender is ToolStripMenuItem tsmi && tsmi.Tag != null)
      {
        OnCalculation((CalculationModes)tsmi.Tag, tsmi.Text, true);
      }
    }

    private void ContextMenuFixOperationPoint_Click(object sender, EventArgs e)
    {
      // Both the menu click and the Ctrl+Shift+L shortcut land here, so hiding the operation point
      // menu also turns off the shortcut.
      if (mCharacteristic != null && mOperationPointContextMenuVisible)
      {
        mCharacteristic.FixOperationPoint();
      }
    }

    private void ContextMenuClearFixedOperationPoints_Click(object sender, EventArgs e)
    {
      // Same guards as fixing, so clearing is likewise unavailable without a characteristic or
      // with the operation point menu hidden.
      if (mCharacteristic != null && mOperationPointContextMenuVisible)
      {
        mCharacteristic.ClearFixedOperationPoints();
      }
    }

    public void ModificationPointColorChangedReceive(object sender, EventArgs e)
    {
      // The color arrives as the sender and is unboxed, so any sender that is not a boxed Color
      // throws InvalidCastException.
      ModificationPointColor = (Color)sender;
    }

    private void InnerChart_AddSelection(object sender, EventArgs e)
    {
      // The resource text becomes the title of the input dialog in Calculate.
      OnCalculation(CalculationModes.Add, Resources.CalculationModeAdd, false);
    }

    private void InnerChart_DecrementSelection(object sender, EventArgs e)
    {
      // Steps every selected cell down by Increment directly, with no input dialog and no
      // Calculation event.
      CalculateAndSetMPValue(CalculationModes.Subtract, Increment);
    }

    private void InnerChart_DivideSelection(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Divide, Resources.CalculationModeDivide, false);
    }

    private void InnerChart_IncrementSelection(object sender, EventArgs e)
    {
      // Steps every selected cell up by Increment, along the same path as the decrement.
      CalculateAndSetMPValue(CalculationModes.Add, Increment);
    }

    private void InnerChart_MultiplySelection(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Multiply, Resources.CalculationModeMultiply, false);
    }

    private void InnerChart_NewValueSelection(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.New, Resources.CalculationModeNew, false);
    }

    private void InnerChart_PercentSelection(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Percent, Resources.CalculationModePercent, false);
    }

    private void InnerChart_ResetSelectionToReference(object sender, EventArgs e)
    {
      // The Ctrl+R shortcut checks the permission here; the menu path relies on the item being
      // disabled instead.
      if (!mAllowResetToReference)
      {
        return;
      }

      ResetToReference(this, e);
    }

    private void InnerChart_AddOperationPoint(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Add, Resources.CalculationModeAddOperationPoint, true);
    }

    private void InnerChart_DecrementOperationPoint(object sender, EventArgs e)
    {
      // Operation point variant of the decrement. CalculateAndSetOPValue itself returns early
      // while OperationPoint is false.
      CalculateAndSetOPValue(CalculationModes.Subtract, Increment);
    }

    private void InnerChart_DivideOperationPoint(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Divide, Resources.CalculationModeDivideOperationPoint, true);
    }

    private void InnerChart_FixOperationPoint(object sender, EventArgs e)
    {
      // Reuses the menu handler, so the characteristic and visibility checks also apply to the
      // shortcut.
      ContextMenuFixOperationPoint_Click(this, e);
    }

    private void InnerChart_IncrementOperationPoint(object sender, EventArgs e)
    {
      CalculateAndSetOPValue(CalculationModes.Add, Increment);
    }

    private void InnerChart_MultiplyOperationPoint(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Multiply, Resources.CalculationModeMultiplyOperationPoint, true);
    }

    private void InnerChart_NewValueOperationPoint(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.New, Resources.CalculationModeNewOperationPoint, true);
    }

    private void InnerChart_PercentOperationPoint(object sender, EventArgs e)
    {
      OnCalculation(CalculationModes.Percent, Resources.CalculationModePercentOperationPoint, true);
    }

    private void InnerChart_ResetMapToReference(object sender, EventArgs e)
    {
      if (!mAllowResetToReference)
      {
        return;
      }

      // A whole-map reset sends parameterless args, the same as the menu item.
      OnResetValue(new ResetValueEventArgs());
    }

    private void InnerChart_SelectionChanging(object sender, Chart3DSelectionCancelEventArgs e)
    {
      // Layer and new layer are passed as -1, and a missing selection becomes coordinates of -1,
      // so subscribers never get null coordinates.
      var mpchArgs = new ModificationPointChangingEventArgs(-1,
        InnerChart.Selection?.PrimaryX ?? -1, InnerChart.Selection?.PrimaryY ?? -1,
        -1,
        e.Selection?.PrimaryX ?? -1, e.Selection?.PrimaryY ?? -1);
      ModificationPointChanging?.Invoke(this, mpchArgs);
      // A subscriber's Cancel stops the inner chart from moving the selection.
      e.Cancel = mpchArgs.Cancel;
      // Subscriber changes to NewX and NewY redirect the primary cell of the pending selection.
      // The start and end of its range stay as they were.
      if (e.Selection != null)
      {
        e.Selection.PrimaryX = mpchArgs.NewX;
        e.Selection.PrimaryY = mpchArgs.NewY;
      }
    }

    private void InnerChart_SelectionChanged(object sender, EventArgs e)
    {
      ModificationPointChangedEventArgs mpchArgs;

      if (InnerChart.Selection != null)
      {
        // Layer is -1 because this chart has no layers. The range fields let subscribers mirror a
        // multi-cell selection.
        mpchArgs = new ModificationPointChangedEventArgs(-1, InnerChart.Selection.PrimaryX, InnerChart.Selection.PrimaryY);
        mpchArgs.StartX = InnerChart.Selection.StartX;
        mpchArgs.EndX = InnerChart.Selection.EndX;
        mpchArgs.StartY = InnerChart.Selection.StartY;
        mpchArgs.EndY = InnerChart.Selection.EndY;
      }
      else
      {
        mpchArgs = new ModificationPointChangedEventArgs(-1, -1, -1);
      }

      ModificationPointChanged?.Invoke(this, mpchArgs);
    }

    private void InnerChart_ValueChanging(object sender, XamlControls.Chart3DValueChangingEventArgs e)
    {
      OnValueChanging(e);
    }

    private void OnValidatedValueChanging(XamlControls.Chart3DValueChangingEventArgs e)
    {
      // Subscribers see the same PermissionHelper as the limit checks. The NewValue they may have
      // changed is written back to the inner chart's event.
      var mpcArgs = new MapValueChangingEventArgs(e.X, e.Y, e.OldValue, e.NewValue, e.PermissionHelper);
      OnMapChanging(mpcArgs);
      e.Cancel = mpcArgs.Cancel;
      e.NewValue = (double)mpcArgs.NewValue;
    }

    /// <summary>
    /// Example with Minimum 0, Maximum 100, AlarmLow 10 and AlarmHigh 90, old 50 and new 95: the
    /// hard check gives None, the old value is inside the soft range, and the soft check breaks its
    /// maximum and asks. Cancel then rejects the write; otherwise MapChanging sees 95.
    /// </summary>
    private void OnValueChanging(XamlControls.Chart3DValueChangingEventArgs e)
    {
      // Hard limits are checked first. A rejection cancels the write without a soft check and
      // without MapChanging.
      var limitViolated = RaiseLimitViolation(e.X, e.Y, Minimum, Maximum, e.NewValue, e.PermissionHelper, ViolationType.Hard);
      if (limitViolated != ViolationResult.Rejected)
      {
        var oldValue = e.OldValue;
        // If ViolationHelper finds the old value already violating, the soft check is skipped, so
        // editing a cell that is already out of range doesn't ask again.
        var oldHardLimitViolated = ViolationHelper.AlreadySoftLimitViolated(oldValue, Minimum, Maximum, AlarmLow, AlarmHigh);
        if (!oldHardLimitViolated)
        {
          // If the hard check already asked, AskUser is now false, so a soft violation reuses that
          // decision instead of raising a second event.
          limitViolated = RaiseLimitViolation(e.X, e.Y, AlarmLow, AlarmHigh, e.NewValue, e.PermissionHelper, ViolationType.Soft);

          if (limitViolated != ViolationResult.Rejected)
          {
            OnValidatedValueChanging(e);
          }
          else
          {
            e.Cancel = true;
          }

          // Both Accepted and Rejected count as raised. A soft result of None leaves the flag
          // unset even after an accepted hard violation.
          if (limitViolated != ViolationResult.None)
          {
            e.LimitViolationRaised = true;
          }
        }
        else
        {
          // Values that were already violating go straight to MapChanging.
          OnValidatedValueChanging(e);
        }
      }
      else
      {
        e.Cancel = true;
      }
    }

    private void InnerChart_ValueChanged(object sender, XamlControls.Chart3DValueChangedEventArgs e)
    {
      OnValueChanged(e);
    }

    private void OnValueChanged(XamlControls.Chart3DValueChangedEventArgs e)
    {
      // LastEvent is passed through, so subscribers can wait for the final cell of a batch before
      // doing expensive work.
      OnMapChanged(new MapValueChangedEventArgs(e.X, e.Y, e.Value, e.LastEvent));
    }

    private void InnerChart_ViewChanged(object sender, Chart3DEventArgs e)
    {
      // Only named charts share views. The view is stored under this chart's z-axis name and
      // copied to every registered chart whose name matches by ordinal, case-sensitive comparison,
      // including this chart when it is registered.
      if (!string.IsNullOrEmpty(ZAxisName) && SharedViews)
      {
        Views[ZAxisName] = e.View;

        foreach (var chart in Charts)
        {
          if (string.CompareOrdinal(ZAxisName, chart.ZAxisName) == 0)
          {
            chart.InnerChart.ApplyView(e.View);
          }
        }
      }

      // Raised whether or not the view was shared.
      ViewChanged?.Invoke(this, e);
    }

    private void ResetToReference(object sender, EventArgs e)
    {
      // -1 marks the absence of a primary cell, and then nothing is reset.
      if (InnerChart.Selection == null || InnerChart.Selection.PrimaryX == -1 || InnerChart.Selection.PrimaryY == -1)
      {
        return;
      }

      var points = new List<Point>();

      // The bounds are inclusive: StartX 1, EndX 2, StartY 0 and EndY 1 give four points, (1,0),
      // (1,1), (2,0) and (2,1).
      for (var x = InnerChart.Selection.StartX; x <= InnerChart.Selection.EndX; x++)
      {
        for (var y = InnerChart.Selection.StartY; y <= InnerChart.Selection.EndY; y++)
        {
          points.Add(new Point(x, y));
        }
      }

      OnResetValue(new ResetValueEventArgs(points));
    }

    private void ResetMapToReference(object sender, EventArgs e)
    {
      // Unlike the shortcut path, this does not check mAllowResetToReference; GetActionList
      // disables the item instead.
      OnResetValue(new ResetValueEventArgs());
    }

    private void ResetOPToReference(object sender, EventArgs e)
    {
      // Uses the same index range as CalculateAndSetOPValue. OperationPoint isn't checked here;
      // the menu item is disabled while it is off.
      var points = new ResetValueEventArgs();
      for (var x = InnerChart.XAxisOperationPointStartIndex; x <= InnerChart.XAxisOperationPointEndIndex; x++)
      {
        for (var y = InnerChart.YAxisOperationPointStartIndex; y <= InnerChart.YAxisOperationPointEndIndex; y++)
        {
          points.Points.Add(new Point(x, y));
        }
      }

      OnResetValue(points);
    }

    private void OnCalculation(CalculationModes mode, string text, bool operationPoint)
    {
      // Selection calculations need a selection, and operation point calculations need
      // OperationPoint to be on. Otherwise the call ends without a refresh.
      if (!operationPoint && InnerChart.Selection == null)
      {
        return;
      }

      if (operationPoint && !OperationPoint)
      {
        return;
      }

      var handled = false;
      // Calculation subscribers run first. Cancel stops the calculation without a refresh; Handled
      // skips the built-in dialog and calculation but still refreshes.
      if (Calculation != null)
      {
        var e = new CalculationEventArgs(mode);
        Calculation(this, e);
        if (e.Cancel)
        {
          return;
        }

        if (e.Handled)
        {
          handled = true;
        }
      }

      if (!handled)
      {
        Calculate(mode, text, operationPoint);
      }

      // Refreshes after both built-in and subscriber-handled edits.
      Refresh();
    }

    private void Calculate(CalculationModes mode, string text, bool operationPoint)
    {
      // Interpolation always works on the selection and asks for no input value.
      if (mode == CalculationModes.InterpolationX || mode == CalculationModes.InterpolationY)
      {
        Interpolate(mode, InnerChart.Selection);
      }
      else
      {
        double value = double.NaN;
        if (!operationPoint)
        {
          // The dialog starts from the primary selected cell, or from the first cell of the
          // operation point range.
          value = InnerChart.GetValue(InnerChart.Selection.PrimaryX, InnerChart.Selection.PrimaryY);
        }
        else
        {
          value = InnerChart.GetValue(InnerChart.XAxisOperationPointStartIndex, InnerChart.YAxisOperationPointStartIndex);
        }

        // A null result applies nothing. A value goes through the same batch path as the keyboard
        // steps.
        double? result = InputForm.Show(text, ValueObjectTypes.Physical, DecimalPlaces, value, mode);
        if (result.HasValue)
        {
          if (!operationPoint)
          {
            CalculateAndSetMPValue(mode, result.Value);
          }
          else
          {
            CalculateAndSetOPValue(mode, result.Value);
          }
        }
      }
    }

    private void Interpolate(CalculationModes mode, Chart3DSelection selection)
    {
      // Width and height come from inclusive indices: StartX 2 and EndX 5 give a width of 4.
      var rect = new Rectangle(selection.StartX, selection.StartY, selection.EndX - selection.StartX + 1, selection.EndY - selection.StartY + 1);
      // Interpolation runs on a copy, so the live cells keep their values and each SetValue below
      // still gets the real old value.
      var newValues = Value.Clone() as double[,];
      // The bool selects the x direction, and the matching axis points are passed with it.
      Tools.Interpolate(mode == CalculationModes.InterpolationX ? XAxisValue : YAxisValue, mode == CalculationModes.InterpolationX ? true : false, newValues, rect);

      if (newValues == null)
      {
        return;
      }

      // One helper serves the whole batch, so at most one violation event is raised while AskUser
      // stays cleared.
      UserPermissionHelper constrainHelper = new UserPermissionHelper();
      List<(int X, int Y, double OldValue, double NewValue, bool LastEvent, UserPermissionHelper Helper)> actions = new List<(int X, int Y, double OldValue, double NewValue, bool LastEvent, UserPermissionHelper Helper)>();
      // All cells are collected first, so UpdateViolationType has seen every new value before the
      // first SetValue reaches RaiseLimitViolation and its group flags.
      for (int x = selection.StartX; x <= selection.EndX; x++)
      {
        for (int y = selection.StartY; y <= selection.EndY; y++)
        {
          ViolationHelper.UpdateViolationType(Minimum, Maximum, AlarmLow, AlarmHigh, newValues[x, y], constrainHelper, ConstrainValue);
          // With x in the outer loop and y in the inner loop, (EndX, EndY) is the last cell and
          // the only one with LastEvent true.
          var action = (x, y, InnerChart.GetValue(x, y), newValues[x, y], x == selection.EndX && y == selection.EndY, constrainHelper);
          actions.Add(action);
        }
      }

      foreach (var action in actions)
      {
        SetValue(action.X, action.Y, action.OldValue, action.NewValue, action.LastEvent, action.Helper);
      }
    }

    /// <summary>
    /// Clamps to the hard limits: with Minimum 0 and Maximum 100, 120 becomes 100 and -3 becomes 0.
    /// NaN passes through unchanged because both comparisons are false.
    /// </summary>
    private double ConstrainValue(double value)
    {
      if (value < Minimum)
      {
        value = Minimum;
      }
      else if (value > Maximum)
      {
        value = Maximum;
      }

      return value;
    }

    private void SetValue(int x, int y, double oldValue, double newValue, bool lastEvent, UserPermissionHelper helper)
    {
      var mpcArgs = new XamlControls.Chart3DValueChangingEventArgs(x, y, oldValue, newValue, helper);
      // The full pipeline of hard check, soft check and MapChanging runs here, even for values the
      // batch helper already looked at.
      OnValueChanging(mpcArgs);
      if (!mpcArgs.Cancel)
      {
        // After the checks, the inner chart's own constraint is applied to the value, which a
        // subscriber may have changed.
        mpcArgs.NewValue = InnerChart.ConstrainValue(mpcArgs.NewValue);
        var mpchArgs = new XamlControls.Chart3DValueChangedEventArgs(x, y, mpcArgs.NewValue, lastEvent);
        // MapChanged fires before the array element is written, so a subscriber reading Value
        // there still sees the old cell.
        OnValueChanged(mpchArgs);
        // Writes into the array returned by Value, which bypasses the Value setter and its
        // notifications.
        Value[x, y] = mpcArgs.NewValue;
      }
    }

    private void CalculateAndSetMPValue(CalculationModes mode, double modeValue)
    {
      // Keyboard steps can arrive with no selection; then there is nothing to change.
      if (InnerChart.Selection == null)
      {
        return;
      }

      UserPermissionHelper constrainHelper = new UserPermissionHelper();
      List<(int X, int Y, double OldValue, double NewValue, bool LastEvent, UserPermissionHelper Helper)> actions = new List<(int X, int Y, double OldValue, double NewValue, bool LastEvent, UserPermissionHelper Helper)>();
      for (int x = InnerChart.Selection.StartX; x <= InnerChart.Selection.EndX; x++)
      {
        for (int y = InnerChart.Selection.StartY; y <= InnerChart.Selection.EndY; y++)
        {
          var oldValue = InnerChart.GetValue(x, y);
          // Tools.Calculate combines each cell's own old value with the same mode value, so every
          // cell of the selection is changed relative to itself.
          var newValue = Tools.Calculate(oldValue, mode, modeValue);
          ViolationHelper.UpdateViolationType(Minimum, Maximum, AlarmLow, AlarmHigh, newValue, constrainHelper, ConstrainValue);
          // The last-event flag is set only on the bottom-right cell of the inclusive range,
          // matching the loop order.
          var action = (x, y, oldValue, newValue, x == InnerChart.Selection.EndX && y == InnerChart.Selection.EndY, constrainHelper);
          actions.Add(action);
        }
      }

      foreach (var action in actions)
      {
        SetValue(action.X, action.Y, action.OldValue, action.NewValue, action.LastEvent, action.Helper);
      }
    }

    private void CalculateAndSetOPValue(CalculationModes mode, double modeValue)
    {
      // Guards the keyboard step paths, which reach this method without passing through
      // OnCalculation.
      if (!OperationPoint)
      {
        return;
      }

      UserPermissionHelper constrainHelper = new UserPermissionHelper();
      List<(int X, int Y, double OldValue, double NewValue, bool LastEvent, UserPermissionHelper Helper)> actions = new List<(int X, int Y, double OldValue, double NewValue, bool LastEvent, UserPermissionHelper Helper)>();
      // The operation point can cover a range of indices on each axis, and every cell in that
      // rectangle is changed.
      for (int x = InnerChart.XAxisOperationPointStartIndex; x <= InnerChart.XAxisOperationPointEndIndex; x++)
      {
        for (int y = InnerChart.YAxisOperationPointStartIndex; y <= InnerChart.YAxisOperationPointEndIndex; y++)
        {
          var oldValue = InnerChart.GetValue(x, y);
          var newValue = Tools.Calculate(oldValue, mode, modeValue);
          ViolationHelper.UpdateViolationType(Minimum, Maximum, AlarmLow, AlarmHigh, newValue, constrainHelper, ConstrainValue);
          var action = (x, y, oldValue, newValue, x == InnerChart.XAxisOperationPointEndIndex && y == InnerChart.YAxisOperationPointEndIndex, constrainHelper);
          actions.Add(action);
        }
      }

      foreach (var action in actions)
      {
        SetValue(action.X, action.Y, action.OldValue, action.NewValue, action.LastEvent, action.Helper);
      }
    }

    public override void Refresh()
    {
      // Refreshes both the host control and the inner chart.
      base.Refresh();
      InnerChart.Refresh();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void ModificationPointChangedReceive(object sender, ModificationPointChangedEventArgs e)
    {
      // Null args are ignored. Otherwise a clone is changed, so the sender's args stay untouched
      // for other receivers.
      if (e == null)
      {
        return;
      }
      else
      {
        e = e.Clone();
      }

      // Layer -1 means no layer. A layer index replaces Y and its range: Layer 3 with StartLayer 2
      // and EndLayer 4 selects rows 2 to 4, with row 3 as primary.
      if (e.Layer > -1)
      {
        e.Y = e.Layer;
        e.StartY = e.StartLayer;
        e.EndY = e.EndLayer;
      }

      var selection = new Chart3DSelection(e.X, e.Y);
      selection.StartX = e.StartX;
      selection.EndX = e.EndX;
      selection.StartY = e.StartY;
      selection.EndY = e.EndY;
      // Assigns the selection directly, so the inner chart's selection events decide whether
      // ModificationPointChanging and ModificationPointChanged follow.
      InnerChart.Selection = selection;
    }

    public void ZoomIn()
    {
      InnerChart.ZoomIn();
    }

    public void ZoomOut()
    {
      InnerChart.ZoomOut();
    }

    public override void ShowHighlightLayer(Color color)
    {
      // A chart without a parent lets the inner chart draw the highlight itself; otherwise the
      // base control handles it.
      if (Parent == null)
      {
        InnerChart.ShowHighlightLayer(color);
      }
      else
      {
        base.ShowHighlightLayer(color);
      }
    }

    public override void HideHighlightLayer()
    {
      if (Parent == null)
      {
        InnerChart.HideHighlightLayer();
      }
      else
      {
        base.HideHighlightLayer();
      }
    }

    ToolStripItem[] ISupportDynamicActionList.GetActionList()
    {
      // The list is rebuilt on each call, with new separators and with Enabled states taken from
      // the current settings.
      var list = new List<ToolStripItem>();

      // A read-only chart gets an empty list.
      if (!IsReadOnly)
      {
        list.AddRange(TSICalculations);
        if (mOperationPointContextMenuVisible)
        {
          list.Add(new ToolStripSeparator());

          foreach (var tsmi in TSIOPCalculations)
          {
            // Operation point items stay in the list but are disabled while OperationPoint is
            // false.
            tsmi.Enabled = OperationPoint;
          }

          list.AddRange(TSIOPCalculations);

          if (mCharacteristic != null)
          {
            list.Add(new ToolStripSeparator());

            // Fixing needs an active operation point; clearing needs at least one fixed point.
            TSIOPFix.Enabled = OperationPoint;
            list.Add(TSIOPFix);

            TSIOPClearFixed.Enabled = mCharacteristic.FixedOperationPoints.Count > 0;
            list.Add(TSIOPClearFixed);
          }
        }

        if (mResetToReferenceVisible)
        {
          list.Add(new ToolStripSeparator());

          // Reset items are listed whenever the group is visible, but they stay disabled while
          // resetting is not allowed.
          TSIResetToReference.Enabled = mAllowResetToReference;
          list.Add(TSIResetToReference);

          TSIResetMapToReference.Enabled = mAllowResetToReference;
          list.Add(TSIResetMapToReference);

          if (mOperationPointContextMenuVisible)
          {
            TSIOPResetToReference.Enabled = mAllowResetToReference && OperationPoint;
            list.Add(TSIOPResetToReference);
          }
        }

        // Each axis entry is hidden when its state is NotAvailable. The submenu itself is added
        // only when neither axis is NotAvailable.
        TSIHeaderEditX.Visible = XAxisState != AxisStates.NotAvailable;
        TSIHeaderEditY.Visible = YAxisState != AxisStates.NotAvailable;

        if (XAxisState != AxisStates.NotAvailable && YAxisState != AxisStates.NotAvailable)
        {
          list.Add(new ToolStripSeparator());
          list.Add(TSIHeaderEdit[0]);
        }
      }

      return list.ToArray();
    }
  }
}
