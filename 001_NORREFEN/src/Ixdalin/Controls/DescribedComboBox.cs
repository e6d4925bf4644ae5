/*
 * Keeps a choice as a double Value that also serves as an item index: SelectedIndex reads it back
 * only when it is a whole number naming an item, and otherwise the field is treated as a plain
 * number. Every change to Value passes through the ValueChanged handlers first, which may cancel
 * it or replace it. The other properties only raise the property change pair and repaint. Painting
 * and editor creation both branch on whether Items is empty. AllowSelectedIndex, AllowConstraints
 * and ValidateEditedText only relay to handlers set by the host.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Described field that chooses among Items; the value is the index of the chosen item. With
    /// no items the value is a number edited in a spin box in the field's format.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.ComboBox))]
    public class DescribedComboBox : DescribedEditableBase
    {
        /// <summary>
        /// -1 matches what SelectedIndex returns for no item, so a new control starts with nothing
        /// chosen.
        /// </summary>
        private double mValue = -1;
        private string mDisplayValue;
        private ValueObjectTypes mFormat = ValueObjectTypes.Decimal;
        private bool mFormatVisible = true;
        private object[] mItems = new object[0];

        public DescribedComboBox()
        {
            ContextMenuStrip = new DescribedComboBoxContextMenuStrip(this);
        }

        /// <summary>Raised before a new value is taken; a handler can replace NewValue or cancel.</summary>
        public event EventHandler<ObjectValueChangedEventArgs> ValueChanged;

        /// <summary>Raised for a value or index that is to be taken; cancel refuses it.</summary>
        public event EventHandler<LimitEventArgs> LimitViolation;

        /// <summary>Raised so that the host parses the text typed in the editor.</summary>
        public event EventHandler<EditTextEventArgs> EditTextValidating;

        [Category("UI Control"), Description("Gets or sets the value (the index of the chosen item)."), DefaultValue(-1d)]
        public double Value
        {
            get { return mValue; }
            set
            {
                // An equal value returns before any event, so assigning the current value raises
                // nothing.
                if (mValue == value)
                    return;
                var e = new ObjectValueChangedEventArgs(mValue, value, mFormat);
                ValueChanged?.Invoke(this, e);
                if (e.Cancel)
                    return;
                // The property change pair is raised only after the handlers have accepted the
                // value, so listeners never see a cancelled change.
                OnPropertyChanging("Value");
                // NewValue is converted with the invariant culture, so a handler that supplies the
                // string "2.5" gets 2.5 whatever the user's locale is.
                mValue = System.Convert.ToDouble(e.NewValue, System.Globalization.CultureInfo.InvariantCulture);
                Invalidate();
                OnPropertyChanged("Value");
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            // With three items, Value 1 gives 1, while Value 1.5, 3 or -1 gives -1, so fractional
            // or out-of-range values never index mItems.
            get { return mValue >= 0 && mValue < mItems.Length && mValue == Math.Floor(mValue) ? (int)mValue : -1; }
            // The assignment goes through Value, so ValueChanged handlers can still cancel or
            // replace an index, and assigning -1 clears the choice.
            set { Value = value; }
        }

        [Category("UI Control"), Description("Gets or sets the items to choose from.")]
        public object[] Items
        {
            get { return mItems; }
            // Null becomes an empty array, so mItems.Length can always be read. Equals compares
            // arrays by reference, so a new array with the same items still notifies and repaints.
            set { SetField(ref mItems, value ?? new object[0], "Items"); }
        }

        [Category("UI Control"), DefaultValue(null)]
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

        /// <summary>Tells whether an index may be chosen: it must name an item.</summary>
        public bool AllowSelectedIndex(int index)
        {
            // The range test short-circuits, so LimitViolation is raised only for an index that
            // names an item.
            return index >= 0 && index < mItems.Length && AllowConstraints(index);
        }

        /// <summary>Tells whether a value may be taken; a LimitViolation handler can refuse it.</summary>
        public bool AllowConstraints(double value)
        {
            var e = new LimitEventArgs(value);
            // Every handler gets the same args object, so the Cancel value left after the last
            // handler decides the result.
            LimitViolation?.Invoke(this, e);
            return !e.Cancel;
        }

        public void ValidateEditedText(EditTextEventArgs e)
        {
            // Handlers write their result into e, and the caller reads it back afterwards.
            EditTextValidating?.Invoke(this, e);
        }

        public void ForwardMessageBoxEvent(MessageBoxEventArgs e)
        {
            SendMessageToContainer(e.MainInstruction, e.Content, e.Buttons, e.Icon);
        }

        protected override void PaintValue(Graphics g, Rectangle rectangle, Font font, Brush foreColorBrush)
        {
            // A hidden measurement paints nothing, not even DisplayValue.
            if (MeasurementStateType == MeasurementStateTypes.Hidden)
                return;
            string text = mDisplayValue;
            if (string.IsNullOrEmpty(text))
                text = SelectedIndex >= 0 ? System.Convert.ToString(mItems[SelectedIndex], System.Globalization.CultureInfo.CurrentCulture) : DescribedNumericBox.FormatValue(mValue, mFormat, -1, true, false);
            DescribedTextBox.PaintText(g, rectangle, font, foreColorBrush, text, TextAlignment);
        }

        protected override DescribedEditableBaseEditor CreateEditor()
        {
            // Items is checked each time an editor is created, so changing Items affects only the
            // next editor.
            if (mItems.Length > 0)
                return new DescribedComboBoxEditor(this);
            return new DescribedComboBoxMultiFormatEditor(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ContextMenuStrip != null)
            {
                ContextMenuStrip.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }

        private void SetField<T>(ref T field, T value, string name)
        {
            // Unchanged values return early, so repeated assignments raise no notifications and
            // cause no repaint.
            if (Equals(field, value))
                return;
            OnPropertyChanging(name);
            field = value;
            Invalidate();
            OnPropertyChanged(name);
        }
    }
}
