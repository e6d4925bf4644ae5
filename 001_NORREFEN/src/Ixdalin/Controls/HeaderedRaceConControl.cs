/*
 * A WinForms user control with a title strip docked on top and a fill panel below that holds the
 * hosted content. Property setters repaint the title from a cached bitmap and move the focus and
 * offline icons between the strip and the panel. Click, key, focus, mouse and drag events raised
 * by child controls are routed into the outer control's own On... methods, with mouse coordinates
 * mapped into its client space, so listeners see a single control. In the MissingDataSource state,
 * or while a highlight layer is shown, OnPaint snapshots the control into a bitmap, hides the
 * content panel and paints the snapshot with a hatch or colour fill over it. Child events are
 * wired in OnLoad and unwired in Dispose, so controls added to the content after load are not
 * wired by this code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
	[Serializable, ToolboxBitmap(typeof(Panel))]
	public class HeaderedRaceConControl : DesignerUserControl, IRaceConControl
	{
		#region Events

		/// <summary>
		/// Raised with this control as sender when it or any registered child gets focus, and with
		/// a null sender when focus is lost, so handlers can tell the two apart by the sender.
		/// </summary>
		[Category("Focus"),
		Description("Occurs when the focus has changed in run mode.")]
		public event EventHandler FocusChanged;
		/// <summary>
		/// Raised by SendMessageToContainer; the same args instance is handed back to the caller,
		/// so anything a handler sets on it is visible there.
		/// </summary>
		public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;

		#endregion

		#region Overridden Properties

		protected override Size DefaultSize
		{
			// Matches the designer layout: the 18-pixel title plus the 130-pixel content make 148,
			// and the FixedSingle border adds one pixel on each side, giving 150.
			get { return new Size(150, 150); }
		}

		#endregion

		#region Public Properties

		#region New hidden

		/// <summary>
		/// Hidden from the designer because the constructor builds its own strip;
		/// ContextMenuStripVisible swaps it in and out.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenuStrip ContextMenuStrip
		{
			get { return base.ContextMenuStrip; }
			set { base.ContextMenuStrip = value; }
		}

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override Color ForeColor
		{
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		/// <summary>
		/// BackColor is hidden; PanelBackColor is the exposed alias and also raises change
		/// notifications.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		#endregion

		#region UI Container

		[Category("UI Container"),
		Description("Gets or sets the title of the control."),
		DefaultValue("Title")]
		public virtual string Title
		{
			get { return mTitle; }
			set
			{
				// Assigning the current value returns early, so it raises no notification and
				// causes no repaint.
				if (mTitle == value)
					return;

				OnPropertyChanging("Title");
				mTitle = value;
				// The text is baked into the cached title bitmap, so it must be marked dirty;
				// Invalidate alone would only redraw the stale image.
				bDirtyTitle = true;
				PanelTitle.Invalidate();
				OnPropertyChanged("Title");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets a value indicating whether the title is visible."),
		DefaultValue(true)]
		public bool TitleVisible
		{
			get { return mTitleVisible; }
			set
			{
				if (mTitleVisible == value)
					return;

				OnPropertyChanging("TitleVisible");
				mTitleVisible = value;
				// Showing the title moves the offline icon back into the strip at 16x16,
				// right-aligned. The strip height is the font height plus 5, so a 13-pixel font
				// gives the designer's 18. The outer Height changes only after OnLoad, when
				// bInitialized is set.
				if (mTitleVisible)
				{
					PanelTitle.Controls.Add(ControlOffline);
					ControlOffline.Size = new Size(16, 16);
					ControlOffline.Location = new Point(PanelTitle.Width - ControlOffline.Width - 1,
						ControlOffline.Top);
					PanelTitle.Height = PanelTitle.Font.Height + 5;
					if (bInitialized)
						Height += PanelTitle.Height;
				}
				else
				{
					// Hiding the title collapses the strip to 0 and shrinks the outer height by
					// the same font height plus 5. The offline icon moves into the content at
					// 12x12, and BringToFront keeps it above the content's children.
					PanelTitle.Height = 0;
					if (bInitialized)
						Height -= PanelTitle.Font.Height + 5;
					PanelContent.Controls.Add(ControlOffline);
					ControlOffline.Size = new Size(12, 12);
					ControlOffline.Location = new Point(PanelContent.Width - ControlOffline.Width - 1,
						ControlOffline.Top);
					ControlOffline.BringToFront();
				}
				// Re-parents the focus icon so it follows the title into or out of the strip.
				SetFocusLocation();
				OnPropertyChanged("TitleVisible");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets the foreground color of the title."),
		DefaultValue(typeof(Color), "White")]
		public Color TitleForeColor
		{
			get { return PanelTitle.ForeColor; }
			set
			{
				if (PanelTitle.ForeColor == value)
					return;

				OnPropertyChanging("TitleForeColor");
				PanelTitle.ForeColor = value;
				// The text colour is drawn into the cached title bitmap, so the cache must be
				// rebuilt.
				bDirtyTitle = true;
				PanelTitle.Invalidate();
				OnPropertyChanged("TitleForeColor");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets the foreground color of the container."),
		DefaultValue(typeof(Color), "ControlText")]
		public Color PanelForeColor
		{
			get { return ForeColor; }
			set
			{
				if (ForeColor == value)
					return;

				OnPropertyChanging("PanelForeColor");
				ForeColor = value;
				OnPropertyChanged("PanelForeColor");
			}
		}

		protected override void OnParentForeColorChanged(EventArgs e)
		{
			// Routes the parent's colour through PanelForeColor so that change notifications are
			// raised.
			PanelForeColor = Parent.ForeColor;
		}

		[Category("UI Container"),
		Description("Gets or sets the background color for the title."),
		DefaultValue(typeof(Color), "LightSlateGray")]
		public Color TitleBackColor
		{
			get { return PanelTitle.BackColor; }
			set
			{
				// No dirty flag is needed here: the cached title bitmap is transparent apart from
				// the bottom line and the text, so the strip's own background shows through it.
				if (PanelTitle.BackColor == value)
					return;

				OnPropertyChanging("TitleBackColor");
				PanelTitle.BackColor = value;
				OnPropertyChanged("TitleBackColor");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets the background color for the container."),
		DefaultValue(typeof(Color), "Control")]
		public virtual Color PanelBackColor
		{
			get { return BackColor; }
			set
			{
				if (BackColor == value)
					return;

				OnPropertyChanging("PanelBackColor");
				BackColor = value;
				OnPropertyChanged("PanelBackColor");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets color of missing data source effect."),
		DefaultValue(typeof(Color), "Red")]
		public Color MissingDataSourceColor
		{
			get { return mMissingDataSourceColor; }
			set
			{
				if (mMissingDataSourceColor == value)
					return;

				OnPropertyChanging("MissingDataSourceColor");
				mMissingDataSourceColor = value;
				// Makes the next OnPaint rebuild the snapshot and redraw the hatch in the new
				// colour.
				bDirty = true;
				Invalidate();
				OnPropertyChanged("MissingDataSourceColor");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets type of measurement state."),
		DefaultValue(typeof(MeasurementStateTypes), "Valid")]
		public MeasurementStateTypes MeasurementStateType
		{
			get { return mMeasurementStateType; }
			set
			{
				if (mMeasurementStateType == value)
					return;

				OnPropertyChanging("MeasurementStateType");
				mMeasurementStateType = value;
				// The focus icon is placed before SetState runs, because in the Offline state it
				// sits to the left of the offline icon.
				SetFocusLocation();
				SetState();
				OnPropertyChanged("MeasurementStateType");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets the font of the text displayed in the title.")]
		public Font TitleFont
		{
			get { return PanelTitle.Font; }
			set
			{
				if (PanelTitle.Font == value)
					return;

				OnPropertyChanging("TitleFont");
				// Setting the strip's font fires its FontChanged event, and TitleFontChanged then
				// resizes the strip and rebuilds the title cache.
				PanelTitle.Font = value;
				OnPropertyChanged("TitleFont");
			}
		}

		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public virtual Panel Panel
		{
			// Content serialization lets the hosting form's designer code save the children placed
			// in this panel.
			get { return PanelContent; }
		}

		[Browsable(false)]
		public new AutoSizeMode AutoSizeMode
		{
			get
			{
				return base.AutoSizeMode;
			}
			set
			{
				base.AutoSizeMode = value;
			}
		}

		/// <summary>
		/// The base scaling leaves child controls alone; ScaleControl handles fonts itself and
		/// scales content children only in one narrow case.
		/// </summary>
		protected override bool ScaleChildren
		{
			get { return false; }
		}

		/// <summary>
		/// Derived classes can return false so that ScaleControl leaves the body Font unscaled;
		/// TitleFont is scaled either way.
		/// </summary>
		protected virtual bool ScaleFont
		{
			get { return true; }
		}

		protected bool Updating
		{
			get { return mUpdating; }
		}

		#endregion

		#region Settings

		[Category("UI Container"),
		Description("Gets or sets a value indicating whether the menu items of the settings are visible to the user."),
		DefaultValue(true)]
		public bool SettingsVisible
		{
			get { return mSettingsVisible; }
			set
			{
				if (mSettingsVisible == value)
					return;

				OnPropertyChanging("SettingsVisible");
				mSettingsVisible = value;
				OnPropertyChanged("SettingsVisible");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets a value indicating whether the focus icon is visible when the control has input focus."),
		DefaultValue(true)]
		public bool FocusVisible
		{
			get { return mFocusVisible; }
			set
			{
				if (mFocusVisible == value)
					return;

				OnPropertyChanging("FocusVisible");
				mFocusVisible = value;
				// Turning this off hides the icon at once. Turning it back on does not show the
				// icon until Selected changes again, because the Selected setter returns early
				// when the value is unchanged.
				if (mFocusVisible == false)
					ControlSelected.Visible = false;
				OnPropertyChanged("FocusVisible");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets a value indicating whether the menu item of the title is visible to the user."),
		DefaultValue(true)]
		public bool TitleContextMenuVisible
		{
			get { return mTitleContextMenuVisible; }
			set
			{
				if (mTitleContextMenuVisible == value)
					return;

				OnPropertyChanging("TitleContextMenuVisible");
				mTitleContextMenuVisible = value;
				OnPropertyChanged("TitleContextMenuVisible");
			}
		}

		[Category("UI Container"),
		Description("Gets or sets a value indicating whether the ContextMenuStrip is visible."),
		DefaultValue(true)]
		public bool ContextMenuStripVisible
		{
			get { return mContextMenuStripVisible; }
			set
			{
				if (mContextMenuStripVisible == value)
					return;

				OnPropertyChanging("ContextMenuStripVisible");
				mContextMenuStripVisible = value;
				// The strip is parked in HiddenContextMenuStrip rather than dropped, so the same
				// instance comes back when the menu is made visible again.
				if (mContextMenuStripVisible == true)
				{
					ContextMenuStrip = HiddenContextMenuStrip;
					HiddenContextMenuStrip = null;
				}
				else
				{
					HiddenContextMenuStrip = ContextMenuStrip;
					ContextMenuStrip = null;
				}
				OnPropertyChanged("ContextMenuStripVisible");
			}
		}

		#endregion

		#endregion

		#region Members

		#region Fields

		// Hides serialization bug in designer
		[NonSerialized]
		internal Control PanelTitle;

		[NonSerialized]
		internal Panel PanelContent;

		[NonSerialized]
		internal Control ControlOffline;

		[NonSerialized]
		private Control ControlSelected;

		/// <summary>
		/// Cleared while the snapshot or an overlay is being built, so the paint that Refresh
		/// raises inside InitializeImage skips all snapshot work instead of re-entering it.
		/// </summary>
		private bool bReady = true;
		/// <summary>
		/// bDirtyTitle triggers a rebuild of the cached title image; bDirty triggers a rebuild of
		/// the snapshot and overlay in OnPaint.
		/// </summary>
		private bool bDirtyTitle, bDirty;
		private Image imageTitle, imageDraw;
		/// <summary>
		/// These are static, so every instance shares the same Image objects; Dispose therefore
		/// leaves them alone.
		/// </summary>
		internal static Image ResourceFocus = Properties.Resources.ContainerFocus;
		internal static Image ResourceOffline = Properties.Resources.ContainerOffline;
		/// <summary>
		/// Set in OnLoad (or from the start in design mode); TitleVisible adjusts the outer Height
		/// only once this is true.
		/// </summary>
		private bool bInitialized;
		private bool HighlightLayer;
		private Color HighlightColor;
		private ContextMenuStrip HiddenContextMenuStrip;

		/// <summary>
		/// The initial values match the DefaultValue attributes, so the designer does not serialize
		/// unchanged properties.
		/// </summary>
		private MeasurementStateTypes mMeasurementStateType = MeasurementStateTypes.Valid;
		private Color mMissingDataSourceColor = Color.Red;
		private bool mSettingsVisible = true;
		private bool mTitleVisible = true;
		private string mTitle = "Title";
		private bool mTitleContextMenuVisible = true;
		private bool mFocusVisible = true;
		private bool mContextMenuStripVisible = true;
		#endregion

		#region Properties

		/// <summary>
		/// True only while the string overload of SendMessageToContainer is invoking handlers; the
		/// overload that takes ready-made args leaves it untouched.
		/// </summary>
		protected bool IsMessageActive
		{
			get { return mMessagingActive; }
			set { mMessagingActive = value; }
		}

		bool mMessagingActive = false;
		bool mUpdating = false;

		/// <summary>
		/// Shows the focus icon while the control is selected, but only when FocusVisible allows
		/// it.
		/// </summary>
		bool IRaceConControl.Selected
		{
			get { return mSelected; }
			set
			{
				if (mSelected == value)
					return;

				mSelected = value;

				if (mFocusVisible == true)
					ControlSelected.Visible = mSelected;
			}
		}
		bool mSelected = false;
		#endregion
		#region Methods
		#region Designer generated code

		private IContainer components;

		/// <summary>
		/// PanelTitle is added after PanelContent; WinForms docks the last-added control first, so
		/// the title takes the top strip and the content fills the rest.
		/// </summary>
		private void InitializeComponent()
		{
			PanelTitle = new Control();
			ControlSelected = new Control();
			ControlOffline = new Control();
			PanelContent = new Panel();
			PanelTitle.SuspendLayout();
			SuspendLayout();
			// 
			// PanelTitle
			// 
			PanelTitle.BackColor = System.Drawing.Color.LightSlateGray;
			PanelTitle.Controls.Add(ControlSelected);
			PanelTitle.Controls.Add(ControlOffline);
			PanelTitle.Dock = DockStyle.Top;
			PanelTitle.ForeColor = System.Drawing.Color.White;
			PanelTitle.Location = new Point(0, 0);
			PanelTitle.Name = "PanelTitle";
			PanelTitle.Size = new Size(148, 18);
			PanelTitle.TabIndex = 0;
			// 
			// ControlSelected
			// 
			ControlSelected.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			ControlSelected.BackgroundImageLayout = ImageLayout.Zoom;
			ControlSelected.Location = new Point(119, 3);
			ControlSelected.Name = "ControlSelected";
			ControlSelected.Size = new Size(12, 12);
			ControlSelected.TabIndex = 3;
			ControlSelected.Visible = false;
			// 
			// ControlOffline
			// 
			ControlOffline.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			ControlOffline.BackgroundImageLayout = ImageLayout.Stretch;
			ControlOffline.Location = new Point(131, 1);
			ControlOffline.Name = "ControlOffline";
			ControlOffline.Size = new Size(16, 16);
			ControlOffline.TabIndex = 2;
			ControlOffline.Visible = false;
			// 
			// PanelContent
			// 
			PanelContent.Dock = DockStyle.Fill;
			PanelContent.Location = new Point(0, 18);
			PanelContent.Name = "PanelContent";
			PanelContent.Size = new Size(148, 130);
			PanelContent.TabIndex = 1;
			// 
			// HeaderedRaceConControl
			// 
			BorderStyle = BorderStyle.FixedSingle;
			Controls.Add(PanelContent);
			Controls.Add(PanelTitle);
			Name = "HeaderedRaceConControl";
			PanelTitle.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion

		#region Ctor

		/// <summary>
		/// The public path always creates the dynamic context menu.
		/// </summary>
		public HeaderedRaceConControl()
			: this(true)
		{
		}

		#endregion

		/// <summary>
		/// The flag lets code in this assembly build the control without the dynamic context menu.
		/// </summary>
		internal HeaderedRaceConControl(bool createDynamicContextMenu)
		{
			if (DesignMode == true)
				bInitialized = true;

			DoubleBuffered = true;
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			InitializeComponent();

			ControlSelected.BackgroundImage = ResourceFocus;
			ControlOffline.BackgroundImage = ResourceOffline;

			StartSelectOnClick(ControlOffline);

			if (createDynamicContextMenu)
				ContextMenuStrip = new HeaderedRaceConControlContextMenuStrip(this);

			// Sets default font
			PanelTitle.Font = PanelTitle.Font;

			PanelTitle.Paint += TitlePaint;
			PanelTitle.Resize += TitleResize;
			PanelTitle.FontChanged += TitleFontChanged;
			// Presses and moves on the title reach this control's mouse events with translated
			// coordinates.
			ForwardMouseEvents(PanelTitle);

			// The content panel forwards only mouse down and up, not mouse move.
			StartSelectOnClick(PanelContent);

			SetFocusLocation();
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			if (ScaleFont == true)
				Font = Helper.ScaleFont(Font, factor.Height);
			// The title font is set through TitleFont, so change notifications fire and the strip
			// is resized to the scaled font height.
			TitleFont = Helper.ScaleFont(TitleFont, factor.Height);

			base.ScaleControl(factor, specified);
			// The new font is the one scaled for; Mono's autoscale would otherwise measure it
			// again and scale once more, without end.
			if (AutoScaleMode == AutoScaleMode.Font)
				AutoScaleDimensions = CurrentAutoScaleDimensions;

			// Because ScaleChildren is false, content children are scaled here explicitly, and
			// only when the runtime type is exactly Container.
			if (GetType() == typeof(Container) && PanelContent != null)
				for (int t = 0; t < PanelContent.Controls.Count; t++)
					PanelContent.Controls[t].Scale(factor);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// Control_Click is called with this as sender, so it only focuses the control and does
			// not call base.OnClick a second time.
			Control_Click(this, e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The snapshot has the old size, so OnPaint must rebuild it.
			bDirty = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			bInitialized = true;
			// Wires every child in the tree as it stands at load time.
			RegisterEvents(this);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			// The flag is kept because bDirty is reset below. Overlays are redrawn only after a
			// change, while clean repaints reuse the cached imageDraw as it is.
			bool wasDirty = bDirty;
			if (bReady && bDirty == true)
			{
				if (mMeasurementStateType == MeasurementStateTypes.MissingDataSource || HighlightLayer)
					InitializeImage();
			}
			if (bReady && imageDraw != null && mMeasurementStateType == MeasurementStateTypes.MissingDataSource && wasDirty)
				DrawMissingDataSource();
			if (bReady && imageDraw != null && HighlightLayer && wasDirty)
				DrawHighlightLayer();

			if (bReady && imageDraw != null)
				if (mMeasurementStateType == MeasurementStateTypes.MissingDataSource || HighlightLayer)
					e.Graphics.DrawImage(imageDraw, -1, -1);
			bDirty = false;

			// Called after the overlay, so Paint subscribers draw on top of it.
			base.OnPaint(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			Control_GotFocus(this, e);
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);

			Control_LostFocus(this, e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Handlers are unhooked before the cached images are released; the static focus
				// and offline images are shared and are not disposed.
				DeRegisterEvents(this);

				if (PanelTitle != null)
				{
					BlockMouseEvents(PanelTitle);
					PanelTitle.Paint -= TitlePaint;
					PanelTitle.Resize -= TitleResize;
					PanelTitle.FontChanged -= TitleFontChanged;
				}
				ContextMenuStrip?.Dispose();
				ContextMenuStrip = null;
				HiddenContextMenuStrip = null;
				components?.Dispose();

				if (imageDraw != null)
				{
					imageDraw.Dispose();
					imageDraw = null;
				}
				if (imageTitle != null)
				{
					imageTitle.Dispose();
					imageTitle = null;
				}
				if (ControlOffline != null)
				{
					StopSelectOnClick(ControlOffline);
				}
				if (Panel != null)
				{
					StopFocusOnClick(Panel);
				}
			}
			base.Dispose(disposing);
		}

		protected void StartSelectOnClick(Control control)
		{
			// Only down and up are forwarded, so mouse moves over these controls do not reach this
			// control.
			control.MouseDown += Control_MouseDown;
			control.MouseUp += Control_MouseUp;
		}

		protected void StopSelectOnClick(Control control)
		{
			control.MouseDown -= Control_MouseDown;
			control.MouseUp -= Control_MouseUp;
		}

		protected void StartFocusOnClick(Control control)
		{
			// A press focuses this control through FocusControl, with the pressed control passed
			// as sender.
			control.MouseDown += FocusOnClick;
		}

		protected void StopFocusOnClick(Control control)
		{
			control.MouseDown -= FocusOnClick;
		}

		#region Drag

		protected void ForwardDragEvents(Control control)
		{
			this.ForwardDragEvents(control, false);
		}

		protected void ForwardDragEvents(Control control, bool recursive)
		{
			// AllowDrop is required for the child to raise drag events at all; recursive mode
			// applies the same wiring to the whole subtree.
			control.AllowDrop = true;
			control.DragEnter += Control_DragEnter;
			control.DragOver += Control_DragOver;
			control.DragDrop += Control_DragDrop;
			control.DragLeave += Control_DragLeave;

			if (recursive)
				foreach (Control controlChild in control.Controls)
					ForwardDragEvents(controlChild, recursive);
		}

		protected void BlockDragEvents(Control control)
		{
			this.BlockDragEvents(control, false);
		}

		protected void BlockDragEvents(Control control, bool recursive)
		{
			if (control != null)
			{
				control.DragEnter -= Control_DragEnter;
				control.DragOver -= Control_DragOver;
				control.DragDrop -= Control_DragDrop;
				control.DragLeave -= Control_DragLeave;

				if (recursive)
					foreach (Control controlChild in control.Controls)
						BlockDragEvents(controlChild, recursive);
			}
		}

		#endregion

		#region Mouse

		protected void ForwardMouseEvents(Control control)
		{
			this.ForwardMouseEvents(control, false);
		}

		protected void ForwardMouseEvents(Control control, bool recursive)
		{
			// Each handler maps the child's coordinates into this control before raising the
			// matching On... method.
			control.MouseDown += Control_MouseDown;
			control.MouseMove += Control_MouseMove;
			control.MouseUp += Control_MouseUp;

			if (recursive)
				foreach (Control controlChild in control.Controls)
					ForwardMouseEvents(controlChild, recursive);
		}

		protected void BlockMouseEvents(Control control)
		{
			this.BlockMouseEvents(control, false);
		}

		protected void BlockMouseEvents(Control control, bool recursive)
		{
			if (control != null)
			{
				control.MouseDown -= Control_MouseDown;
				control.MouseMove -= Control_MouseMove;
				control.MouseUp -= Control_MouseUp;

				if (recursive)
					foreach (Control controlChild in control.Controls)
						BlockMouseEvents(controlChild, recursive);
			}
		}

		#endregion

		#region Focus

		/// <summary>
		/// Brings focusControl to the front and, if it is a Container other than a MeasurementList,
		/// moves childControl to index 0 in this control's Panel when the panel holds it. It then
		/// repeats for parents that are a Container or a Panel, passing the current control as the
		/// child, so the whole chain rises to the top.
		/// </summary>
		private void FocusControlInternal(Control focusControl,	Control childControl)
		{
			focusControl.BringToFront();
			if (childControl == null)
				return;

			if (focusControl is Container && !(focusControl is MeasurementList))
			{
				if (Panel.Controls.Contains(childControl))
					Panel.Controls.SetChildIndex(childControl, 0);
			}

			if (focusControl.Parent != null)
			{
				if (focusControl.Parent is Container || focusControl.Parent is Panel)
					FocusControlInternal(focusControl.Parent, focusControl);
			}
		}

		private void FocusOnClick(object sender, MouseEventArgs e)
		{
			FocusControl(this, sender);
		}

		#endregion
		#region Designer

		private void TitleFontChanged(object sender, EventArgs e)
		{
			// While the title is hidden the strip must stay at height 0, so font changes are
			// ignored.
			if (mTitleVisible == true)
			{
				PanelTitle.Height = PanelTitle.Font.Height + 5;
				bDirtyTitle = true;
				PanelTitle.Invalidate();
			}
		}

		private void TitleResize(object sender, EventArgs e)
		{
			bDirtyTitle = true;
			PanelTitle.Invalidate();
		}

		private void TitlePaint(object sender, PaintEventArgs e)
		{
			// Bitmap throws on a zero dimension, so nothing is built for a collapsed strip.
			if (PanelTitle.Height > 0 && PanelTitle.Width > 0)
			{
				if (imageTitle == null || bDirtyTitle == true)
				{
					if (imageTitle != null)
						imageTitle.Dispose();
					imageTitle = new Bitmap(PanelTitle.Width, PanelTitle.Height);
					using (Graphics graphics = Graphics.FromImage(imageTitle))
					{
						using (Pen pen = new Pen(Color.Black, 1))
							graphics.DrawLine(pen, 0, PanelTitle.Height - 1, PanelTitle.Width, PanelTitle.Height - 1);

						graphics.SmoothingMode = SmoothingMode.AntiAlias;
						graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
						graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
						using (StringFormat sf = new StringFormat())
						{
							sf.Alignment = StringAlignment.Near;
							sf.LineAlignment = StringAlignment.Center;
							using (Brush brush = new SolidBrush(PanelTitle.ForeColor))
								graphics.DrawString(mTitle, PanelTitle.Font, brush, PanelTitle.ClientRectangle, sf);
						}
					}
				}
			}
			if (imageTitle != null)
				e.Graphics.DrawImage(imageTitle, PanelTitle.ClientRectangle);
			bDirtyTitle = false;
			e.Dispose();
		}
		private void RegisterEvents(Control parent)
		{
			// Recursion covers all descendants, so drag forwarding is applied non-recursively to
			// each control as it is visited.
			foreach (Control control in parent.Controls)
			{
				control.Click += Control_Click;
				control.DoubleClick += Control_DoubleClick;
				control.GotFocus += Control_GotFocus;
				control.KeyDown += Control_KeyDown;
				control.KeyUp += Control_KeyUp;
				control.LostFocus += Control_LostFocus;
				control.MouseEnter += Control_MouseEnter;
				control.MouseLeave += Control_MouseLeave;

				ForwardDragEvents(control);

				RegisterEvents(control);
			}
		}

		private void DeRegisterEvents(Control parent)
		{
			if (parent != null)
			{
				foreach (Control control in parent.Controls)
				{
					control.Click -= Control_Click;
					control.DoubleClick -= Control_DoubleClick;
					control.GotFocus -= Control_GotFocus;
					control.KeyDown -= Control_KeyDown;
					control.KeyUp -= Control_KeyUp;
					control.LostFocus -= Control_LostFocus;
					control.MouseEnter -= Control_MouseEnter;
					control.MouseLeave -= Control_MouseLeave;

					BlockDragEvents(control);

					DeRegisterEvents(control);
				}
			}
		}

		private void SetState()
		{
			// Offline shows the offline icon over visible content. MissingDataSource hides the
			// content and marks the snapshot dirty so that OnPaint draws the hatch. Valid hides
			// the icon and shows the content.
			switch (mMeasurementStateType)
			{
				case MeasurementStateTypes.Offline:
					ControlOffline.Visible = true;
					PanelContent.Visible = true;
					break;
				case MeasurementStateTypes.MissingDataSource:
					bDirty = true;
					Invalidate();
					PanelContent.Visible = false;
					ControlOffline.Visible = false;
					break;
				case MeasurementStateTypes.Valid:
					ControlOffline.Visible = false;
					PanelContent.Visible = true;
					break;
			}
			return;
		}
		#endregion

		#region Drawing

		private void InitializeImage()
		{
			// The content is made visible and painted at once with Refresh so that DrawToBitmap
			// captures it. It is then hidden again, leaving the frozen image as the only view of
			// it. The capture is copied onto a PanelBackColor background.
			bReady = false;
			PanelContent.Visible = true;
			Refresh();

			Bitmap bitmap = new Bitmap(Width, Height);
			DrawToBitmap(bitmap, new Rectangle(0, 0, Width, Height));
			PanelContent.Visible = false;
			imageDraw?.Dispose();
			imageDraw = new Bitmap(Width, Height);
			Graphics graphics = Graphics.FromImage(imageDraw);
			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			graphics.Clear(PanelBackColor);
			graphics.DrawImage(bitmap, 0, 0, Width, Height);
			bReady = true;

			bitmap.Dispose(); bitmap = null;
			graphics.Dispose(); graphics = null;
		}

		private void DrawMissingDataSource()
		{
			bReady = false;

			Graphics graphics = Graphics.FromImage(imageDraw);
			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			Rectangle rect = new Rectangle(0, 0, Width, Height);
			// The hatch has transparent gaps, so the snapshot shows between the diagonal stripes.
			using (HatchBrush brush = new HatchBrush(HatchStyle.BackwardDiagonal, mMissingDataSourceColor, Color.Transparent))
				graphics.FillRectangle(brush, rect);
			bReady = true;

			graphics.Dispose(); graphics = null;
		}

		private void DrawHighlightLayer()
		{
			bReady = false;

			Graphics graphics = Graphics.FromImage(imageDraw);
			graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

			Rectangle rect = new Rectangle(0, 0, Width, Height);
			// An opaque colour hides the snapshot completely; a colour with alpha lets it show
			// through.
			using (Brush brush = new SolidBrush(HighlightColor))
				graphics.FillRectangle(brush, rect);

			bReady = true;

			graphics.Dispose(); graphics = null;
		}

		#endregion
		#region Events

		private MouseEventArgs TranslateToThis(Control control, MouseEventArgs e)
		{

			if (control == null)
				return e;

			// Converts via screen coordinates, which works for nested children too. For example, a
			// child at (10,20) in this client area reporting (5,5) becomes (15,25). A null control
			// returns the args unchanged.
			Point point = control.PointToScreen(e.Location);
			point = PointToClient(point);

			return new MouseEventArgs(e.Button, e.Clicks, point.X, point.Y, e.Delta);
		}

		/// <summary>
		/// Lets subclasses attach these to other event sources, so their presses follow the same
		/// translation and forwarding path.
		/// </summary>
		protected void ElementHostMouseDown(object sender, MouseEventArgs e)
		{
			Control_MouseDown(sender, e);
		}

		protected void ElementHostMouseUp(object sender, MouseEventArgs e)
		{
			Control_MouseUp(sender, e);
		}

		#region Focus

		private void SetFocusLocation()
		{
			if (mTitleVisible == true)
			{
				// With the title visible, the icon is right-aligned in the strip at y 2. For a
				// 148-pixel strip and a 12-pixel icon it sits at x 136; in the Offline state it
				// shifts left by the 16-pixel offline icon to x 120.
				PanelTitle.Controls.Add(ControlSelected);
				ControlSelected.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
				if (mMeasurementStateType == MeasurementStateTypes.Offline)
					ControlSelected.Location = new Point(PanelTitle.Width - ControlOffline.Width - ControlSelected.Width, 2);
				else
					ControlSelected.Location = new Point(PanelTitle.Width - ControlSelected.Width, 2);
			}
			else
			{
				// With the title hidden, the icon moves to the top-left corner of the content and
				// is anchored left.
				PanelContent.Controls.Add(ControlSelected);
				ControlSelected.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
				if (mMeasurementStateType == MeasurementStateTypes.Offline)
					ControlSelected.Location = new Point(0, 0);
				else
					ControlSelected.Location = new Point(0, 0);
			}
			ControlSelected.BringToFront();
		}

		public override void FocusControl(Control focusControl, object sender)
		{
			FocusControlInternal(focusControl, sender as Control);

			// Focus is taken only when it is not already inside this control, so a focused child
			// keeps it.
			if (!ContainsFocus)
				Focus();
		}

		#endregion

		#region Control events

		protected virtual void Control_Click(object sender, EventArgs e)
		{
			Control control = sender as Control;
			if (control != null)
				if (!control.ContainsFocus)
					control.Focus();

			// base.OnClick skips this class's OnClick override, so a child click raises Click once
			// without looping back here.
			if (sender != this)
				base.OnClick(e);
		}

		private void Control_DoubleClick(object sender, EventArgs e)
		{
			OnDoubleClick(e);
		}
		private void Control_GotFocus(object sender, EventArgs e)
		{
			OnFocusChanged(this, e);
		}
		private void Control_KeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(e);
		}

		private void Control_KeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		private void Control_LostFocus(object sender, EventArgs e)
		{
			OnFocusChanged(null, e);
		}

		private void Control_MouseEnter(object sender, EventArgs e)
		{
			OnMouseEnter(e);
		}

		private void Control_MouseLeave(object sender, EventArgs e)
		{
			OnMouseLeave(e);
		}

		private void Control_DragEnter(object sender, DragEventArgs e)
		{
			OnDragEnter(e);
		}

		private void Control_DragOver(object sender, DragEventArgs e)
		{
			OnDragOver(e);
		}

		private void Control_DragDrop(object sender, DragEventArgs e)
		{
			OnDragDrop(e);
		}

		private void Control_DragLeave(object sender, EventArgs e)
		{
			OnDragLeave(e);
		}

		private void Control_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(TranslateToThis(sender as Control, e));
		}

		private void Control_MouseMove(object sender, MouseEventArgs e)
		{
			OnMouseMove(TranslateToThis(sender as Control, e));
		}

		private void Control_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(TranslateToThis(sender as Control, e));
		}

		#endregion
		#endregion

		public virtual void BeginUpdate()
		{
			// A plain flag rather than a counter: one EndUpdate clears it no matter how many
			// BeginUpdate calls came first.
			mUpdating = true;
		}

		public virtual void EndUpdate()
		{
			mUpdating = false;
		}

		public virtual void ShowHighlightLayer(Color color)
		{
			HighlightColor = color;
			HighlightLayer = true;
			bDirty = true;
			Invalidate();

			// Hiding the content here does not blank the snapshot, because InitializeImage shows
			// the content again while it captures.
			PanelContent.Visible = false;
		}

		public virtual void HideHighlightLayer()
		{
			HighlightLayer = false;
			bDirty = true;
			Invalidate();

			// Restores content and icon visibility for the current state; in MissingDataSource the
			// content stays hidden and the hatch remains.
			SetState();
		}

		protected void OnFocusChanged(object sender, EventArgs e)
		{
			if (FocusChanged != null)
				FocusChanged.Invoke(sender, e);
		}

		protected MessageBoxEventArgs SendMessageToContainer
			(string content, string msg, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			// The handlers run synchronously, so IsMessageActive reads true only during their
			// calls.
			mMessagingActive = true;
			MessageBoxEventArgs e = new MessageBoxEventArgs(content, msg, buttons, icon);
			MessageBoxEvent?.Invoke(this, e);
			mMessagingActive = false;
			return e;
		}

		protected MessageBoxEventArgs SendMessageToContainer(MessageBoxEventArgs msgArgs)
		{
			// Unlike the other overload, this one does not set IsMessageActive while the handlers
			// run.
			MessageBoxEvent?.Invoke(this, msgArgs);
			return msgArgs;
		}
		#endregion
		#endregion
	}
}
