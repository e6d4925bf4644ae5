using System;
using System.Collections.ObjectModel;
using System.Security;

namespace NORREFEN.ModeOne.Data
{
	/// <summary>
	/// What the ModeOne main window offers its modules and editors: the message bus, the handlers
	/// for handed-over files, the configuration and licence parameters and the file associations.
	/// </summary>
	public interface IModeOneMain
	{
		/// <summary>The message bus; a delegate so that callers can raise it and test it for null.</summary>
		EventHandler<ModeOneDataEventArgs> DataExchange { get; set; }

		/// <summary>The handlers a handed-over file is matched against by its extension.</summary>
		Collection<OpenFileObject> OpenFileObjects { get; }

		object GetConfigurationParameter(ConfigurationParameter parameter);

		void AssociateFileExtension(string progId, string progDescription, string iconPath, int iconIndex, params string[] extensions);

		SecureString GetLicenseParameterValue(SecureString parameterName);

		SecureString GetLicenseParameters();

		void ModeOneMessages(object sender, ModeOneDataEventArgs e);
	}
}
