/*
 * Three button layouts for a message box; Cancel is 0, the default.
 */
using NORREFEN.ULM.Licensing.Classes;
using System.CodeDom.Compiler;
using System.Drawing.Printing;
using System.Windows.Forms;

internal enum MessageBoxButton
{
    Cancel,
    OK,
    YesAndCancel
}
