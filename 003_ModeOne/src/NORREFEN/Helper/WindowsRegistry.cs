using Microsoft.Win32;

namespace NORREFEN.Helper
{
	/// <summary>File associations in the registry (HKEY_CLASSES_ROOT).</summary>
	internal static class WindowsRegistry
	{
		/// <summary>
		/// Registers progId as the handler of the extensions: each extension names progId, which
		/// holds the description, the icon and the command that opens a file with the program.
		/// </summary>
		public static void AssociateFileExtension(string progId, string progDescription, string programPath, string iconPath, int iconIndex, params string[] extensions)
		{
			using (RegistryKey progKey = Registry.ClassesRoot.CreateSubKey(progId))
			{
				progKey.SetValue(string.Empty, progDescription);
				using (RegistryKey iconKey = progKey.CreateSubKey("DefaultIcon"))
					iconKey.SetValue(string.Empty, iconPath + "," + iconIndex);
				using (RegistryKey commandKey = progKey.CreateSubKey(@"shell\open\command"))
					commandKey.SetValue(string.Empty, "\"" + programPath + "\" \"%1\"");
			}
			foreach (string extension in extensions)
			{
				using (RegistryKey extensionKey = Registry.ClassesRoot.CreateSubKey(extension.StartsWith(".") ? extension : "." + extension))
					extensionKey.SetValue(string.Empty, progId);
			}
		}
	}
}
