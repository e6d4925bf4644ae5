/*
 * Holds the settings and data arrays of one characteristic curve, a row of y values over x-axis
 * points, and mirrors them into the parent's chart and grid controls. Each property setter follows
 * one sequence: it skips an unchanged value, tells the parent's designer a change is starting,
 * stores the field, pushes the value to ChartCurve and/or DataGridViewCurve only while this curve
 * is the parent's selected characteristic, and then reports the change as finished. A curve that
 * is not selected only stores values. InputDataChart and InputDataDataGridView copy the whole
 * stored state into the controls at once. The reference indicator arrays are rebuilt whenever the
 * x or y arrays are replaced.
 */
namespace NORREFEN.Ixdalin.Controls
{
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;

    // --- Curve Class ---

    /// <summary>
    /// Stellt eine Kennlinienkurve dar.
    /// </summary>
    public class Curve : CharacteristicInfo
    {
        #region Ereignis-Deklaration

        /// <summary>
        /// Raised by the Format setter before the new format is stored. The arguments carry the old
        /// and the requested format, and a handler that sets Cancel stops the change, so the field,
        /// the grid and the designer never see it.
        /// </summary>
        public event EventHandler<FormatChangingEventArgs> FormatChanging;
        /// <summary>
        /// In this class only the DecimalPlaces setter raises this event, after its designer
        /// notification. A subscriber therefore hears of no other property change through it.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        #endregion

        #region Member-Deklaration

        // Membervariablen
        private ReferenceIndicator[] XAxisReferenceIndicators;
        /// <summary>
        /// Two-dimensional indicator grid whose dimensions come from DataGridView.CreateValue
        /// applied to mValue, not from mValue's length. It is null while mValue is null.
        /// XAxisReferenceIndicators, declared just above, holds one slot per x-axis point instead.
        /// The reset methods reallocate both arrays, and the Set methods write single entries.
        /// </summary>
        private ReferenceIndicator[,] ReferenceIndicators;

        /// <summary>
        /// The chart shows this as its y-axis name, both in the ChannelName setter and in
        /// InputDataChart. The grid never receives it.
        /// </summary>
        private string mChannelName;
        private string mChannelUnit;
        private string mXAxisName;
        private string mXAxisUnit;
        /// <summary>
        /// X positions of the curve points. Its length sizes XAxisReferenceIndicators. The setter
        /// stores the caller's array reference, so a caller that later edits that array changes
        /// this curve's x data without any notification.
        /// </summary>
        private double[] mXAxisValue;
        private string[] mXAxisDisplayValue;
        private string[] mXAxisVerbalValue;
        private AxisStates mXAxisState;
        /// <summary>
        /// Y values of the curve. The chart and the grid each receive a converted form, made by
        /// Chart2D.CreateValue and DataGridView.CreateValue. The grid form also fixes the
        /// dimensions of ReferenceIndicators.
        /// </summary>
        private double[] mValue;
        private string[] mDisplayValue;
        private string[] mVerbalValue;
        private int mXAxisDecimalPlaces;
        private int mDecimalPlaces;
        private bool mIsReadOnly;
        private double mXAxisIncrement;
        private double mIncrement;
        private double mXAxisMinimum;
        private double mMinimum;
        private MeasurementStateTypes mMeasurementStateType = MeasurementStateTypes.Valid;
        private ValueObjectTypes mXAxisFormat = ValueObjectTypes.Decimal;
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        private bool mFormatVisible = true;
        private bool mAutoScale = true;
        private Color mMinimumColor = Color.Red;
        private double mXAxisMaximum = 100;
        private double mMaximum = 100;
        private Color mMaximumColor = Color.Red;
        private bool mHardLimitBlinking = true;
        private double mScaleMinimum;
        private double mScaleMaximum = 100;
        /// <summary>
        /// Default tick interval of the y-axis scale. The Interval setter never keeps a value at or
        /// below zero and replaces it with a tenth of the scale span, which is (100 - 0) / 10 = 10
        /// for the default bounds.
        /// </summary>
        private double mInterval = 20;

        /// <summary>
        /// Created once per instance by this initializer. InputDataDataGridView hands this same
        /// collection object to the grid, and FixOperationPoint and ClearFixedOperationPoints
        /// change it in place rather than replacing it.
        /// </summary>
        private Collection<FixedOperationPoint> mFixedOperationPoints = new Collection<FixedOperationPoint>();        
        private bool mOperationPoint;
        private double mXAxisOperationPoint;
        
        /// <summary>
        /// The alarm limits start as NaN. NaN never equals any value, including NaN, so the
        /// inequality check in these setters passes whenever either side is NaN. Assigning NaN
        /// again therefore still raises both designer notifications and pushes the value to the
        /// controls.
        /// </summary>
        private double mXAxisAlarmLow = Double.NaN;
        private bool mXAxisAlarmLowEnabled = true;
        private double mAlarmLow = Double.NaN;
        private bool mAlarmLowEnabled = true;
        private Color mAlarmLowColor = Color.Yellow;
        private double mXAxisAlarmHigh = Double.NaN;
        private bool mXAxisAlarmHighEnabled = true;
        private double mAlarmHigh = Double.NaN;
        private bool mAlarmHighEnabled = true;
        private Color mAlarmHighColor = Color.Yellow;
        private bool mAlarmBlinking;

        /// <summary>
        /// Changed through its setter only when CharacteristicView.LicenseCharts is true. Clone
        /// copies the field directly and so skips that check.
        /// </summary>
        private bool mChartVisible = true;

        #endregion

        #region Verwaltung-Deklaration

        /// <summary>
        /// Stellt den Channel-Namen der Kennlinienkurve dar.
        /// </summary>
        [DisplayName("ChannelName_DisplayName")]
        [Description("ChannelName_Description")]
        [Category("Common_Category")]
        [DesignerCategory(DesignerCategories.Basis)]
        [TypeConverter(typeof(LocalizedPropertyConverter))]
        
        public override string ChannelName
        {
            get
            {
                return mChannelName;
            }
            set
            {
                // Ordinary string comparison: assigning an equal string does nothing, and null
                // against a non-null name counts as a change.
                if (mChannelName != value)
                {
                    // OnPropertyChanging runs before the field changes and OnPropertyChanged after
                    // it, so the designer sees the old value first and then the new one. Both
                    // calls are skipped when the curve has no parent or the parent has no
                    // designer.
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "ChannelName");
                    }
                    mChannelName = value;
                    // Only the selected characteristic is mirrored into the chart. For any other
                    // curve the name is only stored and reaches the chart later through
                    // InputDataChart.
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.YAxisName = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "ChannelName");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Channel-Einheit der Kennlinienkurve dar.
        /// </summary>
        [DisplayName("ChannelUnit_DisplayName")]
        [Description("ChannelUnit_Description")]
        [Category("Common_Category")]
        [DesignerCategory(DesignerCategories.Basis)]
        [TypeConverter(typeof(LocalizedPropertyConverter))]
        
