/*
 * Fills the user edit form from currentUser and then hides or locks parts of it according to the
 * rights of whoever is using the form. LoadUser copies the account fields into the controls and
 * removes tabs for the built-in administrator and for missing rights. It also ticks the direct
 * rights, roles and effective rights in three grids, and calls DisableEditing when the viewer may
 * not add or edit this account. UpdateSaveButtonState checks PasswordEditor.Enabled, which
 * DisableEditing clears, so a locked form stays locked when the buttons are re-evaluated.
 */
using NORREFEN.ModeOne.Data;
using System;
using System.Data;
using System.Windows.Forms;

internal partial class UserEditForm : Form
{
    private void LoadUser()
    {
        ActiveCheck.Checked = currentUser.Active;
        LockingDateCheck.Checked = currentUser.HasLockingDate;
        CannotChangePasswordCheck.Checked = currentUser.UserCantChangePassword;
        MustChangePasswordCheck.Checked = currentUser.UserMustChangePassword;

        notesLabel.Text = currentUser.No.ToString();
        mobileLabel.Text = currentUser.ToString();

        NameEditor.Text = currentUser.Name;
        descriptionTextBox.Text = currentUser.Description;
        emailTextBox.Text = currentUser.Email;
        firstNameTextBox.Text = currentUser.FirstName;
        lastNameTextBox.Text = currentUser.LastName;

        PasswordEditor.Text = currentUser.Password;
        // Tag keeps the password as loaded, while Text can change as the user types.
        PasswordEditor.Tag = currentUser.Password;
        phoneTextBox.Text = currentUser.Phone;
        ConfirmPasswordEditor.Text = currentUser.Password;
        ConfirmPasswordEditor.Tag = currentUser.Password;

        LockingDatePicker.Value = currentUser.LockingDate;

        // The built-in administrator account keeps its name, state and rights.
        if (currentUser.Name == Strings.AdministratorName)
        {
            ActiveCheck.Enabled = false;
            LockingDateCheck.Enabled = false;
            NameEditor.Enabled = false;
            CannotChangePasswordCheck.Enabled = false;
            MustChangePasswordCheck.Enabled = false;

            // The administrator account loses these three tabs whatever rights the viewer holds.
            mainTabControl.Tabs.Remove(rolesTabPage.Tab);
            mainTabControl.Tabs.Remove(generalTabPage2.Tab);
            mainTabControl.Tabs.Remove(rightsListTabPage.Tab);
        }

        // The direct-rights grid is filled only when the viewer holds SetRights and at least one
        // right is registered.
        if (!RightsValidator.HasRight(Information.MakeRightString(Rights.SetRights)))
        {
            mainTabControl.Tabs.Remove(rightsListTabPage.Tab);
            mainTabControl.Tabs.Remove(rolesTabPage.Tab);
        }
        else if (RightsRegistry.Count > 0)
        {
            // If anything in this block throws, the catch removes both rights tabs, so a partly
            // filled grid is not left showing.
            try
            {
                RightsGrid.DataSource = RightsRegistry.GetRightsTable();

                foreach (DataRow row in ((DataTable)RightsGrid.DataSource).Rows)
                {
                    // Cells that are not a ModeOneRight stay unchecked. CheckRight gets no role
                    // collection and false here, whereas the effective-rights grid below passes
                    // UserRoles and true.
                    if (row[Strings.MitID] is ModeOneRight
                        && currentUser.CheckRight((ModeOneRight)row[Strings.MitID], null, false))
                    {
                        row[Strings.Checked] = true;
                    }
                }
            }
            catch
            {
                // For those with no permission.
                mainTabControl.Tabs.Remove(rolesTabPage.Tab);
                mainTabControl.Tabs.Remove(rightsListTabPage.Tab);
            }
        }

        // The roles tab needs both SetRights and OpenUserRoleEditor; lacking either one removes
        // it.
        if (!RightsValidator.HasRight(Information.MakeRightString(Rights.SetRights))
            || !RightsValidator.HasRight(Information.MakeRightString(Rights.OpenUserRoleEditor)))
        {
            mainTabControl.Tabs.Remove(generalTabPage2.Tab);
        }
        else if (UserRoles.Count > 0)
        {
            rolesGrid.DataSource = UserRoles.GetUserRolesList();

            foreach (DataRow row in ((DataTable)rolesGrid.DataSource).Rows)
            {
                if (currentUser.HasRole((ModeOneUserRole)row[Strings.ModeOneUserRole]))
                {
                    row[Strings.Checked] = true;
                }
            }
        }

        // Filled whatever the viewer's rights or the registry count, and every ModeOneRight row is
        // set to true or false.
        effectiveRightsGrid.DataSource = RightsRegistry.GetRightsTable();

        foreach (DataRow row in ((DataTable)effectiveRightsGrid.DataSource).Rows)
        {
            // This is an exact type test, so unlike the is-test above, instances of types derived
            // from ModeOneRight are skipped.
            if (row[Strings.MitID].GetType() != typeof(ModeOneRight))
            {
                continue;
            }

            ModeOneRight right = (ModeOneRight)row[Strings.MitID];
            if (currentUser.CheckRight(right, UserRoles, true))
            {
                row[Strings.Checked] = true;
            }
            else
            {
                row[Strings.Checked] = false;
            }
        }

        // Calling the handler directly makes whatever it updates match the loaded locking-date
        // values before the user changes anything.
        ExpiryChanged(this, new EventArgs());

        // With AddUserAccount but not EditUserAccount, a new account (No 0) stays editable and an
        // existing one (No 5) is locked. With EditUserAccount only, it is the reverse. With
        // neither right, the form is always locked.
        if (!RightsValidator.HasRight(Information.MakeRightString(Rights.AddUserAccount)))
        {
            if (currentUser.No <= 0
                || !RightsValidator.HasRight(Information.MakeRightString(Rights.EditUserAccount)))
            {
                DisableEditing();
            }
        }
        else if (currentUser.No > 0
            && !RightsValidator.HasRight(Information.MakeRightString(Rights.EditUserAccount)))
        {
            DisableEditing();
        }
    }

