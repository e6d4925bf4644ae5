/*
 * Reads WinSAT scores: a cached property picks the most recently accessed file in the Windows
 * performance data store, and GetRating scans that XML for an element named after the requested
 * rating.
 */
using System;
using System.Web.Services;
using System.IO;
using System.Xml;
using System.Globalization;
namespace NORREFEN.Helper.Intern
{
	public static class WindowsExperienceRating
	{
		private static string mLastExperienceFile;
		private static string LastExperienceFile
		{
			get
			{
				// The first result, including the not-found message, is cached, so later calls
				// never rescan the folder.
				if (string.IsNullOrEmpty (mLastExperienceFile))
				{
					string result = Environment.GetEnvironmentVariable("WINDIR") + @"\Performance\WinSAT\DataStore";
					DateTime lastWriteTime = new DateTime();
					if (!Directory.Exists(result))
					{
						mLastExperienceFile = "Could not find any Experience File!";
						return mLastExperienceFile;
					}
					DirectoryInfo dataStore = new DirectoryInfo(result);
					foreach (FileInfo fi in dataStore.GetFiles())
					{
						// Using >= lets a later file with an equal access time replace an earlier
						// one.
						if (fi.LastAccessTime >= lastWriteTime)
						{
							lastWriteTime = fi.LastAccessTime;
							result = fi.FullName;
						}
					}
					mLastExperienceFile = result;
				}
				return mLastExperienceFile;
			}
		}

		/// <summary>
		/// Liefert den Wert der angegebenen Bewertung aus der letzten WinSAT-Datei
		/// </summary>
		public static float GetRating(ExperienceRating expirienceRating)
		{
			if (LastExperienceFile == "Could not find any Experience File!")
				return 0;
			
			float result = 0;
			using (XmlTextReader xtr = new XmlTextReader(LastExperienceFile))
			{
				xtr.WhitespaceHandling = WhitespaceHandling.None;
				while (xtr.Read())
				{
					if (xtr.Name == expirienceRating.ToString())
					{
						// Advances to the element's text node, and invariant culture makes a value
						// such as 7.9 parse the same in any locale.
						xtr.Read();
						result = Convert.ToSingle (xtr.Value, CultureInfo.InvariantCulture);
						break;
					}
				}
			}
			return result;
		}
	}
}
