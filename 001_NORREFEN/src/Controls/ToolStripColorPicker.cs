using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    /// <summary>
    /// Menu item showing a swatch of Color; its drop-down holds a <see cref="ColorPicker"/>, and a
    /// click on a colour there takes it and raises ValueChanged.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ContextMenuStrip | ToolStripItemDesignerAvailability.MenuStrip)]
    public class ToolStripColorPicker : ToolStripMenuItem
    {
        private readonly ColorPicker mPicker = new ColorPicker();
        private Color mColor;

        public ToolStripColorPicker(string description)
            : base(description)
        {
            mPicker.BackColor = SystemColors.Menu;
            mPicker.MouseClick += Picker_MouseClick;
            DropDownItems.Add(new ToolStripControlHost(mPicker));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                mPicker.MouseClick -= Picker_MouseClick;
                Image?.Dispose();
            }
            base.Dispose(disposing);
        }

        public event EventHandler ValueChanged;

        public Color Color
        {
            get { return mColor; }
            set
            {
                mColor = value;
                mPicker.Color = value;
                Image?.Dispose();
                Bitmap swatch = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(swatch))
                using (SolidBrush brush = new SolidBrush(value))
                {
                    g.FillRectangle(brush, 0, 0, 15, 15);
                    g.DrawRectangle(Pens.Black, 0, 0, 15, 15);
                }
                Image = swatch;
            }
        }

        private void Picker_MouseClick(object sender, MouseEventArgs e)
        {
            // The picker has taken the clicked colour already; a click between the squares
            // leaves it unchanged.
            if (mPicker.Color == mColor)
                return;
            Color = mPicker.Color;
            ValueChanged?.Invoke(this, EventArgs.Empty);
            DropDown.Close();
            (Owner as ToolStripDropDown)?.Close();
        }
    }
}
