using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace NORREFEN.SelraTor.Data.Elements
{
	/// <summary>
	/// A configuration of the structure editor: its clients (devices), function block catalogues and
	/// function blocks, and the wizards' stored values.
	/// </summary>
	[Serializable]
	public class SelraTorElements : SelraTorWizardProperties
	{
		public List<SelraTorClient> ElementClients { get; } = new List<SelraTorClient>();

		public List<SelraTorFunctionBlockCatalogue> ElementFunctionBlockCatalogues { get; } = new List<SelraTorFunctionBlockCatalogue>();

		public List<SelraTorFunctionBlock> ElementFunctionBlocks { get; } = new List<SelraTorFunctionBlock>();

		/// <summary>
		/// The links between the blocks' connectors.
		/// </summary>
		public List<SelraTorVariable> ElementVariables { get; } = new List<SelraTorVariable>();

		/// <summary>
		/// All inputs and outputs of all function blocks.
		/// </summary>
		public IEnumerable<SelraTorConnector> ElementConnectors
		{
			get { return ElementFunctionBlocks.SelectMany(x => x.ConnectorInputs.Concat(x.ConnectorOutputs)); }
		}

		public string CommunicationGroup { get; set; }

		/// <summary>
		/// Reads a configuration file as the editor writes it (a catalogue file is one too).
		/// </summary>
		public static SelraTorElements LoadFile(string fileName)
		{
			using (FileStream stream = File.OpenRead(fileName))
			{
				return (SelraTorElements)new BinaryFormatter().Deserialize(stream);
			}
		}

		/// <summary>
		/// Adds the catalogues of a catalogue file.
		/// </summary>
		public void ImportCatalogues(string fileName)
		{
			ElementFunctionBlockCatalogues.AddRange(LoadFile(fileName).ElementFunctionBlockCatalogues);
		}

		public void DeleteCatalogue(SelraTorFunctionBlockCatalogue catalogue)
		{
			ElementFunctionBlockCatalogues.Remove(catalogue);
		}

		/// <summary>
		/// True if a function block is of the catalogue.
		/// </summary>
		public bool ValidateCatalogueInUse(SelraTorFunctionBlockCatalogue catalogue)
		{
			return ElementFunctionBlocks.Any(x => x.Catalogue == catalogue);
		}

		/// <summary>
		/// True if a function block is on the client.
		/// </summary>
		public bool ValidateClientInUse(SelraTorClient client)
		{
			return ElementFunctionBlocks.Any(x => x.Client == client);
		}

		/// <summary>
		/// Adds a client with the next free Id, so the first client gets 1.
		/// </summary>
		public SelraTorClient AddClient(string name, ClientTypes clientType)
		{
			int id = ElementClients.Count == 0 ? 1 : ElementClients.Max(x => x.Id) + 1;
			SelraTorClient client = new SelraTorClient(this, id, name, clientType);
			ElementClients.Add(client);
			return client;
		}

		/// <summary>
		/// Removes the client; its blocks stay, without a client.
		/// </summary>
		public void DeleteClient(SelraTorClient client)
		{
			foreach (SelraTorFunctionBlock block in ElementFunctionBlocks.Where(x => x.Client == client))
			{
				block.Client = null;
			}
			ElementClients.Remove(client);
		}

		/// <summary>
		/// Finds a catalogue by its name with namespace, e.g. "Function.Map.TwoDLookupTable".
		/// </summary>
		public SelraTorFunctionBlockCatalogue GetCatalogueByName(string nameWithNamespace)
		{
			return ElementFunctionBlockCatalogues.FirstOrDefault(x => x.ToStringWithNamespace() == nameWithNamespace);
		}

		/// <summary>
		/// The blocks of the given catalogues; null when no catalogue is given.
		/// </summary>
		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogues(params SelraTorFunctionBlockCatalogue[] catalogues)
		{
			if (catalogues == null || catalogues.All(x => x == null))
			{
				return null;
			}
			return ElementFunctionBlocks.Where(x => catalogues.Contains(x.Catalogue)).ToList();
		}

		/// <summary>
		/// Returns name if no block has it yet, otherwise name with the first free "_N" suffix.
		/// </summary>
		public string CreateDesignBlockName(string name)
		{
			string result = name;
			for (int i = 1; ElementFunctionBlocks.Any(x => x.Name == result); i++)
			{
				result = name + "_" + i;
			}
			return result;
		}

		public void RenameDesignBlock(DesignBlock block, string name)
		{
			block.Name = name;
		}

		/// <summary>
		/// Resolves an assembly that is already loaded, e.g. a wizard loaded from its file, when a
		/// deserialized type names it; null if none is loaded.
		/// </summary>
		public static Assembly AutomaticAssemblyResolve(object sender, ResolveEventArgs args)
		{
			Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
			string simpleName = new AssemblyName(args.Name).Name;
			return loaded.FirstOrDefault(x => x.FullName == args.Name) ?? loaded.FirstOrDefault(x => x.GetName().Name == simpleName);
		}
	}
}
