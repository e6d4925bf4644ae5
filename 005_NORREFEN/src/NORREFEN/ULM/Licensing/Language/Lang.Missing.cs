namespace NORREFEN.ULM.Licensing.Language {
    /// <summary>
    /// The members of Lang that the code uses and the generated part does not hold. The texts of
    /// the properties are in Lang.resx.
    /// </summary>
    internal partial class Lang {

        /// <summary>
        /// The message of a validation that found the licence expired or deactivated. It is a case
        /// label, compared with an upper-cased exception message, so it is a constant in upper case.
        /// </summary>
        internal const string WEBSERVICE_VALIDATE_VALUE = "EXPIRED";

        internal static string WELCOME_HARDWARE1 {
            get {
                return ResourceManager.GetString("WELCOME_HARDWARE1", resourceCulture);
            }
        }

        internal static string WELCOME_HARDWARE2 {
            get {
                return ResourceManager.GetString("WELCOME_HARDWARE2", resourceCulture);
            }
        }

        internal static string MainTitle {
            get {
                return ResourceManager.GetString("MainTitle", resourceCulture);
            }
        }

        internal static string Error_InvalidLicenseFile {
            get {
                return ResourceManager.GetString("Error_InvalidLicenseFile", resourceCulture);
            }
        }
    }
}
