using System;
using System.Linq;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// A function block of a catalogue; IDSimple is unique in the configuration. Without a Client
	/// the block belongs to no device.
	/// </summary>
	[Serializable]
	public class SelraTorFunctionBlock : DesignBlock
	{
		public SelraTorFunctionBlock(SelraTorElements elements, SelraTorFunctionBlockCatalogue catalogue, int idSimple, string name)
		{
			Elements = elements;
			Catalogue = catalogue;
			IDSimple = idSimple;
			Name = name;
		}

		public SelraTorElements Elements { get; }

		public SelraTorFunctionBlockCatalogue Catalogue { get; }

		public int IDSimple { get; }

		public SelraTorClient Client { get; set; }

		/// <summary>
		/// The settings as SelraTorFunctionBlockConfiguration writes them.
		/// </summary>
		internal string SettingPipeString { get; set; }

		public SelraTorConnector GetConnectorInputByName(string name)
		{
			return ConnectorInputs.FirstOrDefault(x => x.Catalogue.Name == name);
		}

		public SelraTorConnector GetConnectorOutputByName(string name)
		{
			return ConnectorOutputs.FirstOrDefault(x => x.Catalogue.Name == name);
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
