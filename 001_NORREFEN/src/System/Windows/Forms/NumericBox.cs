/*
 * Keeps a double as the real value and treats the text as a rendering of it. Setting the value or
 * any display option calls UpdateEditText, which raises ChangingText before writing, so
 * OnTextChanged does not count the write as typing. Any other text change sets UserEdit, and the
 * typed text is parsed back later by ValidateEditText on Enter, on focus loss or when Value is
 * read. Between BeginInit and EndInit text updates are skipped, and EndInit clamps and shows the
 * value once.
 */
using System.ComponentModel;
using System.Globalization;
using NORREFEN.Ixdalin.Controls;

namespace System.Windows.Forms
{
    /// <summary>
    /// Text box over a double value, clamped to Minimum..Maximum and shown as decimal, hex or binary
    /// according to Format. Typed text becomes the value on Enter, on leaving the box or when Value
    /// is read; Up and Down step the value by Increment.
    /// </summary>
    public class NumericBox : TextBox, ISupportInitializeNotification
    {
        /// <summary>
        /// Written only after Constrain, so it lies within the limits as they stood at the last
        /// write; NaN passes through unchanged.
        /// </summary>
        private double mValue;
        private double mMinimum;
        private double mMaximum = 100;
        private double mIncrement = 1;
        private int mDecimalPlaces;
        private bool mThousandsSeparator;
        private bool mHexadecimalPrefix = true;
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        private IFormatProvider mFormatProvider;
        private bool mInitializing;
        private bool mIsInitialized;

        public NumericBox()
        {
            UpdateEditText();
        }

        public event EventHandler ValueChanged;

        public event EventHandler Initialized;

        [DefaultValue(0.0d), Category("Appearance")]
        public double Value
        {
            get
            {
                // Commits pending typed text first, so the caller sees what is on screen, but a
                // plain read can therefore raise ValueChanged and rewrite Text.
                if (UserEdit)
                    ValidateEditText();
                return mValue;
            }
            set
            {
                value = Constrain(value);
                // Returns early when nothing changed, so no event fires and Text is left alone;
                // NaN needs its own test because NaN == NaN is false.
                if (mValue == value || (double.IsNaN(mValue) && double.IsNaN(value)))
                    return;
                mValue = value;
                // The event fires before Text is rewritten, so handlers still see the old text.
                OnValueChanged(EventArgs.Empty);
                UpdateEditText();
            }
        }

        [DefaultValue(0.0d), Category("Data")]
        public double Minimum
        {
            get { return mMinimum; }
            // A Minimum above Maximum drags Maximum up with it, and reassigning Value clamps
            // again: limits 0..100 with value 50 and Minimum = 120 give limits 120..120 and value
            // 120.
            set { mMinimum = value; if (mMaximum < value) mMaximum = value; Value = mValue; }
        }

        [DefaultValue(100.0d), Category("Data")]
        public double Maximum
        {
            get { return mMaximum; }
            // Mirror of Minimum: limits 0..100 with Maximum = -5 give limits -5..-5 and value -5.
            set { mMaximum = value; if (mMinimum > value) mMinimum = value; Value = mValue; }
        }

        [DefaultValue(1.0d), Category("Data")]
        public double Increment
        {
            get { return mIncrement; }
            // Sign and zero are not checked; a negative Increment swaps what Up and Down do.
            set { mIncrement = value; }
        }

        [DefaultValue(0), Category("Data")]
        public int DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set { mDecimalPlaces = value; UpdateEditText(); }
        }

        [DefaultValue(false), Category("Data")]
        public bool ThousandsSeparator
        {
            get { return mThousandsSeparator; }
            set { mThousandsSeparator = value; UpdateEditText(); }
        }

        [DefaultValue(true), Category("Appearance")]
        public bool HexadecimalPrefix
        {
            get { return mHexadecimalPrefix; }
            set { mHexadecimalPrefix = value; UpdateEditText(); }
        }

        [DefaultValue(typeof(ValueObjectTypes), "Decimal"), Category("Appearance")]
        public ValueObjectTypes Format
        {
            get { return mFormat; }
            set { mFormat = value; UpdateEditText(); }
        }

        /// <summary>
        /// Culture used to show and parse decimal values; null means the current culture.
        /// </summary>
        [Browsable(false), DefaultValue(null)]
        public IFormatProvider FormatProvider
        {
            get { return mFormatProvider; }
            set { mFormatProvider = value; UpdateEditText(); }
        }

        [Browsable(false)]
        public IFormatProvider ActualFormatProvider
        {
            get { return mFormatProvider ?? CultureInfo.CurrentCulture; }
        }

        /// <summary>
        /// True while the text holds what the user typed and has not yet become the value.
        /// </summary>
        [Browsable(false)]
        public bool UserEdit { get; set; }

