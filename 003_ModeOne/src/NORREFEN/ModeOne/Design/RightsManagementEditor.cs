/*
 * Shows user accounts and user roles together in one filterable grid, and lets the current user
 * add, edit, delete, import, export and save them, with each action checked against that user's
 * rights. The constructor loads both collections from the database or from file, depending on
 * ModeOneConfiguration.UseDatabase. Load then binds the grid to the merged table from
 * TransferRightView and enables the ribbon tools by right. Tool clicks, double clicks and keys
 * route into the action methods, which share the users and userRoles instances with the editor
 * dialogs by ref and rebuild the grid source afterwards. A pending-change check enables Save and
 * asks before closing discards changes.
 */
namespace NORREFEN.ModeOne.Design {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinToolbars;

	using NORREFEN.Helper.GUI;
	using NORREFEN.ModeOne.Data;

	public class RightsManagementEditor : System.Windows.Forms.Form
	{
		private System.EventHandler<ModeOneDataEventArgs>		dataExchangeHandler			= null;

		/// <summary>
		/// Passed by ref to UserEditForm and UserRoleEditorForm, so those dialogs work on the same
		/// collection the grid rows are built from. TransferRightView reads it again after every
		/// change.
		/// </summary>
		private ModeOneUsers									users						= new ModeOneUsers();
		/// <summary>
		/// Shared the same way as users; every rebuild of the grid appends its rows after the
		/// account rows.
		/// </summary>
		private ModeOneUserRoles								userRoles					= new ModeOneUserRoles();

		private IContainer										components					= null;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea bottomDockArea;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea leftDockArea;
		/// <summary>
		/// Used only by Import, which resets its Filter before each ShowDialog.
		/// </summary>
		private OpenFileDialog									openFileDialog				= null;
		private UltraGrid										dataGrid;
		private UltraToolbarsDockArea							rightDockArea;
		private UltraToolbarsDockArea							topDockArea;
		private UltraToolbarsManager							toolbarsManager;

