// Stand-in for the Infragistics WinForms suite: the toolbars manager. Its ribbon and menus are shown
// as a MenuStrip and a ToolStrip in the top dock area; a click raises ToolClick with the tool.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Left, Right, Top, Bottom }
	public enum RibbonToolSize { Default, ImageOnly, Normal, Large }
	public enum FileMenuStyle { Default, None, ApplicationMenu, ApplicationMenu2010 }
	public enum ToolDisplayStyle { Default, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText, DefaultForToolType }
	public enum MenuAnimationStyle { Default, None, Random, Unfold, Slide, Fade }
	public enum ToolbarStyle { Default, Office2003, Office2007, Office2010, Office2013, WindowsVista }

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; private set; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class AppearancesHolder
	{
		private Appearance appearance;
		internal Action Changed;

		public Appearance Appearance { get { return appearance; } set { appearance = value; if (Changed != null) Changed(); } }
	}

	/// <summary>Settings shared by every instance of a tool (the tool of the same key in Tools).</summary>
	public class SharedProps
	{
		private string caption;
		private bool enabled = true, visible = true;
		internal event EventHandler Changed;

		public SharedProps()
		{
			AppearancesLarge = new AppearancesHolder { Changed = OnChanged };
			AppearancesSmall = new AppearancesHolder { Changed = OnChanged };
		}

		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; OnChanged(); } }
		public bool Visible { get { return visible; } set { visible = value; OnChanged(); } }
		/// <summary>
		/// Of the display styles, Apply acts only on ImageOnlyOnToolbars; TextOnlyAlways and the
		/// others still show an image whenever one is set, unlike Infragistics, where they control
		/// whether text, image or both appear.
		/// </summary>
		public ToolDisplayStyle DisplayStyle { get; set; }
		/// <summary>
		/// MergeOrder is stored but never read in this stub, whereas Infragistics uses it to order
		/// tools when an MDI child's toolbars merge into the parent's.
		/// </summary>
		public int MergeOrder { get; set; }
		public AppearancesHolder AppearancesLarge { get; private set; }
		public AppearancesHolder AppearancesSmall { get; private set; }

		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
	}

	/// <summary>Settings of one placement of a tool.</summary>
	public class InstanceProps
	{
		public RibbonToolSize MinimumSizeOnRibbon { get; set; }
		public RibbonToolSize PreferredSizeOnRibbon { get; set; }
		public bool IsFirstInGroup { get; set; }
	}

	public abstract class ToolBase
	{
		protected ToolBase(string key)
		{
			Key = key;
			SharedPropsInternal = new SharedProps();
			InstanceProps = new InstanceProps();
		}

		public string Key { get; private set; }
		public SharedProps SharedPropsInternal { get; private set; }
		public SharedProps SharedProps { get { return SharedPropsInternal; } }
		public InstanceProps InstanceProps { get; private set; }
		public string ForceApplyResources { get; set; }
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { Tools = new ToolsCollection(); }
		public ToolsCollection Tools { get; private set; }
	}

	/// <summary>Lists the open MDI child windows of the form.</summary>
	public class MdiWindowListTool : ToolBase
	{
		public MdiWindowListTool(string key) : base(key) { }
	}

	public class PopupGalleryTool : ToolBase
	{
		public PopupGalleryTool(string key) : base(key) { }
	}

	public class ToolsCollection : IEnumerable
	{
		private readonly List<ToolBase> tools = new List<ToolBase>();
		internal Action Changed;

		public int Count { get { return tools.Count; } }
		public ToolBase this[int index] { get { return tools[index]; } }

		public ToolBase this[string key] {
			get {
				ToolBase tool = Find(key);
				if (tool == null) throw new ArgumentException("Key not found: " + key, "key");
				return tool;
			}
		}

		internal ToolBase Find(string key) { return tools.Find(t => t.Key == key); }

		public void AddRange(ToolBase[] range) { tools.AddRange(range); if (Changed != null) Changed(); }

		public IEnumerator GetEnumerator() { return tools.GetEnumerator(); }
	}

	public class ToolAreaToolbar
	{
		public ToolAreaToolbar() { NonInheritedTools = new ToolsCollection(); }
		public ToolsCollection NonInheritedTools { get; private set; }
		public bool Visible { get; set; } = true;
	}

	public class ApplicationMenu
	{
		public ApplicationMenu()
		{
			ToolAreaLeft = new ToolAreaToolbar();
			FooterToolbar = new ToolAreaToolbar();
		}

		public ToolAreaToolbar ToolAreaLeft { get; private set; }
		public ToolAreaToolbar FooterToolbar { get; private set; }
	}

	public class RibbonGroup
	{
		public RibbonGroup(string key) { Key = key; Tools = new ToolsCollection(); }
		public string Key { get; private set; }
		public string Caption { get; set; }
		public ToolsCollection Tools { get; private set; }
	}

	public class RibbonTab
	{
		public RibbonTab(string key) { Key = key; Groups = new RibbonGroupCollection(); }
		public string Key { get; private set; }
		public string Caption { get; set; }
		public RibbonGroupCollection Groups { get; private set; }
	}

	public class RibbonGroupCollection : IEnumerable
	{
		private readonly List<RibbonGroup> groups = new List<RibbonGroup>();
		public int Count { get { return groups.Count; } }
		public RibbonGroup this[int index] { get { return groups[index]; } }
		public void AddRange(RibbonGroup[] range) { groups.AddRange(range); }
		public IEnumerator GetEnumerator() { return groups.GetEnumerator(); }
	}

	public class RibbonTabCollection : IEnumerable
	{
		private readonly List<RibbonTab> tabs = new List<RibbonTab>();
		public int Count { get { return tabs.Count; } }
		public RibbonTab this[int index] { get { return tabs[index]; } }
		public void AddRange(RibbonTab[] range) { tabs.AddRange(range); }
		public IEnumerator GetEnumerator() { return tabs.GetEnumerator(); }
	}

	public class Ribbon
	{
		public Ribbon()
		{
			QuickAccessToolbar = new ToolAreaToolbar();
			TabItemToolbar = new ToolAreaToolbar();
			ApplicationMenu = new ApplicationMenu();
			NonInheritedRibbonTabs = new RibbonTabCollection();
		}

		public bool Visible { get; set; }
		public ToolAreaToolbar QuickAccessToolbar { get; private set; }
		public ToolAreaToolbar TabItemToolbar { get; private set; }
		public ApplicationMenu ApplicationMenu { get; private set; }
		public RibbonTabCollection NonInheritedRibbonTabs { get; private set; }
		public DefaultableBoolean AllowAutoHide { get; set; }
		public FileMenuStyle FileMenuStyle { get; set; }
		public string FileMenuButtonCaption { get; set; }
		public Image ApplicationMenuButtonImage { get; set; }
	}

	/// <summary>The strip along one edge of the form that holds the manager's toolbars.</summary>
	public class UltraToolbarsDockArea : Panel
	{
		private DockedPosition position;
		private UltraToolbarsManager manager;

		public DockedPosition DockedPosition {
			get { return position; }
			set {
				position = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		public UltraToolbarsManager ToolbarsManager { get { return manager; } set { manager = value; if (value != null) value.Rebuild(); } }
		public int InitialResizeAreaExtent { get; set; }
		public AlphaBlendMode AlphaBlendMode { get; set; }

		internal int Extent;

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Rebuild only gives an Extent to the top dock area, so left, right and bottom areas
			// are forced to zero size and hold no toolbars, unlike Infragistics, where toolbars
			// can dock along any of the four edges.
			if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) height = Extent;
			else if (Dock == DockStyle.Left || Dock == DockStyle.Right) width = Extent;
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (manager != null) manager.Rebuild();
		}
	}

	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private bool visible = true, initializing;
		private Control container;
		private MenuStrip menu;
		private ToolStrip ribbonStrip;
		private readonly List<KeyValuePair<ToolStripItem, ToolBase>> items = new List<KeyValuePair<ToolStripItem, ToolBase>>();

		public UltraToolbarsManager() { Ribbon = new Ribbon(); Tools = new ToolsCollection(); Tools.Changed = Rebuild; }
		public UltraToolbarsManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public event ToolClickEventHandler ToolClick;

		public Ribbon Ribbon { get; private set; }
		public ToolsCollection Tools { get; private set; }
		public Control DockWithinContainer { get { return container; } set { container = value; Rebuild(); } }
		public Type DockWithinContainerBaseType { get; set; }
		public int DesignerFlags { get; set; }
		/// <summary>
		/// IsGlassSupported, Office2007UICompatibility, ShowFullMenusDelay,
		/// ShowShortcutsInToolTips, AlphaBlendMode, MenuAnimationStyle and Style are only stored
		/// and have no effect in this stub, unlike Infragistics, where they change how menus and
		/// toolbars look and behave.
		/// </summary>
		public bool IsGlassSupported { get; set; }
		public bool Office2007UICompatibility { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public bool ShowShortcutsInToolTips { get; set; }
		public AlphaBlendMode AlphaBlendMode { get; set; }
		public MenuAnimationStyle MenuAnimationStyle { get; set; }
		public ToolbarStyle Style { get; set; }

		public bool Visible { get { return visible; } set { visible = value; Rebuild(); } }

		public void BeginInit() { initializing = true; }
		public void EndInit() { initializing = false; Rebuild(); }

		/// <summary>
		/// Each placed instance has its own SharedProps object here, so captions, images and
		/// enabled state come from the tool of the same key in Tools, and settings made on an
		/// instance's SharedProps are not shown; in Infragistics every instance shares the root
		/// tool's SharedProps.
		/// </summary>
		private ToolBase Root(ToolBase tool) { return Tools.Find(tool.Key) ?? tool; }

		/// <summary>Lays the ribbon and menus out again as WinForms strips in the top dock area.</summary>
		internal void Rebuild()
		{
			if (initializing || container == null) return;
			UltraToolbarsDockArea top = null;
			foreach (Control c in container.Controls) {
				UltraToolbarsDockArea area = c as UltraToolbarsDockArea;
				if (area != null && area.ToolbarsManager == this && area.DockedPosition == DockedPosition.Top) top = area;
			}
			Control host = (Control)top ?? container;
			foreach (KeyValuePair<ToolStripItem, ToolBase> pair in items) pair.Value.SharedProps.Changed -= OnSharedPropsChanged;
			items.Clear();
			if (menu != null) { menu.Dispose(); menu = null; }
			if (ribbonStrip != null) { ribbonStrip.Dispose(); ribbonStrip = null; }
			int extent = 0;
			if (visible) {
				menu = new MenuStrip();
				ribbonStrip = new ToolStrip();
				ribbonStrip.GripStyle = ToolStripGripStyle.Hidden;
				BuildMenu(menu);
				if (Ribbon.Visible) BuildRibbon(ribbonStrip);
				int tallest = 0;
				foreach (ToolStripItem item in ribbonStrip.Items) if (!item.AutoSize) tallest = Math.Max(tallest, item.Height + 6);
				if (tallest > 0) { ribbonStrip.AutoSize = false; ribbonStrip.Height = tallest; }
				if (ribbonStrip.Items.Count > 0) { host.Controls.Add(ribbonStrip); extent += tallest > 0 ? tallest : ribbonStrip.GetPreferredSize(Size.Empty).Height; }
				if (menu.Items.Count > 0) {
					host.Controls.Add(menu);
					extent += menu.GetPreferredSize(Size.Empty).Height;
					Form form = container as Form;
					if (form != null && form.MainMenuStrip == null) form.MainMenuStrip = menu;
				}
			}
			if (top != null) { top.Extent = extent; top.Height = extent; }
		}

		private void BuildMenu(MenuStrip strip)
		{
			ApplicationMenu app = Ribbon.ApplicationMenu;
			if (Ribbon.Visible && Ribbon.FileMenuStyle != FileMenuStyle.None && app.ToolAreaLeft.NonInheritedTools.Count + app.FooterToolbar.NonInheritedTools.Count > 0) {
				ToolStripMenuItem file = new ToolStripMenuItem(string.IsNullOrEmpty(Ribbon.FileMenuButtonCaption) ? "File" : Ribbon.FileMenuButtonCaption, Ribbon.ApplicationMenuButtonImage);
				foreach (ToolBase tool in app.ToolAreaLeft.NonInheritedTools) file.DropDownItems.Add(CreateItem(tool, true, strip));
				if (app.ToolAreaLeft.NonInheritedTools.Count > 0 && app.FooterToolbar.NonInheritedTools.Count > 0) file.DropDownItems.Add(new ToolStripSeparator());
				foreach (ToolBase tool in app.FooterToolbar.NonInheritedTools) file.DropDownItems.Add(CreateItem(tool, true, strip));
				strip.Items.Add(file);
			}
			if (Ribbon.Visible && Ribbon.QuickAccessToolbar.Visible) {
				foreach (ToolBase tool in Ribbon.QuickAccessToolbar.NonInheritedTools) strip.Items.Add(CreateItem(tool, true, strip));
			}
			if (Ribbon.Visible) {
				foreach (ToolBase tool in Ribbon.TabItemToolbar.NonInheritedTools) {
					ToolStripItem item = CreateItem(tool, true, strip);
					item.Alignment = ToolStripItemAlignment.Right;
					strip.Items.Add(item);
				}
			}
		}

		private void BuildRibbon(ToolStrip strip)
		{
			foreach (RibbonTab tab in Ribbon.NonInheritedRibbonTabs) {
				// All ribbon tabs are laid side by side in one strip, marked by bold labels, so
				// every tab's groups show at once and no tab can be selected, unlike the
				// Infragistics ribbon, which shows only the selected tab's groups.
				if (Ribbon.NonInheritedRibbonTabs.Count > 1) strip.Items.Add(new ToolStripLabel(tab.Caption ?? tab.Key) { Font = new Font(strip.Font, FontStyle.Bold) });
				foreach (RibbonGroup group in tab.Groups) {
					if (strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
					foreach (ToolBase tool in group.Tools) {
						if (tool.InstanceProps.IsFirstInGroup && strip.Items.Count > 0 && !(strip.Items[strip.Items.Count - 1] is ToolStripSeparator)) strip.Items.Add(new ToolStripSeparator());
						strip.Items.Add(CreateItem(tool, false, null));
					}
				}
			}
		}

		/// <summary>The WinForms item of a tool instance; menu items inside drop-downs, buttons on strips.</summary>
		private ToolStripItem CreateItem(ToolBase instance, bool inMenu, MenuStrip menuStrip)
		{
			ToolBase root = Root(instance);
			ToolStripItem item;
			PopupMenuTool popup = root as PopupMenuTool;
			if (popup != null || root is MdiWindowListTool || root is PopupGalleryTool) {
				ToolStripMenuItem dropDown = new ToolStripMenuItem();
				if (popup != null) {
					foreach (ToolBase child in popup.Tools) {
						if (Root(child) is MdiWindowListTool) { if (menuStrip != null) menuStrip.MdiWindowListItem = dropDown; }
						else dropDown.DropDownItems.Add(CreateItem(child, true, menuStrip));
					}
				}
				else if (root is MdiWindowListTool && menuStrip != null) menuStrip.MdiWindowListItem = dropDown;
				item = dropDown;
			}
			else {
				item = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
				item.Click += (s, e) => { if (ToolClick != null) ToolClick(this, new ToolClickEventArgs(instance)); };
			}
			bool large = !inMenu && (instance.InstanceProps.PreferredSizeOnRibbon == RibbonToolSize.Large
				|| (instance.InstanceProps.PreferredSizeOnRibbon == RibbonToolSize.Default && instance.InstanceProps.MinimumSizeOnRibbon == RibbonToolSize.Large));
			item.Tag = large;
			if (large) {
				item.TextImageRelation = TextImageRelation.ImageAboveText;
			}
			else item.ImageScaling = ToolStripItemImageScaling.None;
			items.Add(new KeyValuePair<ToolStripItem, ToolBase>(item, root));
			root.SharedProps.Changed -= OnSharedPropsChanged;
			root.SharedProps.Changed += OnSharedPropsChanged;
			Apply(item, root, inMenu);
			return item;
		}

		private static void Apply(ToolStripItem item, ToolBase root, bool inMenu)
		{
			SharedProps p = root.SharedProps;
			bool large = item.Tag is bool && (bool)item.Tag;
			Appearance a = (large ? p.AppearancesLarge.Appearance : p.AppearancesSmall.Appearance) ?? p.AppearancesSmall.Appearance ?? p.AppearancesLarge.Appearance;
			item.Text = p.Caption ?? root.Key;
			item.Image = a == null ? null : a.Picture;
			item.Enabled = p.Enabled;
			item.Visible = p.Visible;
			item.DisplayStyle = !inMenu && p.DisplayStyle == ToolDisplayStyle.ImageOnlyOnToolbars && item.Image != null ? ToolStripItemDisplayStyle.Image
				: item.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText;
			if (large && item.Image != null) {
				item.AutoSize = false;
				item.ImageScaling = ToolStripItemImageScaling.None;
				item.Size = new Size(Math.Max(TextRenderer.MeasureText(item.Text, item.Font).Width, item.Image.Width) + 10, item.Image.Height + item.Font.Height + 12);
			}
		}

		private void OnSharedPropsChanged(object sender, EventArgs e)
		{
			foreach (KeyValuePair<ToolStripItem, ToolBase> pair in items) {
				if (pair.Value.SharedProps == sender) Apply(pair.Key, pair.Value, pair.Key.Owner is ToolStripDropDown || pair.Key.Owner is MenuStrip);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (menu != null) menu.Dispose();
				if (ribbonStrip != null) ribbonStrip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
