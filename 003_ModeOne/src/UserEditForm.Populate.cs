/*
 * Loads a user into the edit form and decides which controls and tabs the current session may use.
 * PopulateUserDetails copies the user's fields into the controls and locks down the user named
 * "Admin". It then fills the rights and roles grids from RightsLedger and CurrentUserRoles,
 * according to the rights held by the global CurrentUser. Finally it runs the expiry handler and
 * may call DisableEditing. RefreshSaveState turns Save and Cancel on only for a complete form
 * whose password box is still enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win.Misc;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.ModeOne.Data;


namespace NORREFEN.ModeOne.Design
{
internal partial class UserEditForm : Form {

   private void PopulateUserDetails()
   {
      this.ActiveCheck.Checked = this.CurrentUser.Active;
      this.HasLockingDateCheck.Checked = this.CurrentUser.HasLockingDate;
      this.UserCantChangePasswordCheck.Checked = this.CurrentUser.UserCantChangePassword;
      this.UserMustChangePasswordCheck.Checked = this.CurrentUser.UserMustChangePassword;
      this.NumberLabel.Text = this.CurrentUser.No.ToString();
      this.UserInfoLabel.Text = this.CurrentUser.ToString();
      this.NameTextBox.Text = this.CurrentUser.Name;
      this.DescriptionTextBox.Text = this.CurrentUser.Description;
      this.EmailTextBox.Text = this.CurrentUser.Email;
      this.FirstNameTextBox.Text = this.CurrentUser.FirstName;
      this.LastNameTextBox.Text = this.CurrentUser.LastName;
      this.PasswordTextBox.Text = this.CurrentUser.Password;
      // The loaded password goes into both Text and Tag of the password box and of the
      // confirmation box, so all four start with the same value.
      this.PasswordTextBox.Tag = this.CurrentUser.Password;
      this.PhoneTextBox.Text = this.CurrentUser.Phone;
      this.ConfirmPasswordTextBox.Text = this.CurrentUser.Password;
      this.ConfirmPasswordTextBox.Tag = this.CurrentUser.Password;
      this.LockingDatePicker.Value = this.CurrentUser.LockingDate;

      //Nutzer mit dem Namen Admin darf nicht deaktiviert werden
      bool isAdmin = this.CurrentUser.Name == "Admin";

      // For Admin the active, locking-date, name and password-rule controls are disabled, and the
      // roles, rights and accounts tabs are removed before any permission checks run.
      if (isAdmin)
      {
         this.ActiveCheck.Enabled = false;
         this.HasLockingDateCheck.Enabled = false;
         this.NameTextBox.Enabled = false;
         this.UserCantChangePasswordCheck.Enabled = false;
         this.UserMustChangePasswordCheck.Enabled = false;
         this.TabControl.Tabs.Remove(this.RolesTabPage.Tab);
         this.TabControl.Tabs.Remove(this.RightsTabPage.Tab);
         this.TabControl.Tabs.Remove(this.AccountsTabPage.Tab);
      }

      // With SetRights, rolesGrid (lowercase, a different grid from RolesGrid) gets one row per
      // ledger right. GRANTED is set only for rights the user holds directly, because roles are
      // passed as null and the flag as false. If building or filling the table throws, the
      // accounts and roles tabs are removed, just as when SetRights is missing.
      if (global::CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)))
      {
         if (RightsLedger.Count > 0)
         {
            try
            {
               this.rolesGrid.DataSource = RightsLedger.BuildRightsTable();

               DataTable dt = (DataTable)this.rolesGrid.DataSource;
               foreach (DataRow newRow in dt.Rows)
               {
                  bool hasRight = this.CurrentUser.UserHasRight((ModeOneRight)newRow["RIGHT"], (ModeOneUserRoles)null, false);
                  if (hasRight)
                     newRow["GRANTED"] = true;
               }
            }
            catch
            {
               this.TabControl.Tabs.Remove(this.AccountsTabPage.Tab);
               this.TabControl.Tabs.Remove(this.RolesTabPage.Tab);
            }
         }
      }
      else
      {
         this.TabControl.Tabs.Remove(this.AccountsTabPage.Tab);
         this.TabControl.Tabs.Remove(this.RolesTabPage.Tab);
      }

      // The rights tab stays only when both SetRights and OpenUserRoleEditor are held. Only then,
      // and only if roles exist, does RolesGrid get its rows, with Assigned set where the user has
      // the role.
      if (!global::CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights))
          || !global::CurrentUser.HasRight(Information.MakeRightString(Rights.OpenUserRoleEditor)))
      {
         this.TabControl.Tabs.Remove(this.RightsTabPage.Tab);
      }
      else if (this.CurrentUserRoles.Count > 0)
      {
         this.RolesGrid.DataSource = this.CurrentUserRoles.ToDataTable();
         foreach (DataRow row in ((DataTable)this.RolesGrid.DataSource).Rows)
         {
            bool hasRole = this.CurrentUser.HasRole((ModeOneUserRole)row[ModeOneUserRoles.COLUMN_MODEONEROLE]);
            if (hasRole) row["Assigned"] = true;
         }
      }

      // RightsGrid is rebuilt and filled even when its tab was removed above. Rows whose RIGHT
      // cell is not exactly a ModeOneRight are skipped. Every other row gets GRANTED explicitly
      // true or false, with the user's roles and the true flag passed in.
      this.RightsGrid.DataSource = RightsLedger.BuildRightsTable();
      foreach (DataRow row in ((DataTable)this.RightsGrid.DataSource).Rows)
      {
         if (row["RIGHT"].GetType() != typeof(ModeOneRight)) continue;

         ModeOneRight right = (ModeOneRight)row["RIGHT"];
         bool hasRight = this.CurrentUser.UserHasRight(right, this.CurrentUserRoles, true);
         if (hasRight)
            row["GRANTED"] = true;
         else
            row["GRANTED"] = false;
      }

      // The expiry handler is called directly, with this form as sender, once all loaded values
      // are in place.
      this.HandleExpiryChanged(this, new EventArgs());

      // Example: with AddUserAccount but without EditUserAccount, a new user with No 0 stays
      // editable while an existing user with No 5 is locked. Without AddUserAccount, lacking
      // EditUserAccount locks every user.
      if (global::CurrentUser.HasRight(Information.MakeRightString(Rights.AddUserAccount)))
      {
         bool mayNotEdit = this.CurrentUser.No > 0 && !global::CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserAccount));
         if (mayNotEdit) this.DisableEditing();
      }
      else
      {
         bool mayNotEdit = !global::CurrentUser.HasRight(Information.MakeRightString(Rights.EditUserAccount));
         if (mayNotEdit) this.DisableEditing();
      }
   }

   private void RefreshSaveState()
   {
      string name = this.NameTextBox.Text;
      string password = this.PasswordTextBox.Text;
      string confirmedPassword = this.ConfirmPasswordTextBox.Text;
      // First and last name are joined, so one of them being non-empty is enough.
      string fullName = this.FirstNameTextBox.Text + this.LastNameTextBox.Text;
      // Both buttons are reset first and always end up with the same state.
      this.SaveButton.Enabled = false;
      this.CancelButton.Enabled = false;

      // Once DisableEditing has turned the password box off, a grid edit does not turn saving back on.
      bool incomplete = !this.PasswordTextBox.Enabled
                        || string.IsNullOrEmpty(name)
                        || string.IsNullOrEmpty(password)
                        || string.IsNullOrEmpty(confirmedPassword)
                        || string.IsNullOrEmpty(fullName);

      if (incomplete)
      {
         this.SaveButton.Enabled = false;
         this.CancelButton.Enabled = false;
      }
      else
      {
         this.SaveButton.Enabled = true;
         this.CancelButton.Enabled = true;
      }
   }

   /// <summary>
   /// Turns off every input together with Save and Cancel; no code here turns them back on.
   /// </summary>
   private void DisableEditing()
   {
      this.FirstNameTextBox.Enabled = false;
      this.LastNameTextBox.Enabled = false;
      this.EmailTextBox.Enabled = false;
      this.PhoneTextBox.Enabled = false;
      this.UserMustChangePasswordCheck.Enabled = false;
      this.UserCantChangePasswordCheck.Enabled = false;
      this.LockingDatePicker.Enabled = false;
      this.HasLockingDateCheck.Enabled = false;
      this.ActiveCheck.Enabled = false;
      this.SaveButton.Enabled = false;
      this.CancelButton.Enabled = false;
      this.PasswordTextBox.Enabled = false;
      this.ConfirmPasswordTextBox.Enabled = false;
      this.NameTextBox.Enabled = false;
      this.DescriptionTextBox.Enabled = false;
   }

   /// <summary>
   /// Clean up any resources being used.
   /// </summary>
   /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
   protected override void Dispose(bool disposing)
   {
      // Components are released only on an explicit Dispose, not from a finalizer; base.Dispose
      // runs in both cases.
      if (disposing && (Components != null))
      {
         Components.Dispose();
      }
      base.Dispose(disposing);
   }
}
}
