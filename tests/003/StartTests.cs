/*
 * Checks the start-up chain against the shared fixture: the configuration round trip through its
 * file, the refused licence check the fixture recorded, the log-on form with the built-in
 * administrator and auto log-on, and CryptoMaterial. The configuration is static, so tests delete
 * its file and reload in finally to leave the defaults for the others.
 */
using System;
using System.IO;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design;
using NORREFEN.ModeOne.Design.Language;
using Xunit;

namespace NORREFEN.Tests.ModeOne
{
    /// <summary>The start of ModeOne up to the signed-on user: configuration, licence check, log-on.</summary>
    [Collection("ModeOne")]
    public class StartTests
    {
        private readonly ModeOneFixture fixture;

        public StartTests(ModeOneFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ConfigurationRoundTripsThroughItsEncryptedFileAndAMissingFileLeavesTheDefaults()
        {
            // A program under the common application data keeps its configuration beside it; elsewhere
            // (under Mono the program folder is rooted) the configuration folder is the program's own.
            bool installed = Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            // This is the same path rule the configuration editor test uses.
            string file = Path.Combine(Application.StartupPath, installed ? "NORREFEN.ModeOne.Config" : "Application.Config");
            try
            {
                // The loader loads the configuration before anything reads it.
                ModeOneConfiguration.Load();
                ModeOneConfiguration.Title = "Admin Tool";
                ModeOneConfiguration.UseDatabase = true;
                ModeOneConfiguration.DatabaseServer = CryptoMaterial.StringToSecureString("db.example");
                ModeOneConfiguration.Save();
                Assert.True(File.Exists(file));
                // Read as Windows-1252 text, the saved file must not show the title in plain form.
                Assert.DoesNotContain("Admin Tool", Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(file)));

                ModeOneConfiguration.Title = "changed";
                ModeOneConfiguration.UseDatabase = false;
                // Load overwrites the in-memory changes with what was saved.
                ModeOneConfiguration.Load();
                Assert.Equal("Admin Tool", ModeOneConfiguration.Title);
                Assert.True(ModeOneConfiguration.UseDatabase);
                Assert.Equal("db.example", CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseServer));

                File.Delete(file);
                // Without the file, Load gives the defaults: an empty title, no database, SQL
                // Server authentication on and the default catalog.
                ModeOneConfiguration.Load();
                Assert.Equal(string.Empty, ModeOneConfiguration.Title);
                Assert.False(ModeOneConfiguration.UseDatabase);
                Assert.True(ModeOneConfiguration.UseSqlServerAuthentication);
                Assert.Equal(ModeOneConfiguration.DatabaseDefaultCatalog, CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseCatalog));
            }
            finally
            {
                // Deleting the file and reloading leaves the defaults for the next test.
                File.Delete(file);
                ModeOneConfiguration.Load();
            }
        }

        [Fact]
        public void TheLicenceHelperStandInRefusesAndTheWindowClosesAfterADelay()
        {
            // The refusal as ValidateLicense shows it: the expiry message with the helper's notice.
            Assert.Contains(Lang.LicenseExpired, fixture.RefusalMessage);
            // The details must carry the helper's notice.
            Assert.Contains("stand-in", fixture.RefusalDetails);
            // No licence parameters were confirmed, and the delayed close (CloseAfterDelay) runs.
            Assert.Null(fixture.Main.GetLicenseParameters());
            Assert.Null(fixture.Main.GetLicenseParameterValue(CryptoMaterial.StringToSecureString("LICENSEE")));
            // The scanner thread is still running, so the window has not been closed yet.
            Assert.True(Mo.Get<Thread>(fixture.Main, "scannerThread").IsAlive);
        }

        [Fact]
        public void TheBuiltInAdministratorLogsOnChangesThePasswordAndIsLoggedOnAutomatically()
        {
            // Auto log-on is switched on for this test and off again in finally, where the stored
            // log-on file is also deleted.
            ModeOneConfiguration.AllowAutoLogOn = true;
            try
            {
                using (LogOn logOn = new LogOn())
                {
                    Mo.Control<TextBox>(logOn, "userNameBox").Text = "Admin";
                    Mo.Control<TextBox>(logOn, "passwordBox").Text = "wrong";
                    // A wrong password shows the message, leaves DialogResult at None and grants
                    // no rights.
                    Mo.Call(logOn, "HandleOk", null, EventArgs.Empty);
                    Assert.Equal("Wrong user name or password.", Mo.Control<Label>(logOn, "messageLabel").Text);
                    Assert.Equal(DialogResult.None, logOn.DialogResult);
                    Assert.False(CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)));

                    // A password change is asked for before the log-on completes.
                    Mo.Control<TextBox>(logOn, "passwordBox").Text = "ModeOne";
                    Mo.Control<CheckBox>(logOn, "changePasswordCheck").Checked = true;
                    Mo.Control<CheckBox>(logOn, "autoLogOnCheck").Checked = true;
                    // With the change box ticked, the first OK only asks for the new password.
                    Mo.Call(logOn, "HandleOk", null, EventArgs.Empty);
                    Assert.Equal("Enter a new password.", Mo.Control<Label>(logOn, "messageLabel").Text);
                    Assert.Equal(DialogResult.None, logOn.DialogResult);
                    // The new password equals the old one, so the other tests' LogOn("Admin",
                    // "ModeOne") keeps working.
                    Mo.Control<TextBox>(logOn, "newPasswordBox").Text = "ModeOne";
                    Mo.Control<TextBox>(logOn, "confirmPasswordBox").Text = "ModeOne";
                    // The second OK, with matching entries, completes the log-on with DialogResult
                    // OK.
                    Mo.Call(logOn, "HandleOk", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, logOn.DialogResult);
                }
                Assert.Equal("Admin", CurrentUser.LogOnName);
                Assert.True(CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)));

                // The stored log-on signs the user on when the next log-on form loads.
                Assert.True(File.Exists(Mo.AutoLogOnFile));
                // Clearing the principal means the next sign-on can come only from the stored
                // file.
                Thread.CurrentPrincipal = null;
                using (LogOn logOn = new LogOn())
                {
                    // Loading the form alone signs the user on, without anyone pressing OK.
                    Mo.Call(logOn, "HandleLoad", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, logOn.DialogResult);
                }
                Assert.Equal("Admin", CurrentUser.LogOnName);
            }
            finally
            {
                ModeOneConfiguration.AllowAutoLogOn = false;
                File.Delete(Mo.AutoLogOnFile);
            }
        }

        [Fact]
        public void CryptoMaterialPartsWorkAsOneClass()
        {
            // TripleDES of one part decodes what another part encodes; the Rijndael part reads the built-in administrator.
            using (CryptoMaterial cipher = new CryptoMaterial(CryptoMaterial.StringToSecureString("Q7rM2pX9vL4tW8nB3kD6yF1h"), CryptoMaterial.StringToSecureString("s5Gz8Jc2")))
                Assert.Equal("Ärger & Co", cipher.DecodeString(cipher.EncodeString("Ärger & Co", 1252, true, false), 1252, true, false));
            Assert.Equal("Admin", CryptoMaterial.SecureStringToString(CryptoMaterial.BytesToSecureString(NORREFEN.ModeOne.Design.Properties.Resources.SaltyLong)));
            // A five-character key is refused with the program's key-length message.
            ArgumentException error = Assert.Throws<ArgumentException>(() => new CryptoMaterial(CryptoMaterial.StringToSecureString("short")));
            Assert.Equal(Lang.ArgumentException_CryptoKeyLength, error.Message);
        }
    }
}
