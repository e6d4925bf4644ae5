// Stand-in for the Infragistics WinForms suite: a tab control that draws its own tab strip and
// shows the page of the selected tab, with shared controls carried onto every page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default, Office2007Ribbon, Flat, PropertyPage }
	public enum ViewStyle { Default, Office2003, Office2007, Standard }

	public class Margins
	{
		internal Action Changed;
		private int left, right, top, bottom;

		public int Left { get { return left; } set { left = value; OnChanged(); } }
		public int Right { get { return right; } set { right = value; OnChanged(); } }
		public int Top { get { return top; } set { top = value; OnChanged(); } }
		public int Bottom { get { return bottom; } set { bottom = value; OnChanged(); } }

		private void OnChanged() { if (Changed != null) Changed(); }
	}

	public class UltraTab
	{
		private string text;
		private UltraTabPageControl page;
		internal UltraTabControl Owner;

		public string Key { get; set; }
		public string ForceApplyResources { get; set; }
		public string Text { get { return text; } set { text = value; if (Owner != null) Owner.Invalidate(); } }

		public UltraTabPageControl TabPage {
			get { return page; }
			set { page = value; if (value != null) value.Tab = this; }
		}
	}

	public class UltraTabsCollection : IEnumerable
	{
		private readonly List<UltraTab> tabs = new List<UltraTab>();
		private readonly UltraTabControl owner;

		internal UltraTabsCollection(UltraTabControl owner) { this.owner = owner; }

		public int Count { get { return tabs.Count; } }
		public UltraTab this[int index] { get { return tabs[index]; } }

		public void AddRange(UltraTab[] range)
		{
			foreach (UltraTab tab in range) { tab.Owner = owner; tabs.Add(tab); }
			owner.TabsChanged();
		}

		public void Remove(UltraTab tab)
		{
			if (!tabs.Remove(tab)) return;
			tab.Owner = null;
			if (tab.TabPage != null) tab.TabPage.Visible = false;
			owner.TabsChanged();
		}

		public int IndexOf(UltraTab tab) { return tabs.IndexOf(tab); }

		public IEnumerator GetEnumerator() { return tabs.GetEnumerator(); }
	}

	public class UltraTabPageControl : Panel
	{
		public UltraTabPageControl() { Visible = false; }

		public UltraTab Tab { get; internal set; }
	}

	public class UltraTabSharedControlsPage : Panel
	{
		public UltraTabSharedControlsPage() { Visible = false; }
	}

	public class SharedControlsCollection : IEnumerable
	{
		private readonly List<Control> controls = new List<Control>();

		public void AddRange(Control[] range) { controls.AddRange(range); }

		public IEnumerator GetEnumerator() { return controls.GetEnumerator(); }
	}

	public class UltraTabControl : Control, ISupportInitialize
	{
		private const int StripHeight = 24;
		private UltraTab selected;
		private readonly AppearanceSlot clientArea;

		public UltraTabControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			Tabs = new UltraTabsCollection(this);
			SharedControls = new SharedControlsCollection();
			TabPageMargins = new Margins();
			TabPageMargins.Changed = PerformLayout;
			clientArea = new AppearanceSlot(() => { if (!clientArea.Value.BackColor.IsEmpty) BackColor = clientArea.Value.BackColor; });
		}

		public event EventHandler SelectedTabChanged;

		public UltraTabsCollection Tabs { get; private set; }
		public SharedControlsCollection SharedControls { get; private set; }
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		public Margins TabPageMargins { get; private set; }
		public Appearance ClientAreaAppearance { get { return clientArea.Value; } set { clientArea.Value = value; } }
		public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
		/// <summary>
		/// Style and ViewStyle are only stored and never change how this stub draws its tabs,
		/// unlike the Infragistics control, where they choose the look of the tab strip.
		/// </summary>
		public UltraTabControlStyle Style { get; set; }
		public ViewStyle ViewStyle { get; set; }

		public UltraTab SelectedTab {
			get { return selected; }
			set {
				if (selected == value) return;
				selected = value;
				ShowSelected();
				if (SelectedTabChanged != null) SelectedTabChanged(this, EventArgs.Empty);
			}
		}

		internal void TabsChanged()
		{
			if (selected == null || selected.Owner != this) {
				selected = null;
				foreach (UltraTab tab in Tabs) { SelectedTab = tab; break; }
			}
			ShowSelected();
		}

		private void ShowSelected()
		{
			foreach (Control c in Controls) {
				UltraTabPageControl page = c as UltraTabPageControl;
				if (page != null) page.Visible = selected != null && page == selected.TabPage;
			}
			if (selected != null && selected.TabPage != null) {
				foreach (Control shared in SharedControls) {
					if (shared.Parent != selected.TabPage) { selected.TabPage.Controls.Add(shared); shared.BringToFront(); }
				}
			}
			PerformLayout();
			Invalidate();
		}

		private Rectangle TabBounds(int index)
		{
			using (Graphics g = CreateGraphics()) {
				int x = 2;
				for (int i = 0; i < Tabs.Count; i++) {
					int w = TextRenderer.MeasureText(g, Tabs[i].Text ?? string.Empty, Font).Width + 16;
					if (i == index) return new Rectangle(x, 2, w, StripHeight - 2);
					x += w;
				}
			}
			return Rectangle.Empty;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			Rectangle page = new Rectangle(TabPageMargins.Left + 1, StripHeight + TabPageMargins.Top,
				Math.Max(0, Width - TabPageMargins.Left - TabPageMargins.Right - 2), Math.Max(0, Height - StripHeight - TabPageMargins.Top - TabPageMargins.Bottom - 1));
			foreach (Control c in Controls) {
				if (c is UltraTabPageControl || c is UltraTabSharedControlsPage) c.Bounds = page;
			}
			base.OnLayout(levent);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			if (e.Control is UltraTabPageControl) e.Control.Visible = selected != null && selected.TabPage == e.Control;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, StripHeight, Width - 1, Height - StripHeight - 1);
			for (int i = 0; i < Tabs.Count; i++) {
				Rectangle r = TabBounds(i);
				bool isSelected = Tabs[i] == selected;
				if (isSelected) r.Inflate(0, 2);
				e.Graphics.FillRectangle(isSelected ? SystemBrushes.Window : SystemBrushes.Control, r);
				e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
				TextRenderer.DrawText(e.Graphics, Tabs[i].Text, Font, r, Enabled ? ForeColor : SystemColors.GrayText,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			for (int i = 0; i < Tabs.Count; i++) {
				if (TabBounds(i).Contains(e.Location)) { SelectedTab = Tabs[i]; break; }
			}
		}

		public void BeginInit() { }
		public void EndInit() { TabsChanged(); }
	}
}
