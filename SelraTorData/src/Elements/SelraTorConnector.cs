using System;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// The kind of a connector: its name within the block and its data type.
	/// </summary>
	[Serializable]
	public class SelraTorConnectorCatalogue
	{
		public SelraTorConnectorCatalogue(string name, SelraTorDataType dataType)
		{
			Name = name;
			DataType = dataType;
		}

		public string Name { get; }

		public SelraTorDataType DataType { get; }
	}

	/// <summary>
	/// An input or output of a function block with its logging settings. IDSimple is unique in the
	/// configuration.
	/// </summary>
	[Serializable]
	public class SelraTorConnector
	{
		public SelraTorConnector(SelraTorFunctionBlock functionBlock, SelraTorConnectorCatalogue catalogue, int idSimple)
		{
			FunctionBlock = functionBlock;
			Catalogue = catalogue;
			IDSimple = idSimple;
		}

		public SelraTorFunctionBlock FunctionBlock { get; }

		public SelraTorConnectorCatalogue Catalogue { get; }

		public int IDSimple { get; }

		public string Format { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// True for the connectors that only configure the block and carry no measured value.
		/// </summary>
		public bool IsFbConfig { get; set; }

		public bool EventEnabled { get; set; }

		public int DataLogChange { get; set; }

		public int DataLogCycle { get; set; }

		/// <summary>
		/// The block's catalogue and the connector's name, e.g. "PBX190.CAN.CAN_TxEvent.Trigger".
		/// </summary>
		public override string ToString()
		{
			return FunctionBlock.Catalogue.ToStringWithNamespace() + "." + Catalogue.Name;
		}
	}
}
