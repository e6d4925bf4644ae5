/*
 * Starts the loader executable as a child process under mono and checks its behaviour from
 * outside. One test passes a file on the command line and waits for that path to appear in the
 * hand-over file. The other places an unreadable configuration beside the loader and checks that
 * the process keeps running. Both tests point XDG_CONFIG_HOME at a fresh temporary folder, so
 * under mono the child's ApplicationData is kept apart from the user's, and both kill the loader
 * and delete their files in finally blocks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.Tests.ModeOne;
using Xunit;

namespace NORREFEN.Tests.Loader
{
    [Collection("ModeOne")]
    public class LoaderTests
    {
        private readonly ModeOneFixture fixture;

        public LoaderTests(ModeOneFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AStartWithAFileHandsItOverThroughTheFileUnderTheApplicationData()
        {
            // The hand-over file is the application data folder followed by the main window's name for it.
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // openFilePath is an absolute path under this process's ApplicationData. Cutting that
            // prefix off leaves the relative part, which is then placed under the child's own
            // configuration folder as home + suffix.
            string suffix = Mo.Get<string>(fixture.Main, "openFilePath").Substring(appData.Length);
            string home = Path.Combine(Path.GetTempPath(), "mode1-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(Path.GetTempPath(), "mode1-start.txt");
            File.WriteAllText(file, "x");

            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(LoaderTests).Assembly.Location), "NORREFEN.ModeOne.Loader.exe") + "\" \"" + file + "\"");
            // Environment variables set in ProcessStartInfo reach the child only when the shell is
            // not used.
            start.UseShellExecute = false;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            using (Process loader = Process.Start(start))
            {
                try
                {
                    Stopwatch watch = Stopwatch.StartNew();
                    // The loader may still be writing the file: wait until it holds the path.
                    string handedOver = null;
                    while (handedOver != file && watch.Elapsed < TimeSpan.FromSeconds(60) && !loader.HasExited)
                    {
                        Thread.Sleep(100);
                        // An IOException while the loader still holds the file open is ignored,
                        // and the read is tried again after the next 100 ms sleep.
                        try { handedOver = File.Exists(home + suffix) ? File.ReadAllText(home + suffix) : null; }
                        catch (IOException) { }
                    }
                    Assert.Equal(file, handedOver);
                }
                finally
                {
                    if (!loader.HasExited)
                        loader.Kill();
                    File.Delete(home + suffix);
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void AConfigurationFileThatCannotBeReadDoesNotEndTheStart()
        {
            // Beside the loader, a configuration that does not decrypt makes loading throw on the loader's worker thread.
            string build = Path.GetDirectoryName(typeof(LoaderTests).Assembly.Location);
            string config = Path.Combine(build, "Application.Config");
            File.WriteAllBytes(config, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(build, "NORREFEN.ModeOne.Loader.exe") + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Path.GetTempPath(), "mode1-" + Guid.NewGuid().ToString("N"));
            using (Process loader = Process.Start(start))
            {
                // WaitForExit(5000) returns false when the process is still alive after five
                // seconds, which is what the test requires.
                try
                {
                    // The waiting loop ends and the main window starts, so the loader is still running.
                    Assert.False(loader.WaitForExit(5000));
                }
                finally
                {
                    if (!loader.HasExited)
                        loader.Kill();
                    File.Delete(config);
                }
            }
        }
    }
}