    private void UpdateSaveButtonState()
    {
        string name = NameEditor.Text;
        string password = PasswordEditor.Text;
        string confirm = ConfirmPasswordEditor.Text;
        // Concatenating the two names means either one is enough: first "Ann" and last "" give
        // "Ann", which is not empty.
        string fullName = firstNameTextBox.Text + lastNameTextBox.Text;

        // The buttons start disabled, so they end enabled only when every check below passes.
        applyButton.Enabled = false;
        changePasswordButton.Enabled = false;

        // Once DisableEditing has turned the password editor off, a grid edit does not turn saving back on.
        if (!PasswordEditor.Enabled
            || string.IsNullOrEmpty(name)
            || string.IsNullOrEmpty(password)
            || string.IsNullOrEmpty(confirm)
            || string.IsNullOrEmpty(fullName))
        {
            applyButton.Enabled = false;
            changePasswordButton.Enabled = false;
        }
        else
        {
            applyButton.Enabled = true;
            changePasswordButton.Enabled = true;
        }
    }

    /// <summary>
    /// Turns off every editable field and both buttons. Tabs and grids are left as they are.
    /// </summary>
    private void DisableEditing()
    {
        NameEditor.Enabled = false;
        ActiveCheck.Enabled = false;
        LockingDateCheck.Enabled = false;
        LockingDatePicker.Enabled = false;
        CannotChangePasswordCheck.Enabled = false;
        MustChangePasswordCheck.Enabled = false;

        PasswordEditor.Enabled = false;
        ConfirmPasswordEditor.Enabled = false;

        lastNameTextBox.Enabled = false;
        firstNameTextBox.Enabled = false;
        descriptionTextBox.Enabled = false;
        emailTextBox.Enabled = false;
        phoneTextBox.Enabled = false;

        changePasswordButton.Enabled = false;
        applyButton.Enabled = false;
    }

    protected override void Dispose(bool disposing)
    {
        // components is null when the designer created no components, so it is only disposed when
        // it exists.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
