/*
 * Checkable menu item that keeps its parent drop-down open while the pointer is over it, so
 * several such items can be toggled in one visit to the menu.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NORREFEN.Controls
{
    public class ToolStripMenuItemPersistent : ToolStripMenuItem
    {
        public ToolStripMenuItemPersistent(string text)
            : this(text, null, null)
        {
        }

        public ToolStripMenuItemPersistent(string text, Image image, EventHandler handler)
            : base(text, image, handler)
        {
            // Each click toggles Checked.
            CheckOnClick = true;
            MouseEnter += new EventHandler(ToolStripMenuItemPersistent_MouseEnter);
            MouseLeave += new EventHandler(ToolStripMenuItemPersistent_MouseLeave);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            MouseEnter -= new EventHandler(ToolStripMenuItemPersistent_MouseEnter);
            MouseLeave -= new EventHandler(ToolStripMenuItemPersistent_MouseLeave);
        }

        void ToolStripMenuItemPersistent_MouseLeave(object sender, EventArgs e)
        {
            ToolStripMenuItem item = OwnerItem as ToolStripMenuItem;
            if (item != null)
            {
                // Restores normal closing once the pointer leaves. If the owner is not a
                // ToolStripMenuItem, both handlers do nothing.
                item.DropDown.AutoClose = true;
            }
        }

        void ToolStripMenuItemPersistent_MouseEnter(object sender, EventArgs e)
        {
            ToolStripMenuItem item = OwnerItem as ToolStripMenuItem;
            if (item != null)
            {
                // Turning AutoClose off while the item is hovered is what stops a click from
                // closing the drop-down.
                item.DropDown.AutoClose = false;
            }
        }
    }
}
