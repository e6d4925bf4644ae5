/*
 * Drives the administration forms of the shared main window as a user would. It logs on through
 * ModeOneUsers and clicks explorer-bar items by calling the main window's handler directly. Each
 * modal form is answered from a Windows Forms timer that finds it among the open forms while the
 * modal loop runs. Results are checked in the editors' grids, in the messages sent through the
 * main window's DataExchange delegate, and by reading the configuration, user and role files back
 * with fresh objects. Dispose runs after every test and clears the logon and the rights handler,
 * and the configuration tests restore the stored configuration in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.Helper.GUI;
using NORREFEN.ModeOne.Data;
using NORREFEN.ModeOne.Data.RightsManagement;
using NORREFEN.ModeOne.Design;
using NORREFEN.ModeOne.Design.Language;
using Xunit;

namespace NORREFEN.Tests.ModeOne
{
    /// <summary>
    /// The administration as the main window opens it, logged on through ModeOneUsers: the
    /// configuration editor, the rights management with its user and role editors, and the refusal
    /// of a user without the right. Users and roles live in the files the fixture places.
    /// </summary>
    [Collection("ModeOne")]
    public class AdminTests : IDisposable
    {
        /// <summary>The right a module announces when the rights management opens.</summary>
        private const string Announced = "ModeOne|Test module|Run|Runs the test";

        /// <summary>
        /// xUnit creates this class anew for every test, but the fixture and its main window are
        /// shared across the collection, so state left on main carries into later tests.
        /// </summary>
        private readonly Main main;

        public AdminTests(ModeOneFixture fixture)
        {
            main = fixture.Main;
        }

        /// <summary>The next test begins with nobody logged on and without the rights handler the rights management attaches.</summary>
        public void Dispose()
        {
            Thread.CurrentPrincipal = null;
            // The -= operator removes one matching invocation at a time, so the loop repeats until
            // none is left. A new delegate for the same static method compares equal to the
            // attached ones. The null check ends the loop once the last handler is gone and the
            // delegate has become null.
            while (main.DataExchange != null && main.DataExchange.GetInvocationList().Contains(new EventHandler<ModeOneDataEventArgs>(RightsLedger.HandleRightEvent)))
                main.DataExchange -= RightsLedger.HandleRightEvent;
        }

        private static void LogOn(string name, string password)
        {
            // The password is passed as a SecureString built from a fresh copy of its characters.
            // The assertion fails the test unless the logon reports LoggedOn.
            Assert.Equal(LogOnStatus.LoggedOn, new ModeOneUsers().LogOn(false, name, CryptoMaterial.StringToSecureString(new string(password.ToCharArray())), false));
        }

        /// <summary>Clicks the main window's explorer-bar item of the given key.</summary>
        private void Click(string itemKey)
        {
            UltraExplorerBar bar = Mo.Get<UltraExplorerBar>(main, "ExplorerBarView");
            // With only one group present, the remaining navigation groups are added first so that
            // the item can be found.
            if (bar.Groups.Count == 1)
                Mo.Call(main, "AddNavigationGroups");
            // Single fails if the key is missing or appears in more than one group.
            UltraExplorerBarItem item = bar.Groups.Cast<UltraExplorerBarGroup>().SelectMany(g => g.Items.Cast<UltraExplorerBarItem>()).Single(i => i.Key == itemKey);
            // The main window's click handler is called directly, with a null sender.
            Mo.Call(main, "OnExplorerItemClick", null, new ItemEventArgs(item));
        }

        /// <summary>Runs action, which shows a modal form that match finds, and hands that form to drive.</summary>
        private static Form Drive(Action action, Func<Form, bool> match, Action<Form> drive)
        {
            Form shown = null;
            ExceptionDispatchInfo failure = null;
            // The timer's ticks are dispatched by the modal loop that action enters, so the form
            // can be driven before action returns. The using disposes the timer even when nothing
            // matched.
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Only visible forms count, so forms that have already been hidden, such as an
                    // earlier editor, are passed over.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                    if (form == null)
                        return;
                    // The timer is stopped before drive runs, so a form is driven only once.
                    timer.Stop();
                    shown = form;
                    // A failure inside drive is captured and the form is disposed so that the
                    // modal call can return. The exception is rethrown afterwards with its
                    // original stack.
                    try { drive(form); }
                    catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); form.Dispose(); }
                };
                timer.Start();
                action();
            }
            if (failure != null)
                failure.Throw();
            // The test fails here if action returned without ever showing a matching form.
            Assert.NotNull(shown);
            return shown;
        }

        private static T Drive<T>(Action action, Action<T> drive) where T : Form
        {
            // The match uses is, so a subclass of T matches as well.
            return (T)Drive(action, f => f is T, f => drive((T)f));
        }

        /// <summary>Answers a file dialog with the file name set beforehand.</summary>
        private static void Accept(Action action)
        {
            // The file dialog is matched by the class name of its form and answered with its first
            // Save or Open button, so one helper serves both the export dialog and the import
            // dialog.
            Drive(action, f => f.GetType().Name == "DialogForm", f => f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick());
        }

        private static void Answer(Action action, DialogResult answer)
        {
            // The message box keeps its buttons in its single FlowLayoutPanel, and the button
            // whose DialogResult equals answer is clicked.
            Drive<FrmMessageBox>(action, box => box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.DialogResult == answer).PerformClick());
        }

        private List<object> Messages(out EventHandler<ModeOneDataEventArgs> handler)
        {
            List<object> messages = new List<object>();
            // Records the EventData of every DataExchange call, in order. The caller must remove
            // the returned handler, as the configuration test does in its finally block.
            handler = (sender, e) => messages.Add(e.EventData);
            main.DataExchange += handler;
            return messages;
        }

        private static DataRow Row(UltraGrid grid, string column, string value)
        {
            // The grid is bound to a DataTable, and Single fails unless exactly one row has the
            // given value in the column.
            return ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Single(r => r[column].ToString() == value);
        }

        /// <summary>Opens the rights management from the main window while a module announces its right.</summary>
        private RightsManagementEditor OpenRightsManagement()
        {
            // Acts as a module would. When the open lifecycle event passes through DataExchange,
            // it sends Announced back through the same delegate while the rights management is
            // still opening.
            EventHandler<ModeOneDataEventArgs> module = (sender, e) =>
            {
                if (Id.LifecycleAction_RightsManagementEditor_Open.Equals(e.EventData))
                    main.DataExchange(this, new ModeOneDataEventArgs(Announced));
            };
            main.DataExchange += module;
            try
            {
                Click(ModuleConstants.NavigationGroupItem_RightsManagement);
            }
            finally
            {
                // The handler is removed in finally so that the announcing handler cannot answer
                // in later tests, even if the click throws.
                main.DataExchange -= module;
            }
            // Single requires exactly one rights management child; the tests that open one close
            // or dispose it.
            RightsManagementEditor editor = main.MdiChildren.OfType<RightsManagementEditor>().Single();
            // The main window is not shown here: its child's Load is raised as showing it would.
            Mo.Call(editor, "EventHandler_Load", null, EventArgs.Empty);
            return editor;
        }

        private static void Close(RightsManagementEditor editor)
        {
            // SaveAndClose saves the edits and is expected to leave the editor disposed.
            Mo.Call(editor, "SaveAndClose");
            Assert.True(editor.IsDisposed);
        }

        [Fact]
        public void TheConfigurationEditorSavesNotifiesRunsExportsAndTheNextStartLoadsItsConfiguration()
        {
            // When the program runs from below the common application data folder, it counts as
            // installed and its configuration file has a different name. That file is deleted in
            // finally so later tests do not load this test's settings.
            bool installed = Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            string file = Path.Combine(Application.StartupPath, installed ? "NORREFEN.ModeOne.Config" : "Application.Config");
            // A unique name per run keeps the export files of different runs apart.
            string export = Path.Combine(Path.GetTempPath(), "mode1-" + Guid.NewGuid().ToString("N") + ".json");
            EventHandler<ModeOneDataEventArgs> handler;
            List<object> messages = Messages(out handler);
            LogOn("Admin", "ModeOne");
            // Loading first makes the test start from what is currently stored.
            ModeOneConfiguration.Load();
            try
            {
                // The click opens the editor modally, so everything in the lambda runs inside its
                // modal loop.
                ConfigurationEditor editor = Drive<ConfigurationEditor>(() => Click(ModuleConstants.NavigationGroupItem_Configuration), e =>
                {
                    // OK saves and tells the main window and its modules.
                    Mo.Get<UltraTextEditor>(e, "titleEditor").Text = "Plant A";
                    Mo.Get<UltraCheckEditor>(e, "allowAutoLogOnCheck").Checked = true;
                    Mo.Call(e, "SaveAndNotify", null, EventArgs.Empty);
                    Assert.Equal("Plant A", ModeOneConfiguration.Title);
                    Assert.Equal("Plant A", main.Text);
                    // COMMAND_SAVE must be the last data sent through DataExchange.
                    Assert.Equal("COMMAND_SAVE", messages.Last());

                    // Run saves a change first, starts the progress again and asks the main window to load.
                    Mo.Get<UltraTextEditor>(e, "subTitleEditor").Text = "North";
                    Mo.Call(e, "LoadData", null, EventArgs.Empty);
                    Assert.Equal("North", ModeOneConfiguration.SubTitle);
                    Assert.Equal(0, Mo.Get<ProgressBar>(e, "progressBar").Maximum);
                    // The last two messages are compared in order and as written.
                    Assert.Equal(new object[] { "COMMAND_RESET", "COMMAND_RELEASE." }, messages.Skip(messages.Count - 2));

                    // Export writes the configuration to the chosen file; Apply saves, releases and closes.
                    Mo.Get<SaveFileDialog>(e, "saveDialog").FileName = export;
                    // Accept answers the save dialog that ExportConfiguration shows, using the
                    // file name set on the line before.
                    Accept(() => Mo.Call(e, "ExportConfiguration", null, EventArgs.Empty));
                    Mo.Call(e, "ApplyAndClose", null, EventArgs.Empty);
                });
                // After ApplyAndClose the editor is hidden, and the last message is
                // COMMAND_RELEASE without a trailing dot.
                Assert.False(editor.Visible);
                Assert.Equal("COMMAND_RELEASE", messages.Last());
                Assert.True(File.Exists(export));
                // The export exists, but the title does not appear in it when the file is read as
                // code page 1252 text.
                Assert.DoesNotContain("Plant A", System.Text.Encoding.GetEncoding(1252).GetString(File.ReadAllBytes(export)));

                // The next start loads what was saved.
                ModeOneConfiguration.Title = "changed";
                ModeOneConfiguration.AllowAutoLogOn = false;
                // The values were changed in memory just before, so the asserts below pass only if
                // Load reads the saved file back.
                ModeOneConfiguration.Load();
                Assert.Equal("Plant A", ModeOneConfiguration.Title);
                Assert.Equal("North", ModeOneConfiguration.SubTitle);
                Assert.True(ModeOneConfiguration.AllowAutoLogOn);
            }
            finally
            {
                // Cleanup detaches the recorder, removes both files and reloads the configuration
                // so the shared state matches what is stored.
                main.DataExchange -= handler;
                File.Delete(export);
                File.Delete(file);
                ModeOneConfiguration.Load();
            }
        }

        [Fact]
        public void CancellingTheExportDialogWritesNoFile()
        {
            LogOn("Admin", "ModeOne");
            ModeOneConfiguration.Load();
            string export = Path.Combine(Path.GetTempPath(), "mode1-" + Guid.NewGuid().ToString("N") + ".json");
            // The editor is created directly and never shown; using disposes it.
            using (ConfigurationEditor editor = new ConfigurationEditor(main))
            {
                try
                {
                    // The dialog still holds the name of an earlier export when it is cancelled.
                    Mo.Get<SaveFileDialog>(editor, "saveDialog").FileName = export;
                    // ExportConfiguration is called directly, and its file dialog is answered with
                    // Cancel.
                    Drive(() => Mo.Call(editor, "ExportConfiguration", null, EventArgs.Empty), f => f.GetType().Name == "DialogForm", f => f.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick());
                    Assert.False(File.Exists(export));
                }
                finally
                {
                    File.Delete(export);
                }
            }
        }

        [Fact]
        public void TheConfigurationEditorShowsTheSplashAnimationBesideTheSplashImage()
        {
            LogOn("Admin", "ModeOne");
            ModeOneConfiguration.Load();
            System.Drawing.Bitmap animation = new System.Drawing.Bitmap(4, 4);
            ModeOneConfiguration.SplashScreenImage = new System.Drawing.Bitmap(8, 8);
            // Both images are set in memory only; the editor reads them when it is constructed.
            ModeOneConfiguration.SplashScreenAnimationImage = animation;
            try
            {
                // Assert.Same checks that the box holds this exact animation bitmap, not the
                // splash image or another instance.
                using (ConfigurationEditor editor = new ConfigurationEditor(main))
                    Assert.Same(animation, Mo.Get<PictureBox>(editor, "animationImageBox").Image);
            }
            finally
            {
                // Loading replaces the in-memory images with the stored configuration.
                ModeOneConfiguration.Load();
            }
        }

        [Fact]
        public void TheRightsManagementListsUsersAndRolesCollectsAnnouncedRightsDeletesExportsImportsAndSaves()
        {
            LogOn("Admin", "ModeOne");
            // A temporary folder receives copies of the stored rights and roles files so they can
            // be imported later.
            string folder = Path.Combine(Path.GetTempPath(), "mode1-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RightsManagementEditor editor = OpenRightsManagement();
            try
            {
                UltraGrid grid = Mo.Get<UltraGrid>(editor, "dataGrid");
                Assert.Equal("User account", Row(grid, "Name", "Admin")["Type"]);
                // The right that the module handler announced appears in the rights table under
                // its source.
                Assert.Contains(RightsLedger.BuildRightsTable().Rows.Cast<DataRow>(), r => r["RIGHT"].ToString() == "Run" && (string)r["SOURCE"] == "Test module");

                // A role added with the role editor is listed and saved to the roles file.
                Drive<UserRoleEditorForm>(() => Mo.Call(editor, "AddRole"), f =>
                {
                    // The role editor is answered with a name and OK.
                    Mo.Get<UltraTextEditor>(f, "textName").Text = "Auditors";
                    Mo.Call(f, "buttonOk_Click", null, EventArgs.Empty);
                });
                Assert.Equal(Lang.CaptionUserRole, Row(grid, "Name", "Auditors")["Type"]);
                // Save writes the roles file, and a fresh ModeOneUserRoles reading it shows that
                // the write happened.
                Mo.Call(editor, "Save");
                ModeOneUserRoles saved = new ModeOneUserRoles();
                saved.RefreshRolesFromFile();
                Assert.NotNull(saved.FindRole("Auditors"));

                // Export writes the rights structure; a copy of it is imported again below.
                Mo.CloseWhenShown<FrmMessageBox>(() => Mo.Call(editor, "Export"));
                // This is the same installed check as in the configuration test.
                bool installed = Application.StartupPath.Contains(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                foreach (string kind in new[] { "Rights", "Roles" })
                {
                    // When installed, the files are in the startup folder. Otherwise each kind has
                    // its own folder under common application data, with the startup path nested
                    // inside it. The leading '/' is trimmed because Path.Combine returns a rooted
                    // second path on its own.
                    string stored = installed ? Application.StartupPath : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        Path.Combine(kind == "Rights" ? "Contoso Power Plant Management" : "NORREFEN", Application.StartupPath.TrimStart('/')));
                    // The copies are taken after Auditors was saved, so they still contain that
                    // role.
                    File.Copy(Path.Combine(stored, "NORREFEN.ModeOne." + kind), Path.Combine(folder, "Structure." + kind));
                }

                // Delete only flags the role: it leaves the list and, once saved, the file.
                grid.Rows.Cast<UltraGridRow>().Single(r => r.Cells["Name"].Value.ToString() == "Auditors").Selected = true;
                // Delete asks for confirmation in a message box, which is answered Yes.
                Answer(() => Mo.Call(editor, "Delete"), DialogResult.Yes);
                Assert.DoesNotContain(((DataTable)grid.DataSource).Rows.Cast<DataRow>(), r => r["Name"].ToString() == "Auditors");
                Mo.Call(editor, "Save");
                saved.RefreshRolesFromFile();
                Assert.Null(saved.FindRole("Auditors"));

                // The import reads the copied Structure.Rights, which still lists Auditors.
                Mo.Get<OpenFileDialog>(editor, "openFileDialog").FileName = Path.Combine(folder, "Structure.Rights");
                // The import's file dialog is accepted, and its message box is closed as soon as
                // it is shown.
                Mo.CloseWhenShown<FrmMessageBox>(() => Accept(() => Mo.Call(editor, "Import")));
                Assert.Equal(Lang.CaptionUserRole, Row(grid, "Name", "Auditors")["Type"]);
                // Closing saves, so the roles file contains Auditors again.
                Close(editor);
                saved.RefreshRolesFromFile();
                Assert.NotNull(saved.FindRole("Auditors"));
            }
            finally
            {
                // If an assertion failed before Close, the editor is still open and is disposed
                // here.
                if (!editor.IsDisposed)
                    editor.Dispose();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheUserEditorAddsAndEditsAUserWithPasswordRightRoleAndLockingDateAndSavingWritesTheUsersFile()
        {
            LogOn("Admin", "ModeOne");
            RightsManagementEditor editor = OpenRightsManagement();
            // The role is added straight into the editor's role list so that the user editor
            // offers it.
            ModeOneUserRole role = new ModeOneUserRole { Name = "Shift" };
            Mo.Get<ModeOneUserRoles>(editor, "userRoles").AddRole(role);
            DateTime locking = DateTime.Today.AddDays(30);
            Drive<UserEditForm>(() => Mo.Call(editor, "AddAccount"), f =>
            {
                Mo.Get<UltraTextEditor>(f, "NameTextBox").Text = "Olga";
                Mo.Get<UltraTextEditor>(f, "FirstNameTextBox").Text = "Olga";
                Mo.Get<UltraTextEditor>(f, "LastNameTextBox").Text = "Ott";
                Mo.Get<UltraTextEditor>(f, "PasswordTextBox").Text = "secret1";
                Mo.Get<UltraTextEditor>(f, "ConfirmPasswordTextBox").Text = "secret1";
                Mo.Get<UltraCheckEditor>(f, "HasLockingDateCheck").Checked = true;
                Mo.Get<UltraDateTimeEditor>(f, "LockingDatePicker").Value = locking;
                // The rights and roles the account is given, as ticked in the editor's tables.
                Row(Mo.Get<UltraGrid>(f, "rolesGrid"), "RIGHT", "Run")["GRANTED"] = true;
                // The grid named rolesGrid holds rights, in columns RIGHT and GRANTED, while
                // RolesGrid holds roles, in columns Name and Assigned. The two names differ only
                // in case.
                Row(Mo.Get<UltraGrid>(f, "RolesGrid"), "Name", "Shift")["Assigned"] = true;
                Mo.Call(f, "HandleOk", null, EventArgs.Empty);
            });
            // Editing the account shows its right and role granted and keeps them.
            UltraGrid grid = Mo.Get<UltraGrid>(editor, "dataGrid");
            // Olga's row is selected so that Edit opens her account.
            grid.Rows.Cast<UltraGridRow>().Single(r => r.Cells["Name"].Value.ToString() == "Olga").Selected = true;
            Drive<UserEditForm>(() => Mo.Call(editor, "Edit"), f =>
            {
                // These ticks show that the right and the role were stored on the account when it
                // was added.
                Assert.Equal(true, Row(Mo.Get<UltraGrid>(f, "rolesGrid"), "RIGHT", "Run")["GRANTED"]);
                Assert.Equal(true, Row(Mo.Get<UltraGrid>(f, "RolesGrid"), "Name", "Shift")["Assigned"]);
                Mo.Get<UltraTextEditor>(f, "LastNameTextBox").Text = "Otto";
                Mo.Call(f, "HandleOk", null, EventArgs.Empty);
            });
            Assert.Equal("User account", Row(grid, "Name", "Olga")["Type"]);
            // Closing saves the users file, which a fresh ModeOneUsers loads below.
            Close(editor);

            ModeOneUsers users = new ModeOneUsers();
            users.LoadUsersFromFile();
            ModeOneUser olga = users.GetUsers().Single(u => u.Name == "Olga");
            Assert.Equal("Otto", olga.LastName);
            Assert.True(olga.Active && olga.HasLockingDate);
            Assert.Equal(locking, olga.LockingDate);
            Assert.True(olga.HasRole(role));
            Assert.True(olga.HasRight(new ModeOneRight("Test module", "Run"), null, false));

            // The new account logs on with its password and holds its right.
            Thread.CurrentPrincipal = null;
            LogOn("Olga", "secret1");
            // The right string is the source followed directly by the right's name: "Test module"
            // plus "Run".
            Assert.True(CurrentUser.HasRight("Test moduleRun"));
            // Olga was not given the right to set rights.
            Assert.False(CurrentUser.HasRight(Information.MakeRightString(Rights.SetRights)));
        }

        [Fact]
        public void ApplyWithASaveThatFailsKeepsTheUsersEditsInTheEditor()
        {
            LogOn("Admin", "ModeOne");
            ModeOneUser user = new ModeOneUser { Name = "Kim", FirstName = "Kim", LastName = "Kurz", Password = "secret3" };
            ModeOneUsers users = new ModeOneUsers();
            ModeOneUserRoles roles = new ModeOneUserRoles();
            // The form edits this user object with new, separate user and role lists.
            using (UserEditForm form = new UserEditForm(ref user, ref users, ref roles))
            {
                // The form is never shown, so its load handler is called directly.
                Mo.Call(form, "HandleLoad", null, EventArgs.Empty);
                Mo.Get<UltraTextEditor>(form, "LastNameTextBox").Text = "Kunz";
                // This confirmation does not match the password, which is "secret3".
                Mo.Get<UltraTextEditor>(form, "ConfirmPasswordTextBox").Text = "other";
                // The unconfirmed password stops the save with a message; the edited name stays.
                Drive<FrmMessageBox>(() => Mo.Call(form, "HandleSave", null, EventArgs.Empty), box => box.Close());
                // The editor keeps the edited name while the user object still has "Kurz", so the
                // failed save copied nothing into it.
                Assert.Equal("Kunz", Mo.Get<UltraTextEditor>(form, "LastNameTextBox").Text);
                Assert.Equal("Kurz", user.LastName);
            }
        }

        [Fact]
        public void TheRoleEditorAddsAndEditsARoleWithRightsAndMembersSavedToTheRolesFile()
        {
            LogOn("Admin", "ModeOne");
            RightsManagementEditor editor = OpenRightsManagement();
            // Max is added only to the editor's user list, so the role editor can offer him as a
            // member.
            Mo.Get<ModeOneUsers>(editor, "users").AddUser(new ModeOneUser { Name = "Max", Password = "secret2" });
            UltraGrid grid = Mo.Get<UltraGrid>(editor, "dataGrid");
            Drive<UserRoleEditorForm>(() => Mo.Call(editor, "AddRole"), f =>
            {
                Mo.Get<UltraTextEditor>(f, "textName").Text = "Operators";
                Row(Mo.Get<UltraGrid>(f, "gridRights"), "RIGHT", "Run")["GRANTED"] = true;
                // gridRights lists rights by RIGHT and gridMembers lists users by NAME, and
                // GRANTED ticks an entry in either grid.
                Row(Mo.Get<UltraGrid>(f, "gridMembers"), "NAME", "Max")["GRANTED"] = true;
                Mo.Call(f, "buttonOk_Click", null, EventArgs.Empty);
            });
            grid.Rows.Cast<UltraGridRow>().Single(r => r.Cells["Name"].Value.ToString() == "Operators").Selected = true;
            Drive<UserRoleEditorForm>(() => Mo.Call(editor, "Edit"), f =>
            {
                Assert.Equal(true, Row(Mo.Get<UltraGrid>(f, "gridRights"), "RIGHT", "Run")["GRANTED"]);
                Mo.Get<UltraTextEditor>(f, "textDescription").Text = "Plant operators";
                Mo.Call(f, "buttonOk_Click", null, EventArgs.Empty);
            });
            // After OK, the grid shows the new description.
            Assert.Equal("Plant operators", Row(grid, "Name", "Operators")["Description"]);
            Close(editor);

            ModeOneUserRoles roles = new ModeOneUserRoles();
            roles.RefreshRolesFromFile();
            ModeOneUserRole role = roles.FindRole("Operators");
            Assert.Equal("Plant operators", role.Description);
            Assert.True(role.ContainsRight(new ModeOneRight("Test module", "Run")));

            // The member logs on and holds the role's right.
            Thread.CurrentPrincipal = null;
            // Max was given no right of his own, so Run reaches him through his membership in
            // Operators.
            LogOn("Max", "secret2");
            Assert.True(CurrentUser.HasRight("Test moduleRun"));
        }

        [Fact]
        public void AUserWithoutTheRightIsRefusedTheConfigurationEditorWithTheProgramsMessage()
        {
            LogOn("Admin", "ModeOne");
            ModeOneUsers users = new ModeOneUsers();
            users.LoadUsersFromFile();
            users.AddUser(new ModeOneUser { Name = "Guest", Password = "guest1" });
            // Guest is written to the users file so that the next logon finds the account.
            users.SaveUsersToFile();
            LogOn("Guest", "guest1");

            string refusal = null;
            // Clicking the configuration item shows a message box instead of the editor.
            Drive<FrmMessageBox>(() => Click(ModuleConstants.NavigationGroupItem_Configuration), box =>
            {
                // The texts of the box's labels are joined with '|', so the assertion below holds
                // only if they form exactly the missing-right message.
                refusal = string.Join("|", box.Controls.OfType<Label>().Select(l => l.Text));
                box.Close();
            });
            Assert.Equal(Lang.ErrorMissingRight, refusal);
            // No configuration editor was opened.
            Assert.Empty(Application.OpenForms.OfType<ConfigurationEditor>());
        }
    }
}
