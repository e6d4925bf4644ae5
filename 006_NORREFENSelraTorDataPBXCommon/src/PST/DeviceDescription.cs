using System;
using System.IO;
using System.Xml.Serialization;

namespace NORREFEN.SelraTor.Data.PBXCommon.PST
{
	/// <summary>
	/// The device description of a PST package (racelab\DeviceDescription.xml): per ECU the CAN
	/// interfaces with their baud rates, the function block limits and the export file naming.
	/// </summary>
	[Serializable]
	[XmlRoot("DeviceDescription")]
	public class DeviceDescription
	{
		private static XmlSerializer serializer;

		[XmlElement("ECU")]
		public DeviceDescriptionECU[] ECU { get; set; }

		/// <summary>
		/// Prepares the XML reader, so that the first Deserialize does not wait for it.
		/// </summary>
		public static void Initialize()
		{
			if (serializer == null)
			{
				serializer = new XmlSerializer(typeof(DeviceDescription));
			}
		}

		public static DeviceDescription Deserialize(string path)
		{
			Initialize();
			using (FileStream stream = File.OpenRead(path))
			{
				return (DeviceDescription)serializer.Deserialize(stream);
			}
		}

		/// <summary>
		/// The table limits of a device whose description gives none.
		/// </summary>
		public static DeviceDescriptionECUSysconfig GetDefaultSysConfig()
		{
			return new DeviceDescriptionECUSysconfig
			{
				MAX_CALLTAB_ENTRIES = 256,
				MAX_INT_IN_LINKTAB_ENTRIES = 1024,
				MAX_EXT_IN_LINKTAB_ENTRIES = 256,
				MAX_EXT_OUT_LINKTAB_ENTRIES = 256,
				MAX_EXT_IN_VIS_LINKTAB_ENTRIES = 128,
				MAX_EXT_OUT_VIS_LINKTAB_ENTRIES = 128,
				MAX_LOGTAB_ENTRIES = 512
			};
		}
	}

	[Serializable]
	public class DeviceDescriptionECU
	{
		[XmlElement("CAN_IO")]
		public DeviceDescriptionECUCAN_IO[] CAN_IO { get; set; }

		[XmlElement("Functionblocks")]
		public DeviceDescriptionECUFunctionblocks[] Functionblocks { get; set; }

		[XmlElement("Exportfile")]
		public DeviceDescriptionECUExportfile[] Exportfile { get; set; }

		[XmlElement("Sysconfig")]
		public DeviceDescriptionECUSysconfig[] Sysconfig { get; set; }

		/// <summary>
		/// The device type, which begins the names of the clients set up for it.
		/// </summary>
		[XmlAttribute]
		public string ShortDescription { get; set; }
	}

	/// <summary>
	/// The sizes of the device's tables: call table (one entry a block), internal and external
	/// link tables, the external links of event-enabled connectors (VIS) and the log table.
	/// </summary>
	[Serializable]
	public class DeviceDescriptionECUSysconfig
	{
		[XmlAttribute]
		public uint MAX_CALLTAB_ENTRIES { get; set; }

		[XmlAttribute]
		public uint MAX_INT_IN_LINKTAB_ENTRIES { get; set; }

		[XmlAttribute]
		public uint MAX_EXT_IN_LINKTAB_ENTRIES { get; set; }

		[XmlAttribute]
		public uint MAX_EXT_OUT_LINKTAB_ENTRIES { get; set; }

		[XmlAttribute]
		public uint MAX_EXT_IN_VIS_LINKTAB_ENTRIES { get; set; }

		[XmlAttribute]
		public uint MAX_EXT_OUT_VIS_LINKTAB_ENTRIES { get; set; }

		[XmlAttribute]
		public uint MAX_LOGTAB_ENTRIES { get; set; }
	}

	[Serializable]
	public class DeviceDescriptionECUCAN_IO
	{
		[XmlElement("CANInterface")]
		public DeviceDescriptionECUCAN_IOCANInterface[] CANInterface { get; set; }

		[XmlArrayItem("Baudrate")]
		public DeviceDescriptionECUCAN_IOBaudratesBaudrate[] Baudrates { get; set; }
	}

	[Serializable]
	public class DeviceDescriptionECUCAN_IOCANInterface
	{
		[XmlAttribute]
		public string Name { get; set; }

		[XmlAttribute]
		public uint Num { get; set; }

		[XmlAttribute]
		public string ResistorSwitch { get; set; }

		[XmlAttribute]
		public string BaudrateSwitch { get; set; }

		/// <summary>
		/// The name, as lists of interfaces show it.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}

	[Serializable]
	public class DeviceDescriptionECUCAN_IOBaudratesBaudrate
	{
		[XmlAttribute]
		public string rate { get; set; }
	}

	[Serializable]
	public class DeviceDescriptionECUFunctionblocks
	{
		[XmlElement("TwoDLookupTable")]
		public DeviceDescriptionECUFunctionblocksCount[] TwoDLookupTable { get; set; }

		[XmlElement("NonVolatile_B")]
		public DeviceDescriptionECUFunctionblocksCount[] NonVolatile_B { get; set; }

		[XmlElement("NonVolatile_F")]
		public DeviceDescriptionECUFunctionblocksCount[] NonVolatile_F { get; set; }

		[XmlElement("NonVolatile_I")]
		public DeviceDescriptionECUFunctionblocksCount[] NonVolatile_I { get; set; }
	}

	/// <summary>
	/// How many blocks of a kind the device holds.
	/// </summary>
	[Serializable]
	public class DeviceDescriptionECUFunctionblocksCount
	{
		[XmlAttribute]
		public string Count { get; set; }
	}

	[Serializable]
	public class DeviceDescriptionECUExportfile
	{
		[XmlElement("EPK")]
		public DeviceDescriptionECUExportfileEPK[] EPK { get; set; }
	}

	/// <summary>
	/// Concat "true" names the exported A2L after configuration, PST and client, cut to Length characters.
	/// </summary>
	[Serializable]
	public class DeviceDescriptionECUExportfileEPK
	{
		[XmlAttribute]
		public string Concat { get; set; }

		[XmlAttribute]
		public string Length { get; set; }
	}
}
