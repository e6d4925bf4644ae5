/*
 * Shows a fixed 9 by 12 grid of color swatches and lets the user pick one by clicking.
 * CalculateColorsAndRectangles fills the parallel Colors and Rectangles arrays row by row, so
 * index = row * 9 + column. OnPaint, OnMouseClick and FindExactGivenColor all rely on that shared
 * index. A click sets the color and the focus frame directly, while setting Color from code
 * searches the table for an equal entry. Changing WithGrayScale rebuilds the table, and the static
 * helpers convert between Color and hue, saturation and value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Controls
{
    #region ColorPicker

    /// <summary>
    /// A custom color picker.
    /// </summary>
    public class ColorPicker : Control
    {
        /// <summary>
        /// Each swatch is 14 pixels square. With the spacing formula in
        /// CalculateColorsAndRectangles the grid spans about 188 by 251 pixels, which fits inside
        /// the 200 by 260 default size.
        /// </summary>
        private const short RectDim = 14;
        private const short RectCountX = 9;
        private const short RectCountY = 12;
        private const short RectSpacing = 6;

        /// <summary>
        /// The color table of all possible colors includes the tones
        /// </summary>
        private Color[] Colors = new Color[RectCountX * RectCountY];
        private Rectangle[] Rectangles = new Rectangle[RectCountX * RectCountY];
        /// <summary>
        /// Bounds of the swatch that gets a focus frame in OnPaint. It is null when no table entry
        /// equals the set color or a click hit no swatch.
        /// </summary>
        private Rectangle? FocusedRectangle = null;
        private Color mColor;
        private Color DefaultColor = Color.LightSlateGray;
        private bool mWithGrayScale = true;

        /// <summary>
        /// Gets or sets the selected color.
        /// </summary>
        public Color Color
        {
            get { return mColor; }
            set
            {
                mColor = value;
                // Only moves the focus frame to the first table entry equal to the new color.
                // Color equality also compares whether a color is named, so a named color such as
                // Color.Red does not match the unnamed FromArgb entry with the same components.
                FindExactGivenColor();
            }
        }

        /// <summary>
        /// Gets ot sets whether a gray scale should be included 
        /// (i.e. replaces a whole row in the 
        /// color matrix with a shades of white, gray, black)
        /// </summary>
        public bool WithGrayScale
        {
            get { return mWithGrayScale; }
            set
            {
                mWithGrayScale = value;
                CalculateColorsAndRectangles();
            }
        }

        public ColorPicker()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Width = 200;
            Height = 260;
            // Fills both arrays so OnPaint has data before the first paint.
            CalculateColorsAndRectangles();
        }

        /// <summary>
        /// Builds the color table and swatch bounds in row-major order. Each row has one hue. The
        /// middle column (x = 4) has full saturation and value, columns to its left darken, and
        /// columns to its right fade toward white.
        /// </summary>
        private void CalculateColorsAndRectangles()
        {
            double hue = 0;
            double saturation = 1;
            double value = 1;
            int index = 0;

            for (int y = 0; y < RectCountY; y++)
            {
                if (mWithGrayScale)
                {
                    // Integer division. With the gray row, hues spread over 360/11 steps (y = 1
                    // gives 32, y = 10 gives 327), and the last row's 360 is replaced below.
                    // Without it, the twelve rows step by 30 up to 330.
                    hue = y * 360 / (RectCountY - 1);
                } 
                else
                {
                    hue = y * 360 / RectCountY;
                }

                for (int x = 0; x < RectCountX; x++)
                {
                    if (x == RectCountX / 2)
                    {
                        saturation = 1;
                        value = 1;
                    }
                    if (x < RectCountX / 2)
                    {
                        saturation = 1;
                        // Darker side: x = 0..3 give value 0.2, 0.4, 0.6 and 0.8, because
                        // RectCountX / 2 is the integer 4.
                        value = x / (RectCountX / 2f) * 0.8 + 0.2;
                    }
                    if (x > RectCountX / 2)
                    {
                        value = 1;
                        // Lighter side: x = 5..8 give saturation 0.8, 0.6, 0.4 and 0.2.
                        saturation = 1 - (x - RectCountX / 2) / (RectCountX / 2f) * 0.8;
                    }
                    // The gray row overrides the hue cases, running value from 0 to 1 in steps of
                    // 1/8 with no saturation. Hue is recomputed at the start of each row, so
                    // setting it to 0 here does not carry over.
                    if (mWithGrayScale && y == RectCountY - 1)
                    {
                        hue = 0;
                        saturation = 0;
                        value = x / (RectCountX - 1f);
                    }
                    Colors[index] = ColorFromHSV(hue, saturation, value);
                    // The left edge is 6 + 21 * x (x = 0 gives 6, x = 1 gives 27), one pixel more
                    // per column than the 20-pixel pitch. Rows use the same formula with y.
                    var pt = new Point(x + RectSpacing + (RectDim + RectSpacing) * x, y + RectSpacing + (RectDim + RectSpacing) * y);
                    var rect = new Rectangle(pt, new Size(RectDim, RectDim));
                    Rectangles[index] = rect;
                    index++;
                }
            }
            // Overwrites the first swatch, which would otherwise be the darkest shade of hue 0.
            Colors[0] = DefaultColor; // default color
        }

        /// <summary>
        /// Scans all 108 entries in index order and stops at the first match. The x and y loops
        /// only bound the count, since index simply increases by one each step.
        /// </summary>
        private void FindExactGivenColor()
        {
            FocusedRectangle = null;
            int index = 0;

            for (int x = 0; x < RectCountX && !FocusedRectangle.HasValue; x++)
            {
                for (int y = 0; y < RectCountY && !FocusedRectangle.HasValue; y++)
                {
                    if (Colors[index] == mColor)
                    {
                        FocusedRectangle = Rectangles[index];
                    }
                    index++;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int index = 0;
            for (int row = 0; row < RectCountY; row++)
            {
                for (int column = 0; column < RectCountX; column++)
                {
                    // A new brush is created and disposed for each swatch. The stock DarkGray pen
                    // is shared and is not disposed.
                    using (SolidBrush brush = new SolidBrush(Colors[index]))
                    {
                        g.FillRectangle(brush, Rectangles[index]);
                    }
                    g.DrawRectangle(Pens.DarkGray, Rectangles[index]);
                    index++;
                }
            }
            if (FocusedRectangle.HasValue)
            {
                // Inflated by 3 pixels so the frame sits in the 6-pixel gap around the swatch
                // instead of over its border.
                ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(FocusedRectangle.Value, 3, 3));
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            FocusedRectangle = null;
            // The first swatch whose bounds contain the point wins. A click in a gap leaves no
            // focus frame and keeps the previous color.
            for (int index = 0; index < Rectangles.Length; index++)
            {
                if (Rectangles[index].Contains(e.X, e.Y))
                {
                    FocusedRectangle = Rectangles[index];
                    mColor = Colors[index]; // this way we will not search the picked color
                    Invalidate();
                    break;
                }
            }
            base.OnMouseClick(e);
        }

        #region Helpers

        /// <summary>
        /// Value is the largest channel divided by 255, and saturation is 1 - min/max (0 for
        /// black). Hue comes from Color.GetHue in degrees. Example: (255, 128, 0) gives saturation
        /// 1 and value 1.
        /// </summary>
        public static void ColorToHSV(
            Color color, out double hue, out double saturation, out double value)
        {
             int max = Math.Max(color.R, Math.Max(color.G, color.B));
             int min = Math.Min(color.R, Math.Min(color.G, color.B));

             hue = color.GetHue();
             saturation = (max == 0) ? 0 : 1d - (1d * min / max);
             value = max / 255d;
        }

        /// <summary>
        /// Conversion algorithm by MSDN.
        /// </summary>
        public static Color ColorFromHSV(double hue, double saturation, double value)
        {
            // Any NaN or out-of-range input yields black instead of throwing.
            if (double.IsNaN(hue) || double.IsNaN(saturation) || double.IsNaN(value))
            {
                return Color.Black;
            }
            if (hue < 0 || hue > 360)
            {
                return Color.Black;
            }
            if (saturation < 0 || saturation > 1)
            {
                return Color.Black;
            }
            if (value < 0 || value > 1)
            {
                return Color.Black;
            }

            // hi picks the 60-degree sector and f the position inside it. Hue 360 gives sector 6,
            // which % 6 folds back to 0.
            int hi = System.Convert.ToInt32(Math.Floor(hue / 60)) % 6;
            double f = hue / 60 - Math.Floor(hue / 60);

            value = value * 255;
            // Convert.ToInt32 rounds half to even. Example: hue 30, saturation 1, value 1 gives hi
            // 0, f 0.5, v 255, p 0 and t 127.5 rounded to 128, so the result is (255, 128, 0).
            int v = System.Convert.ToInt32(value);
            int p = System.Convert.ToInt32(value * (1 - saturation));
            int q = System.Convert.ToInt32(value * (1 - f * saturation));
            int t = System.Convert.ToInt32(value * (1 - (1 - f) * saturation));

            if (hi == 0)
                return Color.FromArgb(255, v, t, p);
            else if (hi == 1)
                return Color.FromArgb(255, q, v, p);
            else if (hi == 2)
                return Color.FromArgb(255, p, v, t);
            else if (hi == 3)
                return Color.FromArgb(255, p, q, v);
            else if (hi == 4)
                return Color.FromArgb(255, t, p, v);
            else
                return Color.FromArgb(255, v, p, q);
        }

        #endregion
    }

    #endregion
}
