/*
 * Runs the main form's startup, message handling and shutdown around its plugins. When the form is
 * shown, it configures the explorer bar, applies configuration, adds navigation groups and loads
 * module assemblies from the plugin directory before enabling the poll timer. While running,
 * ModeOneMessages reacts only to string payloads from DataExchange: it refreshes the logo, icon,
 * background and style when the GUI refresh marker appears, and it dispatches database actions on
 * exact matches. On closing, it stops its worker threads, may delete a file and launch a helper
 * program, then releases SecureValues and unhooks the message handler.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

using NORREFEN.ModeOne.Design.Language;

using NORREFEN.ModeOne.Data;
using NORREFEN.Helper.GUI;
using Infragistics.Win;

namespace NORREFEN.ModeOne.Design
{
    public partial class Main : Form, IModeOneMain
    {
        private void MainFormClosing(object sender, FormClosingEventArgs e)
        {
            // If a child refuses to close, the close is cancelled and isConfirmed is reset, so a
            // later close does not take the restart branch.
            if (!this.CloseAllChildren())
            {
                this.isConfirmed = false;

                e.Cancel = true;

                return;
            }

            this.isStopping = false;

            Thread.Sleep(100);

            if (this.watchThread != null)
                this.watchThread.Abort();

            Boolean _hasLoader = this.loaderThread != null;

            if (_hasLoader)
                this.loaderThread.Abort();

            if (this.scannerThread != null && !e.Cancel)
                this.scannerThread.Abort();

            this.watchThread = null;
            this.loaderThread = null;
            this.scannerThread = null;

            // isConfirmed is read only after the threads are stopped; when set, a file under
            // ApplicationData is removed and the helper beside the executable is started.
            Boolean _restart = this.isConfirmed;

            if (_restart)
            {
                String _restartfile = String.Empty;

                _restartfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Lang.filenameLangpath);

                // The folder part is the startup path with every occurrence of Lang.adminTimeout
                // removed.
                _restartfile = Path.Combine(_restartfile, Application.StartupPath.Replace(Lang.adminTimeout, String.Empty));

                _restartfile = Path.Combine(_restartfile, Lang.selfupdaterFilename);

                if (File.Exists(_restartfile))
                    File.Delete(_restartfile);

                Process _icon = new Process();

                ProcessStartInfo _iconarg = new ProcessStartInfo();

                _iconarg.FileName = Path.Combine(Application.StartupPath, Lang.filenameFixIcon);

                // With shell execution off, FileName is started directly as an executable rather
                // than through a file association.
                _iconarg.UseShellExecute = false;

                _icon.StartInfo = _iconarg;

                _icon.Start();
            }

            if (this.checkThread != null)
                this.checkThread.Abort();

            this.checkThread = null;

            // Clearing under the same lock other users of SecureValues take keeps the clear from
            // interleaving with them; the field is then set to null, so any code running after
            // close must handle null.
            lock (this.SecureValues)
                this.SecureValues.Clear();

            this.SecureValues = null;

            // Unsubscribing stops DataExchange from calling ModeOneMessages on a form that is
            // being disposed.
            this.DataExchange -= this.ModeOneMessages;

            this.ExplorerBar.Dispose();

            this.StatusBar.Dispose();

            base.Dispose();
        }

        private void ShowMainWindow(object sender, EventArgs e)
        {
            // The steps run in order: configuration first, then navigation groups, then plugins,
            // so modules initialize against a configured form, and polling begins only after
            // loading has finished.
            this.SetBevel(this, false);

            this.Show();

            this.Activate();

            this.BringToFront();

            this.ExplorerBarView.GroupSettings.HeaderVisible = DefaultableBoolean.False;

            this.ApplyConfiguration();

            this.AddNavigationGroups();

            this.LoadPlugins();

            this.pollTimer.Enabled = true;
        }

        public void ModeOneMessages(Object sender, ModeOneDataEventArgs e)
        {
            // Only an exact String runtime type is handled; any other payload type returns
            // immediately.
            Boolean _isstring = e.EventData.GetType() == typeof(String);

            if (!_isstring)
                return;

            // The refresh marker is matched with Contains, so it may appear anywhere in the text,
            // while the commands below require exact equality.
            Boolean _reloadGUIComponents =
                e.EventData.ToString().Contains(Lang.AllGUIRefresh);

            if (_reloadGUIComponents)
            {
                // The logo is replaced only when the configured image is a different object and
                // not null, so a null BaseImage keeps the current logo.
                Boolean _isBasicImageChange =
                    !(this.logoPictureBox.Image == Data.ModeOneConfiguration.BaseImage);

                if (_isBasicImageChange)
                {
                    Boolean _isBasicImageAvaible = Data.ModeOneConfiguration.BaseImage != null;

                    if (_isBasicImageAvaible)
                        this.logoPictureBox.Image = Data.ModeOneConfiguration.BaseImage;
                }

                // Without a base icon, the form icon is hidden and the ribbon's application menu
                // image is cleared; with one, both are updated together.
                Boolean _isBasicIconAvaible = Data.ModeOneConfiguration.BaseIcon != null;

                if (_isBasicIconAvaible)
                {
                    Boolean _isBasicIconChange =
                        !(this.Icon.ToBitmap() == Data.ModeOneConfiguration.BaseIcon.ToBitmap());

                    if (_isBasicIconChange)
                    {
                        this.Icon = Data.ModeOneConfiguration.BaseIcon;

                        this.toolbarsManager.Ribbon.ApplicationMenuButtonImage = Data.ModeOneConfiguration.BaseIcon.ToBitmap();
                    }
                }
                else
                {
                    this.ShowIcon = false;

                    this.toolbarsManager.Ribbon.ApplicationMenuButtonImage = null;
                }

                Boolean _isBackgroundImageAvaible = Data.ModeOneConfiguration.BackgroundImage != null;

                if (_isBackgroundImageAvaible)
                {
                    Boolean _isBackgroundImageChange =
                        !(this.BackgroundImage == Data.ModeOneConfiguration.BackgroundImage);

                    if (_isBackgroundImageChange)
                        this.BackgroundImage = Data.ModeOneConfiguration.BackgroundImage;
                }
                else
                    this.BackgroundImage = null;

                // StyleFile holds raw style bytes that are loaded through a memory stream; without
                // them, styling falls back to the default.
                Boolean _isStyleFileAvaible = Data.ModeOneConfiguration.StyleFile != null;

                if (_isStyleFileAvaible)
                {
                    MemoryStream _memstream = new MemoryStream(Data.ModeOneConfiguration.StyleFile);

                    Infragistics.Win.AppStyling.StyleManager.Load(_memstream);
                }
                else
                    Infragistics.Win.AppStyling.StyleManager.Reset();
            }

            String _result = e.EventData.ToString();

            // Both database commands pass DataExchange along, and ShowButtonText counts
            // installation objects only when the database is in use.
            if (_result == Lang.ShowButtonText)
            {
                // The flag is true when database use is off, so counting is skipped in that case.
                Boolean _useDatabase = !Data.ModeOneConfiguration.UseDatabase;

                if (_useDatabase)
                    return;

                NORREFEN.ModeOne.Data.InstallationObjects.Count(this.DataExchange);
            }
            else if (_result == Lang.HideButtonText)
            {
                this.ReportRights();
            }
            else if (_result == Lang.ShowGroupBox)
            {
                if (Data.ModeOneConfiguration.UseDatabase)
                    NORREFEN.ModeOne.Data.InstallationObjects.Install(this.DataExchange);
            }
        }

        /// <summary>
        /// Runs in two passes: it first loads each matching assembly and instantiates the type
        /// named Lang.TypePlugins, then calls Initialize with this form on every entry in Modules.
        /// </summary>
        private void LoadPlugins()
        {
            Type _export = null;

            this.Modules.Clear();

            // Refresh re-reads the directory from disk so that Exists and GetFiles reflect its
            // current state.
            this.pluginDirectory.Refresh();

            Boolean _storageExists = this.pluginDirectory.Exists;

            if (_storageExists)
            {
                FileInfo[] _files = this.pluginDirectory.GetFiles(Lang.filenamePattern);

                for (Int32 _counter = 0; _counter < _files.Length; _counter++)
                {
                    FileInfo _file = _files[_counter];

                    // Files whose names start with Lang.imageEditor, compared without regard to
                    // case, are skipped.
                    if (_file.Name.StartsWith(Lang.imageEditor, StringComparison.InvariantCultureIgnoreCase))
                        continue;

                    this.statusBar.Text = String.Format(Lang.StatusLoadPlugin, _file.Name);

                    Assembly _assembly = null;

                    try
                    {
                        String _extension = _file.Extension.ToUpperInvariant();

                        // The extension is upper-cased before the comparison and selects LoadFile
                        // or LoadFrom; any other extension leaves _assembly null, and the loop
                        // moves on to the next file.
                        if (_extension == Lang.IniPathEnvironment)
                            _assembly = Assembly.LoadFile(_file.FullName);
                        else if (_extension == Lang.DataPathEnvironment)
                            _assembly = Assembly.LoadFrom(_file.FullName);

                        if (_assembly == null)
                            continue;

                        // GetType returns null when the named type is absent, and such assemblies
                        // add nothing.
                        _export = _assembly.GetType(Lang.TypePlugins);

                        Boolean _isValidPlugin = _export != null;

                        if (_isValidPlugin)
                            this.moduleList.Add(Activator.CreateInstance(_export) as IModeOneModule);
                    }
                    catch (BadImageFormatException) { }

                    // DoEvents lets the status text repaint between files during this synchronous
                    // load.
                    Application.DoEvents();
                }
            }

            this.ExplorerBar.ItemClick += this.OnExplorerItemClick;

            foreach (IModeOneModule _module in this.Modules)
            {
                // Each module is initialized in its own try, so a failure shows an error box with
                // the module's name and message, and the remaining modules still initialize.
                try
                {
                    Application.DoEvents();

                    this.statusBar.Text = String.Format(Lang.StatusInitializePlugin, _module.Name);

                    _module.Initialize(this);
                }
                catch (Exception ex)
                {
                    CustomMessageBox.Show(WindowType.Error, HeaderImage.Error, String.Format(Lang.ExceptionInit, _module.Name), ex.Message, false, true);
                }
            }

            SHChangeNotify(0x08000000, 0, IntPtr.Zero, IntPtr.Zero);

            this.statusBar.Text = Lang.SuccessInitSystem;

            // Refresh forces the final status text to repaint immediately.
            this.statusBar.Refresh();
        }
    }
}
