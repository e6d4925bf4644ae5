// Stand-in for the Infragistics WinForms suite: the explorer bar. Groups are stacked from the top,
// each with a header, its container control or its items as buttons; a click on an item raises
// ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
	public enum UltraExplorerBarStyle { ExplorerBar, Listbar, OutlookNavigationPane, Toolbox, VisualStudio2005Toolbox }
	public enum GroupStyle { Default, LargeImages, SmallImages, ControlContainer }
	public enum ItemStyle { Default, Button, Label, StateButton }
	public enum ItemHotTrackStyle { Default, None, Underline, HighlightText }
	public enum ItemDragStyle { Default, None, WithinGroup, WithinAndAcrossGroups }

	public class ItemEventArgs : EventArgs
	{
		public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
		public UltraExplorerBarItem Item { get; private set; }
	}

	public delegate void ItemEventHandler(object sender, ItemEventArgs e);

	public class AppearancesHolder
	{
		public Appearance Appearance { get; set; }
	}

	public class GroupSettings
	{
		public DefaultableBoolean HeaderVisible { get; set; }
		public DefaultableBoolean AllowDrag { get; set; }
		public DefaultableBoolean AllowEdit { get; set; }
		public DefaultableBoolean AllowItemDrop { get; set; }
		public GroupStyle Style { get; set; }
	}

	public class ItemSettings
	{
		public ItemSettings() { AppearancesLarge = new AppearancesHolder(); AppearancesSmall = new AppearancesHolder(); }
		public ItemDragStyle AllowDragCopy { get; set; }
		public ItemDragStyle AllowDragMove { get; set; }
		public DefaultableBoolean AllowEdit { get; set; }
		public AppearancesHolder AppearancesLarge { get; private set; }
		public AppearancesHolder AppearancesSmall { get; private set; }
		public ItemHotTrackStyle HotTrackStyle { get; set; }
		public ItemStyle Style { get; set; }
	}

	public class UltraExplorerBarItem
	{
		public UltraExplorerBarItem(string key) { Key = key; Settings = new ItemSettings(); }

		public string Key { get; private set; }
		public string Text { get; set; }
		public UltraExplorerBarGroup Group { get; internal set; }
		public ItemSettings Settings { get; private set; }
	}

	public class UltraExplorerBarItemsCollection : IEnumerable
	{
		private readonly UltraExplorerBarGroup group;
		private readonly List<UltraExplorerBarItem> items = new List<UltraExplorerBarItem>();

		internal UltraExplorerBarItemsCollection(UltraExplorerBarGroup group) { this.group = group; }

		public int Count { get { return items.Count; } }
		public UltraExplorerBarItem this[int index] { get { return items[index]; } }

		public UltraExplorerBarItem Add(string key, string text)
		{
			UltraExplorerBarItem item = new UltraExplorerBarItem(key) { Text = text, Group = group };
			items.Add(item);
			group.Changed();
			return item;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}

	public class UltraExplorerBarGroup
	{
		private bool selected;
		internal UltraExplorerBar Owner;

		public UltraExplorerBarGroup() : this(null) { }

		public UltraExplorerBarGroup(string key)
		{
			Key = key;
			Settings = new GroupSettings();
			ItemSettings = new ItemSettings();
			Items = new UltraExplorerBarItemsCollection(this);
		}

		public string Key { get; set; }
		public string Text { get; set; }
		public string ForceApplyResources { get; set; }
		public UltraExplorerBarContainerControl Container { get; set; }
		public GroupSettings Settings { get; private set; }
		public ItemSettings ItemSettings { get; private set; }
		public UltraExplorerBarItemsCollection Items { get; private set; }

		public bool Selected {
			get { return selected; }
			set {
				if (value && Owner != null) foreach (UltraExplorerBarGroup g in Owner.Groups) g.selected = false;
				selected = value;
				Changed();
			}
		}

		internal void Changed() { if (Owner != null) Owner.Arrange(); }
	}

	public class UltraExplorerBarGroupsCollection : IEnumerable
	{
		private readonly UltraExplorerBar owner;
		private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();

		internal UltraExplorerBarGroupsCollection(UltraExplorerBar owner) { this.owner = owner; }

		public int Count { get { return groups.Count; } }
		public UltraExplorerBarGroup this[int index] { get { return groups[index]; } }

		public UltraExplorerBarGroup Add(string key, string text)
		{
			UltraExplorerBarGroup group = new UltraExplorerBarGroup(key) { Text = text };
			AddRange(new[] { group });
			return group;
		}

		public void AddRange(UltraExplorerBarGroup[] range)
		{
			foreach (UltraExplorerBarGroup group in range) { group.Owner = owner; groups.Add(group); }
			owner.Arrange();
		}

		public void RemoveAt(int index)
		{
			groups[index].Owner = null;
			groups.RemoveAt(index);
			owner.Arrange();
		}

		public IEnumerator GetEnumerator() { return groups.GetEnumerator(); }
	}

	public class UltraExplorerBarContainerControl : Panel { }

	public class UltraExplorerBar : Panel, ISupportInitialize
	{
		private readonly List<Control> built = new List<Control>();
		private bool initializing;

		public UltraExplorerBar()
		{
			Groups = new UltraExplorerBarGroupsCollection(this);
			GroupSettings = new GroupSettings();
			ItemSettings = new ItemSettings();
			AutoScroll = true;
		}

		public event ItemEventHandler ItemClick;

		public UltraExplorerBarGroupsCollection Groups { get; private set; }
		public GroupSettings GroupSettings { get; private set; }
		public ItemSettings ItemSettings { get; private set; }
		public bool NavigationAllowGroupReorder { get; set; }
		public bool ShowDefaultContextMenu { get; set; }
		/// <summary>
		/// Style is only stored: every style is drawn as the same stack of headers and buttons.
		/// Infragistics draws the explorer bar, listbar, navigation pane and toolbox looks
		/// differently.
		/// </summary>
		public UltraExplorerBarStyle Style { get; set; }

		public void BeginInit() { initializing = true; }
		public void EndInit() { initializing = false; Arrange(); }

		/// <summary>Builds the group headers and item buttons again, top to bottom.</summary>
		internal void Arrange()
		{
			if (initializing) return;
			SuspendLayout();
			foreach (Control c in built) c.Dispose();
			built.Clear();
			List<Control> stack = new List<Control>();
			foreach (UltraExplorerBarGroup group in Groups) {
				DefaultableBoolean header = group.Settings.HeaderVisible != DefaultableBoolean.Default ? group.Settings.HeaderVisible : GroupSettings.HeaderVisible;
				if (header != DefaultableBoolean.False) {
					// The header is a plain label, so clicking it neither selects nor collapses
					// the group, as an Infragistics group header does.
					Label title = new Label { Text = group.Text ?? group.Key, Height = 24, TextAlign = ContentAlignment.MiddleLeft,
						BackColor = group.Selected ? SystemColors.Highlight : SystemColors.ControlDark, ForeColor = group.Selected ? SystemColors.HighlightText : SystemColors.ControlLightLight };
					title.Font = new Font(Font, FontStyle.Bold);
					stack.Add(title);
				}
				if (group.Settings.Style == GroupStyle.ControlContainer && group.Container != null) {
					stack.Add(group.Container);
					continue;
				}
				foreach (UltraExplorerBarItem item in group.Items) {
					// Only the small-image appearances are read, even for LargeImages groups,
					// where Infragistics uses AppearancesLarge.
					Appearance a = item.Settings.AppearancesSmall.Appearance ?? group.ItemSettings.AppearancesSmall.Appearance ?? ItemSettings.AppearancesSmall.Appearance;
					Button button = new Button { Text = item.Text ?? item.Key, Height = 28, FlatStyle = FlatStyle.Flat, TextAlign = ContentAlignment.MiddleLeft,
						Image = a == null ? null : a.Picture, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText };
					button.FlatAppearance.BorderSize = 0;
					UltraExplorerBarItem clicked = item;
					button.Click += (s, e) => { if (ItemClick != null) ItemClick(this, new ItemEventArgs(clicked)); };
					stack.Add(button);
				}
			}
			for (int i = 0; i < stack.Count; i++) {
				Control c = stack[i];
				c.Dock = DockStyle.Top;
				if (c.Parent != this) Controls.Add(c);
				c.BringToFront();
				if (!(c is UltraExplorerBarContainerControl)) built.Add(c);
			}
			ResumeLayout(true);
		}
	}
}
