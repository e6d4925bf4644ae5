namespace NORREFEN.ModeOne.Data
{
	/// <summary>The fixed names of the configuration: default catalogs and the markers of the installation scripts.</summary>
	public static partial class ModeOneConfiguration
	{
		/// <summary>The catalog a new configuration names.</summary>
		internal const string DatabaseDefaultCatalog = "ModeOne";

		/// <summary>The server's own catalog, which provider scripts run against.</summary>
		internal const string InitialCatalog = "master";

		/// <summary>Resource keys of installation scripts start with this text.</summary>
		internal const string MarkupInstallObject = "InstallObject_";

		/// <summary>Installation scripts whose key holds this text (upper case) run against InitialCatalog.</summary>
		internal const string MarkupProvider = "PROVIDER";

		/// <summary>Placeholder of a script that stands for the configured catalog.</summary>
		internal const string MarkupCentralServer = "#CATALOG#";

		internal const string MarkupExecuteSeparator = ";";

		internal const string MarkupExecuteLineFeed = "\n";

		internal const string MarkupExecuteCarriageReturn = "\r";

		/// <summary>A script ending in this text (upper case) has it cut off before it runs.</summary>
		internal const string ExtensionSql = "SQL";
	}
}
