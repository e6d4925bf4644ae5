/*
 * Runs a two-step log-on dialog. HandleLoad may try an auto log-on with empty credentials.
 * HandleOk otherwise sends the typed name and password through TryLogOn. When LogOn returns
 * ChangePassword, the form switches mode: the changingPassword flag routes the next OK press to
 * ChangePassword on the same users instance. Setting DialogResult to OK is the only success exit.
 */
using System;
using System.Windows.Forms;
using NORREFEN.ModeOne.Data;

namespace NORREFEN.ModeOne.Design
{
    /// <summary>
    /// The log-on of ModeOne: user name and password are checked by ModeOneUsers.LogOn, which
    /// signs the user on (Thread.CurrentPrincipal). A password that must change is changed here
    /// before the log-on completes. Where the configuration allows it, a stored auto log-on is
    /// tried first and can be stored again.
    /// </summary>
    public partial class LogOn
    {
        private readonly ModeOneUsers users = new ModeOneUsers();

        /// <summary>
        /// Set when LogOn returns ChangePassword and never reset here, so every later OK press goes
        /// to ChangePassword instead of LogOn.
        /// </summary>
        private bool changingPassword;

        private void HandleLoad(object sender, EventArgs e)
        {
            if (ModeOneConfiguration.LoginFullscreen)
                WindowState = FormWindowState.Maximized;

            autoLogOnCheck.Visible = ModeOneConfiguration.AllowAutoLogOn;
            // Any status other than LoggedOn, including a caught failure reported as UnknownError,
            // leaves the dialog open for manual entry.
            if (ModeOneConfiguration.AllowAutoLogOn && TryLogOn(true, string.Empty, string.Empty, false) == LogOnStatus.LoggedOn)
                DialogResult = DialogResult.OK;
            messageLabel.Text = string.Empty;
        }

        private void HandleOk(object sender, EventArgs e)
        {
            if (changingPassword)
            {
                // An empty new password is rejected even when both boxes match, for example "" and
                // "".
                if (newPasswordBox.Text.Length == 0 || newPasswordBox.Text != confirmPasswordBox.Text)
                {
                    messageLabel.Text = "The new passwords do not match.";
                    return;
                }
                try
                {
                    // Any exception keeps the dialog open in password-change mode, so the user can
                    // try again.
                    users.ChangePassword(newPasswordBox.Text, autoLogOnCheck.Checked);
                }
                catch
                {
                    messageLabel.Text = "The password could not be changed.";
                    return;
                }
                DialogResult = DialogResult.OK;
                return;
            }

            LogOnStatus status = TryLogOn(autoLogOnCheck.Checked, userNameBox.Text, passwordBox.Text, changePasswordCheck.Checked);
            if (status == LogOnStatus.LoggedOn)
            {
                DialogResult = DialogResult.OK;
            }
            else if (status == LogOnStatus.ChangePassword)
            {
                changingPassword = true;
                // Freezes the checked name and password while the new password is entered.
                userNameBox.Enabled = passwordBox.Enabled = changePasswordCheck.Enabled = false;
                newPasswordLabel.Visible = newPasswordBox.Visible = confirmPasswordLabel.Visible = confirmPasswordBox.Visible = true;
                messageLabel.Text = "Enter a new password.";
                newPasswordBox.Focus();
            }
            else
            {
                messageLabel.Text = StatusText(status);
                // Only the password is cleared after a failure; the user name stays for a retry.
                passwordBox.Clear();
                passwordBox.Focus();
            }
        }

        private LogOnStatus TryLogOn(bool autoLogOn, string name, string password, bool changePassword)
        {
            try
            {
                // Every exception, including one from converting the password, becomes
                // UnknownError, so the callers only handle a status.
                return users.LogOn(autoLogOn, name, CryptoMaterial.StringToSecureString(password), changePassword);
            }
            catch
            {
                return LogOnStatus.UnknownError;
            }
        }

        private static string StatusText(LogOnStatus status)
        {
            switch (status)
            {
                case LogOnStatus.AccountLocked: return "The account is locked.";
                case LogOnStatus.CouldNotLoadLogOnInformation: return "The log-on information could not be loaded.";
                case LogOnStatus.NoRightsToChangePassword: return "The password must be changed, but this account may not change it.";
                case LogOnStatus.WrongUsernameOrPassword: return "Wrong user name or password.";
                // UnknownError and any unlisted status share this generic text. HandleOk never
                // passes LoggedOn or ChangePassword here.
                default: return "The log-on failed.";
            }
        }
    }
}
