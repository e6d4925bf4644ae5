/*
 * Enumerates the outcomes a license check can report, from file, hardware and network problems to
 * expiry, registration and deactivation. Values are numbered from 0 in declaration order, so
 * adding members only at the end keeps stored or cast numbers stable.
 */
namespace NORREFEN.ULM.Licensing.Classes
{
    using NORREFEN.Helper;
    using NORREFEN.Helper.Intern;
    using NORREFEN.ULM.Licensing;
    using NORREFEN.ULM.Licensing.Properties;
    using NORREFEN.ULM.Licensing.WebReference;
    using System.Management;
    using System.Security;
    using System.Security.Cryptography;
    using System.Web.Services;

    internal enum LicenseState
    {
        FileSystemError,
        InvalidEvaluationTime,
        InvalidExpirationDate,
        InvalidExpirationDate_Refresh1,
        InvalidExpirationDate_Refresh2,
        InvalidExpirationDate_Refresh3,
        InvalidHardware,
        InvalidLicense,
        InvalidLicenseApplication,
        InvalidLicenseParameter,
        InvalidLicenseVersion,
        InvalidMaintenanceExpirationDate,
        InvalidMaintenanceExpirationDateWarning,
        NoLicenseFile,
        NoNetworkCard,
        /// <summary>
        /// Ok is 15, not 0, so an unassigned LicenseState defaults to FileSystemError.
        /// </summary>
        Ok,
        UnRegisteredUser1,
        UnRegisteredUser2,
        LicenseWasDeactivated,
        ExperienceRatingIsToLow,
        InvalideHardwareId
    }
}
