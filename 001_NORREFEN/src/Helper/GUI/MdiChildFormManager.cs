using System.Windows.Forms;

namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// Finds open MDI child windows, so that a window is opened only once.
    /// </summary>
    public static class MdiChildFormManager
    {
        /// <summary>
        /// Tells whether an MDI child of the given name (form name or type name) is open in parent,
        /// and brings it to the front when activateForm is set.
        /// </summary>
        public static bool IsMdiChildOpen(Form parent, string name, bool activateForm)
        {
            foreach (Form child in parent.MdiChildren)
            {
                if (child.IsDisposed || (child.Name != name && child.GetType().Name != name))
                    continue;
                if (activateForm)
                {
                    if (child.WindowState == FormWindowState.Minimized)
                        child.WindowState = FormWindowState.Normal;
                    child.Activate();
                }
                return true;
            }
            return false;
        }
    }
}
