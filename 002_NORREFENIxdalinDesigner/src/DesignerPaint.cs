using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    internal static class DesignerPaint
    {
        #region Varibles
        /// <summary>
        /// Handle(Grabber) Overlap
        /// 常數: 0。
        /// </summary>
        public static int HandleOverlap = 0;

        /// <summary>
        /// Handle size of a transparent frame.
        /// 常數: 7。
        /// </summary>
        public static int HandleSize = 7;

        /// <summary>
        /// Lock handle overlap.
        /// 常數: 0。
        /// </summary>
        public static int LockHandleOverlap = 0;

        /// <summary>
        /// 
        /// 常數: 9。
        /// </summary>
        public static int LockHandleHeight = 9;

        /// <summary>
        /// 
        /// 常數: 7。
        /// </summary>
        public static int LockHandleWidth = 7;

        /// <summary>
        /// 
        /// 常數: 5。
        /// </summary>
        public static int NoResizeHandleSize = 5;

        /// <summary>
        /// Right and bottom border width.
        /// </summary>
        public static int NoResizeBorderOffset = (NoResizeHandleSize - SelectionBorderSize) / 2;

        /// <summary>
        /// Selection border width.
        /// 常數: 1。
        /// </summary>
        public static int SelectionBorderSize = 1;

        /// <summary>
        /// Right and bottom border width.
        /// </summary>
        public static int SelectionBorderOffset = (HandleSize - SelectionBorderSize) / 2 - HandleOverlap;

        /// <summary>
        /// Selection border hot tracking.
        /// 常數: 3。
        /// </summary>
        public static int SelectionBorderHitArea = 3;

        /// <summary>
        /// This is the Windows internal color of transparent grab handles.
        /// 
        /// This value come from Window.
        /// </summary>
        public static readonly Brush GrabHandleBrushPrimary = SystemBrushes.Window;

        /// <summary>
        /// This is the Windows internal color of opaque grab handles.
        /// 
        /// This value come from ControlText.
        /// </summary>
        public static readonly Brush GrabHandleBrush = SystemBrushes.ControlText;

        /// <summary>
        /// This is the Windows internal color of transparent grab handles' pen.
        /// 
        /// This value come from ControlText.
        /// </summary>
        public static readonly Pen GrabHandlePenPrimary = SystemPens.ControlText;

        /// <summary>
        /// This is the Windows internal color of opaque grab handles' pen.
        /// 
        /// This value come from Window.
        /// </summary>
        public static readonly Pen GrabHandlePen = SystemPens.Window;

        /// <summary>
        /// 
        /// 
        /// The hatch pattern.
        /// </summary>
        public static readonly HatchBrush SelectionBorderBrush = new HatchBrush(HatchStyle.Percent50, SystemColors.ControlDarkDark, Color.Transparent);
        #endregion Varibles

        #region Methods
        /// <summary>
        /// Draw frame
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="resizeBorder"></param>
        /// <param name="style"></param>
        public static void DrawFrame(Graphics graphics, Region resizeBorder, FrameStyle style)
        {
            Color color = SystemColors.ControlDarkDark;
            Brush brush;

            if (style == FrameStyle.Dashed)
            {
                // A new brush is built per call because the color comes from SystemColors, and it
                // is disposed after the fill.
                brush = new HatchBrush(HatchStyle.Percent50, color, Color.Transparent);
            }
            else
            {
                brush = new SolidBrush(color);
            }

            graphics.FillRegion(brush, resizeBorder);
            brush.Dispose();
        }

        public static void DrawSelectionBorder(Graphics graphics, Rectangle bounds)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }
            graphics.FillRectangle(SelectionBorderBrush, bounds);
        }

        public static void DrawGrabHandle(Graphics graphics, Rectangle rectangle, bool primarySelection)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException(nameof(graphics));
            }

            // The fill is inset by one pixel on every side so the outline drawn below frames it
            // without covering it.
            Rectangle fillRectangle = rectangle;
            fillRectangle.X += 1;
            fillRectangle.Width -= 2;
            fillRectangle.Y += 1;
            fillRectangle.Height -= 2;
            graphics.FillRectangle(primarySelection ? GrabHandleBrushPrimary : GrabHandleBrush, fillRectangle);

            // Shrunk by one because DrawLine includes its end pixel; the outline then stays inside
            // the original rectangle.
            rectangle.Width--;
            rectangle.Height--;

            Pen grabHandlePen = primarySelection ? GrabHandlePenPrimary : GrabHandlePen;
            // Each edge stops one pixel short of the corners, so the handle outline has rounded
            // corners.
            graphics.DrawLine(grabHandlePen, rectangle.Left, rectangle.Top + 1, rectangle.Left, rectangle.Bottom - 1);
            graphics.DrawLine(grabHandlePen, rectangle.Left + 1, rectangle.Top, rectangle.Right - 1, rectangle.Top);
            graphics.DrawLine(grabHandlePen, rectangle.Right, rectangle.Top + 1, rectangle.Right, rectangle.Bottom - 1);
            graphics.DrawLine(grabHandlePen, rectangle.Left + 1, rectangle.Bottom, rectangle.Right - 1, rectangle.Bottom);
        }

        public static void DrawNoResizeHandle(Graphics graphics, Rectangle rectangle, bool primarySelection)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }

            graphics.FillRectangle(primarySelection ? GrabHandleBrushPrimary : GrabHandleBrush, rectangle);
            if (primarySelection == true)
            {
                // Shrunk by one so DrawRectangle, which draws one pixel past width and height,
                // stays inside the filled area.
                rectangle.Width--;
                rectangle.Height--;
                graphics.DrawRectangle(GrabHandlePenPrimary, rectangle);
            }
        }

        public static void DrawLockedHandle(Graphics graphics, Rectangle rectangle, bool primarySelection)
        {
            if (graphics == null)
            {
                throw new ArgumentNullException("graphics");
            }

            // The lock shape is drawn in a 7x9 local grid, the size of LockHandleWidth and
            // LockHandleHeight, offset to the rectangle.
            graphics.TranslateTransform((float)rectangle.X, (float)rectangle.Y);
            graphics.FillRectangle(GrabHandleBrushPrimary, 2, 1, 3, 2);

            graphics.DrawLine(GrabHandlePenPrimary, 1, 2, 1, 1);

            graphics.DrawLine(GrabHandlePenPrimary, 2, 0, 4, 0);

            graphics.DrawLine(GrabHandlePenPrimary, 5, 1, 5, 2);

            graphics.FillRectangle(GrabHandleBrush, 0, 3, 7, 6);

            if (primarySelection == true)
            {
                graphics.FillRectangle(GrabHandleBrushPrimary, 1, 4, 5, 4);
            }

            // Resets the whole transform, so any transform the caller had set on this Graphics is
            // lost.
            graphics.ResetTransform();
        }
        #endregion
    }
}
