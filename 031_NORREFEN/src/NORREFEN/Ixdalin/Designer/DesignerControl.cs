/*
 * Wraps a Windows Forms control so that a design surface hears of property edits and gets
 * design-time data from the control itself. Most settable properties override or hide the Control
 * member. Their setters call CheckPropertyChanging with the old and new values, assign to base,
 * then call CheckPropertyChanged. These two calls share ChangeCheckPropertyName and
 * IsPropertyChanged, so they must run as a pair in that order. Setters that skip the second call
 * leave PropertyChanged to an overridden On...Changed method. Location and size changes refresh
 * UnzoomedBounds, which GetScaledBounds multiplies by the Designer zoom.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// Abstract, so a concrete control must derive from it. Derived setters can call
    /// CheckPropertyChanging and CheckPropertyChanged in the same way to join the notification
    /// scheme.
    /// </summary>
    public abstract class DesignerControl : Control, IControlDesigner, INotifyPropertyChange
    {
        #region INotifyPropertyChange Members

        /// <summary>
        /// Raised before a tracked property is assigned. For setters routed through
        /// CheckPropertyChanging, and for the Locked and Designer setters, it is raised only when
        /// the new value differs from the current one.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when a property value is changing.")]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that is changing.</param>
        protected virtual void OnPropertyChanging(string propertyName)
        {
            // Wraps the name in event args and forwards them to the virtual overload. A derived
            // class that overrides only the args overload therefore still sees every notification,
            // including those raised by name.
            OnPropertyChanging(new PropertyChangingEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanging"/> event.
        /// </summary>
        /// <param name="e">A <see cref="PropertyChangingEventArgs"/> that provides data for the <see cref="PropertyChanging"/> event.</param>
        protected virtual void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            // With no subscribers the delegate is null and nothing is raised.
            if (PropertyChanging != null)
            {
                PropertyChanging(this, e);
            }
        }

        /// <summary>
        /// For most properties this follows PropertyChanging for the same name. For Location, Size,
        /// Margin, Padding and the other setters that omit CheckPropertyChanged, it comes from the
        /// base change notification instead, so it also fires when layout or a Control-typed
        /// reference changes the value.
        /// </summary>
        [Category("Behavior")]
        [Description("Occurs when a property value changes.")]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that has changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">A <see cref="PropertyChangedEventArgs"/> that provides data for the <see cref="PropertyChanged"/> event.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Lets code that holds only the INotifyPropertyChange interface raise the events. The call
        /// goes through the protected virtual methods, so derived overrides still apply.
        /// </summary>
        void INotifyPropertyChange.OnPropertyChanging(string propertyName)
        {
            OnPropertyChanging(propertyName);
        }

        void INotifyPropertyChange.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion

        #region IControlDesigner Members

        /// <summary>
        /// Name of the property whose change is in progress. CheckPropertyChanging sets it and the
        /// next CheckPropertyChanged reads it.
        /// </summary>
        private string ChangeCheckPropertyName;
        /// <summary>
        /// True when the last CheckPropertyChanging saw differing values, and it decides whether
        /// CheckPropertyChanged raises anything. Both fields are single slots, so a
        /// PropertyChanging handler that sets another tracked property on this control before the
        /// first assignment finishes overwrites them.
        /// </summary>
        private bool IsPropertyChanged;

        /// <summary>
        /// Declared with new, so this setter runs only when the caller's reference is typed as
        /// DesignerControl or a subclass. Assigning through a Control reference reaches the base
        /// property and raises no notification.
        /// </summary>
        public new string AccessibleDefaultActionDescription
        {
            get { return base.AccessibleDefaultActionDescription; }
            set
            {
                // Compares the current and incoming text by content, so setting the same string
                // raises neither event.
                CheckPropertyChanging("AccessibleDefaultActionDescription", AccessibleDefaultActionDescription, value);
                base.AccessibleDefaultActionDescription = value;
                CheckPropertyChanged();
            }
        }

        public new string AccessibleDescription
        {
            get { return base.AccessibleDescription; }
            set
            {
                CheckPropertyChanging("AccessibleDescription", AccessibleDescription, value);
                base.AccessibleDescription = value;
                CheckPropertyChanged();
            }
        }

        public new string AccessibleName
        {
            get { return base.AccessibleName; }
            set
            {
                CheckPropertyChanging("AccessibleName", AccessibleName, value);
                base.AccessibleName = value;
                CheckPropertyChanged();
            }
        }

        public new AccessibleRole AccessibleRole
        {
            get { return base.AccessibleRole; }
            set
            {
                CheckPropertyChanging("AccessibleRole", AccessibleRole, value);
                base.AccessibleRole = value;
                CheckPropertyChanged();
            }
        }

        /// <summary>
        /// This is an override, unlike the new members above, so its setter runs even when the
        /// control is reached through a Control reference.
        /// </summary>
        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set
            {
                // Example: setting AllowDrop from false to true raises PropertyChanging, assigns,
                // then raises PropertyChanged, both for AllowDrop. Setting true again raises
                // nothing.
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

        public override Image BackgroundImage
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

        public override BindingContext BindingContext
        {
            get { return base.BindingContext; }
            set
            {
                CheckPropertyChanging("BindingContext", base.BindingContext, value);
                base.BindingContext = value;
                CheckPropertyChanged();
            }
        }

        public new Rectangle Bounds
        {
            get { return base.Bounds; }
            set
            {
                // Assigning base.Bounds can raise OnLocationChanged and OnSizeChanged. Subscribers
                // may therefore receive Location and Size notifications between the Changing and
                // Changed notices for Bounds.
                CheckPropertyChanging("Bounds", Bounds, value);
                base.Bounds = value;
                CheckPropertyChanged();
            }
        }

        public new bool Capture
        {
            get { return base.Capture; }
            set
            {
                CheckPropertyChanging("Capture", Capture, value);
                base.Capture = value;
                CheckPropertyChanged();
            }
        }

        public new bool CausesValidation
        {
            get { return base.CausesValidation; }
            set
            {
                // There is no CheckPropertyChanged here. OnCausesValidationChanged below raises
                // PropertyChanged for this name once the base reports the change.
                CheckPropertyChanging("CausesValidation", CausesValidation, value);
                base.CausesValidation = value;
            }
        }

        public new Size ClientSize
        {
            get { return base.ClientSize; }
            set
            {
                CheckPropertyChanging("ClientSize", ClientSize, value);
                base.ClientSize = value;
            }
        }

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

        [DefaultValue(true)]
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                CheckPropertyChanging("Enabled", Enabled, value);
                base.Enabled = value;
            }
        }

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
                // When the height actually changes, OnSizeChanged raises a Size notification
                // before CheckPropertyChanged raises the Height one.
                CheckPropertyChanging("Height", Height, value);
                base.Height = value;
                CheckPropertyChanged();
            }
        }

        public new ImeMode ImeMode
        {
            get { return base.ImeMode; }
            set
            {
                CheckPropertyChanging("ImeMode", ImeMode, value);
                base.ImeMode = value;
            }
        }

        public new bool IsAccessible
        {
            get { return base.IsAccessible; }
            set
            {
                CheckPropertyChanging("IsAccessible", IsAccessible, value);
                base.IsAccessible = value;
                CheckPropertyChanged();
            }
        }

        public new int Left
        {
            get { return base.Left; }
            set
            {
                CheckPropertyChanging("Left", Left, value);
                base.Left = value;
                CheckPropertyChanged();
            }
        }

        public new Point Location
        {
            get { return base.Location; }
            set
            {
                // PropertyChanged for Location comes from OnLocationChanged, which also refreshes
                // UnzoomedBounds.
                CheckPropertyChanging("Location", Location, value);
                base.Location = value;
            }
        }

        /// <summary>
        /// Backing field for Locked. It is false by default, matching the DefaultValue attribute.
        /// </summary>
        private bool mLocked;

        /// <summary>
        /// Gets or sets a value indicating whether the Control can be moved or resized.
        /// </summary>
        [Category("Design")]
        [Description("Gets or sets a value indicating whether the Control can be moved or resized.")]
        [DefaultValue(false)]
        public bool Locked
        {
            get
            {
                return mLocked;
            }
            set
            {
                // Raises the events only on a real change. GetSelectionRules reads this value
                // through the "Locked" property descriptor, and true there collapses the rules to
                // Visible and Locked.
                if (mLocked != value)
                {
                    OnPropertyChanging("Locked");
                    mLocked = value;
                    OnPropertyChanged("Locked");
                }
            }
        }

        public new Padding Margin
        {
            get { return base.Margin; }
            set
            {
                CheckPropertyChanging("Margin", Margin, value);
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
                CheckPropertyChanging("Padding", Padding, value);
                base.Padding = value;
            }
        }

        public new Control Parent
        {
            get { return base.Parent; }
            set
            {
                // PropertyChanged for Parent comes from OnParentChanged, which also fires when the
                // control is added to or removed from a parent's Controls collection.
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

        public override ISite Site
        {
            get { return base.Site; }
            set
            {
                // Because the virtual Site property is overridden, every assignment is reported,
                // including one made by a container siting the control.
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
                CheckPropertyChanging("Size", Size, value);
                base.Size = value;
            }
        }

        [DefaultValue(0)]
        public new int TabIndex
        {
            get { return base.TabIndex; }
            set
            {
                CheckPropertyChanging("TabIndex", TabIndex, value);
                base.TabIndex = value;
            }
        }

        public new bool TabStop
        {
            get { return base.TabStop; }
            set
            {
                CheckPropertyChanging("TabStop", TabStop, value);
                base.TabStop = value;
            }
        }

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
                CheckPropertyChanging("Top", Top, value);
                base.Top = value;
                CheckPropertyChanged();
            }
        }

        public new bool UseWaitCursor
        {
            get { return base.UseWaitCursor; }
            set
            {
                CheckPropertyChanging("UseWaitCursor", UseWaitCursor, value);
                base.UseWaitCursor = value;
                CheckPropertyChanged();
            }
        }

        [DefaultValue(true)]
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                CheckPropertyChanging("Visible", Visible, value);
                base.Visible = value;
            }
        }

        public new int Width
        {
            get { return base.Width; }
            set
            {
                // As with Height, a real change also produces a Size notification from
                // OnSizeChanged ahead of the Width one.
                CheckPropertyChanging("Width", Width, value);
                base.Width = value;
                CheckPropertyChanged();
            }
        }

        /// <summary>
        /// Bounds recorded at zoom 1, or with no designer, serve as the reference that
        /// GetScaledBounds scales. The value stays as it was while a zoom is in progress or while
        /// the zoom is not 1.
        /// </summary>
        private System.Drawing.Rectangle UnzoomedBounds;

        protected override Rectangle GetScaledBounds(Rectangle bounds, SizeF factor, BoundsSpecified specified)
        {
            // With a designer, the incoming bounds, factor and specified parts are ignored, and
            // every edge is UnzoomedBounds times Designer.Zoom, rounded. Example: (10, 20, 100,
            // 50) at zoom 1.5 gives (15, 30, 150, 75). Math.Round rounds halves to even by
            // default, so 5 at zoom 0.5 gives 2.
            if (Designer != null)
            {
                return new Rectangle(
                    (int)Math.Round(UnzoomedBounds.X * Designer.Zoom),
                    (int)Math.Round(UnzoomedBounds.Y * Designer.Zoom),
                    (int)Math.Round(UnzoomedBounds.Width * Designer.Zoom),
                    (int)Math.Round(UnzoomedBounds.Height * Designer.Zoom));
            }

            // Without a designer, the standard Windows Forms scaling applies.
            return base.GetScaledBounds(bounds, factor, specified);
        }

        protected override void OnCausesValidationChanged(EventArgs e)
        {
            base.OnCausesValidationChanged(e);
            // Raised after the base method, so handlers of the base CausesValidationChanged event
            // run first and subscribers see the new value.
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
            // Refreshes the stored bounds before subscribers are told, so they already match when
            // Location is reported.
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
            // Same order as for Location: the stored bounds are updated first, then the Size
            // notice is raised.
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

        /// <summary>
        /// Decides whether the current Bounds become the zoom reference. Example: at zoom 2, a move
        /// to (40, 40) leaves UnzoomedBounds unchanged, while the same move at zoom 1 records it.
        /// </summary>
        private void UpdateUnzoomedBounds()
        {
            // With no designer there is no zoom, so the current bounds are already the unscaled
            // ones.
            if (Designer == null)
            {
                UnzoomedBounds = Bounds;
                return;
            }
            else if (Designer.Zooming)
            {
                return;
            }
            else if (Designer.Zoom == 1)
            {
                UnzoomedBounds = Bounds;
            }
        }

        /// <summary>
        /// Checks whether a specific value has changed, and if so raises the <see cref="INotifyPropertyChange.PropertyChanging"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property to raise the event for.</param>
        /// <param name="oldValue">The original value.</param>
        /// <param name="newValue">The new value.</param>
        protected void CheckPropertyChanging(string propertyName, object oldValue, object newValue)
        {
            // Records the name and the outcome before raising anything, so the
            // CheckPropertyChanged call after the assignment knows what to report.
            ChangeCheckPropertyName = propertyName;
            // Static object.Equals treats two nulls as equal and compares boxed value types such
            // as Point or Size by value. Assigning an equal Point therefore raises nothing.
            IsPropertyChanged = !Equals(oldValue, newValue);
            if (IsPropertyChanged)
            {
                OnPropertyChanging(propertyName);
            }
        }

        /// <summary>
        /// If a value has (previously) changed, raises the <see cref="INotifyPropertyChange.PropertyChanged"/> event.
        /// </summary>
        protected void CheckPropertyChanged()
        {
            // Reads the flag left by the most recent CheckPropertyChanging. Calling this without
            // that preceding call reports whatever was recorded last.
            if (IsPropertyChanged)
            {
                OnPropertyChanged(ChangeCheckPropertyName);
            }
        }

        /// <summary>
        /// Backing field for Designer. It is null when no design surface is set, which switches
        /// GetScaledBounds and UpdateUnzoomedBounds to their plain behavior.
        /// </summary>
        private IDesignSurface mDesigner;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDesignSurface Designer
        {
            get
            {
                return mDesigner;
            }
            set
            {
                // Uses reference comparison, so assigning the same surface object again raises
                // nothing.
                if (!ReferenceEquals(mDesigner, value))
                {
                    OnPropertyChanging("Designer");
                    IDesignSurface oldDesigner = mDesigner;
                    mDesigner = value;
                    // The field is already updated at this point, so OnDesignerChanged overrides
                    // see the new surface through Designer. PropertyChanged follows only after
                    // that hook returns.
                    OnDesignerChanged(oldDesigner, mDesigner);
                    OnPropertyChanged("Designer");
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual DesignBehaviorSettings DesignBehaviorSettings
        {
            get
            {
                // A fixed default that derived controls can override to report other settings.
                return DesignBehaviorSettings.CanInitiateMoveByMouse;
            }
        }

        /// <summary>
        /// Called when the <see cref="Designer"/> property is changed.
        /// </summary>
        /// <param name="oldDesigner">The old designer.</param>
        /// <param name="newDesigner">The new designer.</param>
        protected virtual void OnDesignerChanged(IDesignSurface oldDesigner, IDesignSurface newDesigner)
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual SelectionRules SelectionRules
        {
            get
            {
                // Computed on every read from the control's current descriptors, so changes to
                // Dock, AutoSize or Locked show up on the next read.
                return GetSelectionRules(this);
            }
        }

        #region Design Helpers

        /// <summary>
        /// Builds the rules in steps. It starts with Visible, adds moving and sizing where the
        /// component model allows them, strips edges according to Dock, and finally lets Locked
        /// replace everything.
        /// </summary>
        public static SelectionRules GetSelectionRules(Control instance)
        {
            SelectionRules selection = SelectionRules.Visible;
            // A null control still yields Visible rather than an exception, unlike GetSnapLines.
            if (instance == null)
            {
                return selection;
            }

            // TypeDescriptor returns the descriptors the component model exposes. A type that
            // makes Location or Size read-only, or that adds Locked or IntegralAspectRatio,
            // therefore changes the result without special code here.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
            PropertyDescriptor property = properties["Location"];
            if ((property != null) && !property.IsReadOnly)
            {
                selection |= SelectionRules.Moveable;
            }

            // An AutoSize value of true blocks resizing. A missing or non-bool AutoSize counts as
            // false.
            property = properties["Size"];
            if ((property != null) && !property.IsReadOnly)
            {
                bool isAutoSize = false;
                property = properties["AutoSize"];
                if (property != null)
                {
                    object value = property.GetValue(instance);
                    if (value is bool)
                    {
                        isAutoSize = (bool)value;
                    }
                }

                if (!isAutoSize)
                {
                    selection |= SelectionRules.AllSizeable;
                }
            }

            // Ors in a flag from SelectionRulesExtensions when this optional property reads true.
            property = properties["IntegralAspectRatio"];
            if (property != null)
            {
                object value = property.GetValue(instance);
                if ((value is bool) && (bool)value)
                {
                    selection |= SelectionRulesExtensions.OnlyEdgesSizeable;
                }
            }

            property = properties["Dock"];
            if (property != null)
            {
                // Each docked side keeps only its opposite edge sizeable. Example: a movable,
                // resizable control docked Top ends as Visible plus BottomSizeable, and one docked
                // Left keeps only RightSizeable.
                DockStyle dock = (DockStyle)property.GetValue(instance);
                switch (dock)
                {
                    case DockStyle.Top:
                        selection &= ~(SelectionRules.Moveable | SelectionRules.TopSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
                        break;

                    case DockStyle.Bottom:
                        selection &= ~(SelectionRules.Moveable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
                        break;

                    case DockStyle.Left:
                        selection &= ~(SelectionRules.Moveable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable);
                        break;

                    case DockStyle.Right:
                        selection &= ~(SelectionRules.Moveable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable | SelectionRules.RightSizeable);
                        break;

                    // Fill removes moving and every sizing edge.
                    case DockStyle.Fill:
                        selection &= ~(SelectionRules.Moveable | SelectionRules.AllSizeable);
                        break;
                }
            }

            // Checked last, so a locked control gets exactly Visible and Locked regardless of the
            // flags gathered above.
            property = properties["Locked"];
            if (property != null)
            {
                object value = property.GetValue(instance);
                if (value is bool && (bool)value == true)
                {
                    selection = SelectionRules.Visible | SelectionRules.Locked;
                }
            }

            return selection;
        }

        public static System.Collections.Generic.ICollection<SnapLine> GetSnapLines(Control control)
        {
            if (control == null)
            {
                // Unlike GetSelectionRules, a null control throws here.
                throw new System.ArgumentNullException("control");
            }

            // The capacity matches the eight lines that are always added.
            System.Collections.Generic.List<SnapLine> snapLines = new System.Collections.Generic.List<SnapLine>(8);

            Padding margin = control.Margin;
            int width = control.Width;
            int height = control.Height;

            // Edge lines use the control's own coordinates, at 0 and at size minus one. A control
            // 30 pixels high gets Top at 0 and Bottom at 29.
            snapLines.Add(new SnapLine(SnapLineType.Top, 0, SnapLinePriority.Low));
            snapLines.Add(new SnapLine(SnapLineType.Bottom, height - 1, SnapLinePriority.Low));

            snapLines.Add(new SnapLine(SnapLineType.Left, 0, SnapLinePriority.Low));
            snapLines.Add(new SnapLine(SnapLineType.Right, width - 1, SnapLinePriority.Low));

            // Margin lines sit outside the control and have Always priority. Example: a height of
            // 30 with margins of 3 gives Margin.Top at -3 and Margin.Bottom at 33.
            snapLines.Add(new SnapLine(SnapLineType.Horizontal, -(margin.Top), "Margin.Top", SnapLinePriority.Always));
            snapLines.Add(new SnapLine(SnapLineType.Horizontal, margin.Bottom + height, "Margin.Bottom", SnapLinePriority.Always));

            snapLines.Add(new SnapLine(SnapLineType.Vertical, -(margin.Left), "Margin.Left", SnapLinePriority.Always));
            snapLines.Add(new SnapLine(SnapLineType.Vertical, margin.Right + width, "Margin.Right", SnapLinePriority.Always));

            return snapLines;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual System.Collections.Generic.ICollection<SnapLine> SnapLines
        {
            get
            {
                // Built anew on each read from the current Width, Height and Margin.
                return GetSnapLines(this);
            }
        }

        #endregion

        #endregion
    }
}
