/*
 * Feeds progress and log messages into a grid and a progress bar, styles that grid, loads a style
 * file, detects unsaved edits and writes the editor's control values into ModeOneConfiguration.
 * ModeOneMessages is the entry point for data. EventLogMessage payloads become rows in logTable
 * and step the progress bar. String payloads of the form key=value either raise the bar's maximum
 * or step it. The bar hides once its value equals its maximum. IsConfigurationChanged and
 * SaveConfiguration read largely the same controls, and the save also updates the main form's icon
 * and caption.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinProgressBar;
using NORREFEN.Helper.Infragistics;
using NORREFEN.ModeOne.Design.Language;
using NORREFEN.ModeOne.Design.Properties;
using NORREFEN.ModeOne.Data;
using System.Globalization;

namespace NORREFEN.ModeOne.Design
{
    public partial class ConfigurationEditor : Form
    {
        /// <summary>
        /// Ignores a null argument or payload and acts only on payloads whose exact runtime type is
        /// string or EventLogMessage. GetType is compared with !=, so a subclass of EventLogMessage
        /// is dropped rather than logged.
        /// </summary>
        public void ModeOneMessages(object sender, ModeOneDataEventArgs e)
        {
            if (e == null) return;
            if (e.EventData == null) return;
            if (e.EventData.GetType() != typeof(string))
            {
                if (e.EventData.GetType() != typeof(EventLogMessage)) return;
                var eventData = (EventLogMessage)e.EventData;
                var dataRow = logTable.NewRow();
                dataRow[Module.aq<string>(1352941162u)] = eventData.Type;
                dataRow[Module.ar<string>(3764221738u)] = eventData.AssemblyName;
                // The message column receives the EventLogMessage object itself, not a string. The
                // type column set above is later cast back to EventLogEntryType when each row is
                // initialized.
                dataRow[Module.aq<string>(1379166236u)] = eventData;
                logTable.Rows.Add(dataRow);
                // Each logged entry advances the bar by one. The bar is hidden only when value and
                // maximum are exactly equal.
                progressBar.Value += 1;
                if (progressBar.Maximum != progressBar.Value) return;
                progressBar.Visible = false;
                return;
            }
            if (e.EventData.ToString().Contains(Module.at<string>(3214052114u)))
            {
                // Splits the payload on '=', giving the key in array[0] and the value in array[1].
                // For example, a payload whose key matches the first constant and whose value is 5
                // adds 5 to Maximum, so five more steps are needed before the bar hides.
                var array = e.EventData.ToString().Split('=');
                if (array[0] == Module.ap<string>(1392662848u))
                {
                    // Uses the current culture for parsing, so non-numeric text after '=' throws a
                    // FormatException here.
                    progressBar.Maximum += System.Convert.ToInt32(array[1], CultureInfo.CurrentCulture);
                }
                else if (array[0] == Module.at<string>(95646300u)
                    && array[1].ToUpper(CultureInfo.CurrentCulture) == Module.ap<string>(1654954362u))
                {
                    progressBar.Value += 1;
                }
            }
            // Also reached for string payloads without the marker, so the hide check runs for
            // every string message.
            if (progressBar.Maximum != progressBar.Value) return;
            progressBar.Visible = false;
        }

        /// <summary>
        /// The loop first hides every column and makes it read-only. The lines after it then reveal
        /// and caption only the chosen columns, so they must stay after the loop.
        /// </summary>
        private void OnGridLayoutInitialized(object sender, InitializeLayoutEventArgs e)
        {
            foreach (UltraGridColumn ultraGridColumn in e.Layout.Bands[0].Columns)
            {
                ultraGridColumn.Hidden = true;
                ultraGridColumn.CellActivation = Activation.NoEdit;
                ultraGridColumn.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.None;
                ultraGridColumn.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            }
            e.Layout.Override.CellClickAction = CellClickAction.RowSelect;
            e.Layout.Bands[0].Columns[Module.ap<string>(151957923u)].Width = 150;
            e.Layout.Bands[0].Columns[Module.ap<string>(151957923u)].Header.Caption = Lang.CaptionAssemblyName;
            e.Layout.Bands[0].Columns[Module.aq<string>(1300491014u)].Hidden = false;
            e.Layout.Bands[0].Columns[Module.aq<string>(1379166236u)].Header.Caption = Lang.CaptionMessage;
            e.Layout.Bands[0].Columns[Module.aq<string>(1379166236u)].Hidden = false;
            // Hides the horizontal scrollbar and calls ResizeGrid at once, so column widths are
            // fitted as soon as the layout exists rather than only on a later resize.
            e.Layout.ColScrollRegions[0].Scrollbar = Scrollbar.Hide;
            ResizeGrid(sender, new EventArgs());
        }

        private void OnRowInitialized(object sender, InitializeRowEventArgs e)
        {
            e.Row.Height = 28;
            // The cast assumes the type cell holds an EventLogEntryType, as ModeOneMessages stores
            // it. Entry types other than Error, Warning and Information get no image.
            var eventLogEntryType = (EventLogEntryType)e.Row.Cells[Module.aq<string>(1352941162u)].Value;
            switch (eventLogEntryType)
            {
                case EventLogEntryType.Error:
                    e.Row.Cells[Module.ao<string>(2892957759u)].Appearance.Image = Resources.document_error;
                    break;

                case EventLogEntryType.Warning:
                    e.Row.Cells[Module.at<string>(273776458u)].Appearance.Image = Resources.document_warning;
                    break;

                case EventLogEntryType.Information:
                    e.Row.Cells[Module.at<string>(273776458u)].Appearance.Image = Resources.document;
                    break;
            }
        }

        /// <summary>
        /// Has an event-handler signature, so it can be wired to grid events as well as called
        /// directly. The grid is passed by reference to the helper along with a column key.
        /// </summary>
        private void ResizeGrid(object sender, EventArgs e) => UltraWinGridHelper.ResizeGluedColumn(ref dataGrid, Module.ar<string>(1789275924u));

        /// <summary>
        /// Cancelling the dialog leaves styleFile and the alert image unchanged. Otherwise the
        /// whole file is read into memory as bytes.
        /// </summary>
        private void BrowseStyleFile(object sender, EventArgs e)
        {
            openDialog.Filter = Module.at<string>(275477863u);
            if (openDialog.ShowDialog() != DialogResult.OK) return;
            alertPicture.Image = Resources.palette2;
            styleFile = File.ReadAllBytes(openDialog.FileName);
        }

        private bool IsConfigurationChanged()
        {
            // Images, the icon and the style byte array are compared with !=, which for these
            // types is reference equality, so reloading an identical file still counts as a
            // change. Database settings are compared after converting the stored SecureStrings
            // back to plain strings. Numeric editor values are unboxed to int.
            return baseImageBox.Image != ModeOneConfiguration.BaseImage || baseIcon != ModeOneConfiguration.BaseIcon
|| sidebarPreview.Image != ModeOneConfiguration.SplashScreenImage || infoImageBox.Image != ModeOneConfiguration.InfoImage
|| titleEditor.Text != ModeOneConfiguration.Title || subTitleEditor.Text != ModeOneConfiguration.SubTitle
|| allowAutoLogOnCheck.Checked != ModeOneConfiguration.AllowAutoLogOn || useDatabaseCheck.Checked != ModeOneConfiguration.UseDatabase || sqlAuthCheck.Checked != ModeOneConfiguration.UseSqlServerAuthentication
|| databaseServerEditor.Text != CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseServer) || catalogEditor.Text != CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseCatalog)
|| databaseUserNameEditor.Text != CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabaseUserName) || databasePasswordEditor.Text != CryptoMaterial.SecureStringToString(ModeOneConfiguration.DatabasePassword)
|| allowUpdatesCheck.Checked != ModeOneConfiguration.AllowUpdates || autoInstallUpdatesCheck.Checked != ModeOneConfiguration.AllowInstallUpdatesAutomatically
|| styleFile != ModeOneConfiguration.StyleFile || backgroundImageBox.Image != ModeOneConfiguration.BackgroundImage
|| colorPicker.Color != ModeOneConfiguration.SplashScreenLicenseInfoColor || (int)licenseInfoLeftEditor.Value != ModeOneConfiguration.SplashScreenLicenseInfoLeft
|| (int)licenseInfoTopEditor.Value != ModeOneConfiguration.SplashScreenLicenseInfoTop
|| (int)animationLeftEditor.Value != ModeOneConfiguration.SplashScreenAnimationLeft || (int)animationTopEditor.Value != ModeOneConfiguration.SplashScreenAnimationTop
|| (int)animationWidthEditor.Value != ModeOneConfiguration.SplashScreenAnimationWidth || autoSaveCheck.Checked != ModeOneConfiguration.LoginFullscreen
|| animationImageBox.Image != ModeOneConfiguration.SplashScreenAnimationImage;
        }

        private void SaveConfiguration()
        {
            // Titles are stored trimmed, while IsConfigurationChanged compares the untrimmed
            // editor text.
            ModeOneConfiguration.Title = titleEditor.Text.Trim();
            ModeOneConfiguration.SubTitle = subTitleEditor.Text.Trim();
            ModeOneConfiguration.LoginFullscreen = autoSaveCheck.Checked;
            ModeOneConfiguration.AllowAutoLogOn = allowAutoLogOnCheck.Checked;
            ModeOneConfiguration.UseDatabase = useDatabaseCheck.Checked;
            ModeOneConfiguration.UseSqlServerAuthentication = sqlAuthCheck.Checked;
            // Each database text is wrapped in a new SecureString through CryptoMaterial before it
            // is stored.
            ModeOneConfiguration.DatabaseServer = CryptoMaterial.StringToSecureString(databaseServerEditor.Text);
            ModeOneConfiguration.DatabaseCatalog = CryptoMaterial.StringToSecureString(catalogEditor.Text);
            ModeOneConfiguration.DatabaseUserName = CryptoMaterial.StringToSecureString(databaseUserNameEditor.Text);
            ModeOneConfiguration.DatabasePassword = CryptoMaterial.StringToSecureString(databasePasswordEditor.Text);
            ModeOneConfiguration.AllowUpdates = allowUpdatesCheck.Checked;
            ModeOneConfiguration.AllowInstallUpdatesAutomatically = autoInstallUpdatesCheck.Checked;
            ModeOneConfiguration.BaseImage = baseImage;
            ModeOneConfiguration.BaseIcon = baseIcon;
            ModeOneConfiguration.SplashScreenImage = sidebarPreview.Image;
            ModeOneConfiguration.SplashScreenAnimationImage = animationImageBox.Image;
            ModeOneConfiguration.InfoImage = infoImageBox.Image;
            ModeOneConfiguration.StyleFile = styleFile;
            ModeOneConfiguration.BackgroundImage = backgroundImageBox.Image;
            ModeOneConfiguration.SplashScreenLicenseInfoColor = colorPicker.Color;
            ModeOneConfiguration.SplashScreenLicenseInfoLeft = (int)licenseInfoLeftEditor.Value;
            ModeOneConfiguration.SplashScreenLicenseInfoTop = (int)licenseInfoTopEditor.Value;
            ModeOneConfiguration.SplashScreenAnimationLeft = (int)animationLeftEditor.Value;
            ModeOneConfiguration.SplashScreenAnimationTop = (int)animationTopEditor.Value;
            ModeOneConfiguration.SplashScreenAnimationWidth = (int)animationWidthEditor.Value;
            // Applies the saved icon and title to the running main form straight away. A null
            // BaseIcon hides the form's icon instead of clearing it.
            var mainForm = (Form)modeOneMain;
            if (ModeOneConfiguration.BaseIcon != null)
            {
                mainForm.Icon = ModeOneConfiguration.BaseIcon;
                mainForm.ShowIcon = true;
            }
            else
            {
                mainForm.ShowIcon = false;
            }
            // Both parts non-empty gives Title, a separator and SubTitle. Only Title gives Title
            // alone. Otherwise SubTitle is used, which may itself be empty, leaving a blank
            // caption. For example, Title "Alpha" with an empty SubTitle yields "Alpha".
            if (!string.IsNullOrEmpty(ModeOneConfiguration.Title) && !string.IsNullOrEmpty(ModeOneConfiguration.SubTitle))
            {
                mainForm.Text = ModeOneConfiguration.Title + Module.ar<string>(777164945u) + ModeOneConfiguration.SubTitle;
            }
            else if (!string.IsNullOrEmpty(ModeOneConfiguration.Title))
            {
                mainForm.Text = ModeOneConfiguration.Title;
            }
            else
            {
                mainForm.Text = ModeOneConfiguration.SubTitle;
            }
        }
    }
}
