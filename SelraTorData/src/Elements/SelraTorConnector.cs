using System;
using System.Collections.Generic;
using System.Linq;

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

		public SelraTorPoolingMode PoolingMode { get; set; }

		public bool IsInput
		{
			get { return FunctionBlock.ConnectorInputs.Contains(this); }
		}

		/// <summary>
		/// The links of the configuration that start or end at this connector.
		/// </summary>
		public IEnumerable<SelraTorVariable> Variables
		{
			get { return FunctionBlock.Elements.ElementVariables.Where(x => x.Source == this || x.Destination == this); }
		}

		/// <summary>
		/// The block's catalogue and the connector's name, e.g. "PBX190.CAN.CAN_TxEvent.Trigger".
		/// </summary>
		public override string ToString()
		{
			return FunctionBlock.Catalogue.ToStringWithNamespace() + "." + Catalogue.Name;
		}
	}

	/// <summary>
	/// How an input takes the values of several links: Patch lets only one link feed it.
	/// </summary>
	public enum SelraTorPoolingMode
	{
		None,
		Patch
	}

	/// <summary>
	/// A link from an output connector (Source) to an input connector (Destination).
	/// </summary>
	[Serializable]
	public class SelraTorVariable
	{
		public SelraTorVariable(SelraTorConnector source, SelraTorConnector destination)
		{
			Source = source;
			Destination = destination;
		}

		public SelraTorConnector Source { get; }

		public SelraTorConnector Destination { get; }
	}
}
