/*
 * Background loops and event handlers for the main window. An hourly license check, a timed
 * auto-close and the splash-screen pump each block, so they must run off the UI thread, and
 * anything touching controls is sent back to it with Invoke. Updater events become message boxes
 * or a command file for the updater. Dock-pane changes are saved to user settings, and the
 * configuration and rights editors are opened on demand. A timer-driven handler finishes start-up
 * the first time it runs, then reads a request file and passes matching open-file targets out
 * through DataExchange.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design.Language;
using NORREFEN.ULM.Update;
using Infragistics.Win.UltraWinDock;
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Design
{
    public partial class Main : Form, IModeOneMain
    {
        #region MonitorUpdates

        /// <summary>
        /// Blocking loop. Every hour it calls ValidateLicense and ends after the first check at
        /// which scannerThread is non-null. Because the check follows the sleep, it always waits at
        /// least one hour and validates at least once.
        /// </summary>
        private void MonitorUpdates()
        {
            while (true)
            {
                Thread.Sleep(new TimeSpan(hours: 1, minutes: 0, seconds: 0));

                ValidateLicense();

                if (scannerThread != null)
                {
                    break;
                }
            }
        }

        #endregion MonitorUpdates

        #region CloseAfterDelay

        /// <summary>
        /// Blocking loop that never exits by itself. It asks the form to close after 300 seconds,
        /// then every 30 seconds. Each attempt goes through Invoke because Close must run on the UI
        /// thread.
        /// </summary>
        private void CloseAfterDelay()
        {
            bool startWithDelay;
            int delayTime = 300;
            while (true)
            {
                Thread.Sleep(new TimeSpan(hours: 0, minutes: 0, seconds: delayTime));

                // Trace: the first pass has delayTime 300, so this is true and the delay becomes
                // 30. Later passes have 30, so it stays false and the delay stays 30.
                startWithDelay = delayTime == 300;

                if (startWithDelay) delayTime = 30;

                Invoke(new MethodInvoker(Close));
            }
        }

        #endregion CloseAfterDelay

        #region OnUpdateStatusChanged

        private void OnUpdateStatusChanged(object sender, EventArgs e)
        {
            // When raised from another thread, the handler calls itself again on the UI thread.
            // Invoke is synchronous, so the raising thread waits until the message box is
            // dismissed.
            if (InvokeRequired)
            {
                Invoke(new Action<object, EventArgs>(OnUpdateStatusChanged), sender, e);
            }
            else
            {
                MessageBox.Show(Lang.Message_UpdateErrorText);
            }
        }

        #endregion OnUpdateStatusChanged

        #region OnUpdateFailed

        private void OnUpdateFailed(object sender, ErrorEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<object, ErrorEventArgs>(OnUpdateFailed), sender, e);
            }
            else
            {
                // The full exception text is shown unwrapped and selectable so it can be copied.
                CustomMessageBox.Show(windowType: WindowType.OK,
                            header: HeaderImage.Information,
                            caption: Lang.Message_UpdateError,
                            text: e.GetException().ToString(),
                            textWrap: false,
                            textSelect: true);
            }
        }

        #endregion OnUpdateFailed

        #region OnUpdateAvailable

        private void OnUpdateAvailable(object sender, EventArgs e)
        {
            bool needInvoke = InvokeRequired;

            if (needInvoke)
            {
                Invoke(new Action<object, EventArgs>(OnUpdateAvailable), sender, e);
                // Without this return, the body would run a second time on the raising thread
                // after the UI-thread call had already handled the event.
                return;
            }

            // With automatic install allowed, the command file is written without asking.
            // Otherwise it is written only when the user answers Yes.
            bool allowInstallUpdatesAutomatically = ModeOneConfiguration.AllowInstallUpdatesAutomatically;

            if (allowInstallUpdatesAutomatically)
            {
                Updater.WriteCommandFile(updaterCommand: UpdaterCommand.AddLicense);
            }
            else
            {
                var result = CustomMessageBox.Show(windowType: WindowType.YesNo,
                    header: HeaderImage.Question,
                    caption: Lang.Message_UpdateNew,
                    text: string.Empty,
                    textWrap: false,
                    textSelect: false);

                if (result == DialogResult.Yes)
                {
                    Updater.WriteCommandFile(updaterCommand: UpdaterCommand.AddLicense);
                }
            }
        }

        #endregion OnUpdateAvailable

        #region ShowSplashScreen

        /// <summary>
        /// Returns at once when no splash image is configured. Otherwise it pumps the splash window
        /// every 10 ms with DoEvents until another thread sets isClosing; HandleOpenFileRequest
        /// does this on its first run.
        /// </summary>
        private void ShowSplashScreen()
        {
            Splash ssp = null;

            if (ModeOneConfiguration.SplashScreenImage == null)
            {
                return;
            }

            ssp = new Splash();
            ssp.Show();

            while (!isClosing)
            {
                Thread.Sleep(10);

                // Name1 and Name2 are filled once, on the first pass where the password parameter
                // is non-null. After that, Name1 is set and the lookup is skipped.
                if (ssp.Name1 == null)
                {
                    if (GetLicenseParameterValue(PasswordSecret) != null)
                    {
                        ssp.Name1 = GetLicenseParameterValue(PasswordSecret);
                        ssp.Name2 = GetLicenseParameterValue(AuthSecret);
                    }
                }

                ssp.BringToFront();
                Application.DoEvents();
            }

            // After the loop the splash is closed and disposed, then a full garbage collection is
            // forced.
            ssp.Close();
            ssp.Dispose();

            System.GC.Collect();
        }

        #endregion ShowSplashScreen

        #region SaveExplorerBarWidth

        /// <summary>
        /// A flyout narrower than 20 pixels is widened back to 50 and saved without recording any
        /// widths. Otherwise the pinned width comes from dock area 0 and the unpinned width from
        /// the flyout of control pane 0.
        /// </summary>
        private void SaveExplorerBarWidth(object sender, PanesEventArgs e)
        {
            if (dockManager.ControlPanes[0].FlyoutSize.Width < 20)
            {
                dockManager.ControlPanes[0].FlyoutSize = new Size(50, dockManager.ControlPanes[0].FlyoutSize.Height);
                Properties.Settings.Default.Save();
                return;
            }

            Properties.Settings.Default.ExplorerBarWidthPinned = dockManager.DockAreas[0].Size.Width;
            Properties.Settings.Default.ExplorerBarWidthUnpinned = dockManager.ControlPanes[0].FlyoutSize.Width;
            Properties.Settings.Default.Save();
        }

        #endregion SaveExplorerBarWidth

        #region SaveExplorerBarPinned

        private void SaveExplorerBarPinned(object sender, PaneButtonEventArgs e)
        {
            // The cast throws if the clicked pane is not a DockableControlPane.
            Properties.Settings.Default.ExplorerBarPinned = ((DockableControlPane)e.Pane).Pinned;
            Properties.Settings.Default.Save();
        }

        #endregion SaveExplorerBarPinned

        #region ShowConfigurationEditor

        private void ShowConfigurationEditor()
        {
            ConfigurationEditor configurationEditor = new ConfigurationEditor(this);

            // The IsDisposed check skips ShowDialog when the editor is already disposed after
            // construction.
            if (!configurationEditor.IsDisposed)
            {
                configurationEditor.ShowDialog();
            }
        }

        #endregion ShowConfigurationEditor

        #region ShowRightsManagement

        private void ShowRightsManagement()
        {
            bool allow;

            // Without the SetRights right nothing happens, because of the early return below.
            allow = CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights));

            if (allow)
            {
                // The RightsLedger handler is attached before any event is raised, so it receives
                // the open event and, for Super users, the connected event.
                DataExchange += new EventHandler<ModeOneDataEventArgs>(RightsLedger.HandleRightEvent);

                DataExchange(this, new ModeOneDataEventArgs(Id.LifecycleAction_RightsManagementEditor_Open));

                if (CurrentUser.HasRight(Information.MakeRightString(Rights.Super)))
                {
                    DataExchange(this, new ModeOneDataEventArgs(EventArgData.ServerIsConnected));
                }
            }

            if (!allow)
            {
                return;
            }

            if (MdiChildFormManager.IsMdiChildOpen(parent: this, name: "RightsManagementEditor", activateForm: true))
            {
                // If the editor is already open, it is activated and the handler is detached
                // again. Delegates compare by target and method, so this new instance removes the
                // one added above.
                DataExchange -= new EventHandler<ModeOneDataEventArgs>(RightsLedger.HandleRightEvent);
                return;
            }

            RightsManagementEditor rightsManagementEditor;

            // Passing the event's delegate hands over its invocation list as it is now, with
            // RightsLedger attached.
            rightsManagementEditor = new RightsManagementEditor(DataExchange);
            rightsManagementEditor.MdiParent = this;
            rightsManagementEditor.WindowState = FormWindowState.Maximized;

            // On this path and the one above the handler is removed; once the editor is shown, it
            // stays attached.
            if (rightsManagementEditor.IsDisposed)
            {
                DataExchange -= new EventHandler<ModeOneDataEventArgs>(RightsLedger.HandleRightEvent);
                return;
            }

            rightsManagementEditor.Show();
        }

        #endregion ShowRightsManagement

        #region HandleOpenFileRequest

        /// <summary>
        /// Does nothing while DataExchange has no subscribers. pollTimer is off while the request
        /// is handled, so a new tick cannot re-enter, and it is switched on again at the end.
        /// </summary>
        private void HandleOpenFileRequest(object sender, EventArgs e)
        {
            string fileName = string.Empty;

            Collection<OpenFileObject> openFileObjects = null;

            OpenFileWithProgram openFileWithProgram = null;

            if (DataExchange == null)
            {
                return;
            }

            // A disabled ExplorerBar marks start-up still in progress. This block finishes it: it
            // selects group 1, sets isClosing to end the splash loop, aborts loaderThread and
            // enables the bar, so it runs only once.
            if (!ExplorerBar.Enabled)
            {
                if (ExplorerBar.Groups.Count > 1)
                {
                    ExplorerBar.Groups[1].Selected = true;
                }

                statusBar.Text = string.Empty;

                isClosing = true;

                if (loaderThread != null)
                {
                    loaderThread.Abort();
                }

                Activate();
                BringToFront();

                ExplorerBar.Enabled = true;
            }

            pollTimer.Enabled = false;

            // A request needs both the request file and at least one registered OpenFileObject.
            bool openFile = File.Exists(openFilePath) && OpenFileObjects.Count > 0;

            if (openFile)
            {
                openFileObjects = new Collection<OpenFileObject>();

                Activate();
                System.Threading.Thread.Sleep(50);
                // Setting TopMost on then off raises the window above others without leaving it
                // top-most.
                TopMost = true;
                TopMost = false;

                try
                {
                    try
                    {
                        fileName = File.ReadAllText(openFilePath);

                        if (!string.IsNullOrEmpty(fileName))
                        {
                            foreach (OpenFileObject openFileObject in OpenFileObjects)
                            {
                                // The upper-cased file name is compared with each Extension as
                                // stored. Every match gets the file name and is collected.
                                if (fileName.ToUpper().EndsWith(openFileObject.Extension))
                                {
                                    openFileObject.FileName = fileName;
                                    openFileObjects.Add(openFileObject);
                                }
                            }

                            // One match is sent straight through DataExchange. Several matches
                            // open a chooser, and only a chosen program is sent. With none,
                            // nothing is sent, but the request file is still deleted.
                            bool inCase = (openFileObjects.Count == 1);

                            if (inCase)
                            {
                                DataExchange(this, new ModeOneDataEventArgs(openFileObjects[0]));
                            }
                            else if (openFileObjects.Count > 1)
                            {
                                openFileWithProgram = new OpenFileWithProgram(fileName, openFileObjects);

                                if (!openFileWithProgram.IsDisposed)
                                {
                                    openFileWithProgram.ShowDialog();

                                    if (openFileWithProgram.Program != null)
                                    {
                                        DataExchange(this, new ModeOneDataEventArgs(openFileWithProgram.Program));
                                    }
                                }
                            }

                            // The file is deleted only when it had content, so an empty request
                            // file stays and is read again on the next tick.
                            System.IO.File.Delete(openFilePath);
                        }
                    }
                    catch
                    {
                        // Don't care
                    }
                }
                finally
                {
                    // The locals are cleared whether or not the inner block succeeded.
                    fileName = string.Empty;
                    openFileObjects = null;
                }
            }

            pollTimer.Enabled = true;
        }

        #endregion HandleOpenFileRequest
    }
}
