using System;
using System.IO;
using System.Xml.Serialization;

namespace NORREFEN.SelraTor.Data.PBXCommon.PST
{
	/// <summary>
	/// The fault memory description of a PST package (racelab\FaultMemory.xml); it is kept on the
	/// client as read.
	/// </summary>
	[Serializable]
	[XmlRoot("FaultMemory")]
	public class FaultMemory
	{
		/// <summary>
		/// Throws InvalidOperationException when the file is no fault memory description.
		/// </summary>
		public static FaultMemory Deserialize(string path)
		{
			using (FileStream stream = File.OpenRead(path))
			{
				return (FaultMemory)new XmlSerializer(typeof(FaultMemory)).Deserialize(stream);
			}
		}
	}
}
