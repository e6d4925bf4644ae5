namespace NORREFEN.Ixdalin.WindowsFormsIntegration
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Forms.Integration;
    using Design;
    using Ctrl = System.Windows.Controls;
    using Control = System.Windows.Forms.Control;
    using DragEventHandler = System.Windows.Forms.DragEventHandler;
    using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
    using Media = System.Windows.Media;
    using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

    /// <summary>
    /// The ElementHost control is used to host Windows Presentation Foundation elements within a Windows Forms application.
    /// </summary>
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    [DesignerSerializer(typeof(NonSerializingElementHostCodeDomSerializer), typeof(CodeDomSerializer))]
    public class NonSerializingElementHost : ElementHost
    {
    }

    public partial class ElementHost : System.Windows.Forms.Integration.ElementHost
    {
        #region WF: events redeclaration

        /// <summary>
        /// The base host hides these events from the designer and from IntelliSense. Redeclaring
        /// them with 'new' and these attributes shows them again. The accessors forward to base, so
        /// handlers share the base list and the On* calls in the Child_* methods reach them.
        /// </summary>
        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event EventHandler Click
        {
            // Handlers must go on base.Click and not on a field of this class, or the OnClick
            // calls below would never reach them.
            add { base.Click += value; }
            remove { base.Click -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event DragEventHandler DragDrop
        {
            add { base.DragDrop += value; }
            remove { base.DragDrop -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event DragEventHandler DragEnter
        {
            add { base.DragEnter += value; }
            remove { base.DragEnter -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event EventHandler DragLeave
        {
            add { base.DragLeave += value; }
            remove { base.DragLeave -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event DragEventHandler DragOver
        {
            add { base.DragOver += value; }
            remove { base.DragOver -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event KeyEventHandler KeyDown
        {
            add { base.KeyDown += value; }
            remove { base.KeyDown -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event KeyEventHandler KeyUp
        {
            add { base.KeyUp += value; }
            remove { base.KeyUp -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event MouseEventHandler MouseClick
        {
            add { base.MouseClick += value; }
            remove { base.MouseClick -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event MouseEventHandler MouseDown
        {
            add { base.MouseDown += value; }
            remove { base.MouseDown -= value; }
        }
        

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event MouseEventHandler MouseMove
        {
            add { base.MouseMove += value; }
            remove { base.MouseMove -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public new event MouseEventHandler MouseUp
        {
            add { base.MouseUp += value; }
            remove { base.MouseUp -= value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementHost" /> class.
        /// </summary>
        public ElementHost()
        {
            // Set translators so the host's ForeColor and BackColor
            // are carried over to the hosted WPF control.
            PropertyMap["ForeColor"] = ForeColorPropertyTranslator;
            // The indexer replaces any ForeColor or BackColor translator already in the map, while
            // Add fails on a key already present.
            PropertyMap["BackColor"] = BackColorPropertyTranslator;

            // Handle the child changing so we can connect or disconnect the
            // event forwarding.
            this.ChildChanged += ElementHost_ChildChanged;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Integration.ElementHost" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // PropertyMap must be explicitly cleaned up.
                PropertyMap.Remove("ForeColor");
                PropertyMap.Remove("BackColor");

                // Events are unhooked only from the current child. A previous child was already
                // released in ElementHost_ChildChanged.
                if (this.Child != null)
                {
                    // Clean up our events.
                    this.BlockEvents(this.Child);
                }

                // Detaching before base.Dispose stops a child change during teardown from hooking
                // events onto a host that is being disposed.
                this.ChildChanged -= this.ElementHost_ChildChanged;

                FrameworkElement child = this.Child as FrameworkElement;

                if (child != null)
                {
                    // Removing a handler that was never added has no effect, so this is harmless
                    // for any child that is a FrameworkElement.
                    child.SizeChanged -= childFrameworkElement_SizeChanged;
                }
            }

            base.Dispose(disposing);
        }

        #region Private methods

            #region EventHandling

            /// <summary>
            /// Handle the child being changed on the host.
            /// </summary>
            private void ElementHost_ChildChanged(
                object sender,
                ChildChangedEventArgs e)
            {
                // A previous child that is not a UIElement is skipped, because BlockEvents needs a
                // UIElement.
                UIElement previousChild
                    = e.PreviousChild as UIElement;

                // Unhooking the old child first stops its events from reaching this host after it
                // is replaced. It also stops a child that is set again from being hooked twice.
                if (previousChild != null)
                {
                    // Clean up event handling and hosting.
                    this.BlockEvents(previousChild);
                }

                UIElement child = this.Child;

                // When Child is set to null, only the old child is released and nothing new is
                // hooked.
                if(child != null)
                {
                    // Match the new child's properties to the host's.
                    this.ApplyProperties(child);

                    // Hook up events int the new child for translation.
                    this.ForwardEvents(child);
                }
            }

            /// <summary>
            /// This must list exactly the handlers in ForwardEvents. A handler added there and not
            /// removed here keeps the old child's events firing into this host.
            /// </summary>
            private void BlockEvents(UIElement uiElement)
            {
                uiElement.DragEnter -= this.Child_DragEnter;
                uiElement.DragOver -= this.Child_DragOver;
                uiElement.Drop -= this.Child_Drop;
                uiElement.DragLeave -= this.Child_DragLeave;
                uiElement.GotFocus -= this.Child_GotFocus;
                uiElement.KeyDown -= this.Child_KeyDown;
                uiElement.KeyUp -= this.Child_KeyUp;
                uiElement.LostFocus -= this.Child_LostFocus;
                uiElement.MouseDown -= this.Child_MouseDown;
                uiElement.MouseEnter -= this.Child_MouseEnter;
                uiElement.MouseMove -= this.Child_MouseMove;
                uiElement.MouseLeave -= this.Child_MouseLeave;
                uiElement.MouseUp -= this.Child_MouseUp;
                uiElement.MouseWheel -= this.Child_MouseWheel;
            }

            #endregion

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether the control can accept data that the user drags onto it.
        /// </summary>
        public override bool AllowDrop
        {
            get
            {
                return base.AllowDrop;
            }
            set
            {
                base.AllowDrop = value;

                // The child's AllowDrop follows the host's. A child set later gets the current
                // value from ApplyProperties.
                if (this.Child != null)
                {
                    this.Child.AllowDrop = value;
                }
            }
        }

        #region protected methods

            #region EventHandling

            /// <summary>
            /// Initialize the properties in the child to match the host's.
            /// </summary>
            private void ApplyProperties(UIElement child)
            {
                // Without this, a new child keeps its own AllowDrop value, and drops would not
                // reach the forwarded drag events.
                child.AllowDrop = this.AllowDrop;
            }

            /// <summary>
            /// Forward events from the Child via translation to this host.
            /// </summary>
            private void ForwardEvents(UIElement uiElement)
            {
                // Each handler added here needs a matching removal in BlockEvents.
                uiElement.DragEnter += this.Child_DragEnter;
                uiElement.DragOver += this.Child_DragOver;
                uiElement.Drop += this.Child_Drop;
                uiElement.DragLeave += this.Child_DragLeave;
                uiElement.GotFocus += this.Child_GotFocus;
                uiElement.KeyDown += this.Child_KeyDown;
                uiElement.KeyUp += this.Child_KeyUp;
                uiElement.LostFocus += this.Child_LostFocus;
                uiElement.MouseDown += this.Child_MouseDown;
                uiElement.MouseEnter += this.Child_MouseEnter;
                uiElement.MouseMove += this.Child_MouseMove;
                uiElement.MouseLeave += this.Child_MouseLeave;
                uiElement.MouseUp += this.Child_MouseUp;
                uiElement.MouseWheel += this.Child_MouseWheel;
            }

            #endregion

        #endregion

        #region private static methods

            #region translation

            /// <summary>
            /// Translate the ForeColor property to the WPF child form.
            /// </summary>
            private static void ForeColorPropertyTranslator(object host, string propertyName, object value)
            {
                ElementHost typedHost = host as ElementHost;

                if (typedHost != null)
                {
                    Ctrl.Control control = typedHost.Child as Ctrl.Control;

                    if (control != null)
                    {
                        // Colours reach the child only when it is a WPF Control. Panels and other
                        // plain elements ignore them. The cast throws InvalidCastException if the
                        // value is not a System.Drawing.Color. A new brush is created on every
                        // call.
                        control.Foreground = new Media.SolidColorBrush(TechnologyConverter.ToColor((System.Drawing.Color) value));
                    }
                }
            }

            /// <summary>
            /// Translate the BackColor property to the WPF child form.
            /// </summary>
            private static void BackColorPropertyTranslator(object host, string propertyName, object value)
            {
                ElementHost typedHost = host as ElementHost;

                if (typedHost != null)
                {
                    Ctrl.Control control = typedHost.Child as Ctrl.Control;

                    if (control != null)
                    {
                        // The same rules as the ForeColor translator apply: only a WPF Control
                        // child gets the colour, and the value must be a System.Drawing.Color.
                        control.Background = new Media.SolidColorBrush(TechnologyConverter.ToColor((System.Drawing.Color)value));
                    }
                }
            }

            #endregion

        #endregion

        #region event handling

            #region DragDrop

                /// <summary>
                /// Forward the drag enter events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_DragEnter(object sender, System.Windows.DragEventArgs e)
                {
                    // The drag arguments are converted before the WinForms handlers see them.
                    this.OnDragEnter(TechnologyConverter.ToDragEventArgs(e));
                }

                /// <summary>
                /// Forward the drag over events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_DragOver(
                    object sender,
                    System.Windows.DragEventArgs e)
                {
                    this.OnDragOver(TechnologyConverter.ToDragEventArgs(e));
                }

                /// <summary>
                /// Forward the drop events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_Drop(
                    object sender,
                    System.Windows.DragEventArgs e)
                {
                    this.OnDragDrop(TechnologyConverter.ToDragEventArgs(e));
                }

                /// <summary>
                /// Forward the drag leave events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_DragLeave(
                    object sender,
                    System.Windows.DragEventArgs e)
                {
                    this.OnDragLeave(TechnologyConverter.ToDragEventArgs(e));
                }

            #endregion

            #region Keyboard

                /// <summary>
                /// Forward the got focus events.
                /// </summary>
                /// <param name="sender">The source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_GotFocus(
                    object sender,
                    System.Windows.RoutedEventArgs e)
                {
                    // WPF focus arguments carry nothing WinForms needs, so empty arguments are
                    // passed on.
                    this.OnGotFocus(EventArgs.Empty);
                }

                /// <summary>
                /// Forward the key down events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_KeyDown(
                    object sender,
                    System.Windows.Input.KeyEventArgs e)
                {
                    Keys keys = TechnologyConverter.ToKeys(e);

                    // ModifierKeys is the keyboard state when the event is forwarded. OR-ing it in
                    // lets handlers read Shift, Control and Alt as they would on a native key
                    // event.
                    this.OnKeyDown(new KeyEventArgs(keys | ModifierKeys));
                }

                /// <summary>
                /// Forward the key up events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_KeyUp(
                    object sender,
                    System.Windows.Input.KeyEventArgs e)
                {
                    Keys keys = TechnologyConverter.ToKeys(e);

                    // Modifiers are added the same way as in Child_KeyDown, so KeyUp handlers see
                    // a matching key value.
                    this.OnKeyUp(new KeyEventArgs(keys | ModifierKeys));
                }

                /// <summary>
                /// Forward the Lost Focus event.
                /// </summary>
                /// <param name="sender">The source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_LostFocus(
                    object sender,
                    System.Windows.RoutedEventArgs e)
                {
                    this.OnLostFocus(EventArgs.Empty);
                }

            #endregion

            #region Mouse

                /// <summary>
                /// Forward the mouse down events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_MouseDown(
                    object sender,
                    System.Windows.Input.MouseButtonEventArgs e)
                {
                    this.OnMouseDown(TechnologyConverter.ToMouseEventArgs(e));
                }

                /// <summary>
                /// Forward the mouse enter event.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
                {
                    // Enter and leave carry no position in WinForms, so empty arguments are
                    // passed.
                    this.OnMouseEnter(EventArgs.Empty);
                }

                /// <summary>
                /// Forward the mouse move events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_MouseMove(
                    object sender,
                    System.Windows.Input.MouseEventArgs e)
                {
                    this.OnMouseMove(TechnologyConverter.ToMouseEventArgs(e));
                }

                /// <summary>
                /// Forward the mouse leave event.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_MouseLeave(
                    object sender,
                    System.Windows.Input.MouseEventArgs e)
                {
                    this.OnMouseLeave(EventArgs.Empty);
                }

                /// <summary>
                /// Forward the mouse up events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_MouseUp(
                    object sender,
                    System.Windows.Input.MouseButtonEventArgs e)
                {
                    MouseEventArgs mouseEventArgs
                        = TechnologyConverter.ToMouseEventArgs(e);

                    // WinForms raises Click, then MouseClick, then MouseUp, and this order keeps
                    // that sequence. All three fire on every button release in the child, with no
                    // check that the press began here.
                    this.OnClick(mouseEventArgs);
                    this.OnMouseClick(mouseEventArgs);
                    this.OnMouseUp(mouseEventArgs);
                }

                /// <summary>
                /// Forward the mouse wheel events.
                /// </summary>
                /// <param name="sender">The Source.</param>
                /// <param name="e">Event arguments.</param>
                private void Child_MouseWheel(
                    object sender,
                    System.Windows.Input.MouseWheelEventArgs e)
                {
                    // Wheel events go through the same mouse argument conversion as button events.
                    this.OnMouseWheel(TechnologyConverter.ToMouseEventArgs(e));
                }

            #endregion

        #endregion
    }
}
