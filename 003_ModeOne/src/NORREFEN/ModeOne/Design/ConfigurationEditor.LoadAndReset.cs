/*
 * Copies the static ModeOneConfiguration values into the editor's controls and fields, and writes
 * that configuration back to a file. LoadConfiguration fills the checkboxes, image previews, text
 * editors and numeric editors. It keeps baseIcon, baseImage and styleFile in fields and finishes
 * by calling UpdateControlStates. OnResetClick and OnClearSplashClick null the previews and fields
 * chosen by the clear checkboxes, then uncheck those boxes. The remaining handlers enable the
 * browse buttons while any matching clear box is checked, and tie the auto-install option to the
 * allow-updates option.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Design
{
    public partial class ConfigurationEditor : Form
    {
        /// <summary>
        /// Preview boxes are assigned only when the stored image is non-null, so a null value
        /// leaves whatever the box already shows. The baseIcon and baseImage fields, by contrast,
        /// are assigned even when the value is null.
        /// </summary>
        private void LoadConfiguration()
        {
            allowAutoLogOnCheck.Checked = ModeOneConfiguration.AllowAutoLogOn;
            allowUpdatesCheck.Checked = ModeOneConfiguration.AllowUpdates;
            autoInstallUpdatesCheck.Checked = ModeOneConfiguration.AllowInstallUpdatesAutomatically;
            bool updatesAllowed = ModeOneConfiguration.AllowUpdates;
            // With updates disallowed, auto-install is forced off and disabled whatever its stored
            // value was. Only the checkbox changes here, not ModeOneConfiguration.
            if (!updatesAllowed)
            {
                autoInstallUpdatesCheck.Checked = false;
                autoInstallUpdatesCheck.Enabled = false;
            }
            bool hasBackground = ModeOneConfiguration.BackgroundImage != null;
            if (hasBackground)
            {
                backgroundImageBox.Image = ModeOneConfiguration.BackgroundImage;
            }
            baseIcon = ModeOneConfiguration.BaseIcon;
            bool flag = ModeOneConfiguration.BaseIcon != null;
            if (flag)
            {
                // The picture box takes an Image, so the Icon is converted to a bitmap, while the
                // baseIcon field keeps the Icon itself.
                baseIconBox.Image = (Image)ModeOneConfiguration.BaseIcon.ToBitmap();
            }
            baseImage = ModeOneConfiguration.BaseImage;
            bool hasBaseImage = ModeOneConfiguration.BaseImage != null;
            if (hasBaseImage)
            {
                baseImageBox.Image = ModeOneConfiguration.BaseImage;
            }
            bool hasInfoImage = ModeOneConfiguration.InfoImage != null;
            if (hasInfoImage)
            {
                infoImageBox.Image = ModeOneConfiguration.InfoImage;
            }
            // The splash screen image and the animation image drawn over it have boxes of their
            // own, so each is loaded when it is set.
            bool flag2 = ModeOneConfiguration.SplashScreenImage != null;
            if (flag2)
            {
                sidebarPreview.Image = ModeOneConfiguration.SplashScreenImage;
            }
            bool flag3 = ModeOneConfiguration.SplashScreenAnimationImage != null;
            if (flag3)
            {
                animationImageBox.Image = ModeOneConfiguration.SplashScreenAnimationImage;
            }
            autoSaveCheck.Checked = ModeOneConfiguration.LoginFullscreen;
            // The database settings are stored as SecureString and are turned into plain text here
            // so the text editors can show them.
            catalogEditor.Text = CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseCatalog);
            databasePasswordEditor.Text = CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabasePassword);
            databaseServerEditor.Text = CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseServer);
            databaseUserNameEditor.Text = CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseUserName);
            sqlAuthCheck.Checked = ModeOneConfiguration.UseSqlServerAuthentication;
            useDatabaseCheck.Checked = ModeOneConfiguration.UseDatabase;
            titleEditor.Text = ModeOneConfiguration.Title;
            subTitleEditor.Text = ModeOneConfiguration.SubTitle;
            ((Infragistics.Win.UltraWinEditors.TextEditorControlBase)colorPicker).Value = ModeOneConfiguration.SplashScreenLicenseInfoColor;
            licenseInfoTopEditor.Value = ModeOneConfiguration.SplashScreenLicenseInfoTop;
            licenseInfoLeftEditor.Value = ModeOneConfiguration.SplashScreenLicenseInfoLeft;
            animationLeftEditor.Value = ModeOneConfiguration.SplashScreenAnimationLeft;
            animationTopEditor.Value = ModeOneConfiguration.SplashScreenAnimationTop;
            animationWidthEditor.Value = ModeOneConfiguration.SplashScreenAnimationWidth;
            styleFile = ModeOneConfiguration.StyleFile;
            bool hasStyle = styleFile != null;
            if (hasStyle)
            {
                // An indicator image is set only when a style file exists; otherwise alertPicture
                // is left as it is.
                alertPicture.Image = NORREFEN.ModeOne.Design.Properties.Resources.palette2;
            }
            // Called with a null sender after every value is loaded, so any states that depend on
            // these controls are computed from the final values.
            UpdateControlStates(null, new System.EventArgs());
        }

        /// <summary>
        /// Static, so it reads no controls and saves whatever ModeOneConfiguration currently holds.
        /// A null or empty fileName falls back to the parameterless Save. Any exception is shown in
        /// a critical message box with its full text and is not rethrown, so the caller cannot tell
        /// that saving failed.
        /// </summary>
        private static void SaveConfiguration(string fileName)
        {
            try
            {
                bool flag = !string.IsNullOrEmpty(fileName);
                if (flag)
                {
                    ModeOneConfiguration.Save(fileName);
                }
                else
                {
                    ModeOneConfiguration.Save();
                }
            }
            catch (Exception e)
            {
                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Critical, NORREFEN.Helper.GUI.HeaderImage.Error, Lang.ErrorWriteConfigurationFile, e.ToString(), true, false);
            }
        }

        /// <summary>
        /// Pairs as the code does: clearBackgroundCheck clears styleFile and alertPicture,
        /// clearSplashCheck clears baseIcon, and clearStyleCheck clears baseImage.
        /// clearBaseImageCheck clears only infoImageBox, and clearInfoImageCheck clears only
        /// backgroundImageBox. All five boxes end unchecked, and ModeOneConfiguration is not
        /// touched.
        /// </summary>
        private void OnResetClick(object sender, System.EventArgs e)
        {
            bool checked2 = clearBackgroundCheck.Checked;
            bool flag = checked2;
            if (flag)
            {
                styleFile = null;
                alertPicture.Image = null;
            }
            bool clearIcon = clearSplashCheck.Checked;
            if (clearIcon)
            {
                baseIcon = null;
                baseIconBox.Image = null;
            }
            bool clearBase = clearStyleCheck.Checked;
            if (clearBase)
            {
                baseImage = null;
                baseImageBox.Image = null;
                clearStyleCheck.Checked = false;
            }
            bool flag2 = clearBaseImageCheck.Checked;
            if (flag2)
            {
                clearBaseImageCheck.Checked = false;
                infoImageBox.Image = null;
            }
            bool flag3 = clearInfoImageCheck.Checked;
            if (flag3)
            {
                backgroundImageBox.Image = null;
                clearInfoImageCheck.Checked = false;
            }
            // These two are unchecked only after every test, so each branch above has already read
            // its box's state.
            clearBackgroundCheck.Checked = false;
            clearSplashCheck.Checked = false;
        }

        /// <summary>
        /// clearSplashImageCheck empties sidebarPreview and backupCheck empties animationImageBox;
        /// both boxes are then unchecked whether or not anything was cleared.
        /// </summary>
        private void OnClearSplashClick(object sender, System.EventArgs e)
        {
            bool checked2 = clearSplashImageCheck.Checked;
            bool flag = checked2;
            if (flag)
            {
                sidebarPreview.Image = null;
            }
            bool flag2 = backupCheck.Checked;
            if (flag2)
            {
                animationImageBox.Image = null;
            }
            clearSplashImageCheck.Checked = false;
            backupCheck.Checked = false;
        }

        private void UpdateBrowseButtonsState(object sender, System.EventArgs e)
        {
            // browseBaseButton is enabled exactly when at least one of the five clear boxes is
            // checked; for example, only clearInfoImageCheck checked still enables it.
            bool flag = clearBackgroundCheck.Checked || clearSplashCheck.Checked || clearBaseImageCheck.Checked || clearStyleCheck.Checked || clearInfoImageCheck.Checked;
            if (flag)
            {
                browseBaseButton.Enabled = true;
            }
            else
            {
                browseBaseButton.Enabled = false;
            }
        }

        private void UpdateSplashButtonState(object sender, System.EventArgs e)
        {
            // Same rule for the splash pair: either backupCheck or clearSplashImageCheck checked
            // enables browseSplashButton.
            bool flag = backupCheck.Checked || clearSplashImageCheck.Checked;
            if (flag)
            {
                ((System.Windows.Forms.Control)browseSplashButton).Enabled = true;
            }
            else
            {
                ((System.Windows.Forms.Control)browseSplashButton).Enabled = false;
            }
        }

        private void UpdateLicenseInfoState(object sender, System.EventArgs e)
        {
            // Auto-install can be changed only while updates are allowed. Unchecking it on disable
            // means that re-allowing updates does not restore its earlier value.
            autoInstallUpdatesCheck.Enabled = allowUpdatesCheck.Checked;
            bool flag2 = !allowUpdatesCheck.Checked;
            if (flag2)
            {
                autoInstallUpdatesCheck.Checked = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from the finalizer path;
            // base.Dispose runs in both cases.
            bool flag = disposing && components != null;
            if (flag)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
