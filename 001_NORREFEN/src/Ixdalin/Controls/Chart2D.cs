/*
 * Wraps an inner WindowsFormsIntegration chart in a headered, designer-aware control for editing
 * either a single curve or a layered map of values. Most properties forward straight to the inner
 * chart and raise change notifications only when the value actually differs. Edits come from
 * context-menu items or from keyboard shortcuts set on the inner chart. They pass through
 * OnCalculation or the increment paths, are computed for every selected cell or operation-point
 * cell, and are checked against hard limits (Minimum/Maximum) and soft limits
 * (AlarmLow/AlarmHigh). Each accepted edit is reported as a curve or map event and then written
 * into Value. Edits started by the inner chart itself go through the same limit checks in
 * InnerChart_ValueChanging, and GetActionList builds the menu on demand from the current field
 * state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using NORREFEN.Ixdalin.WindowsFormsIntegration;
using NORREFEN.Ixdalin.Designer;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Threading;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// A chart control that owns an inner chart and its menu items, routes every user edit through
    /// limit validation, and raises curve or map events. Only fields without NonSerialized take
    /// part in serialization: the alarm limits, the menu flags, the axis state, the characteristic
    /// and the increment. The inner chart and every menu item are rebuilt by the constructor
    /// instead.
    /// </summary>
    [Serializable]
    [Designer(typeof(ControlDesigner))]
    public class Chart2D : HeaderedRaceConControl, NORREFEN.Controls.ISupportDynamicActionList
    {
        /// <summary>
        /// Soft limits start as NaN. Every comparison with NaN is false, so RaiseLimitViolation
        /// sees neither "below AlarmLow" nor "above AlarmHigh" for a bound that is still NaN. Each
        /// bound has no effect until it is given a number.
        /// </summary>
        private double mAlarmLow = double.NaN;
        private double mAlarmHigh = double.NaN;
        /// <summary>
        /// When false, GetActionList leaves out all operation-point items, and the Fix/Clear
        /// handlers do nothing even when reached through the keyboard shortcut.
        /// </summary>
        private bool mOperationPointContextMenuVisible = true;
        /// <summary>
        /// Checked by the keyboard reset handlers before they raise ResetValue. GetActionList also
        /// copies it into the Enabled state of the reset menu items.
        /// </summary>
        private bool mAllowResetToReference = true;
        /// <summary>
        /// Decides only whether the reset items appear in the action list. Whether a reset is
        /// allowed is governed by mAllowResetToReference.
        /// </summary>
        private bool mResetToReferenceVisible = true;

        /// <summary>
        /// Created first in the constructor. Nearly every property getter and setter dereferences
        /// it, so no property can be touched before the constructor has assigned it.
        /// </summary>
        [NonSerialized]
        private NORREFEN.Ixdalin.WindowsFormsIntegration.Chart2D InnerChart;

        /// <summary>
        /// Kept even while ContextMenuStrip is null, so ContextMenuStripVisible can attach the same
        /// strip again later. The Value setter toggles its Enabled state.
        /// </summary>
        [NonSerialized]
        private ContextMenuStrip ContextMenuStripTemplate;

        /// <summary>
        /// Six entries. Indexes 0–4 carry a CalculationModes value in Tag for ContextMenu_Click.
        /// Index 5 is an "Interpolation" parent whose only child is tagged InterpolationX.
        /// </summary>
        [NonSerialized]
        private ToolStripItem[] TSICalculations;

        /// <summary>
        /// Menu item for resetting the selected rectangle. Its Enabled state is refreshed from
        /// mAllowResetToReference each time GetActionList runs.
        /// </summary>
        [NonSerialized]
        private ToolStripItem TSIResetToReference;

        /// <summary>
        /// Five operation-point counterparts of the calculation items, in the same order as the
        /// first five calculation items. Each Tag holds a CalculationModes value read by
        /// ContextMenuOperationPoint_Click.
        /// </summary>
        [NonSerialized]
        private ToolStripItem[] TSIOPCalculations;

        /// <summary>
        /// Enabled only while OperationPoint is on, and added to the menu only when a
        /// characteristic is assigned.
        /// </summary>
        [NonSerialized]
        private ToolStripItem TSIOPFix;

        /// <summary>
        /// Enabled only while the characteristic reports at least one fixed operation point.
        /// </summary>
        [NonSerialized]
        private ToolStripItem TSIOPClearFixed;

        /// <summary>
        /// Resets every x index of the operation-point range on OperationPointLayer. It is enabled
        /// only when reset is allowed and the operation point is active.
        /// </summary>
        [NonSerialized]
        private ToolStripItem TSIOPResetToReference;

        /// <summary>
        /// Single-element array holding the "Edit Axis" parent item. GetActionList adds it only
        /// when XAxisState is not ReadOnly.
        /// </summary>
        [NonSerialized]
        private ToolStripItem[] TSIHeaderEdit;

        /// <summary>
        /// Child item tagged AxisTypes.X; HeaderAxisEditContextMenuClick reads that tag. Its
        /// Visible state follows XAxisState.
        /// </summary>
        [NonSerialized]
        private ToolStripMenuItem TSIHeaderEditX;

        [NonSerialized]
        private ToolStripDropDownItem HeaderEditContextMenuItem;

        /// <summary>
        /// Raises ResetValue with no points through ResetCurveToReference. It shares its Enabled
        /// state with TSIResetToReference.
        /// </summary>
        [NonSerialized]
        private ToolStripItem TSIResetMapToReference;

        /// <summary>
        /// Stored locally, not on the inner chart. It only affects whether GetActionList offers the
        /// axis-edit entry.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets the editability of the x-axis."),
        DefaultValue(AxisStates.ReadOnly)]
        public AxisStates XAxisState
        {
            get
            {
                return mXAxisState;
            }
            set
            {
                if (mXAxisState != value)
                {
                    OnPropertyChanging("XAxisState");
                    mXAxisState = value;
                    OnPropertyChanged("XAxisState");
                }
            }
        }

        private AxisStates mXAxisState;

        /// <summary>
        /// Supplies the fix/clear operation-point actions and the fixed-point count used to enable
        /// the clear item. While it is null, those menu entries are omitted and their handlers
        /// return early.
        /// </summary>
        private CharacteristicInfo mCharacteristic;

        /// <summary>
        /// Step size that the increment (M) and decrement (N) shortcuts apply to each cell without
        /// opening a dialog. Its default of 0 makes those shortcuts pass 0 as the operand.
        /// </summary>
        private double mIncrement;

        /// <summary>
        /// In the designer, a chart placed directly in a SplitterPanel gets no selection rules, so
        /// it cannot be moved or resized there. The exact type test means a class derived from
        /// SplitterPanel keeps the base rules.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            get
            {
                var rules = base.SelectionRules;
                if ((Parent != null) && (Parent.GetType() == typeof(SplitterPanel)))
                {
                    rules = SelectionRules.None;
                }
                return rules;
            }
        }

        /// <summary>
        /// Hidden from the property grid, designer serialization and IntelliSense. It still returns
        /// the base panel unchanged.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Panel Panel => base.Panel;

        /// <summary>
        /// Plain reference-tracked setter with no change notification. Assigning a different
        /// instance only replaces the field.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CharacteristicInfo Characteristic
        {
            get => mCharacteristic;
            set
            {
                if (!ReferenceEquals(mCharacteristic, value))
                {
                    mCharacteristic = value;
                }
            }
        }

        #region Axis

        [Category("UI Control"),
        Description("Gets or sets the name of the x-axis."),
        DefaultValue("")]
        public string XAxisName
        {
            get => InnerChart.XAxisName;
            // Like most properties here, the setter forwards to InnerChart and wraps the write in
            // OnPropertyChanging/OnPropertyChanged only when the value differs. Assigning an equal
            // value raises nothing.
            set
            {
                if (InnerChart.XAxisName != value)
                {
                    OnPropertyChanging("XAxisName");
                    InnerChart.XAxisName = value;
                    OnPropertyChanged("XAxisName");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the unit of the x-axis."),
        DefaultValue("")]
        public string XAxisUnit
        {
            get => InnerChart.XAxisUnit;
            set
            {
                if (InnerChart.XAxisUnit != value)
                {
                    OnPropertyChanging("XAxisUnit");
                    InnerChart.XAxisUnit = value;
                    OnPropertyChanged("XAxisUnit");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the name of the y-axis."),
        DefaultValue("")]
        public string YAxisName
        {
            get => InnerChart.YAxisName;
            set
            {
                if (InnerChart.YAxisName != value)
                {
                    OnPropertyChanging("YAxisName");
                    InnerChart.YAxisName = value;
                    OnPropertyChanged("YAxisName");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the unit of the y-axis."),
        DefaultValue("")]
        public string YAxisUnit
        {
            get => InnerChart.YAxisUnit;
            set
            {
                if (InnerChart.YAxisUnit != value)
                {
                    OnPropertyChanging("YAxisUnit");
                    InnerChart.YAxisUnit = value;
                    OnPropertyChanged("YAxisUnit");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the points at the x-axis."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public double[] XAxisValue
        {
            get => InnerChart.XAxisValue;
            // Arrays are compared by reference. Editing elements of the current array in place
            // raises no notification; only assigning a different array instance does.
            set
            {
                if (InnerChart.XAxisValue != value)
                {
                    OnPropertyChanging("XAxisValue");
                    InnerChart.XAxisValue = value;
                    OnPropertyChanged("XAxisValue");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the display order of the x-axis."),
        DefaultValue(AxisOrders.Ascending)]
        public AxisOrders XAxisOrder
        {
            // The inner chart stores the order as a bool. Descending maps to true, and every other
            // enum value reads back as Ascending.
            get => InnerChart.XAxisDescending ? AxisOrders.Descending : AxisOrders.Ascending;
            set
            {
                // Compares through the getter, so the setter sees the same Ascending/Descending
                // mapping as readers do.
                if (XAxisOrder != value)
                {
                    OnPropertyChanging("XAxisOrder");
                    InnerChart.XAxisDescending = value == AxisOrders.Descending;
                    OnPropertyChanged("XAxisOrder");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the axis is being created with appropriate proportional values."),
        DefaultValue(true)]
        public bool FixedAxisPoints
        {
            get => InnerChart.FixedAxisPoints;
            set
            {
                if (InnerChart.FixedAxisPoints != value)
                {
                    OnPropertyChanging("FixedAxisPoints");
                    InnerChart.FixedAxisPoints = value;
                    OnPropertyChanged("FixedAxisPoints");
                }
            }
        }

        #endregion

        [Category("UI Control"),
        Description("Gets or sets the measured value. The first dimension defines layers."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public double[][] Value
        {
            get => InnerChart.Value;
            // The whole jagged array is replaced. Element edits made later through SetValue change
            // the same array in place and raise no property notification.
            set
            {
                if (InnerChart.Value != value)
                {
                    OnPropertyChanging("Value");
                    InnerChart.Value = value;
                    // The context menu is usable only while data is present. The constructor
                    // starts it disabled, and assigning null disables it again.
                    ContextMenuStripTemplate.Enabled = (value != null);
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// More than one layer means map mode. For example, CreateValue(new[] {1.0, 2.0}) yields
        /// one layer, so LayerMode is false and edits raise CurveChanging/CurveChanged. A three-row
        /// array switches edits to MapChanging/MapChanged.
        /// </summary>
        [Category("UI Control"),
        Description("Gets a value indicating whether the layer mode is activated."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LayerMode => ((Value != null) && (Value.Length > 1));

        [Category("UI Control"),
        Description("Gets or sets the scale minimum of the y-axis."),
        DefaultValue(0.0)]
        public double YAxisScaleMin
        {
            get => InnerChart.YAxisScaleMin;
            set
            {
                if (InnerChart.YAxisScaleMin != value)
                {
                    OnPropertyChanging("YAxisScaleMin");
                    InnerChart.YAxisScaleMin = value;
                    OnPropertyChanged("YAxisScaleMin");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the scale maximum of the y-axis."),
        DefaultValue(100.0)]
        public double YAxisScaleMax
        {
            get => InnerChart.YAxisScaleMax;
            set
            {
                if (InnerChart.YAxisScaleMax != value)
                {
                    OnPropertyChanging("YAxisScaleMax");
                    InnerChart.YAxisScaleMax = value;
                    OnPropertyChanged("YAxisScaleMax");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the scale interval of the y-axis."),
        DefaultValue(20.0)]
        public double YAxisScaleInterval
        {
            get => InnerChart.YAxisScaleInterval;
            set
            {
                if (InnerChart.YAxisScaleInterval != value)
                {
                    OnPropertyChanging("YAxisScaleInterval");
                    InnerChart.YAxisScaleInterval = value;
                    OnPropertyChanged("YAxisScaleInterval");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the y-axis is scaled automatically."),
        DefaultValue(true)]
        public bool AutoScale
        {
            get => InnerChart.AutoScale;
            set
            {
                if (InnerChart.AutoScale != value)
                {
                    OnPropertyChanging("AutoScale");
                    InnerChart.AutoScale = value;
                    OnPropertyChanged("AutoScale");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the quantity of segments at the x-axis."),
        DefaultValue(1)]
        public int XAxisLegendModulo
        {
            get => InnerChart.XAxisLegendModulo;
            set
            {
                if (InnerChart.XAxisLegendModulo != value)
                {
                    OnPropertyChanging("XAxisLegendModulo");
                    InnerChart.XAxisLegendModulo = value;
                    OnPropertyChanged("XAxisLegendModulo");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the minimum value (hard-limit)."),
        DefaultValue(0.0)]
        public double Minimum
        {
            get => InnerChart.Minimum;
            set
            {
                if (InnerChart.Minimum != value)
                {
                    OnPropertyChanging("Minimum");
                    InnerChart.Minimum = value;
                    OnPropertyChanged("Minimum");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the maximum value (hard-limit)."),
        DefaultValue(100.0)]
        public double Maximum
        {
            get => InnerChart.Maximum;
            set
            {
                if (InnerChart.Maximum != value)
                {
                    OnPropertyChanging("Maximum");
                    InnerChart.Maximum = value;
                    OnPropertyChanged("Maximum");
                }
            }
        }

        /// <summary>
        /// Soft lower limit used by OnValueChanging and by the batch violation checks. Unlike most
        /// properties here, it raises no property notifications.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets the low value of alarm (soft-limit).")]
        public double AlarmLow
        {
            get => mAlarmLow;
            set
            {
                // While the field holds NaN, this != test is true for any incoming value, NaN
                // included. The assignment then simply rewrites the field.
                if (mAlarmLow != value)
                {
                    mAlarmLow = value;
                }
            }
        }

        /// <summary>
        /// Soft upper limit, the counterpart of AlarmLow. It also starts as NaN and raises no
        /// notifications.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets the high value of alarm (soft-limit).")]
        public double AlarmHigh
        {
            get => mAlarmHigh;
            set
            {
                if (mAlarmHigh != value)
                {
                    mAlarmHigh = value;
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the color used to draw the first layer.")]
        public Color ValueBrush
        {
            get => InnerChart.ValueBrush;
            set
            {
                if (InnerChart.ValueBrush != value)
                {
                    OnPropertyChanging("ValueBrush");
                    InnerChart.ValueBrush = value;
                    OnPropertyChanged("ValueBrush");
                }
            }
        }

        /// <summary>
        /// DefaultValue(null) tells the designer not to serialize the property while it is unset.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets an array of colors used to draw the layers."),
        DefaultValue((string)null)]
        public Color[] ValueBrushes
        {
            get => InnerChart.ValueBrushes;
            set
            {
                if (InnerChart.ValueBrushes != value)
                {
                    OnPropertyChanging("ValueBrushes");
                    InnerChart.ValueBrushes = value;
                    OnPropertyChanged("ValueBrushes");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the string that describes the first layers.")]
        public string ValueDescription
        {
            get => InnerChart.ValueDescription;
            set
            {
                if (InnerChart.ValueDescription != value)
                {
                    OnPropertyChanging("ValueDescription");
                    InnerChart.ValueDescription = value;
                    OnPropertyChanged("ValueDescription");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets an array of string that describes the layers.")]
        public string[] ValueDescriptions
        {
            get => InnerChart.ValueDescriptions;
            set
            {
                if (InnerChart.ValueDescriptions != value)
                {
                    OnPropertyChanging("ValueDescriptions");
                    InnerChart.ValueDescriptions = value;
                    OnPropertyChanged("ValueDescriptions");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the data lines."),
        DefaultValue(1.0)]
        public double ValueThickness
        {
            get => InnerChart.ValueThickness;
            set
            {
                if (InnerChart.ValueThickness != value)
                {
                    OnPropertyChanging("ValueThickness");
                    InnerChart.ValueThickness = value;
                    OnPropertyChanged("ValueThickness");
                }
            }
        }

        [Category("UI Control"),
        Description("Activates or deactivates the reticle mode."),
        DefaultValue(false)]
        public bool Reticle
        {
            get => InnerChart.Reticle;
            set
            {
                if (InnerChart.Reticle != value)
                {
                    OnPropertyChanging("Reticle");
                    InnerChart.Reticle = value;
                    OnPropertyChanged("Reticle");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the color that it used to draw the reticle."),
        DefaultValue(typeof(Color), "Red")]
        public Color ReticleBrush
        {
            get => InnerChart.ReticleBrush;
            set
            {
                if (InnerChart.ReticleBrush != value)
                {
                    OnPropertyChanging("ReticleBrush");
                    InnerChart.ReticleBrush = value;
                    OnPropertyChanged("ReticleBrush");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the reticle."),
        DefaultValue(0.5)]
        public double ReticleThickness
        {
            get => InnerChart.ReticleThickness;
            set
            {
                if (InnerChart.ReticleThickness != value)
                {
                    OnPropertyChanging("ReticleThickness");
                    InnerChart.ReticleThickness = value;
                    OnPropertyChanged("ReticleThickness");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the steps of X when the keyboard is pressed."),
        DefaultValue(1)]
        public int XAxisKeyboardOffset
        {
            get => InnerChart.XAxisKeyboardOffset;
            set
            {
                if (InnerChart.XAxisKeyboardOffset != value)
                {
                    OnPropertyChanging("XAxisKeyboardOffset");
                    InnerChart.XAxisKeyboardOffset = value;
                    OnPropertyChanged("XAxisKeyboardOffset");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the steps of Y when the keyboard is pressed."),
        DefaultValue(1)]
        public int YAxisKeyboardOffset
        {
            get => InnerChart.YAxisKeyboardOffset;
            set
            {
                if (InnerChart.YAxisKeyboardOffset != value)
                {
                    OnPropertyChanging("YAxisKeyboardOffset");
                    InnerChart.YAxisKeyboardOffset = value;
                    OnPropertyChanged("YAxisKeyboardOffset");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a color to fill the ellipse of one data point."),
        DefaultValue(typeof(Color), "Orange")]
        public Color EllipseFill
        {
            get => InnerChart.EllipseFill;
            set
            {
                if (InnerChart.EllipseFill != value)
                {
                    OnPropertyChanging("EllipseFill");
                    InnerChart.EllipseFill = value;
                    OnPropertyChanged("EllipseFill");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a color to draw the border of the ellipse of one data point."),
        DefaultValue(typeof(Color), "Black")]
        public Color EllipseStroke
        {
            get => InnerChart.EllipseStroke;
            set
            {
                if (InnerChart.EllipseStroke != value)
                {
                    OnPropertyChanging("EllipseStroke");
                    InnerChart.EllipseStroke = value;
                    OnPropertyChanged("EllipseStroke");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the diameter of the ellipse of one data point."),
        DefaultValue(6.0)]
        public double EllipseSize
        {
            get => InnerChart.EllipseSize;
            set
            {
                if (InnerChart.EllipseSize != value)
                {
                    OnPropertyChanging("EllipseSize");
                    InnerChart.EllipseSize = value;
                    OnPropertyChanged("EllipseSize");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the border of the ellipse of one data point."),
        DefaultValue(1.0)]
        public double EllipseThickness
        {
            get => InnerChart.EllipseThickness;
            set
            {
                if (InnerChart.EllipseThickness != value)
                {
                    OnPropertyChanging("EllipseThickness");
                    InnerChart.EllipseThickness = value;
                    OnPropertyChanged("EllipseThickness");
                }
            }
        }

        /// <summary>
        /// Only read by the increment and decrement shortcut handlers. It is not forwarded to the
        /// inner chart.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets the increment that the value of one point is increased or decreased."),
        DefaultValue(0.0)]
        public double Increment
        {
            get => mIncrement;
            set
            {
                // object.Equals boxes both values and uses double.Equals, which treats two NaN
                // values as equal. So reassigning NaN raises no notification, unlike the !=
                // comparisons used elsewhere.
                if (!Equals(mIncrement, value))
                {
                    OnPropertyChanging("Increment");
                    mIncrement = value;
                    OnPropertyChanged("Increment");
                }
            }
        }

        /// <summary>
        /// Besides forwarding to the inner chart, this decides whether GetActionList returns any
        /// items; a read-only chart gets an empty list.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the value can be edited in the user interface (UI)."),
        DefaultValue(false)]
        public bool IsReadOnly
        {
            get => InnerChart.IsReadOnly;
            set
            {
                if (InnerChart.IsReadOnly != value)
                {
                    OnPropertyChanging("IsReadOnly");
                    InnerChart.IsReadOnly = value;
                    OnPropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// Gates all operation-point arithmetic. OnCalculation and CalculateAndSetOPValue return
        /// early while it is false, and the operation-point menu items are disabled.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the operation point is activated."),
        DefaultValue(false)]
        public bool OperationPoint
        {
            get => InnerChart.OperationPoint;
            set
            {
                if (InnerChart.OperationPoint != value)
                {
                    OnPropertyChanging("OperationPoint");
                    InnerChart.OperationPoint = value;
                    OnPropertyChanged("OperationPoint");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the operation point items in the ContextMenuStrip are visible."),
        DefaultValue(true)]
        public bool OperationPointContextMenuVisible
        {
            get => mOperationPointContextMenuVisible;
            set
            {
                if (mOperationPointContextMenuVisible != value)
                {
                    OnPropertyChanging("OperationPointContextMenuVisible");
                    mOperationPointContextMenuVisible = value;
                    OnPropertyChanged("OperationPointContextMenuVisible");
                }
            }
        }

        /// <summary>
        /// Layer index that every operation-point calculation and the operation-point reset read
        /// and write.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets the actual layer index of the operation point."),
        DefaultValue(0)]
        public int OperationPointLayer
        {
            get => InnerChart.OperationPointLayer;
            set
            {
                if (InnerChart.OperationPointLayer != value)
                {
                    OnPropertyChanging("OperationPointLayer");
                    InnerChart.OperationPointLayer = value;
                    OnPropertyChanged("OperationPointLayer");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the operation point of the x-axis."),
        DefaultValue(0.0)]
        public double XAxisOperationPoint
        {
            get => InnerChart.XAxisOperationPoint;
            set
            {
                if (InnerChart.XAxisOperationPoint != value)
                {
                    OnPropertyChanging("XAxisOperationPoint");
                    InnerChart.XAxisOperationPoint = value;
                    OnPropertyChanged("XAxisOperationPoint");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a color to draw the border of the ellipse of the operation point."),
        DefaultValue(typeof(Color), "Red")]
        public Color OperationPointColor
        {
            get => InnerChart.OperationPointColor;
            set
            {
                if (InnerChart.OperationPointColor != value)
                {
                    OnPropertyChanging("OperationPointColor");
                    InnerChart.OperationPointColor = value;
                    OnPropertyChanged("OperationPointColor");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the diameter of the operation point."),
        DefaultValue(8.0)]
        public double OperationPointSize
        {
            get => InnerChart.OperationPointSize;
            set
            {
                if (InnerChart.OperationPointSize != value)
                {
                    OnPropertyChanging("OperationPointSize");
                    InnerChart.OperationPointSize = value;
                    OnPropertyChanged("OperationPointSize");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the border of the operation point."),
        DefaultValue(1.0)]
        public double OperationPointThickness
        {
            get => InnerChart.OperationPointThickness;
            set
            {
                if (InnerChart.OperationPointThickness != value)
                {
                    OnPropertyChanging("OperationPointThickness");
                    InnerChart.OperationPointThickness = value;
                    OnPropertyChanged("OperationPointThickness");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the modification point is enabled."),
        DefaultValue(true)]
        public bool ModificationPointEnabled
        {
            get => InnerChart.ModificationPointEnabled;
            set
            {
                if (InnerChart.ModificationPointEnabled != value)
                {
                    OnPropertyChanging("ModificationPointEnabled");
                    InnerChart.ModificationPointEnabled = value;
                    OnPropertyChanged("ModificationPointEnabled");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a color to draw the border of the ellipse of the modification point."),
        DefaultValue(typeof(Color), "Blue")]
        public Color ModificationPointColor
        {
            get => InnerChart.ModificationPointColor;
            set
            {
                if (InnerChart.ModificationPointColor != value)
                {
                    OnPropertyChanging("ModificationPointColor");
                    InnerChart.ModificationPointColor = value;
                    OnPropertyChanged("ModificationPointColor");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the diameter of the modification point."),
        DefaultValue(8.0)]
        public double ModificationPointSize
        {
            get => InnerChart.ModificationPointSize;
            set
            {
                if (InnerChart.ModificationPointSize != value)
                {
                    OnPropertyChanging("ModificationPointSize");
                    InnerChart.ModificationPointSize = value;
                    OnPropertyChanged("ModificationPointSize");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the border of the modification point."),
        DefaultValue(1.0)]
        public double ModificationPointThickness
        {
            get => InnerChart.ModificationPointThickness;
            set
            {
                if (InnerChart.ModificationPointThickness != value)
                {
                    OnPropertyChanging("ModificationPointThickness");
                    InnerChart.ModificationPointThickness = value;
                    OnPropertyChanged("ModificationPointThickness");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the number of decimal places at the x-axis."),
        DefaultValue(0)]
        public int XAxisDecimalPlaces
        {
            get => InnerChart.XAxisDecimalPlaces;
            set
            {
                if (InnerChart.XAxisDecimalPlaces != value)
                {
                    OnPropertyChanging("XAxisDecimalPlaces");
                    InnerChart.XAxisDecimalPlaces = value;
                    OnPropertyChanged("XAxisDecimalPlaces");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the number of decimal places at the y-axis."),
        DefaultValue(0)]
        public int DecimalPlaces
        {
            get => InnerChart.DecimalPlaces;
            set
            {
                if (InnerChart.DecimalPlaces != value)
                {
                    OnPropertyChanging("DecimalPlaces");
                    InnerChart.DecimalPlaces = value;
                    OnPropertyChanged("DecimalPlaces");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the color to draw the x-axis."),
        DefaultValue(typeof(Color), "Black")]
        public Color XAxisBrush
        {
            get => InnerChart.XAxisBrush;
            set
            {
                if (InnerChart.XAxisBrush != value)
                {
                    OnPropertyChanging("XAxisBrush");
                    InnerChart.XAxisBrush = value;
                    OnPropertyChanged("XAxisBrush");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the color to draw the y-axis."),
        DefaultValue(typeof(Color), "Black")]
        public Color YAxisBrush
        {
            get => InnerChart.YAxisBrush;
            set
            {
                if (InnerChart.YAxisBrush != value)
                {
                    OnPropertyChanging("YAxisBrush");
                    InnerChart.YAxisBrush = value;
                    OnPropertyChanged("YAxisBrush");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the x- and y-scale."),
        DefaultValue(2.0)]
        public double ScaleThickness
        {
            get => InnerChart.ScaleThickness;
            set
            {
                if (InnerChart.ScaleThickness != value)
                {
                    OnPropertyChanging("ScaleThickness");
                    InnerChart.ScaleThickness = value;
                    OnPropertyChanged("ScaleThickness");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the length of the indicators at the x- and y-scale."),
        DefaultValue(6.0)]
        public double ScaleLineLength
        {
            get => InnerChart.ScaleLineLength;
            set
            {
                if (InnerChart.ScaleLineLength != value)
                {
                    OnPropertyChanging("ScaleLineLength");
                    InnerChart.ScaleLineLength = value;
                    OnPropertyChanged("ScaleLineLength");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets the actual width of the scope."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ScopeWidth => InnerChart.ScopeWidth;

        [Category("UI Control"),
        Description("Gets the actual height of the scope."),
        Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double ScopeHeight => InnerChart.ScopeHeight;

        [Category("UI Control"),
        Description("Gets or sets the color that it used to draw the scope grid."),
        DefaultValue(typeof(Color), "Silver")]
        public Color ScopeGridBrush
        {
            get => InnerChart.ScopeGridBrush;
            set
            {
                if (InnerChart.ScopeGridBrush != value)
                {
                    OnPropertyChanging("ScopeGridBrush");
                    InnerChart.ScopeGridBrush = value;
                    OnPropertyChanged("ScopeGridBrush");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the thickness of the scope grid."),
        DefaultValue(1.0)]
        public double ScopeGridThickness
        {
            get => InnerChart.ScopeGridThickness;
            set
            {
                if (InnerChart.ScopeGridThickness != value)
                {
                    OnPropertyChanging("ScopeGridThickness");
                    InnerChart.ScopeGridThickness = value;
                    OnPropertyChanged("ScopeGridThickness");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the opacity of the scope grid."),
        DefaultValue(1.0)]
        public double ScopeGridOpacity
        {
            get => InnerChart.ScopeGridOpacity;
            set
            {
                if (InnerChart.ScopeGridOpacity != value)
                {
                    OnPropertyChanging("ScopeGridOpacity");
                    InnerChart.ScopeGridOpacity = value;
                    OnPropertyChanged("ScopeGridOpacity");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets the color that it used as background of the scope."),
        DefaultValue(typeof(Color), "White")]
        public Color ScopeBackground
        {
            get => InnerChart.ScopeBackground;
            set
            {
                if (InnerChart.ScopeBackground != value)
                {
                    OnPropertyChanging("ScopeBackground");
                    InnerChart.ScopeBackground = value;
                    OnPropertyChanged("ScopeBackground");
                }
            }
        }

        /// <summary>
        /// The setter forwards unconditionally and raises no property notifications.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets the zoom."),
        DefaultValue(1.0)]
        public double Zoom
        {
            get => InnerChart.Zoom;
            set => InnerChart.Zoom = value;
        }

        /// <summary>
        /// Enforced in the two keyboard reset handlers, because those paths do not go through the
        /// menu item's Enabled state.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the user can reset Value."),
        DefaultValue(true)]
        public bool AllowResetToReference
        {
            get => mAllowResetToReference;
            set
            {
                if (mAllowResetToReference != value)
                {
                    OnPropertyChanging("AllowResetToReference");
                    mAllowResetToReference = value;
                    OnPropertyChanged("AllowResetToReference");
                }
            }
        }

        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the menu item to reset Value is visible to the user."),
        DefaultValue(true)]
        public bool ResetToReferenceVisible
        {
            get => mResetToReferenceVisible;
            set
            {
                if (mResetToReferenceVisible != value)
                {
                    OnPropertyChanging("ResetToReferenceVisible");
                    mResetToReferenceVisible = value;
                    OnPropertyChanged("ResetToReferenceVisible");
                }
            }
        }

        /// <summary>
        /// Visibility is modeled by attaching or detaching the strip rather than through a separate
        /// flag.
        /// </summary>
        [Category("UI Control"),
        Description("Gets or sets a value indicating whether the ContextMenuStrip is visible."),
        DefaultValue(true)]
        public bool ContextMenuStripVisible
        {
            // Reports whether any strip is attached, so a strip assigned directly to
            // ContextMenuStrip also reads as visible.
            get => ContextMenuStrip != null;
            set
            {
                if (ContextMenuStripVisible != value)
                {
                    OnPropertyChanging("ContextMenuStripVisible");
                    // Showing reattaches the kept template; hiding only detaches it, so the
                    // template and its items survive.
                    ContextMenuStrip = value ? ContextMenuStripTemplate : null;
                    OnPropertyChanged("ContextMenuStripVisible");
                }
            }
        }

        #region Events

        /// <summary>
        /// Raised by OnCalculation before the built-in calculation. A handler sets Cancel to abort,
        /// or Handled to skip the input dialog and the default computation; Refresh still runs in
        /// that case.
        /// </summary>
        public event EventHandler<CalculationEventArgs> Calculation;

        /// <summary>
        /// Handlers may cancel the selection move or change NewLayer/NewX.
        /// InnerChart_SelectionChanging writes both back into the pending selection.
        /// </summary>
        public event EventHandler<ModificationPointChangingEventArgs> ModificationPointChanging;

        public event EventHandler<ModificationPointChangedEventArgs> ModificationPointChanged;

        /// <summary>
        /// Raised only by the "Edit Axis &gt; X-Axis" item, with the current x-axis decimal places.
        /// </summary>
        public event EventHandler<AxisPointsEventsArgs> ModifyAxisPointWithDialog;

        /// <summary>
        /// Raised instead of MapChanging when LayerMode is false. Handlers may cancel the edit or
        /// replace NewValue.
        /// </summary>
        public event EventHandler<CurveValueChangingEventArgs> CurveChanging;

        public event EventHandler<CurveValueChangedEventArgs> CurveChanged;

        /// <summary>
        /// Raised for layered data. It carries both x and layer and has the same cancel/replace
        /// contract as CurveChanging.
        /// </summary>
        public event EventHandler<MapValueChangingEventArgs> MapChanging;

        public event EventHandler<MapValueChangedEventArgs> MapChanged;

        /// <summary>
        /// ResetToReference and ResetOPToReference fill the arguments with (x, layer) points. The
        /// curve-reset paths raise it with no points added.
        /// </summary>
        public event EventHandler<ResetValueEventArgs> ResetValue;

        public event EventHandler<ResetIncrementEventArgs> ResetIncrement;

        public event EventHandler InnerChartFocusChanged;

        public event EventHandler<MouseEventArgs> InnerChartMouseDown;

        public event EventHandler<MouseEventArgs> InnerChartMouseUp;

        /// <summary>
        /// Raised on the UI thread through Invoke while IsMessageActive is true. Setting Cancel
        /// rejects the value and records that decision for the remaining cells of the same batch.
        /// </summary>
        public event EventHandler<CharacteristicInfoLimitEventArgs> ConstrainLimitViolation;

        #endregion

        public Chart2D()
            : base(false)
        {
            // Must come first: InitializeShortcuts and AddInnerChartEventHandler dereference
            // InnerChart, and so do the property accessors.
            InnerChart = new NORREFEN.Ixdalin.WindowsFormsIntegration.Chart2D();
            InnerChart.Dock = DockStyle.Fill;
            this.PanelContent.Controls.Add(InnerChart);

            InitializeShortcuts();
            AddInnerChartEventHandler();

            // The arrays are sized to the exact number of entries filled in below: 6, 5 and 1.
            ContextMenuStripTemplate = new Chart2DContextMenuStrip(this);
            TSICalculations = new ToolStripItem[6];
            TSIOPCalculations = new ToolStripItem[5];
            TSIHeaderEdit = new ToolStripItem[1];

            // Starts disabled because there is no Value yet. The Value setter enables it once data
            // is assigned.
            ContextMenuStripTemplate.Enabled = false;
            ContextMenuStrip = ContextMenuStripTemplate;

            // Each item's Tag carries the CalculationModes value that ContextMenu_Click casts
            // back. An item without a Tag is ignored by the click handler.
            TSICalculations[0] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeAdd, "+", ContextMenu_Click);
            TSICalculations[0].Tag = CalculationModes.Add;
            TSICalculations[1] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeMultiply, "*", ContextMenu_Click);
            TSICalculations[1].Tag = CalculationModes.Multiply;
            TSICalculations[2] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeDivide, "/", ContextMenu_Click);
            TSICalculations[2].Tag = CalculationModes.Divide;
            TSICalculations[3] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeNew, "=", ContextMenu_Click);
            TSICalculations[3].Tag = CalculationModes.New;
            TSICalculations[4] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModePercent, "%", ContextMenu_Click);
            TSICalculations[4].Tag = CalculationModes.Percent;

            // Only an X-direction interpolation entry is created. Calculate routes InterpolationX
            // and InterpolationY alike to Interpolate.
            var menuItem = Helper.CreateToolStripMenuItem("Interpolation");
            TSICalculations[5] = menuItem;
            var subMenuItem = Helper.AddToolStripMenuItem(menuItem, "X-Direction", ContextMenu_Click);
            subMenuItem.Tag = CalculationModes.InterpolationX;

            // The shortcut texts here are display strings only. The real key bindings are set on
            // the inner chart in InitializeShortcuts.
            TSIOPCalculations[0] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeAddOperationPoint, "Ctrl + +", ContextMenuOperationPoint_Click);
            TSIOPCalculations[0].Tag = CalculationModes.Add;
            TSIOPCalculations[1] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeMultiplyOperationPoint, "Ctrl + *", ContextMenuOperationPoint_Click);
            TSIOPCalculations[1].Tag = CalculationModes.Multiply;
            TSIOPCalculations[2] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeDivideOperationPoint, "Ctrl + /", ContextMenuOperationPoint_Click);
            TSIOPCalculations[2].Tag = CalculationModes.Divide;
            TSIOPCalculations[3] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModeNewOperationPoint, "Ctrl + Enter", ContextMenuOperationPoint_Click);
            TSIOPCalculations[3].Tag = CalculationModes.New;
            TSIOPCalculations[4] = Helper.CreateToolStripMenuItem(Properties.Resources.CalculationModePercentOperationPoint, "Ctrl + %", ContextMenuOperationPoint_Click);
            TSIOPCalculations[4].Tag = CalculationModes.Percent;

            // The shortcut texts for the fix and reset items are produced from the same Keys
            // combinations that InitializeShortcuts assigns.
            TSIOPFix = Helper.CreateToolStripMenuItem("Fix Operating Point", Helper.ToShortcutString(Keys.L | Keys.Shift | Keys.Control), ContextMenuFixOperationPoint_Click);
            TSIOPClearFixed = Helper.CreateToolStripMenuItem("Clear Fixed Operating Points", ContextMenuClearFixedOperationPoints_Click);
            TSIResetToReference = Helper.CreateToolStripMenuItem("Reset selected point(s) to reference", Helper.ToShortcutString(Keys.R | Keys.Control), ResetToReference);
            TSIOPResetToReference = Helper.CreateToolStripMenuItem("Reset Operating Point to reference", ResetOPToReference);
            TSIResetMapToReference = Helper.CreateToolStripMenuItem("Reset curve to reference page", Helper.ToShortcutString(Keys.R | Keys.Shift | Keys.Control), ResetCurveToReference);

            // HeaderEditContextMenuItem and TSIHeaderEdit[0] refer to the same parent item.
            HeaderEditContextMenuItem = Helper.CreateToolStripMenuItem("Edit Axis");
            TSIHeaderEdit[0] = HeaderEditContextMenuItem;
            TSIHeaderEditX = Helper.AddToolStripMenuItem(HeaderEditContextMenuItem, "X-Axis", HeaderAxisEditContextMenuClick);
            TSIHeaderEditX.Tag = AxisTypes.X;
        }

        /// <summary>
        /// Only a ToolStripMenuItem with a non-null Tag is handled. Only AxisTypes.X raises
        /// ModifyAxisPointWithDialog; any other tag value does nothing.
        /// </summary>
        private void HeaderAxisEditContextMenuClick(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem && ((ToolStripMenuItem)sender).Tag != null)
            {
                var axisType = (AxisTypes)((ToolStripMenuItem)sender).Tag;
                if (axisType == AxisTypes.X)
                {
                    ModifyAxisPointWithDialog?.Invoke(this, new AxisPointsEventsArgs(axisType, XAxisDecimalPlaces));
                }
            }
        }

        /// <summary>
        /// Binds every edit action of the inner chart to a key. Selection actions use the plain
        /// key, and operation-point actions use the same key with Control. The numpad
        /// Add/Multiply/Divide keys are registered as alternatives next to the character-derived
        /// keys from Helper.ToKeys.
        /// </summary>
        private void InitializeShortcuts()
        {
            var add = Helper.ToKeys('+');
            var multiply = Helper.ToKeys('*');
            var divide = Helper.ToKeys('/');
            var percent = Helper.ToKeys('%');
            var newvalue = Helper.ToKeys('=');
            InnerChart.AddSelectionShortcut = add;
            InnerChart.AddSelectionShortcutAlternative = Keys.Add;
            // M increments and N decrements by Increment without opening a dialog. Their
            // operation-point forms add Control.
            InnerChart.DecrementSelectionShortcut = Keys.N;
            InnerChart.DivideSelectionShortcut = divide;
            InnerChart.DivideSelectionShortcutAlternative = Keys.Divide;
            InnerChart.IncrementSelectionShortcut = Keys.M;
            InnerChart.MultiplySelectionShortcut = multiply;
            InnerChart.MultiplySelectionShortcutAlternative = Keys.Multiply;
            InnerChart.NewValueSelectionShortcut = newvalue;
            InnerChart.PercentSelectionShortcut = percent;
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
            // The flags LButton (1), MButton (4) and Back (8) combine to 13, the value of
            // Keys.Enter. This matches the "Ctrl + Enter" text on the operation-point "new value"
            // menu item.
            InnerChart.NewValueOperationPointShortcut = Keys.LButton | Keys.MButton | Keys.Back | Keys.Control;
            InnerChart.PercentOperationPointShortcut = Keys.Control | percent;
            InnerChart.ResetCurveToReferenceShortcut = Keys.R | Keys.Shift | Keys.Control;
        }

        /// <summary>
        /// Every handler attached here has a matching removal in RemoveInnerChartEventHandler. A
        /// handler added to one list without being added to the other stays attached after Dispose.
        /// </summary>
        private void AddInnerChartEventHandler()
        {
            InnerChart.SelectionChanging += InnerChart_SelectionChanging;
            InnerChart.SelectionChanged += InnerChart_SelectionChanged;
            InnerChart.ValueChanging += InnerChart_ValueChanging;
            InnerChart.ValueChanged += InnerChart_ValueChanged;
            InnerChart.FocusChanged += InnerChart_FocusChanged;
            InnerChart.MouseDown += InnerChart_MouseDown;
            InnerChart.MouseUp += InnerChart_MouseUp;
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
            InnerChart.ResetCurveToReference += InnerChart_ResetCurveToReference;
        }

        /// <summary>
        /// Detaches from the inner chart and the menu items before base disposal. It disposes
        /// whatever strip is currently attached and drops the reference to the template.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InnerChart is never reassigned after construction, so this null test only
                // matters when the constructor failed partway.
                if (InnerChart != null)
                {
                    RemoveInnerChartEventHandler();
                }
                ClearToolStripItems();
                this.ContextMenuStrip?.Dispose();
                this.ContextMenuStrip = null;
                ContextMenuStripTemplate = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Unhooks the click handlers this control attached to the kept items and drops the
        /// references. After this, GetActionList can no longer be used.
        /// </summary>
        private void ClearToolStripItems()
        {
            if (TSICalculations != null)
            {
                // The interpolation parent at index 5 never had ContextMenu_Click attached.
                // Removing a delegate that is not attached does nothing, so the loop can treat
                // every entry the same way.
                foreach (var item in TSICalculations)
                {
                    item.Click -= this.ContextMenu_Click;
                }
                TSICalculations = null;
            }
            if (TSIResetToReference != null)
            {
                TSIResetToReference.Click -= ResetToReference;
                TSIResetToReference = null;
            }
            if (TSIOPCalculations != null)
            {
                foreach (var item in TSIOPCalculations)
                {
                    item.Click -= ContextMenuOperationPoint_Click;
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

        /// <summary>
        /// Mirror of AddInnerChartEventHandler. It must list exactly the same handlers.
        /// </summary>
        private void RemoveInnerChartEventHandler()
        {
            InnerChart.SelectionChanging -= InnerChart_SelectionChanging;
            InnerChart.SelectionChanged -= InnerChart_SelectionChanged;
            InnerChart.ValueChanging -= InnerChart_ValueChanging;
            InnerChart.ValueChanged -= InnerChart_ValueChanged;
            InnerChart.FocusChanged -= InnerChart_FocusChanged;
            InnerChart.MouseDown -= InnerChart_MouseDown;
            InnerChart.MouseUp -= InnerChart_MouseUp;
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
            InnerChart.ResetCurveToReference -= InnerChart_ResetCurveToReference;
        }

        /// <summary>
        /// Without a parent the highlight is drawn on the inner chart itself; otherwise the base
        /// control handles it.
        /// </summary>
        public override void ShowHighlightLayer(Color color)
        {
            if (this.Parent == null)
            {
                InnerChart.ShowHighlightLayer(color);
            }
            else
            {
                base.ShowHighlightLayer(color);
            }
        }

        /// <summary>
        /// Mirrors ShowHighlightLayer, so hiding uses the same target that showing chose.
        /// </summary>
        public override void HideHighlightLayer()
        {
            if (this.Parent == null)
            {
                InnerChart.HideHighlightLayer();
            }
            else
            {
                base.HideHighlightLayer();
            }
        }

        /// <summary>
        /// Shared handler for the selection calculation items. It passes the item's text as the
        /// dialog caption and false to mark the selection rather than the operation point.
        /// </summary>
        private void ContextMenu_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            if (item != null && item.Tag != null)
            {
                OnCalculation((CalculationModes)item.Tag, item.Text, false);
            }
        }

        /// <summary>
        /// Same as ContextMenu_Click, but passes true so the calculation targets the
        /// operation-point range.
        /// </summary>
        private void ContextMenuOperationPoint_Click(object sender, EventArgs e)
        {
            var item = sender as ToolStripMenuItem;
            if (item != null && item.Tag != null)
            {
                OnCalculation((CalculationModes)item.Tag, item.Text, true);
            }
        }

        /// <summary>
        /// Checks the same conditions that govern the menu, so the Ctrl+Shift+L shortcut, which
        /// calls this handler too, is ignored when operation-point items are hidden or no
        /// characteristic is set.
        /// </summary>
        private void ContextMenuFixOperationPoint_Click(object sender, EventArgs e)
        {
            if (mCharacteristic != null && mOperationPointContextMenuVisible)
            {
                mCharacteristic.FixOperationPoint();
            }
        }

        /// <summary>
        /// Guarded like the fix handler. It asks the characteristic to drop every fixed operation
        /// point.
        /// </summary>
        private void ContextMenuClearFixedOperationPoints_Click(object sender, EventArgs e)
        {
            if (mCharacteristic != null && mOperationPointContextMenuVisible)
            {
                mCharacteristic.ClearFixedOperationPoints();
            }
        }

        /// <summary>
        /// The new color travels in the sender argument. Any sender that is not a boxed Color makes
        /// this cast throw InvalidCastException.
        /// </summary>
        public void ModificationPointColorChangedReceive(object sender, EventArgs e)
        {
            ModificationPointColor = (Color)sender;
        }

        /// <summary>
        /// Re-raises the inner chart's mouse event, passing the inner chart as sender, not this
        /// control.
        /// </summary>
        private void InnerChart_MouseDown(object sender, MouseEventArgs e)
        {
            InnerChartMouseDown?.Invoke(sender, e);
        }

        private void InnerChart_MouseUp(object sender, MouseEventArgs e)
        {
            InnerChartMouseUp?.Invoke(sender, e);
        }

        /// <summary>
        /// The keyboard selection handlers from here on mirror the menu items and pass the matching
        /// resource text as the dialog caption.
        /// </summary>
        private void InnerChart_AddSelection(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Add, Properties.Resources.CalculationModeAdd, false);
        }

        /// <summary>
        /// Increment and decrement skip OnCalculation. They raise no Calculation event, open no
        /// dialog and do not call Refresh; they apply Subtract or Add with Increment directly.
        /// </summary>
        private void InnerChart_DecrementSelection(object sender, EventArgs e)
        {
            CalculateAndSetMPValue(CalculationModes.Subtract, mIncrement);
        }

        private void InnerChart_DivideSelection(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Divide, Properties.Resources.CalculationModeDivide, false);
        }

        private void InnerChart_IncrementSelection(object sender, EventArgs e)
        {
            CalculateAndSetMPValue(CalculationModes.Add, mIncrement);
        }

        private void InnerChart_MultiplySelection(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Multiply, Properties.Resources.CalculationModeMultiply, false);
        }

        private void InnerChart_NewValueSelection(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.New, Properties.Resources.CalculationModeNew, false);
        }

        private void InnerChart_PercentSelection(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Percent, Properties.Resources.CalculationModePercent, false);
        }

        /// <summary>
        /// The keyboard path bypasses the disabled menu item, so the permission is checked here.
        /// </summary>
        private void InnerChart_ResetSelectionToReference(object sender, EventArgs e)
        {
            if (!mAllowResetToReference)
            {
                return;
            }
            // Reuses the menu handler, so the reset covers the same selection rectangle as the
            // menu item.
            ResetToReference(this, e);
        }

        /// <summary>
        /// Operation-point handlers pass true; OnCalculation then returns early when OperationPoint
        /// is off.
        /// </summary>
        private void InnerChart_AddOperationPoint(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Add, Properties.Resources.CalculationModeAddOperationPoint, true);
        }

        /// <summary>
        /// Like the selection decrement, but over the operation-point x range on
        /// OperationPointLayer. CalculateAndSetOPValue returns early while OperationPoint is false.
        /// </summary>
        private void InnerChart_DecrementOperationPoint(object sender, EventArgs e)
        {
            CalculateAndSetOPValue(CalculationModes.Subtract, mIncrement);
        }

        private void InnerChart_DivideOperationPoint(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Divide, Properties.Resources.CalculationModeDivideOperationPoint, true);
        }

        /// <summary>
        /// Routes through the menu handler so the characteristic and visibility checks apply to the
        /// shortcut as well.
        /// </summary>
        private void InnerChart_FixOperationPoint(object sender, EventArgs e)
        {
            ContextMenuFixOperationPoint_Click(this, e);
        }

        private void InnerChart_IncrementOperationPoint(object sender, EventArgs e)
        {
            CalculateAndSetOPValue(CalculationModes.Add, mIncrement);
        }

        private void InnerChart_MultiplyOperationPoint(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Multiply, Properties.Resources.CalculationModeMultiplyOperationPoint, true);
        }

        private void InnerChart_NewValueOperationPoint(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.New, Properties.Resources.CalculationModeNewOperationPoint, true);
        }

        private void InnerChart_PercentOperationPoint(object sender, EventArgs e)
        {
            OnCalculation(CalculationModes.Percent, Properties.Resources.CalculationModePercentOperationPoint, true);
        }

        /// <summary>
        /// Raises ResetValue with no points, as the menu's curve reset does, but only when reset is
        /// allowed.
        /// </summary>
        private void InnerChart_ResetCurveToReference(object sender, EventArgs e)
        {
            if (!mAllowResetToReference)
            {
                return;
            }
            OnResetValue(new ResetValueEventArgs());
        }

        /// <summary>
        /// Builds the changing arguments from the current primary cell and the proposed one, using
        /// -1 for a missing selection on either side. After the handlers run, the cancel flag and
        /// any redirected layer/x are copied back.
        /// </summary>
        private void InnerChart_SelectionChanging(object sender, NORREFEN.Ixdalin.XamlControls.Chart2DSelectionCancelEventArgs e)
        {
            var args = new ModificationPointChangingEventArgs(InnerChart.Selection?.PrimaryLayer ?? -1, InnerChart.Selection?.PrimaryX ?? -1, -1,
                e.Selection?.PrimaryLayer ?? -1, e.Selection?.PrimaryX ?? -1, -1);
            ModificationPointChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
            // A null proposed selection has nowhere to take the redirect, so only the cancel flag
            // is applied.
            if (e.Selection != null)
            {
                e.Selection.PrimaryLayer = args.NewLayer;
                e.Selection.PrimaryX = args.NewX;
            }
        }

        /// <summary>
        /// Reports the full selected rectangle along with the primary cell. When the selection is
        /// null, every index is -1.
        /// </summary>
        private void InnerChart_SelectionChanged(object sender, EventArgs e)
        {
            ModificationPointChangedEventArgs args = null;
            if (InnerChart.Selection != null)
            {
                args = new ModificationPointChangedEventArgs(InnerChart.Selection.PrimaryLayer, InnerChart.Selection.PrimaryX, -1)
                {
                    StartLayer = InnerChart.Selection.StartLayer,
                    EndLayer = InnerChart.Selection.EndLayer,
                    StartX = InnerChart.Selection.StartX,
                    EndX = InnerChart.Selection.EndX
                };
            }
            else
            {
                args = new ModificationPointChangedEventArgs(-1, -1, -1);
            }
            ModificationPointChanged?.Invoke(this, args);
        }

        private void InnerChart_ValueChanging(object sender, NORREFEN.Ixdalin.XamlControls.Chart2DValueChangingEventArgs e)
        {
            /*
             *  Ignore the event of all Chart2DValueChanging in order
             *  to prevent reentrant calls, run into an outofstack error
             *  In fact, there is some internal chart entities that call Chart2DValueChanging event while
             *  it is already invoking, this reenters the caller object location.
             */

            InnerChart.ValueChanging -= InnerChart_ValueChanging;
            // SetValue calls OnValueChanging directly, so batch edits do not pass through this
            // handler.
            OnValueChanging(e);
            InnerChart.ValueChanging += InnerChart_ValueChanging;
        }

        /// <summary>
        /// IsMessageActive stays true only while the violation handlers run. Before they run,
        /// InnerChartMouseUp is raised with a synthetic left-button release at the current screen
        /// cursor position.
        /// </summary>
        private void OnConstrainLimitViolation(CharacteristicInfoLimitEventArgs e)
        {
            IsMessageActive = true;
            InnerChart_MouseUp(this, new MouseEventArgs(MouseButtons.Left, 1, Cursor.Position.X, Cursor.Position.Y, 1));
            ConstrainLimitViolation?.Invoke(this, e);
            IsMessageActive = false;
        }

        /// <summary>
        /// Checks one value against [min, max] and settles the outcome with the user once per
        /// batch. The first violation with AskUser set raises ConstrainLimitViolation and stores
        /// the answer in UserDecision. Later violations sharing the same helper reuse that answer
        /// without asking again. A value inside the range returns None.
        /// </summary>
        private ViolationResult RaiseLimitViolation(int x, int y, double min, double max, double phyDblValue, UserPermissionHelper constrainHelper, ViolationType violationType)
        {
            // Example with min 0 and max 100. For 120, maxViolated and minViolated are both true.
            // For -5, only minViolated is true. For 50, or for NaN, both are false and None is
            // returned. minViolated therefore means "outside the range on either side".
            bool maxViolated = phyDblValue > max;
            bool minViolated = phyDblValue < min || maxViolated;

            if (minViolated)
            {
                if (constrainHelper.AskUser)
                {
                    // For a hard violation, the suggested value is the bound that was crossed: 100
                    // for 120 in the example. A soft violation suggests the entered value itself.
                    double constraintValue = violationType == ViolationType.Hard ? (maxViolated ? max : min) : phyDblValue;
                    CharacteristicInfoLimitEventArgs e = new CharacteristicInfoLimitEventArgs(phyDblValue, maxViolated, x, y, constraintValue, violationType);
                    // When the batch crossed both a soft and a hard limit, the event reports
                    // HardAndSoft and suggests the group's hard limit instead.
                    if (constrainHelper.GroupSoftLimitViolated && constrainHelper.GroupHardLimitViolated)
                    {
                        e.ViolatedType = ViolationType.HardAndSoft;
                        e.ConstraintValue = constrainHelper.GroupHardLimit;
                    }
                    // Control.Invoke runs the delegate on the control's UI thread and blocks until
                    // it returns. So e.Cancel is read only after every handler has run.
                    this.Invoke(new Action(() => { OnConstrainLimitViolation(e); }));
                    constrainHelper.UserDecision = !e.Cancel;
                    // Clearing AskUser makes every later cell sharing this helper take the
                    // UserDecision branch below.
                    constrainHelper.AskUser = false;
                    if (!e.Cancel)
                        return ViolationResult.Accepted;
                    else return ViolationResult.Rejected;
                }
                else
                {
                    if (constrainHelper.UserDecision)
                        return ViolationResult.Accepted;
                    else return ViolationResult.Rejected;
                }
            }
            return ViolationResult.None;
        }

        /// <summary>
        /// Runs the hard check first; a rejection cancels at once. Otherwise the soft check runs,
        /// unless the old value is already outside the soft band, and its outcome decides whether
        /// the edit moves on to the curve/map handlers. LimitViolationRaised is set whenever the
        /// soft check found a violation.
        /// </summary>
        private void OnValueChanging(NORREFEN.Ixdalin.XamlControls.Chart2DValueChangingEventArgs e)
        {
            // NewValue and OldValue are unboxed as double, so a value that is not a boxed double
            // throws here.
            ViolationResult result = RaiseLimitViolation(e.Layer, e.X, Minimum, Maximum, (double)e.NewValue, e.PermissionHelper, ViolationType.Hard);
            if (result != ViolationResult.Rejected)
            {
                double ChartOldValue = (double)e.OldValue; // the previous Cell value before writting new value.
                if (!ViolationHelper.AlreadySoftLimitViolated(ChartOldValue, Minimum, Maximum, AlarmLow, AlarmHigh))
                {
                    result = RaiseLimitViolation(e.Layer, e.X, AlarmLow, AlarmHigh, (double)e.NewValue, e.PermissionHelper, ViolationType.Soft);
                    if (result != ViolationResult.Rejected)
                        OnValidatedValueChanging(e);
                    else e.Cancel = true;
                    // Set for both Accepted and Rejected outcomes of the soft check, but not for a
                    // hard-limit rejection, which cancels above.
                    if (result != ViolationResult.None)
                        e.LimitViolationRaised = true;
                }
                else OnValidatedValueChanging(e); // since the min and max ranges were already violated, skip their verification.
            }
            else e.Cancel = true;
        }

        /// <summary>
        /// Chooses the map or curve event by LayerMode. A handler's cancel and replacement value
        /// are copied back into the inner chart's arguments.
        /// </summary>
        private void OnValidatedValueChanging(NORREFEN.Ixdalin.XamlControls.Chart2DValueChangingEventArgs e)
        {
            if (LayerMode)
            {
                var args = new MapValueChangingEventArgs(e.X, e.Layer, e.OldValue, e.NewValue, e.PermissionHelper);
                OnMapChanging(args);
                e.Cancel = args.Cancel;
                // The handler's NewValue is unboxed as double, so it must remain a double.
                e.NewValue = (double)args.NewValue;
            }
            else
            {
                var args = new CurveValueChangingEventArgs(e.X, e.OldValue, e.NewValue, e.PermissionHelper);
                OnCurveChanging(args);
                e.Cancel = args.Cancel;
                e.NewValue = (double)args.NewValue;
            }
        }

        private void InnerChart_ValueChanged(object sender, NORREFEN.Ixdalin.XamlControls.Chart2DValueChangedEventArgs e)
        {
            OnValueChanged(e);
        }

        /// <summary>
        /// Mirrors OnValidatedValueChanging: layered data raises MapChanged, a single layer raises
        /// CurveChanged. LastEvent lets listeners tell the final cell of a batch.
        /// </summary>
        private void OnValueChanged(NORREFEN.Ixdalin.XamlControls.Chart2DValueChangedEventArgs e)
        {
            if (LayerMode)
            {
                OnMapChanged(new MapValueChangedEventArgs(e.X, e.Layer, e.Value, e.LastEvent));
            }
            else
            {
                OnCurveChanged(new CurveValueChangedEventArgs(e.X, e.Value, e.LastEvent));
            }
        }

        /// <summary>
        /// Does nothing without a selection. Points are listed layer by layer as Point(x, layer).
        /// For example, layers 0–1 and x 3–4 give (3,0), (4,0), (3,1), (4,1).
        /// </summary>
        private void ResetToReference(object sender, EventArgs e)
        {
            if (InnerChart.Selection != null)
            {
                var points = new List<Point>();
                for (int layer = InnerChart.Selection.StartLayer; layer <= InnerChart.Selection.EndLayer; layer++)
                {
                    for (int x = InnerChart.Selection.StartX; x <= InnerChart.Selection.EndX; x++)
                    {
                        points.Add(new Point(x, layer));
                    }
                }
                OnResetValue(new ResetValueEventArgs(points));
            }
        }

        private void ResetCurveToReference(object sender, EventArgs e)
        {
            OnResetValue(new ResetValueEventArgs());
        }

        /// <summary>
        /// Unlike the keyboard handlers, this method does not itself check mAllowResetToReference;
        /// the menu item's Enabled state carries that rule.
        /// </summary>
        private void ResetOPToReference(object sender, EventArgs e)
        {
            var args = new ResetValueEventArgs();
            // Both range ends are included. A start index of 2 and an end index of 4 add three
            // points on OperationPointLayer.
            for (int x = InnerChart.XAxisOperationPointStartIndex; x <= InnerChart.XAxisOperationPointEndIndex; x++)
            {
                args.Points.Add(new Point(x, InnerChart.OperationPointLayer));
            }
            OnResetValue(args);
        }

        /// <summary>
        /// Returns without a selection for selection edits, and while OperationPoint is off for
        /// operation-point edits. Otherwise Calculation handlers may cancel or take over. Unless
        /// they cancel, Refresh runs at the end, whether the default calculation ran or not.
        /// </summary>
        private void OnCalculation(CalculationModes mode, string text, bool operationPoint)
        {
            if (!operationPoint && InnerChart.Selection == null)
            {
                return;
            }
            if (operationPoint && !OperationPoint)
            {
                return;
            }
            bool handled = false;
            if (Calculation != null)
            {
                var args = new CalculationEventArgs(mode);
                Calculation(this, args);
                if (args.Cancel)
                {
                    return;
                }
                if (args.Handled)
                {
                    handled = true;
                }
            }
            if (!handled)
            {
                Calculate(mode, text, operationPoint);
            }
            this.Refresh();
        }

        /// <summary>
        /// Interpolation works on the selection directly and opens no dialog. Every other mode
        /// shows InputForm with the current value of the primary cell, or of the first
        /// operation-point cell, as the suggestion. A null result from the dialog leaves every
        /// value untouched.
        /// </summary>
        private void Calculate(CalculationModes mode, string text, bool operationPoint)
        {
            if (mode == CalculationModes.InterpolationX || mode == CalculationModes.InterpolationY)
            {
                Interpolate(mode, InnerChart.Selection);
            }
            else
            {
                double value = double.NaN;
                if (!operationPoint)
                {
                    value = InnerChart.GetValue(InnerChart.Selection.PrimaryLayer, InnerChart.Selection.PrimaryX);
                }
                else
                {
                    value = InnerChart.GetValue(OperationPointLayer, InnerChart.XAxisOperationPointStartIndex);
                }
                var modeValue = InputForm.Show(text, ValueObjectTypes.Physical, DecimalPlaces, value, mode);
                if (modeValue.HasValue)
                {
                    if (!operationPoint)
                    {
                        CalculateAndSetMPValue(mode, modeValue.Value);
                    }
                    else
                    {
                        CalculateAndSetOPValue(mode, modeValue.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies Value into a [x, layer] matrix, since Value is stored [layer][x], and passes the
        /// selection as a rectangle. The interpolated cells are then read back from the matrix and
        /// written through SetValue. For StartX 2, EndX 5, StartLayer 0, EndLayer 1, the rectangle
        /// is (2, 0, 4, 2).
        /// </summary>
        private void Interpolate(CalculationModes mode, NORREFEN.Ixdalin.XamlControls.Chart2DSelection selection)
        {
            var rect = new Rectangle(selection.StartX, selection.StartLayer, selection.EndX - selection.StartX + 1, selection.EndLayer - selection.StartLayer + 1);
            // Assumes every layer holds at least XAxisValue.Length points. A shorter row throws
            // IndexOutOfRangeException in the copy loop.
            var values = new double[XAxisValue.Length, Value.Length];
            for (int x = 0; x < XAxisValue.Length; x++)
            {
                for (int layer = 0; layer < Value.Length; layer++)
                {
                    values[x, layer] = Value[layer][x];
                }
            }
            Tools.Interpolate(XAxisValue, true, values, rect);
            // Check if a limit violation were generated in the entire array.
            var helper = new UserPermissionHelper();
            var items = new List<Tuple<int, int, double, double, bool, UserPermissionHelper>>();
            for (int layer = selection.StartLayer; layer <= selection.EndLayer; layer++)
            {
                for (int x = selection.StartX; x <= selection.EndX; x++)
                {
                    // Every cell is fed to the same helper before any write, so its group flags
                    // describe the whole batch when the first violation is settled.
                    ViolationHelper.UpdateViolationType(Minimum, Maximum, AlarmLow, AlarmHigh, values[x, layer], helper, ConstrainValue);
                    var item = new Tuple<int, int, double, double, bool, UserPermissionHelper>(layer, x, Value[layer][x], values[x, layer], layer == selection.EndLayer && x == selection.EndX, helper);
                    items.Add(item);
                }
            }
            // Write Cells values.
            foreach (var item in items)
            {
                // Values are written only after the whole batch has been checked. A single user
                // decision, stored in the shared helper, applies to every violating cell.
                SetValue(item.Item1, item.Item2, item.Item3, item.Item4, item.Item5, item.Item6);
            }
        }

        /// <summary>
        /// Clamps to the hard limits: with Minimum 0 and Maximum 100, -5 becomes 0 and 130 becomes
        /// 100. NaN fails both comparisons and is returned unchanged.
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

        /// <summary>
        /// Runs the full validation for one cell. If it is not cancelled, the value is constrained
        /// by the inner chart, CurveChanged/MapChanged is raised, and only then is the value stored
        /// in Value. Listeners of the changed event therefore still find the old value in the
        /// array.
        /// </summary>
        private void SetValue(int layer, int x, double oldValue, double newValue, bool lastEvent, UserPermissionHelper helper)
        {
            var args = new NORREFEN.Ixdalin.XamlControls.Chart2DValueChangingEventArgs(layer, x, oldValue, newValue, helper);
            OnValueChanging(args);
            if (!args.Cancel)
            {
                args.NewValue = InnerChart.ConstrainValue(args.NewValue);
                OnValueChanged(new NORREFEN.Ixdalin.XamlControls.Chart2DValueChangedEventArgs(layer, x, args.NewValue, lastEvent));
                Value[layer][x] = args.NewValue;
            }
        }

        /// <summary>
        /// First pass: every cell in the selection gets its new value from Tools.Calculate and is
        /// registered with one shared helper. Second pass: the cells are written in layer-major
        /// order. For layers 0–1 and x 2–3, the order is (0,2), (0,3), (1,2), (1,3), and only (1,3)
        /// is flagged as the last event.
        /// </summary>
        private void CalculateAndSetMPValue(CalculationModes mode, double modeValue)
        {
            if (InnerChart.Selection == null)
            {
                return;
            }
            // Check if a limit violation were generated in the entire array.
            var helper = new UserPermissionHelper();
            var items = new List<Tuple<int, int, double, double, bool, UserPermissionHelper>>();
            for (int layer = InnerChart.Selection.StartLayer; layer <= InnerChart.Selection.EndLayer; layer++)
            {
                for (int x = InnerChart.Selection.StartX; x <= InnerChart.Selection.EndX; x++)
                {
                    var value = InnerChart.GetValue(layer, x);
                    var newValue = Tools.Calculate(value, mode, modeValue);
                    ViolationHelper.UpdateViolationType(Minimum, Maximum, AlarmLow, AlarmHigh, newValue, helper, ConstrainValue);
                    var item = new Tuple<int, int, double, double, bool, UserPermissionHelper>(layer, x, value, newValue, layer == InnerChart.Selection.EndLayer && x == InnerChart.Selection.EndX, helper);
                    items.Add(item);
                }
            }
            // Write Cells values.
            foreach (var item in items)
            {
                SetValue(item.Item1, item.Item2, item.Item3, item.Item4, item.Item5, item.Item6);
            }
        }

        /// <summary>
        /// Same two-pass scheme as CalculateAndSetMPValue, but over the operation-point x range on
        /// OperationPointLayer. The last event is the cell at the end index.
        /// </summary>
        private void CalculateAndSetOPValue(CalculationModes mode, double modeValue)
        {
            if (!OperationPoint)
            {
                return;
            }
            // Check if a limit violation were generated in the entire array.
            var helper = new UserPermissionHelper();
            var items = new List<Tuple<int, int, double, double, bool, UserPermissionHelper>>();
            for (int x = InnerChart.XAxisOperationPointStartIndex; x <= InnerChart.XAxisOperationPointEndIndex; x++)
            {
                var value = InnerChart.GetValue(OperationPointLayer, x);
                var newValue = Tools.Calculate(value, mode, modeValue);
                ViolationHelper.UpdateViolationType(Minimum, Maximum, AlarmLow, AlarmHigh, newValue, helper, ConstrainValue);
                var item = new Tuple<int, int, double, double, bool, UserPermissionHelper>(OperationPointLayer, x, value, newValue, x == InnerChart.XAxisOperationPointEndIndex, helper);
                items.Add(item);
            }
            // Write Cells values.
            foreach (var item in items)
            {
                SetValue(item.Item1, item.Item2, item.Item3, item.Item4, item.Item5, item.Item6);
            }
        }

        /// <summary>
        /// Re-raises the inner chart's focus change, passing the inner chart as sender.
        /// </summary>
        private void InnerChart_FocusChanged(object sender, EventArgs e)
        {
            InnerChartFocusChanged?.Invoke(sender, e);
        }

        private void OnResetValue(ResetValueEventArgs e)
        {
            ResetValue?.Invoke(this, e);
        }

        /// <summary>
        /// Convenience overload that raises ResetIncrement with fresh, empty arguments.
        /// </summary>
        private void OnResetIncrement()
        {
            OnResetIncrement(new ResetIncrementEventArgs());
        }

        private void OnResetIncrement(ResetIncrementEventArgs e)
        {
            ResetIncrement?.Invoke(this, e);
        }

        private void OnCurveChanging(CurveValueChangingEventArgs e)
        {
            CurveChanging?.Invoke(this, e);
        }

        private void OnCurveChanged(CurveValueChangedEventArgs e)
        {
            CurveChanged?.Invoke(this, e);
        }

        private void OnMapChanging(MapValueChangingEventArgs e)
        {
            MapChanging?.Invoke(this, e);
        }

        private void OnMapChanged(MapValueChangedEventArgs e)
        {
            MapChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Repaints the header control and then forces the inner chart to refresh as well;
        /// OnCalculation relies on this after each edit.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            InnerChart.Refresh();
        }

        public void ResetZoom()
        {
            InnerChart.ResetZoom();
        }

        /// <summary>
        /// Applies a selection pushed from elsewhere. The arguments are cloned before being
        /// changed, so the sender's object is left untouched. When Layer is -1, the Y fields are
        /// used as the layer indices instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ModificationPointChangedReceive(object sender, ModificationPointChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            e = e.Clone();
            if (e.Layer == -1)
            {
                e.Layer = e.Y;
                e.StartLayer = e.StartY;
                e.EndLayer = e.EndY;
            }
            var selection = new NORREFEN.Ixdalin.XamlControls.Chart2DSelection(e.Layer, e.X)
            {
                StartLayer = e.StartLayer,
                EndLayer = e.EndLayer,
                StartX = e.StartX,
                EndX = e.EndX
            };
            // Replaces the inner chart's selection. The rectangle comes from the cloned arguments
            // and the primary cell from Layer and X.
            InnerChart.Selection = selection;
        }

        /// <summary>
        /// Wraps one curve as a single-layer value for the Value property. The returned array holds
        /// the same array instance that was passed in, not a copy. Null in gives null out.
        /// </summary>
        public static double[][] CreateValue(double[] value)
        {
            if (value is null)
            {
                return null;
            }
            double[][] val = new double[1][];
            val[0] = value;
            return val;
        }

        /// <summary>
        /// Builds the action list on each call from the kept items, refreshing their Enabled and
        /// Visible states first. Only the separators are new objects. A read-only chart gets an
        /// empty array.
        /// </summary>
        ToolStripItem[] NORREFEN.Controls.ISupportDynamicActionList.GetActionList()
        {
            var menu = new List<ToolStripItem>();
            if (!IsReadOnly)
            {
                menu.AddRange(TSICalculations);
                if (mOperationPointContextMenuVisible)
                {
                    menu.Add(new ToolStripSeparator());
                    foreach (var item in TSIOPCalculations)
                    {
                        item.Enabled = OperationPoint;
                    }
                    menu.AddRange(TSIOPCalculations);
                    if (mCharacteristic != null)
                    {
                        menu.Add(new ToolStripSeparator());
                        TSIOPFix.Enabled = OperationPoint;
                        menu.Add(TSIOPFix);
                        // The clear item is enabled only while the characteristic holds at least
                        // one fixed operation point.
                        TSIOPClearFixed.Enabled = mCharacteristic.FixedOperationPoints.Count > 0;
                        menu.Add(TSIOPClearFixed);
                    }
                }
                if (mResetToReferenceVisible)
                {
                    menu.Add(new ToolStripSeparator());
                    TSIResetToReference.Enabled = mAllowResetToReference;
                    menu.Add(TSIResetToReference);
                    TSIResetMapToReference.Enabled = mAllowResetToReference;
                    menu.Add(TSIResetMapToReference);
                    if (mOperationPointContextMenuVisible)
                    {
                        TSIOPResetToReference.Enabled = mAllowResetToReference && OperationPoint;
                        menu.Add(TSIOPResetToReference);
                    }
                }
                // Visibility and inclusion both follow XAxisState. The X-Axis child is hidden and
                // the whole "Edit Axis" entry is left out while the axis is ReadOnly.
                TSIHeaderEditX.Visible = XAxisState != AxisStates.ReadOnly;
                if (XAxisState != AxisStates.ReadOnly)
                {
                    menu.Add(new ToolStripSeparator());
                    menu.Add(TSIHeaderEdit[0]);
                }
            }

            return menu.ToArray();
        }
    }
}
