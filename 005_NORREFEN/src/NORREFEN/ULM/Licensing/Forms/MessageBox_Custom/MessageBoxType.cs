/*
 * Three message box severities, numbered 0 to 2; Information is the default value.
 */
namespace NORREFEN.ULM.Licensing.Forms.MessageBox_Custom
{
    using NORREFEN.Helper;
    using NORREFEN.ULM.Licensing;
    using NORREFEN.ULM.Licensing.WebReference;
    using System.CodeDom.Compiler;
    using System.Windows.Forms;

    internal enum MessageBoxType
    {
        Information,
        Warning,
        Critical
    }
}
