/*
 * Menu item that keeps a font in a FontDialog and raises Click only when the user confirms the
 * dialog with OK. Value reads and writes the dialog's Font, which is the item's only storage.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    #region ToolStripFont

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripFont : ToolStripMenuItem
    {
        private FontDialog Dialog = new FontDialog();

        public ToolStripFont(string text)
            : base(text)
        {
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

        public Font Value
        {
            get { return Dialog.Font; }
            set { Dialog.Font = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // Cancelling leaves Value as it was and raises no Click.
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                base.OnClick(e);
            }
        }
    }

    #endregion
}
