/*
 * Reads and writes named wizard properties on clients, function blocks and the config object
 * (SelraTorElements), and builds PRG templates from PST files. LoadPSTData opens a PST and stores
 * its path, device description, fault memory description and PRG template bytes on a client.
 * CreatePRGTemplate unpacks the PST into a temporary folder, assembles the RaceCon content and A2L
 * templates with placeholders, and packs one or two PRG files whose bytes it returns. DBC data
 * lives as one dictionary in the config, keyed by file name, which blocks reference by name. The
 * signal matching methods migrate old CAN blocks before pairing each signal with a block.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace NORREFEN.SelraTor.Data.PBXCommon.Helpers
{
	using Convert = System.Convert;
	/// <summary>
	/// Stateless: every member is static, and the only fields are the key names and path templates
	/// below.
	/// </summary>
	public static class SaveLoadHelper
	{
		/// <summary>
		/// LEGACY: model saved in config until PBX Suite release v1.1.0
		/// </summary>
		public const string CanConfigModel_Name = "CanWizard$CanConfigModel";

		public const string Meas_Name = "PRGWizard$MeasByName";

		/// <summary>
		/// Read from the client by GetPstFileName, GetDeviceDescNodeValue and CreatePRGTemplate,
		/// while LoadLegacyData writes this key to the config instead.
		/// </summary>
		public const string PSTFilePath_Name = "CanWizard$PSTFilePath";
		public const string PSTFileFunctionBlockList_Name = "CanWizard$PSTFileFunctionBlockList";
		public const string DeviceDescription_Name = "CanWizard$DeviceDescription";
		public const string FaultMemoryDescription_Name = "CanWizard$FaultMemoryDescription";
		public const string FunctionBlockList_Name = "ProjectSetupWizard$FunctionBlockList";

		/// <summary>
		/// Per block, holds the key of that block's entry in the DBCData_Name dictionary kept in
		/// the config.
		/// </summary>
		public const string DBCFile_Name = "CanWizard$DBCFileName";
		public const string DBCFilePath_Name = "CanWizard$DBCFilePath";
		public const string DBCData_Name = "CanWizard$DBCData";
		/// <summary>
		/// Catalogues are matched with Contains, so any catalogue name that includes this text
		/// counts as a CAN input catalogue.
		/// </summary>
		public const string CANCataloguesInName = "CAN_Input";
		public const string CANCataloguesOutName = "CAN_Output";
		//Xml path to pst ecu name
		public const string ExportFileXmlPath = "/DeviceDescription/ECU/Exportfile/EPK";
		public const string PRGTemplatePropertyName = "PRGWizard$PRGTemplate";

		/// <summary>
		/// The {0} and {1} stay literal here and are filled later by string.Format, giving for
		/// example racecon\ECU\{0}_{1}.a2l on Windows.
		/// </summary>
		public static readonly string PRGA2LTemplateRelPath = Path.Combine(Path.Combine("racecon", "ECU"), "{0}_{1}.a2l");
		public static readonly string PRGA2L2TemplateRelPath = Path.Combine(Path.Combine("racecon", "ECU"), "{0}_{1}_MO.a2l");

		public const string PRGOutputExtension = ".PRG";
		/// <summary>
		/// Also the dictionary key of the main template in the PRG template dictionary, and
		/// PRGOutputName2Template is the key of the MO variant.
		/// </summary>
		public const string PRGOutputNameTemplate = "{0}_{1}";
		public const string ExtendedEPKNameTemplate = "{0}__{1}_{2}";
        public const string PRGOutputName2Template = "{0}_{1}_MO";
        
        /// <summary>
        /// Inserted between the A2L head and tail by CreateA2LTemplate, so a later step can replace
        /// them with generated content.
        /// </summary>
        public const string PRGA2LMeasurementsIdentifier = "%%LoggingEnabledConnectors%%";
		public const string PRGA2LXcpEnableIdentifier = "%%XCPEnabledAccess%%";
		/// <summary>
		/// The name of the A2L template in a PRG ("{0}_{1}.a2l", as GetA2LTemplateRelPath makes it from
		/// PRGOutputNameTemplate), and with configuration name and client filled in, of the exported A2L.
		/// </summary>
		public const string FormatExportA2LFilePath = PRGOutputNameTemplate + ".a2l";

		/// <summary>
		/// Function blocks without a CANSignal stored under this key are treated as old blocks and
		/// migrated by MigrateOldCanBlocks.
		/// </summary>
		private static string CANSIGNALKEY = "CanSignal";
		
		/// <summary>
		/// Returns null when the client or the property is missing, since
		/// Path.GetFileNameWithoutExtension passes null through.
		/// </summary>
		public static string GetPstFileName(SelraTorClient client)
		{
			return Path.GetFileNameWithoutExtension(ReadPropertyFromClient<string>(PSTFilePath_Name, client));
		}

		/// <summary>
		/// Opens the PST on every call. Missing path or file throws, a missing node gives an empty
		/// string, and a missing attribute gives null through the ?. operator.
		/// </summary>
		public static string GetDeviceDescNodeValue(SelraTorClient client, string xmlPath, string attribute)
		{
			var path = ReadPropertyFromClient<string>(PSTFilePath_Name, client);
			if (string.IsNullOrEmpty(path)) throw new ArgumentException("No PST file path existing in config.");
			if (!File.Exists(path)) throw new FileNotFoundException("PST file not existing in file system.");

			using (var pst = new PSTFile(path))
			{
				var deviceDescription = pst.ReadXmlDeviceDescription();
				var node = deviceDescription.DocumentElement?.SelectSingleNode(xmlPath);
				if (node == null) return string.Empty;
				// Attributes is null for non-element nodes, and that case falls through to the
				// empty string below.
				if (node.Attributes != null) return node.Attributes[attribute]?.InnerText;
			}

			return string.Empty;
		}

		/// <summary>
		/// Example: "{0}_{1}_MO" gives racecon\ECU\{0}_{1}_MO.a2l, the same shape as
		/// PRGA2L2TemplateRelPath.
		/// </summary>
		public static string GetA2LTemplateRelPath(string outputNameTemplate)
		{
			return Path.Combine(Path.Combine("racecon", "ECU"), $"{outputNameTemplate}.a2l");
		}

		/// <summary>
		/// A null client yields a null path from ReadPropertyFromClient, so this throws
		/// ArgumentException before anything is written.
		/// </summary>
		public static void CreatePRGTemplate(SelraTorClient client)
		{
            var pstPath = ReadPropertyFromClient<string>(PSTFilePath_Name, client);
            if (string.IsNullOrEmpty(pstPath)) throw new ArgumentException("No PST file path existing in config.");
            if (!File.Exists(pstPath)) throw new FileNotFoundException("PST file not existing in file system.");

            var prgTemplate = CreatePRGTemplate(pstPath);
            WritePropertyToClient(PRGTemplatePropertyName, prgTemplate, client);
        }

		/// <summary>
		/// Works in a randomly named temporary folder that the finally block deletes with all its
		/// content, also when a step throws. The result holds the main template and, when the PST
		/// has an MO head, an MO template.
		/// </summary>
		private static Dictionary<string, byte[]> CreatePRGTemplate(string pstPath)
		{
			var basePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			var pstDir = Path.Combine(basePath, "PST");
			var prgDir = Path.Combine(basePath, "PRG");
			var prgDir2 = Path.Combine(basePath, "PRG2");

			var prg = new Dictionary<string, byte[]>();

			try
			{
				// The PST content must be extracted first, because every later step reads from
				// pstDir.
				Directory.CreateDirectory(basePath);
				Directory.CreateDirectory(pstDir);
				Directory.CreateDirectory(prgDir);
				
				//Extract files we need for PRG
				using (var pst = new PSTFile(pstPath)) pst.ExtractPRGRelevant(pstDir);

				//Copy the racecon content to PRG directory
				CopyDirectoryContent(Path.Combine(pstDir, "racecon"), Path.Combine(prgDir, "racecon"));

				//Create DeviceDescription to be used for creating PRGs in RaceCon
				CreateDeviceDescriptionTemplate(pstDir, prgDir);

				// Directory.GetFiles throws if racelab\ECU is absent from the extracted content.
				var head2 = Directory.GetFiles(Path.Combine(Path.Combine(pstDir, "racelab"), "ECU"), "*head_MO.a2l").FirstOrDefault();
				if (head2 != null)
				{
					// prgDir is copied here, before the main A2L template is written into it, so
					// the MO PRG carries the racecon content and device description but only the
					// MO A2L template.
					Directory.CreateDirectory(prgDir2);
					foreach (var dirPath in Directory.GetDirectories(prgDir, "*", SearchOption.AllDirectories))
						Directory.CreateDirectory(dirPath.Replace(prgDir, prgDir2));
					foreach (var newPath in Directory.GetFiles(prgDir, "*.*", SearchOption.AllDirectories))
						File.Copy(newPath, newPath.Replace(prgDir, prgDir2), true);

					CreateA2LTemplate(pstDir, prgDir2, "head_MO.a2l", PRGA2L2TemplateRelPath);
					
					// The braces are literal, so the file is named {0}_{1}_MO.PRG inside the
					// temporary folder.
					var prgPath2 = Path.Combine(basePath, $"{PRGOutputName2Template}{PRGOutputExtension}");
					// The empty block only creates and disposes the PRG; its bytes are read after
					// disposal.
					using (var pst = PSTFile.Create(prgDir2, prgPath2)) { }
					
					// The dictionary is still empty at this point, so the Add branch is the one
					// that runs.
					if(!prg.ContainsKey(PRGOutputName2Template))
						prg.Add(PRGOutputName2Template, File.ReadAllBytes(prgPath2));
					else prg[PRGOutputName2Template] = File.ReadAllBytes(prgPath2);
				}

				//Read A2L template files & Create A2L Template in realtion to racelab setup 
				CreateA2LTemplate(pstDir, prgDir, "head.a2l", PRGA2LTemplateRelPath);
				
				//Create empty PST with mandatory content for RaceCon. The PRG consist standalone as template to create PRG from...
				var prgPath = Path.Combine(basePath, $"{{0}}_{{1}}{PRGOutputExtension}");
				// The doubled braces in the path above escape to the literal name {0}_{1}.PRG. The
				// file is read back only after this block ends.
				using (var pst = PSTFile.Create(prgDir, prgPath)) { }

				// The MO template used a different key, so this key is still absent and Add runs.
				if (!prg.ContainsKey(PRGOutputNameTemplate))
					prg.Add(PRGOutputNameTemplate, File.ReadAllBytes(prgPath));
				else prg[PRGOutputNameTemplate] = File.ReadAllBytes(prgPath);

				return prg;
			}
			finally
			{
				//Cleanup work dir
				if (Directory.Exists(basePath)) Directory.Delete(basePath, true);
			}
		}

		/// <summary>
		/// Subdirectories are created before files are copied so nested targets exist, and existing
		/// files are overwritten.
		/// </summary>
		public static void CopyDirectoryContent(string sourceDir, string destinationDir)
		{
			foreach (string dirPath in Directory.GetDirectories(sourceDir, "*", SearchOption.AllDirectories))
				Directory.CreateDirectory(dirPath.Replace(sourceDir, destinationDir));
			foreach (string newPath in Directory.GetFiles(sourceDir, "*.*", SearchOption.AllDirectories))
				File.Copy(newPath, newPath.Replace(sourceDir, destinationDir), true);
		}

		private static void CreateDeviceDescriptionTemplate(string pstDir, string prgDir)
		{
			// Copies without overwrite, so an existing DeviceDescription.xml in prgDir makes this
			// throw.
			File.Copy(Path.Combine(pstDir, "racelab\\DeviceDescription2RaceCon.xml"), Path.Combine(prgDir, "DeviceDescription.xml"));
		}

		/// <summary>
		/// Without a head matching fileHeaderIdent it returns without writing anything, but once a
		/// head exists a tail is required.
		/// </summary>
		private static void CreateA2LTemplate(string pstDir, string prgDir, string fileHeaderIdent, string A2LtemplatePath)
		{
			var a2lPath = Path.Combine(Path.Combine(pstDir, "racelab"), "ECU");

			var a2lFileHead = Directory.GetFiles(a2lPath, "*" + fileHeaderIdent).FirstOrDefault();
			if (a2lFileHead == null) return;

			//tail.a2l content is mandatory
			var a2lFileTail = Directory.GetFiles(a2lPath, "*tail.a2l").FirstOrDefault();
			if (a2lFileTail == null) throw new InvalidDataException("*tail.a2l file missing in PST file.");

			//save the template
			var head = File.ReadAllText(a2lFileHead, PSTFile.DefaultEncoding);
			if (string.IsNullOrEmpty(head)) throw new InvalidDataException($"Invalid content in {a2lFileHead}.");

			var tail = File.ReadAllText(a2lFileTail, PSTFile.DefaultEncoding);
			if (string.IsNullOrEmpty(tail)) throw new InvalidDataException($"Invalid content in {a2lFileTail}.");

			// Example: head "A" and tail "B" give "A%%LoggingEnabledConnectors%%" + newline +
			// "%%XCPEnabledAccess%%B".
			var content = $"{head}{PRGA2LMeasurementsIdentifier}{Environment.NewLine}{PRGA2LXcpEnableIdentifier}{tail}";
			// A2LtemplatePath is relative, so the template lands under prgDir with its {0}_{1}
			// name still unformatted.
			File.WriteAllText(Path.Combine(prgDir, A2LtemplatePath), content, PSTFile.DefaultEncoding);
		}

		/// <summary>
		/// The client variants collect catalogues from the client's function blocks and need
		/// Distinct because many blocks share a catalogue.
		/// </summary>
		private static string[] GetListOfCANOutCatalogues(SelraTorClient client)
		{
			return client.FunctionBlocks.Where(x => x.Catalogue.Name.Contains(CANCataloguesOutName))
				.Select(x => x.Catalogue.ToStringWithNamespace()).Distinct().ToArray();
		}

		/// <summary>
		/// The elements variants list the config's catalogues directly, without Distinct.
		/// </summary>
		private static string[] GetListOfCANOutCatalogues(SelraTorElements elements)
		{
			return elements.ElementFunctionBlockCatalogues.Where(x => x.Name.Contains(CANCataloguesOutName))
				.Select(x => x.ToStringWithNamespace()).ToArray();
		}

		private static string[] GetListOfCANInCatalogues(SelraTorElements elements)
		{
			return elements.ElementFunctionBlockCatalogues.Where(x => x.Name.Contains(CANCataloguesInName))
				.Select(x => x.ToStringWithNamespace()).ToArray();
		}

		private static string[] GetListOfCANInCatalogues(SelraTorClient client)
		{
			return client.FunctionBlocks.Where(x => x.Catalogue.Name.Contains(CANCataloguesInName))
				.Select(x => x.Catalogue.ToStringWithNamespace()).Distinct().ToArray();
		}

		public static List<SelraTorFunctionBlock> GetListOfCANInBlocks(SelraTorElements elements)
		{
			return GetListOfCANBlocks(elements, GetListOfCANInCatalogues(elements));
		}

		public static List<SelraTorFunctionBlock> GetListOfCANInBlocks(SelraTorClient client)
		{
			return GetListOfCANBlocks(client, GetListOfCANInCatalogues(client));
		}

		public static List<SelraTorFunctionBlock> GetListOfCANBlocks(SelraTorElements elements)
		{
			return GetListOfCANBlocks(elements, GetListOfCANCatalogues(elements));
		}

		private static string[] GetListOfCANCatalogues(SelraTorElements elements)
		{
			return elements.ElementFunctionBlockCatalogues
				.Where(x => x.Name.Contains(CANCataloguesInName) || x.Name.Contains(CANCataloguesOutName))
				.Select(x => x.ToStringWithNamespace()).ToArray();
		}

		public static List<SelraTorFunctionBlock> GetListOfCANBlocks(SelraTorClient client)
		{
			return GetListOfCANBlocks(client, GetListOfCANCatalogues(client));
		}

		private static string[] GetListOfCANCatalogues(SelraTorClient client)
		{
			return client.FunctionBlocks.Where(x =>
					x.Catalogue.Name.Contains(CANCataloguesInName) || x.Catalogue.Name.Contains(CANCataloguesOutName))
				.Select(x => x.Catalogue.ToStringWithNamespace()).Distinct().ToArray();
		}

		public static List<SelraTorFunctionBlock> GetListOfCANOutBlocks(SelraTorClient client)
		{
			return GetListOfCANBlocks(client, GetListOfCANOutCatalogues(client));
		}

		/// <summary>
		/// Collects blocks catalogue by catalogue. Names that resolve to no catalogue or no blocks
		/// are skipped instead of failing.
		/// </summary>
		private static List<SelraTorFunctionBlock> GetListOfCANBlocks(SelraTorElements elements, string[] canCatalogues)
		{
			var result = new List<SelraTorFunctionBlock>();
			if (canCatalogues.Length == 0) return result;

			foreach (var cat in canCatalogues)
			{
				var catalogue = elements.GetCatalogueByName(cat);
				if (catalogue == null) continue;
				var blocks = elements.GetFunctionBlocksByCatalogues(new[] { catalogue });
				if (blocks == null) continue;
				result.AddRange(blocks);
			}

			return result;
		}

		/// <summary>
		/// Returns a new list, so callers may remove entries without touching the collection
		/// returned by the client.
		/// </summary>
		private static List<SelraTorFunctionBlock> GetListOfCANBlocks(SelraTorClient client, string[] canCatalogues)
		{
			if (canCatalogues.Length == 0) return new List<SelraTorFunctionBlock>();

			var blocks = client.GetFunctionBlocksByCatalogueName(canCatalogues);
			return blocks == null ? new List<SelraTorFunctionBlock>() : new List<SelraTorFunctionBlock>(blocks);
		}

		/// <summary>
		/// Unlike the client and config writers, this one has no null guard, so a null block
		/// throws.
		/// </summary>
		public static void WritePropertyToFB(string key, object value, SelraTorFunctionBlock block)
		{
			block.SetWizardProperty(key, value);
		}

		public static void WritePropertyToClient(string key, object value, SelraTorClient client)
		{
			// A null client is ignored silently.
			if (client == null)
				return;

			client.SetWizardProperty(key, value);
		}

		public static void WritePropertyToConfig(string key, object value, SelraTorElements elements)
		{
			if (elements == null)
				return;

			elements.SetWizardProperty(key, value);
		}

		/// <summary>
		/// Returns 0 when no id is stored. A stored uint is returned as is, and any other value is
		/// formatted with ToString and read as hex, so "1A0" gives 416.
		/// </summary>
		public static uint GetSelectedCanId(SelraTorFunctionBlock block)
		{
			object selectedCanId = null;
			if (block.WizardProperties.ContainsKey(CANConfigModel.CANDBCSELECTEDID))
				selectedCanId = block.GetWizardProperty(CANConfigModel.CANDBCSELECTEDID);
			else return 0x0;

			if (selectedCanId.GetType() == typeof(uint))
				return Convert.ToUInt32(selectedCanId);
			return Convert.ToUInt32(selectedCanId.ToString(), 16);
		}

		/// <summary>
		/// The class constraint makes default(T) null, and the as cast also gives null when the
		/// stored value has another type.
		/// </summary>
		public static T ReadPropertyFromFB<T>(string key, SelraTorFunctionBlock block) where T : class
		{
			if (block.WizardProperties.ContainsKey(key))
				return block.GetWizardProperty(key) as T;
			return default(T);
		}

		public static T ReadPropertyFromClient<T>(string key, SelraTorClient client) where T : class
		{
			if (client == null) return default(T);
			if (client.WizardProperties.ContainsKey(key))
				return client.GetWizardProperty(key) as T;
			return default(T);
		}

		public static T ReadPropertyFromConfig<T>(string key, SelraTorElements elements) where T : class
		{
			// Also guards a config whose property store is null.
			if (elements == null || elements.WizardProperties == null)
				return default(T);
			if (elements.WizardProperties.ContainsKey(key))
				return elements.GetWizardProperty(key) as T;
			return default(T);
		}

		public static bool MovePropertyFromConfigToClient(string key, SelraTorElements elements, SelraTorClient client)
		{
			// Wraps the single client in a list so both overloads share one move logic.
			if (elements == null
				|| elements.WizardProperties == null
				|| client == null
				|| client.WizardProperties == null)
				return false;
			var lstOfClients = new List<SelraTorClient>();
			lstOfClients.Add(client);
			return MovePropertyFromConfigToClient(key, elements, lstOfClients);
		}

		/// <summary>
		/// Returns true when at least one client received the value. The key is deleted from the
		/// config even when no client took it.
		/// </summary>
		public static bool MovePropertyFromConfigToClient(string key, SelraTorElements elements,
			List<SelraTorClient> clients)
		{
			var retVal = false;
			if (elements == null
				|| elements.WizardProperties == null
				|| clients == null
				|| !clients.Any())
				return retVal;

			foreach (var client in clients)
			{
				// Clients whose property store is null are skipped.
				if (client.WizardProperties != null && elements.WizardProperties.ContainsKey(key))
				{
					client.SetWizardProperty(key, elements.GetWizardProperty(key));
					retVal = true;
				}
			}

			//Remove from config
			elements.DeleteWizardProperty(key);

			return retVal;
		}

		/// <summary>
		/// Pairs each signal with the first unused block whose stored CANSignal equals it; signals
		/// without a block get null. Matched blocks are removed from the caller's list, so each
		/// block serves one signal and a repeated signal takes the next match.
		/// </summary>
		public static IEnumerable<KeyValuePair<CANSignal, SelraTorFunctionBlock>> GetFunctionBlocksForSignals(
			List<CANSignal> signals, List<SelraTorFunctionBlock> blocks)
		{
			//Check if these are 'old' CAN FBs. Migration to 'new' CAN FB introduced includes on migration new parameters containing the coresponding SigName.
			//If so signals will not contain 'datamodel' parameters as well - so the block assignment fails - trigger the migration and try again.
			try
			{
				// Migration runs first because unmigrated blocks have no CANSignal and would never
				// match.
				MigrateOldCanBlocks(blocks);
			}
			catch (Exception e)
			{
				// A failed migration is only reported, with the stack trace as message text, and
				// matching then continues with whatever blocks were migrated.
				CustomMessageBox.Show(
					WindowType.Ok,
					HeaderImage.Warning,
					"Unable to perform required migration",
					e.StackTrace,
					true,
					true);
			}

			var result = new List<KeyValuePair<CANSignal, SelraTorFunctionBlock>>();
			foreach (var sig in signals)
			{
				var fb = blocks.FirstOrDefault(x =>
					sig.Equals(ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, x))
				);
				if (fb != null) blocks.Remove(fb);
				result.Add(new KeyValuePair<CANSignal, SelraTorFunctionBlock>(sig, fb));
			}

			return result;
		}

		/// <summary>
		/// Like GetFunctionBlocksForSignals, but a block must also match the interface in Item2 and
		/// the selected CAN id in Item3.
		/// </summary>
		public static IEnumerable<KeyValuePair<CANSignal, SelraTorFunctionBlock>> GetFunctionBlocksForSignalsWithIntf(
			List<Tuple<CANSignal, uint, uint>> signals, List<SelraTorFunctionBlock> blocks)
		{
			//Check if these are 'old' CAN FBs. Migration to 'new' CAN FB introduced includes on migration new parameters containing the coresponding SigName.
			try
			{
				MigrateOldCanBlocks(blocks);
			}
			catch (Exception e)
			{
				CustomMessageBox.Show(
					WindowType.Ok,
					HeaderImage.Warning,
					"Unable to perform required migration",
					e.StackTrace,
					true,
					true);
			}

			var result = new List<KeyValuePair<CANSignal, SelraTorFunctionBlock>>();
			foreach (var sig in signals)
			{
				// Example: the tuple (sig, 1, 0x100) matches a block holding sig, CANIF "1" and
				// selected id 256. A missing CANIF string converts to 0.
				var fb = blocks.FirstOrDefault(x =>
					sig.Item1.Equals(ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, x)) &&
					Convert.ToUInt32(ReadPropertyFromFB<string>(CANConfigModel.CANIF, x)) == sig.Item2 &&
					GetSelectedCanId(x) == sig.Item3
				);
				if (fb != null) blocks.Remove(fb);
				result.Add(new KeyValuePair<CANSignal, SelraTorFunctionBlock>(sig.Item1, fb));
			}

			return result;
		}

		/// <summary>
		/// Only blocks lacking a stored CANSignal are touched. The model comes from the block's
		/// client, or from the config if the client has none.
		/// </summary>
		private static void MigrateOldCanBlocks(List<SelraTorFunctionBlock> blocks)
		{
			foreach (var item in blocks)
			{
				if (ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, item) == null)
				{
					var model = CANConfigModel.Load(item.Client) ?? CANConfigModel.Load(item.Elements);
					
					// The catalogue namespace decides the migration, and blocks in neither CAN
					// namespace stay unmigrated.
					if (item.Catalogue.Namespace.Contains("CAN.Output"))
						CANConfigModel.DoCANOUTBlockMigration(item, model, item.Elements);
					else if(item.Catalogue.Namespace.Contains("CAN.Input"))
						CANConfigModel.DoCANINBlockMigration(item, model, item.Elements);
				}
			}
		}

		/// <summary>
		/// The reverse mapping: each block is paired with the first matching signal tuple, or null.
		/// Nothing is removed and no migration runs, so one signal may map to several blocks.
		/// Select is deferred, so matching reruns on every enumeration.
		/// </summary>
		public static IEnumerable<KeyValuePair<SelraTorFunctionBlock, CANSignal>> GetSignalsForFunctionBlocks(
			List<Tuple<CANSignal, uint, uint>> signals, List<SelraTorFunctionBlock> blocks)
		{
			return blocks.Select(x =>
				new KeyValuePair<SelraTorFunctionBlock, CANSignal>(
					x,
					signals.FirstOrDefault(y =>
						(ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, x) != null)
						&& (
						ReadPropertyFromFB<CANSignal>(CANSIGNALKEY, x).Equals(y.Item1) &&
						Convert.ToUInt32(ReadPropertyFromFB<string>(CANConfigModel.CANIF, x)) == y.Item2 &&
						GetSelectedCanId(x) == y.Item3
						)
					)?.Item1)
			);
		}

		/// <summary>
		/// Returns null when the dictionary is absent and createIfNotExisting is false. Otherwise a
		/// new empty dictionary is stored in the config at once.
		/// </summary>
		public static Dictionary<string, DBCFile> LoadDBCData(SelraTorElements elements, bool createIfNotExisting)
		{
			var dbcData = ReadPropertyFromConfig<Dictionary<string, DBCFile>>(DBCData_Name, elements);
			if (createIfNotExisting && dbcData == null)
			{
				dbcData = new Dictionary<string, DBCFile>();
				WritePropertyToConfig(DBCData_Name, dbcData, elements);
			}

			return dbcData;
		}

		/// <summary>
		/// Drops DBC entries that no CAN block names, and writes the dictionary back only when
		/// something was removed.
		/// </summary>
		public static void CleanupDBCData(SelraTorElements elements)
		{
			var dbcData = ReadPropertyFromConfig<Dictionary<string, DBCFile>>(DBCData_Name, elements);
			if (dbcData == null) return;

			var blocks = GetListOfCANBlocks(elements);
			var usedDbcList = new List<string>();

			foreach (var block in blocks)
			{
				// Blocks without a DBC name add null to the used list, which matches no dictionary
				// key.
				var dbc = ReadPropertyFromFB<string>(DBCFile_Name, block);
				if (!usedDbcList.Contains(dbc)) usedDbcList.Add(dbc);
			}

			var unusedDbcEntries = dbcData.Keys.Except(usedDbcList).ToList();
			if (unusedDbcEntries.Count > 0)
			{
				foreach (var item in unusedDbcEntries)
					dbcData.Remove(item);

				WritePropertyToConfig(DBCData_Name, dbcData, elements);
			}
		}

		/// <summary>
		/// If parsing yields no signals, it returns null and stores nothing. Otherwise the entry
		/// for dbcFileName is replaced and both the config and the block are updated.
		/// </summary>
		public static DBCFile LoadDBCFile(string pathToDbc, string dbcFileName, string dbcFilePath,
			SelraTorFunctionBlock block, SelraTorElements elements,
			out int messagesParsed, out int channelsParsed, out int channelsSkipped)
		{
			var dbc = DBCFile.parse(pathToDbc, out messagesParsed, out channelsParsed, out channelsSkipped);
			if (dbc.Signals.Count == 0) return null;

			var dbcData = LoadDBCData(elements, true);
			// The indexer replaces an existing entry with the same file name instead of throwing.
			dbcData[dbcFileName] = dbc;

			WritePropertyToConfig(DBCData_Name, dbcData, elements);
			WritePropertyToConfig(DBCFilePath_Name, dbcFilePath, elements);
			WritePropertyToFB(DBCFile_Name, dbcFileName, block);
			return dbc;
		}

		/// <summary>
		/// Same bookkeeping as LoadDBCFile for a file that is already parsed.
		/// </summary>
		public static void PasteDBCFile(DBCFile file, string dbcFileName, string dbcFilePath, SelraTorFunctionBlock block,
			SelraTorElements elements)
		{
			var dbcData = LoadDBCData(elements, true);
			dbcData[dbcFileName] = file;

			WritePropertyToConfig(DBCData_Name, dbcData, elements);
			WritePropertyToConfig(DBCFilePath_Name, dbcFilePath, elements);
			WritePropertyToFB(DBCFile_Name, dbcFileName, block);
		}
		
		public static bool LoadPSTData(string pathToPst, SelraTorClient client)
		{
			using (var pst = new PSTFile(pathToPst))
			{
				// The path is written before anything is read, so it stays set on the client even
				// when a later step returns false.
				WritePropertyToClient(PSTFilePath_Name, pathToPst, client);
				
				var devDesc = pst.ReadDeviceDescription();
				if (devDesc == null) return false;
				WritePropertyToClient(DeviceDescription_Name, devDesc, client);

				var faultMemory = pst.ReadFaultMemoryDescription();
				if (faultMemory == null) return false;
				WritePropertyToClient(FaultMemoryDescription_Name, faultMemory, client);

				//Create prg template
				var prgTemplate = CreatePRGTemplate(pathToPst);
				// CreatePRGTemplate opens the PST again by path while it is still open here.
				if (prgTemplate == null) return false;
				WritePropertyToClient(PRGTemplatePropertyName, prgTemplate, client);

				return true;
			}
		}

		/// <summary>
		/// LEGACY: used to load the data model if config was created with PBX Suite 1.1.0 or below.
		/// </summary>
		[Obsolete("Used to load the data model if config was created with PBX Suite 1.1.0 or below.")]
		public static CANConfigModel LoadLegacyModel(SelraTorElements elements)
		{
			// Both public overloads return the first old model found on any CAN block, or null.
			return LoadLegacyModel(GetListOfCANBlocks(elements));
		}
		
		/// <summary>
		/// LEGACY: used to load the data model if config was created with PBX Suite 1.1.0 or below.
		/// </summary>
		[Obsolete("Used to load the data model if config was created with PBX Suite 1.1.0 or below.")]
		public static CANConfigModel LoadLegacyModel(SelraTorClient client)
		{
			return LoadLegacyModel(GetListOfCANBlocks(client));
		}
		
		/// <summary>
		/// LEGACY: used to load the data model if config was created with PBX Suite 1.1.0 or below.
		/// </summary>
		private static CANConfigModel LoadLegacyModel(List<SelraTorFunctionBlock> listOfFBs)
		{
			CANConfigModel model = null;
			foreach (var item in listOfFBs)
			{
				// Blocks are scanned in list order, and the first one holding a model of this type
				// wins.
				model = ReadPropertyFromFB<CANConfigModel>(CanConfigModel_Name, item);
				if (model != null) return model;
			}

			return null;
		}

		/// <summary>
		/// LEGACY: used to import data if config was created with PBX Suite 1.1.0 or below.
		/// </summary>
		[Obsolete("LoadLegacyData is used to import data if config was created with PBX Suite 1.1.0 or below.")]
		public static void LoadLegacyData(SelraTorElements elements)
		{
			// Migrates old block-level data into the current layout. The model is copied to each
			// client and the config, and the PST path is written to the config and loaded into the
			// first client. DBC files are reloaded per block, and the old block keys are then
			// cleared.
			var listOfFBs = GetListOfCANBlocks(elements);
			var model = LoadLegacyModel(listOfFBs);

			//save legacy model to clients and config
			if (model != null)
			{
				// Each target gets its own Clone, so clients and config do not share one model
				// instance.
				foreach(var client in elements.ElementClients)
					model.Clone().Save(client);
				model.Clone().Save(elements);
			}

			//Get path to PST file from FBs
			string pathToPst = null;
			foreach (var item in listOfFBs)
			{
				// The first block with an old PST path decides the path for the whole config.
				pathToPst = ReadPropertyFromFB<string>("CanWizard$PSTPath", item);
				if (pathToPst != null) break;
			}

			//Write legacy path to config & load PST data to clients if present
			if (pathToPst != null)
			{
				WritePropertyToConfig(PSTFilePath_Name, pathToPst, elements);
				// With no clients, FirstOrDefault gives null, and LoadPSTData then writes nothing
				// to a client.
				if (File.Exists(pathToPst))
					LoadPSTData(pathToPst, elements.ElementClients.FirstOrDefault());
			}

			//Iterate through the legacy CAN FBs an set the DBC
			foreach (var item in listOfFBs)
			{
				// The file name is taken from the stored full path and the folder from a separate
				// old key, and both must be present.
				string dbcFileName = Path.GetFileName(ReadPropertyFromFB<string>("CanWizard$DBCPath", item));
				string dbcFilePath = ReadPropertyFromFB<string>("CanWizard$DBCDir", item);

				if (dbcFileName != null && dbcFilePath != null)
				{
					int messagesParsed;
					int channelsParsed;
					int channelsSkipped;
					// A DBC with no signals returns null here and leaves the block without a DBC
					// name, and the parse counts are discarded.
					LoadDBCFile(Path.Combine(dbcFilePath, dbcFileName), dbcFileName, dbcFilePath, item, elements,
						out messagesParsed, out channelsParsed, out channelsSkipped);
				}
			}

			//Cleanup unused Legacy FB properties
			foreach (var item in listOfFBs)
			{
				// The keys are set to null rather than deleted, so reads return null and a second
				// run finds no old model or paths.
				WritePropertyToFB(CanConfigModel_Name, null, item);
				WritePropertyToFB("CanWizard$PSTPath", null, item);
				WritePropertyToFB("CanWizard$DBCPath", null, item);
				WritePropertyToFB("CanWizard$DBCDir", null, item);
			}
		}
	}
}
