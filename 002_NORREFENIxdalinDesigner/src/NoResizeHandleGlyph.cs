/*
 * Places a single square at a non-resizable control's upper-left corner. It allows moving only,
 * and only when the control's rules include Moveable; otherwise it has no rules and the default
 * cursor.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using NORREFEN.Ixdalin.DesignerInterfaces;

namespace NORREFEN.Ixdalin.Designer
{
    internal sealed class NoResizeHandleGlyph : SelectionGlyphBase
    {
        private bool PrimarySelection;

        public NoResizeHandleGlyph(Rectangle controlBounds, SelectionRules selectionRules, bool primarySelection, Behaviors behavior) : base(behavior)
        {
            PrimarySelection = primarySelection;
            // Only the Moveable bit is kept; any sizing bits in selectionRules are ignored.
            if ((selectionRules & SelectionRules.Moveable) != 0)
            {
                SelectionRules = SelectionRules.Moveable;
                HitTestCursor = Cursors.SizeAll;
            }
            // The square sits wholly outside the control, with its right and bottom edges exactly
            // at the control's X and Y.
            Bounds = new Rectangle(controlBounds.X - DesignerPaint.NoResizeHandleSize, controlBounds.Y - DesignerPaint.NoResizeHandleSize, DesignerPaint.NoResizeHandleSize, DesignerPaint.NoResizeHandleSize);
            HitTestBounds = Bounds;
        }

        public override void Paint(PaintEventArgs pe)
        {
            DesignerPaint.DrawNoResizeHandle(pe.Graphics, Bounds, PrimarySelection); 
        }
    }
}
