/*
 * Places a single marker overlapping the upper-left corner of a locked control. It uses the
 * parameterless base constructor, so Behavior stays None, no resize rules are set and the cursor
 * stays the default.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using NORREFEN.Ixdalin.DesignerInterfaces;

namespace NORREFEN.Ixdalin.Designer
{
    internal sealed class LockedHandleGlyph : SelectionGlyphBase
    {
        private bool PrimarySelection;

        public LockedHandleGlyph(Rectangle controlBounds, bool primarySelection)
        {
            PrimarySelection = primarySelection;
            // The marker is shifted outward by its width and height minus LockHandleOverlap, so
            // only the overlap lies inside the control.
            Bounds = new Rectangle(controlBounds.X + DesignerPaint.LockHandleOverlap - DesignerPaint.LockHandleWidth, controlBounds.Y + DesignerPaint.LockHandleOverlap - DesignerPaint.LockHandleHeight, DesignerPaint.LockHandleWidth, DesignerPaint.LockHandleHeight);
            HitTestBounds = Bounds;
        }

        public override void Paint(PaintEventArgs pe)
        {
            DesignerPaint.DrawLockedHandle(pe.Graphics, Bounds, PrimarySelection);
        }

    }
}
