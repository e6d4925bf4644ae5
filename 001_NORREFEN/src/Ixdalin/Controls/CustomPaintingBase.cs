using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Abstract base class for the custom painting controls. It's a user control
    /// with a transparent background to support the use of bitmap backgrounds
    /// in run mode.
    /// </summary>
    [Serializable]
    [Designer(typeof(ControlDesigner))]
    public abstract class CustomPaintingBase : DesignerUserControl, IRaceConControl, IControlDesigner, ISupportUpdate
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPaintingBase"/> class.
        /// </summary>
        protected CustomPaintingBase()
        {
            DoubleBuffered = true;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
        #endregion

        #region Private fields

        private bool HighlightLayer;
        private Color HighlightColor;
        private ContextMenuStrip HiddenContextMenuStrip;

        private MeasurementStateTypes mMeasurementStateType = MeasurementStateTypes.Valid;
        private Color mMissingDataSourceColor = Color.Red;
        private bool mSettingsVisible = true;
        private bool mUpdating = false;
        private bool mSelected = false;
        private bool mFocusVisible = true;
        private bool mContextMenuStripVisible = true;

        #endregion

        #region Catergory "UI Container" properties

        /// <summary>
        /// Gets or sets type of measurement state.
        /// </summary>
        [Category("UI Container"), Description("Gets or sets type of measurement state."), DefaultValue(typeof(MeasurementStateTypes), "Valid")]
        public MeasurementStateTypes MeasurementStateType
        {
            get { return mMeasurementStateType; }
            set
            {
                if (mMeasurementStateType != value)
                {
                    OnPropertyChanging("MeasurementStateType");
                    this.mMeasurementStateType = value;
                    // During a bulk update the repaint is deferred, because EndUpdate invalidates
                    // once at the end. The change events still fire immediately.
                    if (!mUpdating)
                    {
                        this.Invalidate();
                    }
                    OnPropertyChanged("MeasurementStateType");
                }
            }
        }

        /// <summary>
        /// Gets or sets color of missing data source effect.
        /// </summary>
        [Category("UI Container"), Description("Gets or sets color of missing data source effect."), DefaultValue(typeof(Color), "Red")]
        public Color MissingDataSourceColor
        {
            get { return mMissingDataSourceColor; }
            set
            {
                if (mMissingDataSourceColor != value)
                {
                    OnPropertyChanging("MissingDataSourceColor");
                    this.mMissingDataSourceColor = value;
                    if (!mUpdating)
                    {
                        this.Invalidate();
                    }
                    OnPropertyChanged("MissingDataSourceColor");
                }
            }
        }

        #endregion

        #region Category "UI Control" properties

        /// <summary>
        /// Gets or sets how the control will behave when its <see cref="P:System.Windows.Forms.Control.AutoSize" />
        /// property is enabled.
        /// </summary>
        [Browsable(false)]
        public new AutoSizeMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set { base.AutoSizeMode = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the menu items of the settings are visible
        /// to the user.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets a value indicating whether the menu items of the settings are visible to the user."), DefaultValue(true)]
        public bool SettingsVisible
        {
            get { return mSettingsVisible; }
            set
            {
                if (mSettingsVisible != value)
                {
                    // This property triggers no repaint; it affects only menu items, not what is
                    // drawn.
                    OnPropertyChanging("SettingsVisible");
                    this.mSettingsVisible = value;
                    OnPropertyChanged("SettingsVisible");
                }
            }
        }

        /// <summary>
        /// Indicates whether the control is to be updated.
        /// </summary>
        protected bool Updating
        {
            get { return mUpdating; }
        }

        #endregion

        #region Catergory "Focus" properties

        /// <summary>
        /// Gets or sets a value indicating whether the focus icon is visible when the
        /// control has input focus.
        /// </summary>
        [Category("UI Container"), Description("Gets or sets a value indicating whether the focus icon is visible when the control has input focus."), DefaultValue(true)]
        public bool FocusVisible
        {
            get { return mFocusVisible; }
            set
            {
                if (mFocusVisible != value)
                {
                    OnPropertyChanging("FocusVisible");
                    this.mFocusVisible = value;
                    if (!mUpdating)
                    {
                        this.Invalidate();
                    }
                    OnPropertyChanged("FocusVisible");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ContextMenuStrip ContextMenuStrip { get => base.ContextMenuStrip; set => base.ContextMenuStrip = value; }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="NORREFEN.Ixdalin.Controls.CustomPaintingBase.ContextMenuStrip"/> is visible.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the ContextMenuStrip is visible.")]
        [DefaultValue(true)]
        public bool ContextMenuStripVisible
        {
            get => mContextMenuStripVisible;
            set
            {
                if (mContextMenuStripVisible == value)
                    return;

                OnPropertyChanging(nameof(ContextMenuStripVisible));
                mContextMenuStripVisible = value;
                if (mContextMenuStripVisible)
                {
                    // Restores the menu parked when the property was turned off and clears the
                    // parking field so only one of the two fields ever holds it. If a menu was
                    // assigned while hidden, it is replaced here by the parked one, which may be
                    // null.
                    ContextMenuStrip = HiddenContextMenuStrip;
                    HiddenContextMenuStrip = null;
                }
                else
                {
                    // Parks the current menu before clearing it so that turning the property back
                    // on can restore the same instance. While hidden, the menu is kept only in
                    // this private field.
                    HiddenContextMenuStrip = ContextMenuStrip;
                    ContextMenuStrip = null;
                }
                OnPropertyChanged(nameof(ContextMenuStripVisible));
            }
        }

        #endregion

        #region Focus

        /// <summary>
        /// Occurs when the focus has changed in run mode.
        /// </summary>
        [Category("Focus"), Description("Occurs when the focus has changed in run mode.")]
        public event EventHandler FocusChanged;

        #endregion

        #region IRaceConControl Members

        /// <summary>
        /// Sets a value indicating whether the control has been selected.
        /// </summary>
        bool IRaceConControl.Selected
        {
            get { return mSelected; }
            set
            {
                if (mSelected != value)
                {
                    // Selection changes raise no property-change events, unlike the public
                    // properties above.
                    this.mSelected = value;
                    if (!mUpdating)
                    {
                        this.Invalidate();
                    }
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Brings focus control to front if it is a GroupControl otherwise it will 
        /// bring its parent GroupControl to front
        /// </summary>
        /// <param name="focusControl">Control to focus</param>
        /// <param name="sender">the sender</param>
        public override void FocusControl(Control focusControl, object sender)
        {
            if (focusControl is DescribedEditableBase)
            {
                // Only a DescribedEditableBase whose grandparent is a MeasurementList is
                // redirected. The list is then brought to front and passed on instead of the item,
                // so the whole list rather than the single entry moves to the top.
                if (focusControl.Parent?.Parent is MeasurementList measurment)
                    focusControl = measurment;
            }
            // Throws if focusControl is null, because the pattern checks above let null pass
            // through unchanged.
            focusControl.BringToFront();

            base.FocusControl(focusControl, sender);
        }

        /// <summary>
        /// Scales the control.
        /// </summary>
        /// <param name="factor">A coefficient at which scaling of control is performed.</param>
        /// <param name="specified">Specified bounds to be scaled.</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Scales the font by the vertical factor only, so the text follows height changes;
            // with a factor of 1.5, a 10-point font becomes whatever Helper.ScaleFont returns for
            // 10 and 1.5. This runs before base scaling so the bounds are scaled with the new font
            // already set.
            Font = Helper.ScaleFont(Font, factor.Height);

            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.Click event.
        /// </summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // set the input focus
            this.Focus();
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.Paint event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // While an update is in progress none of the overlays are drawn, even if Windows asks
            // for a paint; EndUpdate invalidates to bring them back. The size check skips drawing
            // when either dimension is zero.
            if (!mUpdating && this.Width > 0 && this.Height > 0)
            {
                // Order matters: the state marker is drawn first, the focus icon over it, and the
                // highlight last so that its colour covers everything beneath it.
                DrawMeasurementStateType(e);

                DrawSelected(e);

                DrawHighlightLayer(e);
            }
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Control.GotFocus"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            // Passes this control as sender on gaining focus and null on losing it, so handlers
            // can tell the two cases apart by the sender alone.
            OnFocusChanged(this, e);
        }

        /// <summary>
        /// Handles the <see cref="E:System.Windows.Forms.Control.LostFocus"/> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);

            OnFocusChanged(null, e);
        }

        #endregion

        #region Private methods

        private void DrawMeasurementStateType(PaintEventArgs e)
        {
            if (mMeasurementStateType == MeasurementStateTypes.Offline)
            {
                // Anchored to the top-right corner: x is the control width minus the icon width,
                // so a 200-pixel-wide control with a 16-pixel icon draws it at x = 184. The image
                // is drawn at its own size and is clipped when the control is narrower than the
                // icon.
                var rect = new Rectangle(this.Width - HeaderedRaceConControl.ResourceOffline.Width,
                    0,
                    HeaderedRaceConControl.ResourceOffline.Width, HeaderedRaceConControl.ResourceOffline.Height);

                e.Graphics.DrawImage(HeaderedRaceConControl.ResourceOffline, rect);
            }
            else if (mMeasurementStateType == MeasurementStateTypes.MissingDataSource)
            {
                // store current smoothing mode
                SmoothingMode previous = e.Graphics.SmoothingMode;
                // Anti-aliasing is switched on only for the hatch fill and the caller's mode is
                // put back afterwards, so later drawing in the same paint pass is not affected.
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

                // The transparent background lets the control's own drawing show between the hatch
                // lines.
                using (HatchBrush hatchBrush = new HatchBrush(HatchStyle.BackwardDiagonal, mMissingDataSourceColor, Color.Transparent))
                {
                    e.Graphics.FillRectangle(hatchBrush, this.ClientRectangle);
                }

                // restore previous smoothing mode
                e.Graphics.SmoothingMode = previous;
            }
        }

        private void DrawHighlightLayer(PaintEventArgs e)
        {
            if (HighlightLayer)
            {
                // The colour is used as given, so only a colour with alpha below 255 lets the
                // control underneath stay visible.
                using (Brush brush = new SolidBrush(HighlightColor))
                {
                    e.Graphics.FillRectangle(brush, this.ClientRectangle);
                }
            }
        }

        private void DrawSelected(PaintEventArgs e)
        {
            // The focus icon needs both the selection and FocusVisible; it is drawn at its own
            // size in the top-left corner.
            if (mSelected && mFocusVisible)
            {
                var rect = new Rectangle(0, 0,
                    HeaderedRaceConControl.ResourceFocus.Width,
                    HeaderedRaceConControl.ResourceFocus.Height);

                e.Graphics.DrawImage(HeaderedRaceConControl.ResourceFocus, rect);
            }
        }

        #endregion

        #region Private static methods

        /// <summary>
        /// Converts the specified System.Windows.Forms.HorizontalAlignment value to a
        /// System.Drawing.StringFormat instance.
        /// </summary>
        /// <param name="horizontalAlignment">The alignment setting to convert.</param>
        /// <returns>A StringFormat that represents the converted HorizontalAlignment.</returns>
        protected static StringFormat ToStringFormat(HorizontalAlignment horizontalAlignment)
        {
            // A new StringFormat is returned on each call, and the caller owns and must dispose
            // it.
            StringFormat stringFormat = new StringFormat();
            // Vertical centring is fixed for every horizontal alignment. Values outside the three
            // cases keep the StringFormat defaults.
            stringFormat.LineAlignment = StringAlignment.Center;

            switch (horizontalAlignment)
            {
                case HorizontalAlignment.Left:
                    stringFormat.Alignment = StringAlignment.Near;
                    break;
                case HorizontalAlignment.Center:
                    stringFormat.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Right:
                    stringFormat.Alignment = StringAlignment.Far;
                    break;
            }

            return stringFormat;
        }

        /// <summary>
        /// Converts the specified System.Drawing.ContentAlignment value to a
        /// System.Drawing.StringFormat instance.
        /// </summary>
        /// <param name="contentAlignment">The alignment setting to convert.</param>
        /// <returns>A StringFormat that represents the converted ContentAlignment.</returns>
        protected static StringFormat ToStringFormat(ContentAlignment contentAlignment)
        {
            StringFormat stringFormat = new StringFormat();

            // Unknown values leave both alignments at their defaults.
            switch (contentAlignment)
            {
                case ContentAlignment.TopLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.MiddleLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.BottomLeft:
                    stringFormat.Alignment = StringAlignment.Near;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomCenter:
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    stringFormat.Alignment = StringAlignment.Far;
                    stringFormat.LineAlignment = StringAlignment.Far;
                    break;
            }

            return stringFormat;
        }

        #endregion

        #region ISupportUpdate Members

        /// <summary>
        /// Begins the update.
        /// </summary>
        public virtual void BeginUpdate()
        {
            // No nesting count is kept: a single EndUpdate ends the update even after several
            // BeginUpdate calls.
            this.mUpdating = true;
        }

        /// <summary>
        /// Ends the update.
        /// </summary>
        public virtual void EndUpdate()
        {
            this.mUpdating = false;
            // A single invalidate covers every change made while the update was in progress.
            this.Invalidate();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Event raised when focus changed in RunMode only. 
        /// </summary>
        /// <param name="sender">The event sender. Displayed values for this parameter in the RunMode only.</param>
        /// <param name="e">Additional event parameters.</param>
        protected void OnFocusChanged(object sender, EventArgs e)
        {
            // The null check keeps this from throwing when no handler is attached.
            if (FocusChanged != null)
            {
                FocusChanged(sender, e);
            }
        }

        #endregion

        #region IRaceConControl Members

        /// <summary>
        /// Asks a control to highlight the hole client area and displays a transparent
        /// color on top of the control.
        /// </summary>
        /// <param name="color">Shows four optional colors as highlight overlay.</param>
        public virtual void ShowHighlightLayer(Color color)
        {
            // Repeated calls just replace the colour; one HideHighlightLayer clears it.
            this.HighlightColor = color;
            this.HighlightLayer = true;

            // Invalidates even during an update, although OnPaint skips the overlay until the
            // update ends.
            this.Invalidate();
        }

        /// <summary>
        /// Asks a control to stop highlighting the hole client area and revert to the
        /// normal display.
        /// </summary>
        public virtual void HideHighlightLayer()
        {
            this.HighlightLayer = false;

            this.Invalidate();
        }

        #endregion
    }
}
