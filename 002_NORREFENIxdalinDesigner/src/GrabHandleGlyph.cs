/*
 * Builds one of eight square resize handles around a selected control's bounds. The handle type
 * picks its rectangle, cursor and the edges it resizes, and the hit-test area is the same as the
 * drawn rectangle. Corner handles also set IntegralAspectRatio. A middle handle is placed only
 * when its edge of the control is long enough; otherwise it keeps empty bounds and no resize
 * rules. Painting is left to DesignerPaint, together with the primary-selection flag.
 */
using System.Drawing;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using NORREFEN.Ixdalin.DesignerInterfaces;

namespace NORREFEN.Ixdalin.Designer
{
    internal sealed class GrabHandleGlyph : SelectionGlyphBase
    {
        /// <summary>
        /// Passed to DrawGrabHandle so that primary and other selected controls are drawn
        /// differently.
        /// </summary>
        private bool PrimarySelection;

        public GrabHandleGlyph(Rectangle controlBounds, GrabHandleGlyphTypes type, Behaviors behavior, bool primarySelection) : base(behavior)
        {
            PrimarySelection = primarySelection;
            // Starts at None, so a middle handle skipped because its edge is too short resizes
            // nothing.
            SelectionRules = SelectionRules.None;
            switch (type)
            {
                case GrabHandleGlyphTypes.UpperLeft:
                    // Left and top handles are shifted outward by HandleSize minus HandleOverlap,
                    // so only HandleOverlap pixels lie inside the control; with a size of 7 and an
                    // overlap of 2, the square starts 5 pixels left of and above the corner.
                    Bounds = new Rectangle(controlBounds.X + DesignerPaint.HandleOverlap - DesignerPaint.HandleSize, controlBounds.Y + DesignerPaint.HandleOverlap - DesignerPaint.HandleSize, DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                    HitTestCursor = Cursors.SizeNWSE;
                    SelectionRules = SelectionRules.TopSizeable | SelectionRules.LeftSizeable;
                    IntegralAspectRatio = true;
                    break;

                case GrabHandleGlyphTypes.UpperRight:
                    // Right and bottom handles start at Right or Bottom minus HandleOverlap, which
                    // mirrors the left and top offset.
                    Bounds = new Rectangle(controlBounds.Right - DesignerPaint.HandleOverlap, controlBounds.Y + DesignerPaint.HandleOverlap - DesignerPaint.HandleSize, DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                    HitTestCursor = Cursors.SizeNESW;
                    SelectionRules = SelectionRules.TopSizeable | SelectionRules.RightSizeable;
                    IntegralAspectRatio = true;
                    break;

                case GrabHandleGlyphTypes.LowerLeft:
                    Bounds = new Rectangle(controlBounds.X + DesignerPaint.HandleOverlap - DesignerPaint.HandleSize, controlBounds.Bottom - DesignerPaint.HandleOverlap, DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                    HitTestCursor = Cursors.SizeNESW;
                    SelectionRules = SelectionRules.BottomSizeable | SelectionRules.LeftSizeable;
                    IntegralAspectRatio = true;
                    break;

                case GrabHandleGlyphTypes.LowerRight:
                    Bounds = new Rectangle(controlBounds.Right - DesignerPaint.HandleOverlap, controlBounds.Bottom - DesignerPaint.HandleOverlap, DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                    HitTestCursor = Cursors.SizeNWSE;
                    SelectionRules = SelectionRules.BottomSizeable | SelectionRules.RightSizeable;
                    IntegralAspectRatio = true;
                    break;

                case GrabHandleGlyphTypes.MiddleTop:
                    // The edge must hold two overlaps plus two handle sizes; with a size of 7 and
                    // an overlap of 2, a width of 18 or more gets a top handle and a width of 17
                    // does not.
                    if (controlBounds.Width >= (2 * DesignerPaint.HandleOverlap) + (2 * DesignerPaint.HandleSize))
                    {
                        // Centred with integer division: for a width of 20 and a size of 7, X
                        // becomes controlBounds.X + 10 - 3 = X + 7.
                        Bounds = new Rectangle(controlBounds.X + (controlBounds.Width / 2) - (DesignerPaint.HandleSize / 2), controlBounds.Y + DesignerPaint.HandleOverlap - DesignerPaint.HandleSize, DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                        HitTestCursor = Cursors.SizeNS;
                        SelectionRules = SelectionRules.TopSizeable;
                    }
                    break;

                case GrabHandleGlyphTypes.MiddleBottom:
                    if (controlBounds.Width >= (2 * DesignerPaint.HandleOverlap) + (2 * DesignerPaint.HandleSize))
                    {
                        Bounds = new Rectangle(controlBounds.X + (controlBounds.Width / 2) - (DesignerPaint.HandleSize / 2), controlBounds.Bottom - DesignerPaint.HandleOverlap, DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                        HitTestCursor = Cursors.SizeNS;
                        SelectionRules = SelectionRules.BottomSizeable;
                    }
                    break;

                case GrabHandleGlyphTypes.MiddleLeft:
                    if (controlBounds.Height >= (2 * DesignerPaint.HandleOverlap) + (2 * DesignerPaint.HandleSize))
                    {
                        Bounds = new Rectangle(controlBounds.X + DesignerPaint.HandleOverlap - DesignerPaint.HandleSize, controlBounds.Y + (controlBounds.Height / 2) - (DesignerPaint.HandleSize / 2), DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                        HitTestCursor = Cursors.SizeWE;
                        SelectionRules = SelectionRules.LeftSizeable;
                    }
                    break;

                case GrabHandleGlyphTypes.MiddleRight:
                    if (controlBounds.Height >= (2 * DesignerPaint.HandleOverlap) + (2 * DesignerPaint.HandleSize))
                    {
                        Bounds = new Rectangle(controlBounds.Right - DesignerPaint.HandleOverlap, controlBounds.Y + (controlBounds.Height / 2) - (DesignerPaint.HandleSize / 2), DesignerPaint.HandleSize, DesignerPaint.HandleSize);
                        HitTestCursor = Cursors.SizeWE;
                        SelectionRules = SelectionRules.RightSizeable;
                    }
                    break;
            }
            // For a skipped middle handle this stays an empty rectangle, so GetHitTest never
            // matches it.
            HitTestBounds = Bounds;
        }

        public override void Paint(PaintEventArgs pe)
        {
            DesignerPaint.DrawGrabHandle(pe.Graphics, Bounds, PrimarySelection); 
        }
    }
}
