using System.Windows.Forms;

namespace NORREFEN.Controls
{
    /// <summary>
    /// Adds nothing beyond constructors, so it behaves exactly like a ToolStripMenuItem.
    /// </summary>
    public class ActionListContextMenuStripGroupItem : ToolStripMenuItem
    {
        public ActionListContextMenuStripGroupItem() { }

        /// <summary>
        /// Passes the caption through as the menu item's displayed text.
        /// </summary>
        public ActionListContextMenuStripGroupItem(string text) : base(text) { }
    }
}
