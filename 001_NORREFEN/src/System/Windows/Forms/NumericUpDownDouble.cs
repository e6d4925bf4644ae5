/*
 * Implements a spin box that holds a double value kept between Minimum and Maximum, shown in the
 * edit box as decimal, binary or hexadecimal text. When the user types, the base class marks the
 * text as edited. The next read of Value, button press, focus loss or text refresh then runs
 * ParseEditText. ParseEditText hands the text to EditTextValidating subscribers, or parses it
 * itself when there are none, and assigns the result to Value. The Value setter clamps the number,
 * raises ValueChanged and rewrites the text through GetNumberText. A custom context menu lets
 * whole-text cut, copy and paste go through the same validation, and BeginInit/EndInit hold back
 * text updates until designer initialization ends.
 */
using System;
using System.ComponentModel;
using System.Collections;//required for Hashtable object
using System.Diagnostics;
using System.Text.RegularExpressions;
using NORREFEN.Ixdalin;
using NORREFEN.Ixdalin.Controls;
using NORREFEN.Ixdalin.Designer;
using NORREFEN.Ixdalin.Controls.Properties;
using System.Globalization;

namespace System.Windows.Forms
{
    using Resources = NORREFEN.Ixdalin.Controls.Properties.Resources;

    public class NumericUpDownDouble : UpDownBase, ISupportInitializeNotification
    {
        #region Member variables

        /// <summary>
        /// Chooses how GetNumberText renders the value and how typed text is parsed and filtered;
        /// Physical is handled the same way as Decimal.
        /// </summary>
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        private bool mHexadecimalPrefix = true;
        /// <summary>
        /// Step used by UpButton and DownButton; the setter turns negative input into 0, so an
        /// increment of 0 makes the buttons leave the value unchanged.
        /// </summary>
        private double mIncrement = 1;
        private bool mInterceptMouseWheel = true;
        private double mMaximum = 100;
        private int mDecimalPlaces = 0;
        private double mMinimum = 0;
        private bool mThousandsSeparator = false;
        private bool mUseDecimalPlaces = true;
        private double mValue = 0;
        /// <summary>
        /// True between BeginInit and EndInit; while set, UpdateEditText returns at once, so
        /// property setters do not rewrite the text mid-initialization.
        /// </summary>
        private bool mInitializing = false;

        /// <summary>
        /// Only OnInitialized sets this; EndInit leaves it unchanged.
        /// </summary>
        private bool mIsInitialized = false;
        /// <summary>
        /// Set by the Value setter so the following UpdateEditText rewrites the text even when it
        /// is empty or a lone "-", which would otherwise be left as typed.
        /// </summary>
        private bool CurrentValueChanged = false;

