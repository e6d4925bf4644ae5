/*
 * Lists the seven pages of the license-file wizard, numbered 0 to 6, and its two modes. Its own
 * namespace keeps this AssistentPage apart from the three-page one.
 */
namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
    using NORREFEN.Helper;
    using NORREFEN.Helper.Intern;
    using NORREFEN.ULM.Licensing;
    using NORREFEN.ULM.Licensing.WebReference;
    using System.CodeDom.Compiler;
    using System.Windows.Forms;

    internal enum AssistentPage
    {
        Welcome,
        Mode,
        LicenseFile,
        LicenseNumber,
        ContactDetails,
        LicenseActivation,
        Final
    }

    internal enum AssistentType
    {
        LicenseFile,
        LicenseNumber
    }
}
