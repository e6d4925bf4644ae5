/*
 * Two tool strip items for choosing a color. ToolStripColor is a menu item that keeps its value in
 * a ColorDialog and raises Click only after the dialog is confirmed with OK, so a Click handler
 * can read Color knowing a choice was made. ToolStripColorComboBox builds on the described combo
 * box with the KnownColor type. It owner-draws each entry as a swatch plus name and keeps mColor
 * in step with the selected known color.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    #region ToolStripColor

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripColor : ToolStripMenuItem
    {
        private ColorDialog Dialog = new ColorDialog();

        public ToolStripColor(string text)
            : base(text)
        {
            Color = Color.Empty;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Dialog != null)
                {
                    Dialog.Dispose();
                    Dialog = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// There is no field behind this property. The dialog's Color is the only storage, so the
        /// dialog must live as long as the item.
        /// </summary>
        public Color Color
        {
            get { return Dialog.Color; }
            set { Dialog.Color = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // The dialog is modal, so this call blocks until it closes. Cancelling leaves Color
            // unchanged and suppresses Click.
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                base.OnClick(e);
            }
        }
    }

    #endregion

    #region ToolStripColorComboBox

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripColorComboBox : ToolStripDescribedComboBox
    {
        private Color mColor;

        public ToolStripColorComboBox(string description)
            : base(description, typeof(KnownColor))
        {
            // Owner-draw with fixed height is what makes ComboBox_DrawItem run for each visible
            // entry.
            ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            ComboBox.DrawItem += new DrawItemEventHandler(ComboBox_DrawItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ComboBox.DrawItem -= new DrawItemEventHandler(ComboBox_DrawItem);
            }
            base.Dispose(disposing);
        }

        public Color Color
        {
            get { return mColor; }
            set
            {
                mColor = value;
                // ToKnownColor returns 0 for colors that are not known colors. Those are written
                // into the edit text through ColorConverter, while known colors are passed to the
                // base Value property.
                KnownColor knownColor = mColor.ToKnownColor();
                if (knownColor == 0) 
                {
                    ComboBox.Text = new ColorConverter().ConvertToString(mColor);
                } 
                else
                {
                    Value = mColor.ToKnownColor();
                }
            }
        }

        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();

            // Paint color

            if (e.Index >= 0)
            {
                // Assumes each item is a string naming a KnownColor member; Enum.Parse throws
                // otherwise.
                object knownColorValue = Enum.Parse(typeof(KnownColor), (string)ComboBox.Items[e.Index]);
                Color backgroundColor = Color.FromKnownColor((KnownColor)knownColorValue);
                // The swatch is 22 pixels wide and inset 2 pixels from the item bounds. The color
                // name is drawn 2 pixels to its right.
                Rectangle rectangle = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 22, e.Bounds.Height - 4);
                using (SolidBrush backgroundBrush = new SolidBrush(backgroundColor))
                {
                    e.Graphics.FillRectangle(backgroundBrush, rectangle);
                }
                e.Graphics.DrawRectangle(Pens.Black, rectangle);

                // Paint name

                using (SolidBrush textBrush = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(backgroundColor.Name, e.Font, textBrush, rectangle.Right + 2, e.Bounds.Top);
                }
            }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            // Keeps mColor in step when the selection changes, so a known color picked from the
            // list replaces any custom color set earlier.
            mColor = Color.FromKnownColor((KnownColor) Value);
            base.OnValueChanged(e);
        }
    }

    #endregion
}
