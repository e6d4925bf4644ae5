// Stand-in for the Infragistics WinForms suite: shared pieces (appearances, value lists, hit-test
// elements, enums). Written from the calls the project makes; the real work is done on Windows Forms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>Base of the suite's collections: a list with a count.</summary>
	public abstract class DisposableObjectCollectionBase : IEnumerable
	{
		protected readonly ArrayList List = new ArrayList();

		public int Count { get { return List.Count; } }

		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
	}
}

namespace Infragistics.Win.AppStyling
{
	/// <summary>Application styling: the loaded style library is kept; the WinForms look stays.</summary>
	public static class StyleManager
	{
		internal static byte[] Library;

		public static void Load(Stream stream)
		{
			MemoryStream copy = new MemoryStream();
			stream.CopyTo(copy);
			Library = copy.ToArray();
		}

		public static void Reset() { Library = null; }
	}
}

namespace Infragistics.Win.Printing
{
	internal static class PrintingNamespace { }
}

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, InsetSoft, Raised, RaisedSoft, Rounded1, Etched }
	public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
	public enum DropDownStyle { Default, DropDown, DropDownList }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular }
	public enum GradientAlignment { Default, Element, Client, Container, Form }
	public enum ButtonDisplayStyle { Always, OnMouseEnter, OnMouseEnterOrFocus, OnFocus, Never }
	public enum HeaderStyle { Default, Standard, WindowsXPCommand, XPThemed, WindowsVista }
	public enum AutoCompleteMode { Default, None, Append, Suggest, SuggestAppend }
	public enum AlphaBlendMode { Default, Standard, Optimized, Disabled }
	public enum Alpha { Default, UseAlphaLevel, Opaque, Transparent }
	public enum ValueListDisplayStyle { Default, DisplayText, DisplayTextAndPicture, Picture, DataValue }
	public enum EmbeddableElementDisplayStyle { Default, Standard, Office2007, Office2010, Office2013 }

	/// <summary>Style settings of an element. Colours, image and alignment are applied where the
	/// element maps onto a WinForms control; gradients, borders and alpha are stored only.</summary>
	public class Appearance
	{
		private Color backColor = Color.Empty, foreColor = Color.Empty;
		private object image;
		private HAlign textHAlign;
		private VAlign textVAlign;

		/// <summary>Raised when a setting that is applied changes.</summary>
		internal event EventHandler Changed;

		public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
		public object Image { get { return image; } set { image = value; OnChanged(); } }
		public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; OnChanged(); } }
		public VAlign TextVAlign { get { return textVAlign; } set { textVAlign = value; OnChanged(); } }
		public string TextHAlignAsString { get { return textHAlign.ToString(); } set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); } }
		public string TextVAlignAsString { get { return textVAlign.ToString(); } set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); } }
		public Color BackColor2 { get; set; }
		public Color BackColorDisabled { get; set; }
		public Color BackColorDisabled2 { get; set; }
		public Color BorderColor { get; set; }
		public Alpha BorderAlpha { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public GradientAlignment BackGradientAlignment { get; set; }
		public TextTrimming TextTrimming { get; set; }
		public HAlign ImageHAlign { get; set; }
		public VAlign ImageVAlign { get; set; }
		public Cursor Cursor { get; set; }

		internal System.Drawing.Image Picture { get { return image as System.Drawing.Image; } }

		internal ContentAlignment Alignment(ContentAlignment fallback)
		{
			if (textHAlign == HAlign.Default && textVAlign == VAlign.Default) return fallback;
			int col = textHAlign == HAlign.Center ? 1 : textHAlign == HAlign.Right ? 2 : 0;
			int row = textVAlign == VAlign.Middle ? 1 : textVAlign == VAlign.Bottom ? 2 : textVAlign == VAlign.Default ? 1 : 0;
			return (ContentAlignment)(1 << (row * 4 + col));
		}

		internal DataGridViewContentAlignment CellAlignment()
		{
			return (DataGridViewContentAlignment)(int)Alignment(ContentAlignment.MiddleLeft);
		}

		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }

		/// <summary>Copies the applied settings of a style onto a control.</summary>
		internal static void ApplyTo(Control control, Appearance a)
		{
			if (a == null) return;
			if (!a.BackColor.IsEmpty) control.BackColor = a.BackColor;
			if (!a.ForeColor.IsEmpty) control.ForeColor = a.ForeColor;
			if (a.Cursor != null) control.Cursor = a.Cursor;
			Label label = control as Label;
			ButtonBase button = control as ButtonBase;
			if (label != null) {
				if (a.Picture != null) label.Image = a.Picture;
				label.TextAlign = a.Alignment(label.TextAlign);
			}
			if (button != null) {
				if (a.Picture != null) button.Image = a.Picture;
				button.TextAlign = a.Alignment(button.TextAlign);
			}
		}
	}

	/// <summary>An appearance slot: hands out a style object and applies it whenever it changes.</summary>
	internal sealed class AppearanceSlot
	{
		private Appearance value;
		private readonly Action apply;

		public AppearanceSlot(Action apply) { this.apply = apply; }

		public bool HasValue { get { return value != null; } }

		public Appearance Value {
			get { if (value == null) Value = new Appearance(); return value; }
			set {
				if (this.value != null) this.value.Changed -= OnChanged;
				this.value = value;
				if (value != null) value.Changed += OnChanged;
				apply();
			}
		}

		private void OnChanged(object sender, EventArgs e) { apply(); }
	}

	/// <summary>An item of a value list: a data value and the text shown for it.</summary>
	public class ValueListItem
	{
		private string displayText;
		private Appearance appearance;
		internal ValueListItemsCollection Owner;

		public ValueListItem() { }
		public ValueListItem(object dataValue) { DataValue = dataValue; }
		internal ValueListItem(object dataValue, string displayText) { DataValue = dataValue; this.displayText = displayText; }

		public object DataValue { get; set; }

		public string DisplayText {
			get { return displayText ?? (DataValue == null ? string.Empty : DataValue.ToString()); }
			set { displayText = value; if (Owner != null) Owner.OnItemChanged(this); }
		}

		/// <summary>The object of a bound list that the item stands for.</summary>
		public object ListObject { get; internal set; }

		public string ForceApplyResources { get; set; }

		public Appearance Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; } }

		public override string ToString() { return DisplayText; }
	}

	/// <summary>The items of a value list or combo editor.</summary>
	public class ValueListItemsCollection : Infragistics.Shared.DisposableObjectCollectionBase
	{
		/// <summary>Called after the items change (the owning editor refreshes its list).</summary>
		internal Action Changed;
		internal Action<int> ItemChanged;

		public ValueListItem this[int index] { get { return (ValueListItem)List[index]; } }

		public ValueListItem Add(object dataValue)
		{
			ValueListItem item = new ValueListItem(dataValue);
			Add(item);
			return item;
		}

		public int Add(ValueListItem item)
		{
			item.Owner = this;
			int index = List.Add(item);
			if (Changed != null) Changed();
			return index;
		}

		public void AddRange(ValueListItem[] items)
		{
			foreach (ValueListItem item in items) { item.Owner = this; List.Add(item); }
			if (Changed != null) Changed();
		}

		public void Clear()
		{
			List.Clear();
			if (Changed != null) Changed();
		}

		public int IndexOf(ValueListItem item) { return List.IndexOf(item); }

		public object[] All { get { object[] all = new object[List.Count]; List.CopyTo(all, 0); return all; } }

		internal void SetItems(IEnumerable<ValueListItem> items)
		{
			List.Clear();
			foreach (ValueListItem item in items) { item.Owner = this; List.Add(item); }
		}

		internal void OnItemChanged(ValueListItem item)
		{
			if (ItemChanged != null) ItemChanged(List.IndexOf(item));
		}

		/// <summary>The item whose data value equals the value, or null.</summary>
		internal ValueListItem Find(object dataValue)
		{
			foreach (ValueListItem item in List) {
				if (Equals(item.DataValue, dataValue)) return item;
				if (item.DataValue != null && dataValue != null && item.DataValue.ToString() == dataValue.ToString()) return item;
			}
			return null;
		}
	}

	/// <summary>A list of data values with display texts, used by grid cells.</summary>
	public class ValueList
	{
		private readonly ValueListItemsCollection items = new ValueListItemsCollection();

		public ValueListItemsCollection ValueListItems { get { return items; } }
		public ValueListDisplayStyle DisplayStyle { get; set; }
	}

	/// <summary>A part of a control's surface found by hit-testing: its context objects and parent.</summary>
	public class UIElement
	{
		private readonly object[] contexts;

		internal UIElement(UIElement parent, params object[] contexts)
		{
			Parent = parent;
			this.contexts = contexts ?? new object[0];
		}

		public UIElement Parent { get; private set; }

		/// <summary>The point's innermost element below this one (the grid fills in its own).</summary>
		internal Func<Point, UIElement> HitTest;

		public UIElement ElementFromPoint(Point point) { return HitTest != null ? HitTest(point) : this; }

		public object GetContext(Type type)
		{
			for (UIElement e = this; e != null; e = e.Parent) {
				foreach (object context in e.contexts) {
					if (context != null && type.IsInstanceOfType(context)) return context;
				}
			}
			return null;
		}
	}
}
