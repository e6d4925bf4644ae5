/*
 * Runs the program named by K0 from the startup folder with encrypted arguments, reads its
 * encrypted reply from standard output, and sets the outcome from that reply. ValidateLicense
 * first starts a low-priority loader thread that blocks on a semaphore named after a fresh GUID.
 * It encodes several values with a cipher keyed from A0 and B0, then decodes the reply with a key
 * cut from that same GUID. A first reply line equal to M0 fills SecureValues, and one equal to O0
 * either accepts or starts shutdown. MonitorThreads waits on the loader thread and on ExplorerBar
 * while isStopping holds.
 */
namespace NORREFEN.ModeOne.Design
{
    public partial class Main
        : System.Windows.Forms.Form, NORREFEN.ModeOne.Data.IModeOneMain
    {
        #region Methods (3)

        // Private Methods (3) 

        private bool ValidateLicense()
        {
            bool isValid;
            // If the K0 file is not in the startup folder, the process exits with code 0 before
            // any thread or cipher is created.
            if (!global::System.IO.File.Exists(global::System.IO.Path.Combine(global::System.Windows.Forms.Application.StartupPath, global::CryptoMaterial.SecureStringToString(K0))))
                global::System.Environment.Exit(0);
            isValid = false;
            // The GUID is used twice: as the semaphore name, and its first 24 of 36 characters as
            // the key that decodes the reply.
            string sessionKey = global::System.Guid.NewGuid().ToString();
            string encodedSession = string.Empty;
            string encodedPath = global::System.Windows.Forms.Application.ExecutablePath;
            string encodedIdentity = string.Empty;
            string encodedLanguage = string.Empty;
            string encodedMarker = string.Empty;
            global::System.Diagnostics.Process process = new global::System.Diagnostics.Process();
            string output = string.Empty;
            string decoded = string.Empty;
            // Code page 1252 is Windows-1252, and every encode and decode below uses it.
            int codePage = 1252;
            string encodedTitle = string.Empty;
            string notice = global::Module.at<string>(118337921u) + global::System.Environment.NewLine + global::Module.ar<string>(3223563541u) + global::System.Environment.NewLine + global::Module.ap<string>(145126562u) + global::System.Environment.NewLine + global::Module.ar<string>(2533412205u) + global::System.Environment.NewLine + global::Module.ao<string>(2929889066u) + global::System.Environment.NewLine + global::System.Environment.NewLine + global::Module.aq<string>(1595607819u);
            global::System.Security.SecureString key;
            string[] lines;
            try {
                isBusy = true;
                // Only the first call creates the semaphore and the loader thread. The initial
                // count is 0, so WaitForStartSignal blocks until a release on that name.
                if (startSignal == null) {
                    startSignal = new global::System.Threading.Semaphore(0, global::System.Int32.MaxValue, sessionKey);
                    loaderThread = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(WaitForStartSignal));
                    loaderThread.Priority = global::System.Threading.ThreadPriority.Lowest;
                    loaderThread.CurrentUICulture = UiCulture;
                    loaderThread.Start();
                }
                // This key is characters 0–23 of A0, and the reply-values key below takes
                // characters 5–28. A0 must therefore be at least 29 characters, or Substring
                // throws.
                key = global::CryptoMaterial.StringToSecureString(global::CryptoMaterial.SecureStringToString(A0).Substring(0, 24), true);
                using (global::CryptoMaterial cipher = new global::CryptoMaterial(key, B0)) {
                    encodedSession = cipher.EncodeString(global::CryptoMaterial.SecureStringToString(G0) + sessionKey, codePage, true, false);
                    encodedPath = cipher.EncodeString(global::CryptoMaterial.SecureStringToString(I0) + encodedPath, codePage, true, false);
                    encodedIdentity = cipher.EncodeSecureString(E0, codePage, true, false);
                    encodedLanguage = cipher.EncodeString(global::Module.ao<string>(803589779u) + UiCulture.TwoLetterISOLanguageName, codePage, true, false);
                    encodedMarker = cipher.EncodeString(global::Module.ap<string>(2474671589u), codePage, true, false);
                    notice = cipher.EncodeString(global::Module.ap<string>(1839661870u) + notice, codePage, true, false);
                    encodedTitle = cipher.EncodeString(global::Module.at<string>(1289795188u) + NORREFEN.ModeOne.Data.ModeOneConfiguration.Title, codePage, true, false);
                }
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.FileName = global::System.IO.Path.Combine(global::System.Windows.Forms.Application.StartupPath, global::CryptoMaterial.SecureStringToString(K0));
                // The encoded values are joined in a fixed order with separator strings, so
                // reordering them changes what the started program receives.
                process.StartInfo.Arguments = global::Module.at<string>(3287231192u) + encodedSession + global::Module.at<string>(2773830934u) + encodedPath + global::Module.ar<string>(4186398376u) + encodedIdentity + global::Module.at<string>(2773830934u) + encodedMarker + global::Module.ar<string>(4186398376u) + notice + global::Module.ap<string>(3059647729u) + encodedTitle + global::Module.ap<string>(3059647729u) + encodedLanguage + global::Module.aq<string>(146587758u);
                // Redirecting output requires UseShellExecute to be false, otherwise Start throws
                // InvalidOperationException.
                process.StartInfo.RedirectStandardOutput = true;
                process.Start();
                // cq is applied to each string that held encoded or decoded data once it is no
                // longer needed, here right after Start.
                global::CryptoMaterial.cq(process.StartInfo.FileName);
                global::CryptoMaterial.cq(process.StartInfo.Arguments);
                // ReadToEnd blocks until the started program closes its output, so this thread
                // waits for the whole reply.
                output = process.StandardOutput.ReadToEnd();
            } finally {
                // This runs even if Start or ReadToEnd throws; the process object is disposed, not
                // killed.
                if (process != null) {
                    process.Dispose();
                    process = null;
                }
                global::CryptoMaterial.cq(encodedSession);
                global::CryptoMaterial.cq(encodedPath);
                global::CryptoMaterial.cq(encodedIdentity);
                encodedSession = null;
                encodedPath = null;
                encodedIdentity = null;
                global::System.GC.Collect();
            }
            lines = null;
            try {
                try {
                    // Empty output or one fixed reply raises SecurityException, which the bare
                    // catch swallows, so the method returns false.
                    if (string.IsNullOrEmpty(output) || output == global::Module.ap<string>(4148487831u))
                        throw new global::System.Security.SecurityException();
                    using (global::CryptoMaterial decoder = new global::CryptoMaterial(global::CryptoMaterial.StringToSecureString(sessionKey.Substring(0, 24)), B0)) {
                        decoded = decoder.DecodeString(output, 1252, true, false);
                        global::CryptoMaterial.cq(output);
                    }
                    if (string.IsNullOrEmpty(decoded) || decoded == global::Module.aq<string>(4149580114u))
                        throw new global::System.Security.SecurityException();
                    // Splitting on both CR and LF with RemoveEmptyEntries turns "A\r\nB\r\nC" into
                    // three elements with no blanks from the CRLF pairs.
                    lines = decoded.Split(new char[] { '\r', '\n' }, global::System.StringSplitOptions.RemoveEmptyEntries);
                    global::CryptoMaterial.cq(sessionKey);
                    global::CryptoMaterial.cq(decoded);
                    sessionKey = null;
                    decoded = null;
                    global::System.GC.Collect();
                    // Both branches read lines[1] without a length check. A one-line reply throws,
                    // lands in the catch, and the method returns false.
                    if (lines[0] == global::CryptoMaterial.SecureStringToString(M0)) {
                        global::CryptoMaterial.cq(lines[0]);
                        global::System.Security.SecureString valuesKey = global::CryptoMaterial.StringToSecureString(global::CryptoMaterial.SecureStringToString(A0).Substring(5, 24), true);
                        SecureValues.Clear();
                        using (global::CryptoMaterial valuesCipher = new global::CryptoMaterial(valuesKey, B0)) {
                            // For a second line such as "a:b|c:d", the keys "a" and "c" are
                            // encoded with valuesCipher, and "b" and "d" are stored as
                            // SecureStrings. A pair without ':' throws at index [1], which leaves
                            // the earlier pairs added and the result false.
                            string[] pairs = lines[1].Split(new char[] { '|' }, global::System.StringSplitOptions.RemoveEmptyEntries);
                            for (int pairIndex = 0; pairIndex < pairs.Length; pairIndex++) {
                                string pair = pairs[pairIndex];
                                SecureValues.Add(valuesCipher.EncodeString(pair.Split(new char[] { ':' })[0], 1252, false, false), global::CryptoMaterial.StringToSecureString(pair.Split(new char[] { ':' })[1]));
                            }
                        }
                        isValid = true;
                    } else if (lines[0] == global::CryptoMaterial.SecureStringToString(O0)) {
                        lines[0] = string.Empty;
                        lines[0] = null;
                        // The second line is accepted if it equals any one of these five secrets.
                        if (lines[1] == global::CryptoMaterial.SecureStringToString(U0)
                            || lines[1] == global::CryptoMaterial.SecureStringToString(W0)
                            || lines[1] == global::CryptoMaterial.SecureStringToString(Y0)
                            || lines[1] == global::CryptoMaterial.SecureStringToString(DatabaseServerSecret)
                            || lines[1] == global::CryptoMaterial.SecureStringToString(DatabaseCatalogSecret)) {
                            isValid = true;
                        } else {
                            // The expiry message appears only when watchThread exists, and it
                            // shows the third reply line.
                            if (watchThread != null)
                                NORREFEN.Helper.GUI.CustomMessageBox.Show(NORREFEN.Helper.GUI.WindowType.Information, NORREFEN.Helper.GUI.HeaderImage.None, NORREFEN.ModeOne.Design.Language.Lang.LicenseExpired, lines[2], false, true);
                            // A CloseAfterDelay thread is started, and the loader and check
                            // threads are aborted if they exist.
                            scannerThread = new global::System.Threading.Thread(new global::System.Threading.ThreadStart(CloseAfterDelay));
                            scannerThread.CurrentUICulture = UiCulture;
                            scannerThread.Start();
                            isStopping = false;
                            if (loaderThread != null)
                                loaderThread.Abort();
                            if (checkThread != null)
                                checkThread.Abort();
                            // Returning from inside the try still runs the outer finally, so
                            // cleanup and the isBusy reset still happen.
                            return false;
                        }
                    } else {
                        throw new global::System.Security.SecurityException();
                    }
                } catch {
                }
            } finally {
                // Every path ends here: the session key, decoded text and each reply line go
                // through cq, and isBusy is reset.
                global::CryptoMaterial.cq(sessionKey);
                global::CryptoMaterial.cq(decoded);
                if (lines != null) {
                    for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++) {
                        global::CryptoMaterial.cq(lines[lineIndex]);
                    }
                    lines = null;
                    global::System.GC.Collect();
                }
                sessionKey = null;
                decoded = null;
                isBusy = false;
            }
            return isValid;
        }

        /// <summary>
        /// Runs on the loader thread. It blocks until the GUID-named semaphore is released, then
        /// sets isClosing.
        /// </summary>
        private void WaitForStartSignal()
        {
            startSignal.WaitOne();
            isClosing = true;
        }

        /// <summary>
        /// Sets the thread principal to the current Windows identity. If the loader thread is
        /// blocked, it waits up to 58 s for that thread, then polls every 10 ms until ExplorerBar
        /// exists.
        /// </summary>
        private void MonitorThreads()
        {
            int retries = 10;
            global::System.Threading.Thread.CurrentPrincipal = (global::System.Security.Principal.IPrincipal)(new global::System.Security.Principal.WindowsPrincipal(global::System.Security.Principal.WindowsIdentity.GetCurrent()));
            if (loaderThread != null && loaderThread.ThreadState == global::System.Threading.ThreadState.WaitSleepJoin)
                loaderThread.Join(58000);
            while (ExplorerBar == null)
                global::System.Threading.Thread.Sleep(10);
            // retries-- > 0 is tested last, so it counts down only while stopping with the bar
            // disabled. That allows at most 10 one-second sleeps.
            while (isStopping && !((global::System.Windows.Forms.Control)ExplorerBar).Enabled && retries-- > 0)
                global::System.Threading.Thread.Sleep(1000);
            if (!isStopping)
                return;
            // While stopping, this spins in 10 ms steps for as long as both isStopping and
            // AllowUpdates stay true.
            while (isStopping && NORREFEN.ModeOne.Data.ModeOneConfiguration.AllowUpdates)
                global::System.Threading.Thread.Sleep(10);
        }

        #endregion Methods
    }
}
