/*
 * Draws a rotary knob whose value maps linearly onto a 270-degree arc, and turns keyboard, wheel
 * and mouse input into value changes. Every input path goes through the Value setter. The setter
 * clamps to the scale, raises ValueChanged so a handler can cancel or replace the value, and then
 * stores it through SetField. SetField is shared by all properties: it skips equal values, raises
 * the changing and changed notifications around the write, and invalidates so OnPaint redraws.
 * AngleOf maps a value to an angle for painting, and ValueAt maps a point back to a value for
 * dragging. ShowWizard edits a clone and copies its settings onto this knob and the other selected
 * knobs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Rotary knob setting a value on a scale from ScaleMin to ScaleMax over 270 degrees. Dragging
    /// turns it to the pointer, arrow keys and the mouse wheel step by ValueIncrement, unless
    /// ReadOnly. Colour segments mark value ranges on the scale.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.TrackBar))]
    public class Knob : CustomPaintingBase
    {
        /// <summary>
        /// Angles are clockwise because the y axis points down, so 135 is lower left. The sweep
        /// ends at 405, which is 45 or lower right, leaving a 90-degree gap at the bottom.
        /// </summary>
        private const float StartAngle = 135f;
        private const float SweepAngle = 270f;
        private double mValue;
        private double mValueIncrement = 1;
        private double mScaleMin;
        private double mScaleMax = 100;
        private double mScaleInterval = 10;
        private int mScaleDecimalPlaces;
        private Font mScaleDescriptionFont = new Font("Microsoft Sans Serif", 7f);
        private Color mScaleLineColor = Color.Black;
        private bool mReadOnly;
        private KnobIndicatorStyles mIndicatorStyle = KnobIndicatorStyles.Line;
        private KnobColorSegmentCollection mColorSegments = new KnobColorSegmentCollection();

        public Knob()
        {
            SetStyle(ControlStyles.Selectable, true);
            ContextMenuStrip = new KnobContextMenuStrip(this);
        }

        /// <summary>Raised before a new value is taken; a handler can replace NewValue or cancel.</summary>
        public event EventHandler<DoubleValueChangedEventArgs> ValueChanged;

        public event EventHandler<ResetIncrementEventArgs> ResetIncrement;

        protected override Size DefaultSize
        {
            get { return new Size(120, 120); }
        }

        [Category("UI Control"), DefaultValue(0d)]
        public double Value
        {
            get { return mValue; }
            set
            {
                // The clamp runs before the event, so with the default 0..100 scale a value of 130
                // becomes 100. If the clamped value equals the current one, no event is raised.
                value = Math.Max(mScaleMin, Math.Min(mScaleMax, value));
                if (mValue == value)
                    return;
                var e = new DoubleValueChangedEventArgs(mValue, value);
                ValueChanged?.Invoke(this, e);
                if (e.Cancel)
                    return;
                // The value stored is whatever the handler left in NewValue.
                SetField(ref mValue, e.NewValue, "Value");
            }
        }

        [Category("UI Control"), Description("Gets or sets the step of keys and wheel."), DefaultValue(1d)]
        public double ValueIncrement
        {
            get { return mValueIncrement; }
            set { SetField(ref mValueIncrement, value, "ValueIncrement"); }
        }

        [Category("Scale"), DefaultValue(0d)]
        public double ScaleMin
        {
            get { return mScaleMin; }
            set { SetField(ref mScaleMin, value, "ScaleMin"); }
        }

        [Category("Scale"), DefaultValue(100d)]
        public double ScaleMax
        {
            get { return mScaleMax; }
            set { SetField(ref mScaleMax, value, "ScaleMax"); }
        }

        [Category("Scale"), DefaultValue(10d)]
        public double ScaleInterval
        {
            get { return mScaleInterval; }
            set { SetField(ref mScaleInterval, value, "ScaleInterval"); }
        }

        [Category("Scale"), DefaultValue(0)]
        public int ScaleDecimalPlaces
        {
            get { return mScaleDecimalPlaces; }
            set { SetField(ref mScaleDecimalPlaces, value, "ScaleDecimalPlaces"); }
        }

        [Category("Scale")]
        public Font ScaleDescriptionFont
        {
            get { return mScaleDescriptionFont; }
            set { SetField(ref mScaleDescriptionFont, value, "ScaleDescriptionFont"); }
        }

        [Category("Scale"), DefaultValue(typeof(Color), "Black")]
        public Color ScaleLineColor
        {
            get { return mScaleLineColor; }
            set { SetField(ref mScaleLineColor, value, "ScaleLineColor"); }
        }

        [Category("UI Control"), DefaultValue(false)]
        public bool ReadOnly
        {
            get { return mReadOnly; }
            set { SetField(ref mReadOnly, value, "ReadOnly"); }
        }

        [Category("UI Control"), DefaultValue(typeof(KnobIndicatorStyles), "Line")]
        public KnobIndicatorStyles IndicatorStyle
        {
            get { return mIndicatorStyle; }
            set { SetField(ref mIndicatorStyle, value, "IndicatorStyle"); }
        }

        [Category("UI Control"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public KnobColorSegmentCollection ColorSegments
        {
            get { return mColorSegments; }
            // A null assignment becomes an empty collection, so OnPaint always has a collection to
            // enumerate.
            set { SetField(ref mColorSegments, value ?? new KnobColorSegmentCollection(), "ColorSegments"); }
        }

        /// <summary>Asks the host to put the increment back to its origin (menu "Reset Increment").</summary>
        public void OnResetIncrement()
        {
            ResetIncrement?.Invoke(this, new ResetIncrementEventArgs());
        }

        /// <summary>
        /// Edits a copy of the knob in a property grid; after OK the copy's settings go to this knob
        /// and the other selected knobs in one designer transaction.
        /// </summary>
        public void ShowWizard()
        {
            // Opens no dialog when the designer is read-only.
            if (Designer != null && Designer.ReadOnly)
                return;
            // The property grid works on the clone, so closing the dialog without OK leaves every
            // knob unchanged.
            using (var clone = (Knob)ControlPropertyStore.CloneControl(this))
            using (var form = new Form { Text = "Knob Wizard", StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, ClientSize = new Size(360, 420) })
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = clone };
                var ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(grid);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                // Outside a designer there is no transaction, but the settings are still written
                // to this knob.
                var transaction = Designer?.CreateTransaction("Knob Wizard");
                var store = new ControlPropertyStore();
                store.Store(clone);
                store.SetProperties(this);
                if (Designer != null)
                {
                    foreach (Control c in Designer.SelectedControls)
                    {
                        // This knob has already been set, so only the other selected Knob controls
                        // are updated here.
                        if (c is Knob && c != this)
                            store.SetProperties(c);
                    }
                }
                transaction?.Commit();
            }
        }

        /// <summary>Angle in degrees (clockwise from the x axis) at which a value is drawn.</summary>
        internal float AngleOf(double value)
        {
            // A zero or negative range puts every value at StartAngle. On 0..100, the value 50
            // gives 135 + 50/100 × 270 = 270, which is straight up.
            double range = mScaleMax - mScaleMin;
            return StartAngle + (range <= 0 ? 0 : (float)((value - mScaleMin) / range * SweepAngle));
        }

        /// <summary>Value under a point of the control, on the scale's sweep.</summary>
        internal double ValueAt(Point point)
        {
            // Atan2 with y pointing down gives a clockwise angle in -180..180 around the control's
            // centre.
            double angle = Math.Atan2(point.Y - Height / 2.0, point.X - Width / 2.0) * 180 / Math.PI;
            // Adding 720 keeps the operand positive before the modulo, so the offset lies in [0,
            // 360). A point straight above the centre gives (-90 - 135 + 720) % 360 = 135, which
            // is 50 on a 0..100 scale.
            double offset = (angle - StartAngle + 720) % 360;
            // An offset past 270 lies in the bottom gap. The first 45 degrees of the gap snap to
            // ScaleMax and the rest snap to ScaleMin. Straight down gives 315, so it maps to
            // ScaleMin.
            if (offset > SweepAngle)
                offset = offset - SweepAngle < (360 - SweepAngle) / 2 ? SweepAngle : 0;
            return mScaleMin + offset / SweepAngle * (mScaleMax - mScaleMin);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys must count as input keys, otherwise they would move focus and never reach
            // OnKeyDown.
            return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The setter clamps the stepped value. When ReadOnly is set, arrow keys stay
            // unhandled.
            if (!mReadOnly && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Right))
            {
                Value += mValueIncrement;
                e.Handled = true;
            }
            else if (!mReadOnly && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Left))
            {
                Value -= mValueIncrement;
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (!mReadOnly)
                Value += Math.Sign(e.Delta) * mValueIncrement;
            base.OnMouseWheel(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A click focuses the knob even when ReadOnly, so arrow keys reach it afterwards.
            Focus();
            if (!mReadOnly && e.Button == MouseButtons.Left)
                Value = ValueAt(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // While the left button is held, moving the pointer keeps setting the value under it,
            // which is how dragging turns the knob.
            if (!mReadOnly && e.Button == MouseButtons.Left)
                Value = ValueAt(e.Location);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // Geometry works in a centred square sized to the smaller side. The scale circle is
            // inset 12% per side. The body is inset a further 12%. For 120×120, the scale is at
            // 14.4 with diameter 91.2, and the body is at 28.8 with diameter 62.4.
            int size = Math.Min(Width, Height);
            var scale = new RectangleF((Width - size) / 2f + size * 0.12f, (Height - size) / 2f + size * 0.12f, size * 0.76f, size * 0.76f);
            var body = RectangleF.Inflate(scale, -size * 0.12f, -size * 0.12f);
            // Segments are drawn first, so the scale line lies on top of them. The sweep is the
            // difference of the two angles, so an EndValue below StartValue draws backwards.
            foreach (KnobColorSegment segment in mColorSegments)
            {
                if (!segment.Visible)
                    continue;
                using (var pen = new Pen(Color.FromArgb(segment.ColorAlpha, segment.Color), Math.Max(2, size * 0.05f)))
                    g.DrawArc(pen, scale, AngleOf(segment.StartValue), AngleOf(segment.EndValue) - AngleOf(segment.StartValue));
            }
            using (var pen = new Pen(mScaleLineColor))
            using (var brush = new SolidBrush(mScaleLineColor))
            {
                g.DrawArc(pen, scale, StartAngle, SweepAngle);
                // The 1e-9 guards against floor dropping a tick through rounding, as in 0.3/0.1 =
                // 2.999…. The count is capped at 100. With 0..100 and interval 10, count is 10 and
                // 11 ticks are drawn. A non-positive interval leaves a single tick at ScaleMin.
                int count = mScaleInterval > 0 ? (int)Math.Min(100, Math.Floor((mScaleMax - mScaleMin) / mScaleInterval + 1e-9)) : 0;
                for (int i = 0; i <= count; i++)
                {
                    double value = mScaleMin + i * mScaleInterval;
                    // Each tick runs from the scale radius out to 1.08 times it, and its label is
                    // centred at 1.2 times the radius using the measured text size.
                    PointF outer = PointOnCircle(scale, AngleOf(value), 1.08f);
                    g.DrawLine(pen, PointOnCircle(scale, AngleOf(value), 1f), outer);
                    // A negative ScaleDecimalPlaces is treated as 0.
                    string text = value.ToString("F" + Math.Max(0, mScaleDecimalPlaces), System.Globalization.CultureInfo.CurrentCulture);
                    SizeF textSize = g.MeasureString(text, mScaleDescriptionFont);
                    PointF label = PointOnCircle(scale, AngleOf(value), 1.2f);
                    g.DrawString(text, mScaleDescriptionFont, brush, label.X - textSize.Width / 2, label.Y - textSize.Height / 2);
                }
            }
            // The body is painted after the scale so it covers the inner area.
            using (var brush = new LinearGradientBrush(body, Color.WhiteSmoke, Color.DimGray, 45f))
                g.FillEllipse(brush, body);
            g.DrawEllipse(Pens.DimGray, body);
            // The tip sits at 85% of the body radius. The line style draws from 20% out to the
            // tip, and any other style draws a dot at the tip.
            PointF tip = PointOnCircle(body, AngleOf(mValue), 0.85f);
            if (mIndicatorStyle == KnobIndicatorStyles.Line)
            {
                using (var pen = new Pen(ForeColor, Math.Max(2, size * 0.03f)))
                    g.DrawLine(pen, PointOnCircle(body, AngleOf(mValue), 0.2f), tip);
            }
            else
            {
                float r = Math.Max(2, size * 0.04f);
                using (var brush = new SolidBrush(ForeColor))
                    g.FillEllipse(brush, tip.X - r, tip.Y - r, 2 * r, 2 * r);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the context menu created in the constructor.
            if (disposing && ContextMenuStrip != null)
            {
                ContextMenuStrip.Dispose();
                ContextMenuStrip = null;
            }
            base.Dispose(disposing);
        }

        private static PointF PointOnCircle(RectangleF circle, float angle, float factor)
        {
            double radians = angle * Math.PI / 180;
            // Returns centre + factor × radius along the angle, using separate x and y radii.
            // Factor 1 at angle 0 gives the right edge, circle.X + Width.
            return new PointF(circle.X + circle.Width / 2 * (1 + factor * (float)Math.Cos(radians)), circle.Y + circle.Height / 2 * (1 + factor * (float)Math.Sin(radians)));
        }

        private void SetField<T>(ref T field, T value, string name)
        {
            // Equals also handles boxed value types and null.
            if (Equals(field, value))
                return;
            OnPropertyChanging(name);
            field = value;
            // Invalidates before PropertyChanged is raised.
            Invalidate();
            OnPropertyChanged(name);
        }
    }
}
