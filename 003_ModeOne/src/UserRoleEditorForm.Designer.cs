using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.Helper.Infragistics;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

internal class UserRoleEditorForm : Form
{
	private ModeOneUserRole _userRole;
	private ModeOneUserRoles _userRoles;
	private ModeOneUsers _users;
	private bool _rightsChanged;
	private bool _membersChanged;
	private PictureBox pictureBoxRole;
	private Label labelNoCaption;
	private Label labelRoleCaption;
	private Label labelNo;
	private Label labelRole;
	private PictureBox pictureBoxInformation;
	private Label labelNameCaption;
	private Label labelDescriptionCaption;
	private PictureBox pictureBoxEmail;
	private Label labelEmailCaption;
	private UltraGrid gridRights;
	private UltraGrid gridMembers;
	private UltraToolbarsManager toolbarsManager;
	private Panel panelMain;
	private UltraToolbarsDockArea _UserRoleEditorForm_Toolbars_Dock_Area_Top;
	private UltraToolbarsDockArea _UserRoleEditorForm_Toolbars_Dock_Area_Bottom;
	private UltraToolbarsDockArea _UserRoleEditorForm_Toolbars_Dock_Area_Left;
	private UltraToolbarsDockArea _UserRoleEditorForm_Toolbars_Dock_Area_Right;
	private UltraTabControl tabControl;
	private UltraTabSharedControlsPage tabSharedControlsPage;
	private UltraTabPageControl tabPageGeneral;
	private UltraGroupBox groupBoxHeader;
	private UltraTabPageControl tabPageRights;
	private UltraTabPageControl tabPageMembers;
	private UltraGroupBox groupBoxEmail;
	private UltraGroupBox groupBoxGeneral;
	private UltraTextEditor textDescription;
	private UltraTextEditor textName;
	private UltraTextEditor textEmail;
	private UltraGroupBox groupBoxRights;
	private UltraGroupBox groupBoxMembers;
	private UltraButton buttonApply;
	private UltraButton buttonCancel;
	private UltraButton buttonOk;
	private IContainer components = null;

