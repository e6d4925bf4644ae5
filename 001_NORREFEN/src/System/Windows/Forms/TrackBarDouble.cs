/*
 * A horizontal or vertical slider control whose value, range and step sizes are doubles rather
 * than integers, with painting delegated to TrackBarDoubleRenderer. OnPaint computes the track and
 * thumb rectangles from the current size and value and stores them. The mouse handlers hit-test
 * against those stored rectangles and turn pointer positions into values through ToValue, while
 * ToCoordinate maps the value back to a pixel position for drawing. Value, SetRange and
 * ConstrainValue keep the value inside Minimum..Maximum, except between BeginInit and EndInit.
 * SetBoundsCore and AdjustSize work together so AutoSize can pin the cross dimension while the
 * last requested size is remembered.
 */
using NORREFEN.Ixdalin.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms.VisualStyles;

namespace System.Windows.Forms
{
    using Point = System.Drawing.Point;
    using Size = System.Drawing.Size;
    using SystemColors = System.Drawing.SystemColors;

    /// <summary>
    /// Stellt eine Fensteranzeigekomponente für eine Trackleiste dar, die es dem Benutzer ermöglicht, eine Auswahl aus einem Wertebereich vorzunehmen.
    /// </summary>
    /// <filterpriority>1</filterpriority> 
    public class TrackBarDouble : Control, ISupportInitializeNotification
    {
        /// <summary>
        /// Thickness in pixels of the drawn track bar, across the main axis.
        /// </summary>
        private const int TrackDimension = 4;
        private const int TicksLength = 4;
        /// <summary>
        /// Margin in pixels at each end of the scale along the main axis; ScaleLength subtracts it
        /// twice, and ToValue and ToCoordinate measure from it.
        /// </summary>
        private const int ScaleDimensionInflate = 13;

        /// <summary>
        /// Only Y is read below: it is the cross-axis offset of the thumb and of the track hit
        /// rectangle in both orientations.
        /// </summary>
        private static readonly Point s_thumbOffset = new Point(8, 2);
        /// <summary>
        /// X is the inset of the drawn track at both ends of the main axis and Y its cross-axis
        /// offset; the vertical branch of OnPaint uses them swapped.
        /// </summary>
        private static readonly Point s_trackOffset = new Point(8, 10);

        /// <summary>
        /// Cross dimension last passed to SetBoundsCore (height when horizontal, width when
        /// vertical), kept so AdjustSize can go back to it when AutoSize is off.
        /// </summary>
        private int RequestedDimension;
        /// <summary>
        /// Written by OnPaint and read by the mouse handlers, so hit tests always use the layout of
        /// the last paint; until then both rectangles are empty and clicks hit nothing.
        /// </summary>
        private Rectangle _thumbRectangle;
        private Rectangle _trackRectangle;
        /// <summary>
        /// True while the left button drags the thumb; OnMouseMove then moves the value and OnPaint
        /// draws the thumb as pressed.
        /// </summary>
        private bool _thumbMoving;
        private bool _thumbHovered;

        private double mLargeChange = 5;
        private double mMaximum = 10;
        private double mMinimum;
        private Orientation mOrientation = Orientation.Horizontal;
        private double mSmallChange = 1;
        private TickStyle mTickStyle = TickStyle.BottomRight;
        private double mTickFrequency = 1;
        private double mValue;
        /// <summary>
        /// While set, Value skips its range check and ConstrainValue does nothing, so property
        /// values can arrive in any order during designer initialization.
        /// </summary>
        private bool mInitializing;
        private bool mIsInitialized;


        /// <summary>
        /// Double buffering together with AllPaintingInWmPaint keeps the track, ticks and thumb,
        /// drawn in OnPaint, from flickering; ResizeRedraw repaints on resize because every
        /// rectangle depends on the control size.
        /// </summary>
        public TrackBarDouble()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Raised from the constructor, so IsInitialized is already true once construction ends
            // and no handler can be attached yet to receive this event.
            OnInitialized(EventArgs.Empty);
        }


