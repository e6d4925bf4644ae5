/*
 * Shows a numeric value as a row of seven-segment digits, with a sign cell in front and a decimal
 * comma, in a panel whose background can flash an alarm color. Property setters store state, set
 * Dirty and invalidate PanelContent. ControlPaint then rebuilds an off-screen bitmap through
 * DrawValue only while Dirty is set, and stretches that bitmap over the panel. DrawValue formats
 * the value into a fixed-width digit string and draws each digit with DrawZero through DrawNine,
 * which fill or outline cached GraphicsPaths laid out in a fixed glyph coordinate system. SetAlarm
 * compares the value with the high and low limits and starts or stops a WinForms timer whose ticks
 * toggle TempBackColor, the color ControlPaint clears the panel with. ResizeControl ties the
 * control's height to its width divided by the digit count.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Represents a seven segment display.
    /// </summary>
    [Serializable()]
    [Designer(typeof(ControlDesigner))]
    public class SevenSegmentDisplay : HeaderedRaceConControl
    {
        #region Constants
        /// <summary>
        /// Size of the digit in pixels.
        /// </summary>
        private const uint DigitSize = 3;
        #endregion

        #region Variables
        /// <summary>
        /// Number of digits.
        /// </summary>
        private uint mNumberOfSegments = 9;
        /// <summary>
        /// Brush for lit segments and for the lit sign and comma; the ActiveColor setter disposes
        /// and replaces it, and Dispose releases it.
        /// </summary>
        [NonSerialized]
        private Brush mActiveBrush;
        /// <summary>
        /// Brush for unlit segments and for the unlit sign and comma, kept in step with
        /// mInactiveColor by the InactiveColor setter.
        /// </summary>
        [NonSerialized]
        private Brush mInactiveBrush;
        /// <summary>
        /// Color of inactive segment.
        /// </summary>
        private Color mInactiveColor = Color.LavenderBlush;
        /// <summary>
        /// Color of active segment.
        /// </summary>
        private Color mActiveColor = Color.Black;
        /// <summary>
        /// Extra horizontal units between digit cells. Each unit widens every digit cell of the
        /// bitmap by DigitSize pixels, so the default of 1 gives cells of 3 * (15 + 1) = 48 pixels.
        /// </summary>
        private uint mSpacing = 1;
        /// <summary>
        /// Cached glyph paths. SegmentA through SegmentG, Plus, Minus and Comma each reset and
        /// rebuild their own path on every call and return the same object, so a returned path
        /// stays valid only until that accessor runs again.
        /// </summary>
        [NonSerialized]
        private GraphicsPath segmentA;
        [NonSerialized]
        private GraphicsPath segmentB;
        [NonSerialized]
        private GraphicsPath segmentC;
        [NonSerialized]
        private GraphicsPath segmentD;
        [NonSerialized]
        private GraphicsPath segmentE;
        [NonSerialized]
        private GraphicsPath segmentF;
        [NonSerialized]
        private GraphicsPath segmentG;
        /// <summary>
        /// Plus, minus and comma paths belong to the sign cell and the decimal separator rather
        /// than to the seven digit segments.
        /// </summary>
        [NonSerialized]
        private GraphicsPath segmentPlus;
        [NonSerialized]
        private GraphicsPath segmentMinus;
        [NonSerialized]
        private GraphicsPath segmentComma;
        /// <summary>
        /// Temporary background color of panel.
        /// </summary>
        private Color? TempBackColor = null;
        /// <summary>
        /// Alarm timer for blinking background color of panel.
        /// </summary>
        [NonSerialized]
        private System.Windows.Forms.Timer AlarmTimer;
        /// <summary>
        /// Determines whether is alarm running.
        /// </summary>
        [NonSerialized]
        private bool AlarmRunning = false;
        /// <summary>
        /// Alarm high limit active or low limit active.
        /// </summary>
        private bool IsAlarmHigh;
        /// <summary>
        /// Occurs when the alarm limits are exceeded or falled below.
        /// </summary>
        public event EventHandler<LimitEventArgs> AlarmCalling;
        /// <summary>
        /// Set by every setter whose change alters the image. ControlPaint rebuilds ImageValue
        /// through DrawValue while it is set and clears it after drawing, so repaints with no
        /// change reuse the cached bitmap.
        /// </summary>
        private bool Dirty = false;
        /// <summary>
        /// Image of value.
        /// </summary>
        private Image ImageValue = null;

        /// <summary>
        /// Value.
        /// </summary>
        private double mValue;
        /// <summary>
        /// Drawing mode of active segments.
        /// </summary>
        private SegmentDrawingMode mActiveDrawingMode = SegmentDrawingMode.Fill;
        /// <summary>
        /// Drawing mode of inactive segments.
        /// </summary>
        private SegmentDrawingMode mInactiveDrawingMode = SegmentDrawingMode.Fill;

        /// <summary>
        /// Low value of alarm.
        /// </summary>
        private double mAlarmLow = double.NaN;
        /// <summary>
        /// Low alarm enabled.
        /// </summary>
        private bool mAlarmLowEnabled = true;
        /// <summary>
        /// Low color of alarm.
        /// </summary>
        private Color mAlarmLowColor = Color.Orange;
        /// <summary>
        /// High value of alarm.
        /// </summary>
        private double mAlarmHigh = double.NaN;
        /// <summary>
        /// High alarm enabled.
        /// </summary>
        private bool mAlarmHighEnabled = true;
        /// <summary>
        /// High color of alarm.
        /// </summary>
        private Color mAlarmHighColor = Color.Red;
        /// <summary>
        /// Number of decimal places.
        /// </summary>
        private byte mDecimalPlaces = 2;

        /// <summary>
        /// Alarm blinking.
        /// </summary>
        private bool mAlarmBlinking = false;

        /// <summary>
        /// Drawing mode.
        /// </summary>
        private DrawingModes mDrawingMode = DrawingModes.HighQuality;
        #endregion

        #region Properties

        /// <summary>
        /// Size of the control
        /// </summary>
        protected override Size DefaultSize => new Size(322, 64);

        /// <summary>
        /// Gets the selection rules of the control.
        /// </summary>
        public override SelectionRules SelectionRules
        {
            // Adds SelectionRulesExtensions.OnlyEdgesSizeable to the rules the base control
            // reports; the bitwise OR keeps every base flag.
            get
            {
                SelectionRules rules = base.SelectionRules;
                rules |= SelectionRulesExtensions.OnlyEdgesSizeable;
                return rules;
            }
        }

        /// <summary>
        /// These attributes hide the inherited Panel from the property grid, from designer code
        /// serialization and from editor completion; the getter still returns the base panel.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Panel Panel => base.Panel;

        /// <summary>
        /// Gets or sets the number of segments.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the number of segments.")]
        [DefaultValue(typeof(uint), "9")]
        public uint NumberOfSegments
        {
            get { return mNumberOfSegments; }
            // Values below 1 become 1, so there is always at least one digit cell and the unsigned
            // subtraction mNumberOfSegments - 1 below cannot wrap around.
            set
            {
                if (value < 1)
                {
                    value = 1;
                }

                // Assigning the current value returns without notifications, resize or redraw.
                if (mNumberOfSegments != value)
                {
                    OnPropertyChanging(nameof(NumberOfSegments));
                    mNumberOfSegments = value;
                    // DecimalPlaces must stay below the digit count so that at least one integer
                    // digit remains. Going through the property rather than the field raises its
                    // own change notifications. Example: shrinking from 9 to 2 segments with 2
                    // decimals sets DecimalPlaces to 1.
                    if (mDecimalPlaces >= mNumberOfSegments)
                    {
                        DecimalPlaces = (byte)(mNumberOfSegments - 1);
                    }

                    // Height follows width divided by the digit count, so adding digits makes the
                    // control flatter.
                    ResizeControl();
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(NumberOfSegments));
                }
            }
        }

        /// <summary>
        /// Gets or sets the actual value.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the actual value.")]
        [DefaultValue(typeof(double), "0")]
        public double Value
        {
            get { return mValue; }
            // Writes are dropped while MeasurementStateType is anything other than Valid or
            // Offline. In that case the display keeps the last accepted value and the alarm state
            // is not re-evaluated.
            set
            {
                // Errorhandling
                if (MeasurementStateType != MeasurementStateTypes.Valid && MeasurementStateType != MeasurementStateTypes.Offline)
                    return;

                // NaN and infinities are shown as 0. This also keeps the equality test below
                // meaningful, since NaN never equals itself.
                if (double.IsNaN(value) || double.IsInfinity(value))
                {
                    value = 0;
                }

                if (mValue != value)
                {
                    OnPropertyChanging(nameof(Value));
                    mValue = value;
                    Dirty = true;
                    PanelContent.Invalidate();
                    // Passing true lets SetAlarm raise AlarmCalling. That happens on every
                    // accepted change that lands beyond a limit, not only when a limit is first
                    // crossed.
                    SetAlarm(true);
                    OnPropertyChanged(nameof(Value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the inactive segment color.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the inactive segment color.")]
        [DefaultValue(typeof(Color), "LavenderBlush")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color InactiveColor
        {
            get { return mInactiveColor; }
            set
            {
                if (mInactiveColor != value)
                {
                    OnPropertyChanging(nameof(InactiveColor));
                    mInactiveColor = value;
                    // The old brush is released before it is replaced, because every Draw method
                    // reads mInactiveBrush directly. The new brush is used on the next DrawValue,
                    // which Dirty forces.
                    mInactiveBrush.Dispose();
                    mInactiveBrush = new SolidBrush(mInactiveColor);
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(InactiveColor));
                }
            }
        }

        /// <summary>
        /// Gets or sets the active segment color of the counter.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the active segment color of the counter.")]
        [DefaultValue(typeof(Color), "Black")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Color ActiveColor
        {
            get { return mActiveColor; }
            set
            {
                if (mActiveColor != value)
                {
                    OnPropertyChanging(nameof(ActiveColor));
                    mActiveColor = value;
                    // Same pattern as InactiveColor: the replacement brush is picked up by every
                    // lit segment, the lit sign and the lit comma on the rebuild that Dirty
                    // triggers.
                    mActiveBrush.Dispose();
                    mActiveBrush = new SolidBrush(mActiveColor);
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(ActiveColor));
                }
            }
        }

        /// <summary>
        /// Gets or sets the drawing mode of the active segments.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the drawing mode of the active segments.")]
        [DefaultValue(typeof(SegmentDrawingMode), "Fill")]
        public SegmentDrawingMode ActiveDrawingMode
        {
            get { return mActiveDrawingMode; }
            set
            {
                if (mActiveDrawingMode != value)
                {
                    OnPropertyChanging(nameof(ActiveDrawingMode));
                    mActiveDrawingMode = value;
                    // Drawing modes only affect how DrawValue renders, so the cached bitmap is
                    // marked stale and the panel is repainted.
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(ActiveDrawingMode));
                }
            }
        }

        /// <summary>
        /// Gets or sets the drawing mode of the inactive segments.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the drawing mode of the inactive segments.")]
        [DefaultValue(typeof(SegmentDrawingMode), "Fill")]
        public SegmentDrawingMode InactiveDrawingMode
        {
            get { return mInactiveDrawingMode; }
            set
            {
                if (mInactiveDrawingMode != value)
                {
                    OnPropertyChanging(nameof(InactiveDrawingMode));
                    mInactiveDrawingMode = value;
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(InactiveDrawingMode));
                }
            }
        }

        /// <summary>
        /// Gets or sets the spacing between each digit and the adjacent one.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the spacing between each digit and the adjacent one.")]
        [DefaultValue(typeof(uint), "1")]
        public uint Spacing
        {
            get { return mSpacing; }
            set
            {
                if (mSpacing != value)
                {
                    OnPropertyChanging(nameof(Spacing));
                    // Spacing changes the bitmap width in DrawValue to 3 * (15 + spacing) pixels
                    // per cell. ResizeControl and Dirty then make the next paint rebuild the
                    // bitmap.
                    mSpacing = value;
                    ResizeControl();
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(Spacing));
                }
            }
        }

        /// <summary>
        /// Gets or sets the low value of alarm (soft-limit).
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the low value of alarm (soft-limit).")]
        public double AlarmLow
        {
            get { return mAlarmLow; }
            set
            {
                // Limits default to NaN, and every comparison with NaN is false, so a limit left
                // at NaN never triggers its alarm in SetAlarm.
                if (mAlarmLow != value)
                {
                    OnPropertyChanging(nameof(AlarmLow));
                    mAlarmLow = value;
                    // Passing false re-evaluates the alarm against the current value without
                    // raising AlarmCalling, so changing a limit can start or stop the flashing
                    // silently.
                    SetAlarm(false);
                    OnPropertyChanged(nameof(AlarmLow));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the low alarm is enabled (soft-limit).
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the low alarm is enabled (soft-limit).")]
        [DefaultValue(true)]
        public bool AlarmLowEnabled
        {
            get { return mAlarmLowEnabled; }
            set
            {
                if (mAlarmLowEnabled != value)
                {
                    OnPropertyChanging(nameof(AlarmLowEnabled));
                    mAlarmLowEnabled = value;
                    // Disabling a limit here stops an alarm it caused at once, unless the other
                    // limit is also exceeded.
                    SetAlarm(false);
                    OnPropertyChanged(nameof(AlarmLowEnabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets the low color of alarm.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the low color of alarm.")]
        [DefaultValue(typeof(Color), "Orange")]
        public Color AlarmLowColor
        {
            get { return mAlarmLowColor; }
            set
            {
                if (mAlarmLowColor != value)
                {
                    OnPropertyChanging(nameof(AlarmLowColor));
                    mAlarmLowColor = value;
                    // Re-evaluating here lets a running alarm timer pick up the new color on its
                    // next tick, because the tick handler reads the color fields each time.
                    SetAlarm(false);
                    OnPropertyChanged(nameof(AlarmLowColor));
                }
            }
        }

        /// <summary>
        /// Gets or sets the high value of alarm (soft-limit).
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the high value of alarm (soft-limit).")]
        public double AlarmHigh
        {
            get { return mAlarmHigh; }
            set
            {
                if (mAlarmHigh != value)
                {
                    OnPropertyChanging(nameof(AlarmHigh));
                    mAlarmHigh = value;
                    SetAlarm(false);
                    // The high check in SetAlarm runs first, so when both limits are exceeded at
                    // once (possible only with low above high) the high alarm wins.
                    OnPropertyChanged(nameof(AlarmHigh));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the high alarm is enabled (soft-limit).
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the high alarm is enabled (soft-limit).")]
        [DefaultValue(true)]
        public bool AlarmHighEnabled
        {
            get { return mAlarmHighEnabled; }
            set
            {
                if (mAlarmHighEnabled != value)
                {
                    OnPropertyChanging(nameof(AlarmHighEnabled));
                    mAlarmHighEnabled = value;
                    SetAlarm(false);
                    OnPropertyChanged(nameof(AlarmHighEnabled));
                }
            }
        }

        /// <summary>
        /// Gets or sets the high color of alarm.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the high color of alarm.")]
        [DefaultValue(typeof(Color), "Red")]
        public Color AlarmHighColor
        {
            get { return mAlarmHighColor; }
            set
            {
                if (mAlarmHighColor != value)
                {
                    OnPropertyChanging(nameof(AlarmHighColor));
                    mAlarmHighColor = value;
                    SetAlarm(false);
                    OnPropertyChanged(nameof(AlarmHighColor));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the alarm is blinking.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the alarm is blinking.")]
        [DefaultValue(false)]
        public bool AlarmBlinking
        {
            get { return mAlarmBlinking; }
            set
            {
                if (mAlarmBlinking != value)
                {
                    OnPropertyChanging(nameof(AlarmBlinking));
                    mAlarmBlinking = value;
                    // While an alarm is active, turning blinking on makes StartAlarm restart a
                    // timer that a steady alarm had disabled. Turning blinking off lets the next
                    // tick settle on a steady alarm color.
                    SetAlarm(false);
                    OnPropertyChanged(nameof(AlarmBlinking));
                }
            }
        }

        /// <summary>
        /// Gets or sets the background color of the header.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        public override Color PanelBackColor
        {
            get { return base.PanelBackColor; }
            // Storing the value in TempBackColor makes ControlPaint clear the panel with it as
            // well. StopAlarm later sets TempBackColor back to null, and during an alarm the tick
            // handler overwrites it.
            set
            {
                // Keep changed background color
                if (base.PanelBackColor != value)
                {
                    base.PanelBackColor = value;
                    TempBackColor = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of decimal places.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the number of decimal places.")]
        public byte DecimalPlaces
        {
            get { return mDecimalPlaces; }
            set
            {
                // Clamped to one less than the digit count so that at least one integer digit
                // remains; with 3 segments, a request for 5 becomes 2.
                if (value >= mNumberOfSegments)
                {
                    value = (byte)(mNumberOfSegments - 1);
                }

                if (mDecimalPlaces != value)
                {
                    OnPropertyChanging(nameof(DecimalPlaces));
                    mDecimalPlaces = value;
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(DecimalPlaces));
                }
            }
        }

        /// <summary>
        /// Gets or sets the drawing mode.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets the drawing mode.")]
        [DefaultValue(DrawingModes.HighQuality)]
        public DrawingModes DrawingMode
        {
            get { return mDrawingMode; }
            set
            {
                if (mDrawingMode != value)
                {
                    OnPropertyChanging(nameof(DrawingMode));
                    // DrawValue reads this only to pick the SmoothingMode of its Graphics.
                    mDrawingMode = value;
                    Dirty = true;
                    PanelContent.Invalidate();
                    OnPropertyChanged(nameof(DrawingMode));
                }
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SevenSegmentDisplay"/> class.
        /// </summary>
        public SevenSegmentDisplay() : base(false)
        {
            // Runs the overridden PanelBackColor setter, which also records the color in
            // TempBackColor when it differs from the base value.
            this.PanelBackColor = Color.White;
            // The menu receives this instance; Dispose disposes it and clears the property.
            this.ContextMenuStrip = new SevenSegmentDisplayContextMenuStrip(this);

            // The paths are created once here and rebuilt in place by their accessors on each
            // draw, so drawing allocates no new path objects.
            segmentA = new GraphicsPath();
            segmentB = new GraphicsPath();
            segmentC = new GraphicsPath();
            segmentD = new GraphicsPath();
            segmentE = new GraphicsPath();
            segmentF = new GraphicsPath();
            segmentG = new GraphicsPath();
            segmentPlus = new GraphicsPath();
            segmentMinus = new GraphicsPath();
            segmentComma = new GraphicsPath();

            // Both brushes must exist before any color change, because the color setters dispose
            // the current brush before creating the next one.
            mActiveBrush = new SolidBrush(mActiveColor);
            mInactiveBrush = new SolidBrush(mInactiveColor);

            // Painting happens on the inner PanelContent rather than on the control itself;
            // Dispose removes this handler.
            PanelContent.Paint += new PaintEventHandler(ControlPaint);

            ForwardMouseEvents(PanelContent);
        }
        #endregion

        #region Destructor
        /// <summary>
        /// Releases the unmanaged resources used by the System.Windows.Forms.Control and
        /// its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only
        /// unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true; base.Dispose runs in
            // both cases.
            if (disposing)
            {
                this.ContextMenuStrip?.Dispose();
                this.ContextMenuStrip = null;

                if (PanelContent != null)
                {
                    // A new delegate over the same method and target compares equal to the one
                    // added in the constructor, so this removes that handler.
                    PanelContent.Paint -= new PaintEventHandler(ControlPaint);
                    BlockMouseEvents(PanelContent);
                }

                ImageValue?.Dispose();

                // The brushes and cached paths are owned by this control alone, so they are
                // released together with the cached bitmap.
                mActiveBrush?.Dispose();
                mInactiveBrush?.Dispose();

                segmentA?.Dispose();
                segmentB?.Dispose();
                segmentC?.Dispose();
                segmentD?.Dispose();
                segmentE?.Dispose();
                segmentF?.Dispose();
                segmentG?.Dispose();
                segmentMinus?.Dispose();
                segmentPlus?.Dispose();
                segmentComma?.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Checks the high limit first and then the low limit; IsAlarmHigh tells the tick handler
        /// which color to flash. Example with high 100 and low 10: value 105 starts a high alarm,
        /// 50 stops it, and 5 starts a low alarm. With sendEvent true, LimitEventArgs carries the
        /// value plus true for high or false for low.
        /// </summary>
        private void SetAlarm(bool sendEvent)
        {
            if (mAlarmHighEnabled && mValue > mAlarmHigh)
            {
                IsAlarmHigh = true;
                StartAlarm();

                if (sendEvent)
                {
                    OnAlarmCalling(new LimitEventArgs(mValue, true));
                }
            }
            else if (mAlarmLowEnabled && mValue < mAlarmLow)
            {
                IsAlarmHigh = false;
                StartAlarm();

                if (sendEvent)
                {
                    OnAlarmCalling(new LimitEventArgs(mValue, false));
                }
            }
            else
            {
                // Neither limit applies, including when both are NaN or disabled, so any flashing
                // ends and the background returns to normal.
                StopAlarm();
            }
        }

        /// <summary>
        /// Creates the timer on first use. The 1 ms interval makes the first tick follow almost at
        /// once, and the tick handler then switches to 250 ms.
        /// </summary>
        private void StartAlarm()
        {
            if (AlarmTimer == null)
            {
                AlarmTimer = new System.Windows.Forms.Timer();
                AlarmTimer.Interval = 1;
                AlarmTimer.Tick += new EventHandler(AlarmTimer_Tick);
            }

            // Starts the timer when no alarm was running, or when a steady alarm had disabled it.
            // A timer that is already ticking is left alone, so repeated values beyond a limit do
            // not reset the blink rhythm.
            if (AlarmRunning == false || AlarmTimer.Enabled == false)
            {
                AlarmTimer.Start();
            }

            AlarmRunning = true;
        }

        /// <summary>
        /// Stopping the timer and clearing TempBackColor returns painting to the panel's own
        /// background, and the invalidate shows the change at once. The null-conditional call also
        /// covers the case where no alarm was ever started.
        /// </summary>
        private void StopAlarm()
        {
            AlarmTimer?.Stop();

            TempBackColor = null;
            PanelContent.Invalidate();

            AlarmRunning = false;
        }

        /// <summary>
        /// Each tick toggles TempBackColor between the current alarm color and null, which
        /// ControlPaint turns into alternating clears. Reading IsAlarmHigh on every tick lets a
        /// switch between high and low alarms change the color without a restart.
        /// </summary>
        private void AlarmTimer_Tick(object sender, EventArgs e)
        {
            Color c = mAlarmHighColor;
            if (!IsAlarmHigh)
            {
                c = mAlarmLowColor;
            }

            if (TempBackColor.HasValue == false)
            {
                TempBackColor = c;
            }
            else
            {
                TempBackColor = null;
            }

            // After the immediate first tick, ticks come every 250 ms, so one full blink cycle
            // (color, then none) lasts 500 ms.
            if (AlarmTimer.Interval == 1)
            {
                AlarmTimer.Interval = 250;
            }

            // Without blinking, the first tick disables the timer and fixes the alarm color. The
            // interval goes back to 1 so that a later StartAlarm shows the color again at once.
            if (mAlarmBlinking == false)
            {
                AlarmTimer.Enabled = false;
                AlarmTimer.Interval = 1;
                TempBackColor = c;
            }

            PanelContent.Invalidate();
        }
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Overrides the OnLoad event of class System.Windows.Forms.Control.
        /// </summary>
        /// <param name="e">
        /// An EventArgs that contains the event data.
        /// </param>
        protected override void OnLoad(EventArgs e)
        {
            // Sizes the control once it is loaded, so the height matches the width and digit count
            // set in the designer.
            base.OnLoad(e);
            ResizeControl();
        }

        /// <summary>
        /// Overrides the OnFontChanged event of class System.Windows.Forms.Control.
        /// </summary>
        /// <param name="e">
        /// An EventArgs that contains the event data.
        /// </param>
        protected override void OnFontChanged(EventArgs e)
        {
            // Recomputes the height, which includes PanelTitle.Height, and marks the bitmap stale.
            base.OnFontChanged(e);
            ResizeControl();
        }

        /// <summary>
        /// Overrides the OnResize event of class System.Windows.Forms.Control.
        /// </summary>
        /// <param name="e">
        /// An EventArgs that contains the event data.
        /// </param>
        protected override void OnResize(EventArgs e)
        {
            // Setting Height inside ResizeControl can raise OnResize again; the width is
            // unchanged, so the second pass computes the same height.
            base.OnResize(e);
            ResizeControl();
        }

        /// <summary>
        /// Ends the update operation, which was started by BeginUpdate.
        /// </summary>
        public override void EndUpdate()
        {
            base.EndUpdate();
            // ControlPaint returns early while Updating is true, so this repaints whatever was
            // skipped during the update.
            PanelContent.Invalidate();
        }

        public override void Refresh()
        {
            // Forces DrawValue on the next paint, so an explicit Refresh also rebuilds the cached
            // bitmap.
            Dirty = true;
            base.Refresh();
        }

        /// <summary>
        /// Raises the AlarmCalling event.
        /// </summary>
        private void OnAlarmCalling(LimitEventArgs e)
        {
            // Handlers run synchronously inside the Value setter whose change triggered SetAlarm.
            AlarmCalling?.Invoke(this, e);
        }
        #endregion

        /// <summary>
        /// Rebuilds ImageValue from scratch: the sign cell at the left, followed by one cell per
        /// digit. Each cell is drawn in glyph coordinates, where a digit spans x 0 to 33 and y 0 to
        /// 63 and the comma reaches x 42. The image is later stretched over the panel, so its pixel
        /// size sets only proportions and resolution.
        /// </summary>
        private void DrawValue()
        {
            ImageValue?.Dispose();
            // With the defaults of 9 digits and spacing 1, the bitmap is 3 * 16 * 10 = 480 by 66
            // pixels; the + 1 reserves the sign cell. The height of 66 is the glyph height of 63
            // plus the 3-pixel vertical offset each digit is drawn with.
            ImageValue = new Bitmap(3 * (15 + (int)mSpacing) * ((int)mNumberOfSegments + 1), 66);
            
            Graphics gr = Graphics.FromImage(ImageValue);
            // Only HighQuality and HighSpeed set SmoothingMode; any other DrawingModes value
            // leaves the Graphics default.
            switch (mDrawingMode)
            {
                case DrawingModes.HighQuality:
                    gr.SmoothingMode = SmoothingMode.HighQuality;
                    break;
                case DrawingModes.HighSpeed:
                    gr.SmoothingMode = SmoothingMode.HighSpeed;
                    break;
            }
            
            gr.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            gr.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // True for negative values. Only the magnitude is formatted below, and the sign
            // appears only through DrawSign.
            bool SignPlus = mValue < 0;
            double dValue = mValue;

            if (SignPlus)
            {
                dValue *= -1;
            }

            // Builds a string of exactly mNumberOfSegments digits. The integer part is left-padded
            // to (segments - decimals) digits and then right-padded with zeros to the full width.
            // Example: with 9 segments, 2 decimals and 12.34, "12" becomes "0000012" and then
            // "000001200". An integer part longer than (segments - decimals) digits is shown as
            // all nines.
            int iIntegerDigits = (int)mNumberOfSegments - mDecimalPlaces;
            // F0 on the truncated magnitude gives plain digits with no fraction, so 12.34 becomes
            // "12".
            string sInteger = Math.Truncate(dValue).ToString("F0", System.Globalization.NumberFormatInfo.CurrentInfo);
            // With 9 segments and 2 decimals there are 7 integer cells, so 12345678 (8 digits)
            // overflows and the whole display becomes "999999999".
            bool isOverflow = sInteger.Length > iIntegerDigits;
            if (isOverflow)
            {
                sInteger = new string('9', iIntegerDigits);
            }
            string sValue = sInteger.PadLeft(iIntegerDigits, '0').PadRight((int)mNumberOfSegments, '0');
            if (mDecimalPlaces > 0)
            {
                // The decimal text comes from StringConversion.ToDecimal on the fractional part,
                // and Substring(2) drops its first two characters. In the 12.34 example, when that
                // text is "34", inserting it at index 7 of "000001200" gives "00000123400".
                string sDecimal = isOverflow ? new string('9', mDecimalPlaces) : (StringConversion.ToDecimal(dValue - Math.Truncate(dValue), (int)mDecimalPlaces)).Substring(2);
                sValue = sValue.Insert(sValue.Length - sDecimal.Length, sDecimal);
                // Cutting the last mDecimalPlaces characters restores the full width:
                // "00000123400" minus two characters is "000001234", one character per digit cell.
                sValue = sValue.Substring(0, sValue.Length - mDecimalPlaces);
            }

            // Starts from an identity transform so the sign cell is drawn at the image's left
            // edge, before any digit offset.
            gr.ResetTransform();
            // The plus is lit for zero and positive values, the minus for negative ones.
            if (SignPlus == false)
            {
                DrawSign(gr, true);
            }
            else
            {
                DrawSign(gr, false);
            }

            bool isCommaActiv = false;
            // Digit i is drawn left to right and reads character i - 1 of sValue, so the first
            // character lands in the first cell after the sign.
            for (int i = 1; i <= mNumberOfSegments; i++)
            {
                // The comma after the last integer digit lights up. With 9 segments and 2 decimals
                // that is digit 7; with 0 decimals it is the last digit.
                isCommaActiv = i == (mNumberOfSegments - mDecimalPlaces);

                // Moves one cell (3 * (15 + spacing), 48 px by default) plus 3 px right and down.
                // The undo after drawing removes only the 3 px, so cells accumulate and digit i
                // starts at x = 48 * i + 3 by default.
                gr.TranslateTransform(DigitSize + DigitSize * (15 + mSpacing), DigitSize);

                // Each character of sValue is parsed on its own and picks one glyph below; in
                // every case the comma is drawn first, then the digit.
                int iValue = int.Parse(sValue.Substring(i - 1, 1), System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                switch (iValue)
                {
                    case 0:
                        DrawComma(gr, isCommaActiv);
                        DrawZero(gr);
                        break;
                    case 1:
                        DrawComma(gr, isCommaActiv);
                        DrawOne(gr);
                        break;
                    case 2:
                        DrawComma(gr, isCommaActiv);
                        DrawTwo(gr);
                        break;
                    case 3:
                        DrawComma(gr, isCommaActiv);
                        DrawThree(gr);
                        break;
                    case 4:
                        DrawComma(gr, isCommaActiv);
                        DrawFour(gr);
                        break;
                    case 5:
                        DrawComma(gr, isCommaActiv);
                        DrawFive(gr);
                        break;
                    case 6:
                        DrawComma(gr, isCommaActiv);
                        DrawSix(gr);
                        break;
                    case 7:
                        DrawComma(gr, isCommaActiv);
                        DrawSeven(gr);
                        break;
                    case 8:
                        DrawComma(gr, isCommaActiv);
                        DrawEight(gr);
                        break;
                    case 9:
                        DrawComma(gr, isCommaActiv);
                        DrawNine(gr);
                        break;
                }

                // Removes only the 3-pixel inset, leaving the origin advanced by one full cell for
                // the next digit.
                gr.TranslateTransform(-DigitSize, -DigitSize);
            }

            gr.Dispose();
        }

        /// <summary>
        /// Here true means the plus is lit. The plus is built from a font glyph and the minus is a
        /// polygon, both inside the sign cell. Both are always filled, whatever the drawing modes,
        /// so the unlit sign still shows in the inactive color.
        /// </summary>
        private void DrawSign(Graphics gr, bool SignPlus)
        {
            if (SignPlus)
            {
                gr.FillPath(mActiveBrush, Plus());
                gr.FillPath(mInactiveBrush, Minus());
            }
            else
            {
                gr.FillPath(mInactiveBrush, Plus());
                gr.FillPath(mActiveBrush, Minus());
            }
        }

        /// <summary>
        /// Zero lights A to F and leaves the middle bar G unlit. Lit and unlit parts each follow
        /// their own drawing mode, so lit segments can be filled while unlit ones are outlined.
        /// </summary>
        private void DrawZero(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentE());
                    gr.FillPath(mActiveBrush, SegmentF());
                    break;
                case SegmentDrawingMode.Draw:
                    // Draw mode outlines each path with a Pen made from the same brush; the using
                    // block disposes the Pen after each call.
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentF());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }
        }

        /// <summary>
        /// One lights only the right-hand segments B and C; A, D, E, F and G are painted unlit.
        /// </summary>
        private void DrawOne(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentA());
                    gr.FillPath(mInactiveBrush, SegmentD());
                    gr.FillPath(mInactiveBrush, SegmentE());
                    gr.FillPath(mInactiveBrush, SegmentF());
                    gr.FillPath(mInactiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }
        }

        /// <summary>
        /// Two lights A, B, G, E and D in a zigzag; C and F are unlit.
        /// </summary>
        private void DrawTwo(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentE());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentC());
                    gr.FillPath(mInactiveBrush, SegmentF());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentF());
                    }
                    break;
            }
        }

        /// <summary>
        /// Three lights A, B, C, D and G; only the left-hand segments E and F are unlit.
        /// </summary>
        private void DrawThree(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentE());
                    gr.FillPath(mInactiveBrush, SegmentF());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentF());
                    }
                    break;
            }
        }

        /// <summary>
        /// Four lights B, C, F and G; the top, bottom and lower left segments (A, D, E) are unlit.
        /// </summary>
        private void DrawFour(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentF());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentA());
                    gr.FillPath(mInactiveBrush, SegmentE());
                    gr.FillPath(mInactiveBrush, SegmentD());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentD());
                    }
                    break;
            }
        }

        /// <summary>
        /// Five lights A, F, G, C and D; B and E are unlit.
        /// </summary>
        private void DrawFive(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentF());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentB());
                    gr.FillPath(mInactiveBrush, SegmentE());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentE());
                    }
                    break;
            }
        }

        /// <summary>
        /// Six lights every segment except the upper right B.
        /// </summary>
        private void DrawSix(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentE());
                    gr.FillPath(mActiveBrush, SegmentF());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentB());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentB());
                    }
                    break;
            }
        }

        /// <summary>
        /// Seven lights A, B and C; D, E, F and G are unlit.
        /// </summary>
        private void DrawSeven(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentD());
                    gr.FillPath(mInactiveBrush, SegmentE());
                    gr.FillPath(mInactiveBrush, SegmentF());
                    gr.FillPath(mInactiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }
        }

        /// <summary>
        /// Eight lights all seven segments, so there is no unlit part to paint.
        /// </summary>
        private void DrawEight(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentE());
                    gr.FillPath(mActiveBrush, SegmentF());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentE());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }
        }

        /// <summary>
        /// Nine lights every segment except the lower left E.
        /// </summary>
        private void DrawNine(Graphics gr)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mActiveBrush, SegmentA());
                    gr.FillPath(mActiveBrush, SegmentB());
                    gr.FillPath(mActiveBrush, SegmentC());
                    gr.FillPath(mActiveBrush, SegmentD());
                    gr.FillPath(mActiveBrush, SegmentF());
                    gr.FillPath(mActiveBrush, SegmentG());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mActiveBrush))
                    {
                        gr.DrawPath(pen, SegmentA());
                        gr.DrawPath(pen, SegmentB());
                        gr.DrawPath(pen, SegmentC());
                        gr.DrawPath(pen, SegmentD());
                        gr.DrawPath(pen, SegmentF());
                        gr.DrawPath(pen, SegmentG());
                    }
                    break;
            }

            switch (mInactiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    gr.FillPath(mInactiveBrush, SegmentE());
                    break;
                case SegmentDrawingMode.Draw:
                    using (Pen pen = new Pen(mInactiveBrush))
                    {
                        gr.DrawPath(pen, SegmentE());
                    }
                    break;
            }
        }

        /// <summary>
        /// The color depends on isCommaActiv. Both the lit and the unlit comma follow
        /// mActiveDrawingMode; mInactiveDrawingMode is not read here.
        /// </summary>
        private void DrawComma(Graphics gr, bool isCommaActiv)
        {
            switch (mActiveDrawingMode)
            {
                case SegmentDrawingMode.Fill:
                    if (isCommaActiv)
                        gr.FillPath(mActiveBrush, Comma());
                    else
                        gr.FillPath(mInactiveBrush, Comma());
                    break;
                case SegmentDrawingMode.Draw:
                    if (isCommaActiv)
                    {
                        using (Pen pen = new Pen(mActiveBrush))
                        {
                            gr.DrawPath(pen, Comma());
                        }
                    }
                    else
                    {
                        using (Pen pen = new Pen(mInactiveBrush))
                        {
                            gr.DrawPath(pen, Comma());
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the plus from the "+" character of the Microsoft Sans Serif family, at an em size
        /// of 33 with its origin at (3, 25); style 0 is Regular. The glyph's exact extent depends
        /// on the font's metrics.
        /// </summary>
        private GraphicsPath Plus()
        {
            segmentPlus.Reset();
            segmentPlus.AddString("+", new Font("Microsoft Sans Serif", 12.0f).FontFamily, 0, 33.0f, new PointF(3, 25), null);
            
            return segmentPlus;
        }

        /// <summary>
        /// The minus is a flat hexagon 18 px wide (x 9 to 27) and 6 px tall (y 55 to 61), with
        /// pointed ends at y 58.
        /// </summary>
        private GraphicsPath Minus()
        {
            segmentMinus.Reset();
            segmentMinus.AddPolygon(new PointF[]
               {new PointF(9, 58),
                new PointF(12, 55),
                new PointF(24, 55),
                new PointF(27, 58),
                new PointF(24, 61),
                new PointF(12, 61)
               });

            return segmentMinus;
        }

        /// <summary>
        /// The comma is a 6 by 6 square at x 36 to 42 and y 55.5 to 61.5. That places it right of
        /// the digit glyph, which ends at x 33, and near the glyph's bottom at y 63.
        /// </summary>
        private GraphicsPath Comma()
        {
            segmentComma.Reset();
            segmentComma.AddPolygon(new PointF[] { new PointF(36, 55.5f), new PointF(42, 55.5f), new PointF(42, 61.5f), new PointF(36, 61.5f) });

            return segmentComma;
        }

        /// <summary>
        /// Segment A is the top bar: a trapezoid running from x 3 to 30 along y 0 and narrowing to
        /// x 9 to 24 at y 6. The slanted ends leave room for the mitred tops of B and F.
        /// </summary>
        private GraphicsPath SegmentA()
        {
            segmentA.Reset();
            segmentA.AddPolygon(new PointF[]
                {new PointF(3, 0),
                new PointF(9, 6),
                new PointF(24, 6),
                new PointF(30, 0)
                });
            
            return segmentA;
        }

        /// <summary>
        /// Segment B is the upper right bar at x 27 to 33, spanning y 3 to 30; the 3 px gap before
        /// C starts at y 33 separates the two right-hand bars.
        /// </summary>
        private GraphicsPath SegmentB()
        {
            segmentB.Reset();
            segmentB.AddPolygon(new PointF[]
                {new PointF(33, 3),
                new PointF(27, 9),
                new PointF(27, 24),
                new PointF(33, 30)
                });
            
            return segmentB;
        }

        /// <summary>
        /// Segment C is the lower right bar, the same shape as B shifted down by 30 px to span y 33
        /// to 60.
        /// </summary>
        private GraphicsPath SegmentC()
        {
            segmentC.Reset();
            segmentC.AddPolygon(new PointF[]
                {new PointF(33, 33),
                new PointF(27, 39),
                new PointF(27, 54),
                new PointF(33, 60)
                });
            
            return segmentC;
        }

        /// <summary>
        /// Segment D is the bottom bar, A mirrored vertically: it is widest along y 63 and narrows
        /// toward y 57.
        /// </summary>
        private GraphicsPath SegmentD()
        {
            segmentD.Reset();
            segmentD.AddPolygon(new PointF[]
                {new PointF(3, 63),
                new PointF(9, 57),
                new PointF(24, 57),
                new PointF(30, 63)
                });
            
            return segmentD;
        }

        /// <summary>
        /// Segment E is the lower left bar at x 0 to 6, spanning y 33 to 60 and mirroring C across
        /// the glyph.
        /// </summary>
        private GraphicsPath SegmentE()
        {
            segmentE.Reset();
            segmentE.AddPolygon(new PointF[]
                {new PointF(0, 33),
                new PointF(6, 39),
                new PointF(6, 54),
                new PointF(0, 60)
                });
            
            return segmentE;
        }

        /// <summary>
        /// Segment F is the upper left bar at x 0 to 6, spanning y 3 to 30 and mirroring B.
        /// </summary>
        private GraphicsPath SegmentF()
        {
            segmentF.Reset();
            segmentF.AddPolygon(new PointF[]
                {new PointF(0, 3),
                new PointF(6, 9),
                new PointF(6, 24),
                new PointF(0, 30)
                });
            
            return segmentF;
        }

        /// <summary>
        /// Segment G is the middle bar: a hexagon from x 6 to 27, centered on y 31 and 6 px thick,
        /// whose pointed ends fit between the vertical bars.
        /// </summary>
        private GraphicsPath SegmentG()
        {
            segmentG.Reset();
            segmentG.AddPolygon(new PointF[]
                {new PointF(6, 31),
                new PointF(9, 28),
                new PointF(24, 28),
                new PointF(27, 31),
                new PointF(24, 34),
                new PointF(9, 34)
                });
            
            return segmentG;
        }

        /// <summary>
        /// Clears to TempBackColor when one is set, rebuilds the cached bitmap only when needed,
        /// and then draws it over the whole panel.
        /// </summary>
        private void ControlPaint(object sender, PaintEventArgs e)
        {
            // A panel with no area has nothing to draw into, so the handler returns before
            // touching the bitmap.
            if (PanelContent.Width <= 0 || PanelContent.Height <= 0)
                return;

            // Painting is skipped during an update; EndUpdate invalidates the panel afterwards so
            // the skipped paint happens.
            if (Updating == true)
                return;

            // TempBackColor holds either an alarm color or the stored PanelBackColor. When it is
            // null nothing is cleared here, and the panel's own background shows through the
            // bitmap's untouched, transparent pixels.
            if (TempBackColor.HasValue)
            {
                e.Graphics.Clear(TempBackColor.Value);
            }
        
            // Rebuilds on the first paint and whenever a setter, Refresh or ResizeControl has
            // marked the image stale.
            if (Dirty || ImageValue == null)
            {
                DrawValue();
            }

            if (ImageValue != null)
            {
                // The bitmap (480 by 66 by default) is scaled to the client rectangle, so the
                // glyphs stretch with the panel's aspect ratio.
                e.Graphics.DrawImage(ImageValue, PanelContent.ClientRectangle);
            }

            // Cleared only after drawing, so a paint that returned early above leaves the image
            // marked stale.
            Dirty = false;
        }

        /// <summary>
        /// Resizes the <see cref="SevenSegmentDisplay"/> control.
        /// </summary>
        private void ResizeControl()
        {
            // Integer division of the width by the digit count, plus the title height. Example:
            // width 322 with 9 digits gives 35 + PanelTitle.Height, so the content area keeps one
            // digit's width share as its height.
            this.Height = (int)(this.Width / mNumberOfSegments) + PanelTitle.Height;
            Dirty = true;
            PanelContent.Invalidate();
        }
    }
}