		/// <summary>
		/// Rights are tested by passing a Rights value through Information.MakeRightString to
		/// CurrentUser.HasRight; the same pattern guards every action in this form. If the open
		/// right is missing, the constructor returns before InitializeComponent, so no controls are
		/// created.
		/// </summary>
		public RightsManagementEditor(EventHandler<ModeOneDataEventArgs> dataExchange) {
			if (!CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.OpenRightsManagementEditor))) {
				CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
				Close();
				return;
			}
			// Controls must exist before loading, because a failed load calls Close on this form.
			InitializeComponent();
			// After a failed load, Close is requested but the constructor keeps going, so the role
			// load and the handler assignment below still run.
			if (!ModeOneConfiguration.UseDatabase) {
				try { users.LoadUsersFromFile(); }
				catch (System.Exception e) {
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorGetFromFile, e.Message, false, true);
					Close(); }
			}
			else {
				try { users.LoadUsers(); }
				catch (System.Exception e) {
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorGetFromDatabase, e.Message, false, true);
					Close(); }
			}
			// Roles follow the same UseDatabase switch as users, with the branches in the opposite
			// order: the database comes first here.
			if (ModeOneConfiguration.UseDatabase) {
				try { userRoles.RefreshRolesFromDatabase(); }
				catch (System.Exception e) {
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorGetFromDatabase, e.Message, false, true);
					Close(); }
			}
			else {
				try { userRoles.RefreshRolesFromFile(); }
				catch (System.Exception e) { 
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorGetFromFile, e.Message, false, true);
					Close(); }
			}
			// Stored last, so it is assigned only when the rights check at the top passed.
			dataExchangeHandler = dataExchange;
		} // RightsManagementEditor

		/// <summary>
		/// Asks before unsaved changes are lost. Answering No or Cancel keeps the form open. Any
		/// other answer lets it close without saving. SaveAndClose and AcceptAndClose also end up
		/// here through Close.
		/// </summary>
		private void EventHandler_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
			if (this.users != null && this.userRoles != null) {
				// This is the same pending-change condition that enables the Save tool after tool
				// clicks, double clicks and Enter.
				if (this.users.CheckRoleRights() || this.userRoles.HasPendingChanges()) {
					System.Windows.Forms.DialogResult theDialogResult = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, NORREFEN.ModeOne.Design.Language.Lang.QuestionDiscard_Text, System.String.Empty, false, false);
					if (theDialogResult == DialogResult.No || theDialogResult == DialogResult.Cancel)
						e.Cancel = true;
				}
			} // if
		} // EventHandler_FormClosing

		/// <summary>
		/// Runs once, after construction. It binds the merged view, preselects the first row and
		/// sets which tools are available.
		/// </summary>
		private void EventHandler_Load(object sender, System.EventArgs e) {
			if (this.users != null && this.userRoles != null)
				this.dataGrid.DataSource = this.TransferRightView();
			// With an empty view nothing is selected, and the Delete and Edit tools keep their
			// designer state.
			if (this.dataGrid.Rows.Count > 0)
				this.dataGrid.Rows[0].Selected = true;
			// Export and Import need database mode as well as their right. In file mode both stay
			// disabled even for a user who holds the rights.
			if (!ModeOneConfiguration.UseDatabase || !CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.ExportRightsStructure)))
				this.toolbarsManager.Tools["Export"].SharedProps.Enabled = false;
			if (!ModeOneConfiguration.UseDatabase || !CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.ImportRightsStructure)))
				this.toolbarsManager.Tools["Import"].SharedProps.Enabled = false;
			// The super-user right is identified by the category "Rights" and the name of
			// Rights.Super. The same check is repeated in DeleteSuperUser and in
			// AfterSelectChange.
			ModeOneRight theSuperUserRight = new ModeOneRight("Rights", Rights.Super.ToString());
			ModeOneUser theSuperUser = null;
			// Every matching row overwrites theSuperUser, so if several accounts hold the right,
			// the last one found is kept.
			foreach (System.Data.DataRow theRow in this.users.ToDataTable().Rows) {
				if (theRow[Language.Lang.ColumnView_HiddenColumnName_RoleObject].GetType() == typeof(ModeOneUser)) {
					if (((ModeOneUser) theRow[Language.Lang.ColumnView_HiddenColumnName_RoleObject]).ContainsRight(theSuperUserRight, (ModeOneUserRoles) null, false))
						theSuperUser = (ModeOneUser) theRow[Language.Lang.ColumnView_HiddenColumnName_UserObject];
				} // if
			} // foreach
			// The DeleteSuperUser tool stays visible only when such an account exists and the
			// current user holds Super.
			if (theSuperUser == null || !CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.Super))) {
				this.toolbarsManager.Tools["DeleteSuperUser"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["DeleteSuperUser"].SharedProps.Visible = false;
			} // if
		} // EventHandler_Load

		/// <summary>
		/// The hit test turns the mouse point into the grid element under it and looks up the
		/// enclosing cell, or null. Only the right button is handled.
		/// </summary>
		private void EventHandler_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			System.Drawing.Point p = new Point(e.X, e.Y);
			UltraGridCell theCell = ((UltraGrid) sender).DisplayLayout.UIElement.ElementFromPoint(p).GetContext(typeof(UltraGridCell)) as UltraGridCell;
			if (e.Button == MouseButtons.Right) {
				// Right-clicking a cell selects its row and makes it active. Right-clicking empty
				// space clears the selection, which disables Delete and Edit through
				// AfterSelectChange.
				if (theCell != null) {
					theCell.Row.Selected = true;
					this.dataGrid.ActiveRow = theCell.Row;
				}
				else
					this.dataGrid.Selected.Rows.Clear();
			}
		} // EventHandler_MouseDown

		/// <summary>
		/// Refits the Description column to the grid's new width.
		/// </summary>
		private void EventHandler_dataGrid_Resize(object sender, System.EventArgs e) {
			NORREFEN.Helper.Infragistics.UltraWinGridHelper.ResizeGluedColumn(ref this.dataGrid, "Description");
		} // EventHandler_dataGrid_Resize

		/// <summary>
		/// Tools placed in the ribbon groups are instances looked up by key. Their images, captions
		/// and enabled state come from the tools with the same key in toolbarsManager.Tools, which
		/// is what the Tools["..."] lookups in the handlers change. Save starts disabled and is
		/// enabled only by the pending-change checks.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RightsManagementEditor));
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("Common5");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Main");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddUserAccount");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddUserRole");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSuperUser");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("Close");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAndClose");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AcceptAndClose");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import");
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export");
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddUserAccount");
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddUserRole");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SaveAndClose");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AcceptAndClose");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSuperUser");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Save");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.dataGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.topDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.leftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.rightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.bottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGrid
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			appearance1.BorderColor = System.Drawing.Color.White;
			appearance1.ForeColor = System.Drawing.Color.Black;
			resources.ApplyResources(appearance1, "MainFrame.ForeColor");
			this.dataGrid.DisplayLayout.Appearance = appearance1;
			this.dataGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.dataGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.dataGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.dataGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.dataGrid.DisplayLayout.MaxRowScrollRegions = 1;
			this.dataGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.dataGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.dataGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.dataGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.dataGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
			this.dataGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.dataGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.dataGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.dataGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.dataGrid.DisplayLayout.Override.CellPadding = 0;
			this.dataGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
			appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.dataGrid.DisplayLayout.Override.FilterRowAppearance = appearance2;
			this.dataGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			this.dataGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.dataGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(249)))), ((int)(((byte)(170)))));
			this.dataGrid.DisplayLayout.Override.RowAlternateAppearance = appearance3;
			this.dataGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.dataGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
			appearance4.BackColor = System.Drawing.Color.Orange;
			appearance4.ForeColor = System.Drawing.Color.Black;
			this.dataGrid.DisplayLayout.Override.SelectedRowAppearance = appearance4;
			this.dataGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.dataGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.dataGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			resources.ApplyResources(this.dataGrid, "ultra_gridAccounts");
			this.dataGrid.Name = "ultra_gridAccounts";
			this.dataGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.dataGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.EventHandler_dataGrid_InitializeLayout);
			this.dataGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.EventHandler_dataGrid_AfterSelectChange);
			this.dataGrid.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.EventHandler_dataGrid_DoubleClickRow);
			this.dataGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.EventHandler_dataGrid_InitializeRow);
			this.dataGrid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.EventHandler_dataGrid_AfterColPosChanged);
			this.dataGrid.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.EventHandler_dataGrid_AfterRowFilterChanged);
			this.dataGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.EventHandler_MouseDown);
			this.dataGrid.Resize += new System.EventHandler(this.EventHandler_dataGrid_Resize);
			this.dataGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EventHandler_dataGrid_KeyDown);
			this.dataGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EventHandler_dataGrid_KeyPress);
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.toolbarsManager.Office2007UICompatibility = false;
			resources.ApplyResources(ribbonTab1, "ribbonTab1");
			buttonTool1.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Normal;
			buttonTool1.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool2.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool3.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool4.InstanceProps.IsFirstInGroup = true;
			buttonTool4.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool5.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool6.InstanceProps.IsFirstInGroup = true;
			buttonTool6.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool8.InstanceProps.IsFirstInGroup = true;
			buttonTool8.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4,
			buttonTool5,
			buttonTool6,
			buttonTool7,
			buttonTool8});
			resources.ApplyResources(ribbonGroup1, "ribbonGroup1");
			buttonTool9.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool10.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool9,
			buttonTool10});
			resources.ApplyResources(ribbonGroup2, "ribbonGroup2");
			ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
			ribbonGroup1,
			ribbonGroup2});
			this.toolbarsManager.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
			ribbonTab1});
			this.toolbarsManager.Ribbon.Visible = true;
			this.toolbarsManager.ShowFullMenusDelay = 500;
			appearance5.Image = NORREFEN.ModeOne.Design.Properties.Resources.import;
			buttonTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance5;
			resources.ApplyResources(buttonTool11.SharedPropsInternal, "buttonTool11.SharedPropsInternal");
			buttonTool11.ForceApplyResources = "";
			appearance6.Image = NORREFEN.ModeOne.Design.Properties.Resources.export;
			buttonTool12.SharedPropsInternal.AppearancesLarge.Appearance = appearance6;
			resources.ApplyResources(buttonTool12.SharedPropsInternal, "buttonTool12.SharedPropsInternal");
			buttonTool12.ForceApplyResources = "";
			appearance7.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_add;
			buttonTool13.SharedPropsInternal.AppearancesLarge.Appearance = appearance7;
			resources.ApplyResources(buttonTool13.SharedPropsInternal, "buttonTool13.SharedPropsInternal");
			buttonTool13.ForceApplyResources = "";
			appearance8.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople2_add;
			buttonTool14.SharedPropsInternal.AppearancesLarge.Appearance = appearance8;
			resources.ApplyResources(buttonTool14.SharedPropsInternal, "buttonTool14.SharedPropsInternal");
			buttonTool14.ForceApplyResources = "";
			appearance9.Image = NORREFEN.ModeOne.Design.Properties.Resources.floppy_disk;
			buttonTool15.SharedPropsInternal.AppearancesLarge.Appearance = appearance9;
			resources.ApplyResources(buttonTool15.SharedPropsInternal, "buttonTool15.SharedPropsInternal");
			buttonTool15.ForceApplyResources = "";
			appearance10.Image = NORREFEN.ModeOne.Design.Properties.Resources.floppy_disk;
			buttonTool16.SharedPropsInternal.AppearancesLarge.Appearance = appearance10;
			resources.ApplyResources(buttonTool16.SharedPropsInternal, "buttonTool16.SharedPropsInternal");
			buttonTool16.ForceApplyResources = "";
			appearance11.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople2_delete;
			buttonTool17.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
			resources.ApplyResources(buttonTool17.SharedPropsInternal, "buttonTool17.SharedPropsInternal");
			buttonTool17.ForceApplyResources = "";
			appearance12.Image = NORREFEN.ModeOne.Design.Properties.Resources.security_agent_delete;
			buttonTool18.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
			resources.ApplyResources(buttonTool18.SharedPropsInternal, "buttonTool18.SharedPropsInternal");
			buttonTool18.ForceApplyResources = "";
			appearance13.Image = NORREFEN.ModeOne.Design.Properties.Resources.gear;
			buttonTool19.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
			resources.ApplyResources(buttonTool19.SharedPropsInternal, "buttonTool19.SharedPropsInternal");
			buttonTool19.ForceApplyResources = "";
			appearance14.Image = NORREFEN.ModeOne.Design.Properties.Resources.floppy_disk_delete;
			buttonTool20.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
			buttonTool20.SharedPropsInternal.Enabled = false;
			resources.ApplyResources(buttonTool20.SharedPropsInternal, "buttonTool20.SharedPropsInternal");
			buttonTool20.ForceApplyResources = "";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool11,
			buttonTool12,
			buttonTool13,
			buttonTool14,
			buttonTool15,
			buttonTool16,
			buttonTool17,
			buttonTool18,
			buttonTool19,
			buttonTool20});
			this.toolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.EventHandler_toolbarsManager_ToolClick);
			// 
			// rightDockArea
			// 
			this.rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.rightDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.rightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this.rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.rightDockArea, "ultraToolbarsDockArea_Right");
			this.rightDockArea.Name = "ultraToolbarsDockArea_Right";
			this.rightDockArea.ToolbarsManager = this.toolbarsManager;
			// 
			// bottomDockArea
			// 
			this.bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.bottomDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.bottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this.bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			this.bottomDockArea.InitialResizeAreaExtent = 8;
			resources.ApplyResources(this.bottomDockArea, "ultraToolbarsDockArea_Bottom");
			this.bottomDockArea.Name = "ultraToolbarsDockArea_Bottom";
			this.bottomDockArea.ToolbarsManager = this.toolbarsManager;
			// 
			// leftDockArea
			// 
			this.leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.leftDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.leftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this.leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			this.leftDockArea.InitialResizeAreaExtent = 8;
			resources.ApplyResources(this.leftDockArea, "ultraToolbarsDockArea_Left");
			this.leftDockArea.Name = "ultraToolbarsDockArea_Left";
			this.leftDockArea.ToolbarsManager = this.toolbarsManager;
			// 
			// topDockArea
			// 
			this.topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.topDockArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.topDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this.topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
			this.topDockArea.InitialResizeAreaExtent = 8;
			resources.ApplyResources(this.topDockArea, "ultraToolbarsDockArea_Top");
			this.topDockArea.Name = "ultraToolbarsDockArea_Top";
			this.topDockArea.ToolbarsManager = this.toolbarsManager;
			// 
			// RightsManagementEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.dataGrid);
			this.Controls.Add(this.rightDockArea);
			this.Controls.Add(this.bottomDockArea);
			this.Controls.Add(this.leftDockArea);
			this.Controls.Add(this.topDockArea);
			this.Name = "RightsManagementEditor";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EventHandler_FormClosing);
			this.Load += new System.EventHandler(this.EventHandler_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);

		} // InitializeComponent

		/// <summary>
		/// After a column is dragged, Name is the column refitted, not Description.
		/// </summary>
		private void EventHandler_dataGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e) {
			NORREFEN.Helper.Infragistics.UltraWinGridHelper.ResizeGluedColumn(ref this.dataGrid, "Name");
		} // EventHandler_dataGrid_AfterColPosChanged

		/// <summary>
		/// Reuses the resize handler so Description is refitted after filtering changes the visible
		/// rows.
		/// </summary>
		private void EventHandler_dataGrid_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e) {
			this.EventHandler_dataGrid_Resize(sender, new System.EventArgs());
		} // EventHandler_dataGrid_AfterRowFilterChanged

		/// <summary>
		/// Double click opens the editor first and only then rechecks for pending changes, so edits
		/// made in the dialog enable Save right away.
		/// </summary>
		private void EventHandler_dataGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e) {
			this.Edit();
			if (this.users.CheckRoleRights() || this.userRoles.HasPendingChanges())
				this.toolbarsManager.Tools["Save"].SharedProps.Enabled = true; } // EventHandler_dataGrid_DoubleClickRow

		/// <summary>
		/// The Delete key goes through the same rights check and confirmation prompt as the Delete
		/// tool.
		/// </summary>
		private void EventHandler_dataGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
				this.Delete(); } // EventHandler_dataGrid_KeyDown

		/// <summary>
		/// Enter is character 13. Here the pending-change check runs before the editor opens, so
		/// changes made in that editor enable Save only at a later check.
		/// </summary>
		private void EventHandler_dataGrid_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			if (e.KeyChar == (char) 13) {
				if (this.users.CheckRoleRights() || this.userRoles.HasPendingChanges())
					this.toolbarsManager.Tools["Save"].SharedProps.Enabled = true;
				this.Edit();
			} // if
		} // EventHandler_dataGrid_KeyPress

		/// <summary>
		/// Add tools depend only on rights. Delete and Edit depend on the type of the first
		/// selected row, so with several rows selected the others are ignored.
		/// </summary>
		private void EventHandler_dataGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e) {
			this.toolbarsManager.Tools["AddUserAccount"].SharedProps.Enabled = CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.AddUserAccount));
			this.toolbarsManager.Tools["AddUserRole"].SharedProps.Enabled = CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.AddUserRole));
			// A row counts as an account when the hidden column named by
			// ColumnView_HiddenColumnName_RoleObject holds a ModeOneUser.
			if (this.dataGrid.Selected.Rows.Count > 0 && this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value.GetType() == typeof(ModeOneUser)) {
				this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.DeleteUserAccount));
				this.toolbarsManager.Tools["Edit"].SharedProps.Enabled = CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.OpenUserAccountEditor));
				// In database mode, an account holding the super-user right cannot be deleted from
				// this tool, even by a user who holds DeleteUserAccount.
				if (ModeOneConfiguration.UseDatabase) {
					ModeOneRight theSuperUserRight = new ModeOneRight("Rights", Rights.Super.ToString());
					ModeOneUser theUser = (ModeOneUser) this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value;
					if (theUser.ContainsRight(theSuperUserRight, (ModeOneUserRoles) null, false))
						this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
				} // if
			}
			else if (this.dataGrid.Selected.Rows.Count > 0 && this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject].Value.GetType() == typeof(ModeOneUserRole)) {
				this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.DeleteUserRole));
				this.toolbarsManager.Tools["Edit"].SharedProps.Enabled = CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.OpenUserRoleEditor));
			}
			else {
				this.toolbarsManager.Tools["Delete"].SharedProps.Enabled = false;
				this.toolbarsManager.Tools["Edit"].SharedProps.Enabled = false;
			}
		} // EventHandler_dataGrid_AfterSelectChange

		/// <summary>
		/// Every column is first hidden and disabled. Then only Name, Description and Type are
		/// shown with localized captions. Disabled cells together with RowSelect mean a click
		/// selects the whole row instead of entering edit mode. This overrides the
		/// EditAndSelectText action set in InitializeComponent.
		/// </summary>
		private void EventHandler_dataGrid_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e) {
			foreach (UltraGridColumn theColumn in e.Layout.Bands[0].Columns) {
				theColumn.Hidden = true;
				theColumn.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
				theColumn.CellActivation = Activation.Disabled;
				theColumn.Header.Appearance.TextHAlign = HAlign.Left;
			}
			e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
			e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
			e.Layout.Override.FilterRowSpacingAfter = 3;
			// With ExternalSortSingle the grid only shows the sort indicator on a header click.
			// The rows keep the order of the bound table.
			e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.ExternalSortSingle;
			e.Layout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			e.Layout.Bands[0].Columns["Name"].Hidden = false;
			e.Layout.Bands[0].Columns["Name"].Header.Caption = NORREFEN.ModeOne.Design.Language.Lang.CaptionName;
			e.Layout.Bands[0].Columns["Description"].Hidden = false;
			e.Layout.Bands[0].Columns["Description"].Header.Caption = NORREFEN.ModeOne.Design.Language.Lang.CaptionDescription;
			e.Layout.Bands[0].Columns["Description"].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Descending;
			e.Layout.Bands[0].Columns["Type"].Hidden = false;
			e.Layout.Bands[0].Columns["Type"].Header.Caption = NORREFEN.ModeOne.Design.Language.Lang.CaptionType;
			e.Layout.Bands[0].Columns["Type"].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Descending;
			e.Layout.Bands[0].Columns["Type"].Width = 150;
			e.Layout.Bands[0].Columns[Language.Lang.ColumnView_HiddenColumnName_IconType].Width = 200;
			e.Layout.Bands[0].Columns[Language.Lang.ColumnView_HiddenColumnName_IconType].SortIndicator = Infragistics.Win.UltraWinGrid.SortIndicator.Descending;
			e.Layout.Bands[0].Override.MinRowHeight = 28;
			NORREFEN.Helper.Infragistics.UltraWinGridHelper.ResizeGluedColumn(ref this.dataGrid, "Description");
		} // EventHandler_dataGrid_InitializeLayout

		/// <summary>
		/// Called for each bound row. It hides flagged rows and picks the icon from the Active
		/// state, for accounts and for roles separately.
		/// </summary>
		private void EventHandler_dataGrid_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e) {
			if (e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value.GetType() == typeof(ModeOneUser)) {
				ModeOneUser theUser = (ModeOneUser) e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_UserObject].Value;
				if (theUser == null)
					return;
				// Hiding is how deletions appear before saving; the object stays in its collection
				// until SaveAll runs.
				if (theUser.WasDeleted)
					e.Row.Hidden = true;
				if (theUser.Active)
					e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_IconType].Appearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.user;
				else
					e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_IconType].Appearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_lock;
				// The name must equal the localized anonymous caption exactly, but the logon
				// comparison ignores case. For example, a logon of "anonymous" against that
				// account name "Anonymous" still shows the row; any other logon hides it.
				if (theUser.Name == Language.Lang.ButtonView_General_CAPTION_Anonymous && theUser.Name.ToUpper(System.Globalization.CultureInfo.InvariantCulture) != CurrentUser.LogOnName.ToUpper(System.Globalization.CultureInfo.InvariantCulture))
					e.Row.Hidden = true;
			}
			else if (e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_UserObject].Value.GetType() == typeof(ModeOneUserRole)) {
				ModeOneUserRole theRole = (ModeOneUserRole) e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject].Value;
				if (theRole == null)
					return;
				if (theRole.WasDeleted)
					e.Row.Hidden = true;
				if (theRole.Active)
					e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_IconType].Appearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople2;
				else
					e.Row.Cells[Language.Lang.ColumnView_HiddenColumnName_IconType].Appearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople2_lock;
			}
		} // EventHandler_dataGrid_InitializeRow

		/// <summary>
		/// Keys are lowercased with the invariant culture so the switch matches regardless of
		/// casing. A key not listed does nothing beyond the Save recheck that follows.
		/// </summary>
		private void EventHandler_toolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
			String theLC_Key = e.Tool.Key.ToLowerInvariant();
			switch (theLC_Key) {
			case "import":
				this.Import();
				break;
			case "export":
				this.Export();
				break;
			case "delete":
				this.Delete();
				break;
			case "adduserrole":
				this.AddRole();
				break;
			case "adduseraccount":
				this.AddAccount();
				break;
			case "edit":
				this.Edit();
				break;
			case "deletesuperuser":
				this.DeleteSuperUser();
				break;
			case "save":
				this.Save();
				break;
			case "saveandclose":
				this.SaveAndClose();
				break;
			case "acceptandclose":
				this.AcceptAndClose();
				break;
			} // switch
			// Runs after every tool, so any action that leaves changes pending enables Save.
			if (this.users.CheckRoleRights() || this.userRoles.HasPendingChanges())
				this.toolbarsManager.Tools["Save"].SharedProps.Enabled = true;
		} // EventHandler_toolbarsManager_ToolClick

		/// <summary>
		/// Disposes the components container that owns toolbarsManager.
		/// </summary>
		protected override void Dispose(Boolean disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose(); } // if
			base.Dispose(disposing);
		} // Dispose

		/// <summary>
		/// The new user is added to users and shown only when the dialog returns OK. Cancelling
		/// simply drops it.
		/// </summary>
		private void AddAccount() {
			ModeOneUser theModeOneUser;
			UserEditForm theDialog;
			Boolean theResult;
			if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.AddUserAccount))) {
				theModeOneUser = new ModeOneUser();
				theDialog = new UserEditForm(ref theModeOneUser, ref this.users, ref this.userRoles);
				theDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				// The dialog may already be disposed after its constructor, for example if it
				// closes itself there. In that case it is not shown.
				if (!theDialog.IsDisposed) {
					theDialog.ShowDialog();
					theResult = theDialog.DialogResult == System.Windows.Forms.DialogResult.OK;
					if (theResult) {
						this.users.AddUser(theModeOneUser);
						this.dataGrid.DataSource = this.TransferRightView(); } // if
					// The selection is cleared whether or not a user was added, which disables
					// Delete and Edit.
					this.dataGrid.Selected.Rows.Clear();
				} // if
			} // if
			else
				CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
		} // AddAccount

		/// <summary>
		/// Same flow as AddAccount, except that a failure in AddRole is reported while the grid is
		/// still rebuilt.
		/// </summary>
		private void AddRole() {
			ModeOneUserRole theNewUserRole;
			UserRoleEditorForm theDialog;
			Boolean theResult;
			if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.AddUserRole))) {
				theNewUserRole = new ModeOneUserRole();
				theDialog = new UserRoleEditorForm(ref theNewUserRole, ref this.userRoles, ref this.users);
				theDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				if (theDialog.IsDisposed)
					return;
				theDialog.ShowDialog();
				theResult = theDialog.DialogResult == System.Windows.Forms.DialogResult.OK;
				if (theResult) {
					try {
						this.userRoles.AddRole(theNewUserRole); }
					catch (System.Exception e) {
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorAddNewUserRole, e.Message, false, true); }
					this.dataGrid.DataSource = this.TransferRightView();
				} // if
				this.dataGrid.Selected.Rows.Clear();
			} // if
			else
				CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
		} // AddRole

		/// <summary>
		/// Accepts the in-memory changes of roles and then users without writing to file or
		/// database, and returns OK to the caller.
		/// </summary>
		private void AcceptAndClose() {
			this.userRoles.AcceptRoleChanges();
			this.users.AcceptChanges();
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		} // AcceptAndClose

		/// <summary>
		/// Both delete rights are required, whatever mix of accounts and roles is selected. Nothing
		/// is removed at once: objects are flagged and hidden by InitializeRow.
		/// </summary>
		private void Delete() {
			DialogResult theDialogResult;
			if (this.dataGrid.Selected.Rows.Count > 0) {
				if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.DeleteUserAccount)) && CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.DeleteUserRole))) {
					// One selected row uses the singular question; two or more use the plural one.
					if (this.dataGrid.Selected.Rows.Count == 1)
						theDialogResult = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, NORREFEN.ModeOne.Design.Language.Lang.QuestionDeleteObject, System.String.Empty, false, false);
					else
						theDialogResult = CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, NORREFEN.ModeOne.Design.Language.Lang.QuestionDeleteObjects, System.String.Empty, false, false);
					if (theDialogResult == System.Windows.Forms.DialogResult.Yes) {
						foreach (UltraGridRow theGlueRow in this.dataGrid.Selected.Rows) {
							if (theGlueRow.Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value.GetType() == typeof(ModeOneUser)) {
								ModeOneUser theUser = (ModeOneUser) theGlueRow.Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value;
								if (theUser != null)
									theUser.SetDeleteFlag();
							} // if
							else if (theGlueRow.Cells[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject].Value.GetType() == typeof(ModeOneUserRole)) {
								ModeOneUserRole theRole = ((ModeOneUserRole) theGlueRow.Cells[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject].Value);
								if (theRole != null) {
									System.Data.DataTable theDataSet = this.users.ToDataTable();
									foreach (System.Data.DataRow theDataRow in theDataSet.Rows) {
										if (theDataRow[Language.Lang.ColumnView_HiddenColumnName_UserObject].GetType() == typeof (ModeOneUser)) { 
											ModeOneUser theDataRowUser = ((ModeOneUser) theDataRow[Language.Lang.ColumnView_HiddenColumnName_RoleObject]);
											try {
												theDataRowUser.DeleteRole(theRole); }
											catch { }
										} // if 
									} // foreach
									theRole.SetDeleteFlag();
								} // if
							} // if
						} // foreach
					} // if
					// Rebuilt even when the question was declined; the data then stays unchanged.
					this.dataGrid.DataSource = this.TransferRightView();
				}
				else
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
			} // if
		} // Delete

		/// <summary>
		/// Edits only the first selected row. The dialog works on the selected object itself, and
		/// the grid is rebuilt only when it returns OK.
		/// </summary>
		private void Edit() {
			if (this.dataGrid.Selected.Rows.Count > 0) {
				if (this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value.GetType() == typeof(ModeOneUser)) {
					if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.OpenUserAccountEditor))) {
						ModeOneUser theModeOneUser = (ModeOneUser) this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_RoleObject].Value;
						UserEditForm theDialog = new UserEditForm(ref theModeOneUser, ref this.users, ref this.userRoles);
						theDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
						if (!theDialog.IsDisposed) {
							theDialog.ShowDialog();
							if (theDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
								this.dataGrid.DataSource = this.TransferRightView();
						} // if
					}
					else
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
				} // if
				else if (this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject].Value.GetType() == typeof(ModeOneUserRole)) {
					if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.OpenUserRoleEditor))) {
						ModeOneUserRole theModeOneUserRole = (ModeOneUserRole) this.dataGrid.Selected.Rows[0].Cells[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject].Value;
						UserRoleEditorForm theDialog = new UserRoleEditorForm(ref theModeOneUserRole, ref this.userRoles, ref this.users);
						theDialog.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
						if (!theDialog.IsDisposed) {
							theDialog.ShowDialog();
							if (theDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
								this.dataGrid.DataSource = this.TransferRightView();
						} // if
					}
					else
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
				}
			}
		} // Edit

		/// <summary>
		/// Writes users and then roles to file. A failure on users stops before roles are written,
		/// and the success message appears only after both writes succeed.
		/// </summary>
		private void Export() {
			if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.ExportRightsStructure))) {
				try {
					this.users.SaveUsersToFile(); }
				catch (System.Exception e) {
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorExportRightsStructure, e.Message, false, false);
					return;
				}
				try {
					this.userRoles.SaveRolesToFile(); }
				catch (System.Exception e) {
					CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorExportRightsStructure, e.Message, false, false);
					return;
				}
				CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, NORREFEN.ModeOne.Design.Language.Lang.InformationExportRightsStructure, System.String.Empty, false, false);
			} // if
			else 
				CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
		} // Export

		/// <summary>
		/// Both files are first imported into fresh collections as a trial. Only when both succeed
		/// are they imported again into the live collections, followed by a rebuild of the grid.
		/// </summary>
		private void Import() {
			if (CurrentUser.HasRight(NORREFEN.ModeOne.Data.Information.MakeRightString(Data.Rights.ImportRightsStructure))) {
				this.openFileDialog.Filter = Language.Lang.FilterPattern_RightsStructure;
				// The double negation means the import runs only when the file dialog returns OK.
				if (!(this.openFileDialog.ShowDialog() != DialogResult.OK)) {
					ModeOneUsers theUsers = new ModeOneUsers();
					try {
						theUsers.ImportUsers(this.openFileDialog.FileName); }
					catch (System.Exception e) { 
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorImportRightsStructure, e.Message, false, true);
						return; }
					ModeOneUserRoles theRoles = new ModeOneUserRoles();
					try {
						// The roles file path is the chosen file name with the users section name
						// replaced by the roles section name. If the name lacks that text, the
						// same path is used for both.
						theRoles.ImportRoles(this.openFileDialog.FileName.Replace(NORREFEN.ModeOne.Data.ModeOneUsers.SECTION_USERS_RIGHTS, NORREFEN.ModeOne.Data.ModeOneUserRoles.SECTION_USERS_RIGHTS_ROLES)); }
					catch (System.Exception e) { 
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorImportRightsStructure, e.Message, false, true);
						return; }
					this.users.ImportUsers(this.openFileDialog.FileName);
					CustomMessageBox.Show(WindowType.Information, HeaderImage.Information, NORREFEN.ModeOne.Design.Language.Lang.InformationImportRightsStructure, System.String.Empty, false, false);
					this.userRoles.ImportRoles(this.openFileDialog.FileName.Replace(NORREFEN.ModeOne.Data.ModeOneUsers.SECTION_USERS_RIGHTS, NORREFEN.ModeOne.Data.ModeOneUserRoles.SECTION_USERS_RIGHTS_ROLES));
					this.dataGrid.DataSource = this.TransferRightView();
				} // if
				return;
			} // if
			else
				CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorMissingRight, System.String.Empty, false, false);
		} // Import

		/// <summary>
		/// Uses the same super-user search as Load. There is no right check here: access depends on
		/// Load having hidden and disabled the tool.
		/// </summary>
		private void DeleteSuperUser() {
			ModeOneRight theSuperUserRight = new ModeOneRight("Rights", Rights.Super.ToString());
			ModeOneUser theSuperUser = null;
			foreach (System.Data.DataRow theRow in this.users.ToDataTable().Rows) {
				if (theRow[Language.Lang.ColumnView_HiddenColumnName_RoleObject].GetType() == typeof(ModeOneUser)) {
					if (((ModeOneUser) theRow[Language.Lang.ColumnView_HiddenColumnName_RoleObject]).ContainsRight(theSuperUserRight, (ModeOneUserRoles) null, false))
						theSuperUser = (ModeOneUser) theRow[Language.Lang.ColumnView_HiddenColumnName_UserObject];
				} // if
			} // foreach
			// Disabled before flagging, so a second click cannot repeat the deletion.
			this.toolbarsManager.Tools["DeleteSuperUser"].SharedProps.Enabled = false;
			if (theSuperUser != null)
				theSuperUser.SetDeleteFlag();
			this.dataGrid.DataSource = (Object) this.TransferRightView();
		} // DeleteSuperUser

		/// <summary>
		/// The result of SaveAll is ignored here, because failures are already shown inside it.
		/// </summary>
		private void Save() { 
			this.SaveAll();
		} // Save

		/// <summary>
		/// Closes with OK only when both collections were stored. After a failure the form stays
		/// open with its changes.
		/// </summary>
		private void SaveAndClose() {
			if (this.SaveAll()) {
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			} // if
		} // SaveAndClose

		/// <summary>
		/// Saves users first and then roles. The first failure shows its error and returns false,
		/// so roles are not written when users failed. A null collection is skipped and counts as
		/// success.
		/// </summary>
		private Boolean SaveAll() {
			if (this.users != null) {
				if (ModeOneConfiguration.UseDatabase) {
					try {
						this.users.SaveUsersToDatabase(); }
					catch (System.Exception e) {
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorStoreInDatabase, e.Message, false, true);
						return false; }
				} // if
				else {
					try {
						this.users.SaveUsersToFile(); }
					catch (System.Exception e) {
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorStoreInFile, e.Message, false, true);
						return false; }
				} // else
			} // if
			if (this.userRoles != null) {
				if (ModeOneConfiguration.UseDatabase) {
					try {
						// In database mode roles are written by SaveRoles; file mode uses
						// SaveRolesToFile.
						this.userRoles.SaveRoles(); }
					catch (System.Exception e) {
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorStoreInDatabase, e.Message, false, true);
						return false; }
				} // if
				else {
					try {
						this.userRoles.SaveRolesToFile(); }
					catch (System.Exception e) {
						CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, NORREFEN.ModeOne.Design.Language.Lang.ErrorStoreInFile, e.Message, false, true);
						return false; }
				} // else
			} // if
			return true;
		} // SaveAll

		/// <summary>
		/// Builds the grid source. It starts from the users table and appends one new row per role,
		/// so accounts always come before roles. Each role value is copied to a user-table column
		/// by name; a missing column makes the DataRow indexer throw ArgumentException.
		/// </summary>
		private System.Data.DataTable TransferRightView() {
			System.Data.DataTable theResult = this.users.ToDataTable();
			foreach (System.Data.DataRow theRow in this.userRoles.ToDataTable().Rows) {
				System.Data.DataRow theDataRow = theResult.NewRow();
				// The mapping is: the role table's IconType value goes into UserRoleObject, its
				// UserObject into IconType and its RoleObject into UserObject. Type and
				// Description keep their names, and other columns keep their default values.
				theDataRow[Language.Lang.ColumnView_HiddenColumnName_UserRoleObject] = theRow[Language.Lang.ColumnView_HiddenColumnName_IconType];
				theDataRow["Type"] = theRow["Type"];
				theDataRow["Description"] = theRow["Description"];
				theDataRow[Language.Lang.ColumnView_HiddenColumnName_IconType] = theRow[Language.Lang.ColumnView_HiddenColumnName_UserObject];
				theDataRow[Language.Lang.ColumnView_HiddenColumnName_UserObject] = theRow[Language.Lang.ColumnView_HiddenColumnName_RoleObject];
				theResult.Rows.Add(theDataRow);
			} // foreach
			return theResult;
		} // TransferRightView
	} // RightsManagementEditor
} // ns
