using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Designer
{
	/// <summary>
	/// The outcome of a setup step: whether it failed and the message shown then.
	/// </summary>
	internal class ErrorInfo
	{
		public bool isError;

		public string errorMessage;

		public ErrorInfo(bool isError, string errorMessage)
		{
			this.isError = isError;
			this.errorMessage = errorMessage;
		}
	}

	/// <summary>
	/// The name of the common client of older configurations, which the setup removes.
	/// </summary>
	internal static class CClients
	{
		public const string COMMON = "Common";
	}

	/// <summary>
	/// The keys of the values the setup keeps on the clients: the PST path and its device description
	/// (written by SaveLoadHelper.LoadPSTData), the list of the client's catalogues, and the values
	/// older configurations kept on the configuration.
	/// </summary>
	internal static class CProperties
	{
		public const string FIRMWARE_VERSION = SaveLoadHelper.PSTFilePath_Name;

		public const string PST_INFO = SaveLoadHelper.DeviceDescription_Name;

		public const string FUNCTION_BLOCK_CATALOGUES = SaveLoadHelper.FunctionBlockList_Name;

		public const string SYSCONFIG = "ProjectSetupWizard$Sysconfig";

		public const string COMMUNICATION_GROUP = "ProjectSetupWizard$CommunicationGroup";
	}
}
