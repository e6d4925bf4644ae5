using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// One border strip around a selected control, or with type Body the control itself. Dragging it
    /// moves the selection when the rules allow moving.
    /// </summary>
    internal class SelectionBorderGlyph : SelectionGlyphBase
    {
        private readonly SelectionBorderGlyphTypes Type;

        public SelectionBorderGlyph(Rectangle controlBounds, SelectionRules selectionRules, SelectionBorderGlyphTypes type, Behaviors behavior) : base(behavior)
        {
            Type = type;
            if ((selectionRules & SelectionRules.Moveable) != 0)
            {
                SelectionRules = SelectionRules.Moveable;
                HitTestCursor = Cursors.SizeAll;
            }
            SetBounds(DesignerUtilities.GetBoundsForSelectionType(controlBounds, type));
        }

        /// <summary>
        /// The hit area of a strip is SelectionBorderHitArea pixels thick, centred on the drawn strip.
        /// </summary>
        protected void SetBounds(Rectangle bounds)
        {
            Bounds = bounds;
            int grow = (DesignerPaint.SelectionBorderHitArea - DesignerPaint.SelectionBorderSize) / 2;
            if (Type == SelectionBorderGlyphTypes.Top || Type == SelectionBorderGlyphTypes.Bottom)
            {
                HitTestBounds = Rectangle.Inflate(bounds, 0, grow);
            }
            else if (Type == SelectionBorderGlyphTypes.Left || Type == SelectionBorderGlyphTypes.Right)
            {
                HitTestBounds = Rectangle.Inflate(bounds, grow, 0);
            }
            else
            {
                HitTestBounds = bounds;
            }
        }

        public override void Paint(PaintEventArgs pe)
        {
            if (Type != SelectionBorderGlyphTypes.Body)
            {
                DesignerPaint.DrawSelectionBorder(pe.Graphics, Bounds);
            }
        }
    }
}
