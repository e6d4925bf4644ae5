/*
 * Provides an abstract UserControl base for design-surface controls that raises
 * INotifyPropertyChanging and INotifyPropertyChanged events for most inherited Control properties
 * and works with an IDesignSurface for selection, focus and zoom. Most re-declared property
 * setters compare the old and new values in CheckPropertyChanging, assign the base property, then
 * call CheckPropertyChanged; the two calls pass the property name and the changed flag through two
 * private fields. For properties whose setters skip the second call, the matching OnXxxChanged
 * override raises the Changed event instead. While a designer is attached, the control keeps its
 * unscaled bounds, and GetScaledBounds rebuilds its bounds from them using the designer's zoom
 * factor.
 */
using NORREFEN.Ixdalin.Designer;
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Implements IControlDesigner through the Designer, DesignBehaviorSettings, SelectionRules and
    /// SnapLines members, and INotifyPropertyChange through the explicit members at the end of the
    /// class.
    /// </summary>
    public abstract class DesignerUserControl : UserControl, IControlDesigner, INotifyPropertyChange
    {
        /// <summary>
        /// Property name stored by CheckPropertyChanging and read by the following
        /// CheckPropertyChanged; it is only meaningful between those two calls.
        /// </summary>
        private string ChangeCheckPropertyName;
        /// <summary>
        /// Result of the old-versus-new comparison in CheckPropertyChanging. When it is false,
        /// CheckPropertyChanged raises nothing, so setting a property to its current value produces
        /// no events.
        /// </summary>
        private bool IsPropertyChanged;
        /// <summary>
        /// Bounds at zoom factor 1, recorded by UpdateUnzoomedBounds and scaled by GetScaledBounds
        /// while a designer is attached. It stays Rectangle.Empty until a location or size change
        /// records it.
        /// </summary>
        private Rectangle UnzoomedBounds;
        #region User Control Emulation

        #region Properties (Hide)

        #region Accessibility

        public new string AccessibleDefaultActionDescription
        {
            get { return base.AccessibleDefaultActionDescription; }
            set
            {
                // Each wrapped setter follows three steps: compare and raise Changing, assign the
                // base property, then raise Changed if the value differed. Keep the steps in this
                // order with nothing between them, because the first and last calls communicate
                // through shared fields.
                CheckPropertyChanging("AccessibleDefaultActionDescription", base.AccessibleDefaultActionDescription, value);
                base.AccessibleDefaultActionDescription = value;
                CheckPropertyChanged();
            }
        }

        public new string AccessibleDescription
        {
            get { return base.AccessibleDescription; }
            set
            {
                CheckPropertyChanging("AccessibleDescription", base.AccessibleDescription, value);
                base.AccessibleDescription = value;
                CheckPropertyChanged();
            }
        }

        public new string AccessibleName
        {
            get { return base.AccessibleName; }
            set
            {
                CheckPropertyChanging("AccessibleName", base.AccessibleName, value);
                base.AccessibleName = value;
                CheckPropertyChanged();
            }
        }

        public new AccessibleRole AccessibleRole
        {
            get { return base.AccessibleRole; }
            set
            {
                CheckPropertyChanging("AccessibleRole", base.AccessibleRole, value);
                base.AccessibleRole = value;
                CheckPropertyChanged();
            }
        }
        #endregion

        public new Control ActiveControl
        {
            get { return base.ActiveControl; }
            set
            {
                CheckPropertyChanging("ActiveControl", base.ActiveControl, value);
                base.ActiveControl = value;
                CheckPropertyChanged();
            }
        }

        /// <summary>
        /// Overridden rather than hidden with new, so assignments made through a Control or
        /// UserControl reference still pass through the notification steps. Properties declared
        /// with new are only intercepted when called through this type or a subclass.
        /// </summary>
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                CheckPropertyChanging("AllowDrop", base.AllowDrop, value);
                base.AllowDrop = value;
                CheckPropertyChanged();
            }
        }

        public override AnchorStyles Anchor
        {
            get { return base.Anchor; }
            set
            {
                CheckPropertyChanging("Anchor", base.Anchor, value);
                base.Anchor = value;
                CheckPropertyChanged();
            }
        }

        public new SizeF AutoScaleDimensions
        {
            get { return base.AutoScaleDimensions; }
            set
            {
                CheckPropertyChanging("AutoScaleDimensions", base.AutoScaleDimensions, value);
                base.AutoScaleDimensions = value;
                CheckPropertyChanged();
            }
        }

        public new AutoScaleMode AutoScaleMode
        {
            get { return base.AutoScaleMode; }
            set
            {
                CheckPropertyChanging("AutoScaleMode", base.AutoScaleMode, value);
                base.AutoScaleMode = value;
                CheckPropertyChanged();
            }
        }

        public override bool AutoScroll
        {
            get { return base.AutoScroll; }
            set
            {
                CheckPropertyChanging("AutoScroll", base.AutoScroll, value);
                base.AutoScroll = value;
                CheckPropertyChanged();
            }
        }

        public new Size AutoScrollMargin
        {
            get { return base.AutoScrollMargin; }
            set
            {
                CheckPropertyChanging("AutoScrollMargin", base.AutoScrollMargin, value);
                base.AutoScrollMargin = value;
                CheckPropertyChanged();
            }
        }

        #region Default values

        /// <summary>
        /// Designers and property grids discover the Reset and ShouldSerialize methods by name,
        /// following the component model convention. This default decides when AutoScrollMargin is
        /// written out and what Reset restores.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Size DefaultAutoScrollMargin
        {
            get { return Size.Empty; }
        }

        public void ResetAutoScrollMargin()
        {
            // Goes through the wrapped setter, so a reset raises Changing and Changed only when
            // the margin was not already the default.
            AutoScrollMargin = DefaultAutoScrollMargin;
        }

        public bool ShouldSerializeAutoScrollMargin()
        {
            // Example: a margin of 10x10 differs from Size.Empty, so it is serialized; a margin of
            // 0x0 is not.
            return (AutoScrollMargin != DefaultAutoScrollMargin);
        }
        #endregion

        public new Size AutoScrollMinSize
        {
            get { return base.AutoScrollMinSize; }
            set
            {
                CheckPropertyChanging("AutoScrollMinSize", base.AutoScrollMinSize, value);
                base.AutoScrollMinSize = value;
                CheckPropertyChanged();
            }
        }

        #region Default values

        /// <summary>
        /// Follows the same convention as DefaultAutoScrollMargin. A subclass that overrides this
        /// getter changes both the reset target and the serialization check.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual Size DefaultAutoScrollMinSize
        {
            get { return Size.Empty; }
        }

        public void ResetAutoScrollMinSize()
        {
            AutoScrollMinSize = DefaultAutoScrollMinSize;
        }

        public bool ShouldSerializeAutoScrollMinSize()
        {
            return (AutoScrollMinSize != DefaultAutoScrollMinSize);
        }
        #endregion

        public override Point AutoScrollOffset
        {
            get { return base.AutoScrollOffset; }
            set
            {
                CheckPropertyChanging("AutoScrollOffset", base.AutoScrollOffset, value);
                base.AutoScrollOffset = value;
                CheckPropertyChanged();
            }
        }

        public new Point AutoScrollPosition
        {
            get { return base.AutoScrollPosition; }
            set
            {
                CheckPropertyChanging("AutoScrollPosition", base.AutoScrollPosition, value);
                base.AutoScrollPosition = value;
                CheckPropertyChanged();
            }
        }

        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set
            {
                CheckPropertyChanging("AutoSize", base.AutoSize, value);
                base.AutoSize = value;
                CheckPropertyChanged();
            }
        }

        public new AutoSizeMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set
            {
                CheckPropertyChanging("AutoSizeMode", base.AutoSizeMode, value);
                base.AutoSizeMode = value;
                CheckPropertyChanged();
            }
        }

        public override AutoValidate AutoValidate
        {
            get { return base.AutoValidate; }
            set
            {
                CheckPropertyChanging("AutoValidate", base.AutoValidate, value);
                base.AutoValidate = value;
                CheckPropertyChanged();
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set
            {
                CheckPropertyChanging("BackColor", base.BackColor, value);
                base.BackColor = value;
                CheckPropertyChanged();
            }
        }

        public override System.Drawing.Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set
            {
                CheckPropertyChanging("BackgroundImage", base.BackgroundImage, value);
                base.BackgroundImage = value;
                CheckPropertyChanged();
            }
        }

        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set
            {
                CheckPropertyChanging("BackgroundImageLayout", base.BackgroundImageLayout, value);
                base.BackgroundImageLayout = value;
                CheckPropertyChanged();
            }
        }

        public new BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set
            {
                CheckPropertyChanging("BorderStyle", base.BorderStyle, value);
                base.BorderStyle = value;
                CheckPropertyChanged();
            }
        }

        /// <summary>
        /// When the base Bounds assignment moves or resizes the control, OnLocationChanged or
        /// OnSizeChanged also run. They record UnzoomedBounds and raise their own Changed events
        /// before the Bounds event.
        /// </summary>
        public new Rectangle Bounds
        {
            get { return base.Bounds; }
            set
            {
                CheckPropertyChanging("Bounds", base.Bounds, value);
                base.Bounds = value;
                CheckPropertyChanged();
            }
        }

        public new bool Capture
        {
            get { return base.Capture; }
            set
            {
                CheckPropertyChanging("Capture", base.Capture, value);
                base.Capture = value;
                CheckPropertyChanged();
            }
        }

        public new bool CausesValidation
        {
            get { return base.CausesValidation; }
            set
            {
                CheckPropertyChanging("CausesValidation", base.CausesValidation, value);
                // This setter has no CheckPropertyChanged call; the Changed event comes from
                // OnCausesValidationChanged. ClientSize, Enabled, ImeMode, Location, Margin,
                // Padding, Parent, Region, Size, TabIndex, TabStop and Visible work the same way.
                base.CausesValidation = value;
            }
        }

        public new Size ClientSize
        {
            get { return base.ClientSize; }
            set
            {
                CheckPropertyChanging("ClientSize", base.ClientSize, value);
                base.ClientSize = value;
            }
        }

        #region DesignTime only properties

        public override ContextMenu ContextMenu
        {
            get { return base.ContextMenu; }
            set
            {
                CheckPropertyChanging("ContextMenu", base.ContextMenu, value);
                base.ContextMenu = value;
                CheckPropertyChanged();
            }
        }

        public override ContextMenuStrip ContextMenuStrip
        {
            get { return base.ContextMenuStrip; }
            set
            {
                CheckPropertyChanging("ContextMenuStrip", base.ContextMenuStrip, value);
                base.ContextMenuStrip = value;
                CheckPropertyChanged();
            }
        }

        public override Cursor Cursor
        {
            get { return base.Cursor; }
            set
            {
                CheckPropertyChanging("Cursor", base.Cursor, value);
                base.Cursor = value;
                CheckPropertyChanged();
            }
        }
        #endregion

        public override DockStyle Dock
        {
            get { return base.Dock; }
            set
            {
                CheckPropertyChanging("Dock", base.Dock, value);
                base.Dock = value;
                CheckPropertyChanged();
            }
        }

        #region Default values

        /// <summary>
        /// DefaultValue(true) lets the designer skip serializing Enabled while it is true.
        /// </summary>
        [DefaultValue(true)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                CheckPropertyChanging("Enabled", base.Enabled, value);
                base.Enabled = value;
            }
        }
        #endregion

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                CheckPropertyChanging("Font", base.Font, value);
                base.Font = value;
                CheckPropertyChanged();
            }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                CheckPropertyChanging("ForeColor", base.ForeColor, value);
                base.ForeColor = value;
                CheckPropertyChanged();
            }
        }

        public new int Height
        {
            get { return base.Height; }
            set
            {
                CheckPropertyChanging("Height", base.Height, value);
                base.Height = value;
                CheckPropertyChanged();
            }
        }

        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set
            {
                CheckPropertyChanging("ImeMode", base.ImeMode, value);
                base.ImeMode = value;
            }
        }

        public new bool IsAccessible
        {
            get { return base.IsAccessible; }
            set
            {
                CheckPropertyChanging("IsAccessible", base.IsAccessible, value);
                base.IsAccessible = value;
                CheckPropertyChanged();
            }
        }

        public new int Left
        {
            get { return base.Left; }
            set
            {
                CheckPropertyChanging("Left", base.Left, value);
                base.Left = value;
                CheckPropertyChanged();
            }
        }

        public new Point Location
        {
            get { return base.Location; }
            set
            {
                CheckPropertyChanging("Location", base.Location, value);
                // The Changed event for Location comes from OnLocationChanged, which also updates
                // UnzoomedBounds.
                base.Location = value;
            }
        }


        #region Extensions

        private bool mLocked;

        [Category("Design")]
        [Description("Gets or sets a value indicating whether the Control can be moved or resized.")]
        [DefaultValue(false)]
        public bool Locked
        {
            get { return mLocked; }
            set
            {
                // Locked has no base property to wrap, so it compares directly. It raises Changing
                // before the field is written and Changed after, and only on a real change.
                if (mLocked != value)
                {
                    OnPropertyChanging("Locked");
                    mLocked = value;
                    OnPropertyChanged("Locked");
                }
            }
        }
        #endregion

        public new Padding Margin
        {
            get { return base.Margin; }
            set
            {
                CheckPropertyChanging("Margin", base.Margin, value);
                base.Margin = value;
            }
        }

        public override Size MaximumSize
        {
            get { return base.MaximumSize; }
            set
            {
                CheckPropertyChanging("MaximumSize", base.MaximumSize, value);
                base.MaximumSize = value;
                CheckPropertyChanged();
            }
        }

        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set
            {
                CheckPropertyChanging("MinimumSize", base.MinimumSize, value);
                base.MinimumSize = value;
                CheckPropertyChanged();
            }
        }

        public new string Name
        {
            get { return base.Name; }
            set
            {
                CheckPropertyChanging("Name", base.Name, value);
                base.Name = value;
                CheckPropertyChanged();
            }
        }

        public new Padding Padding
        {
            get { return base.Padding; }
            set
            {
                CheckPropertyChanging("Padding", base.Padding, value);
                base.Padding = value;
            }
        }

        public new Control Parent
        {
            get { return base.Parent; }
            set
            {
                CheckPropertyChanging("Parent", base.Parent, value);
                base.Parent = value;
            }
        }

        public new Region Region
        {
            get { return base.Region; }
            set
            {
                CheckPropertyChanging("Region", base.Region, value);
                base.Region = value;
            }
        }

        public override RightToLeft RightToLeft
        {
            get { return base.RightToLeft; }
            set
            {
                CheckPropertyChanging("RightToLeft", base.RightToLeft, value);
                base.RightToLeft = value;
                CheckPropertyChanged();
            }
        }

        /// <summary>
        /// Site is assigned when the control enters or leaves a container, so those moves also
        /// raise Changing and Changed for Site when the value differs.
        /// </summary>
        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                CheckPropertyChanging("Site", base.Site, value);
                base.Site = value;
                CheckPropertyChanged();
            }
        }

        public new Size Size
        {
            get { return base.Size; }
            set
            {
                CheckPropertyChanging("Size", base.Size, value);
                // The Changed event for Size comes from OnSizeChanged, which also updates
                // UnzoomedBounds.
                base.Size = value;
            }
        }

        #region Default values

        /// <summary>
        /// DefaultValue(0) lets the designer skip serializing TabIndex while it is 0.
        /// </summary>
        [DefaultValue(0)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set
            {
                CheckPropertyChanging("TabIndex", base.TabIndex, value);
                base.TabIndex = value;
            }
        }
        #endregion

        public new bool TabStop
        {
            get { return base.TabStop; }
            set
            {
                CheckPropertyChanging("TabStop", base.TabStop, value);
                base.TabStop = value;
            }
        }

        #region DesignTime only properties

        public new object Tag
        {
            get { return base.Tag; }
            set
            {
                CheckPropertyChanging("Tag", base.Tag, value);
                base.Tag = value;
                CheckPropertyChanged();
            }
        }

        #endregion

        public override string Text
        {
            get { return base.Text; }
            set
            {
                CheckPropertyChanging("Text", base.Text, value);
                base.Text = value;
                CheckPropertyChanged();
            }
        }

        public new int Top
        {
            get { return base.Top; }
            set
            {
                CheckPropertyChanging("Top", base.Top, value);
                base.Top = value;
                CheckPropertyChanged();
            }
        }

        public new bool UseWaitCursor
        {
            get { return base.UseWaitCursor; }
            set
            {
                CheckPropertyChanging("UseWaitCursor", base.UseWaitCursor, value);
                base.UseWaitCursor = value;
                CheckPropertyChanged();
            }
        }

        #region Default values

        /// <summary>
        /// DefaultValue(true) lets the designer skip serializing Visible while it is true.
        /// </summary>
        [DefaultValue(true)]
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                CheckPropertyChanging("Visible", base.Visible, value);
                base.Visible = value;
            }
        }
        #endregion

        public new int Width
        {
            get { return base.Width; }
            set
            {
                CheckPropertyChanging("Width", base.Width, value);
                base.Width = value;
                CheckPropertyChanged();
            }
        }
        #endregion

        #region Overrides

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            // After a drop, the control selects itself in the designer and takes focus. The
            // selection is extended only when Control is the sole modifier: Control+Shift compares
            // unequal to Keys.Control and replaces the selection instead.
            ActivateControl(this, Control.ModifierKeys == Keys.Control);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Base handlers run first, then focus is taken through FocusControl.
            FocusControl(this, this);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Virtual hook called from mouse-down and ActivateControl. The base version ignores both
        /// arguments and calls Focus only when neither this control nor a child holds focus, so a
        /// focused child keeps its focus.
        /// </summary>
        public virtual void FocusControl(Control focusControl, object sender)
        {
            if (!ContainsFocus)
            {
                Focus();
            }
        }

        /// <summary>
        /// While a designer is attached, the passed bounds and factor are ignored and the result is
        /// UnzoomedBounds multiplied by the designer's Zoom, so repeated scaling never compounds.
        /// Math.Round rounds halves to even: UnzoomedBounds (3, 20, 100, 50) at zoom 1.5 gives (4,
        /// 30, 150, 75), since 4.5 rounds to 4. Without a designer, the standard WinForms scaling
        /// applies.
        /// </summary>
        protected override System.Drawing.Rectangle GetScaledBounds(System.Drawing.Rectangle bounds, System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            // Do not scale Bounds (enlarged if zoomed in, downsized if zoomed out)
            if (Designer != null)
            {
                return new Rectangle((int)Math.Round(UnzoomedBounds.X * Designer.Zoom), (int)Math.Round(UnzoomedBounds.Y * Designer.Zoom), (int)Math.Round(UnzoomedBounds.Width * Designer.Zoom), (int)Math.Round(UnzoomedBounds.Height * Designer.Zoom));
            }

            return base.GetScaledBounds(bounds, factor, specified);
        }

        #endregion

        #region Notifications

        /// <summary>
        /// These overrides raise Changed for the properties whose setters skip
        /// CheckPropertyChanged. They also fire when the base class changes a value itself, for
        /// example during layout, and then no Changing event comes before them.
        /// </summary>
        protected override void OnCausesValidationChanged(EventArgs e)
        {
            base.OnCausesValidationChanged(e);
            OnPropertyChanged("CausesValidation");
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            OnPropertyChanged("ClientSize");
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            OnPropertyChanged("Enabled");
        }

        protected override void OnImeModeChanged(EventArgs e)
        {
            base.OnImeModeChanged(e);
            OnPropertyChanged("ImeMode");
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // Runs before the Changed event, so handlers see UnzoomedBounds already updated
            // whenever UpdateUnzoomedBounds accepted the new bounds.
            UpdateUnzoomedBounds();
            OnPropertyChanged("Location");
        }

        protected override void OnMarginChanged(EventArgs e)
        {
            base.OnMarginChanged(e);
            OnPropertyChanged("Margin");
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            OnPropertyChanged("Capture");
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            OnPropertyChanged("Padding");
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            OnPropertyChanged("Parent");
        }

        protected override void OnRegionChanged(EventArgs e)
        {
            base.OnRegionChanged(e);
            OnPropertyChanged("Region");
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateUnzoomedBounds();
            OnPropertyChanged("Size");
        }

        protected override void OnTabIndexChanged(EventArgs e)
        {
            base.OnTabIndexChanged(e);
            OnPropertyChanged("TabIndex");
        }

        protected override void OnTabStopChanged(EventArgs e)
        {
            base.OnTabStopChanged(e);
            OnPropertyChanged("TabStop");
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            OnPropertyChanged("Visible");
        }

        private void UpdateUnzoomedBounds()
        {
            // With no designer, the current bounds are always taken as unzoomed. With a designer,
            // nothing is recorded while Zooming is true, so bounds produced by the zoom itself are
            // not taken as unscaled; otherwise bounds are recorded only at a zoom of exactly 1.
            // Example: at zoom 2, moving the control to (40, 40) leaves UnzoomedBounds unchanged,
            // and the next GetScaledBounds rebuilds from the earlier values.
            if (Designer == null)
            {
                UnzoomedBounds = Bounds;
            }
            else
	        {
		        if(Designer.Zooming)
                {
                    return;
                }
                // This is an exact float comparison, so a zoom value that only approximates 1 does
                // not record bounds.
                if(Designer.Zoom == 1f)
                {
                    UnzoomedBounds = Bounds;
                }
	        }
        }
        #endregion

        #region Functions

        protected void SelectControl(bool extendSelection = false)
        {
            // Does nothing when no designer is attached. Otherwise it asks the surface to select
            // only this control, or to add it to the current selection when extendSelection is
            // true.
            Designer?.SelectControls(extendSelection, new Control[] { this });
        }

        protected void ActivateControl(object sender, bool extendSelection = false)
        {
            // Selection comes before focus. The sender is passed on to FocusControl so overrides
            // can tell where the activation came from; the base version ignores it.
            SelectControl(extendSelection);
            FocusControl(this, sender);
        }

        protected void CheckPropertyChanging(string propertyName, object oldValue, object newValue)
        {
            ChangeCheckPropertyName = propertyName;
            // Both values arrive boxed, and static object.Equals handles nulls: two nulls count as
            // equal and raise nothing, while null against a value raises Changing. Example:
            // setting Width from 120 to 120 compares two equal boxed ints, so IsPropertyChanged
            // becomes false and neither event is raised.
            IsPropertyChanged = !Equals(oldValue, newValue);
            if (IsPropertyChanged)
            {
                OnPropertyChanging(propertyName);
            }
        }

        protected void CheckPropertyChanged()
        {
            if (IsPropertyChanged)
            {
                // Uses the name stored by the latest CheckPropertyChanging. A wrapped setter
                // called between the two calls would overwrite it, so the pair must surround only
                // the base assignment.
                OnPropertyChanged(ChangeCheckPropertyName);
            }
        }

        /// <summary>
        /// Called by the Designer setter after the new surface is stored and before
        /// PropertyChanged, so an override can detach from oldDesigner and attach to newDesigner.
        /// Either argument can be null.
        /// </summary>
        protected virtual void OnDesignerChanged(IDesignSurface oldDesigner, IDesignSurface newDesigner)
        { }

        #endregion
        #endregion

        #region New members

        public void UpdateBaseFontInternal(Font font)
        {
            // Writes the base Font directly, bypassing the overridden Font setter, so this update
            // raises no Changing or Changed event.
            base.Font = font;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual DesignBehaviorSettings DesignBehaviorSettings
        {
            get
            {
                // CanInitiateMoveByMouse has the same value as Default and TransactionSupport, so
                // a flag check for any of the three succeeds. To turn the behavior off, a subclass
                // returns None.
                return DesignBehaviorSettings.CanInitiateMoveByMouse;
            }
        }

        private IDesignSurface mDesigner;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IDesignSurface Designer
        {
            get { return mDesigner; }
            set
            {
                // Compares references on the interface, so assigning the same surface again raises
                // nothing. The hook runs between the field write and PropertyChanged, so Changed
                // listeners already see the hook's effects.
                if (mDesigner != value)
                {
                    OnPropertyChanging("Designer");
                    var oldDesigner = mDesigner;
                    mDesigner = value;
                    OnDesignerChanged(oldDesigner, mDesigner);
                    OnPropertyChanged("Designer");
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual SelectionRules SelectionRules
        {
            // Computed by DesignerControl from this instance on each read. Subclasses may override
            // this, and SnapLines below, to supply their own values.
            get { return DesignerControl.GetSelectionRules(this); }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual ICollection<SnapLine> SnapLines
        {
            get { return DesignerControl.GetSnapLines(this); }
        }

        #endregion

        #region Property change notification events and methods

        [Category("Behavior")]
        [Description("Occurs when a property value is changing.")]
        public event PropertyChangingEventHandler PropertyChanging;

        protected virtual void OnPropertyChanging(string propertyName)
        {
            OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            // The handler is read into a local once, so the null check and the call use the same
            // delegate even if a subscriber detaches in between.
            var propertyChanging = PropertyChanging;
            propertyChanging?.Invoke(this, e);
        }

        [Category("Behavior")]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            var propertyChanged = PropertyChanged;
            propertyChanged?.Invoke(this, e);
        }

        void INotifyPropertyChange.OnPropertyChanging(string propertyName)
        {
            // The explicit interface members route through the protected virtual overloads.
            // Subclass overrides therefore also apply when outside code holding the control as
            // INotifyPropertyChange triggers a notification.
            OnPropertyChanging(propertyName);
        }

        void INotifyPropertyChange.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion
    }
}
