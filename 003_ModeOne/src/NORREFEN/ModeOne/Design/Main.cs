/*
 * Part of the main form: it applies the loaded ModeOne configuration to the window (navigation
 * bar, docking, icon, images, title) and answers the IModeOneMain calls that plug-ins make.
 * Connection settings are read from ModeOneConfiguration on request, and each right is reported
 * through the DataExchange event. Explorer bar clicks are matched by group key and then item key,
 * case-insensitively in the current culture, to open the configuration editor or rights
 * management.
 */
using System;
using System.Drawing;
using System.Security;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDock;

using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Data.RightsManagement;
using NORREFEN.ModeOne.Design.Language;
using NORREFEN.ModeOne.Design.Properties;
using NORREFEN.Helper;

namespace NORREFEN.ModeOne.Design
{
	public partial class Main : Form, IModeOneMain
	{

		/// <summary>
		/// Each of these five properties converts its byte field into a SecureString on first read
		/// and caches it in the matching field, so later reads return the same instance without
		/// converting again.
		/// </summary>
		private SecureString DatabaseServerSecret { get { return serverSecret != null ? serverSecret : (serverSecret = CryptoMaterial.BytesToSecureString(serverData, true)); } }
		private SecureString DatabaseCatalogSecret { get { return catalogSecret != null ? catalogSecret : (catalogSecret = CryptoMaterial.BytesToSecureString(catalogData, true)); } }
		private SecureString UserNameSecret { get { return userNameSecret != null ? userNameSecret : (userNameSecret = CryptoMaterial.BytesToSecureString(userNameData, true)); } }
		private SecureString PasswordSecret { get { return passwordSecret != null ? passwordSecret : (passwordSecret = CryptoMaterial.BytesToSecureString(passwordData, true)); } }
		private SecureString AuthSecret { get { return authSecret != null ? authSecret : (authSecret = CryptoMaterial.BytesToSecureString(authData, true)); } }

		/// <summary>
		/// Resets and styles the shell from settings and configuration, and only then makes the
		/// toolbars and dock manager visible.
		/// </summary>
		private void ApplyConfiguration()
		{
			// Keeps only the first navigation group, so groups added by an earlier run of this
			// method are removed and not duplicated.
			while (ExplorerBarView.Groups.Count > 1)
			{
				ExplorerBarView.Groups.RemoveAt(1);
			}

			ExplorerBarView.Width = Properties.Settings.Default.ExplorerBarWidthPinned;

			// The dock sizing below indexes DockAreas[0] and ControlPanes[0], so it runs only when
			// at least one pane is docked.
			bool showExplorerBarAndViews = dockManager.ControlPanes.Count > 0;
			if (showExplorerBarAndViews)
			{
				// Set the explorer bar width to the last known width.
				dockManager.DockAreas[0].Size = new Size(Properties.Settings.Default.ExplorerBarWidthPinned, dockManager.DockAreas[0].Size.Height);

				// The flyout size is the width used while the pane is unpinned, stored apart from
				// the pinned width.
				dockManager.ControlPanes[0].FlyoutSize = new Size(Properties.Settings.Default.ExplorerBarWidthUnpinned, dockManager.ControlPanes[0].FlyoutSize.Height);

				if (!Settings.Default.ExplorerBarPinned)
				{
					dockManager.ControlPanes[0].Unpin();
				}
			}
			ExplorerBar.Enabled = false;

			// The icon is cleared first, so a missing BaseIcon hides the icon instead of keeping
			// the previous one.
			Icon = null;
			if (ModeOneConfiguration.BaseIcon != null)
			{
				Icon = ModeOneConfiguration.BaseIcon;
			}
			else
			{
				ShowIcon = false;
			}
			if (ModeOneConfiguration.BaseImage != null)
			{
				logoPictureBox.Image = ModeOneConfiguration.BaseImage;
			}
			if (ModeOneConfiguration.BackgroundImage != null)
			{
				BackgroundImage = ModeOneConfiguration.BackgroundImage;
			}

			// With both parts set, the caption joins them with a space, e.g. "Title" and "Sub"
			// give "Title Sub"; with only one set, the later checks replace the label text with
			// that one.
			if (!string.IsNullOrEmpty(ModeOneConfiguration.Title) && !string.IsNullOrEmpty(ModeOneConfiguration.SubTitle))
			{
				Text = ModeOneConfiguration.Title + " " + ModeOneConfiguration.SubTitle;
			}
			else
			{
				Text = titleLabel.Text;
				if (string.IsNullOrEmpty(ModeOneConfiguration.Title))
				{
					Text = ModeOneConfiguration.SubTitle;
				}
				if (string.IsNullOrEmpty(ModeOneConfiguration.SubTitle))
				{
					Text = ModeOneConfiguration.Title;
				}
			}
			titleLabel.Text = ModeOneConfiguration.Title;
			subTitleLabel.Text = ModeOneConfiguration.SubTitle;

			toolbarsManager.Visible = true;
			dockManager.Visible = true;

			// Processes pending window messages so the newly shown toolbars and panes paint before
			// the caller continues.
			Application.DoEvents();
		}

