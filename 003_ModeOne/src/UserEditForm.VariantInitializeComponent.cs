/*
 * Builds the five-tab user editing form, its three grids and buttons, and wires their event
 * handlers.
 */
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

partial class UserEditForm : System.Windows.Forms.Form
{
    private void InitializeComponent()
    {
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
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab3 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab4 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        Infragistics.Win.UltraWinTabControl.UltraTab ultraTab5 = new Infragistics.Win.UltraWinTabControl.UltraTab();
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditForm));
        this.toolbarPanel = new System.Windows.Forms.Panel();
        this.mainTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
        this.sharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
        this.generalTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.userGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.emailTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.phoneTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.userPictureBox = new System.Windows.Forms.PictureBox();
        this.userNameLabel = new System.Windows.Forms.Label();
        this.logOnNameLabel = new System.Windows.Forms.Label();
        this.credentialsGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.descriptionTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.lastNameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.firstNameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.credentialsPictureBox = new System.Windows.Forms.PictureBox();
        this.passwordLabel = new System.Windows.Forms.Label();
        this.confirmPasswordLabel = new System.Windows.Forms.Label();
        this.emailLabel = new System.Windows.Forms.Label();
        this.contactGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.contactPictureBox = new System.Windows.Forms.PictureBox();
        this.phoneLabel = new System.Windows.Forms.Label();
        this.mobileLabel = new System.Windows.Forms.Label();
        this.extensionLabel = new System.Windows.Forms.Label();
        this.notesLabel = new System.Windows.Forms.Label();
        this.rightsTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.rightsGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.CannotChangePasswordCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.MustChangePasswordCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.LockingDateCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.LockingDatePicker = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
        this.ActiveCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
        this.accessPictureBox = new System.Windows.Forms.PictureBox();
        this.localeGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.ConfirmPasswordEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.PasswordEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.NameEditor = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
        this.localeSeparatorGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.localePictureBox = new System.Windows.Forms.PictureBox();
        this.timeZoneLabel = new System.Windows.Forms.Label();
        this.cultureLabel = new System.Windows.Forms.Label();
        this.localeLabel = new System.Windows.Forms.Label();
        this.generalTabPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.rolesGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.rolesGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this.rolesTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.usersGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.RightsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this.rightsListTabPage = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
        this.rightsListGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
        this.effectiveRightsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
        this.applyButton = new Infragistics.Win.Misc.UltraButton();
        this.cancelButton = new Infragistics.Win.Misc.UltraButton();
        this.changePasswordButton = new Infragistics.Win.Misc.UltraButton();
        this.toolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
        this.topDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.bottomDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.leftDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        this.rightDockArea = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
        ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
        this.mainTabControl.SuspendLayout();
        this.generalTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.userGroupBox)).BeginInit();
        this.userGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.emailTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.phoneTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.userPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.credentialsGroupBox)).BeginInit();
        this.credentialsGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.descriptionTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.lastNameTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.firstNameTextBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.credentialsPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.contactGroupBox)).BeginInit();
        this.contactGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.contactPictureBox)).BeginInit();
        this.rightsTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rightsGroupBox)).BeginInit();
        this.rightsGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.CannotChangePasswordCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MustChangePasswordCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LockingDateCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.LockingDatePicker)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.ActiveCheck)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.accessPictureBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.localeGroupBox)).BeginInit();
        this.localeGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ConfirmPasswordEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.PasswordEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.NameEditor)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.localeSeparatorGroupBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.localePictureBox)).BeginInit();
        this.generalTabPage2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rolesGroupBox)).BeginInit();
        this.rolesGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rolesGrid)).BeginInit();
        this.rolesTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.usersGroupBox)).BeginInit();
        this.usersGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.RightsGrid)).BeginInit();
        this.rightsListTabPage.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.rightsListGroupBox)).BeginInit();
        this.rightsListGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.effectiveRightsGrid)).BeginInit();
        this.toolbarPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
        this.SuspendLayout();
        // 
        // toolbarPanel
        // 
        this.toolbarPanel.Controls.Add(this.mainTabControl);
        this.toolbarPanel.Controls.Add(this.applyButton);
        this.toolbarPanel.Controls.Add(this.cancelButton);
        this.toolbarPanel.Controls.Add(this.changePasswordButton);
        this.toolbarPanel.Cursor = System.Windows.Forms.Cursors.Default;
        resources.ApplyResources(this.toolbarPanel, "toolbarPanel");
        this.toolbarPanel.Name = "toolbarPanel";
        // 
        // mainTabControl
        // 
        resources.ApplyResources(this.mainTabControl, "mainTabControl");
        this.mainTabControl.Controls.Add(this.sharedControlsPage);
        this.mainTabControl.Controls.Add(this.generalTabPage);
        this.mainTabControl.Controls.Add(this.rightsTabPage);
        this.mainTabControl.Controls.Add(this.generalTabPage2);
        this.mainTabControl.Controls.Add(this.rolesTabPage);
        this.mainTabControl.Controls.Add(this.rightsListTabPage);
        this.mainTabControl.Name = "mainTabControl";
        this.mainTabControl.SharedControlsPage = this.sharedControlsPage;
        ultraTab1.Key = "generalTabPage";
        ultraTab1.TabPage = this.generalTabPage;
        resources.ApplyResources(ultraTab1, "ultraTab1");
        ultraTab1.ForceApplyResources = "";
        ultraTab2.Key = "rightsTabPage";
        ultraTab2.TabPage = this.rightsTabPage;
        resources.ApplyResources(ultraTab2, "ultraTab2");
        ultraTab2.ForceApplyResources = "";
        ultraTab3.Key = "generalTabPage2";
        ultraTab3.TabPage = this.generalTabPage2;
        resources.ApplyResources(ultraTab3, "ultraTab3");
        ultraTab3.ForceApplyResources = "";
        ultraTab4.Key = "rolesTabPage";
        ultraTab4.TabPage = this.rolesTabPage;
        resources.ApplyResources(ultraTab4, "ultraTab4");
        ultraTab4.ForceApplyResources = "";
        ultraTab5.Key = "rightsListTabPage";
        ultraTab5.TabPage = this.rightsListTabPage;
        resources.ApplyResources(ultraTab5, "ultraTab5");
        ultraTab5.ForceApplyResources = "";
        this.mainTabControl.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5});
        // 
        // sharedControlsPage
        // 
        resources.ApplyResources(this.sharedControlsPage, "sharedControlsPage");
        this.sharedControlsPage.Name = "sharedControlsPage";
        // 
        // generalTabPage
        // 
        this.generalTabPage.Controls.Add(this.userGroupBox);
        this.generalTabPage.Controls.Add(this.credentialsGroupBox);
        this.generalTabPage.Controls.Add(this.contactGroupBox);
        resources.ApplyResources(this.generalTabPage, "generalTabPage");
        this.generalTabPage.Name = "generalTabPage";
        // 
        // userGroupBox
        // 
        resources.ApplyResources(this.userGroupBox, "userGroupBox");
        this.userGroupBox.Controls.Add(this.emailTextBox);
        this.userGroupBox.Controls.Add(this.phoneTextBox);
        this.userGroupBox.Controls.Add(this.userPictureBox);
        this.userGroupBox.Controls.Add(this.userNameLabel);
        this.userGroupBox.Controls.Add(this.logOnNameLabel);
        this.userGroupBox.Name = "userGroupBox";
        // 
        // emailTextBox
        // 
        resources.ApplyResources(this.emailTextBox, "emailTextBox");
        this.emailTextBox.Name = "emailTextBox";
        // 
        // phoneTextBox
        // 
        resources.ApplyResources(this.phoneTextBox, "phoneTextBox");
        this.phoneTextBox.Name = "phoneTextBox";
        // 
        // userPictureBox
        // 
        resources.ApplyResources(this.userPictureBox, "userPictureBox");
        this.userPictureBox.BackColor = System.Drawing.Color.Transparent;
        this.userPictureBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_mobilephone;
        this.userPictureBox.Name = "userPictureBox";
        this.userPictureBox.TabStop = false;
        // 
        // userNameLabel
        // 
        resources.ApplyResources(this.userNameLabel, "userNameLabel");
        this.userNameLabel.BackColor = System.Drawing.Color.Transparent;
        this.userNameLabel.Name = "userNameLabel";
        // 
        // logOnNameLabel
        // 
        resources.ApplyResources(this.logOnNameLabel, "logOnNameLabel");
        this.logOnNameLabel.BackColor = System.Drawing.Color.Transparent;
        this.logOnNameLabel.Name = "logOnNameLabel";
        // 
        // credentialsGroupBox
        // 
        resources.ApplyResources(this.credentialsGroupBox, "credentialsGroupBox");
        this.credentialsGroupBox.Controls.Add(this.descriptionTextBox);
        this.credentialsGroupBox.Controls.Add(this.lastNameTextBox);
        this.credentialsGroupBox.Controls.Add(this.firstNameTextBox);
        this.credentialsGroupBox.Controls.Add(this.credentialsPictureBox);
        this.credentialsGroupBox.Controls.Add(this.passwordLabel);
        this.credentialsGroupBox.Controls.Add(this.confirmPasswordLabel);
        this.credentialsGroupBox.Controls.Add(this.emailLabel);
        this.credentialsGroupBox.Name = "credentialsGroupBox";
        // 
        // descriptionTextBox
        // 
        resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
        this.descriptionTextBox.Name = "descriptionTextBox";
        // 
        // lastNameTextBox
        // 
        resources.ApplyResources(this.lastNameTextBox, "lastNameTextBox");
        this.lastNameTextBox.Name = "lastNameTextBox";
        this.lastNameTextBox.ValueChanged += new System.EventHandler(this.SaveOnEnter);
        // 
        // firstNameTextBox
        // 
        resources.ApplyResources(this.firstNameTextBox, "firstNameTextBox");
        this.firstNameTextBox.Name = "firstNameTextBox";
        this.firstNameTextBox.ValueChanged += new System.EventHandler(this.SaveOnValidated);
        // 
        // credentialsPictureBox
        // 
        this.credentialsPictureBox.BackColor = System.Drawing.Color.Transparent;
        this.credentialsPictureBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_information;
        resources.ApplyResources(this.credentialsPictureBox, "credentialsPictureBox");
        this.credentialsPictureBox.Name = "credentialsPictureBox";
        this.credentialsPictureBox.TabStop = false;
        // 
        // passwordLabel
        // 
        resources.ApplyResources(this.passwordLabel, "passwordLabel");
        this.passwordLabel.BackColor = System.Drawing.Color.Transparent;
        this.passwordLabel.Name = "passwordLabel";
        // 
        // confirmPasswordLabel
        // 
        resources.ApplyResources(this.confirmPasswordLabel, "confirmPasswordLabel");
        this.confirmPasswordLabel.BackColor = System.Drawing.Color.Transparent;
        this.confirmPasswordLabel.Name = "confirmPasswordLabel";
        // 
        // emailLabel
        // 
        resources.ApplyResources(this.emailLabel, "emailLabel");
        this.emailLabel.BackColor = System.Drawing.Color.Transparent;
        this.emailLabel.Name = "emailLabel";
        // 
        // contactGroupBox
        // 
        resources.ApplyResources(this.contactGroupBox, "contactGroupBox");
        this.contactGroupBox.Controls.Add(this.contactPictureBox);
        this.contactGroupBox.Controls.Add(this.phoneLabel);
        this.contactGroupBox.Controls.Add(this.mobileLabel);
        this.contactGroupBox.Controls.Add(this.extensionLabel);
        this.contactGroupBox.Controls.Add(this.notesLabel);
        this.contactGroupBox.Name = "contactGroupBox";
        // 
        // contactPictureBox
        // 
        resources.ApplyResources(this.contactPictureBox, "contactPictureBox");
        this.contactPictureBox.BackColor = System.Drawing.Color.Transparent;
        this.contactPictureBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user3;
        this.contactPictureBox.Name = "contactPictureBox";
        this.contactPictureBox.TabStop = false;
        // 
        // phoneLabel
        // 
        resources.ApplyResources(this.phoneLabel, "phoneLabel");
        this.phoneLabel.BackColor = System.Drawing.Color.Transparent;
        this.phoneLabel.Name = "phoneLabel";
        // 
        // mobileLabel
        // 
        resources.ApplyResources(this.mobileLabel, "mobileLabel");
        this.mobileLabel.BackColor = System.Drawing.Color.Transparent;
        this.mobileLabel.Name = "mobileLabel";
        // 
        // extensionLabel
        // 
        resources.ApplyResources(this.extensionLabel, "extensionLabel");
        this.extensionLabel.BackColor = System.Drawing.Color.Transparent;
        this.extensionLabel.Name = "extensionLabel";
        // 
        // notesLabel
        // 
        resources.ApplyResources(this.notesLabel, "notesLabel");
        this.notesLabel.BackColor = System.Drawing.Color.Transparent;
        this.notesLabel.Name = "notesLabel";
        // 
        // rightsTabPage
        // 
        this.rightsTabPage.Controls.Add(this.rightsGroupBox);
        this.rightsTabPage.Controls.Add(this.localeGroupBox);
        resources.ApplyResources(this.rightsTabPage, "rightsTabPage");
        this.rightsTabPage.Name = "rightsTabPage";
        // 
        // rightsGroupBox
        // 
        resources.ApplyResources(this.rightsGroupBox, "rightsGroupBox");
        this.rightsGroupBox.Controls.Add(this.CannotChangePasswordCheck);
        this.rightsGroupBox.Controls.Add(this.MustChangePasswordCheck);
        this.rightsGroupBox.Controls.Add(this.LockingDateCheck);
        this.rightsGroupBox.Controls.Add(this.LockingDatePicker);
        this.rightsGroupBox.Controls.Add(this.ActiveCheck);
        this.rightsGroupBox.Controls.Add(this.accessPictureBox);
        this.rightsGroupBox.Name = "rightsGroupBox";
        // 
        // CannotChangePasswordCheck
        // 
        resources.ApplyResources(this.CannotChangePasswordCheck, "CannotChangePasswordCheck");
        this.CannotChangePasswordCheck.BackColor = System.Drawing.Color.Transparent;
        this.CannotChangePasswordCheck.BackColorInternal = System.Drawing.Color.Transparent;
        this.CannotChangePasswordCheck.Name = "CannotChangePasswordCheck";
        // 
        // MustChangePasswordCheck
        // 
        resources.ApplyResources(this.MustChangePasswordCheck, "MustChangePasswordCheck");
        this.MustChangePasswordCheck.BackColor = System.Drawing.Color.Transparent;
        this.MustChangePasswordCheck.BackColorInternal = System.Drawing.Color.Transparent;
        this.MustChangePasswordCheck.Name = "MustChangePasswordCheck";
        // 
        // LockingDateCheck
        // 
        resources.ApplyResources(this.LockingDateCheck, "LockingDateCheck");
        this.LockingDateCheck.BackColor = System.Drawing.Color.Transparent;
        this.LockingDateCheck.BackColorInternal = System.Drawing.Color.Transparent;
        this.LockingDateCheck.Name = "LockingDateCheck";
        this.LockingDateCheck.CheckedChanged += new System.EventHandler(this.ExpiryChanged);
        // 
        // LockingDatePicker
        // 
        resources.ApplyResources(this.LockingDatePicker, "LockingDatePicker");
        this.LockingDatePicker.Name = "LockingDatePicker";
        this.LockingDatePicker.ValueChanged += new System.EventHandler(this.InitializeExpiryDate);
        // 
        // ActiveCheck
        // 
        resources.ApplyResources(this.ActiveCheck, "ActiveCheck");
        this.ActiveCheck.BackColor = System.Drawing.Color.Transparent;
        this.ActiveCheck.BackColorInternal = System.Drawing.Color.Transparent;
        this.ActiveCheck.Name = "ActiveCheck";
        this.ActiveCheck.CheckedChanged += new System.EventHandler(this.LimitedAccessChanged);
        // 
        // accessPictureBox
        // 
        resources.ApplyResources(this.accessPictureBox, "accessPictureBox");
        this.accessPictureBox.BackColor = System.Drawing.Color.Transparent;
        this.accessPictureBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user_lock1;
        this.accessPictureBox.Name = "accessPictureBox";
        this.accessPictureBox.TabStop = false;
        // 
        // localeGroupBox
        // 
        resources.ApplyResources(this.localeGroupBox, "localeGroupBox");
        this.localeGroupBox.Controls.Add(this.ConfirmPasswordEditor);
        this.localeGroupBox.Controls.Add(this.PasswordEditor);
        this.localeGroupBox.Controls.Add(this.NameEditor);
        this.localeGroupBox.Controls.Add(this.localeSeparatorGroupBox);
        this.localeGroupBox.Controls.Add(this.localePictureBox);
        this.localeGroupBox.Controls.Add(this.timeZoneLabel);
        this.localeGroupBox.Controls.Add(this.cultureLabel);
        this.localeGroupBox.Controls.Add(this.localeLabel);
        this.localeGroupBox.Name = "localeGroupBox";
        // 
        // ConfirmPasswordEditor
        // 
        resources.ApplyResources(this.ConfirmPasswordEditor, "ConfirmPasswordEditor");
        this.ConfirmPasswordEditor.Name = "ConfirmPasswordEditor";
        this.ConfirmPasswordEditor.PasswordChar = '*';
        this.ConfirmPasswordEditor.ValueChanged += new System.EventHandler(this.CaptureTimeZoneTag);
        // 
        // PasswordEditor
        // 
        resources.ApplyResources(this.PasswordEditor, "PasswordEditor");
        this.PasswordEditor.Name = "PasswordEditor";
        this.PasswordEditor.PasswordChar = '*';
        this.PasswordEditor.ValueChanged += new System.EventHandler(this.CaptureCultureTag);
        // 
        // NameEditor
        // 
        resources.ApplyResources(this.NameEditor, "NameEditor");
        this.NameEditor.Name = "NameEditor";
        this.NameEditor.ValueChanged += new System.EventHandler(this.SaveAction);
        // 
        // localeSeparatorGroupBox
        // 
        resources.ApplyResources(this.localeSeparatorGroupBox, "localeSeparatorGroupBox");
        this.localeSeparatorGroupBox.Name = "localeSeparatorGroupBox";
        // 
        // localePictureBox
        // 
        resources.ApplyResources(this.localePictureBox, "localePictureBox");
        this.localePictureBox.BackColor = System.Drawing.Color.Transparent;
        this.localePictureBox.Image = NORREFEN.ModeOne.Design.Properties.Resources.user3;
        this.localePictureBox.Name = "localePictureBox";
        this.localePictureBox.TabStop = false;
        // 
        // timeZoneLabel
        // 
        resources.ApplyResources(this.timeZoneLabel, "timeZoneLabel");
        this.timeZoneLabel.BackColor = System.Drawing.Color.Transparent;
        this.timeZoneLabel.Name = "timeZoneLabel";
        // 
        // cultureLabel
        // 
        resources.ApplyResources(this.cultureLabel, "cultureLabel");
        this.cultureLabel.BackColor = System.Drawing.Color.Transparent;
        this.cultureLabel.Name = "cultureLabel";
        // 
        // localeLabel
        // 
        resources.ApplyResources(this.localeLabel, "localeLabel");
        this.localeLabel.BackColor = System.Drawing.Color.Transparent;
        this.localeLabel.Name = "localeLabel";
        // 
        // generalTabPage2
        // 
        this.generalTabPage2.Controls.Add(this.rolesGroupBox);
        resources.ApplyResources(this.generalTabPage2, "generalTabPage2");
        this.generalTabPage2.Name = "generalTabPage2";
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
        resources.ApplyResources(appearance1, "appearance1");
        appearance1.ForeColor = System.Drawing.Color.Black;
        appearance1.BorderColor = System.Drawing.Color.White;
        appearance1.BackColor = System.Drawing.Color.White;
        this.rolesGrid.DisplayLayout.Appearance = appearance1;
        this.rolesGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.rolesGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        this.rolesGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.rolesGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.rolesGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.rolesGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
        this.rolesGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
        this.rolesGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
        this.rolesGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.rolesGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
        this.rolesGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
        this.rolesGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.rolesGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.rolesGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
        this.rolesGrid.DisplayLayout.Override.CellPadding = 0;
        this.rolesGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
        appearance2.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
        this.rolesGrid.DisplayLayout.Override.FilterRowAppearance = appearance2;
        this.rolesGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        this.rolesGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
        this.rolesGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance3.BackColor = System.Drawing.Color.FromArgb(255, 249, 170);
        this.rolesGrid.DisplayLayout.Override.RowAlternateAppearance = appearance3;
        this.rolesGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        this.rolesGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
        appearance4.BackColor = System.Drawing.Color.Orange;
        appearance4.ForeColor = System.Drawing.Color.Black;
        this.rolesGrid.DisplayLayout.Override.SelectedRowAppearance = appearance4;
        this.rolesGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
        this.rolesGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        this.rolesGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.rolesGrid.Name = "rolesGrid";
        this.rolesGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
        this.rolesGrid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.OnUserGridColumnPosChanged);
        this.rolesGrid.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.OnUserGridRowFilterChanged);
        this.rolesGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.OnUserGridCellChanged);
        this.rolesGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.OnUserGridInitializeLayout);
        this.rolesGrid.Resize += new System.EventHandler(this.ResizeUserGridColumns);
        // 
        // rolesTabPage
        // 
        this.rolesTabPage.Controls.Add(this.usersGroupBox);
        resources.ApplyResources(this.rolesTabPage, "rolesTabPage");
        this.rolesTabPage.Name = "rolesTabPage";
        // 
        // usersGroupBox
        // 
        resources.ApplyResources(this.usersGroupBox, "usersGroupBox");
        this.usersGroupBox.Controls.Add(this.RightsGrid);
        this.usersGroupBox.Name = "usersGroupBox";
        // 
        // RightsGrid
        // 
        resources.ApplyResources(this.RightsGrid, "RightsGrid");
        resources.ApplyResources(appearance5, "appearance5");
        appearance5.ForeColor = System.Drawing.Color.Black;
        appearance5.BackColor = System.Drawing.Color.White;
        appearance5.BorderColor = System.Drawing.Color.White;
        this.RightsGrid.DisplayLayout.Appearance = appearance5;
        this.RightsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.RightsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.RightsGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.RightsGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.RightsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
        this.RightsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
        this.RightsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
        this.RightsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
        this.RightsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
        this.RightsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.RightsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.RightsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
        this.RightsGrid.DisplayLayout.Override.CellPadding = 0;
        this.RightsGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
        appearance6.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
        this.RightsGrid.DisplayLayout.Override.FilterRowAppearance = appearance6;
        this.RightsGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        this.RightsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
        this.RightsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance7.BackColor = System.Drawing.Color.FromArgb(255, 249, 170);
        this.RightsGrid.DisplayLayout.Override.RowAlternateAppearance = appearance7;
        this.RightsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        this.RightsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
        appearance8.ForeColor = System.Drawing.Color.Black;
        appearance8.BackColor = System.Drawing.Color.Orange;
        this.RightsGrid.DisplayLayout.Override.SelectedRowAppearance = appearance8;
        this.RightsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
        this.RightsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        this.RightsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.RightsGrid.Name = "RightsGrid";
        this.RightsGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
        this.RightsGrid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.ResizeUsersColumn);
        this.RightsGrid.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.RefreshUsersFilter);
        this.RightsGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.MarkChanged);
        this.RightsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.OnSecondaryGridInitializeLayout);
        this.RightsGrid.Resize += new System.EventHandler(this.ResizeSecondaryGridColumns);
        // 
        // rightsListTabPage
        // 
        this.rightsListTabPage.Controls.Add(this.rightsListGroupBox);
        resources.ApplyResources(this.rightsListTabPage, "rightsListTabPage");
        this.rightsListTabPage.Name = "rightsListTabPage";
        // 
        // rightsListGroupBox
        // 
        resources.ApplyResources(this.rightsListGroupBox, "rightsListGroupBox");
        this.rightsListGroupBox.Controls.Add(this.effectiveRightsGrid);
        this.rightsListGroupBox.Name = "rightsListGroupBox";
        // 
        // effectiveRightsGrid
        // 
        resources.ApplyResources(this.effectiveRightsGrid, "effectiveRightsGrid");
        resources.ApplyResources(appearance9, "appearance9");
        appearance9.BackColor = System.Drawing.Color.White;
        appearance9.ForeColor = System.Drawing.Color.Black;
        appearance9.BorderColor = System.Drawing.Color.White;
        this.effectiveRightsGrid.DisplayLayout.Appearance = appearance9;
        this.effectiveRightsGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.effectiveRightsGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        this.effectiveRightsGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
        this.effectiveRightsGrid.DisplayLayout.MaxColScrollRegions = 1;
        this.effectiveRightsGrid.DisplayLayout.MaxRowScrollRegions = 1;
        this.effectiveRightsGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
        this.effectiveRightsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
        this.effectiveRightsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
        this.effectiveRightsGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.effectiveRightsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
        this.effectiveRightsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
        this.effectiveRightsGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.effectiveRightsGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
        this.effectiveRightsGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
        this.effectiveRightsGrid.DisplayLayout.Override.CellPadding = 0;
        this.effectiveRightsGrid.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.Contains;
        appearance10.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
        this.effectiveRightsGrid.DisplayLayout.Override.FilterRowAppearance = appearance10;
        this.effectiveRightsGrid.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
        this.effectiveRightsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
        this.effectiveRightsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
        appearance11.BackColor = System.Drawing.Color.FromArgb(255, 249, 170);
        this.effectiveRightsGrid.DisplayLayout.Override.RowAlternateAppearance = appearance11;
        this.effectiveRightsGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
        this.effectiveRightsGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.Fixed;
        appearance12.BackColor = System.Drawing.Color.Orange;
        appearance12.ForeColor = System.Drawing.Color.Black;
        this.effectiveRightsGrid.DisplayLayout.Override.SelectedRowAppearance = appearance12;
        this.effectiveRightsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
        this.effectiveRightsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
        this.effectiveRightsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
        this.effectiveRightsGrid.Name = "effectiveRightsGrid";
        this.effectiveRightsGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
        this.effectiveRightsGrid.AfterColPosChanged += new Infragistics.Win.UltraWinGrid.AfterColPosChangedEventHandler(this.ResizeRightsColumn);
        this.effectiveRightsGrid.AfterRowFilterChanged += new Infragistics.Win.UltraWinGrid.AfterRowFilterChangedEventHandler(this.RefreshRightsFilter);
        this.effectiveRightsGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ConfigureGridLayout);
        this.effectiveRightsGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.HideInactiveRows);
        this.effectiveRightsGrid.Resize += new System.EventHandler(this.ResizeRightsGlue);
        // 
        // applyButton
        // 
        resources.ApplyResources(this.applyButton, "applyButton");
        this.applyButton.Name = "applyButton";
        this.applyButton.Click += new System.EventHandler(this.ValidateAndRefresh);
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Click += new System.EventHandler(this.CancelClick);
        // 
        // changePasswordButton
        // 
        resources.ApplyResources(this.changePasswordButton, "changePasswordButton");
        this.changePasswordButton.Name = "changePasswordButton";
        this.changePasswordButton.Click += new System.EventHandler(this.OkClick);
        // 
        // toolbarsManager
        // 
        this.toolbarsManager.DesignerFlags = 1;
        this.toolbarsManager.DockWithinContainer = this;
        this.toolbarsManager.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
        this.toolbarsManager.IsGlassSupported = false;
        this.toolbarsManager.Office2007UICompatibility = false;
        this.toolbarsManager.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
        this.toolbarsManager.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.Default;
        this.toolbarsManager.Ribbon.QuickAccessToolbar.Visible = false;
        this.toolbarsManager.Ribbon.Visible = true;
        // 
        // topDockArea
        // 
        this.topDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.topDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        resources.ApplyResources(this.topDockArea, "topDockArea");
        this.topDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
        this.topDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.topDockArea.InitialResizeAreaExtent = 8;
        this.topDockArea.Name = "topDockArea";
        this.topDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // bottomDockArea
        // 
        this.bottomDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.bottomDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        resources.ApplyResources(this.bottomDockArea, "bottomDockArea");
        this.bottomDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
        this.bottomDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.bottomDockArea.InitialResizeAreaExtent = 8;
        this.bottomDockArea.Name = "bottomDockArea";
        this.bottomDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // leftDockArea
        // 
        this.leftDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.leftDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        resources.ApplyResources(this.leftDockArea, "leftDockArea");
        this.leftDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
        this.leftDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.leftDockArea.Name = "leftDockArea";
        this.leftDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // rightDockArea
        // 
        this.rightDockArea.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
        this.rightDockArea.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
        resources.ApplyResources(this.rightDockArea, "rightDockArea");
        this.rightDockArea.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
        this.rightDockArea.ForeColor = System.Drawing.SystemColors.ControlText;
        this.rightDockArea.InitialResizeAreaExtent = 8;
        this.rightDockArea.Name = "rightDockArea";
        this.rightDockArea.ToolbarsManager = this.toolbarsManager;
        // 
        // UserEditForm
        // 
        this.AcceptButton = this.changePasswordButton;
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.Controls.Add(this.toolbarPanel);
        this.Controls.Add(this.topDockArea);
        this.Controls.Add(this.leftDockArea);
        this.Controls.Add(this.rightDockArea);
        this.Controls.Add(this.bottomDockArea);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "UserEditForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfirmClose);
        this.Load += new System.EventHandler(this.ApplyDefaults);
        ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
        this.mainTabControl.ResumeLayout(false);
        this.generalTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.userGroupBox)).EndInit();
        this.userGroupBox.ResumeLayout(false);
        this.userGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.emailTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.phoneTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.userPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.credentialsGroupBox)).EndInit();
        this.credentialsGroupBox.ResumeLayout(false);
        this.credentialsGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.descriptionTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lastNameTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.firstNameTextBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.credentialsPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.contactGroupBox)).EndInit();
        this.contactGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.contactPictureBox)).EndInit();
        this.rightsTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rightsGroupBox)).EndInit();
        this.rightsGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.CannotChangePasswordCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MustChangePasswordCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LockingDateCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.LockingDatePicker)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.ActiveCheck)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.accessPictureBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.localeGroupBox)).EndInit();
        this.localeGroupBox.ResumeLayout(false);
        this.localeGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.ConfirmPasswordEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.PasswordEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.NameEditor)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.localeSeparatorGroupBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.localePictureBox)).EndInit();
        this.generalTabPage2.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rolesGroupBox)).EndInit();
        this.rolesGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rolesGrid)).EndInit();
        this.rolesTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.usersGroupBox)).EndInit();
        this.usersGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.RightsGrid)).EndInit();
        this.rightsListTabPage.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.rightsListGroupBox)).EndInit();
        this.rightsListGroupBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.effectiveRightsGrid)).EndInit();
        this.toolbarPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
        this.ResumeLayout(false);
    }
}
