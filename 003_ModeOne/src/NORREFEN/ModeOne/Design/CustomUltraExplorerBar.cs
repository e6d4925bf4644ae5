using Infragistics.Win.UltraWinExplorerBar;

namespace NORREFEN.ModeOne.Design
{
	/// <summary>The explorer bar of the main window.</summary>
	internal class CustomUltraExplorerBar : UltraExplorerBar
	{
	}
}
