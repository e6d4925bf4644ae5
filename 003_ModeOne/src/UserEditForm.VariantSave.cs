/*
 * Validates the user edit form's input and copies it into the user being edited, then applies the
 * rights and roles ticked in the two grids. SaveUser stops and returns false if a changed name is
 * reported by Users.IsUserAccountAvailable, if the password confirmation differs, or if setting
 * the password throws. Otherwise it returns true. Rights and roles are applied only when the
 * account is not named "Admin" and the current session holds the SetRights right. Only that full
 * path clears RolesChanged and CanSaveRoles.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;

internal partial class UserEditForm : Form
{
    /// <summary>
    /// User object that SaveUser overwrites with the values from every editor on the form.
    /// </summary>
    private ModeOneUser currentUser;

    private ModeOneUserRoles UserRoles;

    private ModeOneUsers Users;

    /// <summary>
    /// Cleared by SaveUser only after the rights sync; the early returns leave it as it was.
    /// </summary>
    private bool RolesChanged;

    private bool CanSaveRoles;

    private UltraTextEditor emailTextBox;
    private UltraTextEditor phoneTextBox;
    private UltraTextEditor descriptionTextBox;
    private UltraTextEditor lastNameTextBox;
    private UltraTextEditor firstNameTextBox;
    private UltraCheckEditor CannotChangePasswordCheck;
    private UltraCheckEditor MustChangePasswordCheck;
    private UltraCheckEditor LockingDateCheck;
    private UltraDateTimeEditor LockingDatePicker;
    private UltraCheckEditor ActiveCheck;
    private UltraTextEditor ConfirmPasswordEditor;
    private UltraTextEditor PasswordEditor;
    private UltraTextEditor NameEditor;
    private UltraGrid rolesGrid;
    private UltraGrid RightsGrid;

    #region check

    private bool SaveUser()
    {
        // Only a changed name is looked up, so re-saving an unchanged name cannot collide with its
        // own account.
        bool nameChanged = currentUser.Name != NameEditor.Text;
        if (nameChanged)
        {
            if (Users.IsUserAccountAvailable(NameEditor.Text))
            {
                CustomMessageBox.Show(WindowType.CancelWarning, HeaderImage.Warning, Lang.ErrorUserAccountAlreadyExists, string.Empty, false, false);
                return false;
            }
        }

        if (PasswordEditor.Text != ConfirmPasswordEditor.Text)
        {
            CustomMessageBox.Show(WindowType.CancelWarning, HeaderImage.Warning, Lang.ErrorUserEntryPassword, string.Empty, false, false);
            // The confirmation is emptied so the user must type it again; the password editor
            // keeps its text.
            ConfirmPasswordEditor.Text = string.Empty;
            return false;
        }

        // Fields are copied only after both checks pass, so a rejected entry leaves currentUser
        // unchanged.
        currentUser.Name = NameEditor.Text;
        currentUser.Active = ActiveCheck.Checked;
        currentUser.Description = descriptionTextBox.Text;
        currentUser.Email = emailTextBox.Text;
        currentUser.FirstName = firstNameTextBox.Text;
        currentUser.HasLockingDate = LockingDateCheck.Checked;
        currentUser.LastName = lastNameTextBox.Text;
        // The locking date is converted with the current culture and stored even when
        // HasLockingDate is false.
        currentUser.LockingDate = Convert.ToDateTime(LockingDatePicker.Value, CultureInfo.CurrentCulture);
        currentUser.Phone = phoneTextBox.Text;
        currentUser.UserCantChangePassword = CannotChangePasswordCheck.Checked;
        currentUser.UserMustChangePassword = MustChangePasswordCheck.Checked;

        try
        {
            // The password is replaced only when the hash of the editor's Tag does not match the
            // stored one. The Text and Tag of both editors are then refreshed from
            // currentUser.Password, so the next save compares against the stored value.
            if (!currentUser.PasswordMatches(PasswordHasher.Hash(PasswordEditor.Tag.ToString())))
            {
                currentUser.Password = PasswordEditor.Text;
                PasswordEditor.Text = currentUser.Password;
                PasswordEditor.Tag = currentUser.Password;
                ConfirmPasswordEditor.Text = currentUser.Password;
                ConfirmPasswordEditor.Tag = currentUser.Password;
            }
        }
        catch (Exception ex)
        {
            // The fields assigned above stay changed on currentUser even though false is returned.
            CustomMessageBox.Show(WindowType.CancelWarning, HeaderImage.Warning, Lang.ErrorCreateUserAccount, ex.Message, false, true);
            return false;
        }

        if (currentUser.Name == "Admin")
        {
            return true;
        }

        // Without the SetRights right the save still succeeds, but grid selections are ignored.
        if (!RightsValidator.HasRight(Information.MakeRightString(Rights.SetRights)))
        {
            return true;
        }

        if (RightsRegistry.Count > 0)
        {
            // Column 0 of each row holds the right object; a ticked row adds it, an unticked row
            // removes it. A row that throws is skipped and the loop continues.
            foreach (DataRow row in ((DataTable)RightsGrid.DataSource).Rows)
            {
                try
                {
                    if (Convert.ToBoolean(row["RIGHT_SELECTED_COLUMN"]))
                    {
                        currentUser.AddRight((ModeOneRight)row[0]);
                    }
                    else
                    {
                        currentUser.RemoveRight((ModeOneRight)row[0]);
                    }
                }
                catch
                {
                }
            }
        }

        RolesChanged = false;

        if (UserRoles.Count > 0)
        {
            // Roles follow the same pattern as rights, with column 0 holding the role and failing
            // rows skipped.
            foreach (DataRow row in ((DataTable)rolesGrid.DataSource).Rows)
            {
                try
                {
                    if (Convert.ToBoolean(row["ROLE_SELECTED_COLUMN"]))
                    {
                        currentUser.AddRole((ModeOneUserRole)row[0]);
                    }
                    else
                    {
                        currentUser.RemoveRole((ModeOneUserRole)row[0]);
                    }
                }
                catch
                {
                }
            }
        }

        CanSaveRoles = false;
        return true;
    }
    #endregion
}
