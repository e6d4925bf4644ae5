/*
 * Keeps a string value for a described field, paints it as a single trimmed line and creates a
 * text-box editor for in-place editing. A change to Value first passes a host veto through
 * ValueChanged, then follows the PropertyChanging, store, repaint and PropertyChanged sequence;
 * MaxLength notifies without repainting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Described field holding a text value, edited in place in a text box.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TextBox))]
    public class DescribedTextBox : DescribedEditableBase
    {
        /// <summary>
        /// Starts empty rather than null, so assigning empty text first is ignored by the equality
        /// check.
        /// </summary>
        private string mValue = string.Empty;
        private int mMaxLength = 32767;

        public DescribedTextBox()
        {
            ContextMenuStrip = new DescribedTextBoxContextMenuStrip(this);
        }

        /// <summary>
        /// Raised before a new value is taken; a handler can replace NewValue or cancel.
        /// </summary>
        public event EventHandler<StringValueChangedEventArgs> ValueChanged;

        [Category("UI Control"), Description("Gets or sets the value."), DefaultValue("")]
        public string Value
        {
            get { return mValue; }
            set
            {
                // String == compares content, so assigning an equal string built elsewhere raises
                // nothing.
                if (mValue == value)
                    return;
                var e = new StringValueChangedEventArgs(mValue, value);
                // A handler may cancel or replace NewValue; the replacement is stored as it is,
                // with no MaxLength check here.
                ValueChanged?.Invoke(this, e);
                if (e.Cancel)
                    return;
                OnPropertyChanging("Value");
                mValue = e.NewValue;
                Invalidate();
                OnPropertyChanged("Value");
            }
        }

        [Category("UI Control"), Description("Gets or sets the maximum number of characters of the value."), DefaultValue(32767)]
        public int MaxLength
        {
            get { return mMaxLength; }
            set
            {
                // No Invalidate here: PaintValue never reads MaxLength, so a repaint would change
                // nothing. Zero or negative values are stored without checks.
                if (mMaxLength == value)
                    return;
                OnPropertyChanging("MaxLength");
                mMaxLength = value;
                OnPropertyChanged("MaxLength");
            }
        }

        protected override void PaintValue(Graphics g, Rectangle rectangle, Font font, Brush foreColorBrush)
        {
            PaintText(g, rectangle, font, foreColorBrush, mValue, TextAlignment);
        }

        protected override DescribedEditableBaseEditor CreateEditor()
        {
            return new DescribedTextBoxEditor(this);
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

        /// <summary>
        /// Draws a value text on one line, cut with an ellipsis; shared by the described fields.
        /// </summary>
        internal static void PaintText(Graphics g, Rectangle rectangle, Font font, Brush brush, string text, HorizontalAlignment alignment)
        {
            // The StringFormat is disposed right after drawing, so callers never hold it.
            using (var format = ToStringFormat(alignment))
            {
                // Text longer than the rectangle ends in an ellipsis instead of being cut
                // mid-character.
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.FormatFlags = StringFormatFlags.NoWrap;
                g.DrawString(text, font, brush, rectangle, format);
            }
        }
    }
}
