/*
 * Handles the events of the user edit form. The constructor checks the caller's right, decides
 * whether the form may stay open and keeps the user, user list and role objects that the other
 * handlers work on. Apply, OK and Cancel, along with the closing prompt, all call
 * HasPendingChanges before SaveUser and LoadUser. The account-lock check boxes and the lock-date
 * editor enable one another and keep the date no earlier than tomorrow. The grid handlers read the
 * roles and rights grids, set their layout, resize a glued column and flag role edits through
 * RolesChanged, which feeds UpdateSaveButtonState.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using NORREFEN.Helper;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;

/// <summary>
/// Form for displaying and editing user details.
/// </summary>
internal partial class UserEditForm : Form
{
    private ModeOneUser currentUser;
    private ModeOneUserRoles UserRoles;
    private ModeOneUsers Users;
    /// <summary>
    /// Set to true by MarkChanged on any role grid cell change and never cleared in these handlers.
    /// </summary>
    private bool RolesChanged;
    private bool CanSaveRoles;

    private UltraButton applyButton;
    private UltraTabControl mainTabControl;
    private UltraTabSharedControlsPage sharedControlsPage;
    private UltraTabPageControl generalTabPage;
    private UltraGroupBox userGroupBox;
    private UltraTextEditor emailTextBox;
    private UltraTextEditor phoneTextBox;
    private PictureBox userPictureBox;
    private Label userNameLabel;
    private Label logOnNameLabel;
    private UltraGroupBox credentialsGroupBox;
    private UltraTextEditor descriptionTextBox;
    private UltraTextEditor lastNameTextBox;
    private UltraTextEditor firstNameTextBox;
    private PictureBox credentialsPictureBox;
    private Label passwordLabel;
    private Label confirmPasswordLabel;
    private Label emailLabel;
    private UltraGroupBox contactGroupBox;
    private PictureBox contactPictureBox;
    private Label phoneLabel;
    private Label mobileLabel;
    private Label extensionLabel;
    private Label notesLabel;
    private UltraTabPageControl rightsTabPage;
    private UltraGroupBox rightsGroupBox;
    private UltraCheckEditor CannotChangePasswordCheck;
    private UltraCheckEditor MustChangePasswordCheck;
    private UltraCheckEditor LockingDateCheck;
    private UltraDateTimeEditor LockingDatePicker;
    private UltraCheckEditor ActiveCheck;
    private PictureBox accessPictureBox;
    private UltraGroupBox localeGroupBox;
    private UltraTextEditor ConfirmPasswordEditor;
    private UltraTextEditor PasswordEditor;
    private UltraTextEditor NameEditor;
    private UltraGroupBox accountGroupBox;
    private PictureBox localePictureBox;
    private Label timeZoneLabel;
    private Label cultureLabel;
    private Label localeLabel;
    private UltraTabPageControl generalTabPage2;
    private UltraGroupBox rolesGroupBox;
    private UltraGrid rolesGrid;
    private UltraTabPageControl rolesTabPage;
    private UltraGroupBox usersGroupBox;
    private UltraGrid RightsGrid;
    private UltraTabPageControl rightsListTabPage;
    private UltraGroupBox rightsListGroupBox;
    private UltraGrid effectiveRightsGrid;
    private UltraButton cancelButton;
    private UltraButton changePasswordButton;
    private UltraToolbarsManager toolbarsManager;
    private Panel toolbarPanel;
    private UltraToolbarsDockArea topDockArea;
    private UltraToolbarsDockArea bottomDockArea;
    private UltraToolbarsDockArea leftDockArea;
    private UltraToolbarsDockArea rightDockArea;

    private IContainer components = null;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserEditForm"/> class.
    /// </summary>
    public UserEditForm(ref ModeOneUser user, ref ModeOneUsers users, ref ModeOneUserRoles userRoles)
    {
        #region Check rights
        // The right is checked before any control exists, so a refusal below closes the form
        // without building its layout.
        Boolean hasRight = RightsValidator.aet(Information.MakeRightString(Rights.OpenUserAccountEditor));
        #endregion

        if (!hasRight)
        {
            // The message box is shown first, and Close and return then skip InitializeComponent
            // and the storing of the passed objects.
            GUI.CustomMessageBox.Show(GUI.WindowType.OK, GUI.HeaderImage.Lock, Language.Lang.ErrorMissingRight, String.Empty, false, false);
            this.Close();
            return;
        }

        this.InitializeComponent();

        if (null != user)
        {
            if (null == users)
                this.Close();

            // Closes when the edited user carries the fixed name returned by Module.ap and that
            // name differs from the logged-on name, compared case-insensitively with the invariant
            // culture. For example, an editor logged on under a different name cannot open that
            // account, while a logged-on name differing only in case can.
            if (user.Name == Module.ap<string>(1677560073u) && user.Name.ToUpper(CultureInfo.InvariantCulture) != RightsValidator.LogOnName.ToUpper(CultureInfo.InvariantCulture))
                this.Close();

            this.currentUser = user;
            this.Users = users;
            this.UserRoles = userRoles;

            // Without a database configuration the user group box is hidden, so its fields are not
            // shown for editing.
            if (!ModeOneConfiguration.UseDatabase)
                this.userGroupBox.Visible = false;
        }
        else
        {
            this.Close();
            return;
        }
    }

    #region Event Handlers

    /// <summary>
    /// The signature matches a FormClosing handler. Closing is cancelled only when there are
    /// pending changes and the discard question is answered No or Cancel. Without pending changes
    /// the form closes with no prompt.
    /// </summary>
    private void ConfirmClose(Object a, FormClosingEventArgs b)
    {
        Boolean c = false;
        Boolean d = this.HasPendingChanges();

        if (d)
        {
            DialogResult e = NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.YesNo, NORREFEN.Helper.GUI.HeaderImage.Question,
                                                    NORREFEN.ModeOne.Design.Language.Lang.QuestionDiscard_Text, string.Empty, false, false);

            c = (e == DialogResult.Cancel || e == DialogResult.No);
        }

        if (c)
            b.Cancel = true;
    }

    /// <summary>
    /// Reloads the user through LoadUser, replacing whatever the controls currently hold.
    /// </summary>
    private void ApplyDefaults(Object a, EventArgs b)
    {
        this.LoadUser();
    }

    /// <summary>
    /// Does nothing unless there are pending changes. It reloads only after SaveUser succeeds, so a
    /// failed save leaves the user's edits in the controls.
    /// </summary>
    private void ValidateAndRefresh(Object a, EventArgs b)
    {
        Boolean c = this.HasPendingChanges();

        if (!c)
            return;

        if (!this.SaveUser())
            return;

        this.LoadUser();
    }

    private void CancelClick(Object a, EventArgs b)
    {
        this.Close();
    }

    /// <summary>
    /// DialogResult becomes OK when nothing is pending or when the save succeeds. After a failed
    /// save, Close is still called with the changes still pending, so ConfirmClose, if it handles
    /// closing, will ask whether to discard them.
    /// </summary>
    private void OkClick(Object a, EventArgs b)
    {
        Boolean c = this.HasPendingChanges();

        if (c)
        {
            if (this.SaveUser())
            {
                this.DialogResult = DialogResult.OK;
            }
        }
        else
        {
            this.DialogResult = DialogResult.OK;
        }

        this.Close();
        this.changePasswordButton.Select();
    }

    /// <summary>
    /// Only an active account can use the password and lock-date options. Clearing Active disables
    /// all three check boxes and unticks the lock-date box, which in turn can drive ExpiryChanged.
    /// </summary>
    private void LimitedAccessChanged(Object a, EventArgs b)
    {
        Boolean c = false == this.ActiveCheck.Checked;
        this.CannotChangePasswordCheck.Enabled = this.ActiveCheck.Checked;
        this.MustChangePasswordCheck.Enabled = this.ActiveCheck.Checked;
        this.LockingDateCheck.Enabled = this.ActiveCheck.Checked;
        if (c)
            this.LockingDateCheck.Checked = false;
    }

    /// <summary>
    /// While the lock-date box is enabled, the picker follows its tick state and any date before
    /// tomorrow is moved to tomorrow. For example, with today being day D, a value of D becomes D+1
    /// and a value of D+1 stays. When the box is disabled, the picker is always disabled.
    /// </summary>
    private void ExpiryChanged(Object a, EventArgs b)
    {
        if (this.LockingDateCheck.Enabled)
        {
            Boolean c = Convert.ToDateTime(this.LockingDatePicker.Value) < DateTime.Today.AddDays(1);
            this.LockingDatePicker.Enabled = this.LockingDateCheck.Checked;
            if (c)
                this.LockingDatePicker.Value = DateTime.Today.AddDays(1);
        }
        else
        {
            this.LockingDatePicker.Enabled = false;
        }
    }

    /// <summary>
    /// SaveAction, SaveOnValidated and SaveOnEnter differ only in the event they serve, and each
    /// one refreshes the save button state.
    /// </summary>
    private void SaveAction(Object a, EventArgs b)
    {
        this.UpdateSaveButtonState();
    }

    private void SaveOnValidated(Object a, EventArgs b)
    {
        this.UpdateSaveButtonState();
    }

    private void SaveOnEnter(Object a, EventArgs b)
    {
        this.UpdateSaveButtonState();
    }

    /// <summary>
    /// Besides refreshing the save button, stores the current password text in the password
    /// editor's Tag.
    /// </summary>
    private void CaptureCultureTag(Object a, EventArgs b)
    {
        this.UpdateSaveButtonState();

        this.PasswordEditor.Tag = this.PasswordEditor.Text;
    }

    /// <summary>
    /// Besides refreshing the save button, stores the current confirmation text in the confirmation
    /// editor's Tag.
    /// </summary>
    private void CaptureTimeZoneTag(Object a, EventArgs b)
    {
        this.UpdateSaveButtonState();

        this.ConfirmPasswordEditor.Tag = this.ConfirmPasswordEditor.Text;
    }

    private void BlockBraceKeys(Object a, KeyPressEventArgs b)
    {
        // Marking the key press as handled stops the brace from being typed into the control.
        if (b.KeyChar == '{' || b.KeyChar == '}')
            b.Handled = true;
    }

    /// <summary>
    /// A value that Convert cannot turn into a DateTime makes the handler return and leave the
    /// picker alone. A convertible value before tomorrow is raised to tomorrow, the same rule that
    /// ExpiryChanged applies.
    /// </summary>
    private void InitializeExpiryDate(Object a, EventArgs b)
    {
        DateTime c;

        try
        {
            c = Convert.ToDateTime(this.LockingDatePicker.Value);
        }
        catch
        {
            return;
        }

        Boolean d = c < DateTime.Today.AddDays(1);

        if (!d)
            return;

        this.LockingDatePicker.Value = DateTime.Today.AddDays(1);
    }

    private void ResizeRightsColumn(Object a, AfterColPosChangedEventArgs b)
    {
        // Passes the grid by reference along with a column key from Module.at, so the helper can
        // resize that glued column after the columns have been moved.
        NORREFEN.Helper.Infragistics.UltraWinGridHelper.ResizeGluedColumn(ref effectiveRightsGrid, Module.at<string>(2081290327u));
    }

    private void RefreshRightsFilter(object a, AfterRowFilterChangedEventArgs b)
    {
        // After a filter change the visible rows differ, so the glued column of the effective
        // rights grid is resized again.
        this.ResizeRightsGlue(a, new EventArgs());
    }

    private void ConfigureGridLayout(Object a, InitializeLayoutEventArgs b)
    {
        // Every column starts out read-only, without auto-complete, hidden and left-aligned, and
        // only the columns named below are shown afterwards.
        foreach (UltraGridColumn c in b.Layout.Bands[0].Columns)
        {
            c.CellActivation = Activation.NoEdit;
            c.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
            c.Hidden = true;
            c.Header.Appearance.TextHAlign = HAlign.Left;
        }

        // A click selects the whole row instead of entering a cell, which fits the read-only
        // cells.
        b.Layout.Override.CellClickAction = CellClickAction.RowSelect;
        b.Layout.Override.FilterClearButtonLocation = FilterClearButtonLocation.Row;
        b.Layout.Override.FilterRowSpacingAfter = 3;
        b.Layout.Override.FilterOperatorLocation = FilterOperatorLocation.WithOperand;
        b.Layout.Bands[0].Override.MinRowHeight = 28;

        // Column keys come from Module lookups, and a key missing from the band would make the
        // indexer fail while the layout is set up.
        b.Layout.Bands[0].Columns[Module.ap<string>(365201852u)].Header.Caption = NORREFEN.ModeOne.Design.Language.Lang.CaptionRight;
        b.Layout.Bands[0].Columns[Module.ao<string>(902611085u)].Header.Caption = NORREFEN.ModeOne.Design.Language.Lang.CaptionSource;
        b.Layout.Bands[0].Columns[Module.aq<string>(2074631220u)].Header.Caption = NORREFEN.ModeOne.Design.Language.Lang.CaptionDescription;

        b.Layout.Bands[0].Columns[Module.ao<string>(48617654u)].Width = 150;
        b.Layout.Bands[0].Columns[Module.ao<string>(902611085u)].Width = 100;

        // Only these three columns are made visible again, and one of them also gets the atom
        // image in every cell.
        b.Layout.Bands[0].Columns[Module.aq<string>(2088999028u)].Hidden = false;
        b.Layout.Bands[0].Columns[Module.aq<string>(2088999028u)].CellAppearance.Image = NORREFEN.ModeOne.Design.Properties.Resources.atom;
        b.Layout.Bands[0].Columns[Module.ap<string>(3020423981u)].Hidden = false;

        b.Layout.Bands[0].Columns[Module.at<string>(2081290327u)].Hidden = false;
        b.Layout.Bands[0].Columns[Module.aq<string>(2558536579u)].SortIndicator = SortIndicator.Ascending;

        // Resizes the glued column once the widths and visibility are final.
        this.ResizeRightsGlue(a, new EventArgs());
    }

    private void HideInactiveRows(Object a, InitializeRowEventArgs b)
    {
        // A row stays visible only when the flag cell converts to true. Null converts to false, so
        // such rows are hidden.
        if (true == Convert.ToBoolean(b.Row.Cells[Module.at<string>(1093681148u)].Value))
        {
            b.Row.Hidden = false;
        }
        else
        {
            b.Row.Hidden = true;
        }
    }

    private void ResizeRightsGlue(Object a, EventArgs b)
    {
        // Uses a different Module key from ResizeRightsColumn but works on the same effective
        // rights grid.
        NORREFEN.Helper.Infragistics.UltraWinGridHelper.ResizeGluedColumn(ref effectiveRightsGrid, Module.ar<string>(3668247373u));
    }

    private void ResizeUsersColumn(Object a, AfterColPosChangedEventArgs b)
    {
        // Works like ResizeRightsColumn, but for RightsGrid and its own glued column key.
        NORREFEN.Helper.Infragistics.UltraWinGridHelper.ResizeGluedColumn(ref RightsGrid, Module.ap<string>(2795693564u));
    }

    private void RefreshUsersFilter(Object a, AfterRowFilterChangedEventArgs b)
    {
        // Hands the work to ResizeSecondaryGridColumns and passes on the original sender.
        this.ResizeSecondaryGridColumns(a, new EventArgs());
    }

    private void MarkChanged(Object a, CellEventArgs b)
    {
        // Any cell change marks the roles as changed before the save button is refreshed, so the
        // button state can take the role edits into account.
        this.RolesChanged = true;
        this.UpdateSaveButtonState();
    }

    #endregion
}
