// Stand-in for the Infragistics WinForms suite: the masked edit's members that the wizards call.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>What a masked value holds: the raw input, or the input with literals and prompt characters.</summary>
	public enum MaskMode { Raw, IncludeBoth }

	/// <summary>The type the edit holds its value as.</summary>
	public enum EditAsType { UseSpecifiedMask, String }

	/// <summary>Where the Tab key goes: to the next control or the next section of the mask.</summary>
	public enum MaskedEditTabNavigation { NextControl, NextSection }

	/// <summary>A text box whose input mask limits what can be typed: a leading '-' allows a sign, each 'n' a
	/// digit, a '.' the culture's decimal point (e.g. "-nnn.nn" takes "-12.5"). Text holds the raw value as set or typed.</summary>
	public class UltraMaskedEdit : TextBox
	{
		private readonly AppearanceSlot appearance;

		public UltraMaskedEdit()
		{
			appearance = new AppearanceSlot(() => Appearance.ApplyTo(this, appearance.Value));
			Nullable = true;
		}

		public Appearance Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
		public MaskMode DisplayMode { get; set; }
		public EditAsType EditAs { get; set; }
		public string InputMask { get; set; }
		public int NonAutoSizeHeight { get; set; }
		public bool Nullable { get; set; }
		public char PromptChar { get; set; }
		public MaskedEditTabNavigation TabNavigation { get; set; }

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar) || string.IsNullOrEmpty(InputMask)) return;
			e.Handled = !Fits(Text.Substring(0, SelectionStart) + e.KeyChar + Text.Substring(SelectionStart + SelectionLength));
		}

		/// <summary>Whether the text fits the mask: a sign only where the mask starts with '-', and no more
		/// digits before and after the point than the mask has there.</summary>
		private bool Fits(string text)
		{
			string mask = InputMask;
			if (mask.StartsWith("-")) {
				mask = mask.Substring(1);
				if (text.StartsWith("-")) text = text.Substring(1);
			}
			string[] maskParts = mask.Split('.'), textParts = text.Split(new[] { CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator }, StringSplitOptions.None);
			if (textParts.Length > maskParts.Length) return false;
			for (int i = 0; i < textParts.Length; i++) {
				if (textParts[i].Length > maskParts[i].Length) return false;
				foreach (char c in textParts[i]) if (!char.IsDigit(c)) return false;
			}
			return true;
		}
	}
}
