/*
 * Keeps to one running loader through a named mutex. If the mutex is already held, the second
 * launch brings the running process's window forward, saves its path argument and exits with code
 * 1.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

internal static class Launcher
{
	private const string UpdateLibraryName = "NORREFEN.ULM.Update.dll";

	private const string UpdateLibraryStagedName = "NORREFEN.ULM.Update.dls";

	[DllImport("user32.dll")]
	public static extern bool SetForegroundWindow(IntPtr WindowHandle);

	[DllImport("user32.dll")]
	public static extern bool ShowWindowAsync(HandleRef hWnd, int nCmdShow);

	[STAThread]
	private static void Main()
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Mutex mutex = new Mutex(false, Module.r<string>(1379519594u));
		if (mutex.WaitOne(0, false))
		{
			Application.Run(new NORREFEN.ModeOne.Design.Loader.Main());
			// Keeps the mutex reachable until Application.Run returns, so it is not collected
			// while the form runs.
			GC.KeepAlive(mutex);
			return;
		}
		try
		{
			Process[] processesByName = Process.GetProcessesByName(Module.s<string>(3877458942u));
			// Only the first matching process is activated. Errors are swallowed so the
			// save-and-exit steps still run.
			if (processesByName.Length != 0)
			{
				IntPtr mainWindowHandle = processesByName[0].MainWindowHandle;
				// Command 5 is the Win32 SW_SHOW value, which shows the window before it is
				// focused.
				ShowWindowAsync(new HandleRef(null, mainWindowHandle), 5);
				SetForegroundWindow(mainWindowHandle);
			}
		}
		catch (Exception ex)
		{
		}
		NORREFEN.ModeOne.Design.Loader.Main.SaveCommandLinePath();
		Environment.Exit(1);
	}
}
