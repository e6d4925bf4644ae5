// Stand-in for the Infragistics WinForms suite: label, button, group box and panel on their
// Windows Forms counterparts.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
	public class UltraLabel : Label
	{
		private readonly AppearanceSlot appearance;
		private UIElementBorderStyle inner, outer;

		public UltraLabel() { appearance = new AppearanceSlot(() => Appearance.ApplyTo(this, appearance.Value)); }

		public Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
		public UIElementBorderStyle BorderStyleInner { get { return inner; } set { inner = value; ApplyBorder(); } }
		public UIElementBorderStyle BorderStyleOuter { get { return outer; } set { outer = value; ApplyBorder(); } }
		/// <summary>
		/// UseAppStyling is only stored here and has no effect, unlike the real control, which uses
		/// it to turn application styling on or off.
		/// </summary>
		public bool UseAppStyling { get; set; }

		private void ApplyBorder()
		{
			UIElementBorderStyle s = outer != UIElementBorderStyle.Default ? outer : inner;
			BorderStyle = s == UIElementBorderStyle.Default || s == UIElementBorderStyle.None ? BorderStyle.None
				: s == UIElementBorderStyle.Inset || s == UIElementBorderStyle.InsetSoft || s == UIElementBorderStyle.Raised ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
		}
	}

	public class UltraButton : Button
	{
		private readonly AppearanceSlot appearance;
		private Size imageSize;

		public UltraButton() { appearance = new AppearanceSlot(Apply); }

		public Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
		public Size ImageSize { get { return imageSize; } set { imageSize = value; Apply(); } }

		private void Apply()
		{
			Appearance.ApplyTo(this, appearance.Value);
			Image picture = appearance.HasValue ? appearance.Value.Picture : null;
			if (picture != null && !imageSize.IsEmpty && picture.Size != imageSize) Image = new Bitmap(picture, imageSize);
			if (Image != null && !string.IsNullOrEmpty(Text)) TextImageRelation = TextImageRelation.ImageBeforeText;
		}
	}

	public class UltraGroupBox : GroupBox, ISupportInitialize
	{
		private readonly AppearanceSlot appearance, contentArea;

		public UltraGroupBox()
		{
			appearance = new AppearanceSlot(() => Appearance.ApplyTo(this, appearance.Value));
			// ContentAreaAppearance is applied to the whole group box, caption included, not only
			// to its content area as in the real control.
			contentArea = new AppearanceSlot(() => Appearance.ApplyTo(this, contentArea.Value));
		}

		public Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
		public Appearance ContentAreaAppearance { get { return contentArea.Value; } set { contentArea.Value = value; } }

		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UltraPanel : Panel
	{
		private UIElementBorderStyle borderStyle;

		public new UIElementBorderStyle BorderStyle {
			get { return borderStyle; }
			set {
				borderStyle = value;
				base.BorderStyle = value == UIElementBorderStyle.Default || value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None
					: value == UIElementBorderStyle.Inset || value == UIElementBorderStyle.InsetSoft || value == UIElementBorderStyle.Raised ? System.Windows.Forms.BorderStyle.Fixed3D
					: System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}
	}
}
