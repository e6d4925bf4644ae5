/*
 * Draws the parts of a track bar (track, tick marks, thumbs) and reports thumb sizes, choosing for
 * every call between the visual-style TrackBarRenderer and a plain ControlPaint fallback. Each
 * public method passes two lambdas to SelectRenderStrategy, which runs exactly one of them. The
 * size methods get their result by having the chosen lambda assign a captured local. No state is
 * kept, so the choice is made again on every call.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    internal static class TrackBarDoubleRenderer
    {
        #region Internal methods
        internal static Size GetBottomPointingThumbSize(Graphics graphics, System.Windows.Forms.VisualStyles.TrackBarThumbState state)
        {
            Size retVal = Size.Empty;
            // The fallback size is a fixed 11 by 22, whatever the graphics or thumb state; retVal
            // stays Size.Empty only if neither lambda runs, which SelectRenderStrategy never
            // allows.
            SelectRenderStrategy(() => { retVal = TrackBarRenderer.GetBottomPointingThumbSize(graphics, state); },
                                 () => { retVal = new Size(11, 22); });
            return retVal;
        }

        internal static void DrawHorizontalTrack(Graphics graphics, Rectangle bounds)
        {
            SelectRenderStrategy(() => { TrackBarRenderer.DrawHorizontalTrack(graphics, bounds); },
                                 () => { ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.Sunken); });
        }

        internal static void DrawHorizontalTicks(Graphics graphics, Rectangle bounds, int numTicks, System.Windows.Forms.VisualStyles.EdgeStyle edgeStyle)
        {
            SelectRenderStrategy(() => { TrackBarRenderer.DrawHorizontalTicks(graphics, bounds, numTicks, edgeStyle); },
                                 () => { DrawCustomHorizontalTicks(graphics, bounds, numTicks); });
        }

        private static void DrawCustomHorizontalTicks(Graphics graphics, Rectangle bounds, int numTicks)
        {
            for (int i = 0; i < numTicks; i++)
            {
                // Spreads the ticks evenly from the left edge to Width - 1, so the first and last
                // ticks sit on the bounds edges; for example, Width 101 and numTicks 5 give a
                // spacing of 25 and x offsets 0, 25, 50, 75 and 100. When numTicks is zero or
                // negative, nothing is drawn.
                int x = (int)(((double)(bounds.Width - 1) / (numTicks - 1)) * i) + bounds.X;
                // Bottom is exclusive, so Bottom - 1 keeps the line inside the bounds.
                graphics.DrawLine(SystemPens.ControlText, x, bounds.Y, x, bounds.Bottom - 1);
            }
        }

        internal static void DrawBottomPointingThumb(Graphics graphics, Rectangle bounds, System.Windows.Forms.VisualStyles.TrackBarThumbState state)
        {
            SelectRenderStrategy(() => { TrackBarRenderer.DrawBottomPointingThumb(graphics, bounds, state); },
                                 () =>
                                 {
                                     // The fallback thumb is drawn as a plain button whose look
                                     // depends only on the mapped ButtonState.
                                     ButtonState buttonState = ConvertToButtonState(state);
                                     ControlPaint.DrawButton(graphics, bounds, buttonState);
                                 });
        }

        internal static Size GetRightPointingThumbSize(Graphics graphics, System.Windows.Forms.VisualStyles.TrackBarThumbState state)
        {
            Size retVal = Size.Empty;
            SelectRenderStrategy(() => { retVal = TrackBarRenderer.GetRightPointingThumbSize(graphics, state); },
                                 () => { retVal = new Size(22, 11); });
            return retVal;
        }

        internal static void DrawVerticalTrack(Graphics graphics, Rectangle bounds)
        {
            SelectRenderStrategy(() => { TrackBarRenderer.DrawVerticalTrack(graphics, bounds); },
                                 () => { ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.Sunken); });
        }

        internal static void DrawVerticalTicks(Graphics graphics, Rectangle bounds, int numTicks, System.Windows.Forms.VisualStyles.EdgeStyle edgeStyle)
        {
            SelectRenderStrategy(() => { TrackBarRenderer.DrawVerticalTicks(graphics, bounds, numTicks, edgeStyle); },
                                 () => { DrawCustomVerticalTicks(graphics, bounds, numTicks); });
        }

        private static void DrawCustomVerticalTicks(Graphics graphics, Rectangle bounds, int numTicks)
        {
            for (int i = 0; i < numTicks; i++)
            {
                // Same even spacing as the horizontal ticks, applied along the height, with lines
                // running across the full width.
                int y = (int)(((double)(bounds.Height - 1) / (numTicks - 1)) * i) + bounds.Y;
                graphics.DrawLine(SystemPens.ControlText, bounds.X, y, bounds.Right - 1, y);
            }
        }

        internal static void DrawRightPointingThumb(Graphics graphics, Rectangle bounds, System.Windows.Forms.VisualStyles.TrackBarThumbState state)
        {
            SelectRenderStrategy(() => { TrackBarRenderer.DrawRightPointingThumb(graphics, bounds, state); },
                                 () =>
                                 {
                                     ButtonState buttonState = ConvertToButtonState(state);
                                     ControlPaint.DrawButton(graphics, bounds, buttonState);
                                 });
        }
        #endregion
        #region Private methods
        private static void SelectRenderStrategy(Action visualStyles, Action custom)
        {
            // Both checks must pass. IsSupported says whether the visual-style renderer can be
            // used, and RenderWithVisualStyles says whether the application draws with visual
            // styles. If either is false, the custom drawing is used.
            if (TrackBarRenderer.IsSupported && Application.RenderWithVisualStyles)
            {
                visualStyles();
            }
            else
            {
                custom();
            }
        }

        private static ButtonState ConvertToButtonState(System.Windows.Forms.VisualStyles.TrackBarThumbState state)
        {
            // All is the result for any state not listed below. Hot and Pressed map to Normal, so
            // the fallback button looks the same on hover and press. Only Disabled gives a
            // different look.
            ButtonState retVal = ButtonState.All;
            switch (state)
            {
                case System.Windows.Forms.VisualStyles.TrackBarThumbState.Hot:
                case System.Windows.Forms.VisualStyles.TrackBarThumbState.Normal:
                case System.Windows.Forms.VisualStyles.TrackBarThumbState.Pressed:
                    retVal = ButtonState.Normal;
                    break;
                case System.Windows.Forms.VisualStyles.TrackBarThumbState.Disabled:
                    retVal = ButtonState.Inactive;
                    break;
                default:
                    break;
            }

            return retVal;
        }
        #endregion
    }
}
