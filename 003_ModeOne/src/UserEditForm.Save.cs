/*
 * Copies the values of the user edit form's controls into the user being edited and returns
 * whether the save went through. The name must not already exist and the two password boxes must
 * match before anything is copied. The password is then stored through SetPassword. For any
 * account except the generic system account, and only when the caller holds the SetRights right,
 * each row of the rights and roles grids is applied to or removed from the user. After that the
 * dirty flags are cleared.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Permissions;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Data;

namespace NORREFEN.ModeOne.Design
{
internal partial class UserEditForm : Form
{
	#region Private Methods

	/// <summary>
	/// Every false return first shows a warning box, and the generic system account returns true
	/// before any rights or roles are touched.
	/// </summary>
	private Boolean SaveUser()
	{
		Boolean nameChanged = CurrentUser.Name != NameTextBox.Text;

        // Determine here if the user name exists already in ModeOne. This only needs to happen when the name
		//  has been changed.
		if (nameChanged && UserList.ContainsUser(NameTextBox.Text) == true)
		{
			CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, NORREFEN.ModeOne.Design.Language.Lang.ErrorUserAccountAlreadyExists, string.Empty, false, false);
			return false;
		}

        // Both checks run before any field is assigned, so a rejected name or password leaves
        // CurrentUser unchanged.
        if (PasswordTextBox.Text != ConfirmPasswordTextBox.Text)
        {
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, NORREFEN.ModeOne.Design.Language.Lang.ErrorUserEntryPassword, string.Empty, false, false);
            // Only the confirmation box is cleared, so the first entry stays in place for the
            // retry.
            ConfirmPasswordTextBox.Text = string.Empty;
            return false;
        }

        CurrentUser.Name = NameTextBox.Text;

        CurrentUser.Phone = PhoneTextBox.Text;
        CurrentUser.Email = EmailTextBox.Text;
        CurrentUser.Description = DescriptionTextBox.Text;
        CurrentUser.FirstName = FirstNameTextBox.Text;
        CurrentUser.LastName = LastNameTextBox.Text;
        CurrentUser.Active = ActiveCheck.Checked;

        CurrentUser.UserCantChangePassword = UserCantChangePasswordCheck.Checked;
        CurrentUser.HasLockingDate = HasLockingDateCheck.Checked;
        // The picker value is converted with the current culture and stored even when
        // HasLockingDate is unchecked.
        CurrentUser.LockingDate = System.Convert.ToDateTime(LockingDatePicker.Value, System.Globalization.CultureInfo.CurrentCulture);
        CurrentUser.UserMustChangePassword = UserMustChangePasswordCheck.Checked;

        // SetPassword receives the box's Tag converted to a SecureString, not its visible Text.
        try
        {
            // set the password
            if(CurrentUser.SetPassword(CryptoMaterial.StringToSecureString(PasswordTextBox.Tag.ToString())) == false)
            {
				// The password has changed so once, it is encrypted ... set it within the control
				//  so it can be eventually saved back out properly.
                CurrentUser.Password = PasswordTextBox.Text;
                // Reading Password back into both boxes and both Tags makes the next save compare
                // and pass the stored form of the value.
                PasswordTextBox.Text = CurrentUser.Password;
				ConfirmPasswordTextBox.Text = CurrentUser.Password;
                PasswordTextBox.Tag = CurrentUser.Password;
				ConfirmPasswordTextBox.Tag = CurrentUser.Password;
			}
        }
        catch (Exception ex)
        {
            // The exception message is shown as detail text, but the fields copied above remain on
            // CurrentUser.
            CustomMessageBox.Show(WindowType.Ok, HeaderImage.Warning, NORREFEN.ModeOne.Design.Language.Lang.ErrorCreateUserAccount, ex.Message, false, true);
            return false;
        }

		// The *-* account does not allow for any additional confirmation so jump out now if 
		//  it's a generic system account that's being created.
		if (CurrentUser.Name == Information.GenericSystemAccount)
			return true;

		// global::CurrentUser is resolved from the global namespace, not from this form's
		// CurrentUser member.
		if (global::CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
		{
			if (RightsLedger.Count > 0)
			{
		        foreach (DataRow itemRight in ((DataTable)this.rolesGrid.DataSource).Rows)
		        {
		            try
		            {
		                // A row flagged Changed sets its right and any other row removes it, so
		                // the grid's rows decide the result; column 0 holds the right object.
		                if (System.Convert.ToBoolean(itemRight[Rows.ColIndexes.Changed]) == true)
		                {
		                    CurrentUser.SetEffectiveRight((ModeOneRight)itemRight[0]);
		                }
		                else
		                {
		                    CurrentUser.RemoveRight((ModeOneRight)itemRight[0]);
		                }
		            }
		            catch
		            {
		            }
		        }
			}
			// isDirty is cleared whenever the rights check passes, even when RightsLedger is
			// empty.
			isDirty = false;

	        if (CurrentUserRoles.Count > 0)
	        {
		        foreach (DataRow itemRole in ((DataTable)this.RolesGrid.DataSource).Rows)
		        {
		            try
		            {
		                // The Role column's boolean chooses between set and remove, and column 0
		                // holds the role object.
		                if (System.Convert.ToBoolean(itemRole[UserRoles.ColIndexes.Role]) == true)
		                {
		                    CurrentUser.SetEffectiveUserRole((ModeOneUserRole)itemRole[0]);
		                }
		                else
		                {
		                    CurrentUser.RemoveUserRole((ModeOneUserRole)itemRole[0]);
		                }
		            }
		            catch
		            {
		            }
		        }
			}
			hasChanges = false;
		}
		// This also returns true when the caller lacks SetRights, in which case rights and roles
		// stay as they were.
		return true;
	}

	#endregion
}
}
