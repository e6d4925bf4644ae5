/*
 * Handles toolbar clicks for exit, confirmed exit and the about dialog, and closes the MDI
 * children and registered modules when the main window shuts down.
 */
namespace NORREFEN.ModeOne.Design
{
    using System;
    using System.Windows.Forms;
    using NORREFEN.ModeOne.Data;
    using Infragistics.Win.UltraWinToolbars;

    public partial class Main : Form, IModeOneMain
    {
        #region [Event Handler

        private void HandleToolClick(Object sender, ToolClickEventArgs e)
        {
            var tool = e.Tool.Key;

            if (tool == null)
            {
                return;
            }

            if (tool == "iConExit_32x32")
            {
                Close();
            }
            else if (tool == "iConAbout")
            {
                var formAbout = new Info(Modules);

                formAbout.ShowDialog();
            }
            else if (tool == "ExitConfirmed")
            {
                // The flag is set before Close, so it already holds once closing begins.
                isConfirmed = true;
                Close();
            }
        }

        #endregion

        private Boolean CloseAllChildren()
        {
            var arrayForm = MdiChildren;

            for (var i = 0; i < arrayForm.Length; i++)
            {
                var form = arrayForm[i];

                // A closed non-modal child is disposed, so one still undisposed after Close had
                // its close cancelled; returning false stops the sweep and leaves the modules
                // registered.
                form.BringToFront();
                form.Close();

                if (!form.IsDisposed)
                {
                    return false;
                }

                // Lets pending window messages run before the next child is closed.
                Application.DoEvents();
            }

            // Reached only when every child has closed, so the modules are unregistered and
            // dropped together.
            foreach (var module in Modules)
            {
                module.Unregister();
            }

            Modules.Clear();

            return true;
        }

        #region Dispose override

        protected override void Dispose(Boolean disposing)
        {
            // Managed components are released only on explicit disposal.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
