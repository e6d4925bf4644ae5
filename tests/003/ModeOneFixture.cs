using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Design;
using Xunit;

namespace NORREFEN.Tests.ModeOne
{
    // ModeOne keeps static state (configuration, signed-on user) and one main window: its tests run one at a time.
    [CollectionDefinition("ModeOne", DisableParallelization = true)]
    public class ModeOneCollection : ICollectionFixture<ModeOneFixture> { }

    /// <summary>
    /// The main window as the loader creates it. Its constructor starts the licence check, which
    /// the licence helper stand-in refuses: the tests begin behind that refusal. The program's
    /// folder is the test host's: the helper stand-in and the users and roles files are placed there, as
    /// beside the loader.
    /// </summary>
    public sealed class ModeOneFixture : IDisposable
    {
        private static readonly string[] Placed = { "ModeOneLicense.exe", "NORREFEN.ModeOne.Rights", "NORREFEN.ModeOne.Roles" };

        public readonly Main Main;
        public readonly string RefusalMessage;
        public readonly string RefusalDetails;

        public ModeOneFixture()
        {
            string build = Path.GetDirectoryName(typeof(ModeOneFixture).Assembly.Location);
            foreach (string name in Placed)
                File.Copy(Path.Combine(build, name), Path.Combine(Application.StartupPath, name), true);
            Main = new Main();
            FrmMessageBox box = Mo.WaitFor(() => Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault());
            RefusalMessage = string.Join("|", box.Controls.OfType<Label>().Select(l => l.Text));
            RefusalDetails = string.Join("|", box.Controls.OfType<TextBox>().Select(t => t.Text));
            box.Invoke(new MethodInvoker(box.Close));
            Mo.WaitFor(() => Mo.Get<Thread>(Main, "scannerThread"));
        }

        public void Dispose()
        {
            if (!Main.IsDisposed)
                Mo.Call(Main, "MainFormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
            foreach (string name in Placed)
                File.Delete(Path.Combine(Application.StartupPath, name));
        }
    }

    internal static class Mo
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, Members).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        public static T Control<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static T WaitFor<T>(Func<T> value) where T : class
        {
            Stopwatch watch = Stopwatch.StartNew();
            T result;
            while ((result = value()) == null && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.NotNull(result);
            return result;
        }

        /// <summary>Runs action (which shows a modal form of type T) and closes that form as soon as it shows; returns the form.</summary>
        public static T CloseWhenShown<T>(Action action) where T : Form
        {
            T shown = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    shown = shown ?? Application.OpenForms.OfType<T>().FirstOrDefault();
                    if (shown != null)
                        shown.Close();
                };
                timer.Start();
                action();
            }
            return shown;
        }

        /// <summary>The file the log-on stores for the auto log-on (beside the program under Mono: its folder is rooted).</summary>
        public static string AutoLogOnFile
        {
            get { return Path.Combine(Application.StartupPath, "TProductDbServer.rep"); }
        }
    }
}
