/*
 * Subclasses the Windows Forms button so code in this assembly can trigger its flag-reset repaint
 * and read its default-button state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
namespace NORREFEN.Ixdalin.Controls
{
    internal class ButtonWrapper : System.Windows.Forms.Button
    {
        internal void ResetAndPaint()
        {
            ResetFlagsandPaint();  
        }

        internal bool IsDefaultState => IsDefault;
    }
}
