/*
 * A Windows Forms window whose constructor only calls InitializeComponent.
 */
using System.Windows.Forms;



namespace NORREFEN.ModeOne.Design
{
    public partial class LogOn : System.Windows.Forms.Form
    {
        public LogOn()
        {
            InitializeComponent();
        }
    }
}
