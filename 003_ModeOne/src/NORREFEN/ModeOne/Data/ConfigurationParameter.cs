namespace NORREFEN.ModeOne.Data
{
	/// <summary>The configuration values a module may read through IModeOneMain.GetConfigurationParameter.</summary>
	public enum ConfigurationParameter
	{
		DatabaseServer,
		DatabaseCatalog,
		DatabaseUserName,
		DatabasePassword,
		SqlServerAuthentication
	}
}