	public UserRoleEditorForm(ref ModeOneUserRole userRole, ref ModeOneUserRoles userRoles, ref ModeOneUsers users)
	{
		if (!CurrentUser.HasRight(Information.MakeRightString(Rights.OpenUserRoleEditor)))
		{
			CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, Lang.ErrorMissingRight, string.Empty, false, false);
			Close();
			return;
		}
		InitializeComponent();
		if (userRole == null)
		{
			Close();
			return;
		}
		if (userRoles == null)
		{
			Close();
			return;
		}
		if (users == null)
		{
			Close();
			return;
		}
		_userRole = userRole;
		_userRoles = userRoles;
		_users = users;
		if (!ModeOneConfiguration.UseDatabase)
		{
			groupBoxEmail.Visible = false;
		}
	}

	private void UserRoleEditorForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (!HasChanges())
		{
			return;
		}
		DialogResult result = CustomMessageBox.Show(WindowType.YesNoCancel, HeaderImage.Question, Lang.QuestionDiscard_Text, string.Empty, false, false);
		if (result == DialogResult.No || result == DialogResult.Cancel)
		{
			e.Cancel = true;
		}
	}

	private void UserRoleEditorForm_Load(object sender, EventArgs e)
	{
		LoadRole();
	}

	private void buttonApply_Click(object sender, EventArgs e)
	{
		if (HasChanges())
		{
			SaveRole();
		}
	}

	private void buttonOk_Click(object sender, EventArgs e)
	{
		if (!HasChanges() || SaveRole())
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}

	private void buttonCancel_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void textName_TextChanged(object sender, EventArgs e)
	{
		UpdateButtons();
	}

	private void gridMembers_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref gridMembers, "DESCRIPTION");
	}

	private void gridMembers_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
	{
		gridMembers_Resize(sender, new EventArgs());
	}

	private void gridMembers_CellChange(object sender, CellEventArgs e)
	{
		_membersChanged = true;
		UpdateButtons();
	}

	private void gridMembers_InitializeLayout(object sender, InitializeLayoutEventArgs e)
	{
		foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
		{
			column.Hidden = true;
			column.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
			column.CellActivation = Activation.NoEdit;
			column.Header.Appearance.TextHAlign = HAlign.Left;
		}
		e.Layout.Override.CellClickAction = CellClickAction.RowSelect;

		ColumnsCollection columns = e.Layout.Bands[0].Columns;
		columns["GRANTED"].Hidden = false;
		columns["GRANTED"].CellActivation = Activation.AllowEdit;
		columns["GRANTED"].CellClickAction = CellClickAction.Edit;
		columns["GRANTED"].Header.Caption = Lang.CaptionMember;
		columns["GRANTED"].Width = 30;
		columns["NAME"].Hidden = false;
		columns["NAME"].Header.Caption = Lang.CaptionName;
		columns["NAME"].Width = 150;
		columns["NAME"].CellAppearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.user;
		columns["DESCRIPTION"].Hidden = false;
		columns["DESCRIPTION"].Header.Caption = Lang.CaptionDescription;

		e.Layout.Bands[0].Override.MinRowHeight = 28;
		e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
		e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
		e.Layout.Override.FilterRowSpacingAfter = 3;
		gridMembers_Resize(sender, new EventArgs());
	}

	private void gridMembers_InitializeRow(object sender, InitializeRowEventArgs e)
	{
		if (e.Row.Cells["NAME"].Value.GetType() != typeof(ModeOneUser))
		{
			e.Row.Hidden = true;
			return;
		}
		ModeOneUser user = (ModeOneUser)e.Row.Cells["NAME"].Value;
		ModeOneRight superRight = new ModeOneRight("ModeOne", Rights.Super.ToString());
		if (user.HasRight(superRight, null, false))
		{
			e.Row.Hidden = true;
		}
	}

	private void gridMembers_Resize(object sender, EventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref gridMembers, "DESCRIPTION");
	}

	private void gridRights_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref gridRights, "DESCRIPTION");
	}

	private void gridRights_AfterRowFilterChanged(object sender, AfterRowFilterChangedEventArgs e)
	{
		gridRights_Resize(sender, new EventArgs());
	}

	private void gridRights_CellChange(object sender, CellEventArgs e)
	{
		_rightsChanged = true;
		UpdateButtons();
	}

	private void gridRights_InitializeLayout(object sender, InitializeLayoutEventArgs e)
	{
		foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
		{
			column.Hidden = true;
			column.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
			column.CellActivation = Activation.NoEdit;
			column.Header.Appearance.TextHAlign = HAlign.Left;
		}
		e.Layout.Override.CellClickAction = CellClickAction.RowSelect;

		ColumnsCollection columns = e.Layout.Bands[0].Columns;
		columns["RIGHT"].Hidden = false;
		columns["RIGHT"].Header.Caption = Lang.CaptionRight;
		columns["RIGHT"].Width = 150;
		columns["RIGHT"].CellAppearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.atom;
		columns["SOURCE"].Hidden = false;
		columns["SOURCE"].Header.Caption = Lang.CaptionSource;
		columns["SOURCE"].Width = 100;
		columns["SOURCE"].SortIndicator = SortIndicator.None;
		columns["GRANTED"].Hidden = false;
		columns["GRANTED"].CellClickAction = CellClickAction.Edit;
		columns["GRANTED"].CellActivation = Activation.AllowEdit;
		columns["GRANTED"].Header.Caption = Lang.CaptionGranded;
		columns["GRANTED"].Width = 30;
		columns["DESCRIPTION"].Hidden = false;
		columns["DESCRIPTION"].Header.Caption = Lang.CaptionDescription;

		e.Layout.Bands[0].Override.MinRowHeight = 28;
		e.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
		e.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
		e.Layout.Override.FilterRowSpacingAfter = 3;
		gridRights_Resize(sender, new EventArgs());
	}

	private void gridRights_Resize(object sender, EventArgs e)
	{
		UltraWinGridHelper.ResizeGluedColumn(ref gridRights, "DESCRIPTION");
	}

	private bool HasChanges()
	{
		return _rightsChanged
			|| _userRole.Name != textName.Text
			|| _userRole.Email != textEmail.Text
			|| _userRole.Description != textDescription.Text
			|| _membersChanged;
	}

	private bool SaveRole()
	{
		bool nameChanged = _userRole.Name != textName.Text;
		if (nameChanged && _userRoles.RoleNameExists(textName.Text))
		{
			CustomMessageBox.Show(WindowType.Ok, HeaderImage.Error, Lang.ErrorUserRoleAlreadyExists, string.Empty, false, false);
			return false;
		}

		_userRole.Active = true;
		_userRole.Name = textName.Text;
		bool canSetRights = CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights));
		_userRole.Email = textEmail.Text;
		_userRole.Description = textDescription.Text;
		if (!canSetRights)
		{
			return true;
		}

		if (RightsLedger.Count > 0)
		{
			foreach (DataRow row in ((DataTable)gridRights.DataSource).Rows)
			{
				try
				{
					bool granted = Convert.ToBoolean(row["GRANTED"]);
					if (granted)
					{
						_userRole.AddRight((ModeOneRight)row[0]);
					}
					else
					{
						_userRole.RemoveRight((ModeOneRight)row[0]);
					}
				}
				catch
				{
				}
			}
		}
		_rightsChanged = false;

		if (gridMembers.DataSource != null)
		{
			foreach (DataRow row in ((DataTable)gridMembers.DataSource).Rows)
			{
				if (row["NAME"].GetType() != typeof(ModeOneUser))
				{
					continue;
				}
				ModeOneUser user = (ModeOneUser)row["NAME"];
				try
				{
					bool member = Convert.ToBoolean(row["GRANTED"]);
					if (member)
					{
						user.AddRole(_userRole);
					}
					else
					{
						user.RemoveRole(_userRole);
					}
				}
				catch
				{
				}
			}
		}
		_membersChanged = false;
		return true;
	}

	private void LoadRole()
	{
		labelNo.Text = _userRole.No.ToString();
		labelRole.Text = _userRole.ToString();
		textName.Text = _userRole.Name;
		textDescription.Text = _userRole.Description;
		textEmail.Text = _userRole.Email;

		if (CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
		{
			gridRights.DataSource = RightsLedger.BuildRightsTable();
			foreach (DataRow row in ((DataTable)gridRights.DataSource).Rows)
			{
				try
				{
					if (_userRole.ContainsRight((ModeOneRight)row["RIGHT"]))
					{
						row["GRANTED"] = true;
					}
				}
				catch
				{
				}
			}
		}
		else
		{
			tabControl.Tabs.Remove(tabPageRights.Tab);
		}

		DataTable usersTable = _users.BuildUsersTable();
		foreach (DataRow row in usersTable.Rows)
		{
			if (row["NAME"].GetType() != typeof(ModeOneUser))
			{
				continue;
			}
			ModeOneUser user = (ModeOneUser)row["NAME"];
			if (user.IsInRole(_userRole))
			{
				row["GRANTED"] = true;
			}
		}
		gridMembers.DataSource = usersTable;

		if (!CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserRole)))
		{
			if (!CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserRole)))
			{
				DisableEditing();
			}
		}
		else if (_userRole.No > 0 && !CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserRole)))
		{
			DisableEditing();
		}
	}

	private void UpdateButtons()
	{
		bool hasName = textName.Enabled && !string.IsNullOrEmpty(textName.Text);
		buttonApply.Enabled = hasName;
		buttonOk.Enabled = hasName;
	}

	private void DisableEditing()
	{
		buttonApply.Enabled = false;
		textDescription.Enabled = false;
		textName.Enabled = false;
		buttonOk.Enabled = false;
		textEmail.Enabled = false;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(UserRoleEditorForm));
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		UltraTab ultraTab1 = new UltraTab();
		UltraTab ultraTab2 = new UltraTab();
		UltraTab ultraTab3 = new UltraTab();
		tabPageGeneral = new UltraTabPageControl();
		pictureBoxInformation = new PictureBox();
		labelDescriptionCaption = new Label();
		labelNameCaption = new Label();
		groupBoxHeader = new UltraGroupBox();
		labelNoCaption = new Label();
		labelRole = new Label();
		labelNo = new Label();
		tabPageRights = new UltraTabPageControl();
		labelEmailCaption = new Label();
		pictureBoxEmail = new PictureBox();
		groupBoxGeneral = new UltraGroupBox();
		pictureBoxRole = new PictureBox();
		labelRoleCaption = new Label();
		textEmail = new UltraTextEditor();
		textName = new UltraTextEditor();
		textDescription = new UltraTextEditor();
		groupBoxEmail = new UltraGroupBox();
		groupBoxRights = new UltraGroupBox();
		gridRights = new UltraGrid();
		tabPageMembers = new UltraTabPageControl();
		groupBoxMembers = new UltraGroupBox();
		gridMembers = new UltraGrid();
		panelMain = new Panel();
		buttonApply = new UltraButton();
		buttonCancel = new UltraButton();
		buttonOk = new UltraButton();
		tabControl = new UltraTabControl();
		tabSharedControlsPage = new UltraTabSharedControlsPage();
		toolbarsManager = new UltraToolbarsManager(components);
		_UserRoleEditorForm_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
		_UserRoleEditorForm_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
		_UserRoleEditorForm_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
		tabPageGeneral.SuspendLayout();
		groupBoxHeader.SuspendLayout();
		((ISupportInitialize)groupBoxHeader).BeginInit();
		((ISupportInitialize)pictureBoxInformation).BeginInit();
		((ISupportInitialize)pictureBoxRole).BeginInit();
		tabPageRights.SuspendLayout();
		groupBoxRights.SuspendLayout();
		((ISupportInitialize)groupBoxRights).BeginInit();
		((ISupportInitialize)gridRights).BeginInit();
		tabPageMembers.SuspendLayout();
		((ISupportInitialize)groupBoxMembers).BeginInit();
		groupBoxMembers.SuspendLayout();
		((ISupportInitialize)gridMembers).BeginInit();
		panelMain.SuspendLayout();
		((ISupportInitialize)tabControl).BeginInit();
		tabControl.SuspendLayout();
		((ISupportInitialize)toolbarsManager).BeginInit();
		SuspendLayout();
		((ISupportInitialize)groupBoxGeneral).BeginInit();
		groupBoxGeneral.SuspendLayout();
		((ISupportInitialize)textDescription).BeginInit();
		((ISupportInitialize)textName).BeginInit();
		((ISupportInitialize)groupBoxEmail).BeginInit();
		groupBoxEmail.SuspendLayout();
		((ISupportInitialize)textEmail).BeginInit();
		((ISupportInitialize)pictureBoxEmail).BeginInit();
		// 
		// tabPageGeneral
		// 
		tabPageGeneral.Controls.Add(groupBoxEmail);
		tabPageGeneral.Controls.Add(groupBoxHeader);
		tabPageGeneral.Controls.Add(groupBoxGeneral);
		resources.ApplyResources(tabPageGeneral, "tabPageGeneral");
		tabPageGeneral.Name = "tabPageGeneral";
		// 
		// groupBoxHeader
		// 
		groupBoxHeader.Controls.Add(labelRoleCaption);
		groupBoxHeader.Controls.Add(labelRole);
		groupBoxHeader.Controls.Add(labelNoCaption);
		groupBoxHeader.Controls.Add(labelNo);
		groupBoxHeader.Controls.Add(pictureBoxRole);
		resources.ApplyResources(groupBoxHeader, "groupBoxHeader");
		groupBoxHeader.Name = "groupBoxHeader";
		// 
		// labelRoleCaption
		// 
		labelRoleCaption.BackColor = Color.Transparent;
		resources.ApplyResources(labelRoleCaption, "labelRoleCaption");
		labelRoleCaption.Name = "labelRoleCaption";
		// 
		// labelRole
		// 
		resources.ApplyResources(labelRole, "labelRole");
		labelRole.BackColor = Color.Transparent;
		labelRole.Name = "labelRole";
		// 
		// labelNoCaption
		// 
		labelNoCaption.BackColor = Color.Transparent;
		resources.ApplyResources(labelNoCaption, "labelNoCaption");
		labelNoCaption.Name = "labelNoCaption";
		// 
		// labelNo
		// 
		resources.ApplyResources(labelNo, "labelNo");
		labelNo.BackColor = Color.Transparent;
		labelNo.Name = "labelNo";
		// 
		// pictureBoxRole
		// 
		pictureBoxRole.BackColor = Color.Transparent;
		pictureBoxRole.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople21;
		resources.ApplyResources(pictureBoxRole, "pictureBoxRole");
		pictureBoxRole.Name = "pictureBoxRole";
		pictureBoxRole.TabStop = false;
		// 
		// groupBoxGeneral
		// 
		groupBoxGeneral.Controls.Add(labelDescriptionCaption);
		groupBoxGeneral.Controls.Add(labelNameCaption);
		groupBoxGeneral.Controls.Add(textDescription);
		groupBoxGeneral.Controls.Add(textName);
		groupBoxGeneral.Controls.Add(pictureBoxInformation);
		resources.ApplyResources(groupBoxGeneral, "groupBoxGeneral");
		groupBoxGeneral.Name = "groupBoxGeneral";
		// 
		// labelDescriptionCaption
		// 
		labelDescriptionCaption.BackColor = Color.Transparent;
		resources.ApplyResources(labelDescriptionCaption, "labelDescriptionCaption");
		labelDescriptionCaption.Name = "labelDescriptionCaption";
		// 
		// labelNameCaption
		// 
		labelNameCaption.BackColor = Color.Transparent;
		resources.ApplyResources(labelNameCaption, "labelNameCaption");
		labelNameCaption.Name = "labelNameCaption";
		// 
		// textDescription
		// 
		resources.ApplyResources(textDescription, "textDescription");
		textDescription.Name = "textDescription";
		// 
		// textName
		// 
		resources.ApplyResources(textName, "textName");
		textName.Name = "textName";
		textName.TextChanged += new EventHandler(textName_TextChanged);
		// 
		// pictureBoxInformation
		// 
		pictureBoxInformation.BackColor = Color.Transparent;
		pictureBoxInformation.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople2_information;
		resources.ApplyResources(pictureBoxInformation, "pictureBoxInformation");
		pictureBoxInformation.Name = "pictureBoxInformation";
		pictureBoxInformation.TabStop = false;
		// 
		// groupBoxEmail
		// 
		groupBoxEmail.Controls.Add(textEmail);
		groupBoxEmail.Controls.Add(labelEmailCaption);
		groupBoxEmail.Controls.Add(pictureBoxEmail);
		resources.ApplyResources(groupBoxEmail, "groupBoxEmail");
		groupBoxEmail.Name = "groupBoxEmail";
		// 
		// textEmail
		// 
		resources.ApplyResources(textEmail, "textEmail");
		textEmail.Name = "textEmail";
		// 
		// labelEmailCaption
		// 
		labelEmailCaption.BackColor = Color.Transparent;
		resources.ApplyResources(labelEmailCaption, "labelEmailCaption");
		labelEmailCaption.Name = "labelEmailCaption";
		// 
		// pictureBoxEmail
		// 
		pictureBoxEmail.BackColor = Color.Transparent;
		pictureBoxEmail.Image = NORREFEN.ModeOne.Design.Properties.Resources.businesspeople2_mail;
		resources.ApplyResources(pictureBoxEmail, "pictureBoxEmail");
		pictureBoxEmail.Name = "pictureBoxEmail";
		pictureBoxEmail.TabStop = false;
		// 
		// tabPageRights
		// 
		tabPageRights.Controls.Add(groupBoxRights);
		resources.ApplyResources(tabPageRights, "tabPageRights");
		tabPageRights.Name = "tabPageRights";
		// 
		// groupBoxRights
		// 
		groupBoxRights.Controls.Add(gridRights);
		resources.ApplyResources(groupBoxRights, "groupBoxRights");
		groupBoxRights.Name = "groupBoxRights";
		// 
		// gridRights
		// 
		resources.ApplyResources(gridRights, "gridRights");
		appearance1.BackColor = Color.White;
		appearance1.BorderColor = Color.White;
		appearance1.ForeColor = Color.Black;
		resources.ApplyResources(appearance1, "appearance1");
		gridRights.DisplayLayout.Appearance = appearance1;
		gridRights.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
		gridRights.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
		gridRights.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
		gridRights.DisplayLayout.MaxColScrollRegions = 1;
		gridRights.DisplayLayout.MaxRowScrollRegions = 1;
		gridRights.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
		gridRights.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
		gridRights.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
		gridRights.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
		gridRights.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
		gridRights.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
		gridRights.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
		gridRights.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
		gridRights.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
		gridRights.DisplayLayout.Override.CellPadding = 0;
		gridRights.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
		appearance2.BackColor = Color.FromArgb(128, 255, 128);
		gridRights.DisplayLayout.Override.FilterRowAppearance = appearance2;
		gridRights.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
		gridRights.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
		gridRights.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
		appearance3.BackColor = Color.FromArgb(255, 249, 170);
		gridRights.DisplayLayout.Override.RowAlternateAppearance = appearance3;
		gridRights.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
		gridRights.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
		appearance4.BackColor = Color.Orange;
		appearance4.ForeColor = Color.Black;
		gridRights.DisplayLayout.Override.SelectedRowAppearance = appearance4;
		gridRights.DisplayLayout.Override.SelectTypeCol = SelectType.None;
		gridRights.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
		gridRights.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
		gridRights.Name = "gridRights";
		gridRights.UseFlatMode = DefaultableBoolean.True;
		gridRights.AfterColPosChanged += new AfterColPosChangedEventHandler(gridRights_AfterColPosChanged);
		gridRights.AfterRowFilterChanged += new AfterRowFilterChangedEventHandler(gridRights_AfterRowFilterChanged);
		gridRights.CellChange += new CellEventHandler(gridRights_CellChange);
		gridRights.InitializeLayout += new InitializeLayoutEventHandler(gridRights_InitializeLayout);
		gridRights.Resize += new EventHandler(gridRights_Resize);
		// 
		// tabPageMembers
		// 
		tabPageMembers.Controls.Add(groupBoxMembers);
		resources.ApplyResources(tabPageMembers, "tabPageMembers");
		tabPageMembers.Name = "tabPageMembers";
		// 
		// groupBoxMembers
		// 
		groupBoxMembers.Controls.Add(gridMembers);
		resources.ApplyResources(groupBoxMembers, "groupBoxMembers");
		groupBoxMembers.Name = "groupBoxMembers";
		// 
		// gridMembers
		// 
		resources.ApplyResources(gridMembers, "gridMembers");
		appearance5.BackColor = Color.White;
		appearance5.BorderColor = Color.White;
		appearance5.ForeColor = Color.Black;
		resources.ApplyResources(appearance5, "appearance5");
		gridMembers.DisplayLayout.Appearance = appearance5;
		gridMembers.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
		gridMembers.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
		gridMembers.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
		gridMembers.DisplayLayout.MaxColScrollRegions = 1;
		gridMembers.DisplayLayout.MaxRowScrollRegions = 1;
		gridMembers.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
		gridMembers.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
		gridMembers.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
		gridMembers.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
		gridMembers.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
		gridMembers.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
		gridMembers.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
		gridMembers.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
		gridMembers.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
		gridMembers.DisplayLayout.Override.CellPadding = 0;
		gridMembers.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
		appearance6.BackColor = Color.FromArgb(128, 255, 128);
		gridMembers.DisplayLayout.Override.FilterRowAppearance = appearance6;
		gridMembers.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
		gridMembers.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
		gridMembers.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
		appearance7.BackColor = Color.FromArgb(255, 249, 170);
		gridMembers.DisplayLayout.Override.RowAlternateAppearance = appearance7;
		gridMembers.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
		gridMembers.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
		appearance8.BackColor = Color.Orange;
		appearance8.ForeColor = Color.Black;
		gridMembers.DisplayLayout.Override.SelectedRowAppearance = appearance8;
		gridMembers.DisplayLayout.Override.SelectTypeCol = SelectType.None;
		gridMembers.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
		gridMembers.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
		gridMembers.Name = "gridMembers";
		gridMembers.UseFlatMode = DefaultableBoolean.True;
		gridMembers.AfterColPosChanged += new AfterColPosChangedEventHandler(gridMembers_AfterColPosChanged);
		gridMembers.AfterRowFilterChanged += new AfterRowFilterChangedEventHandler(gridMembers_AfterRowFilterChanged);
		gridMembers.CellChange += new CellEventHandler(gridMembers_CellChange);
		gridMembers.InitializeLayout += new InitializeLayoutEventHandler(gridMembers_InitializeLayout);
		gridMembers.InitializeRow += new InitializeRowEventHandler(gridMembers_InitializeRow);
		gridMembers.Resize += new EventHandler(gridMembers_Resize);
		// 
		// panelMain
		// 
		panelMain.Controls.Add(tabControl);
		panelMain.Controls.Add(buttonOk);
		panelMain.Controls.Add(buttonApply);
		panelMain.Controls.Add(buttonCancel);
		panelMain.Cursor = Cursors.Default;
		resources.ApplyResources(panelMain, "panelMain");
		panelMain.Name = "panelMain";
		// 
		// buttonApply
		// 
		resources.ApplyResources(buttonApply, "buttonApply");
		buttonApply.Name = "buttonApply";
		buttonApply.Click += new EventHandler(buttonApply_Click);
		// 
		// buttonCancel
		// 
		resources.ApplyResources(buttonCancel, "buttonCancel");
		buttonCancel.DialogResult = DialogResult.Cancel;
		buttonCancel.Name = "buttonCancel";
		buttonCancel.Click += new EventHandler(buttonCancel_Click);
		// 
		// buttonOk
		// 
		resources.ApplyResources(buttonOk, "buttonOk");
		buttonOk.Name = "buttonOk";
		buttonOk.Click += new EventHandler(buttonOk_Click);
		// 
		// tabControl
		// 
		tabControl.Controls.Add(tabSharedControlsPage);
		tabControl.Controls.Add(tabPageGeneral);
		tabControl.Controls.Add(tabPageRights);
		tabControl.Controls.Add(tabPageMembers);
		resources.ApplyResources(tabControl, "tabControl");
		tabControl.Name = "tabControl";
		tabControl.SharedControlsPage = tabSharedControlsPage;
		ultraTab1.TabPage = tabPageGeneral;
		resources.ApplyResources(ultraTab1, "ultraTab1");
		ultraTab1.ForceApplyResources = "";
		ultraTab2.TabPage = tabPageRights;
		resources.ApplyResources(ultraTab2, "ultraTab2");
		ultraTab2.ForceApplyResources = "";
		ultraTab3.TabPage = tabPageMembers;
		resources.ApplyResources(ultraTab3, "ultraTab3");
		ultraTab3.ForceApplyResources = "";
		tabControl.Tabs.AddRange(new UltraTab[3]
		{
			ultraTab1,
			ultraTab2,
			ultraTab3
		});
		// 
		// tabSharedControlsPage
		// 
		resources.ApplyResources(tabSharedControlsPage, "tabSharedControlsPage");
		tabSharedControlsPage.Name = "tabSharedControlsPage";
		// 
		// toolbarsManager
		// 
		toolbarsManager.DesignerFlags = 1;
		toolbarsManager.DockWithinContainer = this;
		toolbarsManager.DockWithinContainerBaseType = typeof(Form);
		toolbarsManager.IsGlassSupported = false;
		toolbarsManager.Office2007UICompatibility = false;
		toolbarsManager.Ribbon.AllowAutoHide = DefaultableBoolean.False;
		toolbarsManager.Ribbon.FileMenuStyle = FileMenuStyle.None;
		toolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
		toolbarsManager.Ribbon.Visible = true;
		// 
		// _UserRoleEditorForm_Toolbars_Dock_Area_Left
		// 
		_UserRoleEditorForm_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
		_UserRoleEditorForm_Toolbars_Dock_Area_Left.BackColor = Color.FromArgb(191, 219, 255);
		resources.ApplyResources(_UserRoleEditorForm_Toolbars_Dock_Area_Left, "_UserRoleEditorForm_Toolbars_Dock_Area_Left");
		_UserRoleEditorForm_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
		_UserRoleEditorForm_Toolbars_Dock_Area_Left.ForeColor = SystemColors.ControlText;
		_UserRoleEditorForm_Toolbars_Dock_Area_Left.Name = "_UserRoleEditorForm_Toolbars_Dock_Area_Left";
		_UserRoleEditorForm_Toolbars_Dock_Area_Left.ToolbarsManager = toolbarsManager;
		// 
		// _UserRoleEditorForm_Toolbars_Dock_Area_Right
		// 
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.BackColor = Color.FromArgb(191, 219, 255);
		resources.ApplyResources(_UserRoleEditorForm_Toolbars_Dock_Area_Right, "_UserRoleEditorForm_Toolbars_Dock_Area_Right");
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.ForeColor = SystemColors.ControlText;
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.Name = "_UserRoleEditorForm_Toolbars_Dock_Area_Right";
		_UserRoleEditorForm_Toolbars_Dock_Area_Right.ToolbarsManager = toolbarsManager;
		// 
		// _UserRoleEditorForm_Toolbars_Dock_Area_Bottom
		// 
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.BackColor = Color.FromArgb(191, 219, 255);
		resources.ApplyResources(_UserRoleEditorForm_Toolbars_Dock_Area_Bottom, "_UserRoleEditorForm_Toolbars_Dock_Area_Bottom");
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.ForeColor = SystemColors.ControlText;
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.Name = "_UserRoleEditorForm_Toolbars_Dock_Area_Bottom";
		_UserRoleEditorForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = toolbarsManager;
		// 
		// _UserRoleEditorForm_Toolbars_Dock_Area_Top
		// 
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.BackColor = Color.FromArgb(191, 219, 255);
		resources.ApplyResources(_UserRoleEditorForm_Toolbars_Dock_Area_Top, "_UserRoleEditorForm_Toolbars_Dock_Area_Top");
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.ForeColor = SystemColors.ControlText;
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.InitialResizeAreaExtent = 8;
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.Name = "_UserRoleEditorForm_Toolbars_Dock_Area_Top";
		_UserRoleEditorForm_Toolbars_Dock_Area_Top.ToolbarsManager = toolbarsManager;
		// 
		// UserRoleEditorForm
		// 
		AcceptButton = buttonOk;
		resources.ApplyResources(this, "$this");
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = buttonCancel;
		Controls.Add(panelMain);
		Controls.Add(_UserRoleEditorForm_Toolbars_Dock_Area_Left);
		Controls.Add(_UserRoleEditorForm_Toolbars_Dock_Area_Right);
		Controls.Add(_UserRoleEditorForm_Toolbars_Dock_Area_Bottom);
		Controls.Add(_UserRoleEditorForm_Toolbars_Dock_Area_Top);
		Name = "UserRoleEditorForm";
		ShowIcon = false;
		ShowInTaskbar = false;
		FormClosing += new FormClosingEventHandler(UserRoleEditorForm_FormClosing);
		Load += new EventHandler(UserRoleEditorForm_Load);
		tabPageGeneral.ResumeLayout(false);
		((ISupportInitialize)pictureBoxInformation).EndInit();
		((ISupportInitialize)groupBoxHeader).EndInit();
		((ISupportInitialize)pictureBoxRole).EndInit();
		groupBoxHeader.ResumeLayout(false);
		tabPageRights.ResumeLayout(false);
		((ISupportInitialize)groupBoxRights).EndInit();
		groupBoxRights.ResumeLayout(false);
		((ISupportInitialize)gridRights).EndInit();
		tabPageMembers.ResumeLayout(false);
		((ISupportInitialize)groupBoxMembers).EndInit();
		groupBoxMembers.ResumeLayout(false);
		((ISupportInitialize)gridMembers).EndInit();
		panelMain.ResumeLayout(false);
		((ISupportInitialize)tabControl).EndInit();
		tabControl.ResumeLayout(false);
		((ISupportInitialize)toolbarsManager).EndInit();
		((ISupportInitialize)groupBoxGeneral).EndInit();
		groupBoxGeneral.ResumeLayout(false);
		groupBoxGeneral.PerformLayout();
		((ISupportInitialize)textDescription).EndInit();
		((ISupportInitialize)textName).EndInit();
		((ISupportInitialize)groupBoxEmail).EndInit();
		groupBoxEmail.ResumeLayout(false);
		groupBoxEmail.PerformLayout();
		((ISupportInitialize)textEmail).EndInit();
		((ISupportInitialize)pictureBoxEmail).EndInit();
		ResumeLayout(false);
	}
}
