using System;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// A block placed in the structure: its name and its connectors.
	/// </summary>
	[Serializable]
	public abstract class DesignBlock : SelraTorWizardProperties
	{
		public string Name { get; internal set; }

		public List<SelraTorConnector> ConnectorInputs { get; } = new List<SelraTorConnector>();

		public List<SelraTorConnector> ConnectorOutputs { get; } = new List<SelraTorConnector>();
	}
}
