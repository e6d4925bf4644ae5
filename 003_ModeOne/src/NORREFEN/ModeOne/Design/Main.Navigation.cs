using System.Windows.Forms;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Data.RightsManagement;

namespace NORREFEN.ModeOne.Design
{
	public partial class Main : Form, IModeOneMain
	{
		/// <summary>
		/// Adds the explorer-bar groups of ModeOne's own editors after the first (logo) group, which
		/// ApplyConfiguration keeps: the configuration editor and the rights management
		/// (OnExplorerItemClick opens them by these keys).
		/// </summary>
		private void AddNavigationGroups()
		{
			ExplorerBarView.Groups.Add(ModuleConstants.NavigationGroup_Application, "Application")
				.Items.Add(ModuleConstants.NavigationGroupItem_Configuration, "Configuration");
			ExplorerBarView.Groups.Add(ModuleConstants.NavigationGroup_Administration, "Administration")
				.Items.Add(ModuleConstants.NavigationGroupItem_RightsManagement, "Rights management");
		}
	}
}
