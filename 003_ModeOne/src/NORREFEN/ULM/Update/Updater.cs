using System.IO;
using System.Windows.Forms;

namespace NORREFEN.ULM.Update
{
	/// <summary>The commands the updater program carries out on its next start.</summary>
	internal enum UpdaterCommand
	{
		AddLicense
	}

	/// <summary>Hands commands to the updater program through its command file beside the program.</summary>
	internal static class Updater
	{
		internal const string CommandFile = "NORREFEN.ULM.Update.cmd";

		public static void WriteCommandFile(UpdaterCommand updaterCommand)
		{
			File.AppendAllText(Path.Combine(Application.StartupPath, CommandFile), updaterCommand + System.Environment.NewLine);
		}
	}
}
