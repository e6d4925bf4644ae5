using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Data.PBXCommon
{
	/// <summary>
	/// Names of the values the PRG export reads from a client, and the namespace of the PST
	/// function block catalogues.
	/// </summary>
	public static class SelraTorPBXConstants
	{
		/// <summary>
		/// The PST package the client's PRG templates are made from.
		/// </summary>
		public const string SelraTor_PRG_ConfigFile = SaveLoadHelper.PSTFilePath_Name;

		/// <summary>
		/// The PRG templates (file name template to zip content) made by SaveLoadHelper.CreatePRGTemplate.
		/// </summary>
		public const string SelraTor_PRG_ConfigFile_Data = SaveLoadHelper.PRGTemplatePropertyName;

		/// <summary>
		/// A single PRG template of older configurations.
		/// </summary>
		public const string SelraTor_PRG_ConfigFile_DataRef = "PRGWizard$PRGTemplateRef";

		public const string NameSpace_PST_FunctionBlock = "SwitchCase";
	}
}
