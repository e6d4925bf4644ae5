// Stand-in for the Infragistics WinForms suite: editors, progress bar, status bar and list view,
// each on the Windows Forms control that does the same work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{

	/// <summary>Base of the text-like editors: an editor with a value.</summary>
	public abstract class TextEditorControlBase : Control
	{
		public abstract object Value { get; set; }
	}

	public class UltraTextEditor : TextBox, ISupportInitialize
	{
		public event EventHandler ValueChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UltraCheckEditor : CheckBox, ISupportInitialize
	{
		public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	public enum NumericType { Integer, Double, Decimal }

	/// <summary>A number editor; Value is boxed as int, or as double where NumericType is Double or the mask has decimal places.</summary>
	public class UltraNumericEditor : NumericUpDown
	{
		private readonly AppearanceSlot appearance;
		private string maskInput;

		public UltraNumericEditor()
		{
			appearance = new AppearanceSlot(() => Appearance.ApplyTo(this, appearance.Value));
			Minimum = int.MinValue;
			Maximum = int.MaxValue;
		}

		public new object Value {
			get {
				return NumericType == NumericType.Double || DecimalPlaces > 0 ? (object)(double)base.Value : (int)base.Value;
			}
			set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value == null ? 0m : System.Convert.ToDecimal(value))); }
		}

		public object MinValue { get { return Minimum; } set { Minimum = System.Convert.ToDecimal(value); } }
		public object MaxValue { get { return Maximum; } set { Maximum = System.Convert.ToDecimal(value); } }
		public object SpinIncrement { get { return Increment; } set { Increment = System.Convert.ToDecimal(value); } }

		/// <summary>The input mask ("nnn", "nnn.nn"): the digits after the point give the decimal places.</summary>
		public string MaskInput {
			get { return maskInput; }
			set {
				maskInput = value;
				int point = value == null ? -1 : value.IndexOf('.');
				DecimalPlaces = point < 0 ? 0 : value.Length - point - 1;
			}
		}

		/// <summary>
		/// PromptChar and SpinButtonDisplayStyle are only stored in this stub and change nothing on
		/// screen, unlike the real editor, which uses them for its prompt characters and spin
		/// buttons.
		/// </summary>
		public char PromptChar { get; set; }
		public NumericType NumericType { get; set; }
		public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
		public Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
	}

	/// <summary>A drop-down list of value list items on a ComboBox.</summary>
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private readonly ValueListItemsCollection items = new ValueListItemsCollection();
		private DropDownStyle dropDownStyle;
		private bool syncing;

		public UltraComboEditor()
		{
			items.Changed = SyncItems;
			items.ItemChanged = index => { if (index >= 0 && index < base.Items.Count) RefreshItem(index); };
		}

		public event EventHandler ValueChanged;
		public event EventHandler SelectionChanged;

		public string NullText { get; set; }

		/// <summary>Whether the value may be left empty; the list keeps its selection either way.</summary>
		public bool Nullable { get; set; }

		/// <summary>The items; with a DataSource, one item per bound object.</summary>
		public new ValueListItemsCollection Items {
			get {
				if (DataSource != null) {
					List<ValueListItem> bound = new List<ValueListItem>();
					foreach (object o in base.Items) {
						ValueListItem item = new ValueListItem(FilterItemOnProperty(o, ValueMember), GetItemText(o));
						item.ListObject = o;
						bound.Add(item);
					}
					items.SetItems(bound);
				}
				return items;
			}
		}

		public new ValueListItem SelectedItem {
			get { return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null; }
			set { SelectedIndex = value == null ? -1 : Items.IndexOf(value); }
		}

		public object Value {
			get {
				ValueListItem item = SelectedItem;
				if (item != null) return item.DataValue;
				return string.IsNullOrEmpty(Text) ? null : Text;
			}
			set {
				ValueListItem item = value == null ? null : Items.Find(value);
				if (item != null) SelectedIndex = Items.IndexOf(item);
				else if (value == null) SelectedIndex = -1;
				else Text = value.ToString();
			}
		}

		public new DropDownStyle DropDownStyle {
			get { return dropDownStyle; }
			set { dropDownStyle = value; base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}

		private void SyncItems()
		{
			if (DataSource != null) return;
			syncing = true;
			try {
				object selected = SelectedIndex >= 0 && SelectedIndex < base.Items.Count ? base.Items[SelectedIndex] : null;
				BeginUpdate();
				base.Items.Clear();
				foreach (ValueListItem item in items) base.Items.Add(item);
				EndUpdate();
				int index = selected == null ? -1 : base.Items.IndexOf(selected);
				if (index >= 0) SelectedIndex = index;
			}
			finally { syncing = false; }
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (syncing) return;
			if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
			if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!syncing && SelectedIndex < 0 && base.DropDownStyle != ComboBoxStyle.DropDownList && ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}

	/// <summary>A colour editor: a swatch with the colour's name and a button that opens a colour dialog.</summary>
	public class UltraColorPicker : TextEditorControlBase, ISupportInitialize
	{
		private Color color = Color.Black;
		private readonly Button button = new Button();

		public UltraColorPicker()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			BackColor = SystemColors.Window;
			button.Text = "...";
			button.Dock = DockStyle.Right;
			button.Width = 22;
			button.Click += (s, e) => ChooseColor();
			Controls.Add(button);
			Size = new Size(120, 21);
		}

		public event EventHandler ColorChanged;
		public event EventHandler ValueChanged;

		public Color Color {
			get { return color; }
			set {
				if (color == value) return;
				color = value;
				Invalidate();
				if (ColorChanged != null) ColorChanged(this, EventArgs.Empty);
				if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}

		public override object Value {
			get { return color; }
			set { Color = value is Color ? (Color)value : value == null ? Color.Empty : ColorTranslator.FromHtml(value.ToString()); }
		}

		private void ChooseColor()
		{
			if (!Enabled) return;
			using (ColorDialog dialog = new ColorDialog()) {
				dialog.Color = color;
				dialog.FullOpen = true;
				if (dialog.ShowDialog(this) == DialogResult.OK) Color = dialog.Color;
			}
		}

		protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); button.Enabled = Enabled; Invalidate(); }

		protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); ChooseColor(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = new Rectangle(0, 0, Width - button.Width - 1, Height - 1);
			e.Graphics.FillRectangle(SystemBrushes.Window, r);
			e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
			Rectangle swatch = new Rectangle(3, 3, Math.Max(0, Math.Min(24, r.Width - 6)), Math.Max(0, Height - 7));
			using (Brush brush = new SolidBrush(color)) e.Graphics.FillRectangle(brush, swatch);
			e.Graphics.DrawRectangle(Pens.Black, swatch);
			string name = color.IsNamedColor ? color.Name : string.Format("{0}, {1}, {2}", color.R, color.G, color.B);
			TextRenderer.DrawText(e.Graphics, name, Font, new Rectangle(swatch.Right + 4, 0, Math.Max(0, r.Width - swatch.Right - 4), Height),
				Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace Infragistics.Win.UltraWinProgressBar
{
	public class UltraProgressBar : ProgressBar { }
}

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>A status bar showing its text along the bottom of the form.</summary>
	public class UltraStatusBar : Label, ISupportInitialize
	{
		public UltraStatusBar()
		{
			Dock = DockStyle.Bottom;
			Height = 23;
			TextAlign = ContentAlignment.MiddleLeft;
			BorderStyle = BorderStyle.Fixed3D;
		}


		public void BeginInit() { }
		public void EndInit() { }
	}
}

namespace Infragistics.Win.UltraWinListView
{
	public enum UltraListViewStyle { List, Details, Icons, Tiles, Thumbnails }

	public class ItemSelectionChangedEventArgs : EventArgs
	{
		public ItemSelectionChangedEventArgs(UltraListViewSelectedItemsCollection selectedItems) { SelectedItems = selectedItems; }
		public UltraListViewSelectedItemsCollection SelectedItems { get; private set; }
	}

	public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

	public class UltraListViewItem
	{
		internal UltraListView Owner;

		public UltraListViewItem(string key, object value) { Key = key; Value = value; }

		public string Key { get; set; }
		public object Value { get; set; }
		public string Text { get { return Value == null ? string.Empty : Value.ToString(); } }
		public int Index { get { return Owner == null ? -1 : Owner.Items.IndexOf(this); } }
		public override string ToString() { return Text; }
	}

	public class UltraListViewItemsCollection : IEnumerable
	{
		private readonly UltraListView owner;

		internal UltraListViewItemsCollection(UltraListView owner) { this.owner = owner; }

		public int Count { get { return owner.Box.Items.Count; } }
		public UltraListViewItem this[int index] { get { return (UltraListViewItem)owner.Box.Items[index]; } }

		public UltraListViewItem Add(string key, object value)
		{
			UltraListViewItem item = new UltraListViewItem(key, value);
			Add(item);
			return item;
		}

		private void Add(UltraListViewItem item) { item.Owner = owner; owner.Box.Items.Add(item); }

		public int IndexOf(UltraListViewItem item) { return owner.Box.Items.IndexOf(item); }

		public IEnumerator GetEnumerator() { return owner.Box.Items.GetEnumerator(); }
	}

	public class UltraListViewSelectedItemsCollection : IEnumerable
	{
		private readonly UltraListView owner;

		internal UltraListViewSelectedItemsCollection(UltraListView owner) { this.owner = owner; }

		public UltraListViewItem First { get { return owner.Box.SelectedItems.Count > 0 ? (UltraListViewItem)owner.Box.SelectedItems[0] : null; } }

		/// <summary>
		/// Add sets the ListBox's single selected item, so it replaces the current selection rather
		/// than adding to it as the real collection does.
		/// </summary>
		public void Add(UltraListViewItem item) { owner.Box.SelectedItem = item; }

		public IEnumerator GetEnumerator() { return owner.Box.SelectedItems.GetEnumerator(); }
	}

	public class UltraListViewListSettings
	{
		public Size ImageSize { get; set; }
		public bool MultiColumn { get; set; }
	}

	/// <summary>A list of items on a hosted ListBox (the List view).</summary>
	public class UltraListView : Control, ISupportInitialize
	{
		internal readonly ListBox Box = new ListBox();

		public UltraListView()
		{
			Box.Dock = DockStyle.Fill;
			Box.IntegralHeight = false;
			Box.SelectedIndexChanged += (s, e) => { if (ItemSelectionChanged != null) ItemSelectionChanged(this, new ItemSelectionChangedEventArgs(SelectedItems)); };
			Controls.Add(Box);
			Items = new UltraListViewItemsCollection(this);
			SelectedItems = new UltraListViewSelectedItemsCollection(this);
			ViewSettingsList = new UltraListViewListSettings();
		}

		public event ItemSelectionChangedEventHandler ItemSelectionChanged;

		public UltraListViewItemsCollection Items { get; private set; }
		public UltraListViewSelectedItemsCollection SelectedItems { get; private set; }
		public UltraListViewListSettings ViewSettingsList { get; private set; }
		/// <summary>
		/// View is only stored: the hosted ListBox always shows a plain list, unlike the real
		/// control, which lays items out as details, icons, tiles or thumbnails.
		/// </summary>
		public UltraListViewStyle View { get; set; }

		public void BeginInit() { }
		/// <summary>
		/// MultiColumn reaches the ListBox only here, so a change made after EndInit has no effect,
		/// and ImageSize is never used; the real control applies its list settings when they are
		/// set.
		/// </summary>
		public void EndInit() { Box.MultiColumn = ViewSettingsList.MultiColumn; }
	}
}
