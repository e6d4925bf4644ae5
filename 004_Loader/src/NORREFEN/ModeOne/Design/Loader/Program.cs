/*
 * Runs a single instance of the loader window. A named mutex decides whether this process is
 * first; a later process brings the running loader window to the front, calls SaveCommandLinePath
 * and exits.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Design.Loader
{
    static class Program
    {
        private const string UpdateScriptName = "NORREFEN.ULM.Update.dll";
        private const string UpdateProgramName = "NORREFEN.ULM.Update.dls";

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr WindowHandle);
        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(HandleRef hWnd, int nCmdShow);

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var mut = new Mutex(false, "{86E6517F-71A5-4ea6-A4E6-DA3AF2932C97}");
            // WaitOne with a zero timeout returns at once, and false means another process already
            // holds the mutex.
            if (!mut.WaitOne(0, false))
            {
                try
                {
                    // Only the first matching process is activated, and the empty catch lets the
                    // exit path run even if this lookup fails.
                    var prc = Process.GetProcessesByName("norrefen.modeone.loader");
                    if (prc.Length != 0)
                    {
                        var mainwindow = prc[0].MainWindowHandle;
                        // 5 is SW_SHOW.
                        ShowWindowAsync(new HandleRef(null, mainwindow), 5);
                        SetForegroundWindow(mainwindow);
                    }
                }
                catch
                {
                }

                NORREFEN.ModeOne.Design.Loader.Main.SaveCommandLinePath();

                Environment.Exit(1);
            }


            Application.Run(new Main());
            // Keeps the mutex referenced until the message loop ends, so collection cannot release
            // it early.
            GC.KeepAlive(mut);
        }
    }
}
