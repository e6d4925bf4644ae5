/*
 * Holds a two-dimensional characteristic map and keeps the parent's seven views in step with it: a
 * value grid indexed by an X and a Y breakpoint axis, plus the settings for showing and editing
 * it. Almost every property setter follows one path: return if the value is unchanged, call the
 * parent designer's OnPropertyChanging, store the field, push the value to each non-null view only
 * when this map is the parent's SelectedCharacteristic, then call OnPropertyChanged. InputData and
 * its helpers copy the whole state into all seven views at once, so a map that is not selected
 * reaches its views only through them. Operation point and modification point lines are
 * one-dimensional cuts through the grid, rebuilt by CreateOperationPoint and
 * CreateModificationPoint whenever axes, grid, operation point or neighbor offset change.
 * Reference indicator arrays are recreated to match the array sizes whenever an axis or the grid
 * is assigned.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Ixdalin.Controls
{
  /// <summary>
  /// Map class.
  /// </summary>
  public class Map : CharacteristicInfo
  {
    #region Fields
    /// <summary>
    /// X axis reference indicators.
    /// </summary>
    private ReferenceIndicator[] XAxisReferenceIndicators = null;
    /// <summary>
    /// Y axis reference indicators.
    /// </summary>
    private ReferenceIndicator[] YAxisReferenceIndicators = null;
    /// <summary>
    /// Reference indicators.
    /// </summary>
    private ReferenceIndicator[,] ReferenceIndicators = null;
    /// <summary>
    /// X axis operation point index.
    /// </summary>
    private int XAxisOperationPointIndex;
    /// <summary>
    /// Y axis operation point index.
    /// </summary>
    private int YAxisOperationPointIndex;
    /// <summary>
    /// X axis operation point line.
    /// </summary>
    private double[][] XAxisOperationPointLine = null;
    /// <summary>
    /// Y axis operation point line.
    /// </summary>
    private double[][] YAxisOperationPointLine = null;
    /// <summary>
    /// Modification point.
    /// </summary>
    private ModificationPointChangedEventArgs ModificationPoint = null;

    /// <summary>
    /// X axis modification point line.
    /// </summary>
    private double[][] XAxisModificationPointLine = null;
    /// <summary>
    /// Y axis modification point line.
    /// </summary>
    private double[][] YAxisModificationPointLine = null;

    /// <summary>
    /// Measurement state.
    /// </summary>
    private MeasurementStateTypes mMeasurementStateType = MeasurementStateTypes.Valid;

    /// <summary>
    /// X axis format.
    /// </summary>
    private ValueObjectTypes mXAxisFormat = ValueObjectTypes.Decimal;
    /// <summary>
    /// Y axis format.
    /// </summary>
    private ValueObjectTypes mYAxisFormat = ValueObjectTypes.Decimal;
    /// <summary>
    /// Value format.
    /// </summary>
    private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
    /// <summary>
    /// Value format visible.
    /// </summary>
    private bool mFormatVisible = true;

    /// <summary>
    /// Name of channel.
    /// </summary>
    private string mChannelName = null;
    /// <summary>
    /// Unit of channel.
    /// </summary>
    private string mChannelUnit = null;
    /// <summary>
    /// Name of X-axis.
    /// </summary>
    private string mXAxisName = null;
    /// <summary>
    /// Unit of X-axis.
    /// </summary>
    private string mXAxisUnit = null;
    /// <summary>
    /// Name of Y-axis.
    /// </summary>
    private string mYAxisName = null;
    /// <summary>
    /// Unit of Y-axis.
    /// </summary>
    private string mYAxisUnit = null;

    /// <summary>
    /// Value of X-axis.
    /// </summary>
    private double[] mXAxisValue = null;
    /// <summary>
    /// Actual display string of X-axis.
    /// </summary>
    private string[] mXAxisDisplayValue = null;
    /// <summary>
    /// Verbal string of X-axis.
    /// </summary>
    private string[] mXAxisVerbalValue = null;
    /// <summary>
    /// Value of Y-axis.
    /// </summary>
    private double[] mYAxisValue = null;
    /// <summary>
    /// Actual display string of Y-axis.
    /// </summary>
    private string[] mYAxisDisplayValue = null;
    /// <summary>
    /// Verbal string of Y-axis.
    /// </summary>
    private string[] mYAxisVerbalValue = null;
    /// <summary>
    /// State of X-axis.
    /// </summary>
    private AxisStates mXAxisState;
    /// <summary>
    /// State of Y-axis.
    /// </summary>
    private AxisStates mYAxisState;
    /// <summary>
    /// Value of channel.
    /// </summary>
    private double[,] mValue = null;
    /// <summary>
    /// Actual display string of value.
    /// </summary>
    private string[,] mDisplayValue = null;
    /// <summary>
    /// Verbal string of value.
    /// </summary>
    private string[] mVerbalValue = null;
    /// <summary>
    /// Decimal places of X-axis.
    /// </summary>
    private int mXAxisDecimalPlaces;
    /// <summary>
    /// Decimal places of Y-axis.
    /// </summary>
    private int mYAxisDecimalPlaces;
    /// <summary>
    /// Decimal places of value.
    /// </summary>
    private int mDecimalPlaces;
    /// <summary>
    /// Is read-only.
    /// </summary>
    private bool mIsReadOnly = false;
    /// <summary>
    /// Increment of X-axis.
    /// </summary>
    private double mXAxisIncrement;
    /// <summary>
    /// Increment of Y-axis.
    /// </summary>
    private double mYAxisIncrement;
    /// <summary>
    /// Increment of value.
    /// </summary>
    private double mIncrement;
    /// <summary>
    /// Minimum X-axis.
    /// </summary>
    private double mXAxisMinimum = 0;
    /// <summary>
    /// Minimum Y-axis.
    /// </summary>
    private double mYAxisMinimum = 0;
    /// <summary>
    /// Minimum of value.
    /// </summary>
    private double mMinimum = 0;
    /// <summary>
    /// Minimum color.
    /// </summary>
    private Color mMinimumColor = Color.Red;
    /// <summary>
    /// Maximum X-axis.
    /// </summary>
    private double mXAxisMaximum = 100;
    /// <summary>
    /// Maximum Y-axis.
    /// </summary>
    private double mYAxisMaximum = 100;
    /// <summary>
    /// Maximum of value.
    /// </summary>
    private double mMaximum = 100;
    /// <summary>
    /// Maximum color.
    /// </summary>
    private Color mMaximumColor = Color.Red;
    /// <summary>
    /// Hard limit blinking.
    /// </summary>
    private bool mHardLimitBlinking = true;
    /// <summary>
    /// Scale minimum.
    /// </summary>
    private double mScaleMinimum;
    /// <summary>
    /// Scale maximum.
    /// </summary>
    private double mScaleMaximum = 100;
    /// <summary>
    /// Interval.
    /// </summary>
    private double mInterval = 20;
    /// <summary>
    /// Auto-scale.
    /// </summary>
    private bool mAutoScale = true;
    /// <summary>
    /// Operation point.
    /// </summary>
    private bool mOperationPoint = false;
    /// <summary>
    /// X-axis operation point.
    /// </summary>
    private double mXAxisOperationPoint;
    /// <summary>
    /// Y-axis operation point.
    /// </summary>
    private double mYAxisOperationPoint;
    /// <summary>
    /// Fixed operation points.
    /// </summary>
    private Collection<FixedOperationPoint> mFixedOperationPoints = new Collection<FixedOperationPoint>();
    /// <summary>
    /// Operation point neighbor.
    /// </summary>
    private int mOperationPointNeighborOffset = 1;
    /// <summary>
    /// X-axis alarm low.
    /// </summary>
    private double mXAxisAlarmLow = double.NaN;
    /// <summary>
    /// X-axis alarm low enabled.
    /// </summary>
    private bool mXAxisAlarmLowEnabled = true;
    /// <summary>
    /// Y-axis alarm low.
    /// </summary>
    private double mYAxisAlarmLow = double.NaN;
    /// <summary>
    /// Y-axis alarm low enabled.
    /// </summary>
    private bool mYAxisAlarmLowEnabled = true;
    /// <summary>
    /// Alarm low.
    /// </summary>
    private double mAlarmLow = double.NaN;
    /// <summary>
    /// Alarm low enabled.
    /// </summary>
    private bool mAlarmLowEnabled = true;
    /// <summary>
    /// Alarm low color.
    /// </summary>
    private Color mAlarmLowColor = Color.Yellow;
    /// <summary>
    /// X-axis alarm high.
    /// </summary>
    private double mXAxisAlarmHigh = double.NaN;
    /// <summary>
    /// X-axis alarm high enabled.
    /// </summary>
    private bool mXAxisAlarmHighEnabled = true;
    /// <summary>
    /// Y-axis alarm high.
    /// </summary>
    private double mYAxisAlarmHigh = double.NaN;
    /// <summary>
    /// Y-axis alarm high enabled.
    /// </summary>
    private bool mYAxisAlarmHighEnabled = true;
    /// <summary>
    /// Alarm high.
    /// </summary>
    private double mAlarmHigh = double.NaN;
    /// <summary>
    /// Alarm high enabled.
    /// </summary>
    private bool mAlarmHighEnabled = true;
    /// <summary>
    /// Alarm high color.
    /// </summary>
    private Color mAlarmHighColor = Color.Yellow;
    /// <summary>
    /// Alarm blinking.
    /// </summary>
    private bool mAlarmBlinking = false;
    #endregion

    #region Events
    /// <summary>
    /// Event handler.
    /// </summary>
    public event EventHandler<FormatChangingEventArgs> FormatChanging;
    #endregion

    #region Properties
    #region ChannelInfo Members
    /// <summary>
    /// Gets or sets the name of the channel.
    /// </summary>
    /// <value>
    /// The name of the channel.
    /// </value>
    public override string ChannelName
    {
      get
      {
        return this.mChannelName;
      }
      // The channel is the value dimension, so its name becomes the Z axis name of ChartMap and
      // the Y axis name of each two-dimensional chart: characteristics, both operation point
      // charts and both modification point charts. The data grid gets no channel name from this
      // setter.
      set
      {
        // Plain string comparison, so assigning the same text again, or null while the field is
        // already null, returns without any designer notification or view update.
        if (this.mChannelName != value)
        {
          // The designer is told before the field changes and again after the views are updated;
          // both calls are skipped when there is no parent or the parent has no designer.
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "ChannelName");
          }
          this.mChannelName = value;
          // An unselected map only stores the name; the InputData helpers copy it into the views
          // later, so nothing is lost by skipping them here.
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.ZAxisName = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.YAxisName = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.YAxisName = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.YAxisName = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.YAxisName = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.YAxisName = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "ChannelName");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the unit of the channel.
    /// </summary>
    /// <value>
    /// The unit of the channel.
    /// </value>
    public override string ChannelUnit
    {
      get
      {
        return this.mChannelUnit;
      }
      // Mirrors ChannelName: the unit becomes ChartMap's Z axis unit and the Y axis unit of the
      // five two-dimensional charts, in the same changing, store, push, changed order.
      set
      {
        if (this.mChannelUnit != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "ChannelUnit");
          }
          this.mChannelUnit = value;
          // As for the name, the charts are only updated while this map is the selected
          // characteristic.
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.ZAxisUnit = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.YAxisUnit = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.YAxisUnit = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.YAxisUnit = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.YAxisUnit = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.YAxisUnit = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "ChannelUnit");
          }
        }
      }
    }
    #endregion
    #region XAxisInfo
    /// <summary>
    /// Gets or sets the name of the X-axis.
    /// </summary>
    /// <value>
    /// The name of the X-axis.
    /// </value>
    public string XAxisName
    {
      get
      {
        return this.mXAxisName;
      }
      // The X axis name reaches every view that plots along the map's X axis: ChartMap,
      // ChartCharacteristics, and the X-direction operation and modification point charts. The
      // Y-direction charts are left alone because their horizontal axis is the map's Y axis.
      set
      {
        if (this.mXAxisName != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisName");
          }
          this.mXAxisName = value;
          // Only the selected map writes to the charts; otherwise the name waits for
          // InputDataChart and the related helpers.
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.XAxisName = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.XAxisName = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.XAxisName = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.XAxisName = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisName");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the unit of the X-axis.
    /// </summary>
    /// <value>
    /// The unit of the X-axis.
    /// </value>
    public string XAxisUnit
    {
      get
      {
        return this.mXAxisUnit;
      }
      // Same targets as XAxisName, so the X unit always travels together with the X name to
      // ChartMap, ChartCharacteristics and the two X-direction charts.
      set
      {
        if (this.mXAxisUnit != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisUnit");
          }
          this.mXAxisUnit = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.XAxisUnit = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.XAxisUnit = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.XAxisUnit = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.XAxisUnit = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisUnit");
          }
        }
      }
    }
    #endregion
    #region YAxisInfo
    /// <summary>
    /// Gets or sets the name of the Y-axis.
    /// </summary>
    /// <value>
    /// The name of the Y-axis.
    /// </value>
    public string YAxisName
    {
      get
      {
        return this.mYAxisName;
      }
      // On ChartMap this is the Y axis name, but on the Y-direction operation and modification
      // point charts it is written as their X axis name, because those charts plot the grid along
      // the map's Y axis. ChartCharacteristics is not updated, as it shows one curve per Y index
      // instead of a Y axis.
      set
      {
        if (this.mYAxisName != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisName");
          }
          this.mYAxisName = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.YAxisName = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.XAxisName = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.XAxisName = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisName");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the unit of the Y-axis.
    /// </summary>
    /// <value>
    /// The unit of the Y-axis.
    /// </value>
    public string YAxisUnit
    {
      get
      {
        return this.mYAxisUnit;
      }
      // Same axis swap as YAxisName: ChartMap gets it as the Y unit, the two Y-direction charts as
      // their X unit.
      set
      {
        if (this.mYAxisUnit != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisUnit");
          }
          this.mYAxisUnit = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.YAxisUnit = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.XAxisUnit = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.XAxisUnit = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisUnit");
          }
        }
      }
    }
    #endregion
    #region XAxisValue
    /// <summary>
    /// Gets or sets the value (X-axis).
    /// </summary>
    /// <value>
    /// The value (X-axis).
    /// </value>
    public double[] XAxisValue
    {
      // Returns the stored array itself, so writing into its elements bypasses this setter and
      // reaches no view, indicator or operation point line.
      get
      {
        return this.mXAxisValue;
      }
      // Assigning X breakpoints resizes the X reference indicators and recomputes the operation
      // point, since both depend on how many X values there are and where they lie.
      set
      {
        // This reset runs before the comparison, so even assigning an array equal to the stored
        // one discards every X reference indicator set earlier.
        this.ResetXAxisReferenceIndicators();
        // A null on either side counts as a change, so assigning null twice notifies twice;
        // otherwise elements are compared in order, e.g. a new {0, 10, 30} against a stored {0,
        // 10, 30} is equal and skips the rest of the setter.
        if (value == null || this.mXAxisValue == null || !value.SequenceEqual(this.mXAxisValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisValue");
          }
          // The caller's array is kept by reference, not copied, so later edits to it change this
          // map silently.
          this.mXAxisValue = value;
          // The second reset sizes the indicator array to the new axis, e.g. 5 empty entries for 5
          // breakpoints, or null when the axis was set to null.
          this.ResetXAxisReferenceIndicators();
          // Reruns the cell search for the stored X operation point against the new breakpoints;
          // if it now falls outside every cell, mOperationPoint is cleared inside this call.
          this.CreateOperationPoint();
          // ChartMap, the data grid, ChartCharacteristics and the two X-direction charts all
          // receive this same array reference. The modification point lines are not rebuilt by
          // this setter.
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.XAxisValue = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.XAxisValue = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.XAxisValue = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.XAxisValue = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.XAxisValue = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisValue");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the actual display string (X-axis).
    /// </summary>
    /// <value>
    /// The actual display string (X-axis).
    /// </value>
    public string[] XAxisDisplayValue
    {
      get
      {
        return this.mXAxisDisplayValue;
      }
      // Display strings only matter to the data grid, so it is the only view told; comparison and
      // null handling are the same as for XAxisValue.
      set
      {
        if (value == null || this.mXAxisDisplayValue == null || !value.SequenceEqual(this.mXAxisDisplayValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisDisplayValue");
          }
          // Stored by reference like the numeric axis.
          this.mXAxisDisplayValue = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisDisplayValue = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisDisplayValue");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the verbal string (X-axis).
    /// </summary>
    /// <value>
    /// The verbal string (X-axis).
    /// </value>
    public string[] XAxisVerbalValue
    {
      get
      {
        return this.mXAxisVerbalValue;
      }
      // Same pattern as XAxisDisplayValue: element-wise comparison, null always counts as a
      // change, and only DataGridViewMap receives the strings.
      set
      {
        if (value == null || this.mXAxisVerbalValue == null || !value.SequenceEqual(this.mXAxisVerbalValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisVerbalValue");
          }
          this.mXAxisVerbalValue = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisVerbalValue = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisVerbalValue");
          }
        }
      }
    }
    #endregion
    #region YAxisValue
    /// <summary>
    /// Gets or sets the value (Y-axis).
    /// </summary>
    /// <value>
    /// The value (Y-axis).
    /// </value>
    public double[] YAxisValue
    {
      // Returns the stored array itself, not a copy.
      get
      {
        return this.mYAxisValue;
      }
      // Y counterpart of XAxisValue: the Y reference indicators are reset before and after
      // storing, and the operation point is recomputed because its Y index can move.
      set
      {
        this.ResetYAxisReferenceIndicators();
        // The null test reads the YAxisValue getter, which returns the same field, so a null on
        // either side counts as a change exactly as in the X setter.
        if (value == null || this.YAxisValue == null || !value.SequenceEqual(this.mYAxisValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisValue");
          }
          this.mYAxisValue = value;
          // Sizes the Y indicator array to the new Y axis, or null for a null axis.
          this.ResetYAxisReferenceIndicators();
          this.CreateOperationPoint();
          // On the Y-direction operation and modification charts the Y breakpoints are set as
          // their X axis values, matching the swap in YAxisName. ChartCharacteristics is skipped
          // because its horizontal axis is the map's X axis.
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.YAxisValue = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.YAxisValue = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.XAxisValue = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.XAxisValue = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisValue");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the actual display string (Y-axis).
    /// </summary>
    /// <value>
    /// The actual display string (Y-axis).
    /// </value>
    public string[] YAxisDisplayValue
    {
      get
      {
        return this.mYAxisDisplayValue;
      }
      // Y display strings go only to the data grid; null on either side counts as a change.
      set
      {
        if (value == null || this.mYAxisDisplayValue == null || !value.SequenceEqual(this.mYAxisDisplayValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisDisplayValue");
          }
          this.mYAxisDisplayValue = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisDisplayValue = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisDisplayValue");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the verbal string (Y-axis).
    /// </summary>
    /// <value>
    /// The verbal string (Y-axis).
    /// </value>
    public string[] YAxisVerbalValue
    {
      get
      {
        return this.mYAxisVerbalValue;
      }
      // Same handling as YAxisDisplayValue for the verbal strings of the Y axis.
      set
      {
        if (value == null || this.mYAxisVerbalValue == null || !value.SequenceEqual(this.mYAxisVerbalValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisVerbalValue");
          }
          this.mYAxisVerbalValue = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisVerbalValue = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisVerbalValue");
          }
        }
      }
    }
    #endregion
    #region XAxisState
    /// <summary>
    /// Gets or sets the state (X-axis).
    /// </summary>
    /// <value>
    /// The state (X-axis).
    /// </value>
    public AxisStates XAxisState
    {
      get
      {
        return this.mXAxisState;
      }
      // Written with null-conditional calls, but the order matches the other setters: changing,
      // store, push to the grid and ChartMap when selected, changed. Placing the changed call
      // inside the Parent check has the same effect as a null-conditional on Parent.
      set
      {
        if (this.mXAxisState != value)
        {
          this.Parent?.Designer?.OnPropertyChanging(this, "XAxisState");
          this.mXAxisState = value;
          // Only the grid and ChartMap show axis state; the two-dimensional charts are not updated
          // by this setter.
          if (this.Parent != null)
          {
            if (this.Parent.SelectedCharacteristic == this)
            {
              if (this.Parent.DataGridViewMap != null)
              {
                this.Parent.DataGridViewMap.XAxisState = value;
              }
              if (this.Parent.ChartMap != null)
              {
                this.Parent.ChartMap.XAxisState = value;
              }
            }
            this.Parent.Designer?.OnPropertyChanged(this, "XAxisState");
          }
        }
      }
    }
    #endregion
    #region YAxisState
    /// <summary>
    /// Gets or sets the state (Y-axis).
    /// </summary>
    /// <value>
    /// The state (Y-axis).
    /// </value>
    public AxisStates YAxisState
    {
      get
      {
        return this.mYAxisState;
      }
      // Y counterpart of XAxisState, with the same order and the same two target views.
      set
      {
        if (this.mYAxisState != value)
        {
          this.Parent?.Designer?.OnPropertyChanging(this, "YAxisState");
          this.mYAxisState = value;
          // The changed notification is raised whenever there is a parent with a designer,
          // selected or not.
          if (this.Parent != null)
          {
            if (this.Parent.SelectedCharacteristic == this)
            {
              if (this.Parent.DataGridViewMap != null)
              {
                this.Parent.DataGridViewMap.YAxisState = value;
              }
              if (this.Parent.ChartMap != null)
              {
                this.Parent.ChartMap.YAxisState = value;
              }
            }
            this.Parent.Designer?.OnPropertyChanged(this, "YAxisState");
          }
        }
      }
    }
    #endregion
    #region Value
    /// <summary>
    /// Gets or sets the value.
    /// </summary>
    /// <value>
    /// The value.
    /// </value>
    public double[,] Value
    {
      // Returns the stored grid itself; views only ever receive copies or transposed arrays of it.
      get
      {
        return this.mValue;
      }
      // The grid is indexed [x, y]: dimension 0 runs along the X axis and dimension 1 along the Y
      // axis, which GetValue, IsValueValid and CreateCharacteristicsArray all rely on.
      set
      {
        // Equal only when both grids exist, have the same rank, the same length in each dimension,
        // and the same numbers in row-major order. A null on either side counts as a change, and a
        // 2x3 and a 3x2 grid holding the same six numbers differ on the length test.
        bool equal = this.mValue != null && value != null && mValue.Rank == value.Rank && Enumerable.Range(0, mValue.Rank).All(dimension => mValue.GetLength(dimension) == value.GetLength(dimension)) && this.mValue.Cast<double>().SequenceEqual(value.Cast<double>());
        // Runs before the equality result is used, so every assignment, even of an equal grid,
        // discards all per-cell reference indicators.
        this.ResetReferenceIndicators();
        if (!equal)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "Value");
          }
          // The caller's grid is kept by reference; only the views get separate arrays.
          this.mValue = value;
          // Sizes the indicator grid to the new value grid, e.g. 4x3 indicators for a 4x3 grid, or
          // null for a null grid.
          this.ResetReferenceIndicators();
          // One copy is shared between ChartMap and the data grid, so those two views hold the
          // same array, separate from mValue.
          double[,] duplicatedValue = CharacteristicInfo.CloneDoubleArray(value);
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.Value = duplicatedValue;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.Value = duplicatedValue;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              // ChartCharacteristics gets a transposed jagged array built from the original grid,
              // one curve per Y index.
              this.Parent.ChartCharacteristics.Value = Map.CreateCharacteristicsArray(value);
            }
            // Operation and modification point lines are rebuilt only for the selected map; an
            // unselected map keeps lines computed from its previous grid until
            // CreateOperationPoint or CreateModificationPoint runs again.
            this.CreateOperationPoint();
            this.CreateModificationPoint();
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "Value");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the actual display string.
    /// </summary>
    /// <value>
    /// The actual display string.
    /// </value>
    public string[,] DisplayValue
    {
      get
      {
        return this.mDisplayValue;
      }
      // Same shape-and-content equality test as Value, applied to strings; the display-string grid
      // goes only to DataGridViewMap.
      set
      {
        // As with Value, a null grid on either side counts as a change, so assigning null twice
        // notifies twice.
        bool equal = this.mDisplayValue != null && value != null && mDisplayValue.Rank == value.Rank && Enumerable.Range(0, mDisplayValue.Rank).All(dimension => mDisplayValue.GetLength(dimension) == value.GetLength(dimension)) && this.mDisplayValue.Cast<string>().SequenceEqual(value.Cast<string>());
        if (!equal)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "DisplayValue");
          }
          this.mDisplayValue = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.DisplayValue = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "DisplayValue");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the verbal string.
    /// </summary>
    /// <value>
    /// The verbal string.
    /// </value>
    public string[] VerbalValue
    {
      get
      {
        return this.mVerbalValue;
      }
      // VerbalValue is one-dimensional, unlike DisplayValue, so a plain SequenceEqual is enough; a
      // null on either side counts as a change, and only the data grid is updated.
      set
      {
        if (this.mVerbalValue == null || value == null || !value.SequenceEqual(this.mVerbalValue))
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "VerbalValue");
          }
          this.mVerbalValue = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.VerbalValue = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "VerbalValue");
          }
        }
      }
    }
    #endregion
    #region XAxisDecimalPlaces
    /// <summary>
    /// Gets or sets the decimal places (X-axis).
    /// </summary>
    /// <value>
    /// The decimal places (X-axis).
    /// </value>
    public int XAxisDecimalPlaces
    {
      get
      {
        return this.mXAxisDecimalPlaces;
      }
      // X precision goes to every view that shows X values: ChartMap, the grid,
      // ChartCharacteristics and the two X-direction charts. The setter makes no range check, so
      // any int is stored and forwarded as given.
      set
      {
        if (this.mXAxisDecimalPlaces != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisDecimalPlaces");
          }
          this.mXAxisDecimalPlaces = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.XAxisDecimalPlaces = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.XAxisDecimalPlaces = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.XAxisDecimalPlaces = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.XAxisDecimalPlaces = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.XAxisDecimalPlaces = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisDecimalPlaces");
          }
        }
      }
    }
    #endregion
    #region YAxisDecimalPlaces
    /// <summary>
    /// Gets or sets the decimal places (Y-axis).
    /// </summary>
    /// <value>
    /// The decimal places (Y-axis).
    /// </value>
    public int YAxisDecimalPlaces
    {
      get
      {
        return this.mYAxisDecimalPlaces;
      }
      // On the Y-direction operation and modification charts the Y precision is set as their X
      // axis precision, matching the axis swap used for YAxisName and YAxisValue.
      set
      {
        if (this.mYAxisDecimalPlaces != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisDecimalPlaces");
          }
          this.mYAxisDecimalPlaces = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.YAxisDecimalPlaces = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.YAxisDecimalPlaces = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.XAxisDecimalPlaces = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.XAxisDecimalPlaces = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisDecimalPlaces");
          }
        }
      }
    }
    #endregion
    #region DecimalPlaces
    /// <summary>
    /// Gets or sets the decimal places.
    /// </summary>
    /// <value>
    /// The decimal places.
    /// </value>
    public int DecimalPlaces
    {
      get
      {
        return this.mDecimalPlaces;
      }
      // Value precision applies to all seven views, since each of them shows grid values.
      set
      {
        if (this.mDecimalPlaces != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "DecimalPlaces");
          }
          this.mDecimalPlaces = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.DecimalPlaces = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.DecimalPlaces = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.DecimalPlaces = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.DecimalPlaces = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.DecimalPlaces = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.DecimalPlaces = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.DecimalPlaces = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "DecimalPlaces");
          }
        }
      }
    }
    #endregion
    #region IsReadOnly
    /// <summary>
    /// Gets or sets a value indicating whether this instance is read only.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
    /// </value>
    public bool IsReadOnly
    {
      get
      {
        return this.mIsReadOnly;
      }
      // Only ChartMap and the grid are updated here, the grid through its ReadOnly property.
      // ChartCharacteristics receives the flag only when InputDataChartCharacteristics runs.
      set
      {
        if (this.mIsReadOnly != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "IsReadOnly");
          }
          this.mIsReadOnly = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.IsReadOnly = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.ReadOnly = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "IsReadOnly");
          }
        }
      }
    }
    #endregion
    #region MeasurementStateType
    /// <summary>
    /// Gets or sets the measurement state type.
    /// </summary>
    /// <value>
    /// The measurement state type.
    /// </value>
    public MeasurementStateTypes MeasurementStateType
    {
      get
      {
        return this.mMeasurementStateType;
      }
      // The measurement state is forwarded to all seven views when this map is selected.
      set
      {
        if (this.mMeasurementStateType != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "MeasurementStateType");
          }
          this.mMeasurementStateType = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.MeasurementStateType = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.MeasurementStateType = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.MeasurementStateType = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.MeasurementStateType = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.MeasurementStateType = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.MeasurementStateType = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.MeasurementStateType = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "MeasurementStateType");
          }
        }
      }
    }
    #endregion
    #region Format
    /// <summary>
    /// Gets or sets the X-axis format.
    /// </summary>
    /// <value>
    /// The X-axis format.
    /// </value>
    public ValueObjectTypes XAxisFormat
    {
      get
      {
        return this.mXAxisFormat;
      }
      // Axis formats only affect how the data grid shows X values, so no chart is updated.
      set
      {
        if (this.mXAxisFormat != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisFormat");
          }
          this.mXAxisFormat = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisFormat = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisFormat");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the Y-axis format.
    /// </summary>
    /// <value>
    /// The Y-axis format.
    /// </value>
    public ValueObjectTypes YAxisFormat
    {
      get
      {
        return this.mYAxisFormat;
      }
      // Same as XAxisFormat for the Y axis column of the grid.
      set
      {
        if (this.mYAxisFormat != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisFormat");
          }
          this.mYAxisFormat = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisFormat = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisFormat");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the format.
    /// </summary>
    /// <value>
    /// The format.
    /// </value>
    public ValueObjectTypes Format
    {
      get
      {
        return this.mFormat;
      }
      // Unlike the other setters, a format change first raises FormatChanging; a handler that sets
      // Cancel leaves mFormat unchanged and suppresses both designer notifications and the grid
      // update.
      set
      {
        if (this.mFormat != value)
        {
          // Created with the current format as the first argument and the requested one as the
          // second, before any state changes.
          FormatChangingEventArgs e = new FormatChangingEventArgs(this.mFormat, value);
          this.OnFormatChanging(e);
          // Cancel is read only after every handler has run, so the last handler to set it decides
          // the outcome.
          if (!e.Cancel)
          {
            if (this.Parent != null && this.Parent.Designer != null)
            {
              this.Parent.Designer.OnPropertyChanging(this, "Format");
            }
            this.mFormat = value;
            if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.Format = value;
            }
            if (this.Parent != null && this.Parent.Designer != null)
            {
              this.Parent.Designer.OnPropertyChanged(this, "Format");
            }
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether Format is visible.
    /// </summary>
    /// <value>
    /// <c>true</c> if Format is visible; otherwise, <c>false</c>.
    /// </value>
    public bool FormatVisible
    {
      get
      {
        return this.mFormatVisible;
      }
      // Visibility of the format only concerns the data grid.
      set
      {
        if (this.mFormatVisible != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "FormatVisible");
          }
          this.mFormatVisible = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.FormatVisible = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "FormatVisible");
          }
        }
      }
    }
    #endregion
    #region XAxisIncrement
    /// <summary>
    /// Gets or sets the increment (X-axis).
    /// </summary>
    /// <value>
    /// The increment (X-axis).
    /// </value>
    public double XAxisIncrement
    {
      get
      {
        return this.mXAxisIncrement;
      }
      // Only the data grid uses the X increment, so no chart is updated.
      set
      {
        if (this.mXAxisIncrement != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisIncrement");
          }
          this.mXAxisIncrement = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisIncrement = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisIncrement");
          }
        }
      }
    }
    #endregion
    #region YAxisIncrement
    /// <summary>
    /// Gets or sets the increment (Y-axis).
    /// </summary>
    /// <value>
    /// The increment (Y-axis).
    /// </value>
    public double YAxisIncrement
    {
      get
      {
        return this.mYAxisIncrement;
      }
      // Only the data grid uses the Y increment.
      set
      {
        if (this.mYAxisIncrement != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisIncrement");
          }
          this.mYAxisIncrement = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisIncrement = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisIncrement");
          }
        }
      }
    }
    #endregion
    #region Increment
    /// <summary>
    /// Gets or sets the increment.
    /// </summary>
    /// <value>
    /// The increment.
    /// </value>
    public double Increment
    {
      get
      {
        return this.mIncrement;
      }
      // The value increment goes to ChartMap and the grid; ChartCharacteristics receives it only
      // through InputDataChartCharacteristics.
      set
      {
        if (this.mIncrement != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "Increment");
          }
          this.mIncrement = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.Increment = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.Increment = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "Increment");
          }
        }
      }
    }
    #endregion
    #region AutoScale
    /// <summary>
    /// Gets or sets a value indicating whether [automatic scale].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [automatic scale]; otherwise, <c>false</c>.
    /// </value>
    public bool AutoScale
    {
      get
      {
        return this.mAutoScale;
      }
      // Auto-scaling is forwarded to the six charts; the data grid has no such setting here.
      set
      {
        if (this.mAutoScale != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AutoScale");
          }
          this.mAutoScale = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.AutoScale = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.AutoScale = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.AutoScale = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.AutoScale = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.AutoScale = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.AutoScale = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AutoScale");
          }
        }
      }
    }
    #endregion
    #region AxisMinimum
    /// <summary>
    /// Gets or sets the minimum (X-axis).
    /// </summary>
    /// <value>
    /// The minimum (X-axis).
    /// </value>
    public double XAxisMinimum
    {
      get
      {
        return this.mXAxisMinimum;
      }
      // Axis limits are used only by the data grid, so ChartMap is not told.
      set
      {
        if (this.mXAxisMinimum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisMinimum");
          }
          this.mXAxisMinimum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisMinimum = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisMinimum");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the minimum (Y-axis).
    /// </summary>
    /// <value>
    /// The minimum (Y-axis).
    /// </value>
    public double YAxisMinimum
    {
      get
      {
        return this.mYAxisMinimum;
      }
      // Y axis limit, again forwarded only to the data grid.
      set
      {
        if (this.mYAxisMinimum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisMinimum");
          }
          this.mYAxisMinimum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisMinimum = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisMinimum");
          }
        }
      }
    }
    #endregion
    #region Minimum
    /// <summary>
    /// Gets or sets the minimum.
    /// </summary>
    /// <value>
    /// The minimum.
    /// </value>
    public double Minimum
    {
      get
      {
        return this.mMinimum;
      }
      // The value minimum reaches all seven views. GetValue also returns mMinimum for indices
      // outside the grid, but lines already built keep the old number until they are rebuilt.
      set
      {
        if (this.mMinimum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "Minimum");
          }
          this.mMinimum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.Minimum = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.Minimum = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.Minimum = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.Minimum = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.Minimum = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.Minimum = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.Minimum = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "Minimum");
          }
        }
      }
    }
    #endregion
    #region MinimumColor
    /// <summary>
    /// Gets or sets the color of the minimum.
    /// </summary>
    /// <value>
    /// The color of the minimum.
    /// </value>
    public Color MinimumColor
    {
      get
      {
        return this.mMinimumColor;
      }
      // Colors are grid-only settings.
      set
      {
        if (this.mMinimumColor != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "MinimumColor");
          }
          this.mMinimumColor = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.MinimumColor = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "MinimumColor");
          }
        }
      }
    }
    #endregion
    #region AxisMaximum
    /// <summary>
    /// Gets or sets the maximum (X-axis).
    /// </summary>
    /// <value>
    /// The maximum (X-axis).
    /// </value>
    public double XAxisMaximum
    {
      get
      {
        return this.mXAxisMaximum;
      }
      // Grid-only X axis upper limit.
      set
      {
        if (this.mXAxisMaximum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisMaximum");
          }
          this.mXAxisMaximum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisMaximum = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisMaximum");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the maximum (Y-axis).
    /// </summary>
    /// <value>
    /// The maximum (Y-axis).
    /// </value>
    public double YAxisMaximum
    {
      get
      {
        return this.mYAxisMaximum;
      }
      // Grid-only Y axis upper limit.
      set
      {
        if (this.mYAxisMaximum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisMaximum");
          }
          this.mYAxisMaximum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisMaximum = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisMaximum");
          }
        }
      }
    }
    #endregion
    #region Maximum
    /// <summary>
    /// Gets or sets the maximum.
    /// </summary>
    /// <value>
    /// The maximum.
    /// </value>
    public double Maximum
    {
      get
      {
        return this.mMaximum;
      }
      // The value maximum reaches all seven views when this map is selected.
      set
      {
        if (this.mMaximum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "Maximum");
          }
          this.mMaximum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.Maximum = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.Maximum = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.Maximum = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.Maximum = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.Maximum = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.Maximum = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.Maximum = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "Maximum");
          }
        }
      }
    }
    #endregion
    #region MaximumColor
    /// <summary>
    /// Gets or sets the color of the maximum.
    /// </summary>
    /// <value>
    /// The color of the maximum.
    /// </value>
    public Color MaximumColor
    {
      get
      {
        return this.mMaximumColor;
      }
      // Grid-only color for the maximum.
      set
      {
        if (this.mMaximumColor != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "MaximumColor");
          }
          this.mMaximumColor = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.MaximumColor = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "MaximumColor");
          }
        }
      }
    }
    #endregion
    #region HardLimitBlinking
    /// <summary>
    /// Gets or sets a value indicating whether [hard limit blinking].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [hard limit blinking]; otherwise, <c>false</c>.
    /// </value>
    public bool HardLimitBlinking
    {
      get
      {
        return this.mHardLimitBlinking;
      }
      // Grid-only blinking flag for hard limits.
      set
      {
        if (this.mHardLimitBlinking != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "HardLimitBlinking");
          }
          this.mHardLimitBlinking = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.HardLimitBlinking = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "HardLimitBlinking");
          }
        }
      }
    }
    #endregion
    #region ScaleMinimum
    /// <summary>
    /// Gets or sets the scale minimum.
    /// </summary>
    /// <value>
    /// The scale minimum.
    /// </value>
    public double ScaleMinimum
    {
      get
      {
        return this.mScaleMinimum;
      }
      // Scale settings describe the value axis, which is ChartMap's Z axis and the Y axis of every
      // two-dimensional chart; the data grid has no scale.
      set
      {
        if (this.mScaleMinimum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "ScaleMinimum");
          }
          this.mScaleMinimum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.ZAxisScaleMin = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.YAxisScaleMin = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.YAxisScaleMin = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.YAxisScaleMin = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.YAxisScaleMin = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.YAxisScaleMin = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "ScaleMinimum");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the scale maximum.
    /// </summary>
    /// <value>
    /// The scale maximum.
    /// </value>
    public double ScaleMaximum
    {
      get
      {
        return this.mScaleMaximum;
      }
      // Same targets as ScaleMinimum, writing the upper end of the value scale.
      set
      {
        if (this.mScaleMaximum != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "ScaleMaximum");
          }
          this.mScaleMaximum = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.ZAxisScaleMax = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.YAxisScaleMax = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.YAxisScaleMax = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.YAxisScaleMax = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.YAxisScaleMax = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.YAxisScaleMax = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "ScaleMaximum");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the interval.
    /// </summary>
    /// <value>
    /// The interval.
    /// </value>
    public double Interval
    {
      get
      {
        return this.mInterval;
      }
      // A zero or negative interval is replaced by a tenth of the current scale span: with scale 0
      // to 100 a request of 0 becomes 10, and with -50 to 50 a request of -1 also becomes 10.
      set
      {
        if (value <= 0)
        {
          // Uses the scale limits as they are at this call, so later changes to ScaleMinimum or
          // ScaleMaximum do not recompute the interval; equal limits give 0 and are stored as
          // such.
          value = (this.mScaleMaximum - this.mScaleMinimum) / 10;
        }
        // The comparison uses the replaced value, so requesting 0 when the interval already equals
        // a tenth of the span does nothing.
        if (this.mInterval != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "Interval");
          }
          this.mInterval = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.ZAxisScaleInterval = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.YAxisScaleInterval = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.YAxisScaleInterval = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.YAxisScaleInterval = value;
            }
            if (this.Parent.ChartXAxisModificationPoint != null)
            {
              this.Parent.ChartXAxisModificationPoint.YAxisScaleInterval = value;
            }
            if (this.Parent.ChartYAxisModificationPoint != null)
            {
              this.Parent.ChartYAxisModificationPoint.YAxisScaleInterval = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "Interval");
          }
        }
      }
    }
    #endregion
    #region OperationPoint
    /// <summary>
    /// Gets or sets a value indicating whether [operation point].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [operation point]; otherwise, <c>false</c>.
    /// </value>
    public bool OperationPoint
    {
      get
      {
        return this.mOperationPoint;
      }
      // Switching on recomputes indexes and lines at once. If the stored X or Y position lies
      // outside every axis cell, CreateOperationPoint clears mOperationPoint again, while the
      // views below still receive the value that was passed in.
      set
      {
        if (this.mOperationPoint != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "OperationPoint");
          }
          this.mOperationPoint = value;
          // Runs before the views are updated, so the operation point charts get their new lines
          // from inside the line builders.
          this.CreateOperationPoint();
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.OperationPoint = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.OperationPoint = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              this.Parent.ChartCharacteristics.OperationPoint = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.OperationPoint = value;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              this.Parent.ChartYAxisOperationPoint.OperationPoint = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "OperationPoint");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the operation point position (X-axis).
    /// </summary>
    /// <value>
    /// The operation point position (X-axis).
    /// </value>
    public double XAxisOperationPoint
    {
      // Returns the requested position, not the breakpoint it snapped to; the cell index is kept
      // in a private field.
      get
      {
        return this.mXAxisOperationPoint;
      }
      // Setting a position also switches the operation point on, wrapped in its own OperationPoint
      // changing and changed pair nested inside the XAxisOperationPoint pair, so the designer sees
      // two property changes for one assignment.
      set
      {
        if (this.mXAxisOperationPoint != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisOperationPoint");
          }
          this.mXAxisOperationPoint = value;
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "OperationPoint");
          }
          // Written straight to the field, not through the OperationPoint setter, so no view
          // receives the flag here; CreateOperationPoint may clear it again when the position
          // misses every X cell.
          this.mOperationPoint = true;
          // Recomputes both indexes, so moving X also rebuilds the Y-direction line, which is
          // taken at the new X index.
          this.CreateOperationPoint();
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "OperationPoint");
          }
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            // The parent's SetOperationPointX is called before the individual views are updated.
            this.Parent.SetOperationPointX(value);
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.XAxisOperationPoint = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.XAxisOperationPoint = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              // ChartCharacteristics receives the X position itself, whereas a Y change sends it
              // the Y index as OperationPointLayer.
              this.Parent.ChartCharacteristics.XAxisOperationPoint = value;
            }
            if (this.Parent.ChartXAxisOperationPoint != null)
            {
              this.Parent.ChartXAxisOperationPoint.XAxisOperationPoint = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisOperationPoint");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the operation point position (Y-axis).
    /// </summary>
    /// <value>
    /// The operation point position (Y-axis).
    /// </value>
    public double YAxisOperationPoint
    {
      get
      {
        return this.mYAxisOperationPoint;
      }
      // Y counterpart of XAxisOperationPoint, with the same nested OperationPoint notification and
      // forced switch-on.
      set
      {
        if (this.mYAxisOperationPoint != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisOperationPoint");
          }
          this.mYAxisOperationPoint = value;
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "OperationPoint");
          }
          this.mOperationPoint = true;
          // Recomputes the Y index that ChartCharacteristics needs a few steps later.
          this.CreateOperationPoint();
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "OperationPoint");
          }
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            // The parent's SetOperationPointY is called before the individual views.
            this.Parent.SetOperationPointY(value);
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.YAxisOperationPoint = value;
            }
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.YAxisOperationPoint = value;
            }
            if (this.Parent.ChartCharacteristics != null)
            {
              // ChartCharacteristics draws one curve per Y index, so it gets the index just found,
              // not the position. After a miss on Y the index equals the Y axis length, one past
              // the last curve.
              this.Parent.ChartCharacteristics.OperationPointLayer = this.YAxisOperationPointIndex;
            }
            if (this.Parent.ChartYAxisOperationPoint != null)
            {
              // Y is the horizontal axis of the Y-direction chart, so the Y position is set as its
              // XAxisOperationPoint.
              this.Parent.ChartYAxisOperationPoint.XAxisOperationPoint = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisOperationPoint");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the fixed operation points.
    /// </summary>
    /// <value>
    /// The fixed operation points.
    /// </value>
    public override Collection<FixedOperationPoint> FixedOperationPoints
    {
      // Returns the live collection; adding to it directly does not repaint the grid, unlike
      // FixOperationPoint.
      get
      {
        return this.mFixedOperationPoints;
      }
      // Compared by reference only: the same collection does nothing, and a different collection
      // with equal contents is still stored. No designer notification is raised for this property,
      // and only the data grid is updated.
      set
      {
        if (this.mFixedOperationPoints != value)
        {
          this.mFixedOperationPoints = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.FixedOperationPoints = value;
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the operation point neighbor offset.
    /// </summary>
    /// <value>
    /// The operation point neighbor offset.
    /// </value>
    public int OperationPointNeighborOffset
    {
      get
      {
        return this.mOperationPointNeighborOffset;
      }
      // Offsets below 1 are raised to 1, so 0 or -3 both store 1; the offset is how many rows or
      // columns away the neighbor lines are taken.
      set
      {
        if (value < 1)
        {
          value = 1;
        }
        if (this.mOperationPointNeighborOffset != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "OperationPointNeighborOffset");
          }
          this.mOperationPointNeighborOffset = value;
          // Both kinds of line read the offset, so both are rebuilt; they reach the charts only
          // while this map is selected.
          this.CreateOperationPoint();
          this.CreateModificationPoint();
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "OperationPointNeighborOffset");
          }
        }
      }
    }
    #endregion
    #region AlarmLow
    /// <summary>
    /// Gets or sets the alarm low (X-axis).
    /// </summary>
    /// <value>
    /// The alarm low (X-axis).
    /// </value>
    public double XAxisAlarmLow
    {
      get
      {
        return this.mXAxisAlarmLow;
      }
      // The alarm fields start as NaN, and NaN compares unequal to everything, so assigning NaN
      // while the field is already NaN passes this check and raises both notifications. X axis
      // alarms go only to the data grid.
      set
      {
        if (this.mXAxisAlarmLow != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisAlarmLow");
          }
          this.mXAxisAlarmLow = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisAlarmLow = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisAlarmLow");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether alarm low is enabled (X-axis).
    /// </summary>
    /// <value>
    ///   <c>true</c> if alarm low enabled (X-axis); otherwise, <c>false</c>.
    /// </value>
    public bool XAxisAlarmLowEnabled
    {
      get
      {
        return this.mXAxisAlarmLowEnabled;
      }
      // Enable flag for the X lower alarm, forwarded only to the grid.
      set
      {
        if (this.mXAxisAlarmLowEnabled != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisAlarmLowEnabled");
          }
          this.mXAxisAlarmLowEnabled = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisAlarmLowEnabled = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisAlarmLowEnabled");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the alarm low (Y-axis).
    /// </summary>
    /// <value>
    /// The alarm low (Y-axis).
    /// </value>
    public double YAxisAlarmLow
    {
      get
      {
        return this.mYAxisAlarmLow;
      }
      // Y axis lower alarm; same NaN behavior as XAxisAlarmLow and grid-only.
      set
      {
        if (this.mYAxisAlarmLow != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisAlarmLow");
          }
          this.mYAxisAlarmLow = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisAlarmLow = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisAlarmLow");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether alarm low is enabled (Y-axis).
    /// </summary>
    /// <value>
    ///   <c>true</c> if alarm low enabled (Y-axis); otherwise, <c>false</c>.
    /// </value>
    public bool YAxisAlarmLowEnabled
    {
      get
      {
        return this.mYAxisAlarmLowEnabled;
      }
      // Enable flag for the Y lower alarm, grid-only.
      set
      {
        if (this.mYAxisAlarmLowEnabled != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisAlarmLowEnabled");
          }
          this.mYAxisAlarmLowEnabled = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisAlarmLowEnabled = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisAlarmLowEnabled");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the alarm low.
    /// </summary>
    /// <value>
    /// The alarm low.
    /// </value>
    public double AlarmLow
    {
      get
      {
        return this.mAlarmLow;
      }
      // The value alarm goes to both the grid and ChartMap; ChartCharacteristics receives it only
      // when InputDataChartCharacteristics runs, and the operation and modification charts are not
      // given alarms.
      set
      {
        if (this.mAlarmLow != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmLow");
          }
          this.mAlarmLow = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.AlarmLow = value;
            }
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.AlarmLow = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmLow");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether alarm low is enabled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if alarm low enabled; otherwise, <c>false</c>.
    /// </value>
    public bool AlarmLowEnabled
    {
      get
      {
        return this.mAlarmLowEnabled;
      }
      // Only the grid receives the enable flag; ChartMap gets the limit but not whether it is
      // enabled.
      set
      {
        if (this.mAlarmLowEnabled != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmLowEnabled");
          }
          this.mAlarmLowEnabled = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.AlarmLowEnabled = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmLowEnabled");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the color of the alarm low.
    /// </summary>
    /// <value>
    /// The color of the alarm low.
    /// </value>
    public Color AlarmLowColor
    {
      get
      {
        return this.mAlarmLowColor;
      }
      // Grid-only color for the lower alarm.
      set
      {
        if (this.mAlarmLowColor != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmLowColor");
          }
          this.mAlarmLowColor = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.AlarmLowColor = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmLowColor");
          }
        }
      }
    }
    #endregion
    #region AlarmHigh
    /// <summary>
    /// Gets or sets the alarm high (X-axis).
    /// </summary>
    /// <value>
    /// The alarm high (X-axis).
    /// </value>
    public double XAxisAlarmHigh
    {
      get
      {
        return this.mXAxisAlarmHigh;
      }
      // X axis upper alarm, grid-only, with the same NaN comparison behavior as the lower one.
      set
      {
        if (this.mXAxisAlarmHigh != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisAlarmHigh");
          }
          this.mXAxisAlarmHigh = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisAlarmHigh = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisAlarmHigh");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether alarm high is enabled (X-axis).
    /// </summary>
    /// <value>
    ///   <c>true</c> if alarm high enabled (X-axis); otherwise, <c>false</c>.
    /// </value>
    public bool XAxisAlarmHighEnabled
    {
      get
      {
        return this.mXAxisAlarmHighEnabled;
      }
      // Enable flag for the X upper alarm, grid-only.
      set
      {
        if (this.mXAxisAlarmHighEnabled != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "XAxisAlarmHighEnabled");
          }
          this.mXAxisAlarmHighEnabled = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.XAxisAlarmHighEnabled = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "XAxisAlarmHighEnabled");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the alarm high (Y-axis).
    /// </summary>
    /// <value>
    /// The alarm high (Y-axis).
    /// </value>
    public double YAxisAlarmHigh
    {
      get
      {
        return this.mYAxisAlarmHigh;
      }
      // Y axis upper alarm, grid-only.
      set
      {
        if (this.mYAxisAlarmHigh != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisAlarmHigh");
          }
          this.mYAxisAlarmHigh = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisAlarmHigh = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisAlarmHigh");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether alarm high is enabled (Y-axis).
    /// </summary>
    /// <value>
    ///   <c>true</c> if alarm high enabled (Y-axis); otherwise, <c>false</c>.
    /// </value>
    public bool YAxisAlarmHighEnabled
    {
      get
      {
        return this.mYAxisAlarmHighEnabled;
      }
      // Enable flag for the Y upper alarm, grid-only.
      set
      {
        if (this.mYAxisAlarmHighEnabled != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "YAxisAlarmHighEnabled");
          }
          this.mYAxisAlarmHighEnabled = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.YAxisAlarmHighEnabled = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "YAxisAlarmHighEnabled");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the alarm high.
    /// </summary>
    /// <value>
    /// The alarm high.
    /// </value>
    public double AlarmHigh
    {
      get
      {
        return this.mAlarmHigh;
      }
      // Mirrors AlarmLow: the upper value alarm goes to the grid and ChartMap when this map is
      // selected.
      set
      {
        if (this.mAlarmHigh != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmHigh");
          }
          this.mAlarmHigh = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this)
          {
            if (this.Parent.DataGridViewMap != null)
            {
              this.Parent.DataGridViewMap.AlarmHigh = value;
            }
            if (this.Parent.ChartMap != null)
            {
              this.Parent.ChartMap.AlarmHigh = value;
            }
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmHigh");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether alarm high is enabled.
    /// </summary>
    /// <value>
    ///   <c>true</c> if alarm high enabled; otherwise, <c>false</c>.
    /// </value>
    public bool AlarmHighEnabled
    {
      get
      {
        return this.mAlarmHighEnabled;
      }
      // Grid-only enable flag for the upper value alarm.
      set
      {
        if (this.mAlarmHighEnabled != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmHighEnabled");
          }
          this.mAlarmHighEnabled = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.AlarmHighEnabled = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmHighEnabled");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets the color of the alarm high.
    /// </summary>
    /// <value>
    /// The color of the alarm high.
    /// </value>
    public Color AlarmHighColor
    {
      get
      {
        return this.mAlarmHighColor;
      }
      // Grid-only color for the upper alarm.
      set
      {
        if (this.mAlarmHighColor != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmHighColor");
          }
          this.mAlarmHighColor = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.AlarmHighColor = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmHighColor");
          }
        }
      }
    }
    /// <summary>
    /// Gets or sets a value indicating whether [alarm blinking].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [alarm blinking]; otherwise, <c>false</c>.
    /// </value>
    public bool AlarmBlinking
    {
      get
      {
        return this.mAlarmBlinking;
      }
      // Grid-only blinking flag for alarms, separate from HardLimitBlinking.
      set
      {
        if (this.mAlarmBlinking != value)
        {
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanging(this, "AlarmBlinking");
          }
          this.mAlarmBlinking = value;
          if (this.Parent != null && this.Parent.SelectedCharacteristic == this && this.Parent.DataGridViewMap != null)
          {
            this.Parent.DataGridViewMap.AlarmBlinking = value;
          }
          if (this.Parent != null && this.Parent.Designer != null)
          {
            this.Parent.Designer.OnPropertyChanged(this, "AlarmBlinking");
          }
        }
      }
    }
    #endregion
    #endregion
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="Map" /> class.
    /// </summary>
    /// <param name="channelName">Name of channel.</param>
    /// <param name="channelUnit">Unit of channel.</param>
    public Map(string channelName, string channelUnit)
    {
      // This constructor leaves axes and grid null, so no reference indicators or operation point
      // lines exist until XAxisValue, YAxisValue and Value are set.
      this.mChannelName = channelName;
      this.mChannelUnit = channelUnit;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Map" /> class.
    /// </summary>
    /// <param name="channelName">Name of channel.</param>
    /// <param name="channelUnit">Unit of channel.</param>
    /// <param name="xAxisName">Name of X-axis.</param>
    /// <param name="xAxisUnit">Unit of X-axis.</param>
    /// <param name="yAxisName">Name of Y-axis.</param>
    /// <param name="yAxisUnit">Unit of Y-axis.</param>
    /// <param name="xAxisValue">Value of X-axis</param>
    /// <param name="yAxisValue">Value of Y-axis.</param>
    /// <param name="value">Value of channel.</param>
    /// <param name="isReadOnly">In read-only.</param>
    /// <param name="decimalPlaces">Decimal places.</param>
    public Map(string channelName, string channelUnit, string xAxisName, string xAxisUnit,
      string yAxisName, string yAxisUnit, double[] xAxisValue, double[] yAxisValue, double[,] value,
      bool isReadOnly, int decimalPlaces)
      : this(channelName, channelUnit)
    {
      // Arrays and strings are stored as given, without copying and without the setters, so
      // construction raises no designer notification and updates no view.
      this.mXAxisName = xAxisName;
      this.mXAxisUnit = xAxisUnit;
      this.mYAxisName = yAxisName;
      this.mYAxisUnit = yAxisUnit;
      this.mXAxisValue = xAxisValue;
      this.mYAxisValue = yAxisValue;
      this.mValue = value;
      // Indicator arrays are sized to the arrays just stored: a 4x3 grid gives a 4x3 indicator
      // grid, and a null array gives null.
      this.ResetReferenceIndicators();
      this.ResetXAxisReferenceIndicators();
      this.ResetYAxisReferenceIndicators();

      this.mIsReadOnly = isReadOnly;
      this.mDecimalPlaces = decimalPlaces;
      // mOperationPoint is still false here, so GetOperationPointIndexes returns at once and both
      // operation point lines come out null.
      this.CreateOperationPoint();
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Map" /> class.
    /// </summary>
    /// <param name="channelName">Name of channel.</param>
    /// <param name="channelUnit">Unit of channel.</param>
    /// <param name="xAxisName">Name of X-axis.</param>
    /// <param name="xAxisUnit">Unit of X-axis.</param>
    /// <param name="yAxisName">Name of Y-axis.</param>
    /// <param name="yAxisUnit">Unit of Y-axis.</param>
    /// <param name="xAxisValue">Value of X-axis</param>
    /// <param name="yAxisValue">Value of Y-axis.</param>
    /// <param name="value">Value of channel.</param>
    /// <param name="isReadOnly">In read-only.</param>
    /// <param name="decimalPlaces">Decimal places.</param>
    /// <param name="increment">The increment.</param>
    public Map(string channelName, string channelUnit, string xAxisName, string xAxisUnit,
      string yAxisName, string yAxisUnit, double[] xAxisValue, double[] yAxisValue, double[,] value,
      bool isReadOnly, int decimalPlaces, double increment)
      : this(channelName, channelUnit, xAxisName, xAxisUnit, yAxisName, yAxisUnit, xAxisValue, yAxisValue, value, isReadOnly, decimalPlaces)
    {
      // Written to the field after the chained constructor has finished.
      this.mIncrement = increment;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="Map" /> class.
    /// </summary>
    /// <param name="channelName">Name of channel.</param>
    /// <param name="channelUnit">Unit of channel.</param>
    /// <param name="xAxisName">Name of X-axis.</param>
    /// <param name="xAxisUnit">Unit of X-axis.</param>
    /// <param name="yAxisName">Name of Y-axis.</param>
    /// <param name="yAxisUnit">Unit of Y-axis.</param>
    /// <param name="xAxisValue">Value of X-axis</param>
    /// <param name="yAxisValue">Value of Y-axis.</param>
    /// <param name="value">Value of channel.</param>
    /// <param name="isReadOnly">In read-only.</param>
    /// <param name="decimalPlaces">Decimal places.</param>
    /// <param name="increment">The increment.</param>
    /// <param name="minimum">The minimum.</param>
    /// <param name="maximum">The maximum.</param>
    public Map(string channelName, string channelUnit, string xAxisName, string xAxisUnit,
      string yAxisName, string yAxisUnit, double[] xAxisValue, double[] yAxisValue, double[,] value,
      bool isReadOnly, int decimalPlaces, double increment, double minimum, double maximum)
      : this(channelName, channelUnit, xAxisName, xAxisUnit, yAxisName, yAxisUnit, xAxisValue, yAxisValue, value, isReadOnly, decimalPlaces, increment)
    {
      // Set after the operation point lines were built; that has no effect on them because they
      // are null while the operation point is off.
      this.mMinimum = minimum;
      this.mMaximum = maximum;
    }
    #endregion

    #region Destructor
    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    ///   <c>true</c> to release both managed and unmanaged resources;
    ///   <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      // Adds nothing to the base disposal; this class releases none of the arrays or views it
      // references.
      base.Dispose(disposing);
    }
    #endregion

    #region Methods
    #region Operation Point
    /// <summary>
    /// Creates the operation point.
    /// </summary>
    internal void CreateOperationPoint()
    {
      // Order matters: both line builders read the two index fields, and GetOperationPointIndexes
      // may clear mOperationPoint, which makes both builders produce null lines.
      this.GetOperationPointIndexes();
      this.CreateXAxisOperationPointLine();
      this.CreateYAxisOperationPointLine();
    }
    /// <summary>
    /// Creates the X-axis operation point line.
    /// </summary>
    private void CreateXAxisOperationPointLine()
    {
      // The X-direction line holds the grid values along X at the operation point's Y index. It is
      // cleared first, so when data or the operation point is missing the chart is sent null
      // instead of an old line.
      this.XAxisOperationPointLine = null;
      if (this.mValue != null
        && this.mXAxisValue != null
        && this.mYAxisValue != null
        && this.mOperationPoint)
      {
        double[][] operationPointLine;
        // With the parent's OperationPointNeighbor option the line has three rows: [0] the
        // operation point row, [1] the row offset indices higher in Y and [2] the row offset
        // indices lower. Without it only row [0] exists.
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          operationPointLine
            = new double[3][];
          operationPointLine[1]
            = new double[this.mXAxisValue.Length];
          operationPointLine[2]
            = new double[this.mXAxisValue.Length];
        }
        else
        {
          operationPointLine
            = new double[1][];
        }
        operationPointLine[0]
          = new double[this.mXAxisValue.Length];
        // Example: with 3 X points and Y index 2, row [0] is {v[0,2], v[1,2], v[2,2]}.
        for (int index = 0; index < this.mXAxisValue.Length; index++)
        {
          operationPointLine[0][index]
            = this.GetValue(index, this.YAxisOperationPointIndex);
        }
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          // A higher neighbor past the last Y index is dropped by nulling its row, e.g. 4 Y
          // points, index 3, offset 1: 3 + 1 is not below 4, so row [1] is null.
          if (this.YAxisOperationPointIndex + this.mOperationPointNeighborOffset < this.mYAxisValue.Length)
          {
            for (int index = 0; index < this.mXAxisValue.Length; index++)
            {
              operationPointLine[1][index]
                = this.GetValue(index, this.YAxisOperationPointIndex + this.mOperationPointNeighborOffset);
            }
          }
          else
          {
            operationPointLine[1]
              = null;
          }
          // A lower neighbor below index 0 is nulled the same way, so the array can hold null in
          // slots 1 and 2.
          if (this.YAxisOperationPointIndex - this.mOperationPointNeighborOffset >= 0)
          {
            for (int index = 0; index < this.mXAxisValue.Length; index++)
            {
              operationPointLine[2][index]
                = this.GetValue(index, this.YAxisOperationPointIndex - this.mOperationPointNeighborOffset);
            }
          }
          else
          {
            operationPointLine[2]
              = null;
          }
        }
        // Only assigned on the data path; every other path leaves the null set at the top.
        this.XAxisOperationPointLine = operationPointLine;
      }

      // The chart is updated even with a null line, which clears it. An unselected map keeps the
      // line in the field for InputDataChartXOperationPoint to send later.
      if (this.Parent != null
        && this.Parent.SelectedCharacteristic == this
        && this.Parent.ChartXAxisOperationPoint != null)
      {
        this.Parent.ChartXAxisOperationPoint.Value
          = this.XAxisOperationPointLine;
      }
    }
    /// <summary>
    /// Creates the Y-axis operation point line.
    /// </summary>
    private void CreateYAxisOperationPointLine()
    {
      // Y-direction counterpart: grid values along Y at the operation point's X index, cleared
      // first for the same reason as the X line.
      this.YAxisOperationPointLine = null;
      if (this.mValue != null
        && this.mXAxisValue != null
        && this.mYAxisValue != null
        && this.mOperationPoint)
      {
        double[][] operationPointLine;
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          operationPointLine
            = new double[3][];
          operationPointLine[1]
            = new double[this.mYAxisValue.Length];
          operationPointLine[2]
            = new double[this.mYAxisValue.Length];
        }
        else
        {
          operationPointLine
            = new double[1][];
        }
        operationPointLine[0]
          = new double[this.mYAxisValue.Length];
        // Example: with 4 Y points and X index 1, row [0] is {v[1,0], v[1,1], v[1,2], v[1,3]}.
        for (int index = 0; index < this.mYAxisValue.Length; index++)
        {
          operationPointLine[0][index]
            = this.GetValue(this.XAxisOperationPointIndex, index);
        }
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          // Slot order differs from the X line: here [1] holds the column offset below (X index
          // minus offset) and [2] the column offset above.
          if (this.XAxisOperationPointIndex - this.mOperationPointNeighborOffset >= 0)
          {
            for (int index = 0; index < this.mYAxisValue.Length; index++)
            {
              operationPointLine[1][index]
                = this.GetValue(this.XAxisOperationPointIndex - this.mOperationPointNeighborOffset, index);
            }
          }
          else
          {
            operationPointLine[1]
              = null;
          }
          // Example: 5 X points, index 4, offset 2: 4 + 2 is not below 5, so slot [2] is null,
          // while slot [1] takes column 2.
          if (this.XAxisOperationPointIndex + this.mOperationPointNeighborOffset < this.mXAxisValue.Length)
          {
            for (int index = 0; index < this.mYAxisValue.Length; index++)
            {
              operationPointLine[2][index]
                = this.GetValue(this.XAxisOperationPointIndex + this.mOperationPointNeighborOffset, index);
            }
          }
          else
          {
            operationPointLine[2]
              = null;
          }
        }
        this.YAxisOperationPointLine = operationPointLine;
      }

      // Sent to the Y-direction chart only for the selected map, even when null.
      if (this.Parent != null
        && this.Parent.SelectedCharacteristic == this
        && this.Parent.ChartYAxisOperationPoint != null)
      {
        this.Parent.ChartYAxisOperationPoint.Value
          = this.YAxisOperationPointLine;
      }
    }
    /// <summary>
    /// Gets the operation point indexes.
    /// </summary>
    private void GetOperationPointIndexes()
    {
      // Does nothing without data or with the operation point off, so the index fields keep
      // whatever they held after the last search.
      if (this.mValue == null
        || this.mXAxisValue == null
        || this.mYAxisValue == null
        || !this.mOperationPoint)
      {
        return;
      }
      // Each breakpoint owns a cell from the midpoint with its left neighbor to the midpoint with
      // its right neighbor; at the ends the inner half-gap is mirrored outward. Example: X = {0,
      // 10, 30} gives cells [-5, 5], [5, 20] and [20, 40], so an X operation point of 18 selects
      // index 1.
      bool hit = false;
      // The index field itself is the loop variable, so after a miss it is left equal to the axis
      // length, one past the last valid index.
      for (this.XAxisOperationPointIndex = 0; this.XAxisOperationPointIndex < this.mXAxisValue.Length; this.XAxisOperationPointIndex++)
      {
        double lower, upper;
        double center = this.mXAxisValue[this.XAxisOperationPointIndex];
        if (this.XAxisOperationPointIndex == 0)
        {
          // The first point borrows its lower half-gap from the gap to the next point; because
          // neighbors are read, each axis needs at least two breakpoints.
          lower = (this.mXAxisValue[this.XAxisOperationPointIndex + 1] - center) / 2;
        }
        else
        {
          lower = (center - this.mXAxisValue[this.XAxisOperationPointIndex - 1]) / 2;
        }
        // The half-gap becomes an absolute bound; the cells only tile the axis when the
        // breakpoints ascend.
        lower = center - lower;
        if (this.XAxisOperationPointIndex == this.mXAxisValue.Length - 1)
        {
          // The last point borrows its upper half-gap from the gap to the previous point, e.g. 30
          // in the example gets upper bound 30 + 10 = 40.
          upper = (center - this.mXAxisValue[this.XAxisOperationPointIndex - 1]) / 2;
        }
        else
        {
          upper = (this.mXAxisValue[this.XAxisOperationPointIndex + 1] - center) / 2;
        }
        upper = center + upper;
        // Both bounds are inclusive and the loop stops at the first hit, so a point exactly on a
        // shared midpoint, such as 5 in the example, goes to the lower index.
        if (lower <= this.mXAxisOperationPoint && this.mXAxisOperationPoint <= upper)
        {
          hit = true;
          break;
        }
      }
      // A miss switches the operation point off without notification or view update, and the Y
      // search is skipped, so YAxisOperationPointIndex keeps its earlier value.
      if (!hit)
      {
        this.mOperationPoint = false;
        return;
      }

      // Same cell search along Y. Example: Y = {100, 200} gives cells [50, 150] and [150, 250]; a
      // Y operation point of 260 misses both and the operation point is switched off.
      hit = false;
      for (this.YAxisOperationPointIndex = 0; this.YAxisOperationPointIndex < this.mYAxisValue.Length; this.YAxisOperationPointIndex++)
      {
        double lower, upper;
        double center = this.mYAxisValue[this.YAxisOperationPointIndex];
        if (this.YAxisOperationPointIndex == 0)
        {
          lower = (this.mYAxisValue[this.YAxisOperationPointIndex + 1] - center) / 2;
        }
        else
        {
          lower = (center - this.mYAxisValue[this.YAxisOperationPointIndex - 1]) / 2;
        }
        lower = center - lower;
        if (this.YAxisOperationPointIndex == this.mYAxisValue.Length - 1)
        {
          upper = (center - this.mYAxisValue[this.YAxisOperationPointIndex - 1]) / 2;
        }
        else
        {
          upper = (this.mYAxisValue[this.YAxisOperationPointIndex + 1] - center) / 2;
        }
        upper = center + upper;
        if (lower <= this.mYAxisOperationPoint && this.mYAxisOperationPoint <= upper)
        {
          hit = true;
          break;
        }
      }
      // As with X, a miss leaves the index at the Y axis length and clears mOperationPoint
      // quietly.
      if (!hit)
      {
        this.mOperationPoint = false;
        return;
      }
    }
    /// <summary>
    /// Gets the value.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <returns>Value.</returns>
    private double GetValue(int x, int y)
    {
      // Returns the grid value at [x, y], or mMinimum when either index is outside the grid, so
      // lines built from axes longer than the grid show the minimum for the extra points. Example:
      // with a 3x2 grid, GetValue(3, 0) returns Minimum.
      if (this.IsValueValid(x, y))
      {
        return this.mValue[x, y];
      }
      else
      {
        return this.mMinimum;
      }
    }
    /// <summary>
    /// Determines whether [is value valid] [the specified x].
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <returns>
    /// 	<c>true</c> if [is value valid] [the specified x]; otherwise, <c>false</c>.
    /// </returns>
    private bool IsValueValid(int x, int y)
    {
      // Checks x against dimension 0 and y against dimension 1; mValue must not be null, which
      // each caller in this class checks before building a line.
      if (x < 0 || this.mValue.GetLength(0) <= x)
      {
        return false;
      }
      if (y < 0 || this.mValue.GetLength(1) <= y)
      {
        return false;
      }
      // Both indices lie inside the grid, so the direct read in GetValue cannot go out of range.
      return true;
    }
    #endregion

    #region Modification Point
    /// <summary>
    /// Creates the modification point.
    /// </summary>
    /// <param name="e">The <see cref="ModificationPointChangedEventArgs"/> instance containing the event data.</param>
    internal void CreateModificationPoint(ModificationPointChangedEventArgs e)
    {
      // Keeps the event args and rebuilds both modification lines; because the args stay
      // referenced, later rebuilds from Value or the neighbor offset reuse the same cell.
      this.ModificationPoint = e;
      this.CreateModificationPoint();
    }
    /// <summary>
    /// Creates the modification point.
    /// </summary>
    internal void CreateModificationPoint()
    {
      // The two lines are independent, each reading only ModificationPoint, the axes and the grid.
      this.CreateXAxisModificationPointLine();
      this.CreateYAxisModificationPointLine();
    }
    /// <summary>
    /// Creates the X-axis modification point line.
    /// </summary>
    private void CreateXAxisModificationPointLine()
    {
      // Same layout as the X operation point line, but the Y row comes straight from
      // ModificationPoint.Y, a cell index rather than a position, so no cell search is needed.
      // Neighbor rows follow the same OperationPointNeighbor option and offset.
      this.XAxisModificationPointLine = null;
      if (this.mValue != null
        && this.mXAxisValue != null
        && this.mYAxisValue != null
        && this.ModificationPoint != null)
      {
        double[][] modificationPointLine;
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          modificationPointLine
            = new double[3][];
          modificationPointLine[1]
            = new double[this.mXAxisValue.Length];
          modificationPointLine[2]
            = new double[this.mXAxisValue.Length];
        }
        else
        {
          modificationPointLine
            = new double[1][];
        }
        modificationPointLine[0]
          = new double[this.mXAxisValue.Length];
        // If ModificationPoint.Y lies outside the grid, GetValue gives Minimum for every point of
        // row [0].
        for (int index = 0; index < this.mXAxisValue.Length; index++)
        {
          modificationPointLine[0][index]
            = this.GetValue(index, this.ModificationPoint.Y);
        }
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          // Row [1] is the row offset indices higher, nulled when it would pass the last Y index.
          if (this.ModificationPoint.Y + this.mOperationPointNeighborOffset < this.mYAxisValue.Length)
          {
            for (int index = 0; index < this.mXAxisValue.Length; index++)
            {
              modificationPointLine[1][index]
                = this.GetValue(index, this.ModificationPoint.Y + this.mOperationPointNeighborOffset);
            }
          }
          else
          {
            modificationPointLine[1]
              = null;
          }
          // Row [2] is the row offset indices lower, nulled when it would fall below index 0.
          if (this.ModificationPoint.Y - this.mOperationPointNeighborOffset >= 0)
          {
            for (int index = 0; index < this.mXAxisValue.Length; index++)
            {
              modificationPointLine[2][index]
                = this.GetValue(index, this.ModificationPoint.Y - this.mOperationPointNeighborOffset);
            }
          }
          else
          {
            modificationPointLine[2]
              = null;
          }
        }
        this.XAxisModificationPointLine
          = modificationPointLine;
      }

      // The chart receives the line, null included, only while this map is selected.
      if (this.Parent != null
        && this.Parent.SelectedCharacteristic == this
        && this.Parent.ChartXAxisModificationPoint != null)
      {
        this.Parent.ChartXAxisModificationPoint.Value
          = this.XAxisModificationPointLine;
        // Then the chart is given the cell along its own axis: ModificationPoint.X, with 0 as the
        // second coordinate.
        if (this.ModificationPoint != null)
        {
          this.Parent.ChartXAxisModificationPoint.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(this.ModificationPoint.X, 0));
        }
      }
    }
    /// <summary>
    /// Creates the Y-axis modification point line.
    /// </summary>
    private void CreateYAxisModificationPointLine()
    {
      // Y-direction counterpart, taking the column at ModificationPoint.X.
      this.YAxisModificationPointLine = null;
      if (this.mValue != null
        && this.mXAxisValue != null
        && this.mYAxisValue != null
        && this.ModificationPoint != null)
      {
        double[][] modificationPointLine;
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          modificationPointLine
            = new double[3][];
          modificationPointLine[1]
            = new double[this.mYAxisValue.Length];
          modificationPointLine[2]
            = new double[this.mYAxisValue.Length];
        }
        else
        {
          modificationPointLine
            = new double[1][];
        }
        modificationPointLine[0]
          = new double[this.mYAxisValue.Length];
        for (int index = 0; index < this.mYAxisValue.Length; index++)
        {
          modificationPointLine[0][index]
            = this.GetValue(this.ModificationPoint.X, index);
        }
        if (this.Parent != null && this.Parent.OperationPointNeighbor)
        {
          // Slot order matches the Y operation point line: [1] is the column below, [2] the column
          // above.
          if (this.ModificationPoint.X - this.mOperationPointNeighborOffset >= 0)
          {
            for (int index = 0; index < this.mYAxisValue.Length; index++)
            {
              modificationPointLine[1][index]
                = this.GetValue(this.ModificationPoint.X - this.mOperationPointNeighborOffset, index);
            }
          }
          else
          {
            modificationPointLine[1]
              = null;
          }
          if (this.ModificationPoint.X + this.mOperationPointNeighborOffset < this.mXAxisValue.Length)
          {
            for (int index = 0; index < this.mYAxisValue.Length; index++)
            {
              modificationPointLine[2][index]
                = this.GetValue(this.ModificationPoint.X + this.mOperationPointNeighborOffset, index);
            }
          }
          else
          {
            modificationPointLine[2]
              = null;
          }
        }
        this.YAxisModificationPointLine
          = modificationPointLine;
      }

      // Same selected-only push as the X line.
      if (this.Parent != null
        && this.Parent.SelectedCharacteristic == this
        && this.Parent.ChartYAxisModificationPoint != null)
      {
        this.Parent.ChartYAxisModificationPoint.Value
          = this.YAxisModificationPointLine;
        if (this.ModificationPoint != null)
        {
          // On the Y-direction chart Y is the horizontal axis, so ModificationPoint.Y is passed as
          // its first coordinate.
          this.Parent.ChartYAxisModificationPoint.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(this.ModificationPoint.Y, 0));
        }
      }
    }
    #endregion

    /// <summary>
    /// Creates the characteristics array.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns>Array.</returns>
    private static double[][] CreateCharacteristicsArray(double[,] value)
    {
      // Transposes the [x, y] grid into a jagged array indexed [y][x]: one curve per Y index, each
      // with one value per X index. A null grid gives null.
      if (value == null)
      {
        return null;
      }
      // Example: a grid with 3 X and 2 Y points gives 2 arrays of 3 values each.
      double[][] characteristics = new double[value.GetLength(1)][];
      for (int y = 0; y < value.GetLength(1); y++)
      {
        characteristics[y] = new double[value.GetLength(0)];
        for (int x = 0; x < value.GetLength(0); x++)
        {
          // So characteristics[1][2] holds value[2, 1]; the result is a new array that does not
          // share storage with the grid.
          characteristics[y][x] = value[x, y];
        }
      }
      return characteristics;
    }
    /// <summary>
    /// Inputs the data.
    /// </summary>
    internal void InputData()
    {
      // Loads this map into all seven views, each helper skipping a missing parent or view. The
      // modification charts first receive the stored modification lines, then the final call
      // resets the modification point to cell (0, 0) and rebuilds those lines, sending them when
      // this map is selected.
      this.InputDataChart();
      this.InputDataDataGridView();
      this.InputDataChartCharacteristics();
      this.InputDataChartXOperationPoint();
      this.InputDataChartYOperationPoint();
      this.InputDataChartXModificationPoint();
      this.InputDataChartYModificationPoint();
      // Resets the modification point, so any cell chosen before InputData is forgotten.
      this.CreateModificationPoint(new ModificationPointChangedEventArgs(0, 0));
    }
    /// <summary>
    /// Inputs the data (Chart).
    /// </summary>
    internal void InputDataChart()
    {
      // The chart's axes and grid are cleared first, so the following settings are applied while
      // it holds no data from a previous characteristic.
      if (this.Parent != null && this.Parent.ChartMap != null)
      {
        this.Parent.ChartMap.XAxisValue = null;
        this.Parent.ChartMap.YAxisValue = null;
        this.Parent.ChartMap.Value = null;

        // Links the chart back to this map; settings follow, and the data arrives last.
        this.Parent.ChartMap.Characteristic = this;
        this.Parent.ChartMap.AutoScale = this.mAutoScale;
        this.Parent.ChartMap.XAxisName = this.mXAxisName;
        this.Parent.ChartMap.XAxisUnit = this.mXAxisUnit;
        this.Parent.ChartMap.YAxisName = this.mYAxisName;
        this.Parent.ChartMap.YAxisUnit = this.mYAxisUnit;
        this.Parent.ChartMap.XAxisState = this.mXAxisState;
        this.Parent.ChartMap.YAxisState = this.mYAxisState;
        // The channel is the chart's Z axis, matching the ChannelName setter.
        this.Parent.ChartMap.ZAxisName = this.mChannelName;
        this.Parent.ChartMap.ZAxisUnit = this.mChannelUnit;
        this.Parent.ChartMap.Minimum = this.mMinimum;
        this.Parent.ChartMap.Maximum = this.mMaximum;
        this.Parent.ChartMap.AlarmLow = this.mAlarmLow;
        this.Parent.ChartMap.AlarmHigh = this.mAlarmHigh;
        this.Parent.ChartMap.ZAxisScaleMin = this.mScaleMinimum;
        this.Parent.ChartMap.ZAxisScaleMax = this.mScaleMaximum;
        this.Parent.ChartMap.ZAxisScaleInterval = this.mInterval;
        this.Parent.ChartMap.XAxisDecimalPlaces = this.mXAxisDecimalPlaces;
        this.Parent.ChartMap.YAxisDecimalPlaces = this.mYAxisDecimalPlaces;
        this.Parent.ChartMap.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.ChartMap.Increment = this.mIncrement;
        this.Parent.ChartMap.IsReadOnly = this.mIsReadOnly;
        this.Parent.ChartMap.MeasurementStateType = this.mMeasurementStateType;
        this.Parent.ChartMap.OperationPoint = this.mOperationPoint;
        this.Parent.ChartMap.XAxisOperationPoint = this.mXAxisOperationPoint;
        this.Parent.ChartMap.YAxisOperationPoint = this.mYAxisOperationPoint;

        // Axes and grid are set after all settings; the grid is a copy, so the chart does not hold
        // mValue itself.
        this.Parent.ChartMap.XAxisValue = this.mXAxisValue;
        this.Parent.ChartMap.YAxisValue = this.mYAxisValue;
        this.Parent.ChartMap.Value = CharacteristicInfo.CloneDoubleArray(this.mValue);
        // Places the chart's modification marker at cell (0, 0), matching the reset at the end of
        // InputData.
        this.Parent.ChartMap.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Inputs the data (DataGridView).
    /// </summary>
    internal void InputDataDataGridView()
    {
      // Same clear, configure, then load order as InputDataChart, with the grid's larger set of
      // settings: alarm limits and flags, formats, increments, axis limits, colors and fixed
      // operation points.
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.XAxisValue = null;
        this.Parent.DataGridViewMap.YAxisValue = null;
        this.Parent.DataGridViewMap.Value = null;

        this.Parent.DataGridViewMap.XAxisAlarmLow = this.mXAxisAlarmLow;
        this.Parent.DataGridViewMap.XAxisAlarmLowEnabled = this.mXAxisAlarmLowEnabled;
        this.Parent.DataGridViewMap.YAxisAlarmLow = this.mYAxisAlarmLow;
        this.Parent.DataGridViewMap.YAxisAlarmLowEnabled = this.mYAxisAlarmLowEnabled;
        this.Parent.DataGridViewMap.AlarmLow = this.mAlarmLow;
        this.Parent.DataGridViewMap.AlarmLowEnabled = this.mAlarmLowEnabled;
        this.Parent.DataGridViewMap.AlarmLowColor = this.mAlarmLowColor;
        this.Parent.DataGridViewMap.XAxisAlarmHigh = this.mXAxisAlarmHigh;
        this.Parent.DataGridViewMap.XAxisAlarmHighEnabled = this.mXAxisAlarmHighEnabled;
        this.Parent.DataGridViewMap.YAxisAlarmHigh = this.mYAxisAlarmHigh;
        this.Parent.DataGridViewMap.YAxisAlarmHighEnabled = this.mYAxisAlarmHighEnabled;
        this.Parent.DataGridViewMap.AlarmHigh = this.mAlarmHigh;
        this.Parent.DataGridViewMap.AlarmHighEnabled = this.mAlarmHighEnabled;
        this.Parent.DataGridViewMap.AlarmHighColor = this.mAlarmHighColor;
        this.Parent.DataGridViewMap.AlarmBlinking = this.mAlarmBlinking;

        this.Parent.DataGridViewMap.XAxisState = this.mXAxisState;
        this.Parent.DataGridViewMap.YAxisState = this.mYAxisState;

        // Indicator arrays are handed over as they are, not copied.
        this.Parent.DataGridViewMap.XAxisReferenceIndicators = this.XAxisReferenceIndicators;
        this.Parent.DataGridViewMap.YAxisReferenceIndicators = this.YAxisReferenceIndicators;
        this.Parent.DataGridViewMap.ReferenceIndicators = this.ReferenceIndicators;
        this.Parent.DataGridViewMap.XAxisDecimalPlaces = this.mXAxisDecimalPlaces;
        this.Parent.DataGridViewMap.YAxisDecimalPlaces = this.mYAxisDecimalPlaces;
        this.Parent.DataGridViewMap.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.DataGridViewMap.XAxisFormat = this.mXAxisFormat;
        this.Parent.DataGridViewMap.YAxisFormat = this.mYAxisFormat;
        this.Parent.DataGridViewMap.Format = this.mFormat;
        this.Parent.DataGridViewMap.FormatVisible = this.mFormatVisible;
        this.Parent.DataGridViewMap.HardLimitBlinking = this.mHardLimitBlinking;
        this.Parent.DataGridViewMap.XAxisIncrement = this.mXAxisIncrement;
        this.Parent.DataGridViewMap.YAxisIncrement = this.mYAxisIncrement;
        this.Parent.DataGridViewMap.Increment = this.mIncrement;
        this.Parent.DataGridViewMap.MeasurementStateType = this.mMeasurementStateType;
        this.Parent.DataGridViewMap.XAxisMinimum = this.mXAxisMinimum;
        this.Parent.DataGridViewMap.YAxisMinimum = this.mYAxisMinimum;
        this.Parent.DataGridViewMap.Minimum = this.mMinimum;
        this.Parent.DataGridViewMap.MinimumColor = this.mMinimumColor;
        this.Parent.DataGridViewMap.XAxisMaximum = this.mXAxisMaximum;
        this.Parent.DataGridViewMap.YAxisMaximum = this.mYAxisMaximum;
        this.Parent.DataGridViewMap.Maximum = this.mMaximum;
        this.Parent.DataGridViewMap.MaximumColor = this.mMaximumColor;
        this.Parent.DataGridViewMap.OperationPoint = this.mOperationPoint;
        this.Parent.DataGridViewMap.XAxisOperationPoint = this.mXAxisOperationPoint;
        this.Parent.DataGridViewMap.YAxisOperationPoint = this.mYAxisOperationPoint;
        // The collection object is passed, not a copy; FixOperationPoint and
        // ClearFixedOperationPoints change that same object and then only invalidate the grid.
        this.Parent.DataGridViewMap.FixedOperationPoints = this.mFixedOperationPoints;
        // The grid's own ReadOnly property carries the map's read-only flag.
        this.Parent.DataGridViewMap.ReadOnly = this.mIsReadOnly;

        // Axes, strings and grid come after every setting; the numeric grid is copied, the string
        // arrays are not.
        this.Parent.DataGridViewMap.XAxisValue = this.mXAxisValue;
        this.Parent.DataGridViewMap.YAxisValue = this.mYAxisValue;
        this.Parent.DataGridViewMap.XAxisDisplayValue = this.mXAxisDisplayValue;
        this.Parent.DataGridViewMap.YAxisDisplayValue = this.mYAxisDisplayValue;
        this.Parent.DataGridViewMap.XAxisVerbalValue = this.mXAxisVerbalValue;
        this.Parent.DataGridViewMap.YAxisVerbalValue = this.mYAxisVerbalValue;
        this.Parent.DataGridViewMap.Value = CharacteristicInfo.CloneDoubleArray(this.mValue);
        this.Parent.DataGridViewMap.DisplayValue = this.mDisplayValue;
        this.Parent.DataGridViewMap.VerbalValue = this.mVerbalValue;
        // Places the grid's modification marker at cell (0, 0).
        this.Parent.DataGridViewMap.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Inputs the data (ChartCharacteristics).
    /// </summary>
    internal void InputDataChartCharacteristics()
    {
      // Loads the curve chart: its X axis is the map's X axis and the channel becomes its Y axis;
      // the map's Y axis appears only as the curve index.
      if (this.Parent != null && this.Parent.ChartCharacteristics != null)
      {
        this.Parent.ChartCharacteristics.XAxisValue = null;
        this.Parent.ChartCharacteristics.Value = null;

        this.Parent.ChartCharacteristics.Characteristic = this;
        this.Parent.ChartCharacteristics.AutoScale = this.mAutoScale;
        this.Parent.ChartCharacteristics.XAxisName = this.mXAxisName;
        this.Parent.ChartCharacteristics.XAxisUnit = this.mXAxisUnit;
        this.Parent.ChartCharacteristics.YAxisName = this.mChannelName;
        this.Parent.ChartCharacteristics.YAxisUnit = this.mChannelUnit;
        this.Parent.ChartCharacteristics.Minimum = this.mMinimum;
        this.Parent.ChartCharacteristics.Maximum = this.mMaximum;
        this.Parent.ChartCharacteristics.AlarmLow = this.mAlarmLow;
        this.Parent.ChartCharacteristics.AlarmHigh = this.mAlarmHigh;
        this.Parent.ChartCharacteristics.YAxisScaleMin = this.mScaleMinimum;
        this.Parent.ChartCharacteristics.YAxisScaleMax = this.mScaleMaximum;
        this.Parent.ChartCharacteristics.YAxisScaleInterval = this.mInterval;
        this.Parent.ChartCharacteristics.XAxisDecimalPlaces = this.mXAxisDecimalPlaces;
        this.Parent.ChartCharacteristics.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.ChartCharacteristics.Increment = this.mIncrement;
        this.Parent.ChartCharacteristics.IsReadOnly = this.mIsReadOnly;
        this.Parent.ChartCharacteristics.MeasurementStateType = this.mMeasurementStateType;
        this.Parent.ChartCharacteristics.OperationPoint = this.mOperationPoint;
        this.Parent.ChartCharacteristics.XAxisOperationPoint = this.mXAxisOperationPoint;
        // The operation point is given as a layer, the Y index from the last cell search, rather
        // than the Y position.
        this.Parent.ChartCharacteristics.OperationPointLayer = this.YAxisOperationPointIndex;

        this.Parent.ChartCharacteristics.XAxisValue = this.mXAxisValue;
        // Curves arrive transposed, one per Y index.
        this.Parent.ChartCharacteristics.Value = Map.CreateCharacteristicsArray(this.mValue);
        this.Parent.ChartCharacteristics.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Inputs the X-axis data (X-axis ChartOperationPoint).
    /// </summary>
    internal void InputDataChartXOperationPoint()
    {
      // Loads the X-direction operation point chart with the line stored in
      // XAxisOperationPointLine, which is null while the operation point is off or missed the
      // axes.
      if (this.Parent != null && this.Parent.ChartXAxisOperationPoint != null)
      {
        this.Parent.ChartXAxisOperationPoint.XAxisValue = null;
        this.Parent.ChartXAxisOperationPoint.Value = null;

        this.Parent.ChartXAxisOperationPoint.Characteristic = this;
        this.Parent.ChartXAxisOperationPoint.AutoScale = this.mAutoScale;
        this.Parent.ChartXAxisOperationPoint.XAxisName = this.mXAxisName;
        this.Parent.ChartXAxisOperationPoint.XAxisUnit = this.mXAxisUnit;
        this.Parent.ChartXAxisOperationPoint.YAxisName = this.mChannelName;
        this.Parent.ChartXAxisOperationPoint.YAxisUnit = this.mChannelUnit;
        this.Parent.ChartXAxisOperationPoint.Minimum = this.mMinimum;
        this.Parent.ChartXAxisOperationPoint.Maximum = this.mMaximum;
        this.Parent.ChartXAxisOperationPoint.YAxisScaleMin = this.mScaleMinimum;
        this.Parent.ChartXAxisOperationPoint.YAxisScaleMax = this.mScaleMaximum;
        this.Parent.ChartXAxisOperationPoint.YAxisScaleInterval = this.mInterval;
        this.Parent.ChartXAxisOperationPoint.XAxisDecimalPlaces = this.mXAxisDecimalPlaces;
        this.Parent.ChartXAxisOperationPoint.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.ChartXAxisOperationPoint.MeasurementStateType = this.mMeasurementStateType;
        this.Parent.ChartXAxisOperationPoint.OperationPoint = this.mOperationPoint;
        this.Parent.ChartXAxisOperationPoint.XAxisOperationPoint = this.mXAxisOperationPoint;

        this.Parent.ChartXAxisOperationPoint.XAxisValue = this.mXAxisValue;
        // The stored jagged line is passed as is, neighbor rows included when present.
        this.Parent.ChartXAxisOperationPoint.Value = this.XAxisOperationPointLine;
        this.Parent.ChartXAxisOperationPoint.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Inputs the Y-axis data (Y-axis ChartOperationPoint).
    /// </summary>
    internal void InputDataChartYOperationPoint()
    {
      // Axis swap: the map's Y axis name, unit, precision, values and operation point become this
      // chart's X axis settings.
      if (this.Parent != null && this.Parent.ChartYAxisOperationPoint != null)
      {
        this.Parent.ChartYAxisOperationPoint.XAxisValue = null;
        this.Parent.ChartYAxisOperationPoint.Value = null;

        this.Parent.ChartYAxisOperationPoint.Characteristic = this;
        this.Parent.ChartYAxisOperationPoint.AutoScale = this.mAutoScale;
        this.Parent.ChartYAxisOperationPoint.XAxisName = this.mYAxisName;
        this.Parent.ChartYAxisOperationPoint.XAxisUnit = this.mYAxisUnit;
        this.Parent.ChartYAxisOperationPoint.YAxisName = this.mChannelName;
        this.Parent.ChartYAxisOperationPoint.YAxisUnit = this.mChannelUnit;
        this.Parent.ChartYAxisOperationPoint.Minimum = this.mMinimum;
        this.Parent.ChartYAxisOperationPoint.Maximum = this.mMaximum;
        this.Parent.ChartYAxisOperationPoint.YAxisScaleMin = this.mScaleMinimum;
        this.Parent.ChartYAxisOperationPoint.YAxisScaleMax = this.mScaleMaximum;
        this.Parent.ChartYAxisOperationPoint.YAxisScaleInterval = this.mInterval;
        this.Parent.ChartYAxisOperationPoint.XAxisDecimalPlaces = this.mYAxisDecimalPlaces;
        this.Parent.ChartYAxisOperationPoint.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.ChartYAxisOperationPoint.MeasurementStateType = this.mMeasurementStateType;
        this.Parent.ChartYAxisOperationPoint.OperationPoint = this.mOperationPoint;
        this.Parent.ChartYAxisOperationPoint.XAxisOperationPoint = this.mYAxisOperationPoint;

        this.Parent.ChartYAxisOperationPoint.XAxisValue = this.mYAxisValue;
        // The stored Y-direction line, null when no operation point is active.
        this.Parent.ChartYAxisOperationPoint.Value = this.YAxisOperationPointLine;
        this.Parent.ChartYAxisOperationPoint.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Inputs the X-axis data (X-axis ChartModificationPoint).
    /// </summary>
    internal void InputDataChartXModificationPoint()
    {
      // Loads the X-direction modification chart; unlike the operation point charts it gets no
      // operation point settings.
      if (this.Parent != null && this.Parent.ChartXAxisModificationPoint != null)
      {
        this.Parent.ChartXAxisModificationPoint.XAxisValue = null;
        this.Parent.ChartXAxisModificationPoint.Value = null;

        this.Parent.ChartXAxisModificationPoint.Characteristic = this;
        this.Parent.ChartXAxisModificationPoint.AutoScale = this.mAutoScale;
        this.Parent.ChartXAxisModificationPoint.XAxisName = this.mXAxisName;
        this.Parent.ChartXAxisModificationPoint.XAxisUnit = this.mXAxisUnit;
        this.Parent.ChartXAxisModificationPoint.YAxisName = this.mChannelName;
        this.Parent.ChartXAxisModificationPoint.YAxisUnit = this.mChannelUnit;
        this.Parent.ChartXAxisModificationPoint.Minimum = this.mMinimum;
        this.Parent.ChartXAxisModificationPoint.Maximum = this.mMaximum;
        this.Parent.ChartXAxisModificationPoint.YAxisScaleMin = this.mScaleMinimum;
        this.Parent.ChartXAxisModificationPoint.YAxisScaleMax = this.mScaleMaximum;
        this.Parent.ChartXAxisModificationPoint.YAxisScaleInterval = this.mInterval;
        this.Parent.ChartXAxisModificationPoint.XAxisDecimalPlaces = this.mXAxisDecimalPlaces;
        this.Parent.ChartXAxisModificationPoint.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.ChartXAxisModificationPoint.MeasurementStateType = this.mMeasurementStateType;

        this.Parent.ChartXAxisModificationPoint.XAxisValue = this.mXAxisValue;
        // Sends the line stored from the previous modification point; InputData replaces it right
        // after.
        this.Parent.ChartXAxisModificationPoint.Value = this.XAxisModificationPointLine;
        this.Parent.ChartXAxisModificationPoint.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Inputs the Y-axis data (Y-axis ChartModificationPoint).
    /// </summary>
    internal void InputDataChartYModificationPoint()
    {
      // Loads the Y-direction modification chart with the same axis swap as the Y operation point
      // chart.
      if (this.Parent != null && this.Parent.ChartYAxisModificationPoint != null)
      {
        this.Parent.ChartYAxisModificationPoint.XAxisValue = null;
        this.Parent.ChartYAxisModificationPoint.Value = null;

        this.Parent.ChartYAxisModificationPoint.Characteristic = this;
        this.Parent.ChartYAxisModificationPoint.AutoScale = this.mAutoScale;
        this.Parent.ChartYAxisModificationPoint.XAxisName = this.mYAxisName;
        this.Parent.ChartYAxisModificationPoint.XAxisUnit = this.mYAxisUnit;
        this.Parent.ChartYAxisModificationPoint.YAxisName = this.mChannelName;
        this.Parent.ChartYAxisModificationPoint.YAxisUnit = this.mChannelUnit;
        this.Parent.ChartYAxisModificationPoint.Minimum = this.mMinimum;
        this.Parent.ChartYAxisModificationPoint.Maximum = this.mMaximum;
        this.Parent.ChartYAxisModificationPoint.YAxisScaleMin = this.mScaleMinimum;
        this.Parent.ChartYAxisModificationPoint.YAxisScaleMax = this.mScaleMaximum;
        this.Parent.ChartYAxisModificationPoint.YAxisScaleInterval = this.mInterval;
        this.Parent.ChartYAxisModificationPoint.XAxisDecimalPlaces = this.mYAxisDecimalPlaces;
        this.Parent.ChartYAxisModificationPoint.DecimalPlaces = this.mDecimalPlaces;
        this.Parent.ChartYAxisModificationPoint.MeasurementStateType = this.mMeasurementStateType;

        this.Parent.ChartYAxisModificationPoint.XAxisValue = this.mYAxisValue;
        // Sends the stored Y modification line, replaced at the end of InputData.
        this.Parent.ChartYAxisModificationPoint.Value = this.YAxisModificationPointLine;
        this.Parent.ChartYAxisModificationPoint.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
      }
    }
    /// <summary>
    /// Fixes the operation point.
    /// </summary>
    public override void FixOperationPoint()
    {
      // Appends the current X and Y positions as a new fixed point; calling it twice adds the same
      // pair twice, and it runs even while the operation point is off.
      this.mFixedOperationPoints.Add(
        new FixedOperationPoint(this.mXAxisOperationPoint, this.mYAxisOperationPoint)
        );
      // Only the grid is asked to repaint; no chart is notified.
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.Invalidate();
      }
    }
    /// <summary>
    /// Clears the fixed operation points.
    /// </summary>
    public override void ClearFixedOperationPoints()
    {
      // Empties the collection in place, so any view holding the same collection object sees it
      // empty.
      this.mFixedOperationPoints.Clear();
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.Invalidate();
      }
    }
    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
      // Builds the copy through the longest constructor with cloned arrays and strings, then
      // copies the remaining fields directly. Parent, event handlers, operation point indexes and
      // lines, the modification point and indicator contents are not copied. mOperationPoint is
      // set by the initializer after the constructor ran, so the clone's operation point lines
      // stay null until CreateOperationPoint is called.
      Map parameter = new Map(
        (string)this.mChannelName?.Clone(),
        (string)this.mChannelUnit?.Clone(),
        (string)this.mXAxisName?.Clone(),
        (string)this.mXAxisUnit?.Clone(),
        (string)this.mYAxisName?.Clone(),
        (string)this.mYAxisUnit?.Clone(),
        CharacteristicInfo.CloneDoubleArray(this.mXAxisValue),
        CharacteristicInfo.CloneDoubleArray(this.mYAxisValue),
        CharacteristicInfo.CloneDoubleArray(this.mValue),
        this.mIsReadOnly,
        this.mDecimalPlaces,
        this.mIncrement,
        this.mMinimum,
        this.mMaximum
        )
      {
        mXAxisDisplayValue = CharacteristicInfo.CloneStringArray(this.mXAxisDisplayValue),
        mYAxisDisplayValue = CharacteristicInfo.CloneStringArray(this.mYAxisDisplayValue),
        mXAxisVerbalValue = CharacteristicInfo.CloneStringArray(this.mXAxisVerbalValue),
        mYAxisVerbalValue = CharacteristicInfo.CloneStringArray(this.mYAxisVerbalValue),
        mXAxisState = this.mXAxisState,
        mYAxisState = this.mYAxisState,
        mDisplayValue = CharacteristicInfo.CloneStringArray(this.mDisplayValue),
        mVerbalValue = CharacteristicInfo.CloneStringArray(this.mVerbalValue),
        mMeasurementStateType = this.mMeasurementStateType,
        mXAxisFormat = this.mXAxisFormat,
        mYAxisFormat = this.mYAxisFormat,
        mFormat = this.mFormat,
        mFormatVisible = this.mFormatVisible,
        mOperationPoint = this.mOperationPoint,
        mXAxisOperationPoint = this.mXAxisOperationPoint,
        mYAxisOperationPoint = this.mYAxisOperationPoint
      };
      // Fixed points are added one by one to the clone's own collection; the items themselves are
      // added as they are, not cloned.
      foreach (FixedOperationPoint fixedOperationPoint in this.mFixedOperationPoints)
      {
        parameter.mFixedOperationPoints.Add(fixedOperationPoint);
      }
      // Fields without a constructor parameter are written straight into the clone, so no designer
      // notification or view update happens.
      parameter.mXAxisDecimalPlaces = this.mXAxisDecimalPlaces;
      parameter.mYAxisDecimalPlaces = this.mYAxisDecimalPlaces;
      parameter.mXAxisIncrement = this.mXAxisIncrement;
      parameter.mYAxisIncrement = this.mYAxisIncrement;
      parameter.mScaleMinimum = this.mScaleMinimum;
      parameter.mScaleMaximum = this.mScaleMaximum;
      parameter.mInterval = this.mInterval;
      parameter.mAutoScale = this.mAutoScale;
      parameter.mXAxisMinimum = this.mXAxisMinimum;
      parameter.mYAxisMinimum = this.mYAxisMinimum;
      parameter.mMinimumColor = this.mMinimumColor;
      parameter.mXAxisMaximum = this.mXAxisMaximum;
      parameter.mYAxisMaximum = this.mYAxisMaximum;
      parameter.mMaximumColor = this.mMaximumColor;
      parameter.mHardLimitBlinking = this.mHardLimitBlinking;

      // Alarm limits, flags and colors are copied field by field, NaN limits included.
      parameter.mXAxisAlarmLow = this.mXAxisAlarmLow;
      parameter.mXAxisAlarmLowEnabled = this.mXAxisAlarmLowEnabled;
      parameter.mYAxisAlarmLow = this.mYAxisAlarmLow;
      parameter.mYAxisAlarmLowEnabled = this.mYAxisAlarmLowEnabled;
      parameter.mAlarmLow = this.mAlarmLow;
      parameter.mAlarmLowEnabled = this.mAlarmLowEnabled;
      parameter.mAlarmLowColor = this.mAlarmLowColor;
      parameter.mXAxisAlarmHigh = this.mXAxisAlarmHigh;
      parameter.mXAxisAlarmHighEnabled = this.mXAxisAlarmHighEnabled;
      parameter.mYAxisAlarmHigh = this.mYAxisAlarmHigh;
      parameter.mYAxisAlarmHighEnabled = this.mYAxisAlarmHighEnabled;
      parameter.mAlarmHigh = this.mAlarmHigh;
      parameter.mAlarmHighEnabled = this.mAlarmHighEnabled;
      parameter.mAlarmHighColor = this.mAlarmHighColor;
      parameter.mAlarmBlinking = this.mAlarmBlinking;
      // The clone has no parent until one is assigned elsewhere, so none of its setters reach any
      // view yet.
      return parameter;
    }
    #region X-Reference Indicator
    /// <summary>
    /// Sets the X-axis reference indicator.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
    /// <param name="referenceIndicator">The reference indicator.</param>
    public void SetXAxisReferenceIndicator(int index, bool isVisible, ReferenceIndicator referenceIndicator)
    {
      // Stores the indicator at the given X index when the array exists and the index is below its
      // length; a larger index is ignored, yet the grid is still sent the array.
      if (this.XAxisReferenceIndicators != null && index < this.XAxisReferenceIndicators.Length)
      {
        this.XAxisReferenceIndicators[index] = referenceIndicator;
      }
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.XAxisReferenceIndicators = this.XAxisReferenceIndicators;
      }
    }
    /// <summary>
    /// Resets the X-axis reference indicators.
    /// </summary>
    public void ResetXAxisReferenceIndicators()
    {
      // Creates a fresh array of empty entries sized to the X axis, e.g. 6 entries for 6
      // breakpoints, discarding every earlier indicator.
      if (this.mXAxisValue != null)
      {
        this.XAxisReferenceIndicators = new ReferenceIndicator[this.mXAxisValue.Length];
      }
      else
      {
        this.XAxisReferenceIndicators = null;
      }
      // The grid gets the new array, or null, even when the map is not selected.
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.XAxisReferenceIndicators = this.XAxisReferenceIndicators;
      }
    }
    #endregion
    #region Y-Reference Indicator
    /// <summary>
    /// Sets the Y-axis reference indicator.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
    /// <param name="referenceIndicator">The reference indicator.</param>
    public void SetYAxisReferenceIndicator(int index, bool isVisible, ReferenceIndicator referenceIndicator)
    {
      // Y counterpart of SetXAxisReferenceIndicator, with the same upper-bound check.
      if (this.YAxisReferenceIndicators != null && index < this.YAxisReferenceIndicators.Length)
      {
        this.YAxisReferenceIndicators[index] = referenceIndicator;
      }
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.YAxisReferenceIndicators = this.YAxisReferenceIndicators;
      }
    }
    /// <summary>
    /// Resets the Y-axis reference indicators.
    /// </summary>
    public void ResetYAxisReferenceIndicators()
    {
      // Fresh empty array sized to the Y axis, or null without one.
      if (this.mYAxisValue != null)
      {
        this.YAxisReferenceIndicators = new ReferenceIndicator[this.mYAxisValue.Length];
      }
      else
      {
        this.YAxisReferenceIndicators = null;
      }
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.YAxisReferenceIndicators = this.YAxisReferenceIndicators;
      }
    }
    #endregion
    #region Value Reference Indicator
    /// <summary>
    /// Sets the reference indicator.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="y">The y.</param>
    /// <param name="referenceIndicator">The reference indicator.</param>
    public void SetReferenceIndicator(int x, int y, ReferenceIndicator referenceIndicator)
    {
      // Both indices are checked against the indicator grid's upper bounds, which match the value
      // grid after the last reset.
      if (this.ReferenceIndicators != null && x < this.ReferenceIndicators.GetLength(0) && y < this.ReferenceIndicators.GetLength(1))
      {
        this.ReferenceIndicators[x, y] = referenceIndicator;
      }
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.ReferenceIndicators = this.ReferenceIndicators;
      }
    }
    /// <summary>
    /// Resets the reference indicators.
    /// </summary>
    public void ResetReferenceIndicators()
    {
      // Sized [X length, Y length] from the value grid, e.g. 4x3 for a 4x3 grid; a null grid gives
      // null.
      if (this.mValue != null)
      {
        this.ReferenceIndicators = new ReferenceIndicator[this.mValue.GetLength(0), this.mValue.GetLength(1)];
      }
      else
      {
        this.ReferenceIndicators = null;
      }
      if (this.Parent != null && this.Parent.DataGridViewMap != null)
      {
        this.Parent.DataGridViewMap.ReferenceIndicators = this.ReferenceIndicators;
      }
    }
    #endregion
    #endregion
    #region Event Methods
    #region OnFormatChanging
    /// <summary>
    /// Raises the <see cref="FormatChanging"/> event.
    /// </summary>
    /// <param name="e">The <see cref="FormatChangingEventArgs"/> instance containing the event data.</param>
    private void OnFormatChanging(FormatChangingEventArgs e)
    {
      // Handlers run synchronously, so the Format setter reads Cancel only after all of them; with
      // no subscribers the change simply goes ahead.
      if (this.FormatChanging != null)
      {
        this.FormatChanging(this, e);
      }
    }
    #endregion
    #endregion
  }
}
