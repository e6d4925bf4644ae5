/*
 * Holds a double value, draws it as decimal, hex or binary text through FormatValue, and checks it
 * against an optional low and high alarm limit. Every path that can change the alarm state ends in
 * SetAlarm. A new Value calls it with events enabled, so AlarmCalling fires. A change to a limit,
 * flag or colour calls it silently, which only recolours. SetAlarm stores the colour in AlarmColor
 * and starts or stops a shared timer. The timer toggles that colour while blinking, and PaintValue
 * fills the value area with whatever AlarmColor holds when it paints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Described field holding a number, shown as decimal, hex or binary and edited in place in a
    /// numeric box. Below AlarmLow or above AlarmHigh the value area takes the alarm colour,
    /// blinking when AlarmBlinking is set, and AlarmCalling is raised.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.NumericUpDown))]
    public class DescribedNumericBox : DescribedEditableBase
    {
        private double mValue;
        private string mDisplayValue;
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        private bool mFormatVisible = true;
        private int mDecimalPlaces = 2;
        private bool mHexadecimalPrefix = true;
        /// <summary>
        /// NaN limits make every comparison false, so no alarm shows until a limit is given a
        /// number.
        /// </summary>
        private double mAlarmLow = double.NaN;
        private double mAlarmHigh = double.NaN;
        private bool mAlarmLowEnabled = true;
        private bool mAlarmHighEnabled = true;
        private Color mAlarmLowColor = Color.Orange;
        private Color mAlarmHighColor = Color.Red;
        private bool mAlarmBlinking;
        /// <summary>
        /// Created on the first blinking alarm and then reused; disposed with the control.
        /// </summary>
        private Timer AlarmTimer;
        /// <summary>
        /// Null means no fill. While blinking, the value alternates between the alarm colour and
        /// null.
        /// </summary>
        private Color? AlarmColor;

        public DescribedNumericBox()
        {
            ContextMenuStrip = new DescribedNumericBoxContextMenuStrip(this);
        }

        /// <summary>
        /// Raised before a new value is taken; a handler can replace NewValue or cancel.
        /// </summary>
        public event EventHandler<DoubleValueChangedEventArgs> ValueChanged;

        /// <summary>
        /// Raised when a new value lies beyond an enabled alarm limit.
        /// </summary>
        public event EventHandler<LimitEventArgs> AlarmCalling;

        [Category("UI Control"), Description("Gets or sets the value."), DefaultValue(0d)]
        public double Value
        {
            get { return mValue; }
            set
            {
                // An equal value returns before any event, so AlarmCalling is not raised again for
                // the same value.
                if (mValue == value)
                    return;
                var e = new DoubleValueChangedEventArgs(mValue, value);
                ValueChanged?.Invoke(this, e);
                if (e.Cancel)
                    return;
                OnPropertyChanging("Value");
                // The handler's NewValue is taken as it is, so the alarm is checked against the
                // replaced value, not the one that was assigned.
                mValue = e.NewValue;
                Invalidate();
                // The alarm is evaluated after mValue is stored and before PropertyChanged, so
                // PropertyChanged listeners already see the new alarm colour. Each new value
                // beyond a limit raises AlarmCalling again, for example 120 and then 130 with
                // AlarmHigh 100.
                SetAlarm(true);
                OnPropertyChanged("Value");
            }
        }

        [Category("UI Control"), Description("Gets or sets a text shown in place of the value."), DefaultValue(null)]
        public string DisplayValue
        {
            get { return mDisplayValue; }
            set { SetField(ref mDisplayValue, value, "DisplayValue"); }
        }

        [Category("UI Control"), Description("Gets or sets the format of the value."), DefaultValue(typeof(ValueObjectTypes), "Decimal")]
        public ValueObjectTypes Format
        {
            get { return mFormat; }
            set { SetField(ref mFormat, value, "Format"); }
        }

        [Category("UI Control"), Description("Gets or sets a value indicating whether the format can be chosen in the menu."), DefaultValue(true)]
        public bool FormatVisible
        {
            get { return mFormatVisible; }
            set { SetField(ref mFormatVisible, value, "FormatVisible"); }
        }

        [Category("UI Control"), Description("Gets or sets the number of decimal places."), DefaultValue(2)]
        public int DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set { SetField(ref mDecimalPlaces, value, "DecimalPlaces"); }
        }

        [Category("UI Control"), Description("Gets or sets a value indicating whether hex values start with 0x."), DefaultValue(true)]
        public bool HexadecimalPrefix
        {
            get { return mHexadecimalPrefix; }
            set { SetField(ref mHexadecimalPrefix, value, "HexadecimalPrefix"); }
        }

        [Category("Alarm"), DefaultValue(double.NaN)]
        public double AlarmLow
        {
            get { return mAlarmLow; }
            set { SetAlarmField(ref mAlarmLow, value, "AlarmLow"); }
        }

        [Category("Alarm"), DefaultValue(double.NaN)]
        public double AlarmHigh
        {
            get { return mAlarmHigh; }
            set { SetAlarmField(ref mAlarmHigh, value, "AlarmHigh"); }
        }

        [Category("Alarm"), DefaultValue(true)]
        public bool AlarmLowEnabled
        {
            get { return mAlarmLowEnabled; }
            set { SetAlarmField(ref mAlarmLowEnabled, value, "AlarmLowEnabled"); }
        }

        [Category("Alarm"), DefaultValue(true)]
        public bool AlarmHighEnabled
        {
            get { return mAlarmHighEnabled; }
            set { SetAlarmField(ref mAlarmHighEnabled, value, "AlarmHighEnabled"); }
        }

        [Category("Alarm"), DefaultValue(typeof(Color), "Orange")]
        public Color AlarmLowColor
        {
            get { return mAlarmLowColor; }
            set { SetAlarmField(ref mAlarmLowColor, value, "AlarmLowColor"); }
        }

        [Category("Alarm"), DefaultValue(typeof(Color), "Red")]
        public Color AlarmHighColor
        {
            get { return mAlarmHighColor; }
            set { SetAlarmField(ref mAlarmHighColor, value, "AlarmHighColor"); }
        }

        [Category("Alarm"), DefaultValue(false)]
        public bool AlarmBlinking
        {
            get { return mAlarmBlinking; }
            set { SetAlarmField(ref mAlarmBlinking, value, "AlarmBlinking"); }
        }

        /// <summary>
        /// The colour the value area shows now: the alarm colour, or null outside an alarm and in
        /// the dark phase of blinking.
        /// </summary>
        internal Color? CurrentAlarmColor
        {
            get { return AlarmColor; }
        }

        protected override void PaintValue(Graphics g, Rectangle rectangle, Font font, Brush foreColorBrush)
        {
            if (AlarmColor.HasValue)
            {
                // The alarm fill is drawn before the hidden check, so a hidden measurement still
                // shows its alarm colour.
                using (var brush = new SolidBrush(AlarmColor.Value))
                    g.FillRectangle(brush, rectangle);
            }
            if (MeasurementStateType == MeasurementStateTypes.Hidden)
                return;
            // A non-empty DisplayValue replaces the formatted number, and no thousands separator
            // is used.
            string text = string.IsNullOrEmpty(mDisplayValue) ? FormatValue(mValue, mFormat, mDecimalPlaces, mHexadecimalPrefix, false) : mDisplayValue;
            DescribedTextBox.PaintText(g, rectangle, font, foreColorBrush, text, TextAlignment);
        }

        protected override DescribedEditableBaseEditor CreateEditor()
        {
            return new DescribedNumericBoxEditor(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped by disposal and set to null, so nothing later ticks into a
                // disposed control.
                AlarmTimer?.Dispose();
                AlarmTimer = null;
                if (ContextMenuStrip != null)
                {
                    ContextMenuStrip.Dispose();
                    ContextMenuStrip = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text of a value in a format, shared by the described numeric fields.
        /// </summary>
        internal static string FormatValue(double value, ValueObjectTypes format, int decimalPlaces, bool hexadecimalPrefix, bool thousandsSeparator)
        {
            switch (format)
            {
                case ValueObjectTypes.Hex:
                    // The prefix applies only to hex. Binary ignores both the prefix and
                    // decimalPlaces.
                    return (hexadecimalPrefix ? "0x" : string.Empty) + StringConversion.ToHex(value);
                case ValueObjectTypes.Binary:
                    return StringConversion.ToBinary(value);
                default:
                    // A negative count, as the combo box passes, uses the general format with as
                    // many digits as needed.
                    if (decimalPlaces < 0)
                        return value.ToString(CultureInfo.CurrentCulture);
                    // With 1234.5 and two places, "F2" gives "1234.50" and "N2" gives "1,234.50"
                    // under an English culture. The separators follow the current culture.
                    return value.ToString((thousandsSeparator ? "N" : "F") + decimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
            }
        }

        private void SetField<T>(ref T field, T value, string name)
        {
            if (Equals(field, value))
                return;
            OnPropertyChanging(name);
            field = value;
            Invalidate();
            OnPropertyChanged(name);
        }

        private void SetAlarmField<T>(ref T field, T value, string name)
        {
            // The equality check is repeated here so that an unchanged limit also skips the alarm
            // check in SetAlarm, not only the notification.
            if (Equals(field, value))
                return;
            SetField(ref field, value, name);
            // False keeps AlarmCalling quiet. Moving a limit or switching blinking only recolours
            // the field.
            SetAlarm(false);
        }

        /// <summary>
        /// The high limit is checked first; NaN limits never match. Only a new value raises
        /// AlarmCalling, limit changes just show or clear the colour.
        /// </summary>
        private void SetAlarm(bool sendEvent)
        {
            // With AlarmLow 0 and AlarmHigh 100, a value of 120 is high (red), -5 is low (orange)
            // and 50 clears. Low is tested only when high did not match, so when the limits cross,
            // the high colour wins.
            bool high = mAlarmHighEnabled && mValue > mAlarmHigh;
            bool low = !high && mAlarmLowEnabled && mValue < mAlarmLow;
            if (!high && !low)
            {
                // Stopping the timer here ensures that no tick brings the colour back after the
                // alarm clears.
                AlarmTimer?.Stop();
                AlarmColor = null;
                Invalidate();
                return;
            }
            // Setting the colour on every call restarts a blink in its visible phase.
            AlarmColor = high ? mAlarmHighColor : mAlarmLowColor;
            if (mAlarmBlinking)
            {
                if (AlarmTimer == null)
                {
                    // A 250 ms interval gives 250 ms of colour and 250 ms without, so one blink
                    // lasts 500 ms.
                    AlarmTimer = new Timer { Interval = 250 };
                    AlarmTimer.Tick += AlarmTimer_Tick;
                }
                AlarmTimer.Start();
            }
            else
            {
                // Turning blinking off leaves a steady colour, because AlarmColor was just set
                // above.
                AlarmTimer?.Stop();
            }
            Invalidate();
            if (sendEvent)
                AlarmCalling?.Invoke(this, new LimitEventArgs(mValue, high, high ? mAlarmHigh : mAlarmLow));
        }

        private void AlarmTimer_Tick(object sender, EventArgs e)
        {
            // The colour is chosen again from mValue on every tick.
            Color color = mValue > mAlarmHigh ? mAlarmHighColor : mAlarmLowColor;
            // Each tick flips between the colour and null, so PaintValue alternately fills the
            // value area and leaves it plain.
            AlarmColor = AlarmColor.HasValue ? (Color?)null : color;
            Invalidate();
        }
    }
}
