/*
 * Keeps a numeric value with display options and limits for a described field. It draws the value
 * as formatted text and hands in-place editing to the editor that CreateEditor builds. Every
 * property write runs an equality check, then PropertyChanging, the store, a repaint and
 * PropertyChanged; Value adds a host veto step before that. Limits are checked only on request:
 * AllowConstraints judges a candidate value and reports it, while ValidateLimits reads the live
 * editor when EditMode is on. The public On... and Forward... methods let the editor and the
 * context menu raise this control's events to the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Described field holding a number within Minimum..Maximum, edited in place in a spin box
    /// that steps by Increment. Typed text can be parsed by the host (EditTextValidating); a value
    /// outside the limits is refused and reported by LimitViolation.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.NumericUpDown))]
    public class DescribedNumericUpDown : DescribedEditableBase
    {
        /// <summary>
        /// Written only in the Value setter within this class, so every change passes the
        /// ValueChanged step.
        /// </summary>
        private double mValue;
        /// <summary>
        /// Null or empty means the formatted number is painted; any other text is painted in its
        /// place, whatever Value holds.
        /// </summary>
        private string mDisplayValue;
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        private bool mFormatVisible = true;
        private int mDecimalPlaces = 2;
        private bool mHexadecimalPrefix = true;
        private double mIncrement = 1;
        private bool mThousandsSeparator;
        /// <summary>
        /// The limits start at the full double range, so AllowConstraints accepts every finite
        /// value until the host narrows them; NaN still fails both comparisons and is refused.
        /// </summary>
        private double mMinimum = double.MinValue;
        private double mMaximum = double.MaxValue;

        public DescribedNumericUpDown()
        {
            // The menu is created per instance and released in Dispose.
            ContextMenuStrip = new DescribedNumericUpDownContextMenuStrip(this);
        }

        /// <summary>Raised before a new value is taken; a handler can replace NewValue or cancel.</summary>
        public event EventHandler<DoubleValueChangedEventArgs> ValueChanged;

        /// <summary>Raised when an entered value lies outside Minimum..Maximum.</summary>
        public event EventHandler<LimitEventArgs> LimitViolation;

        /// <summary>Raised so that the host parses the text typed in the editor.</summary>
        public event EventHandler<EditTextEventArgs> EditTextValidating;

        public event EventHandler UpButtonClick;

        public event EventHandler DownButtonClick;

        public event EventHandler<ResetIncrementEventArgs> ResetIncrement;

        [Category("UI Control"), Description("Gets or sets the value."), DefaultValue(0d)]
        public double Value
        {
            get { return mValue; }
            set
            {
                // Compared with ==, so NaN never equals the stored value and assigning NaN again
                // raises ValueChanged each time.
                if (mValue == value)
                    return;
                var e = new DoubleValueChangedEventArgs(mValue, value);
                // The handler runs before PropertyChanging, so a cancel sends no change
                // notification at all. A handler may also swap NewValue; the replacement is stored
                // without another equality check, so it can equal the old value and still notify.
                ValueChanged?.Invoke(this, e);
                if (e.Cancel)
                    return;
                OnPropertyChanging("Value");
                mValue = e.NewValue;
                Invalidate();
                OnPropertyChanged("Value");
            }
        }

        [Category("UI Control"), Description("Gets or sets a text shown in place of the value."), DefaultValue(null)]
        public string DisplayValue
        {
            get { return mDisplayValue; }
            set { SetField(ref mDisplayValue, value, "DisplayValue"); }
        }

        [Category("UI Control"), DefaultValue(typeof(ValueObjectTypes), "Decimal")]
        public ValueObjectTypes Format
        {
            get { return mFormat; }
            set { SetField(ref mFormat, value, "Format"); }
        }

        [Category("UI Control"), DefaultValue(true)]
        public bool FormatVisible
        {
            get { return mFormatVisible; }
            set { SetField(ref mFormatVisible, value, "FormatVisible"); }
        }

        [Category("UI Control"), DefaultValue(2)]
        public int DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set { SetField(ref mDecimalPlaces, value, "DecimalPlaces"); }
        }

        [Category("UI Control"), DefaultValue(true)]
        public bool HexadecimalPrefix
        {
            get { return mHexadecimalPrefix; }
            set { SetField(ref mHexadecimalPrefix, value, "HexadecimalPrefix"); }
        }

        [Category("UI Control"), Description("Gets or sets the step of the spin buttons."), DefaultValue(1d)]
        public double Increment
        {
            get { return mIncrement; }
            // Stored and repainted only; no sign or zero check happens here.
            set { SetField(ref mIncrement, value, "Increment"); }
        }

        [Category("UI Control"), DefaultValue(false)]
        public bool ThousandsSeparator
        {
            get { return mThousandsSeparator; }
            set { SetField(ref mThousandsSeparator, value, "ThousandsSeparator"); }
        }

        [Category("UI Control"), DefaultValue(double.MinValue)]
        public double Minimum
        {
            get { return mMinimum; }
            // No ordering check against Maximum: if Minimum ends up above Maximum, every value
            // fails AllowConstraints.
            set { SetField(ref mMinimum, value, "Minimum"); }
        }

        [Category("UI Control"), DefaultValue(double.MaxValue)]
        public double Maximum
        {
            get { return mMaximum; }
            set { SetField(ref mMaximum, value, "Maximum"); }
        }

        /// <summary>
        /// Tells whether a value may be taken; a value outside Minimum..Maximum raises
        /// LimitViolation and is refused.
        /// </summary>
        public bool AllowConstraints(double value)
        {
            // Inclusive at both ends: with Minimum 0 and Maximum 10, both 0 and 10 pass.
            if (value >= mMinimum && value <= mMaximum)
                return true;
            // Any failing value that is not above Maximum is reported as low, NaN included; e.g.
            // 12 with limits 0..10 gives high = true and limit 10, while NaN gives high = false
            // and limit Minimum.
            bool high = value > mMaximum;
            LimitViolation?.Invoke(this, new LimitEventArgs(value, high, high ? mMaximum : mMinimum));
            return false;
        }

        /// <summary>
        /// Checks the value being edited (or the value) against the limits and marks the editor
        /// red while it is outside; sendEvent also reports the violation.
        /// </summary>
        public bool ValidateLimits(bool sendEvent)
        {
            // While editing, the uncommitted number in the editor is checked, not mValue; the cast
            // expects the editor's control to be a NumericUpDownEx and throws otherwise.
            double value = EditMode ? ((NumericUpDownEx)Editor.EditingControl).Value : mValue;
            bool valid = value >= mMinimum && value <= mMaximum;
            if (EditMode)
                Editor.EditingControl.ForeColor = valid ? ForeColor : Color.Red;
            if (!valid && sendEvent)
                AllowConstraints(value);
            return valid;
        }

        public void ValidateEditedText(EditTextEventArgs e)
        {
            // The host's answer travels back in e; with no handler attached, e comes back
            // untouched.
            EditTextValidating?.Invoke(this, e);
        }

        public void ForwardMessageBoxEvent(MessageBoxEventArgs e)
        {
            // Unpacks the editor's message request and passes its parts to the container.
            SendMessageToContainer(e.MainInstruction, e.Content, e.Buttons, e.Icon);
        }

        public void OnUpButtonClick(EventArgs e)
        {
            UpButtonClick?.Invoke(this, e);
        }

        public void OnDownButtonClick(EventArgs e)
        {
            DownButtonClick?.Invoke(this, e);
        }

        /// <summary>
        /// Asks the host to put the increment back to its origin (menu "Reset Increment").
        /// </summary>
        public void OnResetIncrement()
        {
            // Carries no data; the host decides which increment to restore.
            ResetIncrement?.Invoke(this, new ResetIncrementEventArgs());
        }

        protected override void PaintValue(Graphics g, Rectangle rectangle, Font font, Brush foreColorBrush)
        {
            // A hidden measurement state leaves the value area empty, DisplayValue included.
            if (MeasurementStateType == MeasurementStateTypes.Hidden)
                return;
            // DescribedNumericBox.FormatValue gets the same settings here, so both controls render
            // a number the same way.
            string text = string.IsNullOrEmpty(mDisplayValue) ? DescribedNumericBox.FormatValue(mValue, mFormat, mDecimalPlaces, mHexadecimalPrefix, mThousandsSeparator) : mDisplayValue;
            DescribedTextBox.PaintText(g, rectangle, font, foreColorBrush, text, TextAlignment);
        }

        protected override DescribedEditableBaseEditor CreateEditor()
        {
            return new DescribedNumericUpDownEditor(this);
        }

        protected override void Dispose(bool disposing)
        {
            // Nulling after disposal makes a second Dispose call skip the menu.
            if (disposing && ContextMenuStrip != null)
            {
                ContextMenuStrip.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }

        private void SetField<T>(ref T field, T value, string name)
        {
            // object.Equals boxes both sides, and for doubles it treats NaN as equal to NaN,
            // unlike the == test in Value; setting a NaN limit twice notifies once.
            if (Equals(field, value))
                return;
            OnPropertyChanging(name);
            field = value;
            Invalidate();
            OnPropertyChanged(name);
        }
    }
}