        [DefaultValue(false)]
        [Description("Ruft einen Wert ab, der angibt, ob die Höhe bzw. Breite der Trackleiste automatisch festgelegt wird, oder legt diesen fest.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        [Category("Behavior")]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                if (base.AutoSize == value) return;
                // Only the cross dimension is fixed: height for a horizontal bar, width for a
                // vertical one, and the other dimension is always left free.
                if (mOrientation == Orientation.Horizontal)
                {
                    this.SetStyle(ControlStyles.FixedHeight, value);
                    this.SetStyle(ControlStyles.FixedWidth, false);
                }
                else
                {
                    this.SetStyle(ControlStyles.FixedWidth, value);
                    this.SetStyle(ControlStyles.FixedHeight, false);
                }
                // The base property changes before the cross dimension is applied, and AdjustSize
                // does nothing until the handle exists.
                base.AutoSize = value;
                AdjustSize();
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }


        protected override ImeMode DefaultImeMode
        {
            get
            {
                return ImeMode.Disable;
            }
        }


        protected override Size DefaultSize
        {
            get
            {
                // Width 104 gives ScaleLength 104 - 2*13 = 78; height is the same 45 that AutoSize
                // pins.
                return new Size(104, PreferredDimension);
            }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Color ForeColor
        {
            // Reads always return SystemColors.WindowText and assignments are discarded.
            get { return SystemColors.WindowText; }
            set { }
        }


        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set { base.ImeMode = value; }
        }


        [Description("Ruft einen Wert ab, der zur Value-Eigenschaft addiert oder von dieser subtrahiert werden soll, wenn das Bildlauffeld um einen größeren Abstand verschoben wird, oder legt diesen fest.")]
        [DefaultValue(5d)]
        [Category("Behavior")]
        public double LargeChange
        {
            get { return mLargeChange; }
            set
            {
                // Zero is accepted; no repaint is needed because the step size does not affect
                // drawing.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (mLargeChange == value) return;
                mLargeChange = value;
            }
        }


        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(10d)]
        [Description("Ruft die Obergrenze des von dieser TrackBarDouble verwendeten Bereichs ab oder legt diese fest.")]
        [Category("Behavior")]
        public double Maximum
        {
            get
            {
                return mMaximum;
            }
            set
            {
                if (mMaximum == value) return;
                // Lowering Maximum below Minimum drags Minimum down with it: Minimum 5 and Maximum
                // set to 3 gives the range 3..3, and SetRange then clamps Value.
                if (value < mMinimum)
                    mMinimum = value;
                SetRange(mMinimum, value);
            }
        }


