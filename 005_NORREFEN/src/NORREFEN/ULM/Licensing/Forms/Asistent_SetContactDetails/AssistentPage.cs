/*
 * Three pages of the contact-details wizard, numbered 0 to 2 in display order.
 */
namespace NORREFEN.ULM.Licensing.Forms.Asistent_SetContactDetails
{
    using NORREFEN.Helper;
    using NORREFEN.ULM.Licensing;
    using NORREFEN.ULM.Licensing.WebReference;
    using System.CodeDom.Compiler;
    using System.Windows.Forms;

    internal enum AssistentPage
    {
        Welcome,
        ContactDetails,
        Final
    }
}
