using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// Suppressing the key press for Enter and Escape keeps the single-line text box from beeping;
    /// KeyDown itself still reaches handlers.
    /// </summary>
    public class TextBoxNoBeep : TextBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                //consume the event so we stop the beep
                e.SuppressKeyPress = true;
            }
            if (e.KeyCode == Keys.Escape)
            {
                //consume the event so we stop the beep
                e.SuppressKeyPress = true;
            }

            base.OnKeyDown(e);
        }
    }
}
