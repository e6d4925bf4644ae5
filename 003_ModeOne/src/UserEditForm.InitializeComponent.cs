/*
 * Builds a five-tab user edit dialog with text, check and date editors, three filterable grids,
 * toolbar dock areas and buttons wired to handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

namespace NORREFEN.ModeOne.Design
{
internal partial class UserEditForm : Form
{
    /// <summary>
    /// Layout is suspended and initialization begun before properties are set, then resumed
    /// afterward, so layout runs on finished controls.
    /// </summary>
    private void InitializeComponent()
    {
        this.Components = new System.ComponentModel.Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(UserEditForm));
        Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
        Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
        UltraTab ultraTab1 = new UltraTab();
        UltraTab ultraTab2 = new UltraTab();
        UltraTab ultraTab3 = new UltraTab();
        UltraTab ultraTab4 = new UltraTab();
        UltraTab ultraTab5 = new UltraTab();
        this.generalTabPage = new UltraTabPageControl();
        this.generalGroupBox = new UltraGroupBox();
        this.EmailTextBox = new UltraTextEditor();
        this.PhoneTextBox = new UltraTextEditor();
        this.userIconBox = new PictureBox();
        this.userNameLabel = new System.Windows.Forms.Label();
        this.fullNameLabel = new System.Windows.Forms.Label();
        this.contactGroupBox = new UltraGroupBox();
        this.DescriptionTextBox = new UltraTextEditor();
        this.LastNameTextBox = new UltraTextEditor();
        this.FirstNameTextBox = new UltraTextEditor();
        this.contactIconBox = new PictureBox();
        this.emailLabel = new System.Windows.Forms.Label();
        this.phoneLabel = new System.Windows.Forms.Label();
        this.addressLabel = new System.Windows.Forms.Label();
        this.accountGroupBox = new UltraGroupBox();
        this.accountIconBox = new PictureBox();
        this.loginNameLabel = new System.Windows.Forms.Label();
        this.UserInfoLabel = new System.Windows.Forms.Label();
        this.roleLabel = new System.Windows.Forms.Label();
        this.NumberLabel = new System.Windows.Forms.Label();
        this.rightsTabPage = new UltraTabPageControl();
        this.rightsGroupBox = new UltraGroupBox();
        this.UserCantChangePasswordCheck = new UltraCheckEditor();
        this.UserMustChangePasswordCheck = new UltraCheckEditor();
        this.HasLockingDateCheck = new UltraCheckEditor();
        this.LockingDatePicker = new UltraDateTimeEditor();
        this.ActiveCheck = new UltraCheckEditor();
        this.rightsIconBox = new PictureBox();
        this.passwordGroupBox = new UltraGroupBox();
        this.ConfirmPasswordTextBox = new UltraTextEditor();
        this.PasswordTextBox = new UltraTextEditor();
        this.NameTextBox = new UltraTextEditor();
        this.notesGroupBox = new UltraGroupBox();
        this.notesIconBox = new PictureBox();
        this.notesLabel = new System.Windows.Forms.Label();
        this.notesHintLabel = new System.Windows.Forms.Label();
        this.notesCountLabel = new System.Windows.Forms.Label();
        this.RightsTabPage = new UltraTabPageControl();
        this.groupsGroupBox = new UltraGroupBox();
        this.RolesGrid = new UltraGrid();
        this.RolesTabPage = new UltraTabPageControl();
        this.rolesGroupBox = new UltraGroupBox();
        this.rolesGrid = new UltraGrid();
        this.AccountsTabPage = new UltraTabPageControl();
        this.accessGroupBox = new UltraGroupBox();
        this.RightsGrid = new UltraGrid();
        this.SaveButton = new UltraButton();
        this.TabControl = new UltraTabControl();
        this.sharedControlsPage = new UltraTabSharedControlsPage();
        this.cancelButton = new UltraButton();
        this.CancelButton = new UltraButton();
        this.dockPanel = new Panel();
        this.topDockArea = new UltraToolbarsDockArea();
        this.toolbarsManager = new UltraToolbarsManager(this.Components);
        this.bottomDockArea = new UltraToolbarsDockArea();
        this.leftDockArea = new UltraToolbarsDockArea();
        this.rightDockArea = new UltraToolbarsDockArea();
        this.generalTabPage.SuspendLayout();
        ((ISupportInitialize)(this.generalGroupBox)).BeginInit();
        this.generalGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.EmailTextBox)).BeginInit();
        ((ISupportInitialize)(this.PhoneTextBox)).BeginInit();
        ((ISupportInitialize)(this.userIconBox)).BeginInit();
        ((ISupportInitialize)(this.contactGroupBox)).BeginInit();
        this.contactGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.DescriptionTextBox)).BeginInit();
        ((ISupportInitialize)(this.LastNameTextBox)).BeginInit();
        ((ISupportInitialize)(this.FirstNameTextBox)).BeginInit();
        ((ISupportInitialize)(this.contactIconBox)).BeginInit();
        ((ISupportInitialize)(this.accountGroupBox)).BeginInit();
        this.accountGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.accountIconBox)).BeginInit();
        this.rightsTabPage.SuspendLayout();
        ((ISupportInitialize)(this.rightsGroupBox)).BeginInit();
        this.rightsGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.UserCantChangePasswordCheck)).BeginInit();
        ((ISupportInitialize)(this.UserMustChangePasswordCheck)).BeginInit();
        ((ISupportInitialize)(this.HasLockingDateCheck)).BeginInit();
        ((ISupportInitialize)(this.LockingDatePicker)).BeginInit();
        ((ISupportInitialize)(this.ActiveCheck)).BeginInit();
        ((ISupportInitialize)(this.rightsIconBox)).BeginInit();
        ((ISupportInitialize)(this.passwordGroupBox)).BeginInit();
        this.passwordGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.ConfirmPasswordTextBox)).BeginInit();
        ((ISupportInitialize)(this.PasswordTextBox)).BeginInit();
        ((ISupportInitialize)(this.NameTextBox)).BeginInit();
        ((ISupportInitialize)(this.notesGroupBox)).BeginInit();
        ((ISupportInitialize)(this.notesIconBox)).BeginInit();
        this.RightsTabPage.SuspendLayout();
        ((ISupportInitialize)(this.groupsGroupBox)).BeginInit();
        this.groupsGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.RolesGrid)).BeginInit();
        this.RolesTabPage.SuspendLayout();
        ((ISupportInitialize)(this.rolesGroupBox)).BeginInit();
        this.rolesGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.rolesGrid)).BeginInit();
        this.AccountsTabPage.SuspendLayout();
        ((ISupportInitialize)(this.accessGroupBox)).BeginInit();
        this.accessGroupBox.SuspendLayout();
        ((ISupportInitialize)(this.RightsGrid)).BeginInit();
        ((ISupportInitialize)(this.TabControl)).BeginInit();
        this.TabControl.SuspendLayout();
        this.dockPanel.SuspendLayout();
        ((ISupportInitialize)(this.toolbarsManager)).BeginInit();
        this.SuspendLayout();
        // 
        // generalTabPage
        // 
        this.generalTabPage.Controls.Add(this.generalGroupBox);
        this.generalTabPage.Controls.Add(this.contactGroupBox);
        this.generalTabPage.Controls.Add(this.accountGroupBox);
        resources.ApplyResources(this.generalTabPage, "generalTabPage");
        this.generalTabPage.Name = "generalTabPage";
        // 
        // generalGroupBox
        // 
        resources.ApplyResources(this.generalGroupBox, "generalGroupBox");
        this.generalGroupBox.Controls.Add(this.EmailTextBox);
        this.generalGroupBox.Controls.Add(this.PhoneTextBox);
        this.generalGroupBox.Controls.Add(this.userIconBox);
        this.generalGroupBox.Controls.Add(this.userNameLabel);
        this.generalGroupBox.Controls.Add(this.fullNameLabel);
        this.generalGroupBox.Name = "generalGroupBox";
        // 
        // EmailTextBox
        // 
        resources.ApplyResources(this.EmailTextBox, "EmailTextBox");
        this.EmailTextBox.Name = "EmailTextBox";
        // 
        // PhoneTextBox
        // 
        resources.ApplyResources(this.PhoneTextBox, "PhoneTextBox");
        this.PhoneTextBox.Name = "PhoneTextBox";
        // 
        // userIconBox
        // 
        this.userIconBox.BackColor = Color.Transparent;
        this.userIconBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_mobilephone;
        resources.ApplyResources(this.userIconBox, "userIconBox");
        this.userIconBox.Name = "userIconBox";
        this.userIconBox.TabStop = false;
        // 
        // userNameLabel
        // 
        this.userNameLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.userNameLabel, "userNameLabel");
        this.userNameLabel.Name = "userNameLabel";
        // 
        // fullNameLabel
        // 
        this.fullNameLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.fullNameLabel, "fullNameLabel");
        this.fullNameLabel.Name = "fullNameLabel";
        // 
        // contactGroupBox
        // 
        resources.ApplyResources(this.contactGroupBox, "contactGroupBox");
        this.contactGroupBox.Controls.Add(this.DescriptionTextBox);
        this.contactGroupBox.Controls.Add(this.LastNameTextBox);
        this.contactGroupBox.Controls.Add(this.FirstNameTextBox);
        this.contactGroupBox.Controls.Add(this.contactIconBox);
        this.contactGroupBox.Controls.Add(this.emailLabel);
        this.contactGroupBox.Controls.Add(this.phoneLabel);
        this.contactGroupBox.Controls.Add(this.addressLabel);
        this.contactGroupBox.Name = "contactGroupBox";
        // 
        // DescriptionTextBox
        // 
        resources.ApplyResources(this.DescriptionTextBox, "DescriptionTextBox");
        this.DescriptionTextBox.Name = "DescriptionTextBox";
        // 
        // LastNameTextBox
        // 
        resources.ApplyResources(this.LastNameTextBox, "LastNameTextBox");
        this.LastNameTextBox.Name = "LastNameTextBox";
        this.LastNameTextBox.ValueChanged += new EventHandler(this.HandleGroupsChanged);
        // 
        // FirstNameTextBox
        // 
        resources.ApplyResources(this.FirstNameTextBox, "FirstNameTextBox");
        this.FirstNameTextBox.Name = "FirstNameTextBox";
        this.FirstNameTextBox.ValueChanged += new EventHandler(this.HandleColumnsChanged);
        // 
        // contactIconBox
        // 
        this.contactIconBox.BackColor = Color.Transparent;
        this.contactIconBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_information;
        resources.ApplyResources(this.contactIconBox, "contactIconBox");
        this.contactIconBox.Name = "contactIconBox";
        this.contactIconBox.TabStop = false;
        // 
        // emailLabel
        // 
        this.emailLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.emailLabel, "emailLabel");
        this.emailLabel.Name = "emailLabel";
        // 
        // phoneLabel
        // 
        this.phoneLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.phoneLabel, "phoneLabel");
        this.phoneLabel.Name = "phoneLabel";
        // 
        // addressLabel
        // 
        this.addressLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.addressLabel, "addressLabel");
        this.addressLabel.Name = "addressLabel";
        // 
        // accountGroupBox
        // 
        resources.ApplyResources(this.accountGroupBox, "accountGroupBox");
        this.accountGroupBox.Controls.Add(this.accountIconBox);
        this.accountGroupBox.Controls.Add(this.loginNameLabel);
        this.accountGroupBox.Controls.Add(this.UserInfoLabel);
        this.accountGroupBox.Controls.Add(this.roleLabel);
        this.accountGroupBox.Controls.Add(this.NumberLabel);
        this.accountGroupBox.Name = "accountGroupBox";
        // 
        // accountIconBox
        // 
        this.accountIconBox.BackColor = Color.Transparent;
        this.accountIconBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user3;
        resources.ApplyResources(this.accountIconBox, "accountIconBox");
        this.accountIconBox.Name = "accountIconBox";
        this.accountIconBox.TabStop = false;
        // 
        // loginNameLabel
        // 
        this.loginNameLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.loginNameLabel, "loginNameLabel");
        this.loginNameLabel.Name = "loginNameLabel";
        // 
        // UserInfoLabel
        // 
        this.UserInfoLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.UserInfoLabel, "UserInfoLabel");
        this.UserInfoLabel.Name = "UserInfoLabel";
        // 
        // roleLabel
        // 
        this.roleLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.roleLabel, "roleLabel");
        this.roleLabel.Name = "roleLabel";
        // 
        // NumberLabel
        // 
        this.NumberLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.NumberLabel, "NumberLabel");
        this.NumberLabel.Name = "NumberLabel";
        // 
        // rightsTabPage
        // 
        this.rightsTabPage.Controls.Add(this.rightsGroupBox);
        this.rightsTabPage.Controls.Add(this.passwordGroupBox);
        resources.ApplyResources(this.rightsTabPage, "rightsTabPage");
        this.rightsTabPage.Name = "rightsTabPage";
        // 
        // rightsGroupBox
        // 
        resources.ApplyResources(this.rightsGroupBox, "rightsGroupBox");
        this.rightsGroupBox.Controls.Add(this.UserCantChangePasswordCheck);
        this.rightsGroupBox.Controls.Add(this.UserMustChangePasswordCheck);
        this.rightsGroupBox.Controls.Add(this.HasLockingDateCheck);
        this.rightsGroupBox.Controls.Add(this.LockingDatePicker);
        this.rightsGroupBox.Controls.Add(this.ActiveCheck);
        this.rightsGroupBox.Controls.Add(this.rightsIconBox);
        this.rightsGroupBox.Name = "rightsGroupBox";
        // 
        // UserCantChangePasswordCheck
        // 
        this.UserCantChangePasswordCheck.BackColor = Color.Transparent;
        this.UserCantChangePasswordCheck.BackColorInternal = Color.Transparent;
        resources.ApplyResources(this.UserCantChangePasswordCheck, "UserCantChangePasswordCheck");
        this.UserCantChangePasswordCheck.Name = "UserCantChangePasswordCheck";
        // 
        // UserMustChangePasswordCheck
        // 
        this.UserMustChangePasswordCheck.BackColor = Color.Transparent;
        this.UserMustChangePasswordCheck.BackColorInternal = Color.Transparent;
        resources.ApplyResources(this.UserMustChangePasswordCheck, "UserMustChangePasswordCheck");
        this.UserMustChangePasswordCheck.Name = "UserMustChangePasswordCheck";
        // 
        // HasLockingDateCheck
        // 
        this.HasLockingDateCheck.BackColor = Color.Transparent;
        this.HasLockingDateCheck.BackColorInternal = Color.Transparent;
        resources.ApplyResources(this.HasLockingDateCheck, "HasLockingDateCheck");
        this.HasLockingDateCheck.Name = "HasLockingDateCheck";
        this.HasLockingDateCheck.CheckedChanged += new EventHandler(this.HandleExpiryChanged);
        // 
        // LockingDatePicker
        // 
        resources.ApplyResources(this.LockingDatePicker, "LockingDatePicker");
        this.LockingDatePicker.Name = "LockingDatePicker";
        this.LockingDatePicker.ValueChanged += new EventHandler(this.HandleExpiryValidate);
        // 
        // ActiveCheck
        // 
        this.ActiveCheck.BackColor = Color.Transparent;
        this.ActiveCheck.BackColorInternal = Color.Transparent;
        resources.ApplyResources(this.ActiveCheck, "ActiveCheck");
        this.ActiveCheck.Name = "ActiveCheck";
        this.ActiveCheck.CheckedChanged += new EventHandler(this.HandleLimitAccessChanged);
        // 
        // rightsIconBox
        // 
        this.rightsIconBox.BackColor = Color.Transparent;
        this.rightsIconBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_lock1;
        resources.ApplyResources(this.rightsIconBox, "rightsIconBox");
        this.rightsIconBox.Name = "rightsIconBox";
        this.rightsIconBox.TabStop = false;
        // 
        // passwordGroupBox
        // 
        resources.ApplyResources(this.passwordGroupBox, "passwordGroupBox");
        this.passwordGroupBox.Controls.Add(this.ConfirmPasswordTextBox);
        this.passwordGroupBox.Controls.Add(this.PasswordTextBox);
        this.passwordGroupBox.Controls.Add(this.NameTextBox);
        this.passwordGroupBox.Controls.Add(this.notesGroupBox);
        this.passwordGroupBox.Controls.Add(this.notesIconBox);
        this.passwordGroupBox.Controls.Add(this.notesLabel);
        this.passwordGroupBox.Controls.Add(this.notesHintLabel);
        this.passwordGroupBox.Controls.Add(this.notesCountLabel);
        this.passwordGroupBox.Name = "passwordGroupBox";
        // 
        // ConfirmPasswordTextBox
        // 
        resources.ApplyResources(this.ConfirmPasswordTextBox, "ConfirmPasswordTextBox");
        this.ConfirmPasswordTextBox.Name = "ConfirmPasswordTextBox";
        this.ConfirmPasswordTextBox.PasswordChar = '*';
        this.ConfirmPasswordTextBox.ValueChanged += new EventHandler(this.HandlePasswordEntered);
        // 
        // PasswordTextBox
        // 
        resources.ApplyResources(this.PasswordTextBox, "PasswordTextBox");
        this.PasswordTextBox.Name = "PasswordTextBox";
        this.PasswordTextBox.PasswordChar = '*';
        this.PasswordTextBox.ValueChanged += new EventHandler(this.HandleNotesEntered);
        // 
        // NameTextBox
        // 
        resources.ApplyResources(this.NameTextBox, "NameTextBox");
        this.NameTextBox.Name = "NameTextBox";
        this.NameTextBox.ValueChanged += new EventHandler(this.HandleRowsChanged);
        // 
        // notesGroupBox
        // 
        resources.ApplyResources(this.notesGroupBox, "notesGroupBox");
        this.notesGroupBox.Name = "notesGroupBox";
        // 
        // notesIconBox
        // 
        this.notesIconBox.BackColor = Color.Transparent;
        this.notesIconBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user3;
        resources.ApplyResources(this.notesIconBox, "notesIconBox");
        this.notesIconBox.Name = "notesIconBox";
        this.notesIconBox.TabStop = false;
        // 
        // notesLabel
        // 
        this.notesLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.notesLabel, "notesLabel");
        this.notesLabel.Name = "notesLabel";
        // 
        // notesHintLabel
        // 
        this.notesHintLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.notesHintLabel, "notesHintLabel");
        this.notesHintLabel.Name = "notesHintLabel";
        // 
        // notesCountLabel
        // 
        this.notesCountLabel.BackColor = Color.Transparent;
        resources.ApplyResources(this.notesCountLabel, "notesCountLabel");
        this.notesCountLabel.Name = "notesCountLabel";
        // 
        // RightsTabPage
        // 
        this.RightsTabPage.Controls.Add(this.groupsGroupBox);
        resources.ApplyResources(this.RightsTabPage, "RightsTabPage");
        this.RightsTabPage.Name = "RightsTabPage";
        // 
        // groupsGroupBox
        // 
        resources.ApplyResources(this.groupsGroupBox, "groupsGroupBox");
        this.groupsGroupBox.Controls.Add(this.RolesGrid);
        this.groupsGroupBox.Name = "groupsGroupBox";
        // 
        // RolesGrid
        // 
        resources.ApplyResources(this.RolesGrid, "RolesGrid");
        appearance1.BackColor = Color.White;
        appearance1.BorderColor = Color.White;
        appearance1.ForeColor = Color.Black;
        resources.ApplyResources(appearance1, "appearance1");
        this.RolesGrid.DisplayLayout.Appearance = appearance1;
        this.RolesGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
        this.RolesGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
        this.RolesGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
        this.RolesGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.RolesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.RolesGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
        this.RolesGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
        this.RolesGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
        this.RolesGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        this.RolesGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
        this.RolesGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
        this.RolesGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
        this.RolesGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
        this.RolesGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
        this.RolesGrid.DisplayLayout.Override.CellPadding = 0;
        this.RolesGrid.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
        appearance2.BackColor = Color.FromArgb(128, 255, 128);
        this.RolesGrid.DisplayLayout.Override.FilterRowAppearance = appearance2;
        this.RolesGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
        this.RolesGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        this.RolesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance3.BackColor = Color.FromArgb(255, 249, 170);
        this.RolesGrid.DisplayLayout.Override.RowAlternateAppearance = appearance3;
        this.RolesGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
        this.RolesGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
        appearance4.BackColor = Color.Orange;
        appearance4.ForeColor = Color.Black;
        this.RolesGrid.DisplayLayout.Override.SelectedRowAppearance = appearance4;
        this.RolesGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
        this.RolesGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
        this.RolesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.RolesGrid.Name = "RolesGrid";
        this.RolesGrid.UseFlatMode = DefaultableBoolean.True;
        this.RolesGrid.CellChange += new CellEventHandler(this.OnCellChanged);
        this.RolesGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(this.OnColumnPositionChanged);
        this.RolesGrid.AfterRowFilterChanged += new AfterRowFilterChangedEventHandler(this.OnRowFilterChanged);
        this.RolesGrid.InitializeLayout += new InitializeLayoutEventHandler(this.ConfigureUserGridLayout);
        this.RolesGrid.Resize += new EventHandler(this.ResizeMainGridColumns);
        // 
        // RolesTabPage
        // 
        this.RolesTabPage.Controls.Add(this.rolesGroupBox);
        resources.ApplyResources(this.RolesTabPage, "RolesTabPage");
        this.RolesTabPage.Name = "RolesTabPage";
        // 
        // rolesGroupBox
        // 
        resources.ApplyResources(this.rolesGroupBox, "rolesGroupBox");
        this.rolesGroupBox.Controls.Add(this.rolesGrid);
        this.rolesGroupBox.Name = "rolesGroupBox";
        // 
        // rolesGrid
        // 
        resources.ApplyResources(this.rolesGrid, "rolesGrid");
        appearance5.BackColor = Color.White;
        appearance5.BorderColor = Color.White;
        appearance5.ForeColor = Color.Black;
        resources.ApplyResources(appearance5, "appearance5");
        this.rolesGrid.DisplayLayout.Appearance = appearance5;
        this.rolesGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
        this.rolesGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
        this.rolesGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
        this.rolesGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.rolesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.rolesGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
        this.rolesGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
        this.rolesGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
        this.rolesGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        this.rolesGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
        this.rolesGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.True;
        this.rolesGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
        this.rolesGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
        this.rolesGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
        this.rolesGrid.DisplayLayout.Override.CellPadding = 0;
        this.rolesGrid.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
        appearance6.BackColor = Color.FromArgb(128, 255, 128);
        this.rolesGrid.DisplayLayout.Override.FilterRowAppearance = appearance6;
        this.rolesGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
        this.rolesGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        this.rolesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance7.BackColor = Color.FromArgb(255, 249, 170);
        this.rolesGrid.DisplayLayout.Override.RowAlternateAppearance = appearance7;
        this.rolesGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
        this.rolesGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
        appearance8.BackColor = Color.Orange;
        appearance8.ForeColor = Color.Black;
        this.rolesGrid.DisplayLayout.Override.SelectedRowAppearance = appearance8;
        this.rolesGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
        this.rolesGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
        this.rolesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.rolesGrid.Name = "rolesGrid";
        this.rolesGrid.UseFlatMode = DefaultableBoolean.True;
        this.rolesGrid.CellChange += new CellEventHandler(this.HandleCellChanged);
        this.rolesGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(this.HandleRolesColumnMoved);
        this.rolesGrid.AfterRowFilterChanged += new AfterRowFilterChangedEventHandler(this.HandleRolesRowFilter);
        this.rolesGrid.InitializeLayout += new InitializeLayoutEventHandler(this.ConfigureGridLayout);
        this.rolesGrid.Resize += new EventHandler(this.ResizeRolesGridColumns);
        // 
        // AccountsTabPage
        // 
        this.AccountsTabPage.Controls.Add(this.accessGroupBox);
        resources.ApplyResources(this.AccountsTabPage, "AccountsTabPage");
        this.AccountsTabPage.Name = "AccountsTabPage";
        // 
        // accessGroupBox
        // 
        resources.ApplyResources(this.accessGroupBox, "accessGroupBox");
        this.accessGroupBox.Controls.Add(this.RightsGrid);
        this.accessGroupBox.Name = "accessGroupBox";
        // 
        // RightsGrid
        // 
        resources.ApplyResources(this.RightsGrid, "RightsGrid");
        appearance9.BackColor = Color.White;
        appearance9.BorderColor = Color.White;
        appearance9.ForeColor = Color.Black;
        resources.ApplyResources(appearance9, "appearance9");
        this.RightsGrid.DisplayLayout.Appearance = appearance9;
        this.RightsGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
        this.RightsGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
        this.RightsGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.RightsGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.RightsGrid.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
        this.RightsGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
        this.RightsGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
        this.RightsGrid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.True;
        this.RightsGrid.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
        this.RightsGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
        this.RightsGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
        this.RightsGrid.DisplayLayout.Override.CellPadding = 0;
        this.RightsGrid.DisplayLayout.Override.FilterOperatorDefaultValue = FilterOperatorDefaultValue.Contains;
        appearance10.BackColor = Color.FromArgb(128, 255, 128);
        this.RightsGrid.DisplayLayout.Override.FilterRowAppearance = appearance10;
        this.RightsGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
        this.RightsGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
        this.RightsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance11.BackColor = Color.FromArgb(255, 249, 170);
        this.RightsGrid.DisplayLayout.Override.RowAlternateAppearance = appearance11;
        this.RightsGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
        appearance12.BackColor = Color.Orange;
        appearance12.ForeColor = Color.Black;
        this.RightsGrid.DisplayLayout.Override.SelectedRowAppearance = appearance12;
        this.RightsGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
        this.RightsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
        this.RightsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.RightsGrid.Name = "RightsGrid";
        this.RightsGrid.UseFlatMode = DefaultableBoolean.True;
        this.RightsGrid.InitializeLayout += new InitializeLayoutEventHandler(this.HandleUsersLayoutInit);
        this.RightsGrid.AfterColPosChanged += new AfterColPosChangedEventHandler(this.HandleUsersColumnMoved);
        this.RightsGrid.AfterRowFilterChanged += new AfterRowFilterChangedEventHandler(this.HandleUsersRowFilter);
        this.RightsGrid.InitializeRow += new InitializeRowEventHandler(this.HandleUsersRowInit);
        this.RightsGrid.Resize += new EventHandler(this.ResizeUsersColumns);
        // 
        // SaveButton
        // 
        resources.ApplyResources(this.SaveButton, "SaveButton");
        this.SaveButton.Name = "SaveButton";
        this.SaveButton.Click += new EventHandler(this.HandleSave);
        // 
        // TabControl
        // 
        resources.ApplyResources(this.TabControl, "TabControl");
        this.TabControl.Controls.Add(this.sharedControlsPage);
        this.TabControl.Controls.Add(this.generalTabPage);
        this.TabControl.Controls.Add(this.rightsTabPage);
        this.TabControl.Controls.Add(this.RightsTabPage);
        this.TabControl.Controls.Add(this.RolesTabPage);
        this.TabControl.Controls.Add(this.AccountsTabPage);
        this.TabControl.Name = "TabControl";
        this.TabControl.SharedControlsPage = this.sharedControlsPage;
        resources.ApplyResources(ultraTab1, "ultraTab1");
        ultraTab1.ForceApplyResources = "";
        ultraTab1.Key = "generalTabPage";
        ultraTab1.TabPage = this.generalTabPage;
        resources.ApplyResources(ultraTab2, "ultraTab2");
        ultraTab2.ForceApplyResources = "";
        ultraTab2.Key = "securityTabPage";
        ultraTab2.TabPage = this.rightsTabPage;
        resources.ApplyResources(ultraTab3, "ultraTab3");
        ultraTab3.ForceApplyResources = "";
        ultraTab3.Key = "groupsTabPage";
        ultraTab3.TabPage = this.RightsTabPage;
        resources.ApplyResources(ultraTab4, "ultraTab4");
        ultraTab4.ForceApplyResources = "";
        ultraTab4.Key = "rolesTabPage";
        ultraTab4.TabPage = this.RolesTabPage;
        resources.ApplyResources(ultraTab5, "ultraTab5");
        ultraTab5.ForceApplyResources = "";
        ultraTab5.Key = "AccountsTabPage";
        ultraTab5.TabPage = this.AccountsTabPage;
        this.TabControl.Tabs.AddRange(new UltraTab[] { ultraTab1, ultraTab2, ultraTab3, ultraTab4, ultraTab5 });
        // 
        // sharedControlsPage
        // 
        resources.ApplyResources(this.sharedControlsPage, "sharedControlsPage");
        this.sharedControlsPage.Name = "sharedControlsPage";
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Click += new EventHandler(this.HandleCancel);
        // 
        // CancelButton
        // 
        resources.ApplyResources(this.CancelButton, "CancelButton");
        this.CancelButton.Name = "CancelButton";
        this.CancelButton.Click += new EventHandler(this.HandleOk);
        // 
        // dockPanel
        // 
        this.dockPanel.Controls.Add(this.SaveButton);
        this.dockPanel.Controls.Add(this.TabControl);
        this.dockPanel.Controls.Add(this.cancelButton);
        this.dockPanel.Controls.Add(this.CancelButton);
        resources.ApplyResources(this.dockPanel, "dockPanel");
        this.dockPanel.Cursor = Cursors.Default;
        this.dockPanel.Name = "dockPanel";
        // 
        // topDockArea
        // 
        this.topDockArea.AccessibleRole = AccessibleRole.Grouping;
        this.topDockArea.BackColor = Color.FromArgb(191, 219, 255);
        this.topDockArea.DockedPosition = DockedPosition.Top;
        this.topDockArea.ForeColor = SystemColors.ControlText;
        this.topDockArea.InitialResizeAreaExtent = 8;
        resources.ApplyResources(this.topDockArea, "topDockArea");
        this.topDockArea.Name = "topDockArea";
        this.topDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // toolbarsManager
        // 
        this.toolbarsManager.DesignerFlags = 1;
        this.toolbarsManager.DockWithinContainer = this;
        this.toolbarsManager.DockWithinContainerBaseType = typeof(Form);
        this.toolbarsManager.IsGlassSupported = false;
        this.toolbarsManager.Office2007UICompatibility = false;
        this.toolbarsManager.Ribbon.AllowAutoHide = DefaultableBoolean.False;
        this.toolbarsManager.Ribbon.FileMenuStyle = FileMenuStyle.None;
        this.toolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
        this.toolbarsManager.Ribbon.Visible = true;
        // 
        // bottomDockArea
        // 
        this.bottomDockArea.AccessibleRole = AccessibleRole.Grouping;
        this.bottomDockArea.BackColor = Color.FromArgb(191, 219, 255);
        this.bottomDockArea.DockedPosition = DockedPosition.Bottom;
        this.bottomDockArea.ForeColor = SystemColors.ControlText;
        this.bottomDockArea.InitialResizeAreaExtent = 8;
        resources.ApplyResources(this.bottomDockArea, "bottomDockArea");
        this.bottomDockArea.Name = "bottomDockArea";
        this.bottomDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // leftDockArea
        // 
        this.leftDockArea.AccessibleRole = AccessibleRole.Grouping;
        this.leftDockArea.BackColor = Color.FromArgb(191, 219, 255);
        this.leftDockArea.DockedPosition = DockedPosition.Left;
        this.leftDockArea.ForeColor = SystemColors.ControlText;
        resources.ApplyResources(this.leftDockArea, "leftDockArea");
        this.leftDockArea.Name = "leftDockArea";
        this.leftDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // rightDockArea
        // 
        this.rightDockArea.AccessibleRole = AccessibleRole.Grouping;
        this.rightDockArea.BackColor = Color.FromArgb(191, 219, 255);
        this.rightDockArea.DockedPosition = DockedPosition.Right;
        this.rightDockArea.ForeColor = SystemColors.ControlText;
        this.rightDockArea.InitialResizeAreaExtent = 8;
        resources.ApplyResources(this.rightDockArea, "rightDockArea");
        this.rightDockArea.Name = "rightDockArea";
        this.rightDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // UserEditForm
        // 
        this.AcceptButton = this.CancelButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        base.CancelButton = this.cancelButton;
        this.Controls.Add(this.dockPanel);
        this.Controls.Add(this.leftDockArea);
        this.Controls.Add(this.rightDockArea);
        this.Controls.Add(this.topDockArea);
        this.Controls.Add(this.bottomDockArea);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UserEditForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.FormClosing += new FormClosingEventHandler(this.HandleFormClosing);
        this.Load += new EventHandler(this.HandleLoad);
        this.generalTabPage.ResumeLayout(false);
        ((ISupportInitialize)(this.generalGroupBox)).EndInit();
        this.generalGroupBox.ResumeLayout(false);
        this.generalGroupBox.PerformLayout();
        ((ISupportInitialize)(this.EmailTextBox)).EndInit();
        ((ISupportInitialize)(this.PhoneTextBox)).EndInit();
        ((ISupportInitialize)(this.userIconBox)).EndInit();
        ((ISupportInitialize)(this.contactGroupBox)).EndInit();
        this.contactGroupBox.ResumeLayout(false);
        this.contactGroupBox.PerformLayout();
        ((ISupportInitialize)(this.DescriptionTextBox)).EndInit();
        ((ISupportInitialize)(this.LastNameTextBox)).EndInit();
        ((ISupportInitialize)(this.FirstNameTextBox)).EndInit();
        ((ISupportInitialize)(this.contactIconBox)).EndInit();
        ((ISupportInitialize)(this.accountGroupBox)).EndInit();
        this.accountGroupBox.ResumeLayout(false);
        ((ISupportInitialize)(this.accountIconBox)).EndInit();
        this.rightsTabPage.ResumeLayout(false);
        ((ISupportInitialize)(this.rightsGroupBox)).EndInit();
        this.rightsGroupBox.ResumeLayout(false);
        ((ISupportInitialize)(this.UserCantChangePasswordCheck)).EndInit();
        ((ISupportInitialize)(this.UserMustChangePasswordCheck)).EndInit();
        ((ISupportInitialize)(this.HasLockingDateCheck)).EndInit();
        ((ISupportInitialize)(this.LockingDatePicker)).EndInit();
        ((ISupportInitialize)(this.ActiveCheck)).EndInit();
        ((ISupportInitialize)(this.rightsIconBox)).EndInit();
        ((ISupportInitialize)(this.passwordGroupBox)).EndInit();
        this.passwordGroupBox.ResumeLayout(false);
        this.passwordGroupBox.PerformLayout();
        ((ISupportInitialize)(this.ConfirmPasswordTextBox)).EndInit();
        ((ISupportInitialize)(this.PasswordTextBox)).EndInit();
        ((ISupportInitialize)(this.NameTextBox)).EndInit();
        ((ISupportInitialize)(this.notesGroupBox)).EndInit();
        ((ISupportInitialize)(this.notesIconBox)).EndInit();
        this.RightsTabPage.ResumeLayout(false);
        ((ISupportInitialize)(this.groupsGroupBox)).EndInit();
        this.groupsGroupBox.ResumeLayout(false);
        ((ISupportInitialize)(this.RolesGrid)).EndInit();
        this.RolesTabPage.ResumeLayout(false);
        ((ISupportInitialize)(this.rolesGroupBox)).EndInit();
        this.rolesGroupBox.ResumeLayout(false);
        ((ISupportInitialize)(this.rolesGrid)).EndInit();
        this.AccountsTabPage.ResumeLayout(false);
        ((ISupportInitialize)(this.accessGroupBox)).EndInit();
        this.accessGroupBox.ResumeLayout(false);
        ((ISupportInitialize)(this.RightsGrid)).EndInit();
        ((ISupportInitialize)(this.TabControl)).EndInit();
        this.TabControl.ResumeLayout(false);
        this.dockPanel.ResumeLayout(false);
        ((ISupportInitialize)(this.toolbarsManager)).EndInit();
        this.ResumeLayout(false);
    }
}
}
