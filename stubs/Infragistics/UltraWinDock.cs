// Stand-in for the Infragistics WinForms suite: the dock manager. A dock area is a panel docked to
// its edge with a splitter; each pane has a caption with a pin button, and an unpinned pane folds to
// a tab on the edge that flies the pane out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }
	public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup }
	public enum DragWindowStyle { Default, Layered, LayeredWithIndicators, Outline, Standard }
	public enum PaneDoubleClickAction { Default, None, ToggleDockedState, ToggleMaximize }

	public class PaneButtonEventArgs : EventArgs
	{
		public PaneButtonEventArgs(DockableControlPane pane) { Pane = pane; }
		public DockableControlPane Pane { get; private set; }
	}

	public class PanesEventArgs : EventArgs
	{
	}

	public delegate void PaneButtonEventHandler(object sender, PaneButtonEventArgs e);
	public delegate void PanesEventHandler(object sender, PanesEventArgs e);

	public class DockablePaneSettings
	{
		public DefaultableBoolean AllowClose { get; set; }
		public DefaultableBoolean AllowDockAsTab { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowDragging { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowMaximize { get; set; }
		public DefaultableBoolean AllowMinimize { get; set; }
		public PaneDoubleClickAction DoubleClickAction { get; set; }
	}

	public abstract class DockablePaneBase
	{
		public string Text { get; set; }
		public Size Size { get; set; }
		internal DockAreaPane Area;
	}

	/// <summary>A pane that shows one control.</summary>
	public class DockableControlPane : DockablePaneBase
	{
		private bool pinned = true;

		/// <summary>
		/// All five arguments are ignored in this stub, while Infragistics keeps them as the pane's
		/// identity and its position among its parent panes.
		/// </summary>
		public DockableControlPane(Guid id, Guid parentId, int parentIndex, Guid dockedParentId, int dockedIndex)
		{
			Settings = new DockablePaneSettings();
		}

		public Control Control { get; set; }
		public Size FlyoutSize { get; set; }
		public Rectangle OriginalControlBounds { get; set; }
		public DockablePaneSettings Settings { get; private set; }
		public bool Pinned { get { return pinned; } }

		public void Unpin() { SetPinned(false); }
		/// <summary>
		/// Pin is internal in this stub, so outside code can only unpin, while Infragistics offers
		/// Pin as a public method.
		/// </summary>
		internal void Pin() { SetPinned(true); }

		private void SetPinned(bool value)
		{
			pinned = value;
			if (Area != null && Area.Manager != null) Area.Manager.Arrange();
		}
	}

	public class DockablePanesCollection : IEnumerable
	{
		private readonly DockAreaPane owner;
		internal readonly List<DockablePaneBase> Panes = new List<DockablePaneBase>();

		internal DockablePanesCollection(DockAreaPane owner) { this.owner = owner; }

		public int Count { get { return Panes.Count; } }
		public DockablePaneBase this[int index] { get { return Panes[index]; } }

		public void AddRange(DockablePaneBase[] range)
		{
			foreach (DockablePaneBase pane in range) { pane.Area = owner; Panes.Add(pane); }
		}

		public IEnumerator GetEnumerator() { return Panes.GetEnumerator(); }
	}

	/// <summary>The panes docked to one edge of the host.</summary>
	public class DockAreaPane : DockablePaneBase
	{
		private Size size;
		internal UltraDockManager Manager;
		internal WindowDockingArea Control;

		public DockAreaPane(DockedLocation location, Guid id)
		{
			DockedLocation = location;
			Panes = new DockablePanesCollection(this);
		}

		public DockedLocation DockedLocation { get; private set; }
		public ChildPaneStyle ChildPaneStyle { get; set; }
		public DockablePanesCollection Panes { get; private set; }

		public new Size Size {
			get { return Control != null && Control.Visible && Control.Dock != DockStyle.None ? Control.Size : size; }
			set { size = value; if (Manager != null) Manager.Arrange(); }
		}

		internal Size StoredSize { get { return size; } set { size = value; } }
	}

	public class DockAreasCollection : IEnumerable
	{
		private readonly UltraDockManager manager;
		internal readonly List<DockAreaPane> Areas = new List<DockAreaPane>();

		internal DockAreasCollection(UltraDockManager manager) { this.manager = manager; }

		public int Count { get { return Areas.Count; } }
		public DockAreaPane this[int index] { get { return Areas[index]; } }

		public void AddRange(DockAreaPane[] range)
		{
			foreach (DockAreaPane area in range) { area.Manager = manager; Areas.Add(area); }
			manager.Arrange();
		}

		public IEnumerator GetEnumerator() { return Areas.GetEnumerator(); }
	}

	public class ControlPanesCollection : IEnumerable
	{
		private readonly UltraDockManager manager;

		internal ControlPanesCollection(UltraDockManager manager) { this.manager = manager; }

		private List<DockableControlPane> Panes {
			get {
				List<DockableControlPane> panes = new List<DockableControlPane>();
				foreach (DockAreaPane area in manager.DockAreas.Areas) {
					foreach (DockablePaneBase pane in area.Panes) if (pane is DockableControlPane) panes.Add((DockableControlPane)pane);
				}
				return panes;
			}
		}

		public int Count { get { return Panes.Count; } }
		public DockableControlPane this[int index] { get { return Panes[index]; } }

		public IEnumerator GetEnumerator() { return Panes.GetEnumerator(); }
	}

	/// <summary>The strip of unpinned panes' tabs; the manager puts its own tab buttons on the host.</summary>
	public class UnpinnedTabArea : Panel
	{
		public UltraDockManager Owner { get; set; }

		/// <summary>
		/// Every bounds request is cut to zero width and height, so this strip never shows. In
		/// Infragistics it displays the tabs of unpinned panes; here those tabs are buttons that
		/// the manager docks onto the host.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, 0, 0, specified);
		}
	}

	/// <summary>The flyout host; an unpinned pane flies out in its own docking area instead.</summary>
	public class AutoHideControl : Panel
	{
		public UltraDockManager Owner { get; set; }

		/// <summary>
		/// It is sized to zero like the tab area, so nothing flies out in it. Infragistics slides
		/// the unpinned pane out in this control, while the stub shows the area's own docking panel
		/// instead.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, 0, 0, specified);
		}
	}

	/// <summary>The panel docked to the host's edge that holds a dock area's windows.</summary>
	public class WindowDockingArea : Panel
	{
		public UltraDockManager Owner { get; set; }
	}

	/// <summary>The window of one pane: a caption with a pin button above the pane's control.</summary>
	public class DockableWindow : Panel
	{
		internal readonly Panel Caption = new Panel();
		internal readonly Label Title = new Label();
		internal readonly Button PinButton = new Button();

		public DockableWindow()
		{
			Caption.Dock = DockStyle.Top;
			Caption.Height = 20;
			Caption.BackColor = SystemColors.ActiveCaption;
			Title.Dock = DockStyle.Fill;
			Title.TextAlign = ContentAlignment.MiddleLeft;
			Title.ForeColor = SystemColors.ActiveCaptionText;
			PinButton.Dock = DockStyle.Right;
			PinButton.Width = 22;
			PinButton.FlatStyle = FlatStyle.Flat;
			PinButton.FlatAppearance.BorderSize = 0;
			Caption.Controls.Add(Title);
			Caption.Controls.Add(PinButton);
			Controls.Add(Caption);
		}

		public UltraDockManager Owner { get; set; }

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control != Caption) { e.Control.Dock = DockStyle.Fill; e.Control.BringToFront(); }
		}
	}

	public class UltraDockManager : Component, ISupportInitialize
	{
		private bool visible = true, initializing;
		private Control host;
		private readonly Dictionary<DockAreaPane, Splitter> splitters = new Dictionary<DockAreaPane, Splitter>();
		private readonly Dictionary<DockAreaPane, Button> tabs = new Dictionary<DockAreaPane, Button>();
		private readonly HashSet<DockableWindow> hooked = new HashSet<DockableWindow>();

		public UltraDockManager() { DockAreas = new DockAreasCollection(this); ControlPanes = new ControlPanesCollection(this); }
		public UltraDockManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public event PaneButtonEventHandler AfterPaneButtonClick;
		public event PanesEventHandler AfterSplitterDrag;

		public DockAreasCollection DockAreas { get; private set; }
		public ControlPanesCollection ControlPanes { get; private set; }
		public Control HostControl { get { return host; } set { host = value; Arrange(); } }
		public bool Visible { get { return visible; } set { visible = value; Arrange(); } }
		/// <summary>
		/// These options, like the pane Settings, are only stored, and nothing in this stub reads
		/// them. Infragistics changes drag feedback, caption buttons, styling and context menus by
		/// them.
		/// </summary>
		public DragWindowStyle DragWindowStyle { get; set; }
		public bool ShowCloseButton { get; set; }
		public bool ShowDisabledButtons { get; set; }
		public bool UseAppStyling { get; set; }
		public bool UseDefaultContextMenus { get; set; }
		public DefaultableBoolean UseFlatMode { get; set; }
		public DefaultableBoolean UseOsThemes { get; set; }

		public void BeginInit() { initializing = true; }
		public void EndInit() { initializing = false; Arrange(); }

		private static DockStyle DockOf(DockedLocation location)
		{
			return location == DockedLocation.DockedRight ? DockStyle.Right : location == DockedLocation.DockedTop ? DockStyle.Top
				: location == DockedLocation.DockedBottom ? DockStyle.Bottom : DockStyle.Left;
		}

		/// <summary>Docks each area's panel to its edge, pinned or folded to its tab.</summary>
		internal void Arrange()
		{
			if (initializing || host == null) return;
			foreach (DockAreaPane area in DockAreas.Areas) {
				DockableControlPane pane = null;
				// Only the first control pane of an area is laid out. Infragistics shows every
				// pane of an area, split or tabbed by ChildPaneStyle, which this stub ignores.
				foreach (DockablePaneBase p in area.Panes) if (p is DockableControlPane) { pane = (DockableControlPane)p; break; }
				if (pane == null || pane.Control == null) continue;
				DockableWindow window = null;
				for (Control c = pane.Control.Parent; c != null && area.Control == null; c = c.Parent) {
					if (c is DockableWindow && window == null) window = (DockableWindow)c;
					if (c is WindowDockingArea) area.Control = (WindowDockingArea)c;
				}
				if (area.Control == null || area.Control.Parent != host) continue;
				if (window == null) foreach (Control c in area.Control.Controls) if (c is DockableWindow) window = (DockableWindow)c;
				if (window != null) Hook(window, pane);
				Arrange(area, pane);
			}
		}

		private void Hook(DockableWindow window, DockableControlPane pane)
		{
			window.Dock = DockStyle.Fill;
			window.Title.Text = pane.Text;
			window.PinButton.Text = pane.Pinned ? "\u25BC" : "\u25C0";
			if (!hooked.Add(window)) return;
			window.PinButton.Click += (s, e) => {
				if (pane.Pinned) pane.Unpin(); else pane.Pin();
				if (AfterPaneButtonClick != null) AfterPaneButtonClick(this, new PaneButtonEventArgs(pane));
			};
		}

		private void Arrange(DockAreaPane area, DockableControlPane pane)
		{
			WindowDockingArea panel = area.Control;
			DockStyle dock = DockOf(area.DockedLocation);
			bool horizontal = dock == DockStyle.Left || dock == DockStyle.Right;
			Splitter splitter;
			if (!splitters.TryGetValue(area, out splitter)) {
				splitters[area] = splitter = new Splitter { Dock = dock };
				host.Controls.Add(splitter);
				host.Controls.SetChildIndex(splitter, host.Controls.GetChildIndex(panel));
				splitter.SplitterMoved += (s, e) => {
					area.StoredSize = panel.Size;
					if (AfterSplitterDrag != null) AfterSplitterDrag(this, new PanesEventArgs());
				};
			}
			Button tab;
			if (!tabs.TryGetValue(area, out tab)) {
				tabs[area] = tab = new Button { Dock = dock, FlatStyle = FlatStyle.Flat, Text = horizontal ? "\u00BB" : "\u02C5" };
				if (horizontal) tab.Width = 22; else tab.Height = 22;
				host.Controls.Add(tab);
				host.Controls.SetChildIndex(tab, host.Controls.GetChildIndex(panel) + 1);
				tab.Click += (s, e) => Flyout(area, pane, !panel.Visible);
			}
			Size size = area.StoredSize;
			if (pane.Pinned) {
				panel.Dock = dock;
				if (horizontal && size.Width > 0) panel.Width = size.Width;
				if (!horizontal && size.Height > 0) panel.Height = size.Height;
			}
			panel.Visible = visible && pane.Pinned;
			splitter.Visible = visible && pane.Pinned;
			tab.Visible = visible && !pane.Pinned;
			if (panel.Visible) host.Controls.SetChildIndex(splitter, host.Controls.GetChildIndex(panel));
			foreach (Control c in panel.Controls) if (c is DockableWindow) ((DockableWindow)c).PinButton.Text = pane.Pinned ? "\u25BC" : "\u25C0";
		}

		/// <summary>Shows an unpinned pane over the host beside its tab, or hides it again.</summary>
		private void Flyout(DockAreaPane area, DockableControlPane pane, bool show)
		{
			// The flyout opens and closes only through clicks on the tab, while Infragistics flies
			// it out on hover and closes it when the pane loses focus.
			WindowDockingArea panel = area.Control;
			Button tab = tabs[area];
			if (!show || pane.Pinned) { if (!pane.Pinned) panel.Visible = false; return; }
			Rectangle client = host.ClientRectangle;
			int width = pane.FlyoutSize.Width > 0 ? pane.FlyoutSize.Width : Math.Max(area.StoredSize.Width, 100);
			panel.Dock = DockStyle.None;
			panel.Bounds = area.DockedLocation == DockedLocation.DockedRight
				? new Rectangle(tab.Left - width, tab.Top, width, tab.Height)
				: new Rectangle(tab.Right, tab.Top, width, tab.Height);
			panel.Visible = true;
			panel.BringToFront();
		}
	}
}
