/*
 * Static WinForms helpers: building menu items with shortcut keys and click handlers, loading
 * numbered images from resources, scaling or fitting fonts, walking a control's parent chain,
 * choosing a contrast colour, building small triangle paths, and converting alignments and
 * characters to Keys. Each menu-item overload calls a less specific one, then sets one more
 * property on its result. Font fitting measures text on a throwaway 1x1 bitmap's Graphics, turns
 * target size over measured size into a ratio, and the private ScaleFont clamps the result to the
 * MinFontSize–MaxFontSize range. The class holds no mutable state, only constants.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    public static class Helper
    {
        /// <summary>
        /// Used as the sample when fitting to a height with no text; a capital with marks above and
        /// a letter with a descender make the measured height span the full line.
        /// </summary>
        private const string FontMeasureString = "Äj";
        /// <summary>
        /// Clamp bounds for the private ScaleFont; the factor-based ScaleFont overload applies only
        /// the lower bound.
        /// </summary>
        private const float MinFontSize = 1f, MaxFontSize = 200f;

        #region ToolStripMenuItem

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text) => new ToolStripMenuItem(text);

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, string shortcutKeysDisplay)
        {
            ToolStripMenuItem item = CreateToolStripMenuItem(text);
            if (item != null)
                item.ShortcutKeyDisplayString = shortcutKeysDisplay;

            return item;
        }

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, System.EventHandler clickEventHandler)
        {
            ToolStripMenuItem item = CreateToolStripMenuItem(text);
            if (item != null)
                item.Click += clickEventHandler;

            return item;
        }

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, string shortcutKeysDisplay, System.EventHandler clickEventHandler)
        {
            // The handler is attached by the other overload first; setting
            // ShortcutKeyDisplayString afterwards only changes the text shown beside the item.
            ToolStripMenuItem item = CreateToolStripMenuItem(text, clickEventHandler);
            if (item != null)
                item.ShortcutKeyDisplayString = shortcutKeysDisplay;

            return item;
        }

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, Keys shortcutKeys)
        {
            ToolStripMenuItem item = CreateToolStripMenuItem(text);
            if (item != null)
                item.ShortcutKeys = shortcutKeys;

            return item;
        }

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, Keys shortcutKeys, System.EventHandler clickEventHandler)
        {
            ToolStripMenuItem item = CreateToolStripMenuItem(text, shortcutKeys);
            if (item != null)
                item.Click += clickEventHandler;

            return item;
        }

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, Keys shortcutKeys, Keys shortcutKeysDisplay)
        {
            // ShortcutKeys binds the real key combination, while the display string, converted
            // from a second Keys value, replaces the text shown for it.
            ToolStripMenuItem item = CreateToolStripMenuItem(text, shortcutKeys);
            if (item != null)
                item.ShortcutKeyDisplayString = ToShortcutString(shortcutKeysDisplay);

            return item;
        }

        internal static ToolStripMenuItem CreateToolStripMenuItem(string text, Keys shortcutKeys, Keys shortcutKeysDisplay, System.EventHandler clickEventHandler)
        {
            ToolStripMenuItem item = CreateToolStripMenuItem(text, shortcutKeys, clickEventHandler);
            if (item != null)
                item.ShortcutKeyDisplayString = ToShortcutString(shortcutKeysDisplay);

            return item;
        }

        /// <summary>
        /// Returns null when there is no parent, so every chained Add overload skips its extra step
        /// and also returns null.
        /// </summary>
        internal static ToolStripMenuItem AddToolStripMenuItem(ToolStripDropDownItem parentItem, string text)
        {
            if (parentItem != null)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(text);
                parentItem.DropDownItems.Add(item);
                return item;
            }

            return null;
        }

        internal static ToolStripMenuItem AddToolStripMenuItem(ToolStripDropDownItem parentItem, string text, System.EventHandler clickEventHandler)
        {
            ToolStripMenuItem item = AddToolStripMenuItem(parentItem, text);
            if (item != null)
                item.Click += clickEventHandler;

            return item;
        }

        internal static ToolStripMenuItem AddToolStripMenuItem(ToolStripDropDownItem parentItem, string text, Keys shortcutKeys, System.EventHandler clickEventHandler)
        {
            ToolStripMenuItem item = AddToolStripMenuItem(parentItem, text, clickEventHandler);
            if (item != null)
                item.ShortcutKeys = shortcutKeys;

            return item;
        }

        internal static ToolStripMenuItem AddToolStripMenuItem(ToolStripDropDownItem parentItem, string text, Keys shortcutKeys, Keys shortcutKeysDisplay, System.EventHandler clickEventHandler)
        {
            ToolStripMenuItem item = AddToolStripMenuItem(parentItem, text, shortcutKeys, clickEventHandler);
            if (item != null)
                item.ShortcutKeyDisplayString = ToShortcutString(shortcutKeysDisplay);

            return item;
        }

        internal static void AddToolStripSeparator(ToolStripDropDownItem parentItem)
        {
            if (parentItem != null)
            {
                parentItem.DropDownItems.Add(new ToolStripSeparator());
            }
        }

        #endregion

        /// <summary>
        /// Index 0 means "no image" and yields null; otherwise the resource key is name plus the
        /// invariant-culture index, e.g. name "Icon" with index 3 looks up "Icon3" in the calling
        /// assembly's resources.
        /// </summary>
        internal static Image LoadResource(string name, uint index)
        {
            if (index != 0)
            {
                ResourceManager manager = new ResourceManager("NORREFEN.Ixdalin.Controls.Properties.Resources", Assembly.GetCallingAssembly());
                return (Image)manager.GetObject(name + index.ToString(CultureInfo.InvariantCulture));
            }
            return null;
        }

        /// <summary>
        /// Fits the font to a pixel height; with null text the height is measured from
        /// FontMeasureString.
        /// </summary>
        internal static Font ScaleFont(Font font, int height)
        {
            return AutoSizeFont(font, null, MinFontSize, MaxFontSize, height);
        }

        /// <summary>
        /// Fits the font so the text fits inside both width and height; unlike the height-only
        /// path, the text is measured as given, with no sample substituted.
        /// </summary>
        public static Font AutoSizeFont(Font font, string text, Size size)
        {
            // The bitmap exists only to obtain a Graphics for MeasureString; both are disposed,
            // while the returned Font belongs to the caller.
            using (Image bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                return AutoSizeFont(g, font, text, MinFontSize, MaxFontSize, size);
            }
        }

        internal static Font ScaleFont(Font font, float factor)
        {
            return ScaleFont(font, factor, font.Size);
        }

        /// <summary>
        /// Only the lower bound is enforced: size 8 with factor 0.1 gives 0.8, raised to 1; a large
        /// factor is not capped at MaxFontSize.
        /// </summary>
        internal static Font ScaleFont(Font font, float factor, float fontSize)
        {
            fontSize *= factor;
            if (float.IsInfinity(fontSize) || float.IsNaN(fontSize) || fontSize < MinFontSize)
            {
                fontSize = MinFontSize;
            }
            return new Font(font.FontFamily, fontSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        #region UI - Helper

        public static bool HasParent<T>(Control control) where T : Control
        {
            return GetParent<T>(control) != null;
        }

        /// <summary>
        /// Matching uses the exact runtime type, so a parent of a subclass of T is not found; the
        /// search starts at the parent, never the control itself, and climbs recursively.
        /// </summary>
        public static T GetParent<T>(Control control) where T : Control
        {
            if (control == null)
            {
                return default(T);
            }
            if (control.Parent == null)
            {
                return default(T);
            }
            if (control.Parent.GetType() == typeof(T))
            {
                return (T)control.Parent;
            }
            return GetParent<T>(control.Parent);
        }

        public static Color ContrastColor(Color color)
        {
            // Weighted luminance (0.299 R, 0.587 G, 0.114 B) inverted to a darkness value: yellow
            // (255,255,0) gives luminance 0.886, y 0.114, so black; navy (0,0,128) gives y 0.943,
            // so white. Alpha is kept.
            double y = 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;
            byte v = 0;
            if (y < 0.5)
            {
                v = 0; // black
            }
            else
            {
                v = 255; // white
            }
            return Color.FromArgb(color.A, v, v, v);
        }

        public static GraphicsPath GetFixedReferenceIndicator(Rectangle rectangle, HorizontalAlignment alignment, bool pointsUpwards)
        {
            return GetReferenceIndicatorPath(rectangle, alignment, pointsUpwards, 5);
        }

        public static GraphicsPath GetAutoSizedReferenceIndicator(Rectangle rectangle, HorizontalAlignment alignment, bool pointsUpwards)
        {
            // Base length is 40% of the height, truncated: height 20 gives 8.
            return GetReferenceIndicatorPath(rectangle, alignment, pointsUpwards, (int)((rectangle.Height * 0.4)));
        }

        private static GraphicsPath GetReferenceIndicatorPath(Rectangle rectangle, HorizontalAlignment alignment, bool pointsUpwards, int baseLineLength)
        {
            // left is half the height rounded and serves as both the width of the slot the
            // triangle sits in and the base line's vertical offset; baseLeft centres the base in
            // that slot. Height 20 with base 5: left 10, baseLeft 3, base from X+3 to X+8 at Y+10,
            // apex at X+5 and Y+5 upwards or Y+15 downwards.
            int left = (int)(rectangle.Height / 2.0 + 0.5);
            int baseLeft = (int)((left - baseLineLength) / 2.0 + 0.5);

            // Only Right moves the slot to the rectangle's right edge; Left and Center both draw
            // at rectangle.X. Rectangle is a struct, so the caller's value is unchanged.
            if (alignment == HorizontalAlignment.Right)
            {
                rectangle.X = rectangle.Right - left;
            }

            GraphicsPath path = new GraphicsPath(FillMode.Winding);

            path.AddLine(rectangle.X + baseLeft, rectangle.Y + left, rectangle.X + baseLeft + baseLineLength, rectangle.Y + left);
            path.AddLine(rectangle.X + baseLeft + baseLineLength, rectangle.Y + left, rectangle.X + baseLeft + (baseLineLength / 2), rectangle.Y + left + (pointsUpwards ? -baseLineLength : baseLineLength));
            path.CloseFigure();

            return path;
        }

        public static string ToShortcutString(Keys keyData)
        {
            // Uses the Keys type converter, giving text such as "Ctrl+S" for the display string.
            return TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString(keyData);
        }

        public static HorizontalAlignment ToHorizontalAlignment(DataGridViewContentAlignment align)
        {
            // The alignment values are bit flags, so one mask tests the whole right column; NotSet
            // and the left column fall through to Left.
            if ((align & (DataGridViewContentAlignment.TopRight |
                          DataGridViewContentAlignment.MiddleRight |
                          DataGridViewContentAlignment.BottomRight)) != 0)
            {
                return HorizontalAlignment.Right;
            }
            if ((align & (DataGridViewContentAlignment.TopCenter |
                          DataGridViewContentAlignment.MiddleCenter |
                          DataGridViewContentAlignment.BottomCenter)) != 0)
            {
                return HorizontalAlignment.Center;
            }
            return HorizontalAlignment.Left;
        }

        /// <summary>
        /// Center is its own mirror and is returned unchanged.
        /// </summary>
        public static HorizontalAlignment InvertHorizontalAlignment(HorizontalAlignment alignment)
        {
            if (alignment == HorizontalAlignment.Left)
            {
                return HorizontalAlignment.Right;
            }
            if (alignment == HorizontalAlignment.Right)
            {
                return HorizontalAlignment.Left;
            }

            return alignment;
        }

        public static Keys ToKeys(char c)
        {
            IntPtr keyboardLayout = NativeMethods.GetKeyboardLayout(0);
            // VkKeyScanEx packs the virtual-key code in the low byte and the shift state (1 Shift,
            // 2 Ctrl, 4 Alt) in the high byte; shifting the high byte left by 8 lines it up with
            // Keys.Shift, Keys.Control and Keys.Alt. On a US layout 'A' returns 0x0141, giving
            // Keys.Shift | Keys.A.
            short keyCode = NativeMethods.VkKeyScanEx(c, keyboardLayout);
            return (Keys)(((keyCode & 0xff00) << 8) | (keyCode & 0xff));
        }

        #endregion

        #region Font - Helper

        private static Font AutoSizeFont(Font font, string text, float minFontSize, float maxFontSize, int height)
        {
            using (Image bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                return AutoSizeFont(g, font, text, minFontSize, maxFontSize, height);
            }
        }

        private static Font AutoSizeFont(Graphics g, Font font, string text, float minFontSize, float maxFontSize, int height)
        {
            // With equal bounds the font is rebuilt at that fixed size and returned below without
            // using the measurement.
            if (maxFontSize == minFontSize)
                font = new Font(font.FontFamily, minFontSize, font.Style);

            if (string.IsNullOrEmpty(text))
                text = FontMeasureString;

            SizeF size = g.MeasureString(text, font);
            if (maxFontSize <= minFontSize)
                return font;

            // Target over measured height: target 30 with measured 15 gives ratio 2, so a 10-point
            // font becomes 20.
            float ratio = height / size.Height;

            return ScaleFont(font, minFontSize, maxFontSize, ratio);
        }

        private static Font AutoSizeFont(Font font, string text, float minFontSize, float maxFontSize, Size size)
        {
            using (Image bmp = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                return AutoSizeFont(g, font, text, minFontSize, maxFontSize, size);
            }
        }

        private static Font AutoSizeFont(Graphics g, Font font, string text, float minFontSize, float maxFontSize, Size size)
        {
            if (maxFontSize == minFontSize)
                font = new Font(font.FontFamily, minFontSize, font.Style);

            SizeF textSize = g.MeasureString(text, font);

            if (maxFontSize <= minFontSize)
                return font;

            // The smaller ratio wins so the text fits both ways: box 100x20 with text 200x10 gives
            // ratios 0.5 and 2, so 0.5.
            float ratioHeight = size.Height / textSize.Height;
            float ratioWidth = size.Width / textSize.Width;
            float ratio = ratioHeight < ratioWidth ? ratioHeight : ratioWidth;

            return ScaleFont(font, minFontSize, maxFontSize, ratio);
        }

        private static Font ScaleFont(Font font, float minFontSize, float maxFontSize, float ratio)
        {
            // A zero measured dimension gives an infinite or NaN ratio; the caller then gets the
            // very Font passed in, unclamped, so disposing the result also disposes the input.
            if (float.IsNaN(ratio) || float.IsInfinity(ratio))
            {
                return font;
            }

            // Example: size 12 with ratio 20 gives 240, capped at 200; ratio 0.05 gives 0.6,
            // raised to 1.
            float fontSize = font.Size * ratio;
            if (fontSize < minFontSize)
            {
                fontSize = minFontSize;
            }
            else if (fontSize > maxFontSize)
            {
                fontSize = maxFontSize;
            }

            return new Font(font.FontFamily, fontSize, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }

        #endregion
    }
}
