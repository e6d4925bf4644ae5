/*
 * Turns a double into fixed-point text, one character per cell, and paints each character as a
 * grid of dots on the inner panel using the scheme's lit, unlit and background colours. Every
 * property setter stores its field, repaints the panel and raises the change notifications. The
 * alarm setters then re-run SetAlarm so the alarm colour and the blink timer follow. SetAlarm
 * keeps the shared AlarmColor that painting reads, and a timer flips it between the alarm colour
 * and null to blink.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Shows a number on NumberOfSegments character cells of 5 x 7 dots. Dot colours and the
    /// background come from ColorScheme (UserDefined takes PanelForeColor and PanelBackColor).
    /// Beyond an enabled alarm limit the lit dots take the alarm colour, blinking when
    /// AlarmBlinking is set, and AlarmCalling is raised. A number wider than the cells shows "E".
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Label))]
    public class DotMatrixDisplay : HeaderedRaceConControl
    {
        // Rows of the 5 x 7 glyphs, top to bottom, bit 4 = left column.
        private const string GlyphChars = "0123456789-.E ";
        /// <summary>
        /// Indexed in the same order as GlyphChars; a character's position there selects its rows.
        /// </summary>
        private static readonly byte[][] Glyphs =
        {
            new byte[] { 14, 17, 19, 21, 25, 17, 14 }, new byte[] { 4, 12, 4, 4, 4, 4, 14 },
            new byte[] { 14, 17, 1, 2, 4, 8, 31 }, new byte[] { 31, 2, 4, 2, 1, 17, 14 },
            new byte[] { 2, 6, 10, 18, 31, 2, 2 }, new byte[] { 31, 16, 30, 1, 1, 17, 14 },
            new byte[] { 6, 8, 16, 30, 17, 17, 14 }, new byte[] { 31, 1, 2, 4, 8, 8, 8 },
            new byte[] { 14, 17, 17, 14, 17, 17, 14 }, new byte[] { 14, 17, 17, 15, 1, 2, 12 },
            new byte[] { 0, 0, 0, 31, 0, 0, 0 }, new byte[] { 0, 0, 0, 0, 0, 12, 12 },
            new byte[] { 31, 16, 16, 30, 16, 16, 31 }, new byte[] { 0, 0, 0, 0, 0, 0, 0 },
        };

        private double mValue;
        private ColorSchemes mColorScheme = ColorSchemes.Default;
        private HorizontalAlignment mTextAlignment = HorizontalAlignment.Right;
        private int mDecimalPlaces;
        private uint mNumberOfSegments = 6;
        private SegmentShapes mSegmentShape = SegmentShapes.Round;
        /// <summary>
        /// NaN limits fail every comparison, so by default neither alarm can fire even though both
        /// are enabled.
        /// </summary>
        private double mAlarmLow = double.NaN;
        private double mAlarmHigh = double.NaN;
        private bool mAlarmLowEnabled = true;
        private bool mAlarmHighEnabled = true;
        private Color mAlarmLowColor = Color.Orange;
        private Color mAlarmHighColor = Color.Red;
        private bool mAlarmBlinking;
        /// <summary>
        /// Created on the first blinking alarm and reused until Dispose.
        /// </summary>
        private Timer AlarmTimer;
        /// <summary>
        /// Null when no alarm is active or during the dark half of a blink; painting then falls
        /// back to the scheme's lit colour.
        /// </summary>
        private Color? AlarmColor;

        public DotMatrixDisplay()
            : base(false)
        {
            ContextMenuStrip = new DotMatrixDisplayContextMenuStrip(this);
            PanelContent.Paint += PanelContent_Paint;
        }

        public event EventHandler<LimitEventArgs> AlarmCalling;

        [Category("UI Control"), DefaultValue(0d)]
        public double Value
        {
            get { return mValue; }
            set
            {
                // Coerced to 0 so DisplayText never has to show NaN or infinity text; e.g.
                // Infinity is stored as 0.
                if (double.IsNaN(value) || double.IsInfinity(value))
                    value = 0;
                if (mValue == value)
                    return;
                Set(ref mValue, value, "Value");
                // Only a real change reaches here, so assigning the same value again never raises
                // AlarmCalling again.
                SetAlarm(true);
            }
        }

        [Category("UI Control"), DefaultValue(typeof(ColorSchemes), "Default")]
        public ColorSchemes ColorScheme
        {
            get { return mColorScheme; }
            set { Set(ref mColorScheme, value, "ColorScheme"); }
        }

        [Category("UI Control"), DefaultValue(typeof(HorizontalAlignment), "Right")]
        public HorizontalAlignment TextAlignment
        {
            get { return mTextAlignment; }
            set { Set(ref mTextAlignment, value, "TextAlignment"); }
        }

        [Category("UI Control"), DefaultValue(0)]
        public int DecimalPlaces
        {
            get { return mDecimalPlaces; }
            // Clamped so the format string never gets a negative count: -2 becomes 0 and the value
            // shows as a whole number.
            set { Set(ref mDecimalPlaces, Math.Max(0, value), "DecimalPlaces"); }
        }

        [Category("UI Control"), DefaultValue(typeof(uint), "6")]
        public uint NumberOfSegments
        {
            get { return mNumberOfSegments; }
            // At least one cell, so DisplayText and the dot-size division always have a width to
            // work with.
            set { Set(ref mNumberOfSegments, Math.Max(1u, value), "NumberOfSegments"); }
        }

        [Category("UI Control"), DefaultValue(typeof(SegmentShapes), "Round")]
        public SegmentShapes SegmentShape
        {
            get { return mSegmentShape; }
            set { Set(ref mSegmentShape, value, "SegmentShape"); }
        }

        [Category("Alarm"), DefaultValue(double.NaN)]
        public double AlarmLow
        {
            get { return mAlarmLow; }
            // Passing false recolours and starts or stops blinking but never raises AlarmCalling;
            // only Value does.
            set { Set(ref mAlarmLow, value, "AlarmLow"); SetAlarm(false); }
        }

        [Category("Alarm"), DefaultValue(double.NaN)]
        public double AlarmHigh
        {
            get { return mAlarmHigh; }
            set { Set(ref mAlarmHigh, value, "AlarmHigh"); SetAlarm(false); }
        }

        [Category("Alarm"), DefaultValue(true)]
        public bool AlarmLowEnabled
        {
            get { return mAlarmLowEnabled; }
            set { Set(ref mAlarmLowEnabled, value, "AlarmLowEnabled"); SetAlarm(false); }
        }

        [Category("Alarm"), DefaultValue(true)]
        public bool AlarmHighEnabled
        {
            get { return mAlarmHighEnabled; }
            set { Set(ref mAlarmHighEnabled, value, "AlarmHighEnabled"); SetAlarm(false); }
        }

        [Category("Alarm"), DefaultValue(typeof(Color), "Orange")]
        public Color AlarmLowColor
        {
            get { return mAlarmLowColor; }
            set { Set(ref mAlarmLowColor, value, "AlarmLowColor"); SetAlarm(false); }
        }

        [Category("Alarm"), DefaultValue(typeof(Color), "Red")]
        public Color AlarmHighColor
        {
            get { return mAlarmHighColor; }
            set { Set(ref mAlarmHighColor, value, "AlarmHighColor"); SetAlarm(false); }
        }

        [Category("Alarm"), DefaultValue(false)]
        public bool AlarmBlinking
        {
            get { return mAlarmBlinking; }
            set { Set(ref mAlarmBlinking, value, "AlarmBlinking"); SetAlarm(false); }
        }

        /// <summary>
        /// The characters shown, one per cell, padded to NumberOfSegments by the alignment.
        /// </summary>
        internal string DisplayText
        {
            get
            {
                int cells = (int)mNumberOfSegments;
                // Invariant culture keeps '.' as separator and '-' as sign, both present in
                // GlyphChars; the sign takes a cell of its own.
                string text = mValue.ToString("F" + mDecimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                // E.g. 12345.67 with two decimal places is eight characters; with six cells it
                // shows as six E glyphs.
                if (text.Length > cells)
                    return new string('E', cells);
                switch (mTextAlignment)
                {
                    case HorizontalAlignment.Left:
                        return text.PadRight(cells);
                    case HorizontalAlignment.Center:
                        // E.g. six cells and "1.5": PadLeft(4) gives " 1.5", then PadRight(6)
                        // gives " 1.5  "; an odd leftover space goes to the right.
                        return text.PadLeft((cells + text.Length) / 2).PadRight(cells);
                    default:
                        return text.PadLeft(cells);
                }
            }
        }

        /// <summary>Colour of lit dots, unlit dots and background of the scheme.</summary>
        internal Color[] SchemeColors
        {
            get
            {
                // Each array is lit, unlit, background, the order PanelContent_Paint indexes; a
                // new array is built on every call.
                switch (mColorScheme)
                {
                    case ColorSchemes.Blue: return new[] { Color.DeepSkyBlue, Color.FromArgb(10, 30, 60), Color.Black };
                    case ColorSchemes.Green: return new[] { Color.Lime, Color.FromArgb(10, 50, 10), Color.Black };
                    case ColorSchemes.Lcd: return new[] { Color.FromArgb(30, 40, 30), Color.FromArgb(150, 170, 130), Color.FromArgb(160, 180, 140) };
                    case ColorSchemes.Orange: return new[] { Color.Orange, Color.FromArgb(60, 35, 0), Color.Black };
                    case ColorSchemes.Red: return new[] { Color.Red, Color.FromArgb(60, 0, 0), Color.Black };
                    case ColorSchemes.Sky: return new[] { Color.Navy, Color.FromArgb(190, 215, 240), Color.LightSkyBlue };
                    case ColorSchemes.Transparent: return new[] { PanelForeColor, Color.Transparent, Color.Transparent };
                    // The unlit dots are derived from PanelBackColor through ControlPaint.Dark
                    // rather than chosen separately.
                    case ColorSchemes.UserDefined: return new[] { PanelForeColor, ControlPaint.Dark(PanelBackColor, 0.1f), PanelBackColor };
                    // Covers Default and any scheme value not listed above.
                    default: return new[] { Color.Yellow, Color.FromArgb(50, 50, 50), Color.Black };
                }
            }
        }

        internal Color? CurrentAlarmColor
        {
            // Reflects the current blink phase, not only whether an alarm is active.
            get { return AlarmColor; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooked, and the timer disposed, so no paint or tick reaches the control after
                // disposal.
                PanelContent.Paint -= PanelContent_Paint;
                AlarmTimer?.Dispose();
                AlarmTimer = null;
                ContextMenuStrip?.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }

        private void PanelContent_Paint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn while Updating is set, not even the background.
            if (Updating)
                return;
            Color[] colors = SchemeColors;
            Rectangle area = PanelContent.ClientRectangle;
            using (var background = new SolidBrush(colors[2]))
                e.Graphics.FillRectangle(background, area);
            string text = DisplayText;
            // A cell is 5 dots plus one dot of spacing wide and 7 dots plus spacing high.
            float dot = Math.Min(area.Width / (text.Length * 6f + 1), area.Height / 8f);
            // Centres the grid: with pitch 10, six cells span 350 across and 70 down, so x0 = 10
            // and y0 = 5 in that area.
            float x0 = (area.Width - dot * (text.Length * 6 - 1)) / 2, y0 = (area.Height - dot * 7) / 2;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            using (var on = new SolidBrush(AlarmColor ?? colors[0]))
            using (var off = new SolidBrush(colors[1]))
            {
                for (int c = 0; c < text.Length; c++)
                {
                    // A character missing from GlyphChars gives IndexOf -1, clamped to 0, so it
                    // draws with the glyph of '0'.
                    byte[] glyph = Glyphs[Math.Max(0, GlyphChars.IndexOf(text[c]))];
                    for (int row = 0; row < 7; row++)
                    {
                        for (int col = 0; col < 5; col++)
                        {
                            // Each dot fills 85% of its pitch, which leaves the gap between
                            // neighbours.
                            var rect = new RectangleF(x0 + (c * 6 + col) * dot, y0 + row * dot, dot * 0.85f, dot * 0.85f);
                            // Column 0 tests bit 4 and column 4 tests bit 0 through the shifted
                            // mask.
                            Brush brush = (glyph[row] & (16 >> col)) != 0 ? on : off;
                            if (mSegmentShape == SegmentShapes.Round)
                                e.Graphics.FillEllipse(brush, rect);
                            else
                                e.Graphics.FillRectangle(brush, rect);
                        }
                    }
                }
            }
        }

        private void Set<T>(ref T field, T value, string name)
        {
            if (Equals(field, value))
                return;
            OnPropertyChanging(name);
            field = value;
            // Only the inner panel is invalidated, since the dots are drawn there.
            PanelContent.Invalidate();
            OnPropertyChanged(name);
        }

        /// <summary>
        /// The high limit wins over the low one; NaN limits never match. Only a new value raises
        /// AlarmCalling.
        /// </summary>
        private void SetAlarm(bool sendEvent)
        {
            // Disabled limits are skipped; when both limits match, low is forced false.
            bool high = mAlarmHighEnabled && mValue > mAlarmHigh;
            // E.g. AlarmLow 10 and AlarmHigh 100: value 120 takes AlarmHighColor, 5 takes
            // AlarmLowColor, 50 clears AlarmColor.
            bool low = !high && mAlarmLowEnabled && mValue < mAlarmLow;
            AlarmColor = high ? mAlarmHighColor : low ? mAlarmLowColor : (Color?)null;
            if (AlarmColor.HasValue && mAlarmBlinking)
            {
                if (AlarmTimer == null)
                {
                    // A 250 ms tick gives one on-off cycle every 500 ms.
                    AlarmTimer = new Timer { Interval = 250 };
                    AlarmTimer.Tick += delegate
                    {
                        // When switching back on, the colour is chosen by comparing mValue with
                        // AlarmHigh alone, without the enabled flags.
                        AlarmColor = AlarmColor.HasValue ? (Color?)null : (mValue > mAlarmHigh ? mAlarmHighColor : mAlarmLowColor);
                        PanelContent.Invalidate();
                    };
                }
                // Start is called on every alarm pass, also while the timer already runs.
                AlarmTimer.Start();
            }
            else
            {
                // Stopping leaves AlarmColor as set just above, so a blink caught in its dark half
                // does not stay dark.
                AlarmTimer?.Stop();
            }
            PanelContent.Invalidate();
            if (sendEvent && (high || low))
                AlarmCalling?.Invoke(this, new LimitEventArgs(mValue, high, high ? mAlarmHigh : mAlarmLow));
        }
    }
}
