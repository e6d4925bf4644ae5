/*
 * Menu item that opens an OpenFileDialog when clicked and raises Click only after the user
 * confirms with OK. FileName reads and writes the dialog's file name, which is the item's only
 * storage.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    #region ToolStripOpenFileDialog

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripOpenFileDialog : ToolStripMenuItem
    {
        private OpenFileDialog Dialog = new OpenFileDialog();

        public ToolStripOpenFileDialog(string text)
            : base(text)
        {
            // The default filter is a single description and pattern pair, separated by a bar.
            Dialog.Filter = "All Files (*.*)|*.*";
        }

        public ToolStripOpenFileDialog(string text, string filter)
            : base(text)
        {
            // The filter must use the dialog's description|pattern pair format; the Filter setter
            // throws ArgumentException for a malformed string.
            Dialog.Filter = filter;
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

        public string FileName
        {
            get { return Dialog.FileName; }
            set { Dialog.FileName = value; }
        }

        protected override void OnClick(EventArgs e)
        {
            // Cancelling leaves FileName unchanged and raises no Click.
            if (Dialog.ShowDialog() == DialogResult.OK)
            {
                base.OnClick(e);
            }
        }
    }

    #endregion
}
