using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace NORREFEN.ModeOne.Design.Language
{
	/// <summary>The texts of ModeOne (Language/Lang.resx).</summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Lang
	{
		private static ResourceManager resourceMan;

		internal Lang()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("NORREFEN.ModeOne.Design.Language.Lang", typeof(Lang).Assembly);
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture { get; set; }

		internal static string AllGUIRefresh => ResourceManager.GetString("AllGUIRefresh", Culture);

		internal static string ArgumentException_CryptoKeyLength => ResourceManager.GetString("ArgumentException_CryptoKeyLength", Culture);

		internal static string ArgumentException_CryptoVectorLength => ResourceManager.GetString("ArgumentException_CryptoVectorLength", Culture);

		internal static string ArgumentException_LengthNull => ResourceManager.GetString("ArgumentException_LengthNull", Culture);

		internal static string ArgumentException_LessThan => ResourceManager.GetString("ArgumentException_LessThan", Culture);

		internal static string ArgumentException_NoFileName => ResourceManager.GetString("ArgumentException_NoFileName", Culture);

		internal static string ArgumentException_NoProgramAvailable => ResourceManager.GetString("ArgumentException_NoProgramAvailable", Culture);

		internal static string ArgumentException_NullOrEmpty => ResourceManager.GetString("ArgumentException_NullOrEmpty", Culture);

		internal static string ArgumentException_StartPositionLastIndex => ResourceManager.GetString("ArgumentException_StartPositionLastIndex", Culture);

		internal static string ArgumentException_StartPositionLesserZero => ResourceManager.GetString("ArgumentException_StartPositionLesserZero", Culture);

		internal static string ArgumentException_ValueIsNull => ResourceManager.GetString("ArgumentException_ValueIsNull", Culture);

		internal static string ArgumentOutOfRangeException_Parameter => ResourceManager.GetString("ArgumentOutOfRangeException_Parameter", Culture);

		internal static string ButtonView_General_CAPTION_Anonymous => ResourceManager.GetString("ButtonView_General_CAPTION_Anonymous", Culture);

		internal static string CaptionAssemblyName => ResourceManager.GetString("CaptionAssemblyName", Culture);

		internal static string CaptionDescription => ResourceManager.GetString("CaptionDescription", Culture);

		internal static string CaptionGranded => ResourceManager.GetString("CaptionGranded", Culture);

		internal static string CaptionMember => ResourceManager.GetString("CaptionMember", Culture);

		internal static string CaptionMessage => ResourceManager.GetString("CaptionMessage", Culture);

		internal static string CaptionName => ResourceManager.GetString("CaptionName", Culture);

		internal static string CaptionProgram => ResourceManager.GetString("CaptionProgram", Culture);

		internal static string CaptionRight => ResourceManager.GetString("CaptionRight", Culture);

		internal static string CaptionSource => ResourceManager.GetString("CaptionSource", Culture);

		internal static string CaptionType => ResourceManager.GetString("CaptionType", Culture);

		internal static string CaptionUserRole => ResourceManager.GetString("CaptionUserRole", Culture);

		internal static string ColumnView_HiddenColumnName_IconType => ResourceManager.GetString("ColumnView_HiddenColumnName_IconType", Culture);

		internal static string ColumnView_HiddenColumnName_RoleObject => ResourceManager.GetString("ColumnView_HiddenColumnName_RoleObject", Culture);

		internal static string ColumnView_HiddenColumnName_UserObject => ResourceManager.GetString("ColumnView_HiddenColumnName_UserObject", Culture);

		internal static string ColumnView_HiddenColumnName_UserRoleObject => ResourceManager.GetString("ColumnView_HiddenColumnName_UserRoleObject", Culture);

		internal static string DataPathEnvironment => ResourceManager.GetString("DataPathEnvironment", Culture);

		internal static string ErrorAddNewUserRole => ResourceManager.GetString("ErrorAddNewUserRole", Culture);

		internal static string ErrorChangePaswordNoActualUser => ResourceManager.GetString("ErrorChangePaswordNoActualUser", Culture);

		internal static string ErrorChangePaswordNoGivenPassword => ResourceManager.GetString("ErrorChangePaswordNoGivenPassword", Culture);

		internal static string ErrorCreateUserAccount => ResourceManager.GetString("ErrorCreateUserAccount", Culture);

		internal static string ErrorDatabaseCommandRun => ResourceManager.GetString("ErrorDatabaseCommandRun", Culture);

		internal static string ErrorDecryptingFile => ResourceManager.GetString("ErrorDecryptingFile", Culture);

		internal static string ErrorExportRightsStructure => ResourceManager.GetString("ErrorExportRightsStructure", Culture);

		internal static string ErrorGetFromDatabase => ResourceManager.GetString("ErrorGetFromDatabase", Culture);

		internal static string ErrorGetFromFile => ResourceManager.GetString("ErrorGetFromFile", Culture);

		internal static string ErrorImportRightsStructure => ResourceManager.GetString("ErrorImportRightsStructure", Culture);

		internal static string ErrorLoadingFile => ResourceManager.GetString("ErrorLoadingFile", Culture);

		internal static string ErrorMissingRight => ResourceManager.GetString("ErrorMissingRight", Culture);

		internal static string ErrorStoreInDatabase => ResourceManager.GetString("ErrorStoreInDatabase", Culture);

		internal static string ErrorStoreInFile => ResourceManager.GetString("ErrorStoreInFile", Culture);

		internal static string ErrorUserAccountAlreadyExists => ResourceManager.GetString("ErrorUserAccountAlreadyExists", Culture);

		internal static string ErrorUserEntryPassword => ResourceManager.GetString("ErrorUserEntryPassword", Culture);

		internal static string ErrorUserRoleAlreadyExists => ResourceManager.GetString("ErrorUserRoleAlreadyExists", Culture);

		internal static string ErrorWriteConfigurationFile => ResourceManager.GetString("ErrorWriteConfigurationFile", Culture);

		internal static string ExceptionInit => ResourceManager.GetString("ExceptionInit", Culture);

		internal static string FileNotFoundException => ResourceManager.GetString("FileNotFoundException", Culture);

		internal static string FilterPattern_RightsStructure => ResourceManager.GetString("FilterPattern_RightsStructure", Culture);

		internal static string HideButtonText => ResourceManager.GetString("HideButtonText", Culture);

		internal static string InformationExportRightsStructure => ResourceManager.GetString("InformationExportRightsStructure", Culture);

		internal static string InformationImportRightsStructure => ResourceManager.GetString("InformationImportRightsStructure", Culture);

		internal static string IniPathEnvironment => ResourceManager.GetString("IniPathEnvironment", Culture);

		internal static string InstallDatabaseObjects => ResourceManager.GetString("InstallDatabaseObjects", Culture);

		internal static string InvalidDataException_DecryptingFile => ResourceManager.GetString("InvalidDataException_DecryptingFile", Culture);

		internal static string InvalidOperationException_NoSqlCommand => ResourceManager.GetString("InvalidOperationException_NoSqlCommand", Culture);

		internal static string InvalidOperationException_NoSqlConnectionData => ResourceManager.GetString("InvalidOperationException_NoSqlConnectionData", Culture);

		internal static string LicenseExpired => ResourceManager.GetString("LicenseExpired", Culture);

		internal static string Licensed => ResourceManager.GetString("Licensed", Culture);

		internal static string Message_UpdateError => ResourceManager.GetString("Message_UpdateError", Culture);

		internal static string Message_UpdateErrorText => ResourceManager.GetString("Message_UpdateErrorText", Culture);

		internal static string Message_UpdateNew => ResourceManager.GetString("Message_UpdateNew", Culture);

		internal static string QuestionDeleteObject => ResourceManager.GetString("QuestionDeleteObject", Culture);

		internal static string QuestionDeleteObjects => ResourceManager.GetString("QuestionDeleteObjects", Culture);

		internal static string QuestionDiscard => ResourceManager.GetString("QuestionDiscard", Culture);

		internal static string QuestionDiscard_Text => ResourceManager.GetString("QuestionDiscard_Text", Culture);

		internal static string SecurityException_SetProperty => ResourceManager.GetString("SecurityException_SetProperty", Culture);

		internal static string ShowButtonText => ResourceManager.GetString("ShowButtonText", Culture);

		internal static string ShowGroupBox => ResourceManager.GetString("ShowGroupBox", Culture);

		internal static string StatusInitializePlugin => ResourceManager.GetString("StatusInitializePlugin", Culture);

		internal static string StatusLoadPlugin => ResourceManager.GetString("StatusLoadPlugin", Culture);

		internal static string SuccessInitSystem => ResourceManager.GetString("SuccessInitSystem", Culture);

		internal static string TextUnknown => ResourceManager.GetString("TextUnknown", Culture);

		internal static string TypePlugins => ResourceManager.GetString("TypePlugins", Culture);

		internal static string Variable_Extensions => ResourceManager.GetString("Variable_Extensions", Culture);

		internal static string WarningLockingUserAccount_1 => ResourceManager.GetString("WarningLockingUserAccount_1", Culture);

		internal static string WarningLockingUserAccount_2 => ResourceManager.GetString("WarningLockingUserAccount_2", Culture);

		internal static string adminTimeout => ResourceManager.GetString("adminTimeout", Culture);

		internal static string filenameFixIcon => ResourceManager.GetString("filenameFixIcon", Culture);

		internal static string filenameLangpath => ResourceManager.GetString("filenameLangpath", Culture);

		internal static string filenamePattern => ResourceManager.GetString("filenamePattern", Culture);

		internal static string imageEditor => ResourceManager.GetString("imageEditor", Culture);

		internal static string selfupdaterFilename => ResourceManager.GetString("selfupdaterFilename", Culture);
	}
}
