using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Snap lines while moving or resizing. It takes the snap lines of every visible designer control
    /// that is not dragged, finds the dragged line nearest to a matching one, returns the correction
    /// and draws the matched lines on the overlay. All positions are in adorner window coordinates.
    /// </summary>
    internal sealed class DragAssistanceManager
    {
        /// <summary>
        /// A mouse drag snaps to a line at most this many pixels away.
        /// </summary>
        private const int SnapDistance = 8;

        private readonly DesignSurface Designer;
        private readonly List<Control> DragControls;
        private readonly List<KeyValuePair<SnapLine, Rectangle>> Targets = new List<KeyValuePair<SnapLine, Rectangle>>();
        /// <summary>
        /// Target lines met by the last snap, with their controls' bounds; drawn against DragBounds.
        /// </summary>
        private readonly List<KeyValuePair<SnapLine, Rectangle>> Matches = new List<KeyValuePair<SnapLine, Rectangle>>();
        private Rectangle DragBounds;

        /// <summary>
        /// A resize passes the lines of the dragged edges to each call, so resizing and ctrlDrag
        /// change nothing here.
        /// </summary>
        public DragAssistanceManager(DesignSurface designer, List<Control> dragControls, bool resizing, bool ctrlDrag)
        {
            Designer = designer;
            DragControls = new List<Control>(dragControls);
            foreach (Control control in designer.DesignerControls)
            {
                if (control.Visible && control.Parent != null && !IsDragged(control))
                {
                    Rectangle bounds = designer.ControlRectInAdornerWindow(control);
                    foreach (SnapLine line in LinesOf(control, bounds))
                    {
                        Targets.Add(new KeyValuePair<SnapLine, Rectangle>(line, bounds));
                    }
                }
            }
        }

        /// <summary>
        /// Moving: dragBounds are the reference control's bounds in its parent. Returns the offset
        /// that puts the nearest of its lines onto a target line.
        /// </summary>
        public Point OnMouseMove(Rectangle dragBounds)
        {
            Control control = DragControls.Count > 0 ? DragControls[0] : null;
            if (control?.Parent != null)
            {
                dragBounds.Offset(Designer.MapAdornerWindowPoint(control.Parent, Point.Empty));
            }
            DragBounds = dragBounds;
            Matches.Clear();
            if (control == null)
            {
                return Point.Empty;
            }
            List<SnapLine> lines = LinesOf(control, dragBounds);
            Point offset = new Point(Snap(lines, false, 0), Snap(lines, true, 0));
            DragBounds.Offset(offset);
            return offset;
        }

        /// <summary>
        /// Resizing: snapLines are the dragged edges at the mouse. The vertical correction is left out
        /// unless snapHorizontalLines; adjustMouseLoc tells whether any line snapped.
        /// </summary>
        public Point OnMouseMove(Control primaryControl, SnapLine[] snapLines, ref bool adjustMouseLoc, bool snapHorizontalLines)
        {
            Matches.Clear();
            Point offset = new Point(Snap(snapLines, false, 0), snapHorizontalLines ? Snap(snapLines, true, 0) : 0);
            adjustMouseLoc = Matches.Count > 0;
            return offset;
        }

        /// <summary>
        /// Ctrl+arrow move: the offset to the nearest target line in the direction, 0 on an axis with none.
        /// </summary>
        public Point OffsetToNearestSnapLocation(Control primaryControl, Point directionOffset)
        {
            DragBounds = Designer.ControlRectInAdornerWindow(primaryControl);
            Point offset = NearestInDirection(LinesOf(primaryControl, DragBounds), directionOffset);
            DragBounds.Offset(offset);
            return offset;
        }

        /// <summary>
        /// Ctrl+Shift+arrow resize: lines are the growing edges; the offset is added to the size.
        /// </summary>
        public Point OffsetToNearestSnapLocation(Control primaryControl, ArrayList lines, Point directionOffset)
        {
            DragBounds = Designer.ControlRectInAdornerWindow(primaryControl);
            Point offset = NearestInDirection(lines.Cast<SnapLine>(), directionOffset);
            DragBounds.Size += new Size(offset);
            return offset;
        }

        public void RenderSnapLinesInternal()
        {
            List<Line> lines = new List<Line>();
            foreach (KeyValuePair<SnapLine, Rectangle> match in Matches)
            {
                SnapLine line = match.Key;
                Rectangle target = match.Value;
                if (line.IsHorizontal)
                {
                    lines.Add(new Line(Math.Min(DragBounds.Left, target.Left), line.Offset, Math.Max(DragBounds.Right, target.Right), line.Offset, TypeOf(line)));
                }
                else
                {
                    lines.Add(new Line(line.Offset, Math.Min(DragBounds.Top, target.Top), line.Offset, Math.Max(DragBounds.Bottom, target.Bottom), TypeOf(line)));
                }
            }
            Designer.Overlay.SetLines(lines.Count > 0 ? lines : null);
        }

        /// <summary>
        /// Resizing draws against the primary control's bounds after the resize.
        /// </summary>
        public void RenderSnapLinesInternal(Rectangle primaryAdornerBounds)
        {
            DragBounds = primaryAdornerBounds;
            RenderSnapLinesInternal();
        }

        public void EraseSnapLines()
        {
            Designer.Overlay.SetLines(null);
        }

        public void OnMouseUp()
        {
            EraseSnapLines();
            Matches.Clear();
        }

        private bool IsDragged(Control control)
        {
            for (; control != null; control = control.Parent)
            {
                if (DragControls.Contains(control))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The control's snap lines moved from its own coordinates to bounds.
        /// </summary>
        private static List<SnapLine> LinesOf(Control control, Rectangle bounds)
        {
            List<SnapLine> lines = new List<SnapLine>();
            foreach (SnapLine line in DesignerUtilities.GetSnapLines(control))
            {
                lines.Add(new SnapLine(line.SnapLineType, line.Offset + (line.IsHorizontal ? bounds.Y : bounds.X), line.Filter, line.Priority));
            }
            return lines;
        }

        /// <summary>
        /// Lines of one type meet; a margin meets the opposite margin of the other control, so two
        /// controls end up the sum of their margins apart.
        /// </summary>
        private static bool Meet(SnapLine dragLine, SnapLine targetLine)
        {
            if (dragLine.SnapLineType != targetLine.SnapLineType)
            {
                return false;
            }
            string filter = dragLine.Filter;
            switch (filter)
            {
                case "Margin.Left": filter = "Margin.Right"; break;
                case "Margin.Right": filter = "Margin.Left"; break;
                case "Margin.Top": filter = "Margin.Bottom"; break;
                case "Margin.Bottom": filter = "Margin.Top"; break;
            }
            return filter == targetLine.Filter;
        }

        /// <summary>
        /// The smallest correction on one axis (horizontal lines move vertically) that puts a dragged
        /// line onto a target line: within SnapDistance when direction is 0, else the nearest one
        /// ahead in the direction's sign. Every target met at that correction goes to Matches.
        /// </summary>
        private int Snap(IEnumerable<SnapLine> dragLines, bool horizontal, int direction)
        {
            int best = int.MaxValue;
            foreach (SnapLine dragLine in dragLines)
            {
                foreach (KeyValuePair<SnapLine, Rectangle> target in Targets)
                {
                    int delta = target.Key.Offset - dragLine.Offset;
                    bool inReach = direction == 0 ? Math.Abs(delta) <= SnapDistance : Math.Sign(delta) == Math.Sign(direction);
                    if (dragLine.IsHorizontal == horizontal && inReach && Math.Abs(delta) < Math.Abs(best) && Meet(dragLine, target.Key))
                    {
                        best = delta;
                    }
                }
            }
            if (best == int.MaxValue)
            {
                return 0;
            }
            foreach (SnapLine dragLine in dragLines)
            {
                foreach (KeyValuePair<SnapLine, Rectangle> target in Targets)
                {
                    if (dragLine.IsHorizontal == horizontal && target.Key.Offset - dragLine.Offset == best && Meet(dragLine, target.Key))
                    {
                        Matches.Add(target);
                    }
                }
            }
            return best;
        }

        private Point NearestInDirection(IEnumerable<SnapLine> lines, Point directionOffset)
        {
            Matches.Clear();
            return new Point(directionOffset.X != 0 ? Snap(lines, false, directionOffset.X) : 0, directionOffset.Y != 0 ? Snap(lines, true, directionOffset.Y) : 0);
        }

        private static LineType TypeOf(SnapLine line)
        {
            if (line.SnapLineType == SnapLineType.Baseline)
            {
                return LineType.Baseline;
            }
            if (line.Filter != null)
            {
                return line.Filter.StartsWith("Padding", StringComparison.Ordinal) ? LineType.Padding : line.Filter.StartsWith("Margin", StringComparison.Ordinal) ? LineType.Margin : LineType.Standard;
            }
            return line.SnapLineType == SnapLineType.Horizontal || line.SnapLineType == SnapLineType.Vertical ? LineType.Standard : LineType.Edge;
        }
    }
}