		#region Interace IModeOneMain

		/// <summary>
		/// Maps each known parameter to its configuration value; any parameter not listed returns
		/// null.
		/// </summary>
		public object GetConfigurationParameter(ConfigurationParameter parameter)
		{
			ConfigurationParameter storedParameter;
			object returnValue = null;
			switch ((storedParameter = parameter))
			{
				case ConfigurationParameter.DatabaseServer: returnValue = ModeOneConfiguration.DatabaseServer; break;
				case ConfigurationParameter.DatabaseCatalog: returnValue = ModeOneConfiguration.DatabaseCatalog; break;
				case ConfigurationParameter.DatabaseUserName: returnValue = ModeOneConfiguration.DatabaseUserName; break;
				case ConfigurationParameter.DatabasePassword: returnValue = ModeOneConfiguration.DatabasePassword; break;
				case ConfigurationParameter.SqlServerAuthentication: returnValue = ModeOneConfiguration.UseSqlServerAuthentication; break;
			}
			return returnValue;
		}

		/// <summary>
		/// Checks every argument before touching the registry; an empty extension array throws
		/// ArgumentException rather than ArgumentNullException.
		/// </summary>
		public void AssociateFileExtension(string progId, string progDescription, string iconPath, int iconIndex, params string[] extensions)
		{
			if (string.IsNullOrEmpty(progId))
			{
				throw new ArgumentNullException(Lang.ArgumentException_ValueIsNull);
			}
			if (string.IsNullOrEmpty(progDescription))
			{
				throw new ArgumentNullException(Lang.ArgumentException_ValueIsNull);
			}
			if (string.IsNullOrEmpty(iconPath))
			{
				throw new ArgumentNullException(Lang.ArgumentException_ValueIsNull);
			}
			if (extensions == null)
			{
				throw new ArgumentNullException(Lang.ArgumentException_ValueIsNull);
			}
			if (extensions.Length == 0)
			{
				throw new ArgumentException(String.Format(Lang.ArgumentException_LengthNull, Lang.Variable_Extensions));
			}
			try
			{
				// The current executable is always registered as the handler, whatever the caller
				// passes.
				WindowsRegistry.AssociateFileExtension(progId, progDescription, Application.ExecutablePath, iconPath, iconIndex, extensions);
			}
			catch
			{
				// Don't handle the exception! The user may not have administrator rights.
			}
		}

		#region ReportRights

		/// <summary>
		/// Raises DataExchange once per Rights enum value, in enum order, with a payload "ARG-" +
		/// the right string with "Right_" removed + "~" + its description.
		/// </summary>
		private void ReportRights()
		{
			foreach (Rights right in Enum.GetValues(typeof(Rights)))
			{
				this.DataExchange(this, new ModeOneDataEventArgs("ARG-" + Information.MakeRightString(right).Replace("Right_", "") + "~" + Information.GetRightDescription(right)));
			}
		}

		#endregion ReportRights

		#endregion Interace IModeOneMain

		#region Event handlers

		/// <summary>
		/// The wait cursor is reset in finally, so an exception from an opened editor cannot leave
		/// it showing.
		/// </summary>
		private void OnExplorerItemClick(object sender, ItemEventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				bool bApplication = String.Compare(e.Item.Group.Key, ModuleConstants.NavigationGroup_Application, StringComparison.CurrentCultureIgnoreCase) == 0;

				if (bApplication)
				{
					// Within the application group, only the configuration item has an action;
					// other item keys do nothing.
					if (String.Compare(e.Item.Key, ModuleConstants.NavigationGroupItem_Configuration, StringComparison.CurrentCultureIgnoreCase) == 0)
					{
						ShowConfigurationEditor();
					}
				}
				else if (String.Compare(e.Item.Group.Key, ModuleConstants.NavigationGroup_Administration, StringComparison.CurrentCultureIgnoreCase) == 0)
				{
					// Within the administration group, only the rights management item has an
					// action.
					bool bRights = String.Compare(e.Item.Key, ModuleConstants.NavigationGroupItem_RightsManagement, StringComparison.CurrentCultureIgnoreCase) == 0;

					if (bRights)
					{
						ShowRightsManagement();
					}
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion Event handlers

	} // End of class Main

} // End of namespace NORREFEN.ModeOne.Design