        /// <summary>
        /// Set before the box writes its own text, so that the change does not count as typing.
        /// </summary>
        protected bool ChangingText { get; set; }

        protected bool Initializing
        {
            get { return mInitializing; }
        }

        [Browsable(false)]
        public bool IsInitialized
        {
            get { return mIsInitialized; }
        }

        public void BeginInit()
        {
            mInitializing = true;
        }

        public void EndInit()
        {
            mInitializing = false;
            // Clamps the field directly, so no ValueChanged fires, then writes the text that
            // UpdateEditText skipped during initialization.
            mValue = Constrain(mValue);
            UpdateEditText();
        }

        protected virtual void OnInitialized(EventArgs e)
        {
            mIsInitialized = true;
            Initialized?.Invoke(this, e);
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Shows the value in the current format.
        /// </summary>
        protected virtual void UpdateEditText()
        {
            if (mInitializing)
                return;
            string text = GetNumberText(mValue);
            // ChangingText is raised only when Text really changes, so the TextChanged caused by
            // this write is the one that clears it.
            if (Text != text)
            {
                ChangingText = true;
                Text = text;
            }
            // Cleared even when the text was already equal, since the shown text now matches the
            // value.
            UserEdit = false;
        }

        /// <summary>
        /// Takes the typed text as the value, then shows it formatted. Text that cannot be read
        /// leaves the value as it was.
        /// </summary>
        protected virtual void ValidateEditText()
        {
            // Cleared before parsing so that a ValueChanged handler reading Value does not
            // re-enter this method.
            UserEdit = false;
            try
            {
                // Empty text and a lone minus sign are partial input; they keep the old value, and
                // the call below restores its text.
                if (!string.IsNullOrEmpty(Text) && Text != "-")
                    Value = ParseText(Text);
            }
            catch (FormatException)
            {
            }
            catch (OverflowException)
            {
            }
            // Runs on every path, so text that cannot be read is replaced by the current value,
            // e.g. typing abc over 5 shows 5 again.
            UpdateEditText();
        }

        private double Constrain(double value)
        {
            // With limits 0..100, -3 gives 0 and 250 gives 100; NaN fails both comparisons and
            // comes back as it is.
            return value < mMinimum ? mMinimum : value > mMaximum ? mMaximum : value;
        }

        private string GetNumberText(double value)
        {
            switch (mFormat)
            {
                case ValueObjectTypes.Hex:
                    return (mHexadecimalPrefix ? "0x" : string.Empty) + StringConversion.ToHex(value);
                case ValueObjectTypes.Binary:
                    return StringConversion.ToBinary(value);
                default:
                    // Builds F or N plus the number of places, so DecimalPlaces 2 gives F2 and
                    // shows 1234.5 as 1234.50, or as 1,234.50 with N2 under a culture that groups
                    // with commas.
                    return value.ToString((mThousandsSeparator ? "N" : "F") + mDecimalPlaces.ToString(CultureInfo.InvariantCulture), ActualFormatProvider);
            }
        }

        private double ParseText(string text)
        {
            switch (mFormat)
            {
                case ValueObjectTypes.Hex:
                    return StringConversion.FromHex(text.Trim());
                case ValueObjectTypes.Binary:
                    // Checked first so that bad binary text shows up as a FormatException, which
                    // ValidateEditText ignores.
                    if (!StringConversion.IsBinary(text.Trim()))
                        throw new FormatException();
                    return StringConversion.FromBinary(text.Trim());
                default:
                    // Float with AllowThousands accepts signs, decimal points, exponents and group
                    // separators, so text written with N reads back.
                    return double.Parse(text, NumberStyles.Float | NumberStyles.AllowThousands, ActualFormatProvider);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Each write by UpdateEditText consumes its flag here; every other change, whether
            // typed or set from outside, marks the text as a pending edit.
            if (ChangingText)
                ChangingText = false;
            else
                UserEdit = true;
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys pressed with modifiers, and keys a KeyDown handler has already handled, are
            // left to the text box.
            if (e.Handled || e.Modifiers != Keys.None)
                return;
            switch (e.KeyCode)
            {
                case Keys.Up:
                    // Reading Value first commits any typed text, so after typing 7, Up steps from
                    // 7. The sum is clamped, so Up at Maximum changes nothing.
                    Value = Value + mIncrement;
                    e.Handled = true;
                    break;
                case Keys.Down:
                    Value = Value - mIncrement;
                    e.Handled = true;
                    break;
                case Keys.Enter:
                    // Enter is not marked handled, so other handlers and the form still receive
                    // it.
                    ValidateEditText();
                    break;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // Commits before the base call, so LostFocus subscribers see the parsed value and the
            // formatted text.
            if (UserEdit)
                ValidateEditText();
            base.OnLostFocus(e);
        }
    }
}
