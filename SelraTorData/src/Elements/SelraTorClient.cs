using System;
using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// A device of the configuration (Id 1 is the first device, 2 the second); function blocks are
	/// assigned to it through their Client.
	/// </summary>
	[Serializable]
	public class SelraTorClient : SelraTorWizardProperties
	{
		private readonly SelraTorElements elements;

		internal SelraTorClient(SelraTorElements elements, int id, string name, ClientTypes clientType)
		{
			this.elements = elements;
			Id = id;
			Name = name;
			ClientType = clientType;
		}

		public int Id { get; }

		public string Name { get; set; }

		public ClientTypes ClientType { get; }

		public IEnumerable<SelraTorFunctionBlock> FunctionBlocks
		{
			get { return elements.ElementFunctionBlocks.Where(x => x.Client == this); }
		}

		/// <summary>
		/// The blocks of this client whose catalogue, named with its namespace, is one of catalogueNames.
		/// </summary>
		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogueName(string[] catalogueNames)
		{
			return FunctionBlocks.Where(x => catalogueNames.Contains(x.Catalogue.ToStringWithNamespace())).ToList();
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
