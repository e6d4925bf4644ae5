/*
 * Two follow-up choices, public unlike the other enums in this namespace.
 */
namespace NORREFEN.ULM.Licensing.Forms.MessageBox_TestLicense
{
    using NORREFEN.ULM.Licensing;
    using System.CodeDom.Compiler;
    using System.Windows.Forms;

    public enum UserAction
    {
        ContactDetails,
        NewLicense
    }
}
