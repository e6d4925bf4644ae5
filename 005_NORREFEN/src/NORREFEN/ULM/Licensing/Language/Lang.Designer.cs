namespace NORREFEN.ULM.Licensing.Language {    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]    
    internal partial class Lang {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
            
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("NORREFEN.ULM.Licensing.Language.Lang", typeof(Lang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string _OneDay {
            get {
                return ResourceManager.GetString("_OneDay", resourceCulture);
            }
        }

        internal static string _OneDay_Until {
            get {
                return ResourceManager.GetString("_OneDay_Until", resourceCulture);
            }
        }

        internal static string _XDays {
            get {
                return ResourceManager.GetString("_XDays", resourceCulture);
            }
        }

        internal static string ArgumentException_CryptoKeyLength {
            get {
                return ResourceManager.GetString("ArgumentException_CryptoKeyLength", resourceCulture);
            }
        }

        internal static string ArgumentException_CryptoVectorLength {
            get {
                return ResourceManager.GetString("ArgumentException_CryptoVectorLength", resourceCulture);
            }
        }

        internal static string ArgumentException_File {
            get {
                return ResourceManager.GetString("ArgumentException_File", resourceCulture);
            }
        }

        internal static string ArgumentException_StartPositionLastIndex {
            get {
                return ResourceManager.GetString("ArgumentException_StartPositionLastIndex", resourceCulture);
            }
        }

        internal static string ArgumentException_StartPositionLesserZero {
            get {
                return ResourceManager.GetString("ArgumentException_StartPositionLesserZero", resourceCulture);
            }
        }

        internal static string ArgumentExceptionInvalidRegistryPath {
            get {
                return ResourceManager.GetString("ArgumentExceptionInvalidRegistryPath", resourceCulture);
            }
        }

        internal static string ArgumentExceptionLengthNull {
            get {
                return ResourceManager.GetString("ArgumentExceptionLengthNull", resourceCulture);
            }
        }

        internal static string ArgumentExceptionLessThan {
            get {
                return ResourceManager.GetString("ArgumentExceptionLessThan", resourceCulture);
            }
        }

        internal static string ArgumentExceptionNoExtension {
            get {
                return ResourceManager.GetString("ArgumentExceptionNoExtension", resourceCulture);
            }
        }

        internal static string ArgumentExceptionNullOrEmpty {
            get {
                return ResourceManager.GetString("ArgumentExceptionNullOrEmpty", resourceCulture);
            }
        }

        internal static string ArgumentExceptionValueNotSupported {
            get {
                return ResourceManager.GetString("ArgumentExceptionValueNotSupported", resourceCulture);
            }
        }

        internal static string ArgumentOutOfRangeException_Parameter {
            get {
                return ResourceManager.GetString("ArgumentOutOfRangeException_Parameter", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_CheckInput {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_CheckInput", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_FileFilter {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_FileFilter", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_NoInvalidLicenseNo {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_NoInvalidLicenseNo", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_NoLicenseData {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_NoLicenseData", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_Process_Error {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_Process_Error", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_Process_Ok {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_Process_Ok", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_Remaining {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_Remaining", resourceCulture);
            }
        }

        internal static string Assistent_GetLicenseFile_Step {
            get {
                return ResourceManager.GetString("Assistent_GetLicenseFile_Step", resourceCulture);
            }
        }

        internal static string Assistent_SetContactDetails_Process_Error {
            get {
                return ResourceManager.GetString("Assistent_SetContactDetails_Process_Error", resourceCulture);
            }
        }

        internal static string Assistent_SetContactDetails_Process_OK {
            get {
                return ResourceManager.GetString("Assistent_SetContactDetails_Process_OK", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidEvaluationTime {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidEvaluationTime", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidEvaluationTime_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidEvaluationTime_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Leasing {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Leasing", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Leasing_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Leasing_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh1 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh1", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh1_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh1_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh2 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh2", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh2_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh2_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh3 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh3", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh3_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh3_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh3_Evaluation {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh3_Evaluation", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh3_Evaluation_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh3_Evaluation_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh3_Leasing {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh3_Leasing", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidExpirationDate_Refresh3_Leasing_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidExpirationDate_Refresh3_Leasing_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidHardware {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidHardware", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidHardware_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidHardware_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidLicense {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidLicense", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidLicense_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidLicense_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate1_1 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate1_1", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate1_1_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate1_1_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate1_2 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate1_2", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate1_2_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate1_2_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate1_3 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate1_3", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate1_3_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate1_3_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate2 {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate2", resourceCulture);
            }
        }

        internal static string AUTOMODE_InvalidMaintenanceExpirationDate2_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_InvalidMaintenanceExpirationDate2_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_LicenseWasDeactivated {
            get {
                return ResourceManager.GetString("AUTOMODE_LicenseWasDeactivated", resourceCulture);
            }
        }

        internal static string AUTOMODE_LicenseWasDeactivated_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_LicenseWasDeactivated_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_NoLicenseFile {
            get {
                return ResourceManager.GetString("AUTOMODE_NoLicenseFile", resourceCulture);
            }
        }

        internal static string AUTOMODE_NoLicenseFile_Caption {
            get {
                return ResourceManager.GetString("AUTOMODE_NoLicenseFile_Caption", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredTestLicense {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredTestLicense", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser1 {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser1", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser1_1 {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser1_1", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser1_2 {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser1_2", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser1a {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser1a", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser2 {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser2", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser2_Free {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser2_Free", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser2a {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser2a", resourceCulture);
            }
        }

        internal static string AUTOMODE_UnRegisteredUser2a_Free {
            get {
                return ResourceManager.GetString("AUTOMODE_UnRegisteredUser2a_Free", resourceCulture);
            }
        }

        internal static string CaptionError {
            get {
                return ResourceManager.GetString("CaptionError", resourceCulture);
            }
        }

        internal static string CloseButton_Text {
            get {
                return ResourceManager.GetString("CloseButton_Text", resourceCulture);
            }
        }

        internal static string CryptographicExceptionInvalidInitVector {
            get {
                return ResourceManager.GetString("CryptographicExceptionInvalidInitVector", resourceCulture);
            }
        }

        internal static string CryptographicExceptionInvalidKey {
            get {
                return ResourceManager.GetString("CryptographicExceptionInvalidKey", resourceCulture);
            }
        }

        internal static string DirectoryNotFoundException {
            get {
                return ResourceManager.GetString("DirectoryNotFoundException", resourceCulture);
            }
        }

        internal static string DriveNotFoundException {
            get {
                return ResourceManager.GetString("DriveNotFoundException", resourceCulture);
            }
        }

        internal static string ERROR_00 {
            get {
                return ResourceManager.GetString("ERROR_00", resourceCulture);
            }
        }

        internal static string ERROR_01 {
            get {
                return ResourceManager.GetString("ERROR_01", resourceCulture);
            }
        }

        internal static string ERROR_02 {
            get {
                return ResourceManager.GetString("ERROR_02", resourceCulture);
            }
        }

        internal static string ERROR_10 {
            get {
                return ResourceManager.GetString("ERROR_10", resourceCulture);
            }
        }

        internal static string ERROR_11 {
            get {
                return ResourceManager.GetString("ERROR_11", resourceCulture);
            }
        }

        internal static string ERROR_12 {
            get {
                return ResourceManager.GetString("ERROR_12", resourceCulture);
            }
        }

        internal static string ERROR_50 {
            get {
                return ResourceManager.GetString("ERROR_50", resourceCulture);
            }
        }

        internal static string ERROR_51 {
            get {
                return ResourceManager.GetString("ERROR_51", resourceCulture);
            }
        }

        internal static string ERROR_52 {
            get {
                return ResourceManager.GetString("ERROR_52", resourceCulture);
            }
        }

        internal static string ERROR_53 {
            get {
                return ResourceManager.GetString("ERROR_53", resourceCulture);
            }
        }

        internal static string ERROR_54 {
            get {
                return ResourceManager.GetString("ERROR_54", resourceCulture);
            }
        }

        internal static string ERROR_55 {
            get {
                return ResourceManager.GetString("ERROR_55", resourceCulture);
            }
        }

        internal static string ERROR_98 {
            get {
                return ResourceManager.GetString("ERROR_98", resourceCulture);
            }
        }

        internal static string ERROR_99 {
            get {
                return ResourceManager.GetString("ERROR_99", resourceCulture);
            }
        }

        internal static string Exception_FileNotFound {
            get {
                return ResourceManager.GetString("Exception_FileNotFound", resourceCulture);
            }
        }

        internal static string ExceptionShellKeyNotFound {
            get {
                return ResourceManager.GetString("ExceptionShellKeyNotFound", resourceCulture);
            }
        }

        internal static string ExceptionWebService {
            get {
                return ResourceManager.GetString("ExceptionWebService", resourceCulture);
            }
        }

        internal static string Exeption_TestWebServiceConnection {
            get {
                return ResourceManager.GetString("Exeption_TestWebServiceConnection", resourceCulture);
            }
        }

        internal static string FileNotFoundException {
            get {
                return ResourceManager.GetString("FileNotFoundException", resourceCulture);
            }
        }

        internal static string FinishButton_Text {
            get {
                return ResourceManager.GetString("FinishButton_Text", resourceCulture);
            }
        }

        internal static string InvalidDataExceptionFileEmpty {
            get {
                return ResourceManager.GetString("InvalidDataExceptionFileEmpty", resourceCulture);
            }
        }

        internal static string InvalidOperationExceptionCommandNull {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionCommandNull", resourceCulture);
            }
        }

        internal static string InvalidOperationExceptionConnectionNull {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionConnectionNull", resourceCulture);
            }
        }

        internal static string InvalidOperationExceptionExtensionNotExists {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionExtensionNotExists", resourceCulture);
            }
        }

        internal static string InvalidOperationExceptionKeyNotExists {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionKeyNotExists", resourceCulture);
            }
        }

        internal static string InvalidOperationExceptionRegistrySubKey {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionRegistrySubKey", resourceCulture);
            }
        }

        internal static string InvalidOperationExceptionRegistrySubKeys {
            get {
                return ResourceManager.GetString("InvalidOperationExceptionRegistrySubKeys", resourceCulture);
            }
        }

        internal static string Message_CouldNotWriteLicenseFile {
            get {
                return ResourceManager.GetString("Message_CouldNotWriteLicenseFile", resourceCulture);
            }
        }

        internal static string MESSAGE_Error {
            get {
                return ResourceManager.GetString("MESSAGE_Error", resourceCulture);
            }
        }

        internal static string MESSAGE_ExperienceRatingIsToLow {
            get {
                return ResourceManager.GetString("MESSAGE_ExperienceRatingIsToLow", resourceCulture);
            }
        }

        internal static string MESSAGE_FileSystemError {
            get {
                return ResourceManager.GetString("MESSAGE_FileSystemError", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalideHardwareId {
            get {
                return ResourceManager.GetString("MESSAGE_InvalideHardwareId", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidEvaluationTime {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidEvaluationTime", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Leasing {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Leasing", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh1_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh1_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh1_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh1_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh2_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh2_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh2_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh2_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh3_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh3_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh3_WithoutParams_Leasing {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh3_WithoutParams_Leasing", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh3_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh3_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidExpirationDate_Refresh3_WithParams_Leasing {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidExpirationDate_Refresh3_WithParams_Leasing", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidHardware {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidHardware", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidLicense {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidLicense", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidLicenseApplication {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidLicenseApplication", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidLicenseParameter {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidLicenseParameter", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidLicenseVersion {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidLicenseVersion", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidMaintenanceExpirationDate {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidMaintenanceExpirationDate", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidMaintenanceExpirationDate_WithoutParams1 {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidMaintenanceExpirationDate_WithoutParams1", resourceCulture);
            }
        }

        internal static string MESSAGE_InvalidMaintenanceExpirationDate_WithoutParams2 {
            get {
                return ResourceManager.GetString("MESSAGE_InvalidMaintenanceExpirationDate_WithoutParams2", resourceCulture);
            }
        }

        internal static string MESSAGE_LicenseWasDeactivated {
            get {
                return ResourceManager.GetString("MESSAGE_LicenseWasDeactivated", resourceCulture);
            }
        }

        internal static string MESSAGE_NoLicenseFile {
            get {
                return ResourceManager.GetString("MESSAGE_NoLicenseFile", resourceCulture);
            }
        }

        internal static string MESSAGE_NoNetworkCard {
            get {
                return ResourceManager.GetString("MESSAGE_NoNetworkCard", resourceCulture);
            }
        }

        internal static string MESSAGE_Ok_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_Ok_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_Ok_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_Ok_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredTestLicense {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredTestLicense", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredTestLicense_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredTestLicense_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredTestLicense_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredTestLicense_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredUser1_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredUser1_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredUser1_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredUser1_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredUser2_WithoutParams {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredUser2_WithoutParams", resourceCulture);
            }
        }

        internal static string MESSAGE_UnRegisteredUser2_WithParams {
            get {
                return ResourceManager.GetString("MESSAGE_UnRegisteredUser2_WithParams", resourceCulture);
            }
        }

        internal static string MESSAGEBOX_TestLicense_ChooseAction {
            get {
                return ResourceManager.GetString("MESSAGEBOX_TestLicense_ChooseAction", resourceCulture);
            }
        }

        internal static string MESSAGEBOX_TestLicense_FreeLicense {
            get {
                return ResourceManager.GetString("MESSAGEBOX_TestLicense_FreeLicense", resourceCulture);
            }
        }

        internal static string MESSAGEBOX_TestLicense_TestLicense {
            get {
                return ResourceManager.GetString("MESSAGEBOX_TestLicense_TestLicense", resourceCulture);
            }
        }

        internal static string NextButton_Text {
            get {
                return ResourceManager.GetString("NextButton_Text", resourceCulture);
            }
        }

        internal static string PszMessageText {
            get {
                return ResourceManager.GetString("PszMessageText", resourceCulture);
            }
        }

        internal static string Step_03a_UnRegisteredUser {
            get {
                return ResourceManager.GetString("Step_03a_UnRegisteredUser", resourceCulture);
            }
        }

        internal static string WEBSERVICE_AUTHENTICATION {
            get {
                return ResourceManager.GetString("WEBSERVICE_AUTHENTICATION", resourceCulture);
            }
        }

        internal static string WEBSERVICE_CANCELD {
            get {
                return ResourceManager.GetString("WEBSERVICE_CANCELD", resourceCulture);
            }
        }

        internal static string WEBSERVICE_CHECKPROXY {
            get {
                return ResourceManager.GetString("WEBSERVICE_CHECKPROXY", resourceCulture);
            }
        }

        internal static string WEBSERVICE_DATE_ERROR {
            get {
                return ResourceManager.GetString("WEBSERVICE_DATE_ERROR", resourceCulture);
            }
        }

        internal static string WEBSERVICE_DATE_OK {
            get {
                return ResourceManager.GetString("WEBSERVICE_DATE_OK", resourceCulture);
            }
        }

        internal static string WEBSERVICE_DATE_WAIT {
            get {
                return ResourceManager.GetString("WEBSERVICE_DATE_WAIT", resourceCulture);
            }
        }

        internal static string WEBSERVICE_ERROR {
            get {
                return ResourceManager.GetString("WEBSERVICE_ERROR", resourceCulture);
            }
        }

        internal static string WEBSERVICE_OK {
            get {
                return ResourceManager.GetString("WEBSERVICE_OK", resourceCulture);
            }
        }

        internal static string WEBSERVICE_VALIDATE_ERROR1 {
            get {
                return ResourceManager.GetString("WEBSERVICE_VALIDATE_ERROR1", resourceCulture);
            }
        }

        internal static string WEBSERVICE_VALIDATE_ERROR2 {
            get {
                return ResourceManager.GetString("WEBSERVICE_VALIDATE_ERROR2", resourceCulture);
            }
        }

        internal static string WEBSERVICE_VALIDATE_ERROR3 {
            get {
                return ResourceManager.GetString("WEBSERVICE_VALIDATE_ERROR3", resourceCulture);
            }
        }

        internal static string WEBSERVICE_VALIDATE_OK {
            get {
                return ResourceManager.GetString("WEBSERVICE_VALIDATE_OK", resourceCulture);
            }
        }

        internal static string WEBSERVICE_VALIDATE_WAIT {
            get {
                return ResourceManager.GetString("WEBSERVICE_VALIDATE_WAIT", resourceCulture);
            }
        }

        internal static string WEBSERVICE_WAIT {
            get {
                return ResourceManager.GetString("WEBSERVICE_WAIT", resourceCulture);
            }
        }
    }
}
