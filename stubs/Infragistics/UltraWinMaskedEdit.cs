// Stand-in for the Infragistics WinForms suite: the masked edit's members that the wizards call.
namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>What a masked value holds: the raw input, or the input with literals and prompt characters.</summary>
	public enum MaskMode { Raw, IncludeBoth }
}
