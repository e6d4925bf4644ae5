using System.Windows.Forms;

namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// Shows FrmMessageBox modally and returns the button the user chose.
    /// </summary>
    public static class CustomMessageBox
    {
        /// <summary>
        /// caption is the message, text the details below it; textWrap opens the details at once,
        /// textSelect offers the button that shows and hides them.
        /// </summary>
        public static DialogResult Show(WindowType windowType, HeaderImage header, string caption, string text = null, bool textWrap = false, bool textSelect = false)
        {
            using (FrmMessageBox box = new FrmMessageBox(windowType, header, caption, text, textWrap, textSelect))
            {
                return box.ShowDialog();
            }
        }
    }
}