        public override string ChannelUnit
        {
            get
            {
                return mChannelUnit;
            }
            set
            {
                if (mChannelUnit != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "ChannelUnit");
                    }
                    mChannelUnit = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The channel unit becomes the chart's y-axis unit, the counterpart of
                            // ChannelName going to YAxisName.
                            Parent.ChartCurve.YAxisUnit = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "ChannelUnit");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Namen der Kennlinienkurve dar.
        /// </summary>
        [DisplayName("XAxisName_DisplayName")]
        [Description("XAxisName_Description")]
        [Category("Common_Category")]
        [DesignerCategory(DesignerCategories.Basis)]
        [TypeConverter(typeof(LocalizedPropertyConverter))]
        
        public string XAxisName
        {
            get
            {
                return mXAxisName;
            }
            set
            {
                if (mXAxisName != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisName");
                    }
                    mXAxisName = value;
                    // The x-axis name and unit go to the chart only. The grid receives neither,
                    // here or in InputDataDataGridView.
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.XAxisName = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisName");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die X-Achsen-Einheit der Kennlinienkurve dar.
        /// </summary>
        [DisplayName("XAxisUnit_DisplayName")]
        [Description("XAxisUnit_Description")]
        [Category("Common_Category")]
        [DesignerCategory(DesignerCategories.Basis)]
        [TypeConverter(typeof(LocalizedPropertyConverter))]
        
        public string XAxisUnit
        {
            get
            {
                return mXAxisUnit;
            }
            set
            {
                if (mXAxisUnit != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisUnit");
                    }
                    mXAxisUnit = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.XAxisUnit = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisUnit");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Wert der Kennlinienkurve dar.
        /// </summary>
        public double[] XAxisValue
        {
            get
            {
                return mXAxisValue;
            }
            // When the value changes, the x-axis indicators are reset twice. The first reset runs
            // before the comparison, sized from the old array, and it runs even when the new array
            // equals the stored one, so indicators set earlier are dropped on every assignment.
            // The second reset runs after storing and is sized from the new array.
            set
            {
                // Reset the reference indicators
                this.ResetXAxisReferenceIndicators();

                // SequenceEqual compares element by element, so an array holding the same numbers
                // counts as unchanged and skips the notifications. Assigning the very array
                // already stored, after editing it in place, compares equal to itself and is not
                // pushed. A null on either side is always treated as a change.
                if (value == null || mXAxisValue == null || !value.SequenceEqual(mXAxisValue))
                {
                    // Selbstauslöser
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisValue");
                    }

                    // Neuen Wert aktualisieren
                    mXAxisValue = value;
                    // This reset sizes XAxisReferenceIndicators from the new array: a five-element
                    // value gives five default entries. The array is pushed to the grid if one
                    // exists, whether or not this curve is selected.
                    this.ResetXAxisReferenceIndicators();

                    // Am Control aktualisieren
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // Both controls receive the raw x array here, while the y values in
                            // the Value setter are converted before being handed over.
                            Parent.ChartCurve.XAxisValue = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisValue = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisValue");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Anzeigewert der Kennlinienkurve dar.
        /// </summary>
        public string[] XAxisDisplayValue
        {
            get
            {
                return mXAxisDisplayValue;
            }
            set
            {
                // Same element-wise comparison as XAxisValue. Display strings go only to the grid
                // and leave the reference indicators untouched.
                if (value == null || mXAxisDisplayValue == null || !value.SequenceEqual(mXAxisDisplayValue))
                {
                    // Selbstauslöser
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisDisplayValue");
                    }

                    // Neuen Wert aktualisieren
                    mXAxisDisplayValue = value;

                    // Am Control aktualisieren
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisDisplayValue = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisDisplayValue");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Verbalwert der Kennlinienkurve dar.
        /// </summary>
        public string[] XAxisVerbalValue
        {
            get
            {
                return mXAxisVerbalValue;
            }
            set
            {
                // Verbal strings for the x-axis follow the same path as the display strings: they
                // are compared element by element and passed unchanged to the grid only.
                if (value == null || mXAxisVerbalValue == null || !value.SequenceEqual(mXAxisVerbalValue))
                {
                    // Selbstauslöser
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisVerbalValue");
                    }

                    // Neuen Wert aktualisieren
                    mXAxisVerbalValue = value;

                    // Am Control aktualisieren
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisVerbalValue = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisVerbalValue");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Status der Kennlinienkurve dar.
        /// </summary>
        public AxisStates XAxisState
        {
            get
            {
                return mXAxisState;
            }
            set
            {
                // Enum comparison. The null-conditional calls here behave like the explicit Parent
                // and Designer checks in the other setters.
                if (mXAxisState != value)
                {
                    // Selbstauslöser
                    Parent?.Designer?.OnPropertyChanging(this, "XAxisState");

                    // Neuen Wert aktualisieren
                    mXAxisState = value;

                    // Am Control aktualisieren
                    if (Parent != null)
                    {
                        if (Parent.SelectedCharacteristic == this)
                        {
                            if (Parent.DataGridViewCurve != null)
                            {
                                // The grid is updated before the chart here. The two controls
                                // receive the state independently of each other.
                                Parent.DataGridViewCurve.XAxisState = value;
                            }
                            if (Parent.ChartCurve != null)
                            {
                                Parent.ChartCurve.XAxisState = value;
                            }
                        }

                        // Placing this inside the Parent check gives the same result as in the
                        // other setters, because a null Parent also means there is no designer to
                        // notify.
                        Parent.Designer?.OnPropertyChanged(this, "XAxisState");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Wert der Kennlinienkurve dar.
        /// </summary>
        public double[] Value
        {
            get
            {
                return mValue;
            }
            // As in XAxisValue, the indicators are reset once before the comparison, from the old
            // mValue, and once after storing. So even an assignment with equal numbers clears
            // every reference indicator set so far.
            set
            {
                // Reset the reference indicators
                this.ResetReferenceIndicators();

                // Equal contents or the same array instance mean no notifications and no push. A
                // null on either side always counts as a change, so assigning null twice notifies
                // twice.
                if (value == null || mValue == null || !value.SequenceEqual(mValue))
                {
                    // Selbstauslöser
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "Value");
                    }

                    // Neuen Wert aktualisieren
                    mValue = value;
                    // The indicators are rebuilt with the dimensions of
                    // DataGridView.CreateValue(value). A null value leaves ReferenceIndicators
                    // null, and the grid receives that null.
                    this.ResetReferenceIndicators();
                    // Am Control aktualisieren
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The chart and the grid each receive the output of their own
                            // CreateValue. The stored mValue stays the plain array as the caller
                            // passed it.
                            Parent.ChartCurve.Value = Chart2D.CreateValue(value);
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.Value = DataGridView.CreateValue(value);
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "Value");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Anzeigewert der Kennlinienkurve dar.
        /// </summary>
        public string[] DisplayValue
        {
            get
            {
                return mDisplayValue;
            }
            set
            {
                if (value == null || mDisplayValue == null || !value.SequenceEqual(mDisplayValue))
                {
                    // Selbstauslöser
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "DisplayValue");
                    }

                    // Neuen Wert aktualisieren
                    mDisplayValue = value;

                    // Am Control aktualisieren
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // The grid takes display strings through
                            // DataGridView.CreateDisplayValue, whereas VerbalValue is passed to it
                            // unchanged.
                            Parent.DataGridViewCurve.DisplayValue = DataGridView.CreateDisplayValue(value);
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "DisplayValue");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Verbalwert der Kennlinienkurve dar.
        /// </summary>
        /// <returns>Verbalwert</returns>
        public string[] VerbalValue
        {
            get
            {
                return mVerbalValue;
            }
            set
            {
                // The same change test as the other array setters. Verbal strings go only to the
                // grid.
                if (value == null || mVerbalValue == null || !value.SequenceEqual(mVerbalValue))
                {
                    // Selbstauslöser
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "VerbalValue");
                    }

                    // Neuen Wert aktualisieren
                    mVerbalValue = value;

                    // Am Control aktualisieren
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.VerbalValue = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "VerbalValue");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Anzahl der Nachkommastellen des X-Achsen-Wertes dar.
        /// </summary>
        public int XAxisDecimalPlaces
        {
            get
            {
                return mXAxisDecimalPlaces;
            }
            set
            {
                if (mXAxisDecimalPlaces != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisDecimalPlaces");
                    }
                    mXAxisDecimalPlaces = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // X-axis decimal places reach both the chart and the grid, unlike the
                            // x-axis format, increment and limits, which only the grid gets.
                            Parent.ChartCurve.XAxisDecimalPlaces = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisDecimalPlaces = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisDecimalPlaces");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Anzahl der Nachkommastellen des Wertes dar.
        /// </summary>
        public int DecimalPlaces
        {
            get
            {
                return mDecimalPlaces;
            }
            set
            {
                // Besides the usual designer calls, this setter is the only one in the class that
                // also raises its own PropertyChanged event, once the change has been stored and
                // pushed.
                if (mDecimalPlaces != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "DecimalPlaces");
                    }
                    mDecimalPlaces = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.DecimalPlaces = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.DecimalPlaces = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "DecimalPlaces");
                    }

                    // The name passed is "mDecimalPlaces", the field's name, so a subscriber that
                    // filters by name must compare against that string and not against
                    // "DecimalPlaces".
                    PropertyChangedEventArgs e = new PropertyChangedEventArgs("mDecimalPlaces");
                    OnPropertyChanged(e);
                }
            }
        }

        /// <summary>
        /// Stellt dar ober der Wert der Kennlinie verändert darf.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return mIsReadOnly;
            }
            set
            {
                if (mIsReadOnly != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "IsReadOnly");
                    }
                    mIsReadOnly = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.IsReadOnly = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            // The grid's flag is named ReadOnly while the chart's is IsReadOnly.
                            // Both receive the same value, here and in the InputData methods.
                            Parent.DataGridViewCurve.ReadOnly = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "IsReadOnly");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Status der Charakteristik dar.
        /// </summary>
        public MeasurementStateTypes MeasurementStateType
        {
            get
            {
                return mMeasurementStateType;
            }
            set
            {
                if (mMeasurementStateType != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "MeasurementStateType");
                    }
                    mMeasurementStateType = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The measurement state goes to both controls, here and in both
                            // InputData methods.
                            Parent.ChartCurve.MeasurementStateType = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.MeasurementStateType = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "MeasurementStateType");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Format der Kennlinie.dar.
        /// </summary>
        public ValueObjectTypes XAxisFormat
        {
            get
            {
                return mXAxisFormat;
            }
            set
            {
                // Unlike Format, the x-axis format raises no FormatChanging event and cannot be
                // cancelled. It is sent only to the grid.
                if (mXAxisFormat != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisFormat");
                    }
                    mXAxisFormat = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisFormat = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisFormat");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Format der Kennlinie.dar.
        /// </summary>
        public ValueObjectTypes Format
        {
            get
            {
                return mFormat;
            }
            set
            {
                if (mFormat != value)
                {
                    // The handlers run synchronously inside OnFormatChanging, so e.Cancel is final
                    // once that call returns.
                    FormatChangingEventArgs e = new FormatChangingEventArgs(mFormat, value);
                    OnFormatChanging(e);

                    // A cancelled change returns before the designer calls, so the designer is
                    // never told that a change was attempted.
                    if (!e.Cancel)
                    {
                        if (Parent != null && Parent.Designer != null)
                        {
                            Parent.Designer.OnPropertyChanging(this, "Format");
                        }
                        mFormat = value;
                        if (Parent != null && Parent.SelectedCharacteristic == this)
                        {
                            if (Parent.DataGridViewCurve != null)
                            {
                                Parent.DataGridViewCurve.Format = value;
                            }
                        }
                        if (Parent != null && Parent.Designer != null)
                        {
                            Parent.Designer.OnPropertyChanged(this, "Format");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob die Spalte Format sichtbar ist.
        /// </summary>
        public bool FormatVisible
        {
            get
            {
                return mFormatVisible;
            }
            set
            {
                if (mFormatVisible != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "FormatVisible");
                    }
                    mFormatVisible = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // Visibility of the format column concerns only the grid. The chart
                            // never receives it.
                            Parent.DataGridViewCurve.FormatVisible = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "FormatVisible");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die X-Achsen-Inkrement der Kennlinienkurve dar.
        /// </summary>
        public double XAxisIncrement
        {
            get
            {
                return mXAxisIncrement;
            }
            set
            {
                if (mXAxisIncrement != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisIncrement");
                    }
                    mXAxisIncrement = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // The x-axis increment goes only to the grid, while the y increment
                            // below reaches both controls.
                            Parent.DataGridViewCurve.XAxisIncrement = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisIncrement");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt das Inkrement dar.
        /// </summary>
        public double Increment
        {
            get
            {
                return mIncrement;
            }
            set
            {
                if (mIncrement != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "Increment");
                    }
                    mIncrement = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The y increment is pushed to the chart and the grid in the same
                            // order as InputDataChart and InputDataDataGridView load it.
                            Parent.ChartCurve.Increment = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.Increment = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "Increment");
                    }
                }
            }
        }

        /// <summary>
        /// Gibt an, ob die Darstellung der Y-Achse automatisch eingestellt werden soll.
        /// </summary>
        public bool AutoScale
        {
            get
            {
                return mAutoScale;
            }
            set
            {
                if (mAutoScale != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AutoScale");
                    }
                    mAutoScale = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // AutoScale affects only the chart. The explicit scale bounds and the
                            // interval are stored and pushed regardless of this flag.
                            Parent.ChartCurve.AutoScale = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AutoScale");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die X-Achsen-Minimum der Kennlinienkurve dar.
        /// </summary>
        public double XAxisMinimum
        {
            get
            {
                return mXAxisMinimum;
            }
            set
            {
                if (mXAxisMinimum != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisMinimum");
                    }
                    mXAxisMinimum = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // The x-axis limits, their colors and their alarm settings are pushed
                            // to the grid only. The chart has no counterpart for them in this
                            // class.
                            Parent.DataGridViewCurve.XAxisMinimum = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisMinimum");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt das Minimum der Kennlinienkurve dar.
        /// </summary>
        /// <returns>Minimum</returns>
        public double Minimum
        {
            get
            {
                return mMinimum;
            }
            set
            {
                if (mMinimum != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "Minimum");
                    }
                    mMinimum = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The y-axis minimum goes to both controls. The chart takes it first,
                            // then the grid.
                            Parent.ChartCurve.Minimum = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.Minimum = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "Minimum");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Minimum-Farbe der Kennlinienkurve dar.
        /// </summary>
        public Color MinimumColor
        {
            get
            {
                return mMinimumColor;
            }
            set
            {
                if (mMinimumColor != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "MinimumColor");
                    }
                    mMinimumColor = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // The limit colors are grid-only settings and are also copied only in
                            // InputDataDataGridView.
                            Parent.DataGridViewCurve.MinimumColor = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "MinimumColor");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die X-Achsen-Maximum der Kennlinienkurve dar.
        /// </summary>
        public double XAxisMaximum
        {
            get
            {
                return mXAxisMaximum;
            }
            set
            {
                // Grid-only like XAxisMinimum. The default of 100 stays in place unless set here.
                if (mXAxisMaximum != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisMaximum");
                    }
                    mXAxisMaximum = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisMaximum = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisMaximum");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt das Maximum der Kennlinienkurve dar.
        /// </summary>
        /// <returns>Maximum</returns>
        public double Maximum
        {
            get
            {
                return mMaximum;
            }
            set
            {
                if (mMaximum != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "Maximum");
                    }
                    mMaximum = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The y-axis maximum reaches both controls, in the same order as
                            // Minimum.
                            Parent.ChartCurve.Maximum = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.Maximum = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "Maximum");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Maximum-Farbe der Kennlinienkurve dar.
        /// </summary>
        public Color MaximumColor
        {
            get
            {
                return mMaximumColor;
            }
            set
            {
                if (mMaximumColor != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "MaximumColor");
                    }
                    mMaximumColor = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // Grid-only like MinimumColor.
                            Parent.DataGridViewCurve.MaximumColor = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "MaximumColor");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob der Hardlimits blinken sollten.
        /// </summary>
        public bool HardLimitBlinking
        {
            get
            {
                return mHardLimitBlinking;
            }
            set
            {
                if (mHardLimitBlinking != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "HardLimitBlinking");
                    }
                    mHardLimitBlinking = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            // The blinking of hard limits is a grid setting. The chart is not
                            // informed.
                            Parent.DataGridViewCurve.HardLimitBlinking = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "HardLimitBlinking");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Mindestskala der Y-Achse der Kennlinienkurve dar.
        /// </summary>
        public double ScaleMinimum
        {
            get
            {
                return mScaleMinimum;
            }
            set
            {
                // The y-axis scale bounds go only to the chart, as YAxisScaleMin and
                // YAxisScaleMax, and the grid never sees them. Changing a bound does not recompute
                // Interval, which reads the bounds only when it is set to zero or below.
                if (mScaleMinimum != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "ScaleMinimum");
                    }
                    mScaleMinimum = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.YAxisScaleMin = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "ScaleMinimum");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Höchstskala der Y-Achse der Kennlinienkurve dar.
        /// </summary>
        public double ScaleMaximum
        {
            get
            {
                return mScaleMaximum;
            }
            set
            {
                if (mScaleMaximum != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "ScaleMaximum");
                    }
                    mScaleMaximum = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // Paired with ScaleMinimum. The span between the two is what Interval
                            // falls back to, divided by ten.
                            Parent.ChartCurve.YAxisScaleMax = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "ScaleMaximum");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt das Intervall der Skala der Y-Achse der Kennlinienkurve dar.
        /// </summary>
        public double Interval
        {
            get
            {
                return mInterval;
            }
            set
            {
                // A value of zero or less is replaced by a tenth of the current scale span before
                // the comparison. With ScaleMinimum 0 and ScaleMaximum 100, setting 0 stores 10.
                // The span is read at this moment, so set the bounds before the interval.
                if (value <= 0)
                {
                    value = (mScaleMaximum - mScaleMinimum) / 10;
                }

                // The comparison uses the substituted value, so with bounds 0 and 100 and an
                // interval already at 10, setting -5 changes nothing and raises no notifications.
                if (mInterval != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "Interval");
                    }
                    mInterval = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.YAxisScaleInterval = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "Interval");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob der Arbeitspunkt der Kennlinienkurve sichtbar ist.
        /// </summary>
        public bool OperationPoint
        {
            get
            {
                return mOperationPoint;
            }
            set
            {
                if (mOperationPoint != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "OperationPoint");
                    }
                    mOperationPoint = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.ChartCurve != null)
                        {
                            // The operation point flag goes to both controls. The x position
                            // itself is a separate property.
                            Parent.ChartCurve.OperationPoint = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.OperationPoint = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "OperationPoint");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Arbeitspunkt der Kennlinienkurve dar.
        /// </summary>
        public double XAxisOperationPoint
        {
            get
            {
                return mXAxisOperationPoint;
            }
            set
            {
                if (mXAxisOperationPoint != value)
                {
                    // Same null-safe designer call as in XAxisState.
                    Parent?.Designer?.OnPropertyChanging(this, "XAxisOperationPoint");

                    mXAxisOperationPoint = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        // For the selected curve the parent is told the new x position before the
                        // chart and the grid receive it. For an unselected curve only the field
                        // and the designer change, and InputDataChart later passes the field to
                        // the chart without calling SetOperationPointX.
                        Parent.SetOperationPointX(value);

                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.XAxisOperationPoint = value;
                        }
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisOperationPoint = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisOperationPoint");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Arbeitspunktauflistung der Kennlinienkurve dar.
        /// </summary>
        [Browsable(false)]
        public override Collection<FixedOperationPoint> FixedOperationPoints
        {
            // Returns the live collection, so callers can add or remove points directly. Such
            // edits raise no notification and push nothing to the grid. Browsable(false) keeps the
            // property out of property grids.
            get
            {
                return mFixedOperationPoints;
            }
            set
            {
                // Reference comparison: assigning the same collection does nothing, and a
                // different collection with equal contents still replaces it. Unlike the other
                // setters there are no designer notifications, and only the grid is updated.
                if (mFixedOperationPoints != value)
                {
                    mFixedOperationPoints = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.FixedOperationPoints = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Alarmunterwert der Kennlinienkurve dar.
        /// </summary>
        public double XAxisAlarmLow
        {
            get
            {
                return mXAxisAlarmLow;
            }
            set
            {
                // The x-axis low alarm, like every x-axis alarm setting, goes only to the grid.
                if (mXAxisAlarmLow != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisAlarmLow");
                    }
                    mXAxisAlarmLow = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisAlarmLow = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisAlarmLow");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob die X-Achsen-Alarmunterwert der Kennlinienkurve überwacht wird.
        /// </summary>
        public bool XAxisAlarmLowEnabled
        {
            get
            {
                return mXAxisAlarmLowEnabled;
            }
            set
            {
                // The enabled flags default to true while the alarm values start as NaN, so an
                // alarm is enabled before it has a limit.
                if (mXAxisAlarmLowEnabled != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisAlarmLowEnabled");
                    }
                    mXAxisAlarmLowEnabled = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisAlarmLowEnabled = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisAlarmLowEnabled");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Alarmunterwert der Kennlinienkurve dar.
        /// </summary>
        /// <returns>Alarmunterwert</returns>
        public double AlarmLow
        {
            get
            {
                return mAlarmLow;
            }
            set
            {
                if (mAlarmLow != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmLow");
                    }
                    mAlarmLow = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        // The y alarm limits reach both controls, here with the grid updated
                        // before the chart.
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmLow = value;
                        }
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.AlarmLow = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmLow");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob die Alarmunterwert der Kennlinienkurve überwacht wird.
        /// </summary>
        public bool AlarmLowEnabled
        {
            get
            {
                return mAlarmLowEnabled;
            }
            set
            {
                // The enabled flag goes only to the grid, even though the low alarm value itself
                // also reaches the chart.
                if (mAlarmLowEnabled != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmLowEnabled");
                    }
                    mAlarmLowEnabled = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmLowEnabled = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmLowEnabled");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Alarmunterwert-Farbe der Kennlinienkurve dar.
        /// </summary>
        public Color AlarmLowColor
        {
            get
            {
                return mAlarmLowColor;
            }
            set
            {
                // The alarm colors default to yellow and are grid-only.
                if (mAlarmLowColor != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmLowColor");
                    }
                    mAlarmLowColor = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmLowColor = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmLowColor");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den X-Achsen-Alarmoberwert der Kennlinienkurve dar.
        /// </summary>
        public double XAxisAlarmHigh
        {
            get
            {
                return mXAxisAlarmHigh;
            }
            set
            {
                // Mirrors XAxisAlarmLow for the upper x-axis alarm, with the same NaN behaviour in
                // the comparison.
                if (mXAxisAlarmHigh != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisAlarmHigh");
                    }
                    mXAxisAlarmHigh = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisAlarmHigh = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisAlarmHigh");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob die X-Achsen-Alarmoberwert der Kennlinienkurve überwacht wird.
        /// </summary>
        public bool XAxisAlarmHighEnabled
        {
            get
            {
                return mXAxisAlarmHighEnabled;
            }
            set
            {
                // Grid-only flag, default true.
                if (mXAxisAlarmHighEnabled != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "XAxisAlarmHighEnabled");
                    }
                    mXAxisAlarmHighEnabled = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.XAxisAlarmHighEnabled = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "XAxisAlarmHighEnabled");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt den Alarmoberwert der Kennlinienkurve dar.
        /// </summary>
        /// <returns>Alarmoberwert</returns>
        public double AlarmHigh
        {
            get
            {
                return mAlarmHigh;
            }
            set
            {
                // Like AlarmLow, the upper alarm is set on the grid first and the chart second.
                if (mAlarmHigh != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmHigh");
                    }
                    mAlarmHigh = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmHigh = value;
                        }
                        if (Parent.ChartCurve != null)
                        {
                            Parent.ChartCurve.AlarmHigh = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmHigh");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob die Alarmoberwert der Kennlinienkurve überwacht wird.
        /// </summary>
        public bool AlarmHighEnabled
        {
            get
            {
                return mAlarmHighEnabled;
            }
            set
            {
                // Grid-only flag for the upper y alarm.
                if (mAlarmHighEnabled != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmHighEnabled");
                    }
                    mAlarmHighEnabled = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmHighEnabled = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmHighEnabled");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt die Alarmoberwert-Farbe der Kennlinienkurve dar.
        /// </summary>
        public Color AlarmHighColor
        {
            get
            {
                return mAlarmHighColor;
            }
            set
            {
                // Grid-only color for the upper alarm.
                if (mAlarmHighColor != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmHighColor");
                    }
                    mAlarmHighColor = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmHighColor = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmHighColor");
                    }
                }
            }
        }

        /// <summary>
        /// Stellt dar ob die Alarmgrenze blink sollte.
        /// </summary>
        public bool AlarmBlinking
        {
            get
            {
                return mAlarmBlinking;
            }
            set
            {
                // Alarm blinking defaults to false, unlike HardLimitBlinking, and is a grid
                // setting.
                if (mAlarmBlinking != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "AlarmBlinking");
                    }
                    mAlarmBlinking = value;
                    if (Parent != null && Parent.SelectedCharacteristic == this)
                    {
                        if (Parent.DataGridViewCurve != null)
                        {
                            Parent.DataGridViewCurve.AlarmBlinking = value;
                        }
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "AlarmBlinking");
                    }
                }
            }
        }

        #endregion

        #region Weitere Eigenschaften-Deklaration

        /// <summary>
        /// Stellt dar ob die Kurve als Liniendiagramm gezeichnet wird.
        /// </summary>
        public bool ChartVisible
        {
            get
            {
                return mChartVisible;
            }
            set
            {
                // Without the chart license the setter returns before the comparison, so the field
                // keeps its value, the designer is not notified and the caller gets no exception.
                if (!CharacteristicView.LicenseCharts)
                {
                    return;
                }

                if (mChartVisible != value)
                {
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanging(this, "ChartVisible");
                    }
                    mChartVisible = value;
                    if (Parent != null)
                    {
                        // Instead of pushing a single value, this calls the parent's
                        // SelectCharacteristic, whether or not this curve is currently selected.
                        Parent.SelectCharacteristic();
                    }
                    if (Parent != null && Parent.Designer != null)
                    {
                        Parent.Designer.OnPropertyChanged(this, "ChartVisible");
                    }
                }
            }
        }

        #endregion

        #region Konstruktoren-Deklaration
        /// <summary>
        /// Ein neue Instanz der Kennlinienkurve kreieren und initialisieren.
        /// </summary>
        /// <param name="channelName">Name des Eigenschaftswertes</param>
        /// <param name="channelUnit">Einheit des Eigenschaftswertes</param>
        public Curve(string channelName, string channelUnit)
        {
            // Only the name and unit are set. Every array, including both indicator arrays, stays
            // null, and the other fields keep their initializer defaults.
            mChannelName = channelName;
            mChannelUnit = channelUnit;
        }

        /// <summary>
        /// Ein neue Instanz der Kennlinienkurve kreieren und initialisieren.
        /// </summary>
        /// <param name="channelName">Name des Eigenschaftswertes</param>
        /// <param name="channelUnit">Einheit des Eigenschaftswertes</param>
        /// <param name="xAxisName">Name der X-Achse</param>
        /// <param name="xAxisUnit">Einheit der X-Achse</param>
        /// <param name="xAxisValue">X-Achsen-Wert</param>
        /// <param name="value">Eigenschaftswert</param>
        /// <param name="isReadOnly">gibt an ob der Wert nur lesbar ist</param>
        /// <param name="decimalPlaces">Anzahl der Nachkommastellen</param>
        public Curve(string channelName, string channelUnit, string xAxisName, string xAxisUnit, double[] xAxisValue, double[] value, bool isReadOnly, int decimalPlaces)
          : this(channelName, channelUnit)
        {
            // The fields are assigned directly rather than through the setters, so construction
            // raises no designer notification and pushes no values to the chart or the grid.
            mXAxisName = xAxisName;
            mXAxisUnit = xAxisUnit;
            mXAxisValue = xAxisValue;
            mValue = value;

            // The resets run after both arrays are stored, so the indicators are sized from them:
            // an x array of 8 points gives 8 x-axis slots. Each reset pushes to the grid only if
            // Parent and its DataGridViewCurve already exist.
            this.ResetReferenceIndicators();
            this.ResetXAxisReferenceIndicators();

            mIsReadOnly = isReadOnly;
            mDecimalPlaces = decimalPlaces;
        }

        /// <summary>
        /// Ein neue Instanz der Kennlinienkurve kreieren und initialisieren.
        /// </summary>
        /// <param name="channelName">Name des Eigenschaftswertes</param>
        /// <param name="channelUnit">Einheit des Eigenschaftswertes</param>
        /// <param name="xAxisName">Name der X-Achse</param>
        /// <param name="xAxisUnit">Einheit der X-Achse</param>
        /// <param name="xAxisValue">X-Achsen-Wert</param>
        /// <param name="value">Eigenschaftswert</param>
        /// <param name="isReadOnly">gibt an ob der Wert nur lesbar ist</param>
        /// <param name="decimalPlaces">Anzahl der Nachkommastellen</param>
        /// <param name="increment">Inkrement</param>
        public Curve(string channelName, string channelUnit, string xAxisName, string xAxisUnit, double[] xAxisValue, double[] value, bool isReadOnly, int decimalPlaces, double increment)
          : this(channelName, channelUnit, xAxisName, xAxisUnit, xAxisValue, value, isReadOnly, decimalPlaces)
        {
            // Each longer constructor runs the shorter one first and then sets its extra fields.
            // The increment given here sets only the y increment, and mXAxisIncrement stays 0.
            mIncrement = increment;
        }

        /// <summary>
        /// Ein neue Instanz der Kennlinienkurve kreieren und initialisieren.
        /// </summary>
        /// <param name="channelName">Name des Eigenschaftswertes</param>
        /// <param name="channelUnit">Einheit des Eigenschaftswertes</param>
        /// <param name="xAxisName">Name der X-Achse</param>
        /// <param name="xAxisUnit">Einheit der X-Achse</param>
        /// <param name="xAxisValue">X-Achsen-Wert</param>
        /// <param name="value">Eigenschaftswert</param>
        /// <param name="isReadOnly">gibt an ob der Wert nur lesbar ist</param>
        /// <param name="decimalPlaces">Anzahl der Nachkommastellen</param>
        /// <param name="increment">Inkrement</param>
        /// <param name="minimum">Minimum</param>
        /// <param name="maximum">Maximum</param>
        public Curve(string channelName, string channelUnit, string xAxisName, string xAxisUnit, double[] xAxisValue, double[] value, bool isReadOnly, int decimalPlaces, double increment, double minimum, double maximum)
          : this(channelName, channelUnit, xAxisName, xAxisUnit, xAxisValue, value, isReadOnly, decimalPlaces, increment)
        {
            // Minimum and maximum apply to the y values. The x-axis limits keep their defaults of
            // 0 and 100.
            mMinimum = minimum;
            mMaximum = maximum;
        }

        #endregion

        /// <summary>
        /// Gibt die verwendeten Ressourcen frei.
        /// </summary>
        /// <param name="disposing">true, wenn verwaltete Ressourcen freigegeben werden sollen.</param>
        protected override void Dispose(bool disposing)
        {
            // The curve holds nothing of its own to release, so disposal goes straight to the base
            // class.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Q_35860: Sammelfunktion für das Einfügen aller Kennlinien - Funktion ausgelagert Chart oder DataGridView
        /// </summary>
        internal void InputData()
        {
            // The chart is loaded first, then the grid. Each half checks its own control and does
            // nothing when that control is missing, so either one can also be called alone.
            InputDataChart();
            InputDataDataGridView();
        }

        /// <summary>
        /// Q_35860: Charts: Kennlinien einfügen
        /// </summary>
        internal void InputDataChart()
        {
            // Runs whether or not this curve is the parent's selected characteristic, and
            // overwrites everything the chart shows with this curve's stored fields.
            if (Parent != null && Parent.ChartCurve != null)
            {
                // Both arrays are cleared first and restored only at the end, so every setting
                // below is assigned while the chart holds no curve data, including data left from
                // a previously loaded curve.
                Parent.ChartCurve.XAxisValue = null;
                Parent.ChartCurve.Value = null;
                // The chart is given this curve as its characteristic before any of the settings
                // are copied.
                Parent.ChartCurve.Characteristic = this;
                Parent.ChartCurve.AutoScale = mAutoScale;
                Parent.ChartCurve.XAxisName = mXAxisName;
                Parent.ChartCurve.XAxisUnit = mXAxisUnit;
                Parent.ChartCurve.XAxisState = mXAxisState;
                Parent.ChartCurve.YAxisName = mChannelName;
                Parent.ChartCurve.YAxisUnit = mChannelUnit;
                // The chart receives only the y limits and alarms. X-axis limits, colors, formats
                // and enabled flags are not part of the chart load.
                Parent.ChartCurve.Minimum = mMinimum;
                Parent.ChartCurve.Maximum = mMaximum;
                Parent.ChartCurve.AlarmHigh = mAlarmHigh;
                Parent.ChartCurve.AlarmLow = mAlarmLow;
                Parent.ChartCurve.YAxisScaleMin = mScaleMinimum;
                Parent.ChartCurve.YAxisScaleMax = mScaleMaximum;
                Parent.ChartCurve.YAxisScaleInterval = mInterval;
                Parent.ChartCurve.XAxisDecimalPlaces = mXAxisDecimalPlaces;
                Parent.ChartCurve.DecimalPlaces = mDecimalPlaces;
                Parent.ChartCurve.Increment = mIncrement;
                Parent.ChartCurve.IsReadOnly = mIsReadOnly;
                Parent.ChartCurve.MeasurementStateType = mMeasurementStateType;
                Parent.ChartCurve.OperationPoint = mOperationPoint;
                Parent.ChartCurve.XAxisOperationPoint = mXAxisOperationPoint;
                // The x values go in before the converted y values, the same order the grid uses,
                // and only after every axis, limit and scale setting is in place.
                Parent.ChartCurve.XAxisValue = mXAxisValue;
                // After the data is loaded, the chart's ModificationPointChangedReceive is called
                // with this curve as sender and arguments built from (0, 0).
                Parent.ChartCurve.Value = Chart2D.CreateValue(mValue);

                // Raise the event with the correct flags
                Parent.ChartCurve.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
            }
        }

        /// <summary>
        /// Q_35860: DataGridView: Kennlinien einfügen
        /// </summary>
        internal void InputDataDataGridView()
        {
            // Same pattern as the chart: clear the data, copy every grid setting, load the data,
            // then call ModificationPointChangedReceive.
            if (Parent != null && Parent.DataGridViewCurve != null)
            {
                Parent.DataGridViewCurve.XAxisValue = null;
                Parent.DataGridViewCurve.Value = null;

                // The order of the settings is free, as long as they all come before the data
                // arrays at the end.
                Parent.DataGridViewCurve.XAxisAlarmLow = mXAxisAlarmLow;
                Parent.DataGridViewCurve.XAxisAlarmLowEnabled = mXAxisAlarmLowEnabled;
                Parent.DataGridViewCurve.AlarmLow = mAlarmLow;
                Parent.DataGridViewCurve.AlarmLowEnabled = mAlarmLowEnabled;
                Parent.DataGridViewCurve.AlarmLowColor = mAlarmLowColor;
                Parent.DataGridViewCurve.XAxisAlarmHigh = mXAxisAlarmHigh;
                Parent.DataGridViewCurve.XAxisAlarmHighEnabled = mXAxisAlarmHighEnabled;
                Parent.DataGridViewCurve.AlarmHigh = mAlarmHigh;
                Parent.DataGridViewCurve.AlarmHighEnabled = mAlarmHighEnabled;
                Parent.DataGridViewCurve.AlarmHighColor = mAlarmHighColor;
                Parent.DataGridViewCurve.AlarmBlinking = mAlarmBlinking;
                Parent.DataGridViewCurve.XAxisState = mXAxisState;
                // The grid is given the same indicator array objects this curve holds. They are
                // set before the data, which the reset methods and the Set methods also push after
                // any change.
                Parent.DataGridViewCurve.XAxisReferenceIndicators = this.XAxisReferenceIndicators;
                Parent.DataGridViewCurve.ReferenceIndicators = this.ReferenceIndicators;
                Parent.DataGridViewCurve.XAxisDecimalPlaces = mXAxisDecimalPlaces;
                Parent.DataGridViewCurve.DecimalPlaces = mDecimalPlaces;
                Parent.DataGridViewCurve.XAxisFormat = mXAxisFormat;
                Parent.DataGridViewCurve.Format = mFormat;
                Parent.DataGridViewCurve.FormatVisible = mFormatVisible;
                Parent.DataGridViewCurve.HardLimitBlinking = mHardLimitBlinking;
                Parent.DataGridViewCurve.XAxisIncrement = mXAxisIncrement;
                Parent.DataGridViewCurve.Increment = mIncrement;
                Parent.DataGridViewCurve.MeasurementStateType = mMeasurementStateType;
                Parent.DataGridViewCurve.XAxisMinimum = mXAxisMinimum;
                Parent.DataGridViewCurve.Minimum = mMinimum;
                Parent.DataGridViewCurve.MinimumColor = mMinimumColor;
                Parent.DataGridViewCurve.XAxisMaximum = mXAxisMaximum;
                Parent.DataGridViewCurve.Maximum = mMaximum;
                Parent.DataGridViewCurve.MaximumColor = mMaximumColor;
                Parent.DataGridViewCurve.OperationPoint = mOperationPoint;
                Parent.DataGridViewCurve.XAxisOperationPoint = mXAxisOperationPoint;

                // Q_33323: ungenutzte Verwaltung der FixedOperationPoints einschalten: das geht nur im DataGridView
                Parent.DataGridViewCurve.FixedOperationPoints = mFixedOperationPoints;

                // The read-only flag is the last setting, followed by the fixed operation points
                // collection just above and then the data.
                Parent.DataGridViewCurve.ReadOnly = mIsReadOnly;

                // X data comes first, then its display and verbal strings, then the y data with
                // its strings. Value and DisplayValue pass through the grid's CreateValue and
                // CreateDisplayValue, while the verbal strings do not.
                Parent.DataGridViewCurve.XAxisValue = mXAxisValue;
                Parent.DataGridViewCurve.XAxisDisplayValue = mXAxisDisplayValue;
                Parent.DataGridViewCurve.XAxisVerbalValue = mXAxisVerbalValue;

                Parent.DataGridViewCurve.Value = DataGridView.CreateValue(mValue);
                Parent.DataGridViewCurve.DisplayValue = DataGridView.CreateDisplayValue(mDisplayValue);
                Parent.DataGridViewCurve.VerbalValue = mVerbalValue;

                // Raise the event with the correct flags
                Parent.DataGridViewCurve.ModificationPointChangedReceive(this, new ModificationPointChangedEventArgs(0, 0));
            }
        }

        /// <summary>
        /// Q_35860: Fügt den aktuellen Arbeitspunkt den FixedOperationPoints hinzu
        /// und aktualisiert die Darstellung im DataGridView.
        /// </summary>
        public override void FixOperationPoint()
        {
            // Appends the current x-axis operation point. Collection.Add accepts repeats, so
            // fixing the same point twice gives two entries. No designer notification is raised
            // and the chart is not touched.
            mFixedOperationPoints.Add(new FixedOperationPoint(mXAxisOperationPoint));
            // The grid is invalidated even when this curve is not the selected one.
            if ((Parent != null) && (Parent.DataGridViewCurve != null))
            {
                Parent.DataGridViewCurve.Invalidate();
            }
        }

        /// <summary>
        /// Q_35860: Entfernt alle FixedOperationPoints
        /// und aktualisiert die Darstellung im DataGridView.
        /// </summary>
        public override void ClearFixedOperationPoints()
        {
            // Clears the existing collection in place, so any holder of the same collection object
            // also sees it empty. The grid is then invalidated so it repaints.
            mFixedOperationPoints.Clear();
            if ((Parent != null) && (Parent.DataGridViewCurve != null))
            {
                Parent.DataGridViewCurve.Invalidate();
            }
        }

        /// <summary>
        /// Erstellt eine Kopie der Kennlinienkurve.
        /// </summary>
        /// <returns>Kopie der Kennlinienkurve</returns>
        public override object Clone()
        {
            // The channel name and channel unit must not be null, because each one is cast after
            // Clone() is called on it. A null x-axis name or unit stays null. The constructor chain gives
            // the copy fresh, empty reference indicators sized from the copied arrays. Parent is
            // not copied.
            Curve newCurve = new Curve((string)mChannelName.Clone(), (string)mChannelUnit.Clone(), (string)mXAxisName?.Clone(), (string)mXAxisUnit?.Clone(), CloneDoubleArray(mXAxisValue), CloneDoubleArray(mValue), mIsReadOnly, mDecimalPlaces, mIncrement, mMinimum, mMaximum);
            // The fields beyond the constructor arguments are written straight into the copy's
            // private fields, skipping the setters. So no designer calls or control pushes happen,
            // and ChartVisible's license check is not applied.
            newCurve.mXAxisDisplayValue = CloneStringArray(mXAxisDisplayValue);
            newCurve.mXAxisVerbalValue = CloneStringArray(mXAxisVerbalValue);
            newCurve.mXAxisState = mXAxisState;
            newCurve.mXAxisDecimalPlaces = mXAxisDecimalPlaces;
            newCurve.mDisplayValue = CloneStringArray(mDisplayValue);
            newCurve.mVerbalValue = CloneStringArray(mVerbalValue);
            newCurve.mXAxisIncrement = mXAxisIncrement;
            newCurve.mMeasurementStateType = mMeasurementStateType;
            newCurve.mXAxisFormat = mXAxisFormat;
            newCurve.mFormat = mFormat;
            newCurve.mFormatVisible = mFormatVisible;
            newCurve.mAutoScale = mAutoScale;
            newCurve.mXAxisMinimum = mXAxisMinimum;
            newCurve.mMinimumColor = mMinimumColor;
            newCurve.mXAxisMaximum = mXAxisMaximum;
            newCurve.mMaximumColor = mMaximumColor;
            newCurve.mHardLimitBlinking = mHardLimitBlinking;
            newCurve.mScaleMinimum = mScaleMinimum;
            newCurve.mScaleMaximum = mScaleMaximum;
            newCurve.mInterval = mInterval;
            newCurve.mOperationPoint = mOperationPoint;
            newCurve.mXAxisOperationPoint = mXAxisOperationPoint;
            // The copy has its own collection from the field initializer, but each
            // FixedOperationPoint element is added as-is rather than cloned.
            foreach (FixedOperationPoint fixedOperationPoint in mFixedOperationPoints)
            {
                newCurve.mFixedOperationPoints.Add(fixedOperationPoint);
            }
            newCurve.mXAxisAlarmLow = mXAxisAlarmLow;
            newCurve.mXAxisAlarmLowEnabled = mXAxisAlarmLowEnabled;
            newCurve.mAlarmLow = mAlarmLow;
            newCurve.mAlarmLowEnabled = mAlarmLowEnabled;
            newCurve.mAlarmLowColor = mAlarmLowColor;
            newCurve.mXAxisAlarmHigh = mXAxisAlarmHigh;
            newCurve.mXAxisAlarmHighEnabled = mXAxisAlarmHighEnabled;
            newCurve.mAlarmHigh = mAlarmHigh;
            newCurve.mAlarmHighEnabled = mAlarmHighEnabled;
            newCurve.mAlarmHighColor = mAlarmHighColor;
            newCurve.mAlarmBlinking = mAlarmBlinking;
            // A field added to the class needs a line here, or the copy silently keeps that
            // field's default.
            newCurve.mChartVisible = mChartVisible;

            // The copy has no parent, so none of its later setter calls reach a designer or a
            // control until it gets one.
            return newCurve;
        }
        /// <summary>
        /// Sets the cell details in the reference indicators array.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isVisible"></param>
        /// <param name="referenceIndicator"></param>
        public void SetXAxisReferenceIndicator(int index, bool isVisible, ReferenceIndicator referenceIndicator)
        {
            // A write is skipped when the array is null or the index is at or past its end. The
            // grid still receives the array either way.
            if (this.XAxisReferenceIndicators != null && index < this.XAxisReferenceIndicators.Length)
            {
                this.XAxisReferenceIndicators[index] = referenceIndicator;
            }

            // Pushed to the grid whenever one exists, without checking which characteristic is
            // selected.
            if (Parent != null && Parent.DataGridViewCurve != null)
            {
                Parent.DataGridViewCurve.XAxisReferenceIndicators = this.XAxisReferenceIndicators;
            }
        }

        /// <summary>
        /// Resets the reference indicators collection.
        /// </summary>
        public void ResetXAxisReferenceIndicators()
        {
            // The new array has one entry per x value, each at its default, which drops all
            // indicators set before: 4 x values give 4 fresh entries.
            if (mXAxisValue != null)
            {
                this.XAxisReferenceIndicators = new ReferenceIndicator[mXAxisValue.Length];
            }
            else
            {
                this.XAxisReferenceIndicators = null;
            }

            // Pushed to the grid whenever one exists, even when another curve is selected there.
            if (Parent != null && Parent.DataGridViewCurve != null)
            {
                Parent.DataGridViewCurve.XAxisReferenceIndicators = this.XAxisReferenceIndicators;
            }
        }

        /// <summary>
        /// Sets the cell details in the reference indicators array.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="referenceIndicator"></param>
        public void SetReferenceIndicator(int x, int y, ReferenceIndicator referenceIndicator)
        {
            // A write is skipped when the array is null, when x reaches the first dimension's
            // length, or when y reaches the second's. The grid is updated either way.
            if (this.ReferenceIndicators != null && x < this.ReferenceIndicators.GetLength(0) && y < this.ReferenceIndicators.GetLength(1))
            {
                this.ReferenceIndicators[x, y] = referenceIndicator;
            }

            if (Parent != null && Parent.DataGridViewCurve != null)
            {
                Parent.DataGridViewCurve.ReferenceIndicators = this.ReferenceIndicators;
            }
        }

        /// <summary>
        /// Resets the reference indicators collection.
        /// </summary>
        public void ResetReferenceIndicators()
        {
            if (mValue != null)
            {
                // The dimensions come from the grid's conversion of the y values, so the indicator
                // grid matches the cells the grid shows rather than mValue's length. CreateValue
                // is called here only for its shape, and its result is otherwise unused.
                double[,] dataGridViewCurveValue = DataGridView.CreateValue(mValue);
                this.ReferenceIndicators = new ReferenceIndicator[dataGridViewCurveValue.GetLength(0), dataGridViewCurveValue.GetLength(1)];
            }
            else
            {
                // Without y values there are no indicators, and the grid is given null.
                this.ReferenceIndicators = null;
            }

            // The same unconditional push as in ResetXAxisReferenceIndicators, so the Value setter
            // and the constructor update the grid through this method.
            if (Parent != null && Parent.DataGridViewCurve != null)
            {
                Parent.DataGridViewCurve.ReferenceIndicators = this.ReferenceIndicators;
            }
        }


        /// <summary>
        /// Triggers the FormatChangingEvent caused when format changes
        /// </summary>
        /// <param name="e"></param>
        private void OnFormatChanging(FormatChangingEventArgs e)
        {
            // The handlers run synchronously on the caller's thread before the Format setter reads
            // Cancel. With no subscribers nothing is raised.
            if (FormatChanging != null)
            {
                FormatChanging(this, e);
            }
        }

        /// <summary>
        /// Triggers the PropertyChangedEvent caused when a property change
        /// </summary>
        /// <param name="propertyChangedEventArgs"></param>
        private void OnPropertyChanged(PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The only caller is the DecimalPlaces setter. With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, propertyChangedEventArgs);
            }
        }
    }
}
