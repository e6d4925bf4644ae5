/*
 * Hosts a WinForms editing surface in which child controls can be selected, dragged, resized,
 * aligned, z-ordered, cut, copied, pasted and dropped from drag data. A DesignerFrame holds the
 * edited controls and an AdornerWindow overlay sits above it for selection frames and snap lines.
 * Each control entering the tree is attached: it is tracked in a list, its mouse, drag and
 * property events are wired, and its property notifications go to an UndoEngine. Selection is an
 * ordered list whose first element is the primary selection, and every public selection change
 * raises a cancellable Changing event before a Changed event. Mouse down snapshots the layout,
 * mouse move past a drag threshold starts a move or resize inside a DesignerTransaction, and mouse
 * up commits it and re-parents moved controls. Only one transaction is current at a time, because
 * creating one cancels any open one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    ///   Represents a surface for editing controls.
    /// </summary>
    public class DesignSurface
        : Control, IDesignSurface
    {
        /// <summary>
        /// Property name reported to the undo engine and the change events whenever a control's
        /// child index changes, since z-order is not an ordinary property.
        /// </summary>
        private const string ZIndexPropertyName = "ZIndex";

        /// <summary>
        /// Transparent layer kept in front of the Frame; its RenderMode switches between Selection,
        /// Frame (rubber band) and Lines (snap lines) as the drag state changes.
        /// </summary>
        internal AdornerWindow Overlay;
        /// <summary>
        /// Root container of all edited controls; it is the fallback parent for drops and pastes,
        /// and its AutoScrollPosition drives the relative/absolute location conversions and the
        /// offset clamping.
        /// </summary>
        internal DesignerFrame Frame;

        // Member variables
        private readonly List<Control> DesignerControlsInternal = new List<Control>();
        /// <summary>
        /// True only while the constructor runs, so adding the Frame and the Overlay does not log
        /// or raise ControlAdded.
        /// </summary>
        private bool Initializing;

        /// <summary>
        /// Grid cell size in pixels used for grid snapping, keyboard steps and spacing changes; the
        /// setter keeps it at 2 or more.
        /// </summary>
        private int mGridSize = 8;
        private bool mBringComponentToFrontOnClick;
        private ReadOnlyCollection<Control> mDesignerControls;
        /// <summary>
        /// Created on first use by the Logger property.
        /// </summary>
        private static TraceSource mLogger;
        private Control mPrimarySelection;
        private PropertyGrid mPropertyGridService;
        private bool mReadOnly;
        /// <summary>
        /// Ordered selection; whenever the primary selection is not null it is kept at index 0 by
        /// the PrimarySelection setter and by UpdatePrimarySelection.
        /// </summary>
        private readonly List<Control> SelectedControlsInternal = new List<Control>();
        private ReadOnlyCollection<Control> mSelectedControls;
        private bool mSnapToGrid;
        /// <summary>
        /// When true, the built-in Cut/Copy/Paste items are not inserted into context menus; it can
        /// only change while no controls are attached.
        /// </summary>
        private bool mUserContextMenu;
        /// <summary>
        /// Read when a control is attached to decide whether drag handlers are wired, so it can
        /// only change while no controls are attached.
        /// </summary>
        private bool mUserDrag;
        private bool mUserShortcuts;
        /// <summary>
        /// Receives all property change notifications; set to null on Dispose, which is why every
        /// use checks it first.
        /// </summary>
        private UndoEngine UndoEngine;
        private bool mShowGrid = true;
        /// <summary>
        /// Current zoom factor; the setter scales the Frame by the ratio between the new and old
        /// value.
        /// </summary>
        private float mZoom = 1.0f;
        private bool mZooming;
        /// <summary>
        /// The open transaction, set by the Transaction constructor and cleared when it commits or
        /// cancels.
        /// </summary>
        private DesignerTransaction CurrentTransaction;

        /// <summary>
        /// Set by a left press on a control body and cleared on its mouse up; ControlMouseMove does
        /// nothing while it is false.
        /// </summary>
        private bool IsMouseLeftButtonDown;
        /// <summary>
        /// Last pointer position in screen coordinates, used only to skip repeated mouse-move
        /// events.
        /// </summary>
        private Point LastMousePosition;
        /// <summary>
        /// Last pointer position in this surface's client coordinates, compared with
        /// DesignerMousePosition to skip moves that land on the same client point.
        /// </summary>
        private Point LastDesignerMousePosition;
        /// <summary>
        /// Pointer position in surface client coordinates at the left press; move and resize
        /// offsets are measured from it.
        /// </summary>
        private Point DesignerMouseDownPosition;
        /// <summary>
        /// Current pointer position in surface client coordinates, refreshed as a side effect of
        /// IsSameMousePosition.
        /// </summary>
        private Point DesignerMousePosition;
        /// <summary>
        /// These menu item instances are shared by every hooked context menu; they are inserted on
        /// Opening and removed on Closing, and their ShortcutKeys are also the keys HandleKeys
        /// compares against.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemCut;
        private ToolStripMenuItem ToolStripMenuItemCopy;
        private ToolStripMenuItem ToolStripMenuItemPaste;
        private ToolStripSeparator ToolStripMenuSeparator;
        /// <summary>
        /// True while AddRange re-parents controls, so DetachControl, reached through the old
        /// parent's ControlRemoved, leaves those controls selected.
        /// </summary>
        private bool KeepSelection;
        /// <summary>
        /// True while selected controls are moved between containers during a mouse move, so
        /// container ControlAdded/ControlRemoved do not detach and re-attach them.
        /// </summary>
        private bool ParentsChanging;
        /// <summary>
        /// Container in which a rubber-band selection started; non-null only while that frame is
        /// shown.
        /// </summary>
        private Control ContainerSelectionFrame;
        /// <summary>
        /// Parent and child index of the primary selection when a move starts, used on mouse up to
        /// restore its z-order if it ends in the same parent.
        /// </summary>
        private Control PrimarySelectionParent;
        private int PrimarySelectionControlIndex;
        /// <summary>
        /// Set once the pointer has moved past the drag threshold; reset on mouse up, and
        /// HandleKeys ignores keys while it is set.
        /// </summary>
        internal bool Dragging;
        /// <summary>
        /// Resizing and Moving are set by InitiateResize and InitiateMove on the first drag step
        /// and are reset by BehaviorMouseUp.
        /// </summary>
        private bool Resizing;
        private bool Moving;
        /// <summary>
        /// Container under the pointer during a mouse move, found with the selected controls
        /// excluded, and the selected controls are moved into it on mouse up.
        /// </summary>
        private Control PossibleParent;
        /// <summary>
        /// Designer of PossibleParent, which receives drag enter, over, leave and drop
        /// notifications for the moved controls.
        /// </summary>
        private IParentControlDesigner PossibleParentControlDesigner;
        /// <summary>
        /// Snap-line helper for the current mouse or keyboard operation; it stays null while
        /// SnapToGrid is on.
        /// </summary>
        private DragAssistanceManager DragManager;
        /// <summary>
        /// One-shot timer that hides snap lines shown by a keyboard move or resize after
        /// DesignerUtilities.SnapLineDelay.
        /// </summary>
        private System.Windows.Forms.Timer SnapLineTimer;

        /// <summary>
        /// Builds the surface with the Frame first and the Overlay added after it and brought to
        /// front, so the overlay draws above the edited controls.
        /// </summary>
        public DesignSurface()
        {
            this.Initializing = true;

            this.mDesignerControls = new ReadOnlyCollection<Control>(DesignerControlsInternal);
            this.mSelectedControls = new ReadOnlyCollection<Control>(SelectedControlsInternal);

            // The undo engine is created before any control can be attached, because attaching
            // reports Parent and Location to it.
            this.UndoEngine = new UndoEngine(this);

            // Both children are anchored on all sides and start at the surface's size, so they
            // follow later resizes.
            this.Frame = new DesignerFrame(this);
            this.Frame.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Frame.Size = this.Size;
            this.Frame.ScrollingChanged += OnScrollingChanged;
            // AddInternal is used because the custom control collection's public Add throws.
            this.ControlsInternal.AddInternal(this.Frame);

            this.Overlay = new AdornerWindow(this);
            this.Overlay.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Overlay.Size = this.Size;
            this.ControlsInternal.AddInternal(this.Overlay);
            this.Overlay.BringToFront();

            // Gives the Frame a DesignerContextMenuStrip if it has none, so clicks on empty space
            // also get Paste.
            this.InstallContextMenuHook(this.Frame);

            // All three items share one click handler that dispatches on the sender.
            this.ToolStripMenuItemCut = new ToolStripMenuItem(Language.Cut, Properties.Resources.CutHS, this.ContextMenuItem_Click, Keys.X | Keys.Control);
            this.ToolStripMenuItemCopy = new ToolStripMenuItem(Language.Copy, Properties.Resources.CopyHS, this.ContextMenuItem_Click, Keys.C | Keys.Control);
            this.ToolStripMenuItemPaste = new ToolStripMenuItem(Language.Paste, Properties.Resources.PasteHS, this.ContextMenuItem_Click, Keys.V | Keys.Control);
            this.ToolStripMenuSeparator = new ToolStripSeparator();

            // Creates the snap-line timer; Dispose detaches and disposes it.
            this.InitializeBehaviors();

            this.Initializing = false;
        }

        /// <summary>
        /// Releases in an order where each step still has what it needs: an open transaction is
        /// cancelled while the surface is intact, attached controls are deleted, and the undo
        /// engine goes last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up any resources being used.
                if (this.InTransaction)
                {
                    // Cancelling raises TransactionClosing and TransactionClosed with a commit
                    // flag of false.
                    this.CurrentTransaction.Cancel();
                }

                if (this.Frame != null)
                {
                    this.Frame.ScrollingChanged -= OnScrollingChanged;
                }

                if (this.SnapLineTimer != null)
                {
                    this.SnapLineTimer.Tick -= this.SnapLineTimer_Tick;
                    this.SnapLineTimer.Dispose();
                    this.SnapLineTimer = null;
                }

                // Deselects and then removes and disposes every attached control that has a parent
                // and is not a nested designer.
                this.DeleteControls();

                if (this.Frame != null)
                {
                    // Removes the Opening/Closing hooks and disposes the Frame's menu if it is a
                    // DesignerContextMenuStrip.
                    this.UninstallContextMenuHook(this.Frame);
                }
                if (this.ToolStripMenuItemCut != null)
                {
                    this.ToolStripMenuItemCut.Click -= this.ContextMenuItem_Click;
                    this.ToolStripMenuItemCut.Dispose();
                    this.ToolStripMenuItemCut = null;
                }
                if (this.ToolStripMenuItemCopy != null)
                {
                    this.ToolStripMenuItemCopy.Click -= this.ContextMenuItem_Click;
                    this.ToolStripMenuItemCopy.Dispose();
                    this.ToolStripMenuItemCopy = null;
                }
                if (this.ToolStripMenuItemPaste != null)
                {
                    this.ToolStripMenuItemPaste.Click -= this.ContextMenuItem_Click;
                    this.ToolStripMenuItemPaste.Dispose();
                    this.ToolStripMenuItemPaste = null;
                }
                if (this.ToolStripMenuSeparator != null)
                {
                    this.ToolStripMenuSeparator.Dispose();
                    this.ToolStripMenuSeparator = null;
                }

                // After this, UndoEngine is null, and the property-change handlers check for null
                // before forwarding.
                if (this.UndoEngine != null)
                {
                    this.UndoEngine.Dispose();
                    this.UndoEngine = null;
                }
            }
            base.Dispose(disposing);
        }

        // Properties
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether the designer brings the control to front on click.")]
        [DefaultValue(false)]
        public bool BringComponentToFrontOnClick
        {
            // When true, a left press on a control brings it to front with ZIndex notifications,
            // and after a mouse move the primary selection's earlier child index is not restored.
            get
            {
                return this.mBringComponentToFrontOnClick;
            }
            set
            {
                if (this.mBringComponentToFrontOnClick != value)
                {
                    this.mBringComponentToFrontOnClick = value;
                }
            }
        }
        /// <summary>
        /// Stored on the Frame; assigning a strip here replaces the Frame's strip as is, because
        /// the Opening/Closing hooks are attached only by InstallContextMenuHook.
        /// </summary>
        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                return this.Frame.ContextMenuStrip;
            }
            set
            {
                this.Frame.ContextMenuStrip = value;
            }
        }
        /// <summary>
        /// Casts to the nested ControlCollection installed by CreateControlsInstance, which exposes
        /// AddInternal.
        /// </summary>
        private ControlCollection ControlsInternal
        {
            get
            {
                return (ControlCollection)this.Controls;
            }
        }
        /// <summary>
        /// Read-only live view of the attached controls; it changes as controls are attached or
        /// detached.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReadOnlyCollection<Control> DesignerControls
        {
            get
            {
                return this.mDesignerControls;
            }
        }
        /// <summary>
        /// Values below 2 throw ArgumentOutOfRangeException; a change repaints the Frame so the
        /// grid is redrawn.
        /// </summary>
        [Category("Design")]
        [Description("Gets or sets the size of the grid.")]
        [DefaultValue(8)]
        public int GridSize
        {
            get
            {
                return this.mGridSize;
            }
            set
            {
                if (value < 2)
                {
                    throw new ArgumentOutOfRangeException("value", value, "The value must be greater than or equal to 2.");
                }
                if (this.mGridSize != value)
                {
                    this.mGridSize = value;
                    this.Frame.Invalidate();
                }
            }
        }
        /// <summary>
        /// Lazily creates a TraceSource named after this type's full name, which is the name trace
        /// configuration must use.
        /// </summary>
        private static TraceSource Logger
        {
            get
            {
                if (DesignSurface.mLogger == null)
                {
                    DesignSurface.mLogger = new TraceSource(typeof(DesignSurface).FullName);
                }
                return DesignSurface.mLogger;
            }
        }
        /// <summary>
        /// Setting a control moves it to index 0 of the selection, or inserts it there if it was
        /// not selected. For example, with [A, B, C] selected, setting B gives [B, A, C]. Null
        /// leaves the list alone. Only PrimarySelectionChanged is raised, even when the insert
        /// grows the selection.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control PrimarySelection
        {
            get
            {
                return this.mPrimarySelection;
            }
            internal set
            {
                if (this.mPrimarySelection != value)
                {
                    this.mPrimarySelection = value;
                    if (this.mPrimarySelection != null)
                    {
                        // Removing first lets the control be re-inserted at the front without a
                        // duplicate.
                        if (this.SelectedControlsInternal.Contains(this.mPrimarySelection))
                        {
                            this.SelectedControlsInternal.Remove(this.mPrimarySelection);
                        }
                        if (this.SelectedControlsInternal.Count == 0 || this.SelectedControlsInternal[0] != this.mPrimarySelection)
                        {
                            this.SelectedControlsInternal.Insert(0, this.mPrimarySelection);
                        }
                    }
                    // Raised only when the value actually changed.
                    this.OnPrimarySelectionChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Assigning a grid immediately shows the current selection in it, and every later
        /// selection change is pushed to it.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets the property grid to provide a user interface for browsing the properties of the selected controls.")]
        public PropertyGrid PropertyGridService
        {
            get
            {
                return this.mPropertyGridService;
            }
            set
            {
                if (this.mPropertyGridService != value)
                {
                    this.mPropertyGridService = value;
                    this.UpdatePropertyGrid();
                }
            }
        }
        /// <summary>
        /// Switching on clears the selection. A SelectedControlsChanging handler can cancel that,
        /// and most mouse, drag, key and menu handlers then return early.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether the user can move or edit controls.")]
        public bool ReadOnly
        {
            get
            {
                return this.mReadOnly;
            }
            set
            {
                if (this.mReadOnly != value)
                {
                    this.mReadOnly = value;
                    if (this.mReadOnly)
                    {
                        // Goes through the public DeselectAll, so the Changing and Changed events
                        // are raised.
                        this.DeselectAll();
                    }
                }
            }
        }
        /// <summary>
        /// Live read-only view of the selection, with the primary selection first.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ReadOnlyCollection<Control> SelectedControls
        {
            get
            {
                return this.mSelectedControls;
            }
        }
        /// <summary>
        /// Forwarded from the Frame; changes are relayed through ScrollingChanged.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Scrolling
        {
            get
            {
                return this.Frame.Scrolling;
            }
        }
        /// <summary>
        /// A change only repaints the Frame.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets a value indicating whether the grid is visible.")]
        [DefaultValue(true)]
        public bool ShowGrid
        {
            get
            {
                return this.mShowGrid;
            }
            set
            {
                if (this.mShowGrid != value)
                {
                    this.mShowGrid = value;
                    this.Frame.Invalidate();
                }
            }
        }
        /// <summary>
        /// Switches move and resize snapping from DragAssistanceManager snap lines to grid
        /// rounding, and makes arrow keys move and resize in grid steps.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether the controls snap to the grid.")]
        [DefaultValue(false)]
        public bool SnapToGrid
        {
            get
            {
                return this.mSnapToGrid;
            }
            set
            {
                if (this.mSnapToGrid != value)
                {
                    this.mSnapToGrid = value;
                    this.Frame.Invalidate();
                }
            }
        }
        /// <summary>
        /// Changing it throws once controls are attached, because each control's menu hook is
        /// installed when it is attached.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether the user builds the context menus rather the designer.")]
        [DefaultValue(false)]
        public bool UserContextMenu
        {
            get
            {
                return this.mUserContextMenu;
            }
            set
            {
                if (this.mUserContextMenu != value)
                {
                    // Checked before the value changes, so a failed change leaves the surface as
                    // it was.
                    if (this.DesignerControlsInternal.Count > 0)
                    {
                        throw new InvalidOperationException("The designer mustn't contain controls to change the value.");
                    }
                    this.mUserContextMenu = value;
                    // True removes the Frame's hook, disposing a designer-created strip, and false
                    // installs it again.
                    if (this.mUserContextMenu)
                    {
                        this.UninstallContextMenuHook(this.Frame);
                    }
                    else
                    {
                        this.InstallContextMenuHook(this.Frame);
                    }
                }
            }
        }
        /// <summary>
        /// Fixed while controls are attached, because WireControlEvents and UnwireControlEvents
        /// both read this flag to decide whether to add or remove drag handlers.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether the user handles drag&drop actions rather the designer.")]
        [DefaultValue(false)]
        public bool UserDrag
        {
            get
            {
                return this.mUserDrag;
            }
            set
            {
                if (this.mUserDrag != value)
                {
                    // Only the empty-surface state allows the change.
                    if (this.DesignerControlsInternal.Count > 0)
                    {
                        throw new InvalidOperationException("The designer mustn't contain controls to change the value.");
                    }
                    this.mUserDrag = value;
                }
            }
        }
        /// <summary>
        /// When true, Cut, Copy, Paste and Delete keys are left to the host, while arrow-key moves,
        /// resizes and reordering are still handled.
        /// </summary>
        [Category("Behavior")]
        [Description("Gets or sets a value indicating whether the user handles shortcuts and keys rather the designer.")]
        [DefaultValue(false)]
        public bool UserShortcuts
        {
            get
            {
                return this.mUserShortcuts;
            }
            set
            {
                if (this.mUserShortcuts != value)
                {
                    this.mUserShortcuts = value;
                }
            }
        }
        /// <summary>
        /// Scales the Frame by new/old. For example, going from 1.0 to 1.5 scales by 1.5, and then
        /// going to 2.0 scales by 1/1.5*2, about 1.333, so the net factor matches the new zoom.
        /// AutoScroll is off during the scale and Zooming is true throughout.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the zoom level of the run mode surface.")]
        [DefaultValue(1f)]
        public float Zoom
        {
            get
            {
                return this.mZoom;
            }
            set
            {
                if (this.mZoom != value)
                {
                    this.mZooming = true;
                    this.Frame.AutoScroll = false;
                    // The factor is relative to the current zoom because Scale multiplies the
                    // existing sizes.
                    var factor = 1f / this.mZoom * value;
                    this.mZoom = value;
                    // Scaling happens before AutoScroll is restored, so the scroll range is
                    // recomputed once for the new sizes.
                    this.Frame.Scale(new SizeF(factor, factor));
                    this.Frame.AutoScroll = true;
                    this.mZooming = false;
                    this.OnZoomChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// True only while the Zoom setter is scaling the Frame.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Zooming
        {
            get
            {
                return this.mZooming;
            }
        }

        // Events
        [Description("Occurs when the PrimarySelection has changed.")]
        public event EventHandler PrimarySelectionChanged;

        /// <summary>
        /// Raised after the selection list changed and after the property grid was updated.
        /// </summary>
        [Description("Occurs when the SelectedControls has changed.")]
        public event EventHandler SelectedControlsChanged;

        /// <summary>
        /// Raised before a public selection change with the prospective list; setting Cancel leaves
        /// the selection untouched.
        /// </summary>
        [Description("Occurs when the SelectedControls are changing.")]
        public event EventHandler<SelectedControlsEventArgs> SelectedControlsChanging;

        /// <summary>
        /// PropertyChanging and PropertyChanged are raised only through PropagatePropertyChanging
        /// and PropagatePropertyChanged; the public OnPropertyChanging/OnPropertyChanged methods
        /// only notify the undo engine.
        /// </summary>
        [Description("Occurs when a property of a control is in the process of being changed.")]
        public event EventHandler<ObjectPropertyChangingEventArgs> PropertyChanging;

        [Description("Occurs when a property of a control has been changed.")]
        public event EventHandler<ObjectPropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Relays the Frame's ScrollingChanged with this surface as sender.
        /// </summary>
        [Description("Occurs when Scrolling has changed.")]
        public event EventHandler ScrollingChanged;

        /// <summary>
        /// Raised after the Frame has been rescaled.
        /// </summary>
        [Description("Occurs when Zoom has been changed.")]
        public event EventHandler ZoomChanged;

        // Private methods
        private void OnPrimarySelectionChanged(EventArgs e)
        {
            // Logs the new primary selection before handlers run.
            DesignSurface.Logger.TraceInformation("OnPrimarySelectionChanged to {0}", this.mPrimarySelection);

            if (this.PrimarySelectionChanged != null)
            {
                this.PrimarySelectionChanged(this, e);
            }
        }

        private void OnPropertyChanging(ObjectPropertyChangingEventArgs e)
        {
            // Logs at verbose level before raising; values are only logged for the Changed case.
            DesignSurface.LogPropertyChange(true, e.Object, e.PropertyName, null, null);

            if (this.PropertyChanging != null)
            {
                this.PropertyChanging(this, e);
            }
        }

        private void OnPropertyChanged(ObjectPropertyChangedEventArgs e)
        {
            // Old and new values go to the log before handlers see the event.
            DesignSurface.LogPropertyChange(false, e.Object, e.PropertyName, e.OldValue, e.NewValue);

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        private void OnSelectedControlsChanged(EventArgs e)
        {
            // The grid is refreshed first, so Changed handlers see it already showing the new
            // selection.
            this.UpdatePropertyGrid();

            DesignSurface.Logger.TraceInformation("OnSelectedControlsChanged Count={0}", this.SelectedControlsInternal.Count);

            if (this.SelectedControlsChanged != null)
            {
                this.SelectedControlsChanged(this, e);
            }
        }

        private void OnSelectedControlsChanging(SelectedControlsEventArgs e)
        {
            // Handlers run before logging, so the log records whether one of them set Cancel.
            if (this.SelectedControlsChanging != null)
            {
                this.SelectedControlsChanging(this, e);
            }

            DesignSurface.Logger.TraceInformation("OnSelectedControlsChanging Old Count={0}, New Count={1}, Cancel={2}",
                this.SelectedControlsInternal.Count,
                e.PreliminarySelectedControls == null ? 0 : e.PreliminarySelectedControls.Count,
                e.Cancel);
        }

        private void OnScrollingChanged(object sender, EventArgs e)
        {
            // Copied to a local before the null check, so a handler removed between the check and
            // the call is not invoked on null.
            EventHandler handler = this.ScrollingChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnZoomChanged(EventArgs e)
        {
            if (this.ZoomChanged != null)
            {
                this.ZoomChanged(this, e);
            }
        }

        private bool CanDrop(Type type, Point location)
        {
            // The container under the screen point, or the Frame if there is none. A drop is
            // allowed when that container has no parent-designer interface or accepts the type.
            IParentControlDesigner parentDesigner = this.GetParentAt(location, false) as IParentControlDesigner;
            return (parentDesigner == null || parentDesigner.CanParent(type));
        }

        private static object FormatValue(object value)
        {
            // Only one-dimensional arrays are expanded, for example int[] {1, 2, 3} becomes "{ 1,
            // 2, 3 }". Other values, including multi-dimensional arrays, are returned unchanged
            // for StringBuilder to format.
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("{ ");
                int max = array.GetLength(0);
                for (int i = 0; i < max; ++i)
                {
                    sb.Append(array.GetValue(i));
                    if (i < max - 1)
                        sb.Append(", ");
                }
                sb.Append(" }");
                return sb.ToString();
            }
            return value;
        }

        private static Type GetControlType(IDataObject data)
        {
            // Drag data must carry a Type under the key typeof(Type).FullName, and only a
            // non-abstract Control or subclass is accepted. Null makes the drag handlers treat the
            // data as foreign and forward it to the surface's own drag events.
            Type type = data.GetData(typeof(Type).FullName) as Type;
            if (type != null && !type.IsAbstract)
            {
                if (type.IsSubclassOf(typeof(Control)) || type == typeof(Control))
                {
                    return type;
                }
            }
            return null;
        }

        private Control GetParentAt(Point location, bool excludeSelectedControls)
        {
            // Excluding the selected controls stops a dragged container from being found as its
            // own target; if no attached container contains the point, the Frame is the answer.
            Control parent = this.GetParentAt(location, this.Frame, excludeSelectedControls ? this.SelectedControlsInternal : null);
            if (parent != null)
            {
                return parent;
            }
            return this.Frame;
        }

        private Control GetParentAt(Point point, Control parent, IList<Control> excludeList)
        {
            Control retValue;
            // Children are visited in collection order, which in WinForms is front-to-back
            // z-order, so the frontmost match wins.
            foreach (Control control in parent.Controls)
            {
                // An excluded control is skipped together with its whole subtree.
                if (excludeList == null || !excludeList.Contains(control))
                {
                    // Descending before testing the control itself makes the deepest nested
                    // container win over its ancestors.
                    retValue = this.GetParentAt(point, control, excludeList);
                    if (retValue != null)
                    {
                        return retValue;
                    }
                    // Only visible, attached controls that yield a container from
                    // GetControlsContainer can be drop targets, and the point is tested in that
                    // container's client area.
                    if (control.Visible && this.DesignerControlsInternal.Contains(control))
                    {
                        retValue = DesignerUtilities.GetControlsContainer(control);
                        if (retValue != null)
                        {
                            if (retValue.ClientRectangle.Contains(retValue.PointToClient(point)))
                            {
                                return retValue;
                            }
                        }
                    }
                }
            }
            return null;
        }

        private static void LogPropertyChange(bool changing, object obj, string propertyName, object oldValue, object newValue)
        {
            // The message is only built when the switch allows Verbose, so normal operation skips
            // the string work.
            if (Logger.Switch.ShouldTrace(TraceEventType.Verbose))
            {
                string componentName = obj != null ? obj.ToString() : string.Empty;
                string memberName = !string.IsNullOrEmpty(propertyName) ? propertyName.ToString() : string.Empty;

                StringBuilder sb = new StringBuilder(255);
                sb.Append("Component '");
                sb.Append(componentName);
                sb.Append("' ");
                sb.Append(changing ? "Changing" : "Changed");
                sb.Append(": ");
                sb.Append(memberName);
                if (!changing)
                {
                    sb.Append(" = ");
                    sb.Append(FormatValue(oldValue) ?? "null");
                    sb.Append(" -> ");
                    sb.Append(FormatValue(newValue) ?? "null");
                }
                Logger.TraceVerbose(sb.ToString());
            }
        }

        private void OptimizedUpdate()
        {
            // Forces pending paints of invalidated areas to run now, so each drag step is drawn
            // before the next mouse event, then blocks the thread for about a millisecond.
            this.Update();
            Thread.Sleep(1);
        }

        private void UpdatePropertyGrid()
        {
            if (this.mPropertyGridService != null)
            {
                // An array copy is handed over, so later changes to the selection list do not
                // reach the grid until the next update.
                this.mPropertyGridService.SelectedObjects = this.SelectedControlsInternal.ToArray();
            }
        }

        private bool IsSameMousePosition(Point screenPoint)
        {
            // True when the screen point is unchanged. Otherwise both caches and
            // DesignerMousePosition are updated, and BehaviorMouseMove relies on that update
            // having happened before it reads DesignerMousePosition.
            if (this.LastMousePosition == screenPoint)
            {
                return true;
            }
            this.LastMousePosition = screenPoint;

            // The client point is compared too, because different screen points can map to the
            // same client point.
            this.DesignerMousePosition = this.PointToClient(screenPoint);

            if (this.LastDesignerMousePosition == this.DesignerMousePosition)
            {
                return true;
            }
            this.LastDesignerMousePosition = this.DesignerMousePosition;

            return false;
        }

        private void CopyInternal()
        {
            // Each selected control is captured as a DesignerControlPropertyStore.
            List<DesignerControlPropertyStore> items = new List<DesignerControlPropertyStore>();
            DesignerControlPropertyStore store;
            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control != null)
                {
                    store = new DesignerControlPropertyStore(this);
                    store.Store(control);
                    items.Add(store);
                }
            }

            DataObject dataObject = new DataObject();
            // The whole list goes under the store's custom format name with auto-conversion
            // allowed.
            dataObject.SetData(DesignerControlPropertyStore.Format.Name, true, items);

            // With copy set to false, the data is not kept on the clipboard after the application
            // exits.
            Clipboard.SetDataObject(dataObject, false);
        }

        private Control[] PasteInternal()
        {
            // Returns null when the clipboard lacks the custom format or holds something other
            // than a store list. Stores whose CreateInstance returns null are skipped, so the
            // result can be shorter than what was copied, or empty.
            IDataObject dataObject = Clipboard.GetDataObject();
            if (!dataObject.GetDataPresent(DesignerControlPropertyStore.Format.Name))
            {
                return null;
            }

            List<DesignerControlPropertyStore> items = dataObject.GetData(DesignerControlPropertyStore.Format.Name, true) as List<DesignerControlPropertyStore>;
            if (items == null)
            {
                return null;
            }

            List<Control> controls = new List<Control>();
            Control control;
            foreach (DesignerControlPropertyStore item in items)
            {
                // Each store recreates a new control for this surface; the copied originals are
                // not reused.
                control = item.CreateInstance(this);
                if (control != null)
                {
                    controls.Add(control);
                }
            }

            return controls.ToArray();
        }

        private void ShowSelectionFrame(Control container, Point screenPoint)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // Starts a rubber-band selection inside the given container, with the start point
            // converted to Overlay coordinates and the overlay switched to frame drawing.
            this.ContainerSelectionFrame = container;
            this.Overlay.RenderMode = AdornerWindow.RenderModes.Frame;
            this.Overlay.SetFrameStartLocation(this.Overlay.PointToClient(screenPoint));
        }

        private void UpdateSelectionFrame(Point screenPoint)
        {
            if (this.ContainerSelectionFrame == null)
            {
                return;
            }
            // Ignored unless a frame was started, so moves after a press outside a container draw
            // nothing.
            this.Overlay.SetFrameEndLocation(this.Overlay.PointToClient(screenPoint));
            this.OptimizedUpdate();
        }

        private void HideSelectionFrame()
        {
            if (this.ContainerSelectionFrame == null)
            {
                return;
            }
            // A click without drag leaves an empty frame, which selects nothing new and keeps the
            // selection made on mouse down.
            if (!this.Overlay.FrameBounds.Size.IsEmpty)
            {
                // The frame is converted from Overlay coordinates through screen coordinates into
                // the container's client space before the controls inside it are collected.
                Rectangle rect = this.Overlay.RectangleToScreen(this.Overlay.FrameBounds);
                rect = this.ContainerSelectionFrame.RectangleToClient(rect);
                List<Control> controls = DesignerUtilities.GetControlsInRectangle(this.ContainerSelectionFrame, rect);
                if (controls != null && controls.Count > 0)
                {
                    // Replaces the selection, because SelectControls(params) does not extend it.
                    this.SelectControls(controls.ToArray());
                }
            }
            // Always returns the overlay to selection drawing and ends the frame, whether or not
            // anything was selected.
            this.Overlay.RenderMode = AdornerWindow.RenderModes.Selection;
            this.ContainerSelectionFrame = null;
        }

        private void UpdatePrimarySelection()
        {
            // The first remaining selected control becomes primary, or null when nothing is left.
            if (this.SelectedControlsInternal.Count == 0)
            {
                this.PrimarySelection = null;
                return;
            }
            this.PrimarySelection = this.SelectedControlsInternal[0];
        }

        // Selection handling
        private bool SelectControlInternal(Control control)
        {
            // Adds without raising events. It throws for null or unattached controls and returns
            // false for duplicates, so callers can decide whether to raise Changed.
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (!this.DesignerControlsInternal.Contains(control))
            {
                throw new ArgumentException("The control must be known to the designer.", "control");
            }
            if (this.SelectedControlsInternal.Contains(control))
            {
                return false;
            }
            // Appended at the end, so the current primary keeps index 0.
            this.SelectedControlsInternal.Add(control);
            // Only the first control into an empty selection becomes primary.
            if (this.SelectedControlsInternal.Count == 1)
            {
                this.UpdatePrimarySelection();
            }
            return true;
        }

        private bool SelectControlsInternal(IList<Control> controls)
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }
            // Every control is processed even after a change is found, and the result is true if
            // any was newly added.
            bool changed = false;
            for (int i = 0; i < controls.Count; i++)
            {
                if (this.SelectControlInternal(controls[i]))
                {
                    changed = true;
                }
            }
            return changed;
        }

        private bool DeselectControlInternal(Control control)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (!this.SelectedControlsInternal.Contains(control))
            {
                return false;
            }
            this.SelectedControlsInternal.Remove(control);
            if (this.mPrimarySelection == control)
            {
                this.UpdatePrimarySelection();
            }
            return true;
        }

        private bool DeselectControlsInternal(IList<Control> controls)
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }
            bool changed = false;
            // Walking backwards lets callers pass SelectedControlsInternal itself: removing from
            // the end keeps the remaining indices valid, and the primary at index 0 goes last, so
            // UpdatePrimarySelection runs only when the list is about to empty.
            for (int i = controls.Count - 1; i >= 0; i--)
            {
                if (this.DeselectControlInternal(controls[i]))
                {
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Moves or adds controls into parent. Controls the parent's designer refuses go to
        /// alternativeParent when one is given, and are otherwise skipped. With maintainLocation
        /// each control keeps its screen position: a control at screen (300,200) moved into a
        /// parent whose client origin is at screen (250,150) ends at (50,50).
        /// </summary>
        private void AddControlsInternal(Control parent, IEnumerable<Control> controls, bool allowBringToFront, bool selectControl, bool maintainLocation, Control alternativeParent)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }
            if (parent.Controls.IsReadOnly)
            {
                throw new ArgumentException("The control collection must be not read-only.", "parent");
            }

            Point screenPoint;
            IParentControlDesigner parentControlDesigner = parent as IParentControlDesigner;
            List<Control> controlList = new List<Control>();
            List<Point> locationList = new List<Point>();
            List<Control> alternativeControlList = new List<Control>();
            List<Point> alternativeLocationList = new List<Point>();
            bool isParentControl;

            foreach (Control control in controls)
            {
                // Nulls, the parent itself and controls already directly in parent are skipped.
                if (control != null && control != parent && control.Parent != parent)
                {
                    isParentControl = true;
                    // A parent without IParentControlDesigner accepts every type.
                    if (parentControlDesigner != null && !parentControlDesigner.CanParent(control.GetType()))
                    {
                        isParentControl = false;
                    }
                    // Screen positions are taken before re-parenting, because Location changes
                    // meaning once the parent changes. The location lists stay index-aligned with
                    // their control lists.
                    if (maintainLocation)
                    {
                        screenPoint = control.PointToScreen(Point.Empty);
                        if (isParentControl)
                        {
                            locationList.Add(parent.PointToClient(screenPoint));
                        }
                        else if (alternativeParent != null)
                        {
                            alternativeLocationList.Add(alternativeParent.PointToClient(screenPoint));
                        }
                    }
                    if (isParentControl)
                    {
                        controlList.Add(control);
                    }
                    else if (alternativeParent != null)
                    {
                        alternativeControlList.Add(control);
                    }
                }
            }

            if (controlList.Count > 0)
            {
                parent.SuspendLayout();
                // Adding a control to a new parent removes it from the old one; KeepSelection
                // makes the resulting DetachControl leave it selected.
                this.KeepSelection = true;
                parent.Controls.AddRange(controlList.ToArray());
                this.KeepSelection = false;
                if (allowBringToFront)
                {
                    // The parent designer may forbid child-index changes, in which case the added
                    // controls keep the order AddRange gave them.
                    if (parentControlDesigner == null || parentControlDesigner.AllowSetChildIndex)
                    {
                        // Walking backwards means the first control in the list ends frontmost.
                        for (int i = controlList.Count - 1; i >= 0; i--)
                        {
                            controlList[i].BringToFront();
                            if (!controlList[i].ContainsFocus)
                            {
                                controlList[i].Focus();
                            }
                        }
                    }
                }
                if (selectControl)
                {
                    // Extends the current selection with the added controls.
                    this.SelectControls(true, controlList.ToArray());
                }
                if (maintainLocation)
                {
                    // Locations are applied only where the parent designer allows setting them.
                    if (parentControlDesigner == null || parentControlDesigner.AllowSetLocation)
                    {
                        for (int i = 0; i < controlList.Count; i++)
                        {
                            controlList[i].Location = locationList[i];
                        }
                    }
                }
                parent.ResumeLayout(true);
            }
            // Controls routed to the alternative parent are neither brought to front nor selected,
            // and their locations are set without the AllowSetLocation check.
            if (alternativeControlList.Count > 0 && alternativeParent != null)
            {
                alternativeParent.SuspendLayout();
                this.KeepSelection = true;
                alternativeParent.Controls.AddRange(alternativeControlList.ToArray());
                this.KeepSelection = false;
                if (maintainLocation)
                {
                    for (int i = 0; i < alternativeControlList.Count; i++)
                    {
                        alternativeControlList[i].Location = alternativeLocationList[i];
                    }
                }
                alternativeParent.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Adds without keeping screen positions and without an alternative parent, so refused
        /// controls are skipped.
        /// </summary>
        private void AddControlsToContainer(Control parent, IEnumerable<Control> controls, bool bringToFront, bool selectControl)
        {
            this.AddControlsInternal(parent, controls, bringToFront, selectControl, false, null);
        }

        // Internal handling
        internal void AttachControl(Control control)
        {
            // Attaching twice throws. The order matters: the control is listed, wired and hooked
            // before ControlAdded is raised and before Parent and Location go to the undo engine,
            // and nested designers are attached last.
            if (this.DesignerControlsInternal.Contains(control))
            {
                throw new ArgumentException("The control '" + control + "' is already attached to the designer.", "control");
            }
            this.DesignerControlsInternal.Add(control);
            this.WireControlEvents(control);
            this.InstallContextMenuHook(control);
            IControlDesigner designer = control as IControlDesigner;
            if (designer != null)
            {
                designer.Designer = this;
            }
            // Raises this surface's ControlAdded for controls anywhere in the edited tree, not
            // just its direct children.
            this.OnControlAdded(new ControlEventArgs(control));

            // PropertyGrid initilization
            this.OnPropertyChanged(control, "Parent");
            // Reporting Parent and Location lets the undo engine and grid see the control's
            // initial placement.
            this.OnPropertyChanged(control, "Location");

            // Add nested designers
            this.AttachNestedDesigners(control as IControlDesignerContainer);
        }

        /// <summary>
        /// Each nested designer goes through AttachControl, so one that is already attached throws.
        /// </summary>
        private void AttachNestedDesigners(IControlDesignerContainer controlDesignerContainer)
        {
            if (controlDesignerContainer != null)
            {
                if (controlDesignerContainer.Designers != null)
                {
                    foreach (Control designer in controlDesignerContainer.Designers)
                    {
                        this.AttachControl(designer);
                    }
                }
            }
        }

        /// <summary>
        /// Called when an attached parent designer gains a child; skipped during drag re-parenting,
        /// so the moved controls stay attached with their existing wiring.
        /// </summary>
        internal void ContainerControlAdded(ControlEventArgs e)
        {
            if (this.ParentsChanging)
            {
                return;
            }
            this.AttachControl(e.Control);
        }

        /// <summary>
        /// Counterpart for a removed child, also skipped while ParentsChanging is set.
        /// </summary>
        internal void ContainerControlRemoved(ControlEventArgs e)
        {
            if (this.ParentsChanging)
            {
                return;
            }
            this.DetachControl(e.Control);
        }

        internal void DetachControl(Control control)
        {
            // Unattached controls throw. Nested designers are detached first and then any attached
            // children, so the whole subtree leaves the designer before the control itself.
            if (!this.DesignerControlsInternal.Contains(control))
            {
                throw new ArgumentException("The control '" + control + "' is not attached to the designer.", "control");
            }

            // Remove nested designers
            this.DetachNestedDesigners(control as IControlDesignerContainer);

            // The Contains check skips children already detached as nested designers, avoiding a
            // second detach that would throw.
            foreach (Control child in control.Controls)
            {
                if (this.DesignerControlsInternal.Contains(child))
                {
                    this.DetachControl(child);
                }
            }

            // During re-parenting the control stays selected, although it is briefly removed from
            // the attached list until the new parent's ControlAdded attaches it again.
            if (!this.KeepSelection)
            {
                this.DeselectControls(control);
            }

            this.DesignerControlsInternal.Remove(control);
            this.UnwireControlEvents(control);
            this.UninstallContextMenuHook(control);
            IControlDesigner designer = control as IControlDesigner;
            if (designer != null)
            {
                designer.Designer = null;
            }
            this.OnControlRemoved(new ControlEventArgs(control));
        }

        private void DetachNestedDesigners(IControlDesignerContainer controlDesignerContainer)
        {
            if (controlDesignerContainer != null)
            {
                if (controlDesignerContainer.Designers != null)
                {
                    foreach (Control designer in controlDesignerContainer.Designers)
                    {
                        this.DetachControl(designer);
                    }
                }
            }
        }

        /// <summary>
        /// Controls with their own ContextMenuStrip keep it and get the designer items inserted at
        /// its top; others get a DesignerContextMenuStrip, which UninstallContextMenuHook later
        /// disposes.
        /// </summary>
        private void InstallContextMenuHook(Control control)
        {
            // Check for context menu
            if (control.ContextMenuStrip == null)
            {
                // Only strips created here are of this type.
                control.ContextMenuStrip = new DesignerContextMenuStrip();
            }

            // Install hooks so that we can add our own custom designer menus
            control.ContextMenuStrip.Opening += this.DesignerContextMenuStrip_Opening;
            // The Closing hook removes the shared menu items again after every showing.
            control.ContextMenuStrip.Closing += this.DesignerContextMenuStrip_Closing;
        }

        /// <summary>
        /// Only selected controls implementing IControlDesigner whose rules include Moveable are
        /// moved. They keep their screen position, are brought to front and stay selected.
        /// </summary>
        private void MoveSelectedControlsToContainer(Control parent)
        {
            List<Control> movableControls = new List<Control>();
            this.SelectedControlsInternal?.ForEach(x =>
            {
                if (x is IControlDesigner id && (id.SelectionRules & SelectionRules.Moveable) == SelectionRules.Moveable)
                    movableControls.Add(x);
            });
            // No alternative parent is given, so controls the target designer refuses stay where
            // they are.
            this.AddControlsInternal(parent, movableControls, true, true, true, null);
        }

        /// <summary>
        /// The input is copied first, because each removal detaches controls and mutates
        /// DesignerControlsInternal, which DeleteControls passes in.
        /// </summary>
        private static void RemoveControlsInternal(IEnumerable<Control> controls, bool dispose)
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }
            // The copy can be enumerated safely while the underlying list changes.
            foreach (Control control in new List<Control>(controls))
            {
                DesignSurface.RemoveControlInternal(control, dispose);
            }
        }

        /// <summary>
        /// Removes one control from its parent, whose ControlRemoved handler then detaches it, and
        /// optionally disposes it.
        /// </summary>
        private static void RemoveControlInternal(Control control, bool dispose)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            // A control without a parent has nothing to be removed from and is left untouched.
            if (control.Parent == null)
            {
                return;
            }
            // Nested designers are never removed on their own; they belong to their container.
            if (DesignerUtilities.IsNestedDesigner(control))
            {
                return;
            }
            control.Parent.Controls.Remove(control);
            if (dispose)
            {
                control.Dispose();
            }
        }

        /// <summary>
        /// Disposes only strips of type DesignerContextMenuStrip; a host-provided strip just loses
        /// the hooks.
        /// </summary>
        private void UninstallContextMenuHook(Control control)
        {
            if (control.ContextMenuStrip != null)
            {
                control.ContextMenuStrip.Opening -= this.DesignerContextMenuStrip_Opening;
                control.ContextMenuStrip.Closing -= this.DesignerContextMenuStrip_Closing;
                if (control.ContextMenuStrip is DesignerContextMenuStrip)
                {
                    control.ContextMenuStrip.Dispose();
                    control.ContextMenuStrip = null;
                }
            }
        }

        /// <summary>
        /// Routes property notifications to the undo engine. Parent designers get container
        /// handlers for drops, child tracking and rubber-band selection. Other controls get body
        /// handlers for select, move and resize.
        /// </summary>
        private void WireControlEvents(Control control)
        {
            INotifyPropertyChanging iNotifyPropertyChanging = control as INotifyPropertyChanging;
            if (iNotifyPropertyChanging != null)
            {
                iNotifyPropertyChanging.PropertyChanging += this.Control_PropertyChanging;
            }
            INotifyPropertyChanged iNotifyPropertyChanged = control as INotifyPropertyChanged;
            if (iNotifyPropertyChanged != null)
            {
                iNotifyPropertyChanged.PropertyChanged += this.Control_PropertyChanged;
            }

            // Controls without IControlDesigner count as transaction-capable and can therefore be
            // dragged.
            bool transactionSupport = true; // Include all controls regardless of designer interface support.

            IControlDesigner designer = control as IControlDesigner;
            if (designer != null)
            {
                transactionSupport = (designer.DesignBehaviorSettings & DesignBehaviorSettings.TransactionSupport) == DesignBehaviorSettings.TransactionSupport;
            }

            // A press on a container's body selects it and starts a selection frame rather than a
            // move, because containers get no Control_ handlers.
            if (DesignerUtilities.IsParentControlDesigner(control))
            {
                control.AllowDrop = true;
                control.ControlAdded += this.Container_ControlAdded;
                control.ControlRemoved += this.Container_ControlRemoved;
                // With UserDrag set, drag events on containers are left to the host.
                if (!this.mUserDrag)
                {
                    control.DragEnter += this.Container_DragEnter;
                    control.DragOver += this.Container_DragOver;
                    control.DragDrop += this.Container_DragDrop;
                    control.DragLeave += this.Container_DragLeave;
                }
                control.MouseDown += this.Container_MouseDown;
                control.MouseMove += this.Container_MouseMove;
                control.MouseUp += this.Container_MouseUp;
            }
            else
            {
                control.MouseDown += this.Control_MouseDown;
                // A designer without TransactionSupport gets no MouseMove handler, so it can be
                // selected but not dragged.
                if (transactionSupport)
                {
                    control.MouseMove += this.Control_MouseMove;
                }
                control.MouseUp += this.Control_MouseUp;
            }
        }

        /// <summary>
        /// Mirrors WireControlEvents. MouseMove is removed unconditionally, which is harmless
        /// because removing a handler that was never added does nothing.
        /// </summary>
        private void UnwireControlEvents(Control control)
        {
            INotifyPropertyChanging iNotifyPropertyChanging = control as INotifyPropertyChanging;
            if (iNotifyPropertyChanging != null)
            {
                iNotifyPropertyChanging.PropertyChanging -= this.Control_PropertyChanging;
            }
            INotifyPropertyChanged iNotifyPropertyChanged = control as INotifyPropertyChanged;
            if (iNotifyPropertyChanged != null)
            {
                iNotifyPropertyChanged.PropertyChanged -= this.Control_PropertyChanged;
            }

            if (DesignerUtilities.IsParentControlDesigner(control))
            {
                control.ControlAdded -= this.Container_ControlAdded;
                control.ControlRemoved -= this.Container_ControlRemoved;
                if (!this.mUserDrag)
                {
                    control.DragEnter -= this.Container_DragEnter;
                    control.DragOver -= this.Container_DragOver;
                    control.DragDrop -= this.Container_DragDrop;
                    control.DragLeave -= this.Container_DragLeave;
                }
                control.MouseDown -= this.Container_MouseDown;
                control.MouseMove -= this.Container_MouseMove;
                control.MouseUp -= this.Container_MouseUp;
            }
            else
            {
                control.MouseDown -= this.Control_MouseDown;
                control.MouseMove -= this.Control_MouseMove;
                control.MouseUp -= this.Control_MouseUp;
            }
        }

        // Internal container and control handlers
        internal void ContainerDragEnter(Control container, DragEventArgs e)
        {
            // A known control type dragged while UserDrag is off gets Copy or None, depending on
            // whether the target accepts it. Any other data is passed to the surface's own
            // DragEnter only when it arrives at the Frame, the Overlay or the surface.
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Read-only surfaces refuse before the data is inspected.
            Type type = GetControlType(e.Data);
            if (!this.mUserDrag && type != null)
            {
                if (CanDrop(type, new Point(e.X, e.Y)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else if (container == this.Frame || container == this.Overlay || container == this)
            {
                // Foreign data over a nested container is not forwarded.
                this.OnDragEnter(e);
            }
        }

        /// <summary>
        /// Evaluated on every move, so the effect follows the container under the pointer.
        /// </summary>
        internal void ContainerDragOver(Control container, DragEventArgs e)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            Type type = GetControlType(e.Data);
            if (!this.mUserDrag && type != null)
            {
                if (CanDrop(type, new Point(e.X, e.Y)))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else if (container == this.Frame || container == this.Overlay || container == this)
            {
                this.OnDragOver(e);
            }
        }

        /// <summary>
        /// Creates the dropped control with Activator.CreateInstance, which needs a public
        /// parameterless constructor. It is placed at the drop point in the drop parent's client
        /// coordinates inside a transaction, and is left as the only selected control with focus.
        /// </summary>
        internal void ContainerDragDrop(Control container, DragEventArgs e)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }

            Type type = GetControlType(e.Data);
            if (!this.mUserDrag && type != null)
            {
                try
                {
                    // A constructor failure jumps straight to the catch and is only traced.
                    Control control = Activator.CreateInstance(type) as Control;

                    // The description uses the new control's ToString.
                    this.CreateTransaction(string.Format(CultureInfo.InvariantCulture, "Drop control {0}", control));

                    // BeginInit and EndInit bracket the placement for controls that support batch
                    // initialisation.
                    ISupportInitialize iSupportInitialize = control as ISupportInitialize;
                    if (iSupportInitialize != null)
                    {
                        iSupportInitialize.BeginInit();
                    }

                    // the drop location
                    Point screenPoint = new Point(e.X, e.Y);
                    // The deepest attached container under the screen point, or the Frame.
                    Control dropParent = this.GetParentAt(screenPoint, false);
                    // The drop point is converted into that parent's client coordinates.
                    control.Location = dropParent.PointToClient(screenPoint);
                    // The add extends the selection; the next call then makes the new control the
                    // only selected one.
                    this.AddControlsToContainer(dropParent, new Control[] { control }, true, true);
                    this.SelectControls(false, control);
                    control.Select();

                    if (iSupportInitialize != null)
                    {
                        iSupportInitialize.EndInit();
                    }

                    this.CurrentTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // Any failure while creating or placing the control is traced as an error and
                    // not rethrown.
                    DesignSurface.Logger.TraceError(1, "ContainerDragDrop: {0}", ex);
                }
            }
            else if (container == this.Frame || container == this.Overlay || container == this)
            {
                // Foreign data dropped on the Frame, Overlay or surface clears the selection
                // before the surface's DragDrop is raised.
                this.DeselectAll();
                this.OnDragDrop(e);
            }
        }

        internal void ContainerDragLeave(Control container, EventArgs e)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }

            // Only leaves from the top-level parts are forwarded.
            if (container == this.Frame || container == this.Overlay || container == this)
            {
                this.OnDragLeave(e);
            }
        }

        // Internal property notification
        internal void PropagatePropertyChanging(ObjectPropertyChangingEventArgs e)
        {
            // The only path that raises the public PropertyChanging event.
            this.OnPropertyChanging(e);
        }

        internal void PropagatePropertyChanged(ObjectPropertyChangedEventArgs e)
        {
            // The only path that raises the public PropertyChanged event.
            this.OnPropertyChanged(e);
        }

        // Key handling
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The designer gets the key first; the base handling runs only if the designer did not
            // consume it.
            bool handled = false;
            if (this.MayHandleKeys(keyData))
            {
                handled = this.HandleKeys(keyData);
            }
            if (!handled)
            {
                handled = base.ProcessCmdKey(ref msg, keyData);
            }
            return handled;
        }

        private bool MayHandleKeys(Keys keys)
        {
            // An IEditingControl in primary selection that claims the key keeps it, so typing
            // arrows in an editor does not move controls.
            bool inEdit = (this.mPrimarySelection as IEditingControl)?.IsInputKey(keys) ?? false;
            return !this.mReadOnly && !inEdit;
        }

        /// <summary>
        /// Keys are ignored while a mouse drag is running. Paste needs no selection. The other
        /// commands are tried in a fixed order, and the first one that consumes the key wins.
        /// </summary>
        private bool HandleKeys(Keys keyData)
        {
            KeyEventArgs e = new KeyEventArgs(keyData);

            if (!this.Dragging)
            {
                // check paste first because it doesn't need a selection
                if (!this.mUserShortcuts && e.KeyData == this.ToolStripMenuItemPaste.ShortcutKeys)
                {
                    // The exact key combination must match, so Ctrl+Shift+V is not treated as
                    // paste.
                    return this.Paste();
                }

                if (this.SelectedControlsInternal.Count > 0)
                {
                    // Alt alone with an arrow reorders, so it is tested before moving; Shift with
                    // an arrow resizes, and other arrow keys move.
                    if (this.MovePrimarySelectionControlIndex(e.KeyCode, e.Control, e.Shift, e.Alt))
                    {
                        return true;
                    }
                    if (this.ResizeSelectedControlsKey(e.KeyCode, e.Control, e.Shift))
                    {
                        return true;
                    }
                    if (this.MoveSelectedControlsKey(e.KeyCode, e.Control, e.Shift, e.Alt))
                    {
                        return true;
                    }

                    // Cut and Copy run only when UserShortcuts is off and a control is selected.
                    if (!this.mUserShortcuts && e.KeyData == this.ToolStripMenuItemCut.ShortcutKeys)
                    {
                        return this.Cut();
                    }
                    if (!this.mUserShortcuts && e.KeyData == this.ToolStripMenuItemCopy.ShortcutKeys)
                    {
                        return this.Copy();
                    }
                    // don't check paste here because it won't work without a selection
                    if (!this.mUserShortcuts && !e.Control && !e.Shift && !e.Alt && e.KeyCode == Keys.Delete &&
                        this.OnPromptDeleteSelectedControls())
                    {
                        // Plain Delete removes the selection only after
                        // OnPromptDeleteSelectedControls returns true.
                        this.DeleteSelectedControls();
                        return true;
                    }
                }
            }

            return false;
        }

        // Container and control events
        internal void ContainerMouseDown(Control container, MouseEventArgs e)
        {
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }


            // The press point is converted to screen coordinates for the selection frame.
            Point screenPoint = container.PointToScreen(e.Location);
            // A left or right press on the Frame clears the selection, and a press on a container
            // selects only that container.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left || (e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                if (container == this.Frame)
                {
                    this.DeselectAll();
                }
                else
                {
                    this.SelectControls(false, container);
                }
            }
            // Start selection
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // Only the left button starts a rubber-band selection; a right press just selects.
                this.ShowSelectionFrame(container, screenPoint);
            }
        }

        internal void ContainerMouseMove(MouseEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }

            // Only left-button drags move the frame, and repeated positions are skipped.
            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }
            if (this.IsSameMousePosition(Control.MousePosition))
            {
                return;
            }
            // Move selection area
            this.UpdateSelectionFrame(Control.MousePosition);
        }

        internal void ContainerMouseUp(MouseEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }

            // Releasing the left button ends the frame and selects what it enclosed.
            if ((e.Button & MouseButtons.Left) == 0)
            {
                return;
            }
            // End selection
            this.HideSelectionFrame();
        }

        /// <summary>
        /// Handles a press on a control through the glyph describing what dragging it will do. The
        /// left button records the press point, Shift picks a range, Ctrl toggles, and a plain
        /// click selects.
        /// </summary>
        internal void ControlMouseDown(SelectionGlyphBase glyph, Control control, MouseEventArgs e)
        {
            if (glyph == null)
            {
                throw new ArgumentNullException("glyph");
            }
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }

            // Start move sizeables
            Point screenPoint = control.PointToScreen(e.Location);
            // Both buttons affect the selection, but only the left button starts a drag.
            bool isLeftButton = (e.Button & MouseButtons.Left) == MouseButtons.Left;
            bool isRightButton = (e.Button & MouseButtons.Right) == MouseButtons.Right;
            if (isLeftButton)
            {
                this.IsMouseLeftButtonDown = true;
                this.DesignerMouseDownPosition = this.PointToClient(screenPoint);
            }

            // ModifierKeys must equal Shift exactly, so Shift+Ctrl falls to the plain-click
            // branch. The range runs from the single selected control to the clicked one.
            if (Control.ModifierKeys == Keys.Shift & (this.SelectedControlsInternal.Count == 1) & isLeftButton)
            {
                List<Control> controls = DesignerUtilities.GetControlsBetweenControls(this.SelectedControlsInternal[0], control);
                if (controls != null)
                {
                    this.SelectControls(controls.ToArray());
                }
            }
            else if (Control.ModifierKeys == Keys.Control & isLeftButton)
            {
                if (this.SelectedControlsInternal.Contains(control))
                {
                    this.DeselectControls(control);
                }
                else
                {
                    this.SelectControls(true, control);
                }
            }
            else
            {
                // Clicking an already selected control keeps the multi-selection and only makes it
                // primary, so a group can be dragged or given a context menu.
                if (this.SelectedControlsInternal.Contains(control) && (isLeftButton || isRightButton))
                {
                    // Control is already selected, so make it the primary selection again
                    this.PrimarySelection = control;
                }
                else if (isLeftButton || isRightButton)
                {
                    this.SelectControls(false, control);
                }
            }

            if (isLeftButton)
            {
                if (this.mBringComponentToFrontOnClick)
                {
                    // The ZIndex notifications let the undo engine capture the old and new child
                    // index.
                    this.OnPropertyChanging(control, DesignSurface.ZIndexPropertyName);
                    control.BringToFront();
                    this.OnPropertyChanged(control, DesignSurface.ZIndexPropertyName);
                }
                // Snapshots the draggable selection into InitialLayout for the coming move or
                // resize.
                this.BehaviorMouseDown(glyph);
            }
        }

        internal void ControlMouseMove(SelectionGlyphBase glyph)
        {
            if (glyph == null)
            {
                throw new ArgumentNullException("glyph");
            }

            if (this.mReadOnly)
            {
                return;
            }

            // Moves with no press on a control, an empty InitialLayout (everything locked or not
            // movable) or an unchanged position are ignored. The position check also refreshes
            // DesignerMousePosition for BehaviorMouseMove.
            if (!this.IsMouseLeftButtonDown)
            {
                return;
            }

            if (this.InitialLayout.Count == 0)
            {
                return;
            }
            if (this.IsSameMousePosition(Control.MousePosition))
            {
                return;
            }

            this.BehaviorMouseMove(glyph);
        }

        /// <summary>
        /// Releasing the left button on a selected control without moving or resizing collapses the
        /// selection to it. For example, with three selected, clicking one and releasing leaves
        /// only it, unless Ctrl or Shift is held, which keeps the selection.
        /// </summary>
        internal void ControlMouseUp(Control control, MouseEventArgs e)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            if (this.mReadOnly)
            {
                return;
            }

            Point screenPoint = control.PointToScreen(e.Location);
            // Moving and Resizing are still set here, because BehaviorMouseUp clears them only
            // afterwards.
            if (this.IsMouseLeftButtonDown && !this.Moving && !this.Resizing && this.SelectedControlsInternal.Contains(control))
            {
                this.SelectControls(Control.ModifierKeys == Keys.Control || Control.ModifierKeys == Keys.Shift, control);
            }

            // Finishes any move or resize and clears InitialLayout.
            this.BehaviorMouseUp(screenPoint);
            // Cleared after BehaviorMouseUp, so a later stray MouseMove does not start a new drag.
            this.IsMouseLeftButtonDown = false;
        }

        // Private container and control handlers
        private void Container_MouseDown(object sender, MouseEventArgs e)
        {
            // These handlers adapt WinForms events to the internal methods, passing the sender as
            // the container.
            this.ContainerMouseDown(sender as Control, e);
        }
        private void Container_MouseMove(object sender, MouseEventArgs e)
        {
            this.ContainerMouseMove(e);
        }
        private void Container_MouseUp(object sender, MouseEventArgs e)
        {
            this.ContainerMouseUp(e);
        }
        /// <summary>
        /// Fires only for attached parent designers, because only they get this handler.
        /// </summary>
        private void Container_ControlAdded(object sender, ControlEventArgs e)
        {
            this.ContainerControlAdded(e);
        }
        private void Container_ControlRemoved(object sender, ControlEventArgs e)
        {
            this.ContainerControlRemoved(e);
        }
        private void Container_DragEnter(object sender, DragEventArgs e)
        {
            this.ContainerDragEnter(sender as Control, e);
        }
        private void Container_DragOver(object sender, DragEventArgs e)
        {
            this.ContainerDragOver(sender as Control, e);
        }
        private void Container_DragDrop(object sender, DragEventArgs e)
        {
            this.ContainerDragDrop(sender as Control, e);
        }
        private void Container_DragLeave(object sender, EventArgs e)
        {
            this.ContainerDragLeave(sender as Control, e);
        }

        // ContextMenu invocation
        private void ContextMenuItem_Click(object sender, EventArgs e)
        {
            // One handler serves all three items and dispatches on the sender.
            if (sender == this.ToolStripMenuItemCut)
            {
                this.Cut();
            }
            else if (sender == this.ToolStripMenuItemCopy)
            {
                this.Copy();
            }
            else if (sender == this.ToolStripMenuItemPaste)
            {
                this.Paste();
            }
        }

        #region Undo
        /// <summary>
        /// Forwards notifications from controls implementing INotifyPropertyChanging/Changed; the
        /// null check covers events arriving after Dispose.
        /// </summary>
        private void Control_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (this.UndoEngine != null)
            {
                this.UndoEngine.OnControlPropertyChanging(sender, e.PropertyName);
            }
        }

        private void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.UndoEngine != null)
            {
                this.UndoEngine.OnControlPropertyChanged(sender, e.PropertyName);
            }
        }
        #endregion
        /// <summary>
        /// Body presses use the shared BodyGlyph, whose Move behavior makes a body drag a move.
        /// </summary>
        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            this.ControlMouseDown(this.BodyGlyph, sender as Control, e);
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            this.ControlMouseMove(this.BodyGlyph);
        }
        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            this.ControlMouseUp(sender as Control, e);
        }

        private void DesignerContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // On a read-only surface the menu opens as the host built it.
            if (this.mReadOnly)
            {
                return;
            }

            // Only show context menu if user isn't dragging something around.
            if (this.Moving || this.Resizing)
            {
                // Opening a menu in the middle of a move or resize is cancelled.
                e.Cancel = true;
                return;
            }
            if (this.mUserContextMenu)
            {
                return;
            }

            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            if (contextMenuStrip != null)
            {
                // The designer items go to the top. For example, a strip holding two host items
                // with a selection becomes Cut, Copy, Paste, separator, then the two items.
                bool hasItems = contextMenuStrip.Items.Count > 0;
                int index = 0;
                // Cut and Copy only appear with a selection; Paste is always offered, even if the
                // clipboard holds nothing usable.
                if (this.SelectedControlsInternal.Count > 0)
                {
                    contextMenuStrip.Items.Insert(index++, this.ToolStripMenuItemCut);
                    contextMenuStrip.Items.Insert(index++, this.ToolStripMenuItemCopy);
                }
                contextMenuStrip.Items.Insert(index++, this.ToolStripMenuItemPaste);
                // The separator is only needed when host items follow.
                if (hasItems)
                {
                    contextMenuStrip.Items.Insert(index++, this.ToolStripMenuSeparator);
                }

                // Clearing Cancel lets an empty DesignerContextMenuStrip open now that it has
                // items.
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Removes the shared items so they can be inserted into whichever strip opens next;
        /// removing an item not present does nothing.
        /// </summary>
        private void DesignerContextMenuStrip_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (this.mUserContextMenu)
            {
                return;
            }

            ContextMenuStrip contextMenuStrip = sender as ContextMenuStrip;
            if (contextMenuStrip != null)
            {
                contextMenuStrip.Items.Remove(this.ToolStripMenuItemCut);
                contextMenuStrip.Items.Remove(this.ToolStripMenuItemCopy);
                contextMenuStrip.Items.Remove(this.ToolStripMenuItemPaste);
                contextMenuStrip.Items.Remove(this.ToolStripMenuSeparator);
            }
        }

        /// <summary>
        /// Override to replace the confirmation dialog; the default button is No, and only Yes
        /// returns true.
        /// </summary>
        protected virtual bool OnPromptDeleteSelectedControls()
        {
            return MessageBox.Show(Language.DeleteSelectedControlsQuestion, Language.DeleteSelectedControlsQuestionCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        /// <summary>
        /// Installs the restricted collection whose Add and Remove throw.
        /// </summary>
        protected override Control.ControlCollection CreateControlsInstance()
        {
            return new DesignSurface.ControlCollection(this);
        }

        /// <summary>
        /// Suppressed during construction. Afterwards it is also raised by AttachControl for
        /// controls nested deep in the Frame.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (this.Initializing)
            {
                return;
            }
            DesignSurface.Logger.TraceInformation("OnControlAdded Control='{0}' at '{1}'", e.Control, e.Control.Parent);

            base.OnControlAdded(e);
        }

        /// <summary>
        /// Counterpart of OnControlAdded for detached controls.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            if (this.Initializing)
            {
                return;
            }
            DesignSurface.Logger.TraceInformation("OnControlRemoved Control='{0}' from '{1}'", e.Control, e.Control.Parent);

            base.OnControlRemoved(e);
        }

        /// <summary>
        /// These overrides only log the effect before the base raises the event.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            DesignSurface.Logger.TraceInformation("OnDragEnter Effect='{0}'", drgevent.Effect);

            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            DesignSurface.Logger.TraceInformation("OnDragOver Effect='{0}'", drgevent.Effect);

            base.OnDragOver(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            DesignSurface.Logger.TraceInformation("OnDragDrop Effect='{0}'", drgevent.Effect);

            base.OnDragDrop(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            DesignSurface.Logger.TraceInformation("OnDragLeave");

            base.OnDragLeave(e);
        }

        /// <summary>
        /// Declared without override, so it hides the base method. Only calls made through a
        /// DesignSurface reference also suspend and resume the Frame's layout.
        /// </summary>
        public void SuspendLayout()
        {
            base.SuspendLayout();
            this.Frame.SuspendLayout();
        }

        public void ResumeLayout()
        {
            base.ResumeLayout();
            this.Frame.ResumeLayout();
        }

        public void ResumeLayout(bool performLayout)
        {
            base.ResumeLayout(performLayout);
            this.Frame.ResumeLayout(performLayout);
        }

        /// <summary>
        /// Selects every attached control. The Changing event is raised only when the counts
        /// differ, and Changed only when something was added; the first attached control becomes
        /// primary if nothing was selected.
        /// </summary>
        public void SelectAll()
        {
            // Equal counts mean everything is already selected, because the selection only ever
            // holds attached controls.
            if (this.SelectedControlsInternal.Count != this.DesignerControlsInternal.Count)
            {
                SelectedControlsEventArgs e = new SelectedControlsEventArgs(this.DesignerControlsInternal);
                this.OnSelectedControlsChanging(e);
                if (e.Cancel)
                {
                    return;
                }
            }
            // Controls already selected keep their order and the primary selection.
            if (this.SelectControlsInternal(this.DesignerControlsInternal))
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Replaces the selection with the given controls.
        /// </summary>
        public void SelectControls(params Control[] controls)
        {
            this.SelectControls(false, controls);
        }

        /// <summary>
        /// Without extend, for example [A, B] selected then SelectControls(false, C, A) gives [C,
        /// A] with C primary. With extend, [A, B] plus C gives [A, B, C] with A still primary. An
        /// unattached control throws from SelectControlInternal after the old selection was already
        /// cleared.
        /// </summary>
        public void SelectControls(bool extendSelection, params Control[] controls)
        {
            List<Control> controlList = new List<Control>(controls);

            // The prospective list shown to Changing handlers is the new controls followed by the
            // kept ones.
            if (extendSelection)
            {
                foreach (Control control in this.SelectedControlsInternal)
                {
                    if (!controlList.Contains(control))
                    {
                        controlList.Add(control);
                    }
                }
            }

            // A cancelled change leaves the selection and primary exactly as they were.
            SelectedControlsEventArgs e = new SelectedControlsEventArgs(controlList);
            this.OnSelectedControlsChanging(e);
            if (e.Cancel)
            {
                return;
            }

            bool changed = false;

            // Clearing first and then adding in argument order makes the first given control the
            // new primary.
            if (!extendSelection)
            {
                changed = this.DeselectControlsInternal(this.SelectedControlsInternal);
            }

            if (this.SelectControlsInternal(controls))
            {
                changed = true;
            }

            if (changed)
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Changing is raised only when something is selected; the deselect then walks every
        /// attached control.
        /// </summary>
        public void DeselectAll()
        {
            // Nothing is raised when the selection is already empty.
            if (this.SelectedControlsInternal.Count > 0)
            {
                // Raise event only if we will actually change something.
                SelectedControlsEventArgs e = new SelectedControlsEventArgs(new Control[] { });
                this.OnSelectedControlsChanging(e);
                if (e.Cancel)
                {
                    return;
                }
            }

            // Changed is raised only if a control was actually removed.
            if (this.DeselectControlsInternal(this.DesignerControlsInternal))
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// The prospective list is the current selection minus the given controls. Controls that
        /// are not selected are ignored.
        /// </summary>
        public void DeselectControls(params Control[] controls)
        {
            if (this.SelectedControlsInternal.Count > 0)
            {
                List<Control> controlList = new List<Control>(this.SelectedControlsInternal);
                foreach (Control control in controls)
                {
                    controlList.Remove(control);
                }

                SelectedControlsEventArgs e = new SelectedControlsEventArgs(controlList);
                this.OnSelectedControlsChanging(e);

                if (e.Cancel)
                {
                    return;
                }
            }

            // Removing the primary makes the next remaining control primary.
            if (this.DeselectControlsInternal(controls))
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Trims the name and throws ArgumentNullException for null, empty or blank names, then
        /// only notifies the undo engine; the public PropertyChanging event is not raised here.
        /// </summary>
        public void OnPropertyChanging(object instance, string propertyName)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            // For example " Left " is recorded as "Left".
            if (propertyName != null)
            {
                propertyName = propertyName.Trim();
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            if (this.UndoEngine != null)
            {
                this.UndoEngine.OnControlPropertyChanging(instance, propertyName);
            }
        }

        /// <summary>
        /// Same validation as OnPropertyChanging, forwarded as a completed change to the undo
        /// engine.
        /// </summary>
        public void OnPropertyChanged(object instance, string propertyName)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }
            if (propertyName != null)
            {
                propertyName = propertyName.Trim();
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName");
            }

            if (this.UndoEngine != null)
            {
                this.UndoEngine.OnControlPropertyChanged(instance, propertyName);
            }
        }

        /// <summary>
        /// Returns false with nothing selected. Otherwise the selection is copied to the clipboard,
        /// then deselected, removed and disposed.
        /// </summary>
        public bool Cut()
        {
            if (this.SelectedControlsInternal.Count == 0)
            {
                return false;
            }
            // The clipboard stores are built before deletion disposes the controls.
            this.CopyInternal();
            this.DeleteSelectedControls();
            return true;
        }

        /// <summary>
        /// Returns whether anything was copied.
        /// </summary>
        public bool Copy()
        {
            if (this.SelectedControlsInternal.Count == 0)
            {
                return false;
            }
            this.CopyInternal();
            return true;
        }

        /// <summary>
        /// Pastes into the container of the primary selection, or the Frame. The group's top-left
        /// corner is placed at the container's client origin with relative offsets kept: copies at
        /// (40,30) and (100,30) land at (0,0) and (60,0). Selects the pasted controls and commits a
        /// transaction.
        /// </summary>
        public bool Paste()
        {
            // Null means the clipboard held no designer controls, and no transaction is opened.
            Control[] controls = this.PasteInternal();

            if (controls == null)
            {
                return false;
            }

            this.CreateTransaction("Paste {0} control(s)", controls);

            // GetControlsContainer resolves the primary selection to the control that actually
            // holds children.
            Control container = this.mPrimarySelection;
            if (container != null)
            {
                container = DesignerUtilities.GetControlsContainer(this.mPrimarySelection);
            }
            if (container == null)
            {
                container = this.Frame;
            }

            // The smallest Top and Left of the group define its top-left corner.
            int minTop = int.MaxValue;
            int minLeft = int.MaxValue;
            foreach (Control control in controls)
            {
                if (minTop > control.Top)
                    minTop = control.Top;

                if (minLeft > control.Left)
                    minLeft = control.Left;
            }

            // Each location becomes the container's screen origin plus the control's offset from
            // the group corner.
            Point location = container.PointToScreen(Point.Empty) - new Size(minLeft, minTop);

            // The screen origin reported by a fresh parentless control is subtracted, cancelling
            // the same offset that PointToScreen adds for the parentless pasted controls in
            // AddControlsInternal.
            using (var tempControl = new Control())
                location -= (Size)tempControl.PointToScreen(Point.Empty);

            foreach (Control control in controls)
            {
                control.Location += (Size)location;
            }

            // maintainLocation converts these screen positions back into container coordinates.
            // Controls the container refuses are placed in the Frame instead.
            this.AddControlsInternal(container, controls, true, true, true, this.Frame);
            // Replaces the selection with all pasted controls, including any routed to the Frame.
            this.SelectControls(controls);
            this.CurrentTransaction.Commit();

            return true;
        }

        /// <summary>
        /// Adds directly into the Frame.
        /// </summary>
        public void AddControls(IEnumerable<Control> controls, bool bringToFront, bool select = false)
        {
            this.AddControlsToContainer(this.Frame, controls, bringToFront, select);
        }

        /// <summary>
        /// The parent must be attached and is replaced by its inner children container; otherwise
        /// ArgumentException is thrown.
        /// </summary>
        public void AddControls(Control parent, IEnumerable<Control> controls, bool bringToFront, bool select = false)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }
            if (!this.DesignerControlsInternal.Contains(parent))
            {
                throw new ArgumentException("The control must be known to the designer.", "parent");
            }
            // GetControlsContainer may return null for a control that cannot hold children.
            parent = DesignerUtilities.GetControlsContainer(parent);
            if (parent == null)
            {
                throw new ArgumentException("The control must be a valid container.", "parent");
            }
            if (parent.Controls.IsReadOnly)
            {
                throw new ArgumentException("The control collection must be not read-only.", "parent");
            }
            this.AddControlsToContainer(parent, controls, bringToFront, select);
        }

        /// <summary>
        /// Removes without disposing. Selection is cleaned up as the parent's ControlRemoved
        /// detaches the controls.
        /// </summary>
        public void RemoveControls(IEnumerable<Control> controls)
        {
            if (controls == null)
            {
                throw new ArgumentNullException("controls");
            }
            DesignSurface.RemoveControlsInternal(controls, false);
        }

        /// <summary>
        /// Deselects every attached control first, raising Changed once, then removes and disposes
        /// them.
        /// </summary>
        public void DeleteControls()
        {
            if (this.DeselectControlsInternal(this.DesignerControlsInternal))
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }

            // RemoveControlsInternal copies the list, because removal shrinks it.
            DesignSurface.RemoveControlsInternal(this.DesignerControlsInternal, true);
        }

        /// <summary>
        /// Deselects only those of the given controls that are selected, then removes and disposes
        /// all of them.
        /// </summary>
        public void DeleteControls(params Control[] controls)
        {
            if (this.DeselectControlsInternal(controls))
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }

            DesignSurface.RemoveControlsInternal(controls, true);
        }

        /// <summary>
        /// Does nothing with an empty selection; the Changed event is raised before the controls
        /// are removed and disposed.
        /// </summary>
        public void DeleteSelectedControls()
        {
            if (this.SelectedControlsInternal.Count == 0)
            {
                return;
            }

            // The selection is copied, because deselecting empties the list before removal.
            Control[] controlList = new Control[this.SelectedControlsInternal.Count];
            this.SelectedControlsInternal.CopyTo(controlList);

            if (this.DeselectControlsInternal(this.SelectedControlsInternal))
            {
                this.OnSelectedControlsChanged(EventArgs.Empty);
            }

            DesignSurface.RemoveControlsInternal(controlList, true);
        }

        /// <summary>
        /// Absolute locations ignore Frame scrolling; relative locations are what Location uses.
        /// </summary>
        public void SetLocation(Control control, Point absoluteLocation)
        {
            Point relativeLocation = this.GetRelativeLocation(absoluteLocation);
            control.Location = relativeLocation;
        }

        /// <summary>
        /// AutoScrollPosition is negative when scrolled, so adding it maps an absolute point to
        /// client space. For example, scrolled down 50 gives (0,-50), and absolute (10,100) becomes
        /// (10,50).
        /// </summary>
        public Point GetRelativeLocation(Point absoluteLocation)
        {
            return this.MakeRelative(this.Frame.AutoScrollPosition, absoluteLocation);
        }

        private Point MakeRelative(Point autoScrollPosition, Point absoluteLocation)
        {
            return new Point(absoluteLocation.X + autoScrollPosition.X, absoluteLocation.Y + autoScrollPosition.Y);
        }

        /// <summary>
        /// Inverse of SetLocation: subtracting AutoScrollPosition turns client (10,50) back into
        /// (10,100) when scrolled down 50.
        /// </summary>
        public Point GetLocation(Control control)
        {
            Point relativeLocation = control.Location;
            return this.GetAbsoluteLocation(relativeLocation);
        }

        public Point GetAbsoluteLocation(Point relativeLocation)
        {
            return this.MakeAbsolute(this.Frame.AutoScrollPosition, relativeLocation);
        }

        private Point MakeAbsolute(Point autoScrollPosition, Point relativeLocation)
        {
            return new Point(relativeLocation.X - autoScrollPosition.X, relativeLocation.Y - autoScrollPosition.Y);
        }

        /// <summary>
        /// Integer division rounds toward zero, so with grid 8 a coordinate of 13 becomes 8 and -5
        /// becomes 0. Every selected control is aligned, whatever its parent.
        /// </summary>
        public void AlignToGrid()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                control.Location = new Point(control.Location.X / this.GridSize * this.GridSize, control.Location.Y / this.GridSize * this.GridSize);
            }
        }

        /// <summary>
        /// The alignment methods only affect selected controls sharing the primary selection's
        /// parent, and the primary is the reference and ends unchanged.
        /// </summary>
        public void AlignLeft()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Location = new Point(this.mPrimarySelection.Location.X, control.Location.Y);
                }
            }
        }

        /// <summary>
        /// Centres on the primary's vertical axis. For example, primary X 100 with width 80 and a
        /// control of width 40 gives X 100+40-20 = 120.
        /// </summary>
        public void AlignCenter()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Location = new Point(this.mPrimarySelection.Location.X + this.mPrimarySelection.Width / 2 - control.Width / 2, control.Location.Y);
                }
            }
        }

        /// <summary>
        /// Right edges are made equal to the primary's right edge.
        /// </summary>
        public void AlignRight()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Location = new Point(this.mPrimarySelection.Left + this.mPrimarySelection.Width - control.Width, control.Location.Y);
                }
            }
        }

        /// <summary>
        /// Top edges are made equal to the primary's top edge.
        /// </summary>
        public void AlignTop()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Location = new Point(control.Location.X, this.mPrimarySelection.Location.Y);
                }
            }
        }

        /// <summary>
        /// Centres on the primary's horizontal axis, with integer halves truncated.
        /// </summary>
        public void AlignMiddle()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Location = new Point(control.Location.X, this.mPrimarySelection.Top + this.mPrimarySelection.Height / 2 - control.Height / 2);
                }
            }
        }

        /// <summary>
        /// Bottom edges are made equal to the primary's bottom edge.
        /// </summary>
        public void AlignBottom()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Location = new Point(control.Location.X, this.mPrimarySelection.Top + this.mPrimarySelection.Height - control.Height);
                }
            }
        }

        /// <summary>
        /// The size-matching methods copy the primary's width, height or both to selected controls
        /// with the same parent.
        /// </summary>
        public void SizeToControlWidth()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Width = this.mPrimarySelection.Width;
                }
            }
        }

        public void SizeToControlHeight()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Height = this.mPrimarySelection.Height;
                }
            }
        }

        public void SizeToControl()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    control.Size = this.mPrimarySelection.Size;
                }
            }
        }

        /// <summary>
        /// Sizes are truncated down to grid multiples. For example, width 45 with grid 8 becomes
        /// 40, and a width below 8 becomes 0.
        /// </summary>
        public void SizeToGrid()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            foreach (Control control in this.SelectedControlsInternal)
            {
                control.Size = new Size(control.Width / this.GridSize * this.GridSize, control.Height / this.GridSize * this.GridSize);
            }
        }

        /// <summary>
        /// Needs three or more controls; the first and last stay as outer bounds. The free space
        /// between them, minus the inner widths, is split into equal gaps.
        /// </summary>
        public void MakeHorizontalSpacingEqual()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            List<Control> controls = this.GetControlsInHorizontalOrder();
            // With two controls there is no inner control to distribute.
            if (controls.Count <= 2)
            {
                return;
            }

            int totalWidth = 0;
            for (int i = 1; i < controls.Count - 1; i++)
            {
                totalWidth += controls[i].Width;
            }

            // Example: first right edge 100, last left edge 300, inner widths 40 and 40 give
            // (200-80)/3 = 40. The inner controls land at 140 and 220 and the last at 300.
            int spacing = controls[controls.Count - 1].Left - controls[0].Right;
            spacing = (spacing - totalWidth) / (controls.Count - 1);

            // The last control is also placed by the loop, so any remainder lost to integer
            // division shifts it left by up to the number of inner controls.
            for (int i = 1; i < controls.Count; i++)
            {
                controls[i].Left = controls[i - 1].Right + spacing;
            }
        }

        /// <summary>
        /// The spacing methods return without a primary selection, because ordering and the
        /// reference position depend on it.
        /// </summary>
        public void IncreaseHorizontalSpacing()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }
            this.ChangeHorizontalSpacing(true);
        }

        public void DecreaseHorizontalSpacing()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }
            this.ChangeHorizontalSpacing(false);
        }

        /// <summary>
        /// The primary stays put and every other control is packed edge to edge against its
        /// neighbour, working outward from the primary on both sides.
        /// </summary>
        public void RemoveHorizontalSpacing()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            List<Control> controls = this.GetControlsInHorizontalOrder();
            if (controls.Count <= 1)
            {
                return;
            }

            // The primary is always in the ordered list, because it is selected and shares its own
            // parent.
            int sel = -1;
            for (int i = 0; i < controls.Count; i++)
            {
                if (controls[i] == this.mPrimarySelection)
                {
                    sel = i;
                    break;
                }
            }

            // Left of the primary, each control's right edge is moved onto the left edge of its
            // right neighbour.
            for (int i = sel - 1; i >= 0; i--)
            {
                controls[i].Left = controls[i + 1].Left - controls[i].Width;
            }

            // Right of the primary, each control's left edge is moved onto its left neighbour's
            // right edge.
            for (int i = sel + 1; i < controls.Count; i++)
            {
                controls[i].Left = controls[i - 1].Right;
            }
        }

        /// <summary>
        /// Vertical counterpart of MakeHorizontalSpacingEqual, using tops, bottoms and heights.
        /// </summary>
        public void MakeVerticalSpacingEqual()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            List<Control> controls = this.GetControlsInVerticalOrder();
            if (controls.Count <= 2)
            {
                return;
            }

            int totalHeight = 0;
            for (int i = 1; i < controls.Count - 1; i++)
            {
                totalHeight += controls[i].Height;
            }

            int spacing = controls[controls.Count - 1].Top - controls[0].Bottom;
            spacing = (spacing - totalHeight) / (controls.Count - 1);

            for (int i = 1; i < controls.Count; i++)
            {
                controls[i].Top = controls[i - 1].Bottom + spacing;
            }
        }

        public void IncreaseVerticalSpacing()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }
            this.ChangeVerticalSpacing(true);
        }

        public void DecreaseVerticalSpacing()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }
            this.ChangeVerticalSpacing(false);
        }

        /// <summary>
        /// Vertical counterpart of RemoveHorizontalSpacing, packing above and below the primary.
        /// </summary>
        public void RemoveVerticalSpacing()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }

            List<Control> controls = this.GetControlsInVerticalOrder();
            if (controls.Count <= 1)
            {
                return;
            }

            int sel = -1;
            for (int i = 0; i < controls.Count; i++)
            {
                if (controls[i] == this.mPrimarySelection)
                {
                    sel = i;
                    break;
                }
            }

            for (int i = sel - 1; i >= 0; i--)
            {
                controls[i].Top = controls[i + 1].Top - controls[i].Height;
            }

            for (int i = sel + 1; i < controls.Count; i++)
            {
                controls[i].Top = controls[i - 1].Bottom;
            }
        }

        /// <summary>
        /// Shifts the whole group horizontally so its span is centred in the primary's parent. Only
        /// controls sharing that parent move.
        /// </summary>
        public void CenterHorizontal()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }
            if (this.mPrimarySelection.Parent == null)
            {
                return;
            }
            if (this.SelectedControlsInternal.Count == 0)
            {
                return;
            }

            List<Control> controls = this.GetControlsInHorizontalOrder();
            if (controls.Count == 0)
            {
                return;
            }

            // The span is the first control's width plus each next width and the gap before it, so
            // it runs from the first left edge to the last right edge.
            int totalWidth = int.MinValue;
            for (int i = 0; i < controls.Count; i++)
            {
                if (i == 0)
                {
                    totalWidth = controls[i].Width;
                }
                else
                {
                    totalWidth += (controls[i].Width + (controls[i].Left - controls[i - 1].Right));
                }
            }
            // Example: parent width 400, controls at left 50 width 60 and left 150 width 40 give a
            // span of 140 and a delta of 200-70-50 = 80, which moves them to 130 and 230.
            int delta = this.mPrimarySelection.Parent.Width / 2 - totalWidth / 2 - controls[0].Left;

            foreach (Control control in controls)
            {
                control.Left += delta;
            }
        }

        /// <summary>
        /// Vertical counterpart of CenterHorizontal, using tops, heights and the parent's height.
        /// </summary>
        public void CenterVertical()
        {
            if (this.mPrimarySelection == null)
            {
                return;
            }
            if (this.mPrimarySelection.Parent == null)
            {
                return;
            }
            if (this.SelectedControlsInternal.Count == 0)
            {
                return;
            }

            List<Control> controls = this.GetControlsInVerticalOrder();
            if (controls.Count == 0)
            {
                return;
            }

            int totalHeight = int.MinValue;
            for (int i = 0; i < controls.Count; i++)
            {
                if (i == 0)
                {
                    totalHeight = controls[i].Height;
                }
                else
                {
                    totalHeight += (controls[i].Height + (controls[i].Top - controls[i - 1].Bottom));
                }
            }
            int delta = this.mPrimarySelection.Parent.Height / 2 - totalHeight / 2 - controls[0].Top;

            foreach (Control control in controls)
            {
                control.Top += delta;
            }
        }

        /// <summary>
        /// Moves each selected control one step toward the front, where child index 0 is frontmost.
        /// It stops at the first control already at index 0, leaving later ones unchanged, and the
        /// finally block commits whatever was done.
        /// </summary>
        public void BringForward()
        {
            try
            {
                this.CreateTransaction("Bring {0} control(s) forward", this.SelectedControlsInternal);

                int controlIndex;
                foreach (Control control in this.SelectedControlsInternal)
                {
                    controlIndex = control.Parent.Controls.GetChildIndex(control);
                    // Index 0 is the front, so there is nothing further forward.
                    if (controlIndex == 0)
                    {
                        return;
                    }
                    controlIndex--;

                    this.OnPropertyChanging(control, DesignSurface.ZIndexPropertyName);
                    // Each index change is bracketed by ZIndex notifications for the undo engine.
                    control.Parent.Controls.SetChildIndex(control, controlIndex);
                    this.OnPropertyChanged(control, DesignSurface.ZIndexPropertyName);
                }
            }
            finally
            {
                // The transaction is committed on every exit, including the early return.
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Walks the selection backwards so its first element, the primary, ends frontmost.
        /// Changing notifications come before each move and all Changed notifications after the
        /// loop.
        /// </summary>
        public void BringToFront()
        {
            try
            {
                this.CreateTransaction("Bring {0} control(s) to front", this.SelectedControlsInternal);

                Control control;
                for (int i = this.SelectedControlsInternal.Count - 1; i >= 0; i--)
                {
                    control = this.SelectedControlsInternal[i];
                    this.OnPropertyChanging(control, DesignSurface.ZIndexPropertyName);
                    control.BringToFront();
                }

                foreach (Control control2 in this.SelectedControlsInternal)
                {
                    this.OnPropertyChanged(control2, DesignSurface.ZIndexPropertyName);
                }
            }
            finally
            {
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Moves each selected control one step toward the back and stops at the first one already
        /// at the last index.
        /// </summary>
        public void SendBackward()
        {
            try
            {
                this.CreateTransaction("Send {0} control(s) backward", this.SelectedControlsInternal);

                Control control;
                int index;
                int maxIndex;
                for (int i = this.SelectedControlsInternal.Count - 1; i >= 0; i--)
                {
                    control = this.SelectedControlsInternal[i];
                    // The highest child index is the backmost position.
                    index = control.Parent.Controls.GetChildIndex(control);
                    maxIndex = control.Parent.Controls.Count - 1;
                    if (index == maxIndex)
                    {
                        return;
                    }
                    index++;
                    this.OnPropertyChanging(control, DesignSurface.ZIndexPropertyName);
                    control.Parent.Controls.SetChildIndex(control, index);
                }
                foreach (Control control2 in this.SelectedControlsInternal)
                {
                    this.OnPropertyChanged(control2, DesignSurface.ZIndexPropertyName);
                }
            }
            finally
            {
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
            }
        }

        /// <summary>
        /// Sends each selected control to back in selection order, so the primary ends above the
        /// rest of the group and the last selected lowest.
        /// </summary>
        public void SendToBack()
        {
            try
            {
                this.CreateTransaction("Send {0} control(s) to back", this.SelectedControlsInternal);

                foreach (Control control in this.SelectedControlsInternal)
                {
                    this.OnPropertyChanging(control, DesignSurface.ZIndexPropertyName);
                    control.SendToBack();
                }
                foreach (Control control2 in this.SelectedControlsInternal)
                {
                    this.OnPropertyChanged(control2, DesignSurface.ZIndexPropertyName);
                }
            }
            finally
            {
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
            }
        }

        // Align, etc.
        private void ChangeHorizontalSpacing(bool increase)
        {
            // Each non-primary control moves by GridSize times its distance in the order from the
            // primary. With grid 8 and order [A, P, B, C], increasing moves A by -8, B by +8 and C
            // by +16.
            List<Control> controls = this.GetControlsInHorizontalOrder();
            if (controls.Count <= 1)
            {
                return;
            }

            int sel = -1;
            for (int i = 0; i < controls.Count; i++)
            {
                if (controls[i] == this.mPrimarySelection)
                {
                    sel = i;
                    break;
                }
            }

            // The primary is the fixed point, so controls on each side move away from it or toward
            // it.
            for (int i = 0; i < controls.Count; i++)
            {
                if (controls[i] != this.mPrimarySelection)
                {
                    if (increase)
                    {
                        controls[i].Left += this.GridSize * (i - sel);
                    }
                    else
                    {
                        controls[i].Left -= this.GridSize * (i - sel);
                    }
                }
            }
        }

        /// <summary>
        /// Vertical counterpart using Top and the vertical order.
        /// </summary>
        private void ChangeVerticalSpacing(bool increase)
        {
            List<Control> controls = this.GetControlsInVerticalOrder();
            if (controls.Count <= 1)
            {
                return;
            }

            int sel = -1;
            for (int i = 0; i < controls.Count; i++)
            {
                if (controls[i] == this.mPrimarySelection)
                {
                    sel = i;
                    break;
                }
            }

            for (int i = 0; i < controls.Count; i++)
            {
                if (controls[i] != this.mPrimarySelection)
                {
                    if (increase)
                    {
                        controls[i].Top += this.GridSize * (i - sel);
                    }
                    else
                    {
                        controls[i].Top -= this.GridSize * (i - sel);
                    }
                }
            }
        }

        /// <summary>
        /// Selected controls sharing the primary's parent, bubble-sorted by X. Equal X values keep
        /// selection order, and the primary must not be null.
        /// </summary>
        private List<Control> GetControlsInHorizontalOrder()
        {
            List<Control> controlList = new List<Control>();
            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    controlList.Add(control);
                }
            }
            // Here swapped is true when a pass made no exchange, which ends the loop.
            bool swapped;
            do
            {
                swapped = true;
                for (int i = 0; i < controlList.Count - 1; i++)
                {
                    if (controlList[i].Location.X > controlList[i + 1].Location.X)
                    {
                        Control control = controlList[i];
                        controlList[i] = controlList[i + 1];
                        controlList[i + 1] = control;
                        swapped = false;
                    }
                }
            }
            while (!swapped);
            return controlList;
        }

        /// <summary>
        /// Vertical counterpart, sorted by Y.
        /// </summary>
        private List<Control> GetControlsInVerticalOrder()
        {
            List<Control> controlList = new List<Control>();
            foreach (Control control in this.SelectedControlsInternal)
            {
                if (control.Parent == this.mPrimarySelection.Parent)
                {
                    controlList.Add(control);
                }
            }
            bool swapped;
            do
            {
                swapped = true;
                for (int i = 0; i < controlList.Count - 1; i++)
                {
                    if (controlList[i].Location.Y > controlList[i + 1].Location.Y)
                    {
                        Control control = controlList[i];
                        controlList[i] = controlList[i + 1];
                        controlList[i + 1] = control;
                        swapped = false;
                    }
                }
            }
            while (!swapped);
            return controlList;
        }

        #region Transaction

        #region Events

        /// <summary>
        /// Opening and Opened are raised from the Transaction constructor; Closing and Closed from
        /// its commit or cancel.
        /// </summary>
        public event EventHandler TransactionOpening;
        public event EventHandler TransactionOpened;
        public event DesignerTransactionCloseEventHandler TransactionClosing;
        public event DesignerTransactionCloseEventHandler TransactionClosed;

        #endregion

        #region Properties

        /// <summary>
        /// True while a transaction created here is open.
        /// </summary>
        public bool InTransaction
        {
            get
            {
                return this.CurrentTransaction != null;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// One item is formatted into the description, for example "Moving button1 control(s) by
        /// mouse"; otherwise the count is used, for example "Moving 3 control(s) by mouse".
        /// </summary>
        private DesignerTransaction CreateTransaction(string format, IList items)
        {
            if (items.Count == 1)
            {
                return this.CreateTransaction(string.Format(CultureInfo.InvariantCulture, format, items[0]));
            }
            else
            {
                return this.CreateTransaction(string.Format(CultureInfo.InvariantCulture, format, items.Count));
            }
        }

        /// <summary>
        /// Uses the default description from the language resources.
        /// </summary>
        public DesignerTransaction CreateTransaction()
        {
            return this.CreateTransaction(null);
        }

        public DesignerTransaction CreateTransaction(string description)
        {
            // Only one transaction exists at a time: an open one is cancelled, raising its
            // Closing/Closed events, before the new one is created.
            if (this.InTransaction)
            {
                this.CurrentTransaction.Cancel();
            }

            // Null or empty descriptions are replaced by the language resource default.
            if (string.IsNullOrEmpty(description))
            {
                description = Language.DesignerTransactionDescription;
            }

            DesignSurface.Logger.TraceInformation(Language.TransactionCreating, description);

            // The Transaction constructor makes itself CurrentTransaction and raises Opening and
            // Opened before this returns.
            return new DesignSurface.Transaction(this, description);
        }

        /// <summary>
        /// Logs before handlers run.
        /// </summary>
        private void OnTransactionOpening(EventArgs e)
        {
            DesignSurface.Logger.TraceInformation(Language.TransactionOpening);

            if (this.TransactionOpening != null)
            {
                this.TransactionOpening(this, e);
            }
        }

        /// <summary>
        /// Handlers run before the trace start marker is written.
        /// </summary>
        private void OnTransactionOpened(EventArgs e)
        {
            if (this.TransactionOpened != null)
            {
                this.TransactionOpened(this, e);
            }

            DesignSurface.Logger.TraceStart(Language.TransactionOpened);
        }

        /// <summary>
        /// Logs, then lets handlers see whether the transaction commits.
        /// </summary>
        private void OnTransactionClosing(DesignerTransactionCloseEventArgs e)
        {
            DesignSurface.Logger.TraceInformation(Language.TransactionClosing);

            if (this.TransactionClosing != null)
            {
                this.TransactionClosing(this, e);
            }
        }

        /// <summary>
        /// Handlers run before the trace stop marker closes the bracket opened in
        /// OnTransactionOpened.
        /// </summary>
        private void OnTransactionClosed(DesignerTransactionCloseEventArgs e)
        {
            if (this.TransactionClosed != null)
            {
                this.TransactionClosed(this, e);
            }

            DesignSurface.Logger.TraceStop(Language.TransactionClosed);
        }

        #endregion

        #region Transaction

        /// <summary>
        /// Designer transaction bound to one surface. CurrentTransaction is set before the opening
        /// events, so handlers already see InTransaction as true. On commit or cancel it raises
        /// Closing and Closed with the matching commit flag, clears CurrentTransaction and drops
        /// its surface reference.
        /// </summary>
        private sealed class Transaction
            : DesignerTransaction
        {
            private DesignSurface Designer;

            public Transaction(DesignSurface designer, string description)
                : base(description)
            {
                this.Designer = designer;
                // Registered first, so Opening handlers already see this transaction as current.
                this.Designer.CurrentTransaction = this;
                this.Designer.OnTransactionOpening(EventArgs.Empty);
                this.Designer.OnTransactionOpened(EventArgs.Empty);
            }

            /// <summary>
            /// The close arguments mark a cancelled last transaction; the surface reference is
            /// cleared in finally so a second close does nothing.
            /// </summary>
            protected override void OnCancel()
            {
                if (this.Designer != null)
                {
                    try
                    {
                        DesignerTransactionCloseEventArgs e = new DesignerTransactionCloseEventArgs(false, true);
                        this.Designer.OnTransactionClosing(e);
                        this.Designer.OnTransactionClosed(e);
                        this.Designer.CurrentTransaction = null;
                    }
                    finally
                    {
                        // Cleared even if a handler throws, so the transaction cannot close twice.
                        this.Designer = null;
                    }
                }
            }

            /// <summary>
            /// Like OnCancel, but the close arguments report a commit.
            /// </summary>
            protected override void OnCommit()
            {
                if (this.Designer != null)
                {
                    try
                    {
                        DesignerTransactionCloseEventArgs e = new DesignerTransactionCloseEventArgs(true, true);
                        this.Designer.OnTransactionClosing(e);
                        this.Designer.OnTransactionClosed(e);
                        this.Designer.CurrentTransaction = null;
                    }
                    finally
                    {
                        this.Designer = null;
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Control collection

        /// <summary>
        /// Collection for the surface's own children. Add and Remove throw, so only the Frame and
        /// Overlay, added through AddInternal, live there; the other members pass straight to the
        /// base.
        /// </summary>
        private class ControlCollection
            : Control.ControlCollection
        {
            public ControlCollection(Control owner)
                : base(owner)
            {
            }

            /// <summary>
            /// Internal route around the throwing Add.
            /// </summary>
            internal void AddInternal(Control value)
            {
                base.Add(value);
            }

            /// <summary>
            /// Hidden from editors and throwing, so callers cannot put controls beside the Frame
            /// and Overlay.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override void Add(Control value)
            {
                throw new InvalidOperationException("The control mustn't be added to the collection.");
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public override void AddRange(Control[] controls)
            {
                base.AddRange(controls);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public override void Clear()
            {
                base.Clear();
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public override int GetChildIndex(Control child, bool throwException)
            {
                return base.GetChildIndex(child, throwException);
            }

            /// <summary>
            /// Throws, so the Frame and Overlay cannot be taken out through the collection.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override void Remove(Control value)
            {
                throw new InvalidOperationException("The control mustn't be removed from the collection.");
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public override void RemoveByKey(string key)
            {
                base.RemoveByKey(key);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public override void SetChildIndex(Control child, int newIndex)
            {
                base.SetChildIndex(child, newIndex);
            }
        }

        #endregion

        #region Mouse drag
        /// <summary>
        /// Snapshot of one control at the start of a drag: its bounds, its selection rules and its
        /// width/height ratio. Offsets and new sizes are always computed from this snapshot, so
        /// they do not accumulate.
        /// </summary>
        private class ControlInfo
        {
            private double mAspectRatio;
            private Control mControl;
            private Rectangle mInitialBounds;
            private SelectionRules mSelectionRules;

            public double AspectRatio
            {
                get { return this.mAspectRatio; }
            }

            public Control Control
            {
                get
                {
                    return this.mControl;
                }
            }

            public Rectangle InitialBounds
            {
                get
                {
                    return this.mInitialBounds;
                }
            }

            public SelectionRules SelectionRules
            {
                get
                {
                    return this.mSelectionRules;
                }
            }

            public ControlInfo(Control control, SelectionRules selectionRules)
            {
                this.mControl = control;
                this.mSelectionRules = selectionRules;
                this.UpdateBounds();
            }

            /// <summary>
            /// Called again after the move start re-parents controls into the Frame, because their
            /// bounds are then in new coordinates.
            /// </summary>
            public void UpdateBounds()
            {
                this.mInitialBounds = this.mControl.Bounds;
                // For example, 120 by 40 gives 3.0, which the aspect-preserving resize multiplies
                // heights by or divides widths by.
                this.mAspectRatio = (double)this.mInitialBounds.Width / (double)this.mInitialBounds.Height;
            }
        }

        /// <summary>
        /// Shared glyph for presses on control bodies, with empty bounds and Move behavior.
        /// </summary>
        private SelectionBorderGlyph BodyGlyph = new SelectionBorderGlyph(
            Rectangle.Empty,
            SelectionRules.Moveable,
            SelectionBorderGlyphTypes.Body,
            Behaviors.Move);

        /// <summary>
        /// Filled on left mouse down and cleared on mouse up, in selection order, so element 0 is
        /// the reference control for move and resize calculations.
        /// </summary>
        private readonly List<ControlInfo> InitialLayout = new List<ControlInfo>();

        /// <summary>
        /// Creates the snap-line timer with the designer's snap-line delay and its tick handler.
        /// </summary>
        private void InitializeBehaviors()
        {
            this.SnapLineTimer = new System.Windows.Forms.Timer();
            this.SnapLineTimer.Interval = DesignerUtilities.SnapLineDelay;
            this.SnapLineTimer.Tick += this.SnapLineTimer_Tick;
        }

        /// <summary>
        /// Adds each unlocked selected control to InitialLayout. For a Move glyph the control must
        /// also be movable, and a None glyph adds nothing.
        /// </summary>
        private void BehaviorMouseDown(SelectionGlyphBase glyph)
        {
            if (glyph == null)
            {
                throw new ArgumentNullException("glyph");
            }
            // A glyph with no behavior leaves InitialLayout empty, which blocks ControlMouseMove.
            if (glyph.Behavior == Behaviors.None)
            {
                return;
            }

            SelectionRules rules;
            foreach (Control control in this.SelectedControlsInternal)
            {
                rules = DesignerUtilities.GetSelectionRules(control);
                if (rules.Locked() == false)
                {
                    // For a resize glyph, unlocked controls are included even if they cannot be
                    // moved.
                    if (glyph.Behavior != Behaviors.Move || rules.Moveable())
                    {
                        this.InitialLayout.Add(new ControlInfo(control, rules));
                    }
                }
            }
        }

        /// <summary>
        /// Starts a move or resize once the pointer has passed DesignerUtilities' minimum drag
        /// distance from the press point. Once Dragging is set, every further move is processed.
        /// </summary>
        private void BehaviorMouseMove(SelectionGlyphBase glyph)
        {
            if (glyph == null)
            {
                throw new ArgumentNullException("glyph");
            }
            if (glyph.Behavior == Behaviors.None)
            {
                return;
            }

            // The threshold keeps small jitters during a click from moving controls.
            if (this.Dragging || DesignerUtilities.MinDragSizeExceeded(this.DesignerMouseDownPosition, this.DesignerMousePosition))
            {
                this.Dragging = true;
                bool alt = (Control.ModifierKeys & Keys.Alt) == Keys.Alt;
                bool shift = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;
                // Alt turns off snapping and Shift keeps the aspect ratio; both are read live on
                // each move.
                if (glyph.Behavior == Behaviors.Resize)
                {
                    this.ResizeSelectedControlsMouse(glyph, this.DesignerMousePosition, alt, shift);
                }
                else if (glyph.Behavior == Behaviors.Move)
                {
                    this.MoveSelectedControlsMouse(this.DesignerMousePosition, alt);
                }
            }
        }

        /// <summary>
        /// Finishes the drag. A resize ends ISupportResize batches and commits; a move re-parents
        /// controls to the target container, notifies its designer and commits. Snap lines and
        /// overlay mode are reset, and InitialLayout is cleared in every case.
        /// </summary>
        private void BehaviorMouseUp(Point screenPoint)
        {
            // EndResize is called for each control that got BeginResize in InitiateResize.
            if (this.Resizing)
            {
                ISupportResize iSupportResize;
                for (int i = 0; i < this.InitialLayout.Count; i++)
                {
                    iSupportResize = this.InitialLayout[i].Control as ISupportResize;
                    if (iSupportResize != null)
                    {
                        iSupportResize.EndResize();
                    }
                }
                this.Resizing = false;
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
            }
            // A move only re-parents when a target container was found; otherwise the controls
            // stay in the Frame where InitiateMove placed them.
            if (this.Moving)
            {
                List<Control> selectedControlList = new List<Control>(this.SelectedControlsInternal);
                // The designer receives the moved controls sorted by location.
                DesignerUtilities.SortByLocation(selectedControlList);
                if (this.PossibleParent != null)
                {
                    // Set so that re-parenting does not detach and re-attach the moved controls.
                    this.ParentsChanging = true;
                    this.MoveSelectedControlsToContainer(this.PossibleParent);
                    this.ParentsChanging = false;

                    // If the primary returns to its original parent and clicks do not bring
                    // controls to front, its earlier child index is restored so the move does not
                    // change z-order.
                    if (!this.mBringComponentToFrontOnClick && this.mPrimarySelection != null && this.mPrimarySelection.Parent == this.PrimarySelectionParent)
                    {
                        try
                        {
                            IParentControlDesigner designer = DesignerUtilities.GetControlsContainer(this.mPrimarySelection.Parent) as IParentControlDesigner;
                            if (designer == null || designer.AllowSetChildIndex)
                            {
                                // A failure here is only traced; the move itself is already done.
                                this.mPrimarySelection.Parent.Controls.SetChildIndex(this.mPrimarySelection, this.PrimarySelectionControlIndex);
                            }
                        }
                        catch (Exception ex)
                        {
                            DesignSurface.Logger.TraceError(1, "ControlMouseUp: {0}", ex);
                        }
                    }
                }
                // The target's designer gets the drop notification with the final screen point.
                if (this.PossibleParentControlDesigner != null)
                {
                    this.PossibleParentControlDesigner.OnControlsDragDrop(selectedControlList, screenPoint);
                    this.PossibleParentControlDesigner = null;
                }
                this.PossibleParent = null;
                this.PrimarySelectionParent = null;
                this.Moving = false;
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
            }
            // The DragManager is released whether the operation was a move, a resize or neither.
            if (this.DragManager != null)
            {
                this.DragManager.OnMouseUp();
                this.DragManager = null;
            }
            // A layout pass on the Frame follows the end of any drag.
            if (this.Dragging)
            {
                this.Overlay.RenderMode = AdornerWindow.RenderModes.Selection;
                this.Dragging = false;
                this.Frame.PerformLayout();
            }
            // Cleared unconditionally, so the next press starts from a fresh snapshot.
            this.InitialLayout.Clear();
        }

        /// <summary>
        /// The offset is passed through every control in turn, so the result keeps every control's
        /// left and top at or beyond the Frame's scroll origin. With controls at X 10 and 30 and an
        /// offset of -25, the first clamps it to -10, which the second accepts.
        /// </summary>
        private Point ValidateOffset(IEnumerable<ControlInfo> infos, Point offset)
        {
            foreach (ControlInfo info in infos)
            {
                offset = this.ValidateOffset(info, offset);
            }
            return offset;
        }

        /// <summary>
        /// Adjusts only toward positive values, and only for controls whose parent allows setting
        /// locations.
        /// </summary>
        private Point ValidateOffset(ControlInfo info, Point offset)
        {
            // Only check top,left for parent containers that support SetLocation
            IParentControlDesigner designer = info.Control.Parent as IParentControlDesigner;
            // Controls their parent positions itself do not restrict the offset.
            if (designer != null && !designer.AllowSetLocation)
            {
                return offset;
            }
            // The target is the snapshot location plus the offset, matching what MoveControl will
            // set.
            Point loc = info.InitialBounds.Location;
            loc.Offset(offset);

            // Moving past the scroll origin pulls the offset back by the overshoot.
            if (loc.X < this.Frame.AutoScrollPosition.X)
            {
                offset.Offset(this.Frame.AutoScrollPosition.X - loc.X, 0);
            }
            if (loc.Y < this.Frame.AutoScrollPosition.Y)
            {
                offset.Offset(0, this.Frame.AutoScrollPosition.Y - loc.Y);
            }

            return offset;
        }

        /// <summary>
        /// For controls exposing IntegralHeight true and an ItemHeight property, found through
        /// TypeDescriptor, a height change snaps to whole item heights; others are unchanged.
        /// </summary>
        private static int AdjustPixelsForIntegralHeight(Control control, int pixelsMoved)
        {
            PropertyDescriptor integralHeightProp = TypeDescriptor.GetProperties(control)["IntegralHeight"];
            if (integralHeightProp != null)
            {
                object value = integralHeightProp.GetValue(control);
                if (value is bool && (bool)value == true)
                {
                    PropertyDescriptor itemHeightProp = TypeDescriptor.GetProperties(control)["ItemHeight"];
                    if (itemHeightProp != null)
                    {
                        // Positive moves round down. With ItemHeight 13, a move of 30 becomes 26.
                        if (pixelsMoved >= 0)
                        {
                            return pixelsMoved - (pixelsMoved % (int)itemHeightProp.GetValue(control));
                        }
                        else
                        {
                            // Negative moves round away from zero: -30 gives -30-(13-4) = -39, and
                            // an exact multiple such as -26 also gives -39.
                            int itemHeight = (int)itemHeightProp.GetValue(control);
                            return pixelsMoved - (itemHeight - (Math.Abs(pixelsMoved) % itemHeight));
                        }
                    }
                }
            }
            return pixelsMoved;
        }

        /// <summary>
        /// Returns a correction to add to the point, not the snapped point. With grid 8, X 13 has
        /// remainder 5, above the half of 4, so the correction is +3 to 16, while X 12 gets -4 to
        /// 8. Exactly half rounds down.
        /// </summary>
        private Point AdjustToGrid(Point point)
        {
            Point pt = Point.Empty;
            int modulusX = point.X % this.GridSize;
            int modulusY = point.Y % this.GridSize;
            // For negative coordinates the remainder is negative, so -3 gets +3 and lands on 0.
            if (modulusX > this.GridSize / 2)
            {
                pt.X = this.GridSize - modulusX;
            }
            else
            {
                pt.X = -(modulusX);
            }
            if (modulusY > this.GridSize / 2)
            {
                pt.Y = this.GridSize - modulusY;
            }
            else
            {
                pt.Y = -(modulusY);
            }
            return pt;
        }

        /// <summary>
        /// Snaps only the edges the rules resize. Right wins over left and bottom over top, and the
        /// result is at least one cell in each direction. With grid 8, a right edge at 45 gains 3
        /// pixels to reach 48.
        /// </summary>
        private Rectangle AdjustToGrid(Rectangle controlBounds, SelectionRules rules)
        {
            Rectangle rect = controlBounds;
            // A right edge moves by changing the width; a left edge changes X and the width in
            // opposite directions so the right edge stays.
            if ((rules & SelectionRules.RightSizeable) != 0)
            {
                int modulusX = controlBounds.Right % this.GridSize;
                if (modulusX > this.GridSize / 2)
                {
                    rect.Width += (this.GridSize - modulusX);
                }
                else
                {
                    rect.Width -= modulusX;
                }
            }
            else if ((rules & SelectionRules.LeftSizeable) != 0)
            {
                int modulusX = controlBounds.Left % this.GridSize;
                if (modulusX > this.GridSize / 2)
                {
                    rect.X += (this.GridSize - modulusX);
                    rect.Width -= (this.GridSize - modulusX);
                }
                else
                {
                    rect.X -= modulusX;
                    rect.Width += modulusX;
                }
            }
            if ((rules & SelectionRules.BottomSizeable) != 0)
            {
                int modulusY = controlBounds.Bottom % this.GridSize;
                if (modulusY > this.GridSize / 2)
                {
                    rect.Height += (this.GridSize - modulusY);
                }
                else
                {
                    rect.Height -= modulusY;
                }
            }
            else if ((rules & SelectionRules.TopSizeable) != 0)
            {
                int modulusY = controlBounds.Top % this.GridSize;
                if (modulusY > this.GridSize / 2)
                {
                    rect.Y += (this.GridSize - modulusY);
                    rect.Height -= (this.GridSize - modulusY);
                }
                else
                {
                    rect.Y -= modulusY;
                    rect.Height += modulusY;
                }
            }
            // Snapping can shrink a control to nothing, so one cell is the floor.
            rect.Width = Math.Max(rect.Width, this.GridSize);
            rect.Height = Math.Max(rect.Height, this.GridSize);
            return rect;
        }

        /// <summary>
        /// Bounds of a control in this surface's client coordinates, where the Overlay lies from
        /// its origin. A parentless control gives Rectangle.Empty.
        /// </summary>
        internal Rectangle ControlRectInAdornerWindow(Control c)
        {
            if (c.Parent == null)
            {
                return Rectangle.Empty;
            }
            return new Rectangle(this.ControlToAdornerWindow(c), c.Size);
        }

        /// <summary>
        /// The control's location is mapped through its parent's screen coordinates into surface
        /// client coordinates.
        /// </summary>
        internal Point ControlToAdornerWindow(Control c)
        {
            if (c.Parent == null)
            {
                return Point.Empty;
            }
            Point p = this.PointToClient(c.Parent.PointToScreen(c.Location));
            // In a mirrored parent the location refers to the right edge, so the width is
            // subtracted to get the left edge.
            if (c.Parent.IsMirrored)
            {
                p.X -= c.Width;
            }
            return p;
        }

        /// <summary>
        /// Stops the hide timer, erases the drawn snap lines and releases the manager; calling it
        /// without a manager does nothing.
        /// </summary>
        private void EndDragManager()
        {
            if (this.DragManager != null)
            {
                if (this.SnapLineTimer != null)
                {
                    this.SnapLineTimer.Stop();
                }
                this.DragManager.EraseSnapLines();
                this.DragManager.OnMouseUp();
                this.DragManager = null;
            }
        }

        /// <summary>
        /// The empty original rectangle makes every non-zero coordinate count as changed, so both
        /// coordinates are rounded to the grid. With SnapToGrid off the point is returned
        /// unchanged.
        /// </summary>
        private Point GetSnappedPoint(Point pt)
        {
            Rectangle r = this.GetSnappedRect(Rectangle.Empty, new Rectangle(pt.X, pt.Y, 0, 0), false);
            return new Point(r.X, r.Y);
        }

        /// <summary>
        /// With SnapToGrid on, coordinates differing from the original are rounded to the nearest
        /// grid line, for example X 13 with grid 8 gives 8, then 16 because 5 exceeds 4, and
        /// unchanged ones keep the original value. Without SnapToGrid, dragRect is returned as is.
        /// </summary>
        private Rectangle GetSnappedRect(Rectangle originalRect, Rectangle dragRect, bool updateSize)
        {
            Rectangle rect = Rectangle.Empty;
            if (this.SnapToGrid)
            {
                Size gridSize = new Size(this.GridSize, this.GridSize);
                Point gridLocation = new Point(gridSize.Width / 2, gridSize.Height / 2);
                rect = dragRect;
                rect.X = originalRect.X;
                rect.Y = originalRect.Y;
                // Only moved coordinates snap, so a resize that keeps the location does not shift
                // the control.
                if (dragRect.X != originalRect.X)
                {
                    rect.X = dragRect.X / gridSize.Width * gridSize.Width;
                    if (dragRect.X - rect.X > gridLocation.X)
                    {
                        rect.X += gridSize.Width;
                    }
                }
                if (dragRect.Y != originalRect.Y)
                {
                    rect.Y = dragRect.Y / gridSize.Height * gridSize.Height;
                    if (dragRect.Y - rect.Y > gridLocation.Y)
                    {
                        rect.Y += gridSize.Height;
                    }
                }
                // updateSize rounds the far edge with Math.Round, which by default rounds halves
                // to even. For example, X 16 and width 29 give a far edge of 45, about 5.6 cells,
                // which becomes 48 and a width of 32. A size below one cell is raised to one cell.
                if (updateSize)
                {
                    rect.Width = Convert.ToInt32(Math.Round((Convert.ToDouble((dragRect.X + dragRect.Width)) / gridSize.Width)) * gridSize.Width) - rect.X;
                    rect.Height = Convert.ToInt32(Math.Round((Convert.ToDouble((dragRect.Y + dragRect.Height)) / gridSize.Height)) * gridSize.Height) - rect.Y;
                    if (rect.Width < gridSize.Width)
                    {
                        rect.Width = gridSize.Width;
                    }
                    if (rect.Height < gridSize.Height)
                    {
                        rect.Height = gridSize.Height;
                    }
                }
            }
            else
            {
                rect = dragRect;
            }
            return rect;
        }

        /// <summary>
        /// Snap lines for a mouse resize at the pointer location: the edge being dragged plus a
        /// line at the primary selection's margin beyond it. Bottom and right lines sit one pixel
        /// inside, at loc-1.
        /// </summary>
        private SnapLine[] GenerateSnapLines(SelectionRules rules, Point loc)
        {
            ArrayList list = new ArrayList(2);
            if ((rules & SelectionRules.BottomSizeable) != 0)
            {
                // Bottom takes precedence over top and right over left, matching AdjustToGrid.
                list.Add(new SnapLine(SnapLineType.Bottom, loc.Y - 1));
                if (this.mPrimarySelection != null)
                {
                    list.Add(new SnapLine(SnapLineType.Horizontal, loc.Y + this.mPrimarySelection.Margin.Bottom, "Margin.Bottom", SnapLinePriority.Always));
                }
            }
            else if ((rules & SelectionRules.TopSizeable) != 0)
            {
                list.Add(new SnapLine(SnapLineType.Top, loc.Y));
                if (this.mPrimarySelection != null)
                {
                    list.Add(new SnapLine(SnapLineType.Horizontal, loc.Y - this.mPrimarySelection.Margin.Top, "Margin.Top", SnapLinePriority.Always));
                }
            }
            if ((rules & SelectionRules.RightSizeable) != 0)
            {
                list.Add(new SnapLine(SnapLineType.Right, loc.X - 1));
                if (this.mPrimarySelection != null)
                {
                    list.Add(new SnapLine(SnapLineType.Vertical, loc.X + this.mPrimarySelection.Margin.Right, "Margin.Right", SnapLinePriority.Always));
                }
            }
            else if ((rules & SelectionRules.LeftSizeable) != 0)
            {
                list.Add(new SnapLine(SnapLineType.Left, loc.X));
                if (this.mPrimarySelection != null)
                {
                    list.Add(new SnapLine(SnapLineType.Vertical, loc.X - this.mPrimarySelection.Margin.Left, "Margin.Left", SnapLinePriority.Always));
                }
            }
            SnapLine[] array = new SnapLine[list.Count];
            list.CopyTo(array);
            return array;
        }

        /// <summary>
        /// Snap lines for a keyboard resize, at the primary's current edges in adorner coordinates.
        /// Keyboard resizing changes the far edges, so only the right edge, or the left in a
        /// mirrored parent, and the bottom edge are offered.
        /// </summary>
        private ArrayList GenerateSnapLines(SelectionRules rules, Control primaryControl, int directionOffsetX, int directionOffsetY)
        {
            ArrayList list = new ArrayList(2);
            Point loc = this.ControlToAdornerWindow(primaryControl);
            bool isMirrored = primaryControl.Parent != null && primaryControl.Parent.IsMirrored;
            // Lines are produced only along an axis that is actually changing.
            if (directionOffsetX != 0)
            {
                if (!isMirrored)
                {
                    if ((rules & SelectionRules.RightSizeable) != 0)
                    {
                        list.Add(new SnapLine(SnapLineType.Right, loc.X + primaryControl.Width - 1));
                        list.Add(new SnapLine(SnapLineType.Vertical, loc.X + primaryControl.Width + primaryControl.Margin.Right, "Margin.Right", SnapLinePriority.Always));
                    }
                }
                else if ((rules & SelectionRules.LeftSizeable) != 0)
                {
                    list.Add(new SnapLine(SnapLineType.Left, loc.X));
                    list.Add(new SnapLine(SnapLineType.Vertical, loc.X - primaryControl.Margin.Left, "Margin.Left", SnapLinePriority.Always));
                }
            }
            // The top edge never moves under keyboard resizing, so only the bottom is offered.
            if (directionOffsetY != 0 && (rules & SelectionRules.BottomSizeable) != 0)
            {
                list.Add(new SnapLine(SnapLineType.Bottom, loc.Y + primaryControl.Height - 1));
                list.Add(new SnapLine(SnapLineType.Horizontal, loc.Y + primaryControl.Height + primaryControl.Margin.Bottom, "Margin.Bottom", SnapLinePriority.Always));
            }
            return list;
        }

        /// <summary>
        /// Maps a point in a control's client coordinates into surface client coordinates through
        /// screen coordinates.
        /// </summary>
        internal Point MapAdornerWindowPoint(Control control, Point pt)
        {
            return this.PointToClient(control.PointToScreen(pt));
        }

        /// <summary>
        /// Alt alone with an arrow moves the primary one child index: Up or Left toward the front,
        /// Down or Right toward the back, clamped to the collection. It returns true even at the
        /// ends, so the key is consumed.
        /// </summary>
        private bool MovePrimarySelectionControlIndex(Keys keyCode, bool control, bool shift, bool alt)
        {
            if (this.mPrimarySelection == null)
            {
                return false;
            }
            if (this.mPrimarySelection.Parent == null)
            {
                return false;
            }

            // Any other modifier combination leaves the arrow to resizing or moving.
            if (control || shift || !alt)
            {
                return false;
            }

            int delta = 0;
            if (keyCode == Keys.Up || keyCode == Keys.Left)
            {
                delta = -1;
            }
            else if (keyCode == Keys.Down || keyCode == Keys.Right)
            {
                delta = 1;
            }

            if (delta == 0)
            {
                return false;
            }

            // No transaction or ZIndex notification surrounds this change.
            int oldIndex = this.mPrimarySelection.Parent.Controls.IndexOf(this.mPrimarySelection);
            int newIndex = oldIndex + delta;
            if (newIndex < 0)
            {
                newIndex = 0;
            }
            if (newIndex >= this.mPrimarySelection.Parent.Controls.Count)
            {
                newIndex = this.mPrimarySelection.Parent.Controls.Count - 1;
            }

            if (oldIndex != newIndex)
            {
                this.mPrimarySelection.Parent.Controls.SetChildIndex(this.mPrimarySelection, newIndex);
            }

            return true;
        }

        /// <summary>
        /// Every control in InitialLayout is placed from its snapshot plus the same offset and
        /// repainted at once.
        /// </summary>
        private void MoveSelectedControls(Point offset)
        {
            foreach (ControlInfo info in InitialLayout)
            {
                DesignSurface.MoveControl(info, offset);
                info.Control.Refresh();
            }
        }

        /// <summary>
        /// The location is recomputed from the snapshot each time, so repeated calls with the same
        /// offset give the same position.
        /// </summary>
        private static void MoveControl(ControlInfo info, Point offset)
        {
            // Only move the control if its parent allows setting the location.
            IParentControlDesigner designer = info.Control.Parent as IParentControlDesigner;
            if (designer != null && !designer.AllowSetLocation)
            {
                return;
            }

            // Applied directly to Location.
            Point loc = info.InitialBounds.Location;
            loc.Offset(offset);
            info.Control.Location = loc;
        }

        /// <summary>
        /// Prepares a mouse move: sets Moving, switches the overlay to lines, opens a transaction
        /// and creates a DragManager unless grid snapping is on. It then lifts the movable
        /// selection into the Frame so it can be dragged over any container, and re-snapshots the
        /// bounds.
        /// </summary>
        private void InitiateMove()
        {
            this.Moving = true;
            this.Overlay.RenderMode = AdornerWindow.RenderModes.Lines;
            this.CreateTransaction("Moving {0} control(s) by mouse", this.SelectedControlsInternal);
            // Grid mode uses AdjustToGrid instead of snap lines.
            if (!this.SnapToGrid)
            {
                this.DragManager = new DragAssistanceManager(this, this.SelectedControlsInternal, false, false);
            }
            // -1 means no index to restore; it stays so if there is no primary selection.
            this.PrimarySelectionControlIndex = -1;

            if (this.mPrimarySelection == null)
            {
                return;
            }

            // Recorded before the re-parent, so mouse up can tell whether the primary came back to
            // the same parent.
            this.PrimarySelectionParent = this.mPrimarySelection.Parent;
            if (this.mPrimarySelection.Parent != null)
            {
                this.PrimarySelectionControlIndex = this.mPrimarySelection.Parent.Controls.GetChildIndex(this.mPrimarySelection);
            }
            // Keeps the controls attached and selected while they change parent.
            this.ParentsChanging = true;
            this.MoveSelectedControlsToContainer(this.Frame);
            this.ParentsChanging = false;
            // The primary is brought to front so it draws above the other controls in the Frame
            // during the drag.
            this.mPrimarySelection.BringToFront();
            // Snapshots now hold Frame coordinates, so later offsets are measured in the same
            // space as the pointer.
            for (int i = 0; i < this.InitialLayout.Count; i++)
            {
                this.InitialLayout[i].UpdateBounds();
            }
        }

        /// <summary>
        /// One drag step. It computes where the reference control would be, snaps it, finds the
        /// container under the snapped pointer, updates drag notifications to that container's
        /// designer, then moves all controls by the clamped offset. Pressing at (100,100) and
        /// moving to (130,90) moves a control at (20,40) to (50,30).
        /// </summary>
        private void MoveSelectedControlsMouse(Point mouseLoc, bool alt)
        {
            // Alt erases snap lines for this step.
            if (alt && this.DragManager != null)
            {
                this.DragManager.EraseSnapLines();
            }

            if (!this.Moving)
            {
                this.InitiateMove();
            }

            // The reference is the first snapshot; ControlMouseMove guarantees InitialLayout is
            // not empty.
            ControlInfo info = this.InitialLayout[0];
            Point offset = Point.Empty;
            // Where the reference control's top-left would be for a move equal to the pointer's
            // travel.
            Point controlLocation = new Point(mouseLoc.X - this.DesignerMouseDownPosition.X + info.InitialBounds.X, mouseLoc.Y - this.DesignerMouseDownPosition.Y + info.InitialBounds.Y);
            Rectangle controlBounds = new Rectangle(controlLocation.X, controlLocation.Y, info.InitialBounds.Width, info.InitialBounds.Height);
            // Without grid snapping, the DragManager returns the correction that aligns the
            // control with nearby snap lines.
            if (this.SnapToGrid == false)
            {
                if (!alt)
                {
                    offset = this.DragManager.OnMouseMove(controlBounds);
                }
                else
                {
                    // Feeding an off-screen empty rectangle keeps the manager running without
                    // matching any snap line while Alt is held.
                    this.DragManager.OnMouseMove(new Rectangle(-100, -100, 0, 0));
                }
            }
            else
            {
                // In grid mode the correction rounds the reference control's location to the
                // nearest grid point.
                offset = this.AdjustToGrid(controlLocation);
            }
            // The snap correction is applied to the pointer, so both the target lookup and the
            // move use the snapped position.
            mouseLoc.X += offset.X;
            mouseLoc.Y += offset.Y;

            Point screenPoint = this.PointToScreen(mouseLoc);
            // Selected controls are excluded, so a dragged container cannot become its own target.
            this.PossibleParent = this.GetParentAt(screenPoint, true);
            IParentControlDesigner parentDesigner = this.PossibleParent as IParentControlDesigner;
            // On a change of target, the old designer gets DragLeave and the new one DragEnter;
            // staying over the same designer sends DragOver.
            if (this.PossibleParentControlDesigner != parentDesigner)
            {
                if (this.PossibleParentControlDesigner != null)
                {
                    this.PossibleParentControlDesigner.OnControlsDragLeave(this.SelectedControlsInternal, screenPoint);
                }
                this.PossibleParentControlDesigner = parentDesigner;
                if (this.PossibleParentControlDesigner != null)
                {
                    // A target designer that can parent none of the selected types is dropped, so
                    // the controls stay in the Frame on release.
                    bool canDrop = false;
                    foreach (Control control in this.SelectedControlsInternal)
                    {
                        if (this.PossibleParentControlDesigner.CanParent(control.GetType()))
                        {
                            canDrop = true;
                            break;
                        }
                    }
                    if (canDrop)
                    {
                        this.PossibleParentControlDesigner.OnControlsDragEnter(this.SelectedControlsInternal, screenPoint);
                    }
                    else
                    {
                        // Clearing both fields means mouse up skips the re-parent and the drop
                        // notification.
                        this.PossibleParent = null;
                        this.PossibleParentControlDesigner = null;
                    }
                }
            }
            else if (this.PossibleParentControlDesigner != null)
            {
                // Same designer as the previous step, so it only gets an over notification.
                this.PossibleParentControlDesigner.OnControlsDragOver(this.SelectedControlsInternal, screenPoint);
            }
            // Offset from the press point to the snapped pointer, clamped so no control passes the
            // Frame's scroll origin.
            Point validOffset = mouseLoc - (Size)this.DesignerMouseDownPosition;
            validOffset = this.ValidateOffset(this.InitialLayout, validOffset);
            this.MoveSelectedControls(validOffset);
            // Snap lines are drawn only when they were used for this step.
            if (this.DragManager != null && alt == false && this.SnapToGrid == false)
            {
                this.DragManager.RenderSnapLinesInternal();
            }
            // Paints the step before the next mouse event arrives.
            this.OptimizedUpdate();
        }
        /// <summary>
        /// Moves the selection one step per arrow key inside its own transaction. Ctrl alone jumps
        /// to the nearest snap line, grid mode steps by GridSize onto grid points, and otherwise
        /// the step is one pixel. A true Locked property on the primary blocks the move.
        /// </summary>
        private bool MoveSelectedControlsKey(Keys keyCode, bool control, bool shift, bool alt)
        {
            // The Locked property is read through TypeDescriptor, so only controls exposing a
            // boolean Locked are affected.
            PropertyDescriptor lockedProp = TypeDescriptor.GetProperties(this.mPrimarySelection)["Locked"];
            if (lockedProp != null && lockedProp.PropertyType == typeof(bool) && ((bool)lockedProp.GetValue(this.mPrimarySelection)) == true)
            {
                return false;
            }

            // Snap to lines only with Ctrl and no other modifier.
            bool snap = false;
            if ((control == true) && (shift == false) && (alt == false))
            {
                snap = true;
            }

            int directionOffsetX = 0;
            int directionOffsetY = 0;
            if (keyCode == Keys.Up)
            {
                directionOffsetY = -1;
            }
            else if (keyCode == Keys.Down)
            {
                directionOffsetY = 1;
            }
            else if (keyCode == Keys.Left)
            {
                directionOffsetX = -1;
            }
            else if (keyCode == Keys.Right)
            {
                directionOffsetX = 1;
            }
            if ((directionOffsetX == 0) && (directionOffsetY == 0))
            {
                return false;
            }

            // Each key press is its own undo step.
            this.CreateTransaction("Moving {0} control(s) by keyboard", this.SelectedControlsInternal);
            try
            {
                if (this.DragManager != null)
                {
                    this.EndDragManager();
                }
                // A fresh DragManager computes how far the primary must move to reach the nearest
                // snap location in the pressed direction. In a mirrored parent the horizontal
                // direction is flipped.
                if (snap && this.SnapToGrid == false && this.mPrimarySelection != null)
                {
                    this.DragManager = new DragAssistanceManager(this, this.SelectedControlsInternal, false, false);
                    Point offset = this.DragManager.OffsetToNearestSnapLocation(this.mPrimarySelection, new Point(directionOffsetX, directionOffsetY));
                    directionOffsetX = offset.X;
                    directionOffsetY = offset.Y;
                    if (this.mPrimarySelection.Parent.IsMirrored)
                    {
                        directionOffsetX *= -1;
                    }
                }
                else if (snap == false && this.SnapToGrid == true)
                {
                    // Grid step with snapping. For grid 8 and a primary at X 13, Right gives 21,
                    // which snaps to 24, so the step becomes 11.
                    if (this.SnapToGrid == true && GridSize != 0)
                    {
                        directionOffsetX *= GridSize;
                        directionOffsetY *= GridSize;
                        if (this.mPrimarySelection != null)
                        {
                            Point loc = this.mPrimarySelection.Location;
                            if (this.mPrimarySelection.Parent.IsMirrored)
                            {
                                directionOffsetX *= -1;
                            }
                            loc.Offset(directionOffsetX, directionOffsetY);
                            // Only the axis being moved takes its snapped difference; the other
                            // stays zero.
                            loc = this.GetSnappedPoint(loc);
                            if (directionOffsetX != 0)
                            {
                                directionOffsetX = loc.X - this.mPrimarySelection.Location.X;
                            }
                            if (directionOffsetY != 0)
                            {
                                directionOffsetY = loc.Y - this.mPrimarySelection.Location.Y;
                            }
                        }
                    }
                    else if (this.mPrimarySelection != null && this.mPrimarySelection.Parent.IsMirrored)
                    {
                        directionOffsetX *= -1;
                    }
                }
                else if (this.mPrimarySelection != null && this.mPrimarySelection.Parent.IsMirrored)
                {
                    directionOffsetX *= -1;
                }

                // Only controls whose rules include both Moveable and Visible move, and controls
                // without IControlDesigner always move.
                SelectionRules rulesFilter = SelectionRules.Moveable | SelectionRules.Visible;
                List<ControlInfo> layout = new System.Collections.Generic.List<ControlInfo>();
                foreach (Control control2 in this.SelectedControlsInternal)
                {
                    layout.Add(new ControlInfo(control2, rulesFilter));
                }
                Point offset2 = new Point(directionOffsetX, directionOffsetY);
                // Fresh snapshots let the clamp be computed from current positions, since keyboard
                // moves are relative to where controls are now.
                offset2 = this.ValidateOffset(layout, offset2);
                foreach (Control control2 in this.SelectedControlsInternal)
                {
                    // Each control gets its own snapshot, so MoveControl adds the clamped offset
                    // to its current location.
                    if (control2 as IControlDesigner == null || (control2 as IControlDesigner).SelectionRules.HasFlag(rulesFilter))
                    {
                        DesignSurface.MoveControl(new ControlInfo(control2 as Control, rulesFilter), offset2);
                    }
                }
            }
            finally
            {
                // The commit runs even when a control throws while being moved.
                if (this.CurrentTransaction != null)
                {
                    this.CurrentTransaction.Commit();
                }
                // Snap lines from a Ctrl move stay visible until the timer fires and hides them.
                if (this.DragManager != null)
                {
                    this.Overlay.RenderMode |= AdornerWindow.RenderModes.Lines;
                    this.SnapLineTimer.Start();
                    this.DragManager.RenderSnapLinesInternal();
                }
            }
            return true;
        }

        /// <summary>
        /// Prepares a mouse resize: sets Resizing, switches the overlay to lines, opens a
        /// transaction, creates a resize-mode DragManager unless grid snapping is on, and starts
        /// ISupportResize batches that BehaviorMouseUp ends.
        /// </summary>
        private void InitiateResize()
        {
            this.Resizing = true;
            this.Overlay.RenderMode = AdornerWindow.RenderModes.Lines;
            this.CreateTransaction("Resizing {0} control(s) by mouse", this.SelectedControlsInternal);
            if (!this.SnapToGrid)
            {
                // The second argument marks the manager as serving a resize.
                this.DragManager = new DragAssistanceManager(this, this.SelectedControlsInternal, true, false);
            }
            ISupportResize iSupportResize;
            for (int i = 0; i < this.InitialLayout.Count; i++)
            {
                iSupportResize = this.InitialLayout[i].Control as ISupportResize;
                if (iSupportResize != null)
                {
                    iSupportResize.BeginResize();
                }
            }
        }

        /// <summary>
        /// One resize step for every control in InitialLayout, driven by the glyph's edges. Each
        /// control's new bounds are computed from its snapshot and the pointer's travel, then
        /// snapped, clamped and applied. Snap lines are drawn only when every control took exactly
        /// the computed bounds.
        /// </summary>
        private void ResizeSelectedControlsMouse(SelectionGlyphBase glyph, Point mouseLoc, bool alt, bool shift)
        {
            if (alt && this.DragManager != null)
            {
                this.DragManager.EraseSnapLines();
            }
            if (!this.Resizing)
            {
                this.InitiateResize();
            }

            // The first snapshot's control is the primary; its minimum, but at least 10 pixels,
            // applies to every control.
            Control primaryControl = this.InitialLayout[0].Control;
            int minHeight = Math.Max(primaryControl.MinimumSize.Height, 10);
            int minWidth = Math.Max(primaryControl.MinimumSize.Width, 10);
            SelectionRules rules = glyph.SelectionRules;

            bool adjustMouseLoc = false;
            // The aspect ratio is kept when Shift is held or the glyph requires it, and below also
            // when the primary exposes a true IntegralAspectRatio.
            bool resizeMaintainAspectRatio = shift || glyph.IntegralAspectRatio;

            // Snap-line matching only happens without grid snapping, because only then does a
            // DragManager exist.
            if (this.DragManager != null)
            {
                bool dragHeightCheck = true;
                bool intHeightCheck = true;
                // A primary already at its minimum size along a resized axis skips snap-line
                // matching.
                if ((rules & SelectionRules.BottomSizeable) != 0 || (rules & SelectionRules.TopSizeable) != 0)
                {
                    if (primaryControl.Height == minHeight)
                    {
                        dragHeightCheck = false;
                    }
                }
                if (dragHeightCheck && ((rules & SelectionRules.RightSizeable) != 0 || (rules & SelectionRules.LeftSizeable) != 0))
                {
                    if (primaryControl.Width == minWidth)
                    {
                        dragHeightCheck = false;
                    }
                }

                // IntegralHeight controls tell the manager not to apply its height check.
                PropertyDescriptor property = TypeDescriptor.GetProperties(primaryControl)["IntegralHeight"];
                if (property != null)
                {
                    object value = property.GetValue(primaryControl);
                    if ((value is bool) && (((bool)value) == true))
                    {
                        intHeightCheck = false;
                    }
                }

                property = TypeDescriptor.GetProperties(primaryControl)["IntegralAspectRatio"];
                if (property != null)
                {
                    object value = property.GetValue(primaryControl);
                    if ((value is bool) && (((bool)value) == true))
                    {
                        resizeMaintainAspectRatio = true;
                    }
                }

                Point offset = Point.Empty;
                // Snap lines are matched only for free resizes, without aspect keeping or Alt. The
                // manager may set adjustMouseLoc, meaning deltas are then measured from the
                // primary's snapshot edges rather than the press point.
                if (((resizeMaintainAspectRatio == false && alt == false) && dragHeightCheck))
                {
                    offset = this.DragManager.OnMouseMove(primaryControl, this.GenerateSnapLines(rules, mouseLoc), ref adjustMouseLoc, intHeightCheck);
                }
                else
                {
                    // Keeps the manager updated without matching any line.
                    this.DragManager.OnMouseMove(new Rectangle(-100, -100, 0, 0));
                }

                mouseLoc.X += offset.X;
                mouseLoc.Y += offset.Y;
            }

            // The primary's snapshot, in parent coordinates, converted to surface coordinates when
            // adjustMouseLoc is set.
            Rectangle selectionRect = new Rectangle(this.InitialLayout[0].InitialBounds.X, this.InitialLayout[0].InitialBounds.Y, this.InitialLayout[0].InitialBounds.Width, this.InitialLayout[0].InitialBounds.Height);
            // In a mirrored parent the rectangle is shifted left by its width so its X is the left
            // edge again.
            if (adjustMouseLoc && primaryControl.Parent != null)
            {
                selectionRect.Location = this.MapAdornerWindowPoint(primaryControl.Parent, selectionRect.Location);
                if (primaryControl.Parent.IsMirrored)
                {
                    selectionRect.Offset(-selectionRect.Width, 0);
                }
            }

            Rectangle adornerBounds = Rectangle.Empty;
            Rectangle primaryAdornerBounds = Rectangle.Empty;
            // same records whether every control accepted exactly the computed bounds.
            bool same = true;
            bool primaryWidth = false;
            for (int i = 0; i < this.InitialLayout.Count; i++)
            {
                Control control = this.InitialLayout[i].Control;
                Rectangle controlBounds = control.Bounds;
                Rectangle originalBounds = controlBounds;
                Rectangle initialBounds = this.InitialLayout[i].InitialBounds;
                bool isMirrored = false;
                if (control.Parent != null && control.Parent.IsMirrored)
                {
                    isMirrored = true;
                }
                BoundsSpecified specified = BoundsSpecified.None;
                SelectionRules controlRules = this.InitialLayout[i].SelectionRules;

                // Bottom edge: height grows by the downward travel, with IntegralHeight rounding.
                // Initial 50 dragged down 20 gives 70; dragged up 50 gives max(10, 0) = 10.
                if ((rules & SelectionRules.BottomSizeable) != 0 && ((controlRules & SelectionRules.BottomSizeable) != 0))
                {
                    int deltaHeight;
                    if (adjustMouseLoc)
                    {
                        deltaHeight = mouseLoc.Y - selectionRect.Bottom;
                    }
                    else
                    {
                        deltaHeight = DesignSurface.AdjustPixelsForIntegralHeight(control, mouseLoc.Y - this.DesignerMouseDownPosition.Y);
                    }
                    // When aspect is kept, the width follows the new height and primaryWidth tells
                    // the width branches to reuse it.
                    controlBounds.Height = Math.Max(minHeight, (initialBounds.Height + deltaHeight));
                    specified |= BoundsSpecified.Height;
                    if (resizeMaintainAspectRatio)
                    {
                        primaryWidth = true;
                        controlBounds.Width = Math.Max(minWidth, (int)Math.Round((double)(controlBounds.Height * this.InitialLayout[i].AspectRatio)));
                        specified |= BoundsSpecified.Width;
                    }
                }
                // Top edge: upward travel is positive, so height grows and Y moves up by the same
                // amount.
                if ((rules & SelectionRules.TopSizeable) != 0 && ((controlRules & SelectionRules.TopSizeable) != 0))
                {
                    int deltaHeight;
                    if (adjustMouseLoc)
                    {
                        deltaHeight = selectionRect.Y - mouseLoc.Y;
                    }
                    else
                    {
                        deltaHeight = DesignSurface.AdjustPixelsForIntegralHeight(control, this.DesignerMouseDownPosition.Y - mouseLoc.Y);
                    }
                    specified |= BoundsSpecified.Height;
                    controlBounds.Height = Math.Max(minHeight, (initialBounds.Height + deltaHeight));
                    if ((controlBounds.Height != minHeight) || ((controlBounds.Height == minHeight) && (originalBounds.Height != minHeight)))
                    {
                        specified |= BoundsSpecified.Y;
                        // Y never passes the snapshot bottom minus the minimum height. With Y 100
                        // and height 50, dragging down 60 gives height 10 at Y 140, not 160.
                        controlBounds.Y = Math.Min((initialBounds.Bottom - minHeight), (initialBounds.Y - deltaHeight));
                    }
                    if (resizeMaintainAspectRatio)
                    {
                        primaryWidth = true;
                        controlBounds.Width = Math.Max(minWidth, (int)Math.Round((double)(controlBounds.Height * this.InitialLayout[i].AspectRatio)));
                        specified |= BoundsSpecified.Width;
                    }
                }
                // Right edge in a normal parent, or left edge in a mirrored one: width changes
                // with the pointer's travel along X.
                if ((((rules & SelectionRules.RightSizeable) != 0) && ((controlRules & SelectionRules.RightSizeable) != 0)) && (isMirrored == false) || (((rules & SelectionRules.LeftSizeable) != 0) && ((controlRules & SelectionRules.LeftSizeable) != 0) && (isMirrored == true)))
                {
                    specified |= BoundsSpecified.Width;
                    int mouseLocOrSelectionRectRight = this.DesignerMouseDownPosition.X;
                    if (adjustMouseLoc)
                    {
                        mouseLocOrSelectionRectRight = ((isMirrored == false) ? selectionRect.Right : selectionRect.Left);
                    }
                    int deltaWidth = (isMirrored == false) ? (mouseLoc.X - mouseLocOrSelectionRectRight) : (mouseLocOrSelectionRectRight - mouseLoc.X);
                    // When the height branches already set the width to keep the aspect ratio,
                    // that width is kept.
                    if (primaryWidth)
                    {
                        deltaWidth = controlBounds.Width - initialBounds.Width;
                    }
                    controlBounds.Width = Math.Max(minWidth, (initialBounds.Width + deltaWidth));
                    if ((resizeMaintainAspectRatio && primaryWidth == false))
                    {
                        controlBounds.Height = Math.Max(minHeight, (int)Math.Round((double)(controlBounds.Width / this.InitialLayout[i].AspectRatio)));
                        specified |= BoundsSpecified.Height;
                    }
                }
                // Left edge in a normal parent, or right edge in a mirrored one: width grows as
                // the edge moves away, and X follows.
                if (((((rules & SelectionRules.RightSizeable) != 0) && ((controlRules & SelectionRules.RightSizeable) != 0)) && (isMirrored == true)) || (((rules & SelectionRules.LeftSizeable) != 0) && ((controlRules & SelectionRules.LeftSizeable) != 0) && (isMirrored == false)))
                {
                    specified |= BoundsSpecified.Width;
                    int edgeX = this.DesignerMouseDownPosition.X;
                    if (adjustMouseLoc)
                    {
                        edgeX = (isMirrored == false) ? selectionRect.Left : selectionRect.Right;
                    }
                    int deltaWidth = (isMirrored == false) ? (edgeX - mouseLoc.X) : (mouseLoc.X - edgeX);
                    if (primaryWidth)
                    {
                        deltaWidth = controlBounds.Width - initialBounds.Width;
                    }
                    controlBounds.Width = Math.Max(minWidth, (initialBounds.Width + deltaWidth));
                    if (controlBounds.Width != minWidth || ((controlBounds.Width == minWidth) && (originalBounds.Width != minWidth)))
                    {
                        specified |= BoundsSpecified.X;
                        // X never passes the snapshot right edge minus the minimum width,
                        // mirroring the top-edge rule.
                        controlBounds.X = Math.Min((initialBounds.Right - minWidth), (initialBounds.X - deltaWidth));
                    }
                    if (resizeMaintainAspectRatio && primaryWidth == false)
                    {
                        controlBounds.Height = Math.Max(minHeight, (int)Math.Round((double)(controlBounds.Width / this.InitialLayout[i].AspectRatio)));
                        specified |= BoundsSpecified.Height;
                    }
                }
                // Grid snapping adjusts only the edges the glyph resizes.
                if (this.SnapToGrid == true)
                {
                    controlBounds = this.AdjustToGrid(controlBounds, rules);
                }
                // Negative positions are clamped to 0. A pure top resize then takes its height as
                // the snapshot height plus the press point's Y.
                if (controlBounds.Y < 0)
                {
                    controlBounds.Y = Math.Max(0, controlBounds.Y);
                    if (rules == SelectionRules.TopSizeable)
                    {
                        controlBounds.Height = initialBounds.Height + this.DesignerMouseDownPosition.Y;
                    }
                }
                if (controlBounds.X < 0)
                {
                    controlBounds.X = Math.Max(0, controlBounds.X);
                    if (rules == SelectionRules.LeftSizeable)
                    {
                        controlBounds.Width = initialBounds.Width + this.DesignerMouseDownPosition.X;
                    }
                }
                // SetBounds applies only the parts recorded in specified, so unchanged coordinates
                // are not rewritten.
                if (this.Resizing)
                {
                    control.SetBounds(controlBounds.X, controlBounds.Y, controlBounds.Width, controlBounds.Height, specified);
                    adornerBounds = this.ControlRectInAdornerWindow(control);
                    if (control.Equals(primaryControl))
                    {
                        primaryAdornerBounds = adornerBounds;
                    }
                    // A control can refuse the bounds, for example through its own size limits,
                    // and then snap lines are not drawn.
                    if (control.Bounds != controlBounds)
                    {
                        same = false;
                    }
                }
            }
            // Snap lines are drawn around the primary's new bounds in the overlay.
            if (same && alt == false && this.DragManager != null)
            {
                this.DragManager.RenderSnapLinesInternal(primaryAdornerBounds);
            }
            this.OptimizedUpdate();
        }

        /// <summary>
        /// Shift with an arrow resizes the selection by changing the bottom or right edge, inside
        /// its own transaction. Ctrl+Shift snaps to lines, grid mode steps by GridSize onto grid
        /// points, and otherwise the step is one pixel or one item height.
        /// </summary>
        private bool ResizeSelectedControlsKey(Keys keyCode, bool control, bool shift)
        {
            // Without Shift the arrow is left to the move handler.
            if (shift == false)
            {
                return false;
            }

            // Locked primaries return false so the key falls through.
            SelectionRules rules = DesignerUtilities.GetSelectionRules(this.mPrimarySelection);
            if (((rules & SelectionRules.Locked) == 0))
            {
                bool reversed = false;
                // Controls docked Bottom or Right get reversed directions, so Up grows them and
                // Down shrinks them.
                PropertyDescriptor property = TypeDescriptor.GetProperties(this.mPrimarySelection)["Dock"];
                if (property != null)
                {
                    DockStyle style = (DockStyle)property.GetValue(this.mPrimarySelection);
                    reversed = (style == DockStyle.Bottom || style == DockStyle.Right);
                }
                // Only controls whose rules include Visible and the resized edge are affected; Up
                // and Down change the height, Left and Right the width.
                SelectionRules flags = SelectionRules.Visible;
                bool snap = control;
                int directionOffsetX = 0;
                int directionOffsetY = 0;
                bool resizeType = false;
                if (keyCode == Keys.Up)
                {
                    directionOffsetY = reversed ? 1 : -1;
                    flags |= SelectionRules.BottomSizeable;
                }
                else if (keyCode == Keys.Down)
                {
                    directionOffsetY = reversed ? -1 : 1;
                    flags |= SelectionRules.BottomSizeable;
                }
                else if (keyCode == Keys.Left)
                {
                    directionOffsetX = reversed ? 1 : -1;
                    flags |= SelectionRules.RightSizeable;
                }
                else if (keyCode == Keys.Right)
                {
                    directionOffsetX = reversed ? -1 : 1;
                    flags |= SelectionRules.RightSizeable;
                }
                // With Ctrl, the reversal is undone again before snapping.
                if (snap && reversed)
                {
                    directionOffsetY *= -1;
                    directionOffsetX *= -1;
                }
                if ((directionOffsetX == 0) && (directionOffsetY == 0))
                {
                    return false;
                }
                // Each key press is its own undo step.
                this.CreateTransaction("Resizing {0} control(s) by keyboard", this.SelectedControlsInternal);
                try
                {
                    if (this.DragManager != null)
                    {
                        this.EndDragManager();
                    }
                    // A fresh DragManager finds the nearest snap line for the primary's far edges.
                    // An offset that would make the size zero or negative cancels the step and
                    // ends the manager.
                    if (snap && this.SnapToGrid == false)
                    {
                        this.DragManager = new DragAssistanceManager(this, this.SelectedControlsInternal, false, false);
                        System.Collections.ArrayList lines = this.GenerateSnapLines(rules, this.mPrimarySelection, directionOffsetX, directionOffsetY);
                        Point offset = this.DragManager.OffsetToNearestSnapLocation(this.mPrimarySelection, lines, new Point(directionOffsetX, directionOffsetY));
                        Size size = this.mPrimarySelection.Size;
                        size += new Size(offset.X, offset.Y);
                        // For example, a width of 5 with an offset of -8 would give -3, so nothing
                        // changes.
                        if ((size.Width <= 0) || (size.Height <= 0))
                        {
                            directionOffsetX = 0;
                            directionOffsetY = 0;
                            this.EndDragManager();
                        }
                        else
                        {
                            directionOffsetX = offset.X;
                            directionOffsetY = offset.Y;
                        }
                        if (this.mPrimarySelection.Parent.IsMirrored)
                        {
                            directionOffsetX *= -1;
                        }
                    }
                    else if (snap == false && this.SnapToGrid)
                    {
                        // Grid step: the far edges move by GridSize and GetSnappedRect rounds the
                        // new size to the grid, and only the changing axis takes the difference.
                        if (this.SnapToGrid == true && GridSize != 0)
                        {
                            directionOffsetX *= GridSize;
                            directionOffsetY *= GridSize;
                            if (this.mPrimarySelection.Parent.IsMirrored)
                            {
                                directionOffsetX *= -1;
                            }
                            Rectangle rect = new Rectangle(this.mPrimarySelection.Location.X, this.mPrimarySelection.Location.Y, this.mPrimarySelection.Width + directionOffsetX, this.mPrimarySelection.Height + directionOffsetY);
                            // Passing the current bounds as original keeps X and Y fixed, so only
                            // the size snaps.
                            rect = this.GetSnappedRect(this.mPrimarySelection.Bounds, rect, true);
                            if (directionOffsetX != 0)
                            {
                                directionOffsetX = rect.Width - this.mPrimarySelection.Width;
                            }
                            if (directionOffsetY != 0)
                            {
                                directionOffsetY = rect.Height - this.mPrimarySelection.Height;
                            }
                        }
                        else
                        {
                            resizeType = true;
                            if (this.mPrimarySelection.Parent.IsMirrored)
                            {
                                directionOffsetX *= -1;
                            }
                        }
                    }
                    else
                    {
                        // One-pixel steps mark resizeType, so IntegralHeight controls grow by
                        // whole items instead.
                        resizeType = true;
                        if (this.mPrimarySelection.Parent.IsMirrored)
                        {
                            directionOffsetX *= -1;
                        }
                    }

                    foreach (Control control2 in this.SelectedControlsInternal)
                    {
                        // Controls without IControlDesigner are always resized.
                        if (control2 as IControlDesigner == null || (control2 as IControlDesigner).SelectionRules.HasFlag(flags))
                        {
                            if (control2 != null)
                            {
                                int directionOffsetYAdjustedForItemHeight = directionOffsetY;
                                // Shift+Down on a control with IntegralHeight true and ItemHeight
                                // 13 adds 13 pixels instead of 1.
                                if (resizeType)
                                {
                                    PropertyDescriptor integralHeightProperty = TypeDescriptor.GetProperties(control2)["IntegralHeight"];
                                    if (integralHeightProperty != null)
                                    {
                                        object value = integralHeightProperty.GetValue(control2);
                                        if (value is bool && (bool)value == true)
                                        {
                                            PropertyDescriptor itemHeightProperty = TypeDescriptor.GetProperties(control2)["ItemHeight"];
                                            if (itemHeightProperty != null)
                                            {
                                                directionOffsetYAdjustedForItemHeight *= (int)itemHeightProperty.GetValue(control2);
                                            }
                                        }
                                    }
                                }

                                // Size is changed through its PropertyDescriptor, read and written
                                // with TypeDescriptor rather than the Size property directly.
                                PropertyDescriptor sizeProperty = TypeDescriptor.GetProperties(control2)["Size"];
                                if (sizeProperty != null)
                                {
                                    Size size2 = (Size)sizeProperty.GetValue(control2);
                                    size2 += new Size(directionOffsetX, directionOffsetYAdjustedForItemHeight);
                                    sizeProperty.SetValue(control2, size2);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // Commits the key's transaction and, if snapping ran, shows the lines until
                    // the timer hides them.
                    if (this.CurrentTransaction != null)
                    {
                        this.CurrentTransaction.Commit();
                    }
                    if (this.DragManager != null)
                    {
                        this.Overlay.RenderMode |= AdornerWindow.RenderModes.Lines;
                        this.SnapLineTimer.Start();
                        this.DragManager.RenderSnapLinesInternal();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// One-shot: stops itself, releases the DragManager and clears only the Lines bit, keeping
        /// any other render mode bits.
        /// </summary>
        private void SnapLineTimer_Tick(object sender, EventArgs e)
        {
            this.SnapLineTimer.Stop();
            this.EndDragManager();
            this.Overlay.RenderMode &= (~AdornerWindow.RenderModes.Lines);
        }
        #endregion
    }
}
