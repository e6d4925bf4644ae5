/*
 * Calls the main window's handlers directly on the window the fixture shares: applying the
 * configuration, the About tool, a handed-over file, the message bus, file associations and plugin
 * loading. The window, its settings and the static configuration are shared, so each test restores
 * in finally what it changes. Messages records every EventData the window sends while a test runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Win32;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Design;
using NORREFEN.ModeOne.Design.Language;
using Xunit;

namespace NORREFEN.Tests.ModeOne
{
    /// <summary>The jobs of the main window behind the refused licence check.</summary>
    [Collection("ModeOne")]
    public class MainWindowTests
    {
        private readonly Main main;

        public MainWindowTests(ModeOneFixture fixture)
        {
            main = fixture.Main;
        }

        private List<object> Messages()
        {
            List<object> messages = new List<object>();
            main.DataExchange += (sender, e) => messages.Add(e.EventData);
            return messages;
        }

        [Fact]
        public void ApplyConfigurationSetsTitleImagesAndExplorerBarWidth()
        {
            // The pinned width is changed in the settings only; Reload in finally puts the stored
            // settings back.
            NORREFEN.ModeOne.Design.Properties.Settings.Default.ExplorerBarWidthPinned = 300;
            ModeOneConfiguration.Title = "Admin Tool";
            ModeOneConfiguration.SubTitle = "Test";
            ModeOneConfiguration.BaseImage = new Bitmap(4, 4);
            try
            {
                Mo.Call(main, "ApplyConfiguration");
                // Title and subtitle are joined with one space: "Admin Tool" and "Test" give
                // "Admin Tool Test".
                Assert.Equal("Admin Tool Test", main.Text);
                // Same checks that the logo is the configured image itself.
                Assert.Same(ModeOneConfiguration.BaseImage, Mo.Get<PictureBox>(main, "logoPictureBox").Image);
                Assert.Equal(300, Mo.Get<Control>(main, "ExplorerBarView").Width);

                ModeOneConfiguration.SubTitle = string.Empty;
                Mo.Call(main, "ApplyConfiguration");
                // With an empty subtitle the caption is the title alone, with no trailing space.
                Assert.Equal("Admin Tool", main.Text);
            }
            finally
            {
                ModeOneConfiguration.Title = ModeOneConfiguration.SubTitle = string.Empty;
                ModeOneConfiguration.BaseImage = null;
                NORREFEN.ModeOne.Design.Properties.Settings.Default.Reload();
            }
        }

        [Fact]
        public void TheAboutToolOpensTheInfoDialog()
        {
            ModeOneConfiguration.Title = "Admin Tool";
            try
            {
                // The tool key routes the click to the Info dialog, which is closed once shown and
                // returned for checking.
                Info info = Mo.CloseWhenShown<Info>(() => Mo.Call(main, "HandleToolClick", null, new ToolClickEventArgs(new ButtonTool("iConAbout"))));
                Assert.NotNull(info);
                Assert.Equal("Admin Tool", Mo.Control<Label>(info, "_lbTitle").Text);
            }
            finally
            {
                ModeOneConfiguration.Title = string.Empty;
            }
        }

        [Fact]
        public void AHandedOverFileGoesToItsHandlerOrToTheChooser()
        {
            // The path of the hand-over file is read from the window; writing a file's path into
            // that file is how a request to open it arrives.
            string handOver = Mo.Get<string>(main, "openFilePath");
            string file = Path.Combine(Path.GetTempPath(), "mode1-handover.txt");
            File.WriteAllText(file, "x");
            OpenFileObject text = new OpenFileObject(".txt", "Text", "A", null);
            OpenFileObject other = new OpenFileObject(".TXT", "Text too", "B", null);
            List<object> messages = Messages();
            main.OpenFileObjects.Add(text);
            try
            {
                File.WriteAllText(handOver, file);
                Mo.Call(main, "HandleOpenFileRequest", null, EventArgs.Empty);
                // With one handler for the extension, the handler object itself is sent, with
                // FileName set to the handed-over file.
                Assert.Same(text, messages.Single());
                Assert.Equal(file, text.FileName);
                // The hand-over file is used up, and polling for the next request resumes.
                Assert.False(File.Exists(handOver));
                Assert.True(Mo.Get<Timer>(main, "pollTimer").Enabled);

                // Two handlers: the user chooses; closing the chooser sends nothing.
                main.OpenFileObjects.Add(other);
                File.WriteAllText(handOver, file);
                OpenFileWithProgram chooser = Mo.CloseWhenShown<OpenFileWithProgram>(() => Mo.Call(main, "HandleOpenFileRequest", null, EventArgs.Empty));
                Assert.NotNull(chooser);
                // Closing the chooser adds nothing, so the first message remains the only one.
                Assert.Single(messages);
                Assert.False(File.Exists(handOver));
            }
            finally
            {
                main.OpenFileObjects.Remove(text);
                main.OpenFileObjects.Remove(other);
                File.Delete(handOver);
                File.Delete(file);
            }
        }

        [Fact]
        public void TheMessageBusReportsRightsAndConfigurationParameters()
        {
            List<object> messages = Messages();
            main.ModeOneMessages(this, new ModeOneDataEventArgs(Lang.HideButtonText));
            // One message is sent for each Rights value, for example "ARG-" followed by the
            // SetRights string and "~".
            Assert.Equal(Enum.GetValues(typeof(Rights)).Length, messages.Count);
            Assert.Contains("ARG-" + Information.MakeRightString(Rights.SetRights) + "~", messages);

            // Counting installation objects needs the database mode.
            messages.Clear();
            main.ModeOneMessages(this, new ModeOneDataEventArgs(Lang.ShowButtonText));
            Assert.Empty(messages);

            ModeOneConfiguration.DatabaseServer = CryptoMaterial.StringToSecureString("db.example");
            // The server comes back as the same SecureString text, and SQL Server authentication
            // is reported on by default.
            Assert.Equal("db.example", CryptoMaterial.SecureStringToString((System.Security.SecureString)main.GetConfigurationParameter(ConfigurationParameter.DatabaseServer)));
            Assert.Equal(true, main.GetConfigurationParameter(ConfigurationParameter.SqlServerAuthentication));
            ModeOneConfiguration.DatabaseServer = null;
        }

        [Fact]
        public void AssociateFileExtensionChecksItsArgumentsAndRegistersTheProgram()
        {
            // A null program id throws ArgumentNullException, and a call without any extension
            // throws ArgumentException.
            Assert.Throws<ArgumentNullException>(() => main.AssociateFileExtension(null, "d", "i.ico", 0, ".m1t"));
            Assert.Throws<ArgumentException>(() => main.AssociateFileExtension("ModeOne.Test", "d", "i.ico", 0));
            try
            {
                // The extension's default value becomes the program id, and the open command under
                // that id contains the executable path.
                main.AssociateFileExtension("ModeOne.Test", "ModeOne test file", "i.ico", 2, ".m1t");
                using (RegistryKey extension = Registry.ClassesRoot.OpenSubKey(".m1t"))
                    Assert.Equal("ModeOne.Test", extension.GetValue(string.Empty));
                using (RegistryKey command = Registry.ClassesRoot.OpenSubKey(@"ModeOne.Test\shell\open\command"))
                    Assert.Contains(Application.ExecutablePath, (string)command.GetValue(string.Empty));
            }
            finally
            {
                // With false, DeleteSubKeyTree does not throw when a key was never written.
                Registry.ClassesRoot.DeleteSubKeyTree(".m1t", false);
                Registry.ClassesRoot.DeleteSubKeyTree("ModeOne.Test", false);
            }
        }

        [Fact]
        public void AModuleInThePluginFolderIsLoadedInitialisedAndUnregisteredOnClose()
        {
            // The assembly that holds NORREFEN.ModeOne.Plugin is copied into the Plugins folder,
            // overwriting any earlier copy.
            string folder = Path.Combine(Application.StartupPath, "Plugins");
            string module = typeof(NORREFEN.ModeOne.Plugin).Assembly.Location;
            Directory.CreateDirectory(folder);
            File.Copy(module, Path.Combine(folder, Path.GetFileName(module)), true);
            try
            {
                Mo.Call(main, "LoadPlugins");
                // Exactly one module loads, and it reports this name.
                Assert.Equal("Stand-in module", main.Modules.Single().Name);
                Assert.Contains(main.OpenFileObjects, handler => handler.Extension == ".TXT");
                // A handler for ".TXT" is registered during initialisation, and the status bar
                // shows the success text.
                Assert.Equal(Lang.SuccessInitSystem, Mo.Get<Control>(main, "statusBar").Text);

                // Closing all children returns true and unregisters every module and file handler.
                Assert.True((bool)Mo.Call(main, "CloseAllChildren"));
                Assert.Empty(main.Modules);
                Assert.Empty(main.OpenFileObjects);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
