/*
 * Builds an FrmMessageBox from the given settings and shows it modally, returning its
 * DialogResult; the ShowAsync overloads first call Application.DoEvents, and ShowSync does not.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.Ixdalin.XamlControls;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin
{
    /// <summary>
    /// Custom message box class used to display message boxes internally.
    /// </summary>
    public static class CustomMessageBox
    {
        public static DialogResult ShowAsync(WindowTypes windowType, HeaderImages headerImage, string message, string errorMessage, bool expand, bool visibleExpand)
        {
            FrmMessageBox box = new FrmMessageBox(windowType, headerImage, message, errorMessage, expand, visibleExpand);
            // Processes pending window messages before the modal loop starts, so queued repaints
            // and input are handled first.
            Application.DoEvents();
            // ShowDialog blocks until the box closes, so this method also waits despite its name.
            return box.ShowDialog();
        }

        public static DialogResult ShowSync(WindowTypes windowType, HeaderImages headerImage, string message, string errorMessage, bool expand, bool visibleExpand)
        {
            FrmMessageBox box = new FrmMessageBox(windowType, headerImage, message, errorMessage, expand, visibleExpand);
            return box.ShowDialog();
        }

        /// <summary>
        /// A question or note without details.
        /// </summary>
        public static DialogResult ShowSync(WindowTypes windowType, HeaderImages headerImage, string message)
        {
            // Passes an empty error message and false for both expand flags.
            return ShowSync(windowType, headerImage, message, string.Empty, false, false);
        }

        /// <summary>
        /// Also passes showInTaskBar to the form's constructor.
        /// </summary>
        public static DialogResult ShowAsync(WindowTypes windowType, HeaderImages headerImage, string message, string errorMessage, bool expand, bool visibleExpand, bool showInTaskBar)
        {
            FrmMessageBox box = new FrmMessageBox(windowType, headerImage, message, errorMessage, expand, visibleExpand, showInTaskBar);
            Application.DoEvents();
            return box.ShowDialog();
        }
    }
}
