/*
 * Carries a message box request, fixed at construction as main instruction, content, buttons and
 * icon, plus a publicly settable Result that whoever handles the event can fill with a
 * DialogResult.
 */
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    public class MessageBoxEventArgs : System.EventArgs
    {
        public MessageBoxEventArgs(string mainInstruction, string content, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MainInstruction = mainInstruction;
            Content         = content;
            Buttons         = buttons;
            Icon            = icon;
        }

        public string MainInstruction { get; }

        public string Content { get; }

        public MessageBoxButtons Buttons { get; }

        public MessageBoxIcon Icon { get; }

        public DialogResult Result { get; set; }
    }
}
