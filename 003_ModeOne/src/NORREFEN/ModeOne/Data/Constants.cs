namespace NORREFEN.ModeOne.Data
{
	/// <summary>Message-bus command announcing the life cycle of an editor.</summary>
	public static class Id
	{
		public const string LifecycleAction_RightsManagementEditor_Open = "LIFECYCLE_RIGHTSMANAGEMENTEDITOR_OPEN";
	}

	/// <summary>Message-bus data telling modules that the server is connected.</summary>
	public static class EventArgData
	{
		public const string ServerIsConnected = "SERVER_IS_CONNECTED";
	}

	/// <summary>Parameter names and messages of the installation exceptions and reports.</summary>
	public static class ExceptionParameters
	{
		public const string AsInvalidEventHandler = "dataExchange";

		public const string AsOperationFinished = "OPERATION_FINISHED";
	}

	/// <summary>The source name of ModeOne's own rights; a right string is source and right name joined (see Information.MakeRightString).</summary>
	public static class ModeOneDatabase
	{
		public const string ExecuteConfiguration = "ModeOne";
	}
}

namespace NORREFEN.ModeOne.Data.RightsManagement
{
	/// <summary>Keys of the explorer-bar groups and items of ModeOne's own editors.</summary>
	public static class ModuleConstants
	{
		public const string NavigationGroup_Application = "Application";

		public const string NavigationGroup_Administration = "Administration";

		public const string NavigationGroupItem_Configuration = "Configuration";

		public const string NavigationGroupItem_RightsManagement = "RightsManagement";
	}

	/// <summary>Delimiters of the licence parameter list (value, name; entry after entry).</summary>
	public static class Constants
	{
		public const string LICENSE_ACTION_PARAM_DELIMITER = ":";

		public const string LICENSE_PARAM_DELIMITER = "|";
	}
}