        [DefaultValue(0d)]
        [RefreshProperties(RefreshProperties.All)]
        [Description("Ruft die Untergrenze des von dieser TrackBarDouble verwendeten Bereichs ab oder legt diese fest.")]
        [Category("Behavior")]
        public double Minimum
        {
            get
            {
                return mMinimum;
            }
            set
            {
                if (mMinimum == value) return;
                // Mirror of Maximum: raising Minimum above Maximum lifts Maximum to the same value
                // before SetRange clamps Value.
                if (value > mMaximum)
                    mMaximum = value;
                SetRange(value, mMaximum);
            }
        }


        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(Orientation.Horizontal)]
        [Description("Ruft einen Wert ab, der die horizontale oder vertikale Ausrichtung der Trackleiste angibt, oder legt diesen fest.")]
        public Orientation Orientation
        {
            get
            {
                return mOrientation;
            }
            set
            {
                if (!Enum.IsDefined(typeof(Orientation), value))
                {
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(Orientation));
                }
                // The flag is switched before the resize, so the SetBoundsCore call caused by
                // setting Width or Height already stores the cross dimension of the new
                // orientation into RequestedDimension.
                if (mOrientation == value) return;
                mOrientation = value;
                if (mOrientation == Orientation.Horizontal)
                {
                    SetStyle(ControlStyles.FixedHeight, AutoSize);
                    SetStyle(ControlStyles.FixedWidth, false);
                    // The main dimension is taken from RequestedDimension, which still holds the
                    // cross dimension of the old orientation, so width and height roughly trade
                    // places.
                    Width = RequestedDimension;
                }
                else
                {
                    SetStyle(ControlStyles.FixedHeight, false);
                    SetStyle(ControlStyles.FixedWidth, AutoSize);
                    Height = RequestedDimension;
                }
                if (IsHandleCreated) AdjustSize();
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }


        private int PreferredDimension
        {
            get
            {
                // Cross size in pixels used by AutoSize and DefaultSize.
                return 45;
            }
        }


        private int ScaleLength
        {
            get
            {
                // Pixel length of the scale along the main axis; OnPaint uses it for the track hit
                // rectangle and the tick area, and a width of 104 yields 78.
                return GetDimension() - 2 * ScaleDimensionInflate;
            }
        }


        [Description("Ruft den Wert ab, der zu der Value-Eigenschaft addiert oder von ihr subtrahiert werden soll, wenn das Bildlauffeld um einen kleinen Abstand verschoben wird, oder legt diesen fest.")]
        [DefaultValue(1d)]
        [Category("Behavior")]
        public double SmallChange
        {
            get { return mSmallChange; }
            set
            {
                // Negative steps are rejected, zero is allowed.
                if (value < 0)
                    throw new ArgumentOutOfRangeException("value");
                if (mSmallChange == value) return;
                mSmallChange = value;
            }
        }


        [Bindable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }


        [Category("Appearance")]
        [DefaultValue(TickStyle.BottomRight)]
        [Description("Ruft einen Wert ab, der angibt, wie die Teilstriche auf der Trackleiste angezeigt werden, oder legt diesen fest.")]
        public TickStyle TickStyle
        {
            get
            {
                return mTickStyle;
            }
            set
            {
                if (!Enum.IsDefined(typeof(TickStyle), value))
                {
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(TickStyle));
                }
                if (mTickStyle == value) return;
                mTickStyle = value;
                // Only drawing depends on the tick style, so a repaint is enough.
                Invalidate();
            }
        }


        [Category("Appearance")]
        [DefaultValue(1d)]
        [Description("Ruft einen Wert ab, der das Delta zwischen den im Steuerelement gezeichneten Teilstrichen angibt, oder legt diesen fest.")]
        public double TickFrequency
        {
            get
            {
                return mTickFrequency;
            }
            set
            {
                if (mTickFrequency == value) return;
                mTickFrequency = value;
                Invalidate();
            }
        }


        [Category("Behavior")]
        [Bindable(true)]
        [DefaultValue(0d)]
        [Description("Ruft einen numerischen Wert ab, der die aktuelle Position des Bildlauffelds auf der Trackleiste darstellt, oder legt diesen fest.")]
        public double Value
        {
            get { return mValue; }
            set
            {
                // During initialization the value may lie outside a range that is not yet set;
                // EndInit clamps it afterwards.
                if (!mInitializing)
                {
                    if (value < mMinimum || value > mMaximum)
                        throw new ArgumentOutOfRangeException("value");
                }
                // Unchanged values return early, so ValueChanged fires only on real changes.
                if (mValue == value) return;
                mValue = value;
                OnValueChanged(EventArgs.Empty);
            }
        }


        [Description("Tritt ein, wenn die Value-Eigenschaft einer Trackleiste durch Bewegen des Bildlauffelds oder durch Bearbeitungen im Code geändert wird.")]
        public event EventHandler ValueChanged;

        protected virtual void OnValueChanged(EventArgs e)
        {
            // The repaint is requested before handlers run, so the thumb moves even if a handler
            // throws.
            Invalidate();
            ValueChanged?.Invoke(this, e);
        }


        /// <summary>
        /// Forces the cross dimension to PreferredDimension when AutoSize is on, or to
        /// RequestedDimension when it is off.
        /// </summary>
        private void AdjustSize()
        {
            if (!IsHandleCreated) return;
            // Setting base.Height or base.Width goes through SetBoundsCore, which overwrites
            // RequestedDimension with the size just applied (45 under AutoSize); the saved copy is
            // put back in finally so the user's requested size survives.
            int requestedDimension = this.RequestedDimension;
            try
            {
                if (this.mOrientation == Orientation.Horizontal)
                {
                    base.Height = this.AutoSize ? this.PreferredDimension : requestedDimension;
                    return;
                }
                base.Width = this.AutoSize ? this.PreferredDimension : requestedDimension;
            }
            finally
            {
                this.RequestedDimension = requestedDimension;
            }
        }


        /// <summary>
        /// Assigns through Value, so a clamped value raises ValueChanged; with a range of 0..10 and
        /// a value of 12 it becomes 10.
        /// </summary>
        private void ConstrainValue()
        {
            if (mInitializing)
                return;
            if (mValue < mMinimum)
                Value = mMinimum;
            if (mValue > mMaximum)
                Value = mMaximum;
        }


        private int GetDimension()
        {
            return mOrientation == Orientation.Horizontal ? Width : Height;
        }


        /// <summary>
        /// Inverse of ToCoordinate, using a scale one pixel shorter than ScaleLength. Example with
        /// 0..10 and width 104: scaleLength 77, X = 52 gives (52 - 13) / 7.7 = 5.06. Vertically the
        /// Y axis is flipped, so the bottom of the scale is Minimum. The result is not clamped.
        /// </summary>
        private double ToValue(Point location)
        {
            var scaleLength = ScaleLength - 1;
            if (mOrientation == Orientation.Horizontal)
                return (location.X - ScaleDimensionInflate) / (scaleLength / (mMaximum - mMinimum)) + mMinimum;
            return (scaleLength - (location.Y - ScaleDimensionInflate)) / (scaleLength / (mMaximum - mMinimum)) + mMinimum;
        }


        /// <summary>
        /// Converts mValue, not the argument, to a pixel position on the main axis. With 0..10,
        /// width 104 and value 5: 7.7 * 5 = 38.5, truncated to 38, plus 13 gives 51; vertically 13
        /// + 77 - 38 = 52.
        /// </summary>
        private int ToCoordinate(double value)
        {
            var scaleLength = ScaleLength - 1;
            if (mOrientation == Orientation.Horizontal)
            {
                return (int)((scaleLength / (mMaximum - mMinimum)) * (mValue - mMinimum)) + ScaleDimensionInflate;
            }
            return ScaleDimensionInflate + scaleLength - (int)((scaleLength / (mMaximum - mMinimum)) * (mValue - mMinimum));
        }


        protected override bool IsInputKey(Keys keyData)
        {
            // Alt combinations stay with normal dialog key processing, for example mnemonics.
            if ((keyData & Keys.Alt) == Keys.Alt) return false;
            Keys keys = keyData & Keys.KeyCode;
            // Declaring these keys as input keys makes them reach OnKeyDown instead of moving
            // focus between controls.
            if (keys == Keys.PageDown || keys == Keys.PageUp ||
                keys == Keys.End ||
                keys == Keys.Home || keys == Keys.Left ||
                keys == Keys.Right || keys == Keys.Down ||
                keys == Keys.Up)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            // A click focuses the control so that keyboard stepping works afterwards.
            if (CanFocus && !GetStyle(ControlStyles.UserMouse))
                Select();

            if (e.Button == MouseButtons.Left)
            {
                // A press on the thumb only starts a drag; the value changes later in OnMouseMove.
                if (_thumbRectangle.Contains(e.Location))
                {
                    _thumbMoving = true;
                    Invalidate();
                }
                else if (_trackRectangle.Contains(e.Location))
                {
                    // A click on the track does not jump there: it steps by LargeChange toward the
                    // click and clamps to the range. With 0..10, value 0 and a click at 5.06, the
                    // new value is 5.
                    double nv = ToValue(e.Location);

                    // With a NaN value the comparisons are meaningless, so the clicked value is
                    // applied directly.
                    if (!double.IsNaN(mValue))
                    {
                        if (nv < mValue && nv >= mMinimum)
                        {
                            nv = mValue - mLargeChange;

                            if (nv < mMinimum)
                                nv = mMinimum;
                        }
                        else if (nv > mValue && nv <= mMaximum)
                        {
                            nv = mValue + mLargeChange;

                            if (nv > mMaximum)
                                nv = mMaximum;
                        }
                    }

                    Value = nv;
                    Invalidate();
                }
            }

            base.OnMouseDown(e);
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            // The pointer may leave the scale while dragging, so the mapped value is clamped
            // first; without the clamp the Value setter would throw.
            if (_thumbMoving)
            {
                double valueNotRounded = ToValue(e.Location);

                if (valueNotRounded < mMinimum)
                    valueNotRounded = mMinimum;
                else if (valueNotRounded > mMaximum)
                    valueNotRounded = mMaximum;

                Value = valueNotRounded;
                
                Invalidate();
            }

            // Repaints only when the hover state actually changes, to avoid a repaint on every
            // mouse move.
            Boolean isOver = _thumbRectangle.Contains(e.Location);
            if (_thumbHovered != isOver)
            {
                _thumbHovered = isOver;
                Invalidate();
            }

            base.OnMouseMove(e);
        }


        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Any left-button release ends a drag, even one that did not start on the thumb.
                _thumbMoving = false;
                Invalidate();
            }

            base.OnMouseUp(e);
        }


        protected override void OnKeyDown(KeyEventArgs e)
        {
            double newValue;

            switch (e.KeyCode)
            {
                case Keys.PageUp:
                    {
                        // PageUp lowers the value by LargeChange and PageDown raises it, each
                        // clamped to the range, so no key can make Value throw.
                        newValue = mValue - mLargeChange;

                        if (newValue < mMinimum)
                            newValue = mMinimum;

                        Value = newValue;
                    }
                    break;

                case Keys.PageDown:
                    {
                        newValue = mValue + mLargeChange;

                        if (newValue > mMaximum)
                            newValue = mMaximum;

                        Value = newValue;
                    }
                    break;

                // Home and End jump straight to the ends of the range.
                case Keys.Home:
                    {
                        Value = mMinimum;
                    }
                    break;

                case Keys.End:
                    {
                        Value = mMaximum;
                    }
                    break;

                // Left and Up share one step down by SmallChange; Right and Down step up.
                case Keys.Left:
                case Keys.Up:
                    {
                        newValue = mValue - mSmallChange;

                        // clamp it
                        if (newValue < mMinimum)
                            newValue = mMinimum;

                        Value = newValue;
                    }
                    break;

                case Keys.Right:
                case Keys.Down:
                    {
                        newValue = mValue + mSmallChange;

                        // Clamp it
                        if (newValue > mMaximum)
                            newValue = mMaximum;

                        Value = newValue;
                    }
                    break;
            }

            base.OnKeyDown(e);
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // The track and the thumb are painted for every tick style; only the ticks depend on it.
            // They sit below or right of the thumb, so BottomRight and Both draw them, while None
            // and TopLeft draw none, as the thumb leaves no room above or left of it.
            Rectangle cr = ClientRectangle;

            // Tick count is the number of TickFrequency steps across the range plus one: range 10
            // with frequency 1 gives 11 ticks, and with frequency 3 gives ceil(3.33) + 1 = 5.
            double range = mMaximum - mMinimum;
            int ticksLength = (int)Math.Ceiling(range / mTickFrequency) + 1;
            // Caps the count so a tiny frequency cannot produce an unbounded number of ticks.
            if (ticksLength > 1000) ticksLength = 1000;

            // And thumb is only to show whether it is hovered or pressed
            TrackBarThumbState thumbState = TrackBarThumbState.Normal;
            // Disabled wins over pressed and pressed wins over hovered.
            if (!this.Enabled)
            {
                thumbState = TrackBarThumbState.Disabled;
            }
            else if (this._thumbMoving)
            {
                thumbState = TrackBarThumbState.Pressed;
            }
            else if (this._thumbHovered)
            {
                thumbState = TrackBarThumbState.Hot;
            }

            if (mOrientation == Orientation.Horizontal)
            {
                // The thumb size comes from the renderer and sets both the hit rectangle height
                // and where the ticks start.
                Size ts = TrackBarDoubleRenderer.GetBottomPointingThumbSize(e.Graphics, thumbState);

                // Paint track
                _trackRectangle = new Rectangle(ScaleDimensionInflate, s_thumbOffset.Y, ScaleLength, ts.Height);
                // With width 104 the drawn track is (8, 10, 88, 4), slightly longer than the
                // 78-pixel scale it encloses.
                Rectangle bounds = new Rectangle(s_trackOffset.X, s_trackOffset.Y, GetDimension() - 2 * s_trackOffset.X, TrackDimension);
                TrackBarDoubleRenderer.DrawHorizontalTrack(e.Graphics, bounds);


                // Ticks start one pixel below the thumb and span the same 78-pixel scale as the
                // thumb travel, so tick positions line up with values.
                Rectangle ticksBounds = new Rectangle(ScaleDimensionInflate, s_thumbOffset.Y + ts.Height + 1, ScaleLength, TicksLength);
                if (mTickStyle == TickStyle.BottomRight || mTickStyle == TickStyle.Both)
                    TrackBarDoubleRenderer.DrawHorizontalTicks(e.Graphics, ticksBounds, ticksLength, EdgeStyle.Etched);

                // For a NaN value no thumb is drawn and _thumbRectangle keeps its previous bounds.
                if (!double.IsNaN(mValue))
                {
                    // Paint thumb which slides along the track based on Value
                    int thumbX = ToCoordinate(mValue);

                    // The thumb is centred on the computed coordinate.
                    _thumbRectangle = new Rectangle(thumbX - ts.Width / 2, s_thumbOffset.Y, ts.Width, ts.Height);
                    TrackBarDoubleRenderer.DrawBottomPointingThumb(e.Graphics, _thumbRectangle, thumbState);
                }
            }
            else
            {
                // Paint thumb
                Size ts = TrackBarDoubleRenderer.GetRightPointingThumbSize(e.Graphics, thumbState);

                // Paint track
                _trackRectangle = new Rectangle(s_thumbOffset.Y, ScaleDimensionInflate, ts.Width, ScaleLength);
                // Same layout as the horizontal branch with the axes swapped.
                Rectangle bounds = new Rectangle(s_trackOffset.Y, s_trackOffset.X, TrackDimension, GetDimension() - 2 * s_trackOffset.X);
                TrackBarDoubleRenderer.DrawVerticalTrack(e.Graphics, bounds);

                Rectangle ticksBounds = new Rectangle(s_thumbOffset.Y + ts.Width + 1, ScaleDimensionInflate, TicksLength, ScaleLength);
                if (mTickStyle == TickStyle.BottomRight || mTickStyle == TickStyle.Both)
                    TrackBarDoubleRenderer.DrawVerticalTicks(e.Graphics, ticksBounds, ticksLength, EdgeStyle.Etched);

                if (!double.IsNaN(mValue))
                {
                    // Paint thumb which slides along the track based on Value
                    int thumbY = ToCoordinate(mValue);

                    // Centred vertically on the coordinate from ToCoordinate, which puts Minimum
                    // at the bottom.
                    _thumbRectangle = new Rectangle(s_thumbOffset.Y, (thumbY - ts.Height / 2), ts.Width, ts.Height);
                    TrackBarDoubleRenderer.DrawRightPointingThumb(e.Graphics, _thumbRectangle, thumbState);
                }
            }

            base.OnPaint(e);
        }


        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Records the requested cross dimension before AutoSize may replace it, so AdjustSize
            // can restore it once AutoSize is turned off.
            RequestedDimension = this.mOrientation == Orientation.Horizontal ? height : width;
            if (AutoSize)
            {
                if (this.mOrientation == Orientation.Horizontal)
                {
                    // Only a height that is actually being set is overridden; calls that set
                    // position or width alone keep the current height.
                    if ((specified & BoundsSpecified.Height) != BoundsSpecified.None)
                    {
                        height = this.PreferredDimension;
                    }
                }
                else if ((specified & BoundsSpecified.Width) != BoundsSpecified.None)
                {
                    width = this.PreferredDimension;
                }
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        
        /// <summary>
        /// Legt den Bereich der zulässigen Eigenschaftswerte fest.
        /// </summary>
        /// <param name="minValue">Die Ganzzahl, die den niedrigsten im Steuerelement zulässigen Wert darstellt.</param>
        /// <param name="maxValue">Die Ganzzahl, die den höchsten im Steuerelement zulässigen Wert darstellt.</param>
        /// <filterpriority>1</filterpriority> 
        public void SetRange(double minValue, double maxValue)
        {
            // Unchanged ranges return without repaint.
            if (mMinimum == minValue && mMaximum == maxValue) return;
            // An inverted pair collapses to a single point: SetRange(8, 3) gives the range 8..8.
            if (minValue > maxValue)
                maxValue = minValue;
            mMinimum = minValue;
            mMaximum = maxValue;
            // Clamps Value into the new range, which may raise ValueChanged.
            ConstrainValue();
            Invalidate();
        }

        
        //
        // Summary:
        //     Gets a value indicating whether the control is currently initializing.
        //
        // Returns:
        //     true if the control is initializing; otherwise, false.
        protected bool Initializing
        {
            get
            {
                return this.mInitializing;
            }
        }

        /// <summary>
        /// Führt Vorgänge durch, die vor der Verwendung dieses Steuerelements erforderlich sind.
        /// </summary>
        public void BeginInit()
        {
            // Suspends range checks until EndInit, letting Value be set before Minimum and
            // Maximum.
            mInitializing = true;
        }

        /// <summary>
        /// Beendet die Initialisierung dieses Steuerelements und ermöglicht es, dass die Konstruktionsmethode ausgeführt wird.
        /// </summary>
        public void EndInit()
        {
            mInitializing = false;
            // Applies the deferred range check by clamping a value set during initialization.
            ConstrainValue();
        }


        //
        // Zusammenfassung:
        //     Occurs when the control is first initialized.
        public event EventHandler Initialized;

        /// <summary>
        /// Ruft einen Wert ab, der angibt, ob die Initialisierung des Steuerelements abgeschlossen wurde.
        /// </summary>
        /// <returns>true, wenn die Initialisierung des Steuerelements abgeschlossen wurde, andernfalls false.</returns>
        public bool IsInitialized
        {
            get { return mIsInitialized; }
        }

        /// <summary>
        /// Verursacht das Ereignis <see cref="E:System.Windows.Forms.ISupportInitializeNotification.Initialized"/>.
        /// </summary>
        /// <param name="e">Eine <see cref="T:System.EventArgs"/>, die die Ereignisdaten enthält.</param>
        protected virtual void OnInitialized(EventArgs e)
        {
            // The flag is set before handlers run, so handlers see IsInitialized as true.
            mIsInitialized = true;
            Initialized?.Invoke(this, e);
        }
    }
}