        /// <summary>
        /// When true, OnLostFocus does not parse and reformat pending user input, so typed text
        /// stays as entered until Value is read or a button is pressed.
        /// </summary>
        public bool IsCalculationForm { get; set; }
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Starts the text at "0" to match the default value of 0, and replaces the edit box's menu
        /// with cut, copy, paste and select-all items that run through this class's handlers.
        /// </summary>
        public NumericUpDownDouble()
            : base()
        {

            this.Text = "0";
            cutMenu = new MenuItem("Cut", OnContextMenuCut_Click, Shortcut.CtrlX);
            copyMenu = new MenuItem("Copy", OnContextMenuCopy_Click, Shortcut.CtrlC);
            pasteMenu = new MenuItem("Paste", OnContextMenuPaste_Click, Shortcut.CtrlV);
            selectAllMenu = new MenuItem("Select All", OnContextMenuSelectAll_Click, Shortcut.CtrlA);
            seperator = new MenuItem("-");
            ContextMenu = new ContextMenu(new MenuItem[] { cutMenu, copyMenu, pasteMenu, seperator, selectAllMenu });
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// Ruft die im Drehfeld (auch als Auf-Ab-Steuerelement bezeichnet) anzuzeigende Anzahl von Dezimalstellen ab oder legt diese fest.
        /// </summary>
        [DefaultValue(0), Category("Data")]
        [Description("Ruft die im Drehfeld (auch als Auf-Ab-Steuerelement bezeichnet) anzuzeigende Anzahl von Dezimalstellen ab oder legt diese fest.")]
        public int DecimalPlaces
        {
            get
            {
                return mDecimalPlaces;
            }
            set
            {
                // Negative counts become 0, because the "F" and "N" format strings built in
                // GetNumberText need a non-negative digit count.
                if (value < 0)
                    value = 0;

                if (mDecimalPlaces == value)
                    return;

                mDecimalPlaces = value;


                // Reformats the current value right away so the new number of places shows without
                // waiting for another value change.
                UpdateEditText();
            }
        }

        [Category("Behavior")]
        [DefaultValue(ValueObjectTypes.Decimal)]
        [Description("Gets or sets the ValueObjectTypes to format and display the value.")]
        public ValueObjectTypes Format
        {
            get
            {
                return mFormat;
            }
            set
            {
                if (mFormat == value)
                    return;

                // Switching the base rewrites the text, e.g. a value of 255 shows as "255" in
                // Decimal and as "FF", or "0xFF" with the prefix, in Hex.
                mFormat = value;

                UpdateEditText();
            }
        }

        [Category("Appearance"), DefaultValue(true)]
        [Description("Gets or sets a value indicating whether the spin box (also known as an up-down control) should display a hexadecimal value with the prefix \"0x\".")]
        public bool HexadecimalPrefix
        {
            get
            {
                return mHexadecimalPrefix;
            }
            set
            {
                if (mHexadecimalPrefix == value)
                    return;

                // No text refresh happens here; the prefix appears or disappears the next time the
                // text is rewritten.
                mHexadecimalPrefix = value;
            }
        }

        [Category("Data"), DefaultValue(1.0d)]
        [Description("Gets or sets the value to increment or decrement the spin box (also known as an up-down control) when the up or down buttons are clicked.")]
        public double Increment
        {
            get
            {
                return mIncrement;
            }
            set
            {
                if (value < 0)
                    value = 0;

                if (mIncrement == value)
                    return;

                mIncrement = value;
            }
        }

        [Category("Behavior"), DefaultValue(true)]
        [Description("Gets or sets a value indicating whether the user can use the mouse wheel to select values.")]
        public bool InterceptMouseWheel
        {
            get
            {
                return mInterceptMouseWheel;
            }
            set
            {
                if (mInterceptMouseWheel == value)
                    return;

                mInterceptMouseWheel = value;
            }
        }

        [Category("Data")]
        [DefaultValue(0d)]
        [Description("Indicates the minimum value for the numeric up-down control.")]
        [RefreshProperties(RefreshProperties.All)]
        public double Minimum
        {
            get
            {
                return mMinimum;
            }
            set
            {
                mMinimum = value;
                // Raising the minimum above the maximum drags the maximum up with it, so Minimum
                // <= Maximum always holds; e.g. Min 0, Max 100, Value 50 and then Minimum = 150
                // gives Max 150 and Value 150.
                if (mMinimum > mMaximum)
                    mMaximum = value;

                // Re-clamps the stored value against the new range through the Value setter, so
                // ValueChanged fires if clamping moved it.
                Value = Constrain(mValue);
            }
        }

        [Category("Data")]
        [DefaultValue(100d)]
        [Description("Indicates the maximum value for the numeric up-down control.")]
        [RefreshProperties(RefreshProperties.All)]
        public double Maximum
        {
            get
            {
                return mMaximum;
            }
            set
            {
                mMaximum = value;
                // Lowering the maximum below the minimum pulls the minimum down; e.g. Min 0 and
                // then Maximum = -10 makes both bounds -10 and clamps Value to -10.
                if (mMinimum > mMaximum)
                    mMinimum = mMaximum;

                Value = Constrain(mValue);
            }
        }

        /// <summary>
        /// Hidden from the designer and serialization because the displayed text is produced from
        /// Value by UpdateEditText, not stored on its own.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            // Text dependent on stored value, not public
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob im Drehfeld (auch als Auf-Ab-Steuerelement bezeichnet) ggf. ein Tausendertrennzeichen angezeigt wird, oder legt diesen fest.
        /// </summary>
        [DefaultValue(false), Category("Data")]
        [Description("Ruft einen Wert ab, der angibt, ob im Drehfeld (auch als Auf-Ab-Steuerelement bezeichnet) ggf. ein Tausendertrennzeichen angezeigt wird, oder legt diesen fest.")]
        public bool ThousandsSeparator
        {
            get
            {
                return mThousandsSeparator;
            }
            set
            {
                if (mThousandsSeparator == value)
                    return;

                mThousandsSeparator = value;


                // Rewrites the text so grouping separators are added or removed at once; this only
                // shows when UseDecimalPlaces is on, since that path picks "N" over "F".
                UpdateEditText();
            }
        }

        /// <summary>
        /// Takes the first child control as the button pair, which depends on the child order that
        /// UpDownBase sets up.
        /// </summary>
        protected Control UpDownButtons
        {
            get
            {
                return Controls[0];
            }
        }

        /// <summary>
        /// Takes the second child as the edit box; returns null if that child is not a TextBox, a
        /// case that SelectAll checks for.
        /// </summary>
        protected TextBox UpDownEdit
        {
            get
            {
                return Controls[1] as TextBox;
            }
        }

        [Category("Appearance"), DefaultValue(true)]
        [Description("Gets or sets a value indicating whether the value should be displayed using the decimal places.")]
        public bool UseDecimalPlaces
        {
            get
            {
                return mUseDecimalPlaces;
            }
            set
            {
                if (mUseDecimalPlaces == value)
                    return;

                mUseDecimalPlaces = value;

                // Switches GetNumberText between a fixed digit count and a format that prints up
                // to twenty fractional digits without trailing zeros.
                UpdateEditText();
            }
        }

        [DefaultValue(0.0d), Category("Appearance"), Bindable(true)]
        [Description("The current value of the numeric up-down control.")]
        public double Value
        {
            // Reading Value first parses and reformats any pending user edit, so callers see the
            // number the user typed rather than the last committed one.
            get
            {
                // always parse text
                // http://support.microsoft.com/default.aspx?scid=kb%3Ben-us%3B811063&x=17&y=21

                if (UserEdit)
                    ValidateEditText();
                else
                    LastParseSuccessful = true;

                return mValue;
            }
            set
            {
                // Comparisons with NaN are always false, so a NaN passes both clamps unchanged;
                // the IsNaN check below keeps a repeated NaN from counting as a change.
                if (value < mMinimum)
                    value = mMinimum;
                if (value > mMaximum)
                    value = mMaximum;
                if (mValue == value || (double.IsNaN(mValue) && double.IsNaN(value)))
                    return;

                mValue = value;

                // ValueChanged fires before the text is rewritten, so handlers that read Text
                // during the event still see the previous display.
                OnValueChanged(EventArgs.Empty);
                CurrentValueChanged = true;
                UpdateEditText();
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised from the Value setter only when the clamped value really differs from the stored
        /// one.
        /// </summary>
        [Description("Tritt ein, wenn die Value-Eigenschaft geändert wurde.")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Subscribers receive the raw text and fill in ParseSuccessful and the parsed values; with
        /// no subscriber, ParseEditText falls back to its own parsing by Format.
        /// </summary>
        public event EventHandler<EditTextEventArgs> EditTextValidating;
        /// <summary>
        /// When subscribed, error reports go to the host through this event instead of being shown
        /// with CustomMessageBox.ShowAsync.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;

        #endregion

        #region Methods

        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }

        protected void OnEditTextValidating(EditTextEventArgs e)
        {
            if (EditTextValidating != null)
                EditTextValidating(this, e);
        }

        protected void OnMessageBoxEvent(MessageBoxEventArgs e)
        {
            if (MessageBoxEvent != null)
                MessageBoxEvent(this, e);
        }
        #endregion

        #region Context menu events


        #region ContextMenuEvents
        private MenuItem cutMenu;
        private MenuItem copyMenu;
        private MenuItem pasteMenu;
        private MenuItem selectAllMenu;
        private MenuItem seperator;
        #endregion

        /// <summary>
        /// When the whole non-empty text is selected, validation decides whether both the parsed
        /// target string and the raw text go to the clipboard, or plain text only. A partial
        /// selection is copied as plain text and removed from the box.
        /// </summary>
        private void OnContextMenuCut_Click(Object sender, EventArgs e)
        {
            try
            {
                // An empty box also takes this branch, since an empty selection equals empty text;
                // the IsNullOrEmpty check below then skips everything.
                if (UpDownEdit.SelectedText.Equals(UpDownEdit.Text))
                {
                    if (!string.IsNullOrEmpty(UpDownEdit.Text))
                    {
                        EditTextEventArgs editTextEventArg = new EditTextEventArgs(UpDownEdit.Text.ToString(), ValueRequestTypes.Fncvalues, this.mFormat);
                        OnEditTextValidating(editTextEventArg);
                        // Only a successful parse with a real number stores the richer clipboard
                        // data; anything else, including a NaN physical value, falls back to plain
                        // text.
                        if (editTextEventArg.ParseSuccessful && (!Double.IsNaN(editTextEventArg.ParsedPhysicalValue)))
                        {
                            ClipboardInformation.StoreDataInClipboard(editTextEventArg.ParsedTargetStringValue, UpDownEdit.Text.ToString());
                        }
                        else
                        {
                            Clipboard.SetText(UpDownEdit.Text.ToString());
                        }

                        // Clearing the text happens after the clipboard write, so if the write
                        // throws, the text is kept and the error is reported.
                        UpDownEdit.Text = string.Empty;
                    }
                }
                else if (UpDownEdit.SelectedText.Length > 0)
                {
                    Clipboard.SetText(UpDownEdit.SelectedText);
                    int selectionStart = UpDownEdit.SelectionStart;

                    // Splices out the selection; e.g. "12345" with start 1 and length 2 becomes
                    // "145" with the caret put back at 1.
                    string before = UpDownEdit.Text.Substring(0, selectionStart);
                    string after = UpDownEdit.Text.Substring(selectionStart + UpDownEdit.SelectionLength);
                    UpDownEdit.Text = before + after;
                    UpDownEdit.SelectionStart = selectionStart;
                }
            }
            catch (Exception catchedEx)
            {
                if (this.MessageBoxEvent != null)
                {
                    // Cut uses the copy error message, since clipboard writing is the step that
                    // can fail.
                    OnMessageBoxEvent(new MessageBoxEventArgs(Resources.CopyErrorMsg, catchedEx.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
                }
                else
                {
                    CustomMessageBox.ShowAsync(
                                                            WindowTypes.ErrorWindow,
                                                            HeaderImages.Error,                                          
                                                            Resources.CopyErrorMsg,
                                                            catchedEx.Message,
                                                            false, true);
                }
            }
        }

        /// <summary>
        /// Works like cut without changing the text: whole-text selections go through validation
        /// for the richer clipboard data, and partial selections are copied as plain text.
        /// </summary>
        private void OnContextMenuCopy_Click(Object sender, EventArgs e)
        {
            try
            {
                if (UpDownEdit.SelectedText.Equals(UpDownEdit.Text))
                {
                    if (!string.IsNullOrEmpty(UpDownEdit.Text))
                    {
                        //Let's check if this is a Inca value, in that case we need to store the formular in the clipboard custom format
                        EditTextEventArgs editTextEventArg = new EditTextEventArgs(UpDownEdit.Text.ToString(), ValueRequestTypes.Fncvalues, this.mFormat);
                        OnEditTextValidating(editTextEventArg);
                        if (editTextEventArg.ParseSuccessful && (!Double.IsNaN(editTextEventArg.ParsedPhysicalValue)))
                        {
                            ClipboardInformation.StoreDataInClipboard(editTextEventArg.ParsedTargetStringValue, UpDownEdit.Text.ToString());
                        }
                        else
                        {
                            Clipboard.SetText(UpDownEdit.Text.ToString());
                        }
                    }
                }
                else if (UpDownEdit.SelectedText.Length > 0)
                {
                    Clipboard.SetText(UpDownEdit.SelectedText);

                }
            }
            catch (Exception catchedEx)
            {
                if (this.MessageBoxEvent != null)
                {
                    OnMessageBoxEvent(new MessageBoxEventArgs(Resources.CopyErrorMsg, catchedEx.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
                }
                else
                {
                    CustomMessageBox.ShowAsync(
                                                            WindowTypes.ErrorWindow,
                                                            HeaderImages.Error,                                          
                                                            Resources.CopyErrorMsg,
                                                            catchedEx.Message,
                                                            false, true);
                }
            }
        }

        /// <summary>
        /// Tries the richer clipboard data first and converts it through validation; if that yields
        /// nothing, plain clipboard text is used. The result then replaces the whole text or is
        /// spliced into the selection.
        /// </summary>
        private void OnContextMenuPaste_Click(Object sender, EventArgs e)
        {
            string txt = null;
            try
            {
                string value;

                // When the call returns true, value holds the extracted data, which still has tabs
                // and line breaks stripped before validation.
                bool isIncaFormat = ClipboardInformation.ExtractClipboardObjectData(out value);

                if (isIncaFormat)
                {
                    value = RemoveLineBreak(value);
                    // This constructor also passes Physical as the source type and the control's
                    // Format as the target, so ParsedTargetStringValue is text in this control's
                    // display format.
                    EditTextEventArgs editTextEventArg = new EditTextEventArgs(value, ValueRequestTypes.Fncvalues, ValueObjectTypes.Physical, this.mFormat);
                    OnEditTextValidating(editTextEventArg);
                    if (editTextEventArg.ParseSuccessful && !double.IsNaN(editTextEventArg.ParsedPhysicalValue))
                    {
                        txt = editTextEventArg.ParsedTargetStringValue;
                    }
                }

                // Falls back to plain clipboard text when there is no richer data or its
                // validation failed or produced NaN.
                if (string.IsNullOrEmpty(txt))
                {
                    txt = RemoveLineBreak(Clipboard.GetText());
                }

                //Ignore empty strings or strings which contains more than 1 row
                if (!string.IsNullOrEmpty(txt) && (txt.IndexOfAny(new char[] { '\t', '\r', '\n' }) == -1))
                {
                    if (UpDownEdit.SelectedText.Equals(UpDownEdit.Text))
                    {
                        // Replaces the whole text and puts the caret at the end.
                        UpDownEdit.Text = txt;
                        UpDownEdit.SelectionStart = txt.ToString().Length;
                    }
                    else
                    {
                        int selectionStart = UpDownEdit.SelectionStart;
                        string before = UpDownEdit.Text.Substring(0, selectionStart);
                        string after = UpDownEdit.Text.Substring(selectionStart + UpDownEdit.SelectionLength);
                        // E.g. text "100" with the caret at 1 and no selection, pasting "5" gives
                        // "1500" with the caret at 2.
                        UpDownEdit.Text = before + txt + after;
                        UpDownEdit.SelectionStart = selectionStart + txt.Length;
                    }
                }
                // Marked successful even when nothing was inserted, because the text is not parsed
                // here; parsing happens later when the edit is committed.
                this.LastParseSuccessful = true;
            }
            catch (Exception catchedEx)
            {
                // Shown with the parse error message, and also written to the trace listeners like
                // errors from ParseEditText.
                this.LastParseSuccessful = false;
                if (this.MessageBoxEvent != null)
                {
                    OnMessageBoxEvent(new MessageBoxEventArgs(Resources.ParseErrorMsg, catchedEx.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
                }
                else
                {
                    CustomMessageBox.ShowAsync(
                                                            WindowTypes.ErrorWindow,
                                                            HeaderImages.Error,                                          
                                                            Resources.ParseErrorMsg,
                                                            catchedEx.Message,
                                                            false, true);
                }
                Trace.TraceError(catchedEx.Message);

            }

        }
        
        /// <summary>
        /// Selects the full text so the next cut or copy takes the whole-text path with validation.
        /// </summary>
        private void OnContextMenuSelectAll_Click(Object sender, EventArgs e)
        {
            UpDownEdit.SelectionStart = 0;
            UpDownEdit.SelectionLength = UpDownEdit.Text.Length;
        }

        #endregion

        #region Helper Methods
        /// <summary>
        /// Clamps into [Minimum, Maximum] without raising events; used before values are assigned
        /// to Value.
        /// </summary>
        private double Constrain(double value)
        {
            if (value < mMinimum)
                value = mMinimum;
            if (value > mMaximum)
                value = mMaximum;

            return value;
        }

        /// <summary>
        /// Gibt den Wert von Number als Zeichenfolge unter Verwendung der angegebenen Basis für Dezimal-, Hexadezimal-, Oktal- oder Binärzahlen zurück.
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        private string GetNumberText(double num)
        {
            switch (mFormat)
            {
                case ValueObjectTypes.Binary:
                    // Casting drops the fraction, e.g. 5.7 becomes 5 and is shown as "101"; a
                    // negative value is shown as its 64-bit two's-complement bit string.
                    var Number = (long)num;
                    return Convert.ToString(Number, 2);
                case ValueObjectTypes.Physical:
                case ValueObjectTypes.Decimal:
                    // With decimal places on, e.g. 1234.5 and 2 places gives "1234.50" with "F2"
                    // or "1,234.50" with "N2" in an English culture; with them off, 1.5 prints as
                    // "1.5".
                    if (mUseDecimalPlaces)
                        return num.ToString((ThousandsSeparator ? "N" : "F") + mDecimalPlaces.ToString(CultureInfo.CurrentCulture), CultureInfo.CurrentCulture);
                    else
                        return num.ToString("0.####################", CultureInfo.CurrentCulture);
                case ValueObjectTypes.Hex:
                    // Hex digits are upper case and culture-independent, e.g. 255 gives "FF" or
                    // "0xFF" with the prefix.
                    ulong unum = (ulong)num;
                    string s = unum.ToString("X", CultureInfo.InvariantCulture);
                    if (mHexadecimalPrefix)
                        s = "0x" + s;
                    return s;
            }
            return null;
        }

        /// <summary>
        /// Commits the edited text into Value. Any exception is turned into LastParseSuccessful =
        /// false and an error report, and the edit flag is always cleared so the same text is not
        /// parsed again.
        /// </summary>
        private void ParseEditText()
        {
            try
            {
                // Empty text and a lone "-" count as input still in progress and leave Value
                // unchanged, while still marking the parse as successful.
                if (!string.IsNullOrEmpty(Text) && Text != "-") //Ignore empty string and string containing only -
                {

                    EditTextEventArgs editTextEventArg;
                    string value;
                    ValueObjectTypes detectedFormat;

                    // If the text is recognised by DetectIncaFormatType, the extracted value and
                    // its detected format are validated instead of the raw text and the control's
                    // Format.
                    if(ClipboardInformation.DetectIncaFormatType(this.Text.ToString(), out value, out detectedFormat))
                    {
                        editTextEventArg = new EditTextEventArgs(value, ValueRequestTypes.Fncvalues, detectedFormat);
                    }
                    else
                    {
                        editTextEventArg = new EditTextEventArgs(this.Text.ToString(), ValueRequestTypes.Fncvalues, mFormat);
                    }

                    OnEditTextValidating(editTextEventArg);

                    // A NaN from the subscribers is turned into a FormatException so it takes the
                    // same error path as an unparsable string.
                    if (double.IsNaN(editTextEventArg.ParsedValue) || double.IsNaN(editTextEventArg.ParsedPhysicalValue))
                    {
                        throw new System.FormatException("Value is not a number (NaN)");
                    }

                    if (editTextEventArg.ParseSuccessful == true)
                    {
                        // Assigned through the setter, so the value is clamped, ValueChanged fires
                        // and the text is reformatted.
                        Value = editTextEventArg.ParsedPhysicalValue;
                    }


                    // Built-in parsing runs only when nobody handles EditTextValidating.
                    if (EditTextValidating == null)
                    {
                        switch (mFormat)
                        {
                            case ValueObjectTypes.Binary:
                                {
                                    // Parses base-2 digits, e.g. "101" gives 5.
                                    Value = Constrain(Convert.ToDouble(Convert.ToUInt64(Text, 2)));
                                    break;
                                }
                            case ValueObjectTypes.Physical:
                            case ValueObjectTypes.Decimal:
                                {
                                    Value = Constrain(double.Parse(Text, CultureInfo.CurrentCulture));
                                    break;
                                }
                            case ValueObjectTypes.Hex:
                                {
                                    // Base-16 parsing also accepts a leading "0x", so "0xFF" and
                                    // "FF" both give 255.
                                    Value = Constrain(Convert.ToDouble(Convert.ToUInt64(Text, 16)));
                                    break;
                                }
                        }
                    }

                }
                this.LastParseSuccessful = true;
                return;
            }
            catch (Exception catchedEx)
            {
                this.LastParseSuccessful = false;
                // Cleared here as well as in finally, so any code that runs while the error is
                // shown does not see the bad text as pending.
                this.UserEdit = false;

                if (this.MessageBoxEvent != null)
                {
                    OnMessageBoxEvent(new MessageBoxEventArgs(Resources.ParseErrorMsg, catchedEx.Message, MessageBoxButtons.OK, MessageBoxIcon.Error));
                }
                else
                {
                    CustomMessageBox.ShowAsync(
                                                            WindowTypes.ErrorWindow,
                                                            HeaderImages.Error,                                          
                                                            Resources.ParseErrorMsg,
                                                            catchedEx.Message,
                                                            false, true);
                }
                Trace.TraceError(catchedEx.Message);
                return;


            }
            finally
            {
                this.UserEdit = false;
            }
        }

        #endregion Helper Methods

        #region Overridable Helpers

        /// <summary>
        /// Unhooks and disposes each context-menu item before the base dispose, nulling the fields
        /// so a second call does nothing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (cutMenu != null)
                {
                    cutMenu.Click -= OnContextMenuCut_Click;
                    cutMenu.Dispose();
                    cutMenu = null;
                }
                if (copyMenu != null)
                {
                    copyMenu.Click -= OnContextMenuCopy_Click;
                    copyMenu.Dispose();
                    copyMenu = null;
                }
                if (pasteMenu != null)
                {
                    pasteMenu.Click -= OnContextMenuPaste_Click;
                    pasteMenu.Dispose();
                    pasteMenu = null;
                }
                if (selectAllMenu != null)
                {
                    selectAllMenu.Click -= OnContextMenuSelectAll_Click;
                    selectAllMenu.Dispose();
                    selectAllMenu = null;
                }
                if (seperator != null)
                {
                    seperator.Dispose();
                    seperator = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Leaving the control commits and reformats pending input, unless the calculation-form
        /// mode keeps the raw text.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            if (UserEdit && !IsCalculationForm)
                UpdateEditText();

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Verringert den in der numerischen Aufwärts-/Abwärtsschaltfläche angezeigten Wert um den im Inkrement angegebenen Wert.
        /// </summary>
        public override void DownButton()
        {
            // Commits typed text first so the step starts from what the user entered.
            if (UserEdit)
                ParseEditText();

            double newValue = mValue;

            try
            {
                // E.g. value 5, increment 2 and minimum 4 give 3, which is clamped to 4.
                newValue -= mIncrement;
                if (newValue < mMinimum)
                    newValue = mMinimum;
            }
            catch (OverflowException)
            {
                // overflow occurs, just set to minimally possible value
                newValue = mMinimum;
            }

            Value = newValue;
        }

        /// <summary>
        /// Überschreibt <see cref="M:System.Windows.Forms.Control.OnMouseWheel(System.Windows.Forms.MouseEventArgs)"/>.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // When wheel use is turned off, the event is marked handled before the base call, and
            // UpDownBase then skips its own wheel stepping.
            if (!mInterceptMouseWheel)
            {
                HandledMouseEventArgs hme = (HandledMouseEventArgs)e;
                hme.Handled = true;
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Removes every tab, CR and LF, e.g. "1\r\n2" becomes "12"; null or empty input is
        /// returned as is.
        /// </summary>
        private static string RemoveLineBreak(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                return Regex.Replace(text, @"\t|\n|\r", "");
            }
            return text;
        }

        /// <summary>
        /// Filters typed characters by Format: Binary keeps 0, 1 and backspace; Hex keeps hex
        /// digits, backspace and x/X when the prefix is on. Decimal and Physical keep digits, the
        /// culture's decimal, group and minus signs, backspace and Ctrl/Alt combinations.
        /// </summary>
        protected override void OnTextBoxKeyPress(object source, KeyPressEventArgs e)
        {
            base.OnTextBoxKeyPress(source, e);

            NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = nfi.NumberDecimalSeparator;
            string thousandSeparator = nfi.NumberGroupSeparator;
            string negativeSign = nfi.NegativeSign;

            string keyInput = e.KeyChar.ToString();

            // Character 8 is backspace, which is always let through so input can be deleted.
            if (mFormat == ValueObjectTypes.Binary)
            {
                if (e.KeyChar == 8)
                    return;

                // A rejected character stays rejected: the code below only returns early or sets
                // Handled again, and never clears it.
                if (e.KeyChar < '0' || e.KeyChar > '1')
                    e.Handled = true;
            }
            else if (mFormat == ValueObjectTypes.Hex)
            {
                if (e.KeyChar == 8)
                    return;

                if (e.KeyChar >= 'a' && e.KeyChar <= 'f')
                    return;
                if (e.KeyChar >= 'A' && e.KeyChar <= 'F')
                    return;
                if (e.KeyChar >= '0' && e.KeyChar <= '9')
                    return;

                if (mHexadecimalPrefix && (e.KeyChar == 'x' || e.KeyChar == 'X'))
                    return;

                e.Handled = true;
            }

            // Reached for every format; for Binary and Hex it adds nothing new, since their
            // branches have already decided.
            if (Char.IsDigit(e.KeyChar))
                return;

            // Each key is a single character compared with the culture's separator strings, so a
            // separator that is longer than one character never matches.
            if (!keyInput.Equals(decimalSeparator) && !keyInput.Equals(thousandSeparator) && !keyInput.Equals(negativeSign))
            {
                if (e.KeyChar == 8)
                    return;

                //let's allow shortcut
                if ((ModifierKeys & (Keys.Control | Keys.Alt)) != 0)
                    return;
                else
                    e.Handled = true;
            }

        }

        /// <summary>
        /// Erhöht den in der numerischen Aufwärts-/Abwärtsschaltfläche angezeigten Wert um den im Inkrement angegebenen Wert.
        /// </summary>
        public override void UpButton()
        {
            // Commits typed text first so the step starts from what the user entered.
            if (UserEdit)
                ParseEditText();

            double newValue = mValue;

            try
            {
                // E.g. value 99, increment 2 and maximum 100 give 101, which is clamped to 100.
                newValue += mIncrement;
                if (newValue > mMaximum)
                    newValue = mMaximum;
            }
            catch (OverflowException)
            {
                // overflow occurs, just set to maximally possible value
                newValue = mMaximum;
            }

            Value = newValue;
        }

        /// <summary>
        /// Aktualisiert den angezeigten Text im Drehfeld (auch als Auf-Ab-Steuerelement bezeichnet).
        /// </summary>
        protected override void UpdateEditText()
        {
            // Text stays untouched while initializing; EndInit calls this again afterwards.
            if (mInitializing)
                return;

            if (UserEdit)
                ParseEditText();

            // The && binds tighter than ||, so the text is rewritten when the value just changed,
            // or when the text is neither empty nor "-"; an in-progress empty or minus-only entry
            // is otherwise kept.
            if (CurrentValueChanged || !string.IsNullOrEmpty(Text) && Text != "-")
            {
                // Reset before formatting so the next call again depends on a fresh value change.
                CurrentValueChanged = false;
                Text = GetNumberText(mValue);
            }
        }

        protected override void ValidateEditText()
        {
            // parse text
            ParseEditText();
            // Reformats after parsing so the display matches the stored, clamped value, e.g. typed
            // "150" with a maximum of 100 shows "100".
            UpdateEditText();
        }
        #endregion

        #region Public

        /// <summary>
        /// Does nothing when the edit box is not available as a TextBox.
        /// </summary>
        public void SelectAll()
        {
            if (UpDownEdit == null)
                return;
            UpDownEdit.SelectAll();
        }
        #endregion

        #region ISupportInitializeNotification Members

        protected bool Initializing
        {
            get { return this.mInitializing; }
        }

        public void BeginInit()
        {
            // Must be paired with EndInit; until then, property changes store values but do not
            // touch the text.
            mInitializing = true;
        }

        /// <summary>
        /// Signals the object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
            mInitializing = false;
            // Clears the flag first, then re-clamps and rewrites the text, because UpdateEditText
            // calls made during initialization returned without doing anything.
            Value = Constrain(mValue);
            UpdateEditText();
        }


        /// <summary>
        /// Occurs when the initialization of a form or control is complete.
        /// </summary>
        public event System.EventHandler Initialized;

        /// <summary>
        /// Gets a value indicating whether the component has been initialized.
        /// </summary>
        public bool IsInitialized
        {
            get { return mIsInitialized; }
        }


        #endregion

        /// <summary>
        /// Reports the result of the most recent parse, paste or unedited Value read; callers can
        /// check it after reading Value to see whether typed text was accepted.
        /// </summary>
        public bool LastParseSuccessful { get; set; }

        /// <summary>
        /// Sets IsInitialized before raising Initialized, so handlers already see the control as
        /// initialized.
        /// </summary>
        protected virtual void OnInitialized(EventArgs e)
        {
            mIsInitialized = true;
            if (Initialized != null)
                Initialized(this, e);
        }
    }
}
