/*
 * Converts values between WPF types and Windows Forms or GDI+ types in both directions: colors,
 * brushes, points, sizes, rectangles, padding, images, keys, and mouse and drag events. The class
 * keeps no state, and each method works only from its argument. Larger conversions are built from
 * smaller ones: rectangles go through the point and size methods, brush-to-color goes through
 * GetWpfColor, and the public mouse overloads share one private helper. Going to GDI+, double
 * coordinates are truncated toward zero, and point and size components that are NaN become 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;

namespace NORREFEN
{
    public static class TechnologyConverter
    {
        #region    WPF to Windows

        /// <summary>
        /// Picks one representative color for a brush. A solid brush gives its color, and a
        /// gradient gives its first stop in collection order, not the lowest offset. A null brush,
        /// an empty gradient, or any other kind of brush gives the default struct, with all four
        /// channels 0.
        /// </summary>
        public static System.Windows.Media.Color GetWpfColor(System.Windows.Media.Brush wpfBrush)
        {
            if (wpfBrush == null) { return new System.Windows.Media.Color(); }

            var wpfSolidColorBrush = wpfBrush as System.Windows.Media.SolidColorBrush;
            if (wpfSolidColorBrush != null) { return wpfSolidColorBrush.Color; }

            var wpfLinearGradientBrush = wpfBrush as System.Windows.Media.LinearGradientBrush;
            if (wpfLinearGradientBrush != null && wpfLinearGradientBrush.GradientStops.Count > 0) { return wpfLinearGradientBrush.GradientStops[0].Color; }

            var wpfRadialGradientBrush = wpfBrush as System.Windows.Media.RadialGradientBrush;
            if (wpfRadialGradientBrush != null && wpfRadialGradientBrush.GradientStops.Count > 0) { return wpfRadialGradientBrush.GradientStops[0].Color; }

            return new System.Windows.Media.Color();
        }

        public static System.Drawing.Color ToColor(System.Windows.Media.Color wpfColor)
        {
            return Color.FromArgb(wpfColor.A, wpfColor.R, wpfColor.G, wpfColor.B);
        }

        /// <summary>
        /// A null brush gives Color.Empty. A non-null brush with no usable color gives
        /// FromArgb(0,0,0,0) instead, which is transparent black but does not equal Color.Empty.
        /// </summary>
        public static System.Drawing.Color ToColor(System.Windows.Media.Brush wpfBrush)
        {
            if (wpfBrush == null) { return Color.Empty; }

            return ToColor(GetWpfColor(wpfBrush));
        }

        /// <summary>
        /// Keeps the array length and order. A null element becomes Color.Empty in its slot.
        /// </summary>
        public static System.Drawing.Color[] ToColors(System.Windows.Media.Brush[] wpfBrushes)
        {
            if (wpfBrushes == null) { return null; }

            Color[] windowsColors = new Color[wpfBrushes.Length];
            for (int i = 0; i < wpfBrushes.Length; i++)
            {
                windowsColors[i] = ToColor(wpfBrushes[i]);
            }

            return windowsColors;
        }

        /// <summary>
        /// Only the direction from StartPoint to EndPoint is kept, as a signed angle in degrees
        /// from the +X axis, so the distance between the points is lost. Example: start (0,0) and
        /// end (1,1) give 45, and end (0,-1) gives -90. The GDI+ brush is laid out on a 1×1
        /// rectangle.
        /// </summary>
        public static System.Drawing.Drawing2D.LinearGradientBrush ToLinearGradientBrush(System.Windows.Media.LinearGradientBrush wpfBrush)
        {
            if (wpfBrush == null) { return null; }

            double tempDeltaX = wpfBrush.EndPoint.X - wpfBrush.StartPoint.X;
            double tempDeltaY = wpfBrush.EndPoint.Y - wpfBrush.StartPoint.Y;
            float tempAngle = (float)System.Windows.Vector.AngleBetween(new Vector(1.0, 0.0), new Vector(tempDeltaX, tempDeltaY));
            // The two Color.Empty end colors are placeholders; the InterpolationColors assigned
            // below decide the colors.
            var windowsBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, 1, 1), Color.Empty, Color.Empty, tempAngle);

            var tempColors = new List<Color>();
            var tempPositions = new List<float>();
            // Sorting by offset keeps the blend positions ascending, even when the WPF stops were
            // added out of order.
            var tempStops = wpfBrush.GradientStops.OrderBy(a => a.Offset).ToList();
            for (int i = 0; i < tempStops.Count; i++)
            {
                tempColors.Add(ToColor(tempStops[i].Color));
                tempPositions.Add((float)tempStops[i].Offset);
            }
            // Padding the end with a copy of the last stop makes the blend reach 1.0, which
            // ColorBlend needs. Example: stops at 0 and 0.6 become positions 0, 0.6 and 1. The
            // stops are sorted by offset, and the start is padded to 0 in the same way. An empty
            // GradientStops throws here because index 0 is read.
            if (tempStops[0].Offset > 0.0)
            {
                tempColors.Insert(0, ToColor(tempStops[0].Color));
                tempPositions.Insert(0, 0);
            }
            if (tempStops[tempStops.Count - 1].Offset < 1.0)
            {
                tempColors.Add(ToColor(tempStops[tempStops.Count - 1].Color));
                tempPositions.Add(1);
            }
            var tempInterpolationColors = new System.Drawing.Drawing2D.ColorBlend();
            tempInterpolationColors.Colors = tempColors.ToArray();
            tempInterpolationColors.Positions = tempPositions.ToArray();
            windowsBrush.InterpolationColors = tempInterpolationColors;

            return windowsBrush;
        }

        /// <summary>
        /// Truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2. NaN components, which WPF
        /// uses for unset layout values, become 0 so the cast gets a defined number.
        /// </summary>
        public static System.Drawing.Point ToPoint(System.Windows.Point wpfPoint)
        {
            if (double.IsNaN(wpfPoint.X)) { wpfPoint.X = 0; }
            if (double.IsNaN(wpfPoint.Y)) { wpfPoint.Y = 0; }

            return new System.Drawing.Point((int)wpfPoint.X, (int)wpfPoint.Y);
        }

        /// <summary>
        /// Each side is truncated on its own, so a thickness of 1.9 on every side becomes a padding
        /// of 1.
        /// </summary>
        public static System.Windows.Forms.Padding ToPadding(System.Windows.Thickness wpfThickness)
        {
            return new System.Windows.Forms.Padding((int)wpfThickness.Left,
                                                    (int)wpfThickness.Top,
                                                    (int)wpfThickness.Right,
                                                    (int)wpfThickness.Bottom);
        }

        /// <summary>
        /// The sign is dropped before truncating, so -3.9 gives a uniform padding of 3 on all four
        /// sides.
        /// </summary>
        public static System.Windows.Forms.Padding ToPadding(double value)
        {
            if (value < 0) { value *= -1; }

            return new System.Windows.Forms.Padding((int)value);
        }

        /// <summary>
        /// NaN components become 0, as in ToPoint, and the rest are truncated toward zero.
        /// </summary>
        public static System.Drawing.Size ToSize(System.Windows.Size wpfSize)
        {
            if (double.IsNaN(wpfSize.Width)) { wpfSize.Width = 0; }
            if (double.IsNaN(wpfSize.Height)) { wpfSize.Height = 0; }

            return new System.Drawing.Size((int)wpfSize.Width, (int)wpfSize.Height);
        }

        /// <summary>
        /// Location and size are converted separately, so each part gets the NaN-to-zero and
        /// truncation rules above.
        /// </summary>
        public static System.Drawing.Rectangle ToRectangle(System.Windows.Rect wpfRectangle)
        {
            return new Rectangle(ToPoint(wpfRectangle.Location), ToSize(wpfRectangle.Size));
        }

        public static System.Windows.Forms.DragEventArgs ToDragEventArgs(System.Windows.DragEventArgs wpfDragEventArgs)
        {
            if (wpfDragEventArgs == null) { return null; }

            // The data object wraps the WPF event's data, and the position comes from the current
            // cursor in screen coordinates, not from the WPF event. KeyStates is cast directly to
            // an int key-state value.
            return new System.Windows.Forms.DragEventArgs(new System.Windows.Forms.DataObject(wpfDragEventArgs.Data),
                (int)wpfDragEventArgs.KeyStates,
                System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y,
                (System.Windows.Forms.DragDropEffects)wpfDragEventArgs.AllowedEffects,
                (System.Windows.Forms.DragDropEffects)wpfDragEventArgs.Effects);
        }

        /// <summary>
        /// Convert Wpf Keys to Windows Forms Keys
        /// </summary>
        public static System.Windows.Forms.Keys ToKeys(System.Windows.Input.Key wpfKey)
        {
            // The None start value is always replaced, because every branch of the switch assigns
            // a value.
            var winKey = System.Windows.Forms.Keys.None;

            switch (wpfKey)
            {
                // WPF tells left and right modifier keys apart, but these cases map both sides to
                // the generic ControlKey, ShiftKey and Menu values. Every other key is mapped
                // through its Win32 virtual-key code; for example, Key.A becomes virtual key 0x41,
                // which is Keys.A.
                case Key.LeftCtrl:
                case Key.RightCtrl:
                    winKey = System.Windows.Forms.Keys.ControlKey;
                    break;
                case Key.LeftShift:
                case Key.RightShift:
                    winKey = System.Windows.Forms.Keys.ShiftKey;
                    break;
                case Key.LeftAlt:
                case Key.RightAlt:
                    winKey = System.Windows.Forms.Keys.Menu;
                    break;
                default:
                    winKey = (System.Windows.Forms.Keys)System.Windows.Input.KeyInterop.VirtualKeyFromKey(wpfKey);
                    break;
            }
            return winKey;
        }

        /// <summary>
        /// When Alt is held, WPF reports Key.System and puts the real key in SystemKey. Reading
        /// SystemKey in that case means Alt+F4 gives Keys.F4 rather than a system placeholder. A
        /// null argument throws.
        /// </summary>
        public static System.Windows.Forms.Keys ToKeys(System.Windows.Input.KeyEventArgs wpfKeyEventArgs)
        {
            var wpfKey = (wpfKeyEventArgs.Key == Key.System) ? wpfKeyEventArgs.SystemKey : wpfKeyEventArgs.Key;
            return ToKeys(wpfKey);
        }

        /// <summary>
        /// The shared helper builds the button set from the buttons pressed right now. On a
        /// button-up event the changed button is already released, so that set would miss it. The
        /// result is rebuilt with the single ChangedButton, keeping the helper's clicks, position
        /// and delta.
        /// </summary>
        public static System.Windows.Forms.MouseEventArgs ToMouseEventArgs(MouseButtonEventArgs wpfMouseButtonEventArgs)
        {
            var tempMouseEventArgs = ToMouseEventArgs(wpfMouseButtonEventArgs, wpfMouseButtonEventArgs.ClickCount, 0);
            return new System.Windows.Forms.MouseEventArgs(ToMouseButtons(wpfMouseButtonEventArgs.ChangedButton),
                                                           tempMouseEventArgs.Clicks,
                                                           tempMouseEventArgs.X,
                                                           tempMouseEventArgs.Y,
                                                           tempMouseEventArgs.Delta);
        }

        /// <summary>
        /// Clicks is 0, and the WPF wheel Delta is passed on unchanged and keeps its sign.
        /// </summary>
        public static System.Windows.Forms.MouseEventArgs ToMouseEventArgs(MouseWheelEventArgs wpfMouseWheelEventArgs)
        {
            return ToMouseEventArgs(wpfMouseWheelEventArgs, 0, wpfMouseWheelEventArgs.Delta);
        }

        public static System.Windows.Forms.MouseEventArgs ToMouseEventArgs(MouseEventArgs wpfMouseEventArgs)
        {
            return ToMouseEventArgs(wpfMouseEventArgs, 0, 0);
        }

        /// <summary>
        /// The position is measured against the event's Source. When Source is not an
        /// IInputElement, the cast gives null and GetPosition measures against its default
        /// reference. The pressed buttons are combined as flags, and clicks and delta come from the
        /// caller.
        /// </summary>
        private static System.Windows.Forms.MouseEventArgs ToMouseEventArgs(MouseEventArgs wpfMouseEventArgs, int clicks, int delta)
        {
            System.Drawing.Point tempMousePosition = ToPoint(wpfMouseEventArgs.GetPosition(wpfMouseEventArgs.Source as System.Windows.IInputElement));

            return new System.Windows.Forms.MouseEventArgs(ToMouseButtons(wpfMouseEventArgs),
                                                           clicks,
                                                           tempMousePosition.X,
                                                           tempMousePosition.Y,
                                                           delta);
        }

        /// <summary>
        /// Maps one button to one button. Any value outside the five named buttons gives None.
        /// </summary>
        public static System.Windows.Forms.MouseButtons ToMouseButtons(System.Windows.Input.MouseButton wpfMouseButton)
        {
            System.Windows.Forms.MouseButtons tempMouseButtons;
            switch (wpfMouseButton)
            {
                case MouseButton.Left: tempMouseButtons = System.Windows.Forms.MouseButtons.Left; break;
                case MouseButton.Middle: tempMouseButtons = System.Windows.Forms.MouseButtons.Middle; break;
                case MouseButton.Right: tempMouseButtons = System.Windows.Forms.MouseButtons.Right; break;
                case MouseButton.XButton1: tempMouseButtons = System.Windows.Forms.MouseButtons.XButton1; break;
                case MouseButton.XButton2: tempMouseButtons = System.Windows.Forms.MouseButtons.XButton2; break;
                default: tempMouseButtons = System.Windows.Forms.MouseButtons.None; break;
            }

            return tempMouseButtons;
        }

        /// <summary>
        /// Gathers every button whose state is Pressed into one flags value, so holding Left and
        /// Right gives Left | Right. Nothing pressed gives None.
        /// </summary>
        public static System.Windows.Forms.MouseButtons ToMouseButtons(MouseEventArgs wpfMouseEventArgs)
        {
            System.Windows.Forms.MouseButtons tempMouseButtons = System.Windows.Forms.MouseButtons.None;

            if (wpfMouseEventArgs.LeftButton == System.Windows.Input.MouseButtonState.Pressed) { tempMouseButtons |= System.Windows.Forms.MouseButtons.Left; }
            if (wpfMouseEventArgs.MiddleButton == System.Windows.Input.MouseButtonState.Pressed) { tempMouseButtons |= System.Windows.Forms.MouseButtons.Middle; }
            if (wpfMouseEventArgs.RightButton == System.Windows.Input.MouseButtonState.Pressed) { tempMouseButtons |= System.Windows.Forms.MouseButtons.Right; }
            if (wpfMouseEventArgs.XButton1 == System.Windows.Input.MouseButtonState.Pressed) { tempMouseButtons |= System.Windows.Forms.MouseButtons.XButton1; }
            if (wpfMouseEventArgs.XButton2 == System.Windows.Input.MouseButtonState.Pressed) { tempMouseButtons |= System.Windows.Forms.MouseButtons.XButton2; }

            return tempMouseButtons;
        }

        #endregion

        #region    Windows to WPF

        /// <summary>
        /// Only the channel values are copied, so a named or known GDI+ color loses its name.
        /// Color.Empty becomes all zeros, which is transparent black.
        /// </summary>
        public static System.Windows.Media.Color ToColor(System.Drawing.Color windowsColor)
        {
            return System.Windows.Media.Color.FromArgb(windowsColor.A, windowsColor.R, windowsColor.G, windowsColor.B);
        }

        /// <summary>
        /// Despite its name, this returns brushes: each color becomes its own new SolidColorBrush
        /// in the same slot. A null array gives null.
        /// </summary>
        public static System.Windows.Media.Brush[] ToColors(System.Drawing.Color[] windowsColors)
        {
            if (windowsColors == null) { return null; }

            System.Windows.Media.Brush[] wpfBrushes = new System.Windows.Media.Brush[windowsColors.Length];
            for (int i = 0; i < windowsColors.Length; i++)
            {
                wpfBrushes[i] = new System.Windows.Media.SolidColorBrush(ToColor(windowsColors[i]));
            }

            return wpfBrushes;
        }

        /// <summary>
        /// GDI+ gives InterpolationColors only when a multi-color blend was set on the brush.
        /// Otherwise reading it throws, and the catch falls back to the brush's start and end
        /// colors. The stops each path makes, and the angle read from the brush transform, are
        /// combined into the WPF brush.
        /// </summary>
        public static System.Windows.Media.LinearGradientBrush ToLinearGradientBrush(System.Drawing.Drawing2D.LinearGradientBrush windowsBrush)
        {
            if (windowsBrush == null) { return null; }

            var wpfBrush = new System.Windows.Media.GradientStopCollection();

            try
            {
                for (int i = 0; i < windowsBrush.InterpolationColors.Colors.Length; i++)
                {
                    wpfBrush.Add(new System.Windows.Media.GradientStop(
                        ToColor(windowsBrush.InterpolationColors.Colors[i]),
                        windowsBrush.InterpolationColors.Positions[i]));
                }
            }
            catch
            {
                // A LinearColors index i becomes offset i, so the two end colors land at offsets 0
                // and 1.
                for (int i = 0; i < windowsBrush.LinearColors.Length; i++)
                {
                    wpfBrush.Add(new System.Windows.Media.GradientStop(ToColor(windowsBrush.LinearColors[i]), i * 1.0));
                }
            }

            var tempElements = windowsBrush.Transform.Elements;
            // Elements holds M11, M12, M21, M22, OffsetX and OffsetY, in that order. Atan2(M12,
            // M11) is the rotation angle, converted here to degrees. Example: a pure 90° rotation
            // has M11 = 0 and M12 = 1, which gives 90.
            double tempAngle = Math.Atan2(tempElements[1], tempElements[0]) * 180.0 / Math.PI;
            return new System.Windows.Media.LinearGradientBrush(wpfBrush, tempAngle);
        }

        public static System.Windows.Point ToPoint(System.Drawing.Point windowsPoint)
        {
            return new System.Windows.Point(windowsPoint.X, windowsPoint.Y);
        }

        public static System.Windows.Thickness ToThickness(System.Windows.Forms.Padding windowsPadding)
        {
            return new System.Windows.Thickness(windowsPadding.Left,
                                                windowsPadding.Top,
                                                windowsPadding.Right,
                                                windowsPadding.Bottom);
        }

        /// <summary>
        /// Uses the absolute value for all four sides, so -2.5 gives a uniform thickness of 2.5.
        /// </summary>
        public static System.Windows.Thickness ToThickness(double value)
        {
            if (value < 0) { value *= -1; }

            return new System.Windows.Thickness(value);
        }

        public static System.Windows.Size ToSize(System.Drawing.Size windowsSize)
        {
            return new System.Windows.Size(windowsSize.Width, windowsSize.Height);
        }

        public static System.Windows.Rect ToRectangle(System.Drawing.Rectangle windowsRectangle)
        {
            return new System.Windows.Rect(ToPoint(windowsRectangle.Location), ToSize(windowsRectangle.Size));
        }

        /// <summary>
        /// Redraws the image into a new Bitmap first, so any System.Drawing.Image, such as a
        /// metafile, can be saved as BMP by the next method.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource ConvertImageToBitmapSource(System.Drawing.Image windowsImage)
        {
            if (windowsImage == null) { return null; }

            var newWindowsImage = new Bitmap(windowsImage);
            return ConvertBitmapToBitmapSource(newWindowsImage);
        }

        public static System.Windows.Media.Imaging.BitmapSource ConvertBitmapToBitmapSource(System.Drawing.Image windowsImage)
        {
            if (windowsImage == null) { return null; }

            // The image goes through an in-memory BMP and is decoded by WPF. The stream is not
            // closed here: with BitmapCacheOption.Default, the returned frame may read pixels from
            // it after this method returns.
            var tempMemory = new System.IO.MemoryStream();
            windowsImage.Save(tempMemory, System.Drawing.Imaging.ImageFormat.Bmp);
            var tempBitmapDecoder = new System.Windows.Media.Imaging.BmpBitmapDecoder(tempMemory, System.Windows.Media.Imaging.BitmapCreateOptions.PreservePixelFormat, System.Windows.Media.Imaging.BitmapCacheOption.Default);
            // A BMP holds a single image, so frame 0 is the whole picture.
            var tempBitmapSource = tempBitmapDecoder.Frames[0];

            return tempBitmapSource;
        }

        #endregion
    }
}
