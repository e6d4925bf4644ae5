/*
 * Turns binary template files into per-client PRG packages and copies them next to a configuration
 * file. For each template, ExportTemplates writes the bytes to a temporary folder, opens the
 * result as a PSTFile, and fills in two inner files. The entries file gets IP and PID
 * substitutions. The A2L-style template gets function-block definitions, connector measurements
 * and export names. Connector names are made identifier-safe, shortened to 32 characters and
 * numbered when they collide, and the renames go back to the caller. CurrentElements is static
 * state that ExportTemplates sets before PSTFileAddFunctionBlock reads it, so exports must not run
 * concurrently.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

/// <summary>
/// Helper class for PrgWizard.
/// Creates PST filecontent
/// </summary>
internal static class PstExporter
{

    /// <summary>
    /// Appended to each formatted template name, and stripped again from the PST file name in
    /// UpdateExportFileName.
    /// </summary>
    private const string _extensionPRG = ".PRG";
    /// <summary>
    /// Set at the start of every ExportTemplates call and read later by PSTFileAddFunctionBlock. It
    /// is null until the first export, and in that case no function blocks are written.
    /// </summary>
    public static SelraTorElements CurrentElements;

    #region

    /// <summary>
    /// A template whose name ends with this suffix is treated as merged, and that flag is passed on
    /// to MeasurementDefinition.WriteDefinition.
    /// </summary>
    private const string _MERGED = "_MO";

    /// <summary>
    /// Each key is used as a regex fragment when scanning the A2L text for "(key,value)" pairs.
    /// Each value is the catalogue name under which the captured value is stored, and the same
    /// three values select the SwitchCase catalogues.
    /// </summary>
    public static Dictionary<string, string> AddressNames = new Dictionary<string, string>()
                                       {
                                          { ResourceStrings._settingsPstPeriod, ResourceStrings.Nv_B } ,
                                          { ResourceStrings._settingsPstEvent, ResourceStrings.Nv_F },
                                          { ResourceStrings._settingsPstInitialize, ResourceStrings.Nv_I },
                                       };

    /// <summary>
    /// Characters allowed after the first position of a corrected name: ASCII letters, underscore
    /// and digits. The first-position set below has no digits.
    /// </summary>
    private readonly static List<Char> _namingShort = new List<char>();
    private readonly static List<Char> _namingFirst = new List<char>();

    /// <summary>
    /// Fills both lookup sets once per process. The constant _underscore can be used here even
    /// though it is declared further down, because consts are compile-time values.
    /// </summary>
    static PstExporter()
    {
        for (int a = (byte)'A'; a <= 'Z'; a++)
        {
            _namingShort.Add((char)a);
            _namingFirst.Add((char)a);
        }
        for (int a = 'a'; a <= 'z'; a++)
        {
            _namingShort.Add((char)a);
            _namingFirst.Add((char)a);
        }

        _namingFirst.Add(_underscore[0]);
        _namingShort.AddRange("_".ToArray());

        // Digits go only into _namingShort, so CorrectName prefixes an underscore to names that
        // start with a digit.
        for (int a = '0'; a <= '9'; a++)
        {
            _namingShort.Add((char)a);
        }
    }


    #endregion

    private const string _underscore = "_";
    /// <summary>
    /// Name limit used by CorrectName and by the duplicate numbering, which shortens names so that
    /// the numeric suffix still fits within 32 characters.
    /// </summary>
    private const int _maxConnectorNameLength = 32;

    #region Function

    /// <summary>
    /// Creates the PST file export for PBX import.
    /// </summary>
    public static void ExportTemplates(Dictionary<string, byte[]> templateDataList, SelraTorElements Elements, SelraTorClient client, string configPath, bool xcpEnable, bool connectorEnable, out IEnumerable<RenameRecord> changedNames)
    {
        // Published before any template is processed because PSTFileAddFunctionBlock reads the
        // elements from this static field rather than from a parameter.
        CurrentElements = Elements;

        // Only client ids 1 and 2 get past this check. Id 0, a negative id or 3 throws before any
        // file is written.
        if (client.Id < 1 || client.Id > 2)
        {
            throw new ArgumentOutOfRangeException("Id", "ClientId must be >= 1");
        }

        // One randomly named temp folder is shared by all templates of this call. The finally
        // block deletes it even when a template fails.
        var tmpFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Each template overwrites changedNames through PSTFileAddFunctionBlocks, so the caller
        // receives the renames produced for the last template.
        changedNames = new List<RenameRecord>();

        try
        {
            // edit all templates
            foreach (string templateName in templateDataList.Keys.ToList())
            {
                Directory.CreateDirectory(tmpFolderPath);

                string configFileName = Path.GetFileNameWithoutExtension(configPath);
                // First throws if PBXInformation.Infos has no entry for the client id.
                PBXInformation macroInfo = PBXInformation.Infos.Where(w => w.ClientId == client.Id).First();

                // The template name is used as a format string: {0} becomes the configuration file
                // name and {1} the alphanumeric client id, followed by ".PRG".
                string pstPath = Path.Combine(tmpFolderPath, string.Format(templateName, configFileName, macroInfo.ClientIdAlphaNumeric) + _extensionPRG);
                File.WriteAllBytes(pstPath, templateDataList[templateName]);

                // The entries are updated before the function blocks are added. Disposing the
                // PSTFile before File.Copy lets the package be copied once it has been written and
                // released.
                using (PSTFile pstFile = new PSTFile(pstPath))
                {
                    // replace entries
                    PSTFileUpdateEntries(pstFile, macroInfo);

                    // create function file
                    PSTFileAddFunctionBlocks(pstFile, macroInfo, configFileName, client, xcpEnable, connectorEnable, templateName, out changedNames);
                }


                // copy file to target directory
                string copyPSTFilePath = Path.Combine(Path.GetDirectoryName(configPath), Path.GetFileName(pstPath));
                // The target is the folder of configPath, and an existing file of the same name is
                // overwritten.
                File.Copy(pstPath, copyPSTFilePath, true);
            }
        }
        finally
        {
            // clean temp directory
            if (Directory.Exists(tmpFolderPath))
            {
                Directory.Delete(tmpFolderPath, true);
            }
        }
    }

    /// <summary>
    /// Updates the entries file
    /// </summary>
    private static void PSTFileUpdateEntries(PSTFile pstFile, PBXInformation PBXInfo)
    {
        // Reads, substitutes and writes back the entries file in the package's default encoding,
        // so only the $IP$ and $PID$ tokens change.
        string entryFile = pstFile.ReadFile(ResourceStrings.Path_Entries, PSTFile.DefaultEncoding);

        entryFile = _PSTUpdateEntriesPyContent(entryFile, PBXInfo);

        pstFile.WriteFile(ResourceStrings.Path_Entries, entryFile, PSTFile.DefaultEncoding);
    }

    /// <summary>
    /// Updates the A2L template file and renames it
    /// </summary>
    private static void PSTFileAddFunctionBlocks(PSTFile pstFile, PBXInformation PBXInfo, string configName, SelraTorClient client, bool xcpEnable, bool connectorEnable, string templateName, out IEnumerable<RenameRecord> changedNames)
    {
        try
        {
            // The inner path of the A2L template is derived from the template name.
            string filePath = SaveLoadHelper.GetA2LTemplateRelPath(templateName);
            string a2lFile = pstFile.ReadFile(filePath, PSTFile.DefaultEncoding);

            // configure connectors
            string addFuncPath = string.Empty;
            string measurements;

            // Compared case-sensitively with the "_MO" suffix.
            bool merged = templateName.EndsWith(_MERGED);
            // When XCP is off, addFuncPath stays empty, so the CHANGE_AXIS_ADD_FUNC placeholder is
            // replaced with nothing.
            if (xcpEnable)
            {
                // add func content
                addFuncPath = PSTFileAddFunctionContent(a2lFile, client, PBXInfo, merged);
            }

            // When connectors are off, no renames are reported and the CHANGE_AXIS_RESCALE
            // placeholder is replaced with an empty string.
            if (connectorEnable)
            {
                measurements = GetMacroCSR(client, PBXInfo, out changedNames);
            }
            else
            {
                changedNames = null;
                measurements = string.Empty;
            }

            // Export names are filled in first, then the two generated blocks, then the $IP$/$PID$
            // tokens. Token substitution therefore also covers any tokens inside the generated
            // text.
            a2lFile = UpdateExportFileName(a2lFile, configName, PBXInfo, client);
            a2lFile = a2lFile.Replace(ResourceStrings.CHANGE_AXIS_RESCALE, measurements);
            a2lFile = a2lFile.Replace(ResourceStrings.CHANGE_AXIS_ADD_FUNC, addFuncPath);

            // file name
            string powertrainDesignName = string.Format(@"10_2_003_PWT_{0}_{1}.func", configName, PBXInfo.ClientIdAlphaNumeric);
            // For example, config "Plant" with client id "A1" gives the inner file name
            // 10_2_003_PWT_Plant_A1.func, used by the rename below.
            a2lFile = _PSTUpdateEntriesPyContent(a2lFile, PBXInfo);

            // write file
            pstFile.WriteFile(filePath, a2lFile, PSTFile.DefaultEncoding);

            // rename file
            pstFile.RenameFile(filePath, filePath.Replace(SaveLoadHelper.FormatExportA2LFilePath, powertrainDesignName));
        }
        catch (Exception ex)
        {
            // Errors are shown to the user and then rethrown, so the partly updated file is not
            // copied to the target.
            changedNames = null;
            CustomMessageBox.Show(WindowType.Error, HeaderImage.Exclamation, ex.Message, ex.StackTrace, true, true);
            throw;
        }
    }

    /// <summary>
    /// Wraps the XCP function-block definitions in blank lines, a FUNCTION_HEADER line and the
    /// version-id setting. The whole string replaces CHANGE_AXIS_ADD_FUNC in the A2L text.
    /// </summary>
    private static string PSTFileAddFunctionContent(string a2lFile, SelraTorClient client, PBXInformation PBXInfo, bool merged)
    {
        StringBuilder function = new StringBuilder();

        function.AppendLine();
        function.Append(System.Environment.NewLine);

        // header
        function.Append("FUNCTION_HEADER");
        function.Append(System.Environment.NewLine);
        function.AppendLine();

        // content
        function.Append(ResourceStrings.FUNC_Setting_versionID);
        function.AppendLine();
        function.Append(System.Environment.NewLine);

        PSTFileAddFunctionBlock(PBXInfo, function, a2lFile, client, merged);

        // end content
        function.AppendLine();
        function.Append(System.Environment.NewLine);

        return function.ToString();
    }

    /// <summary>
    /// Scans the template for "(key,value)" pairs and stores the first value found for each key
    /// under its catalogue name. For example, "(K,0x40)" stores "0x40". The lazy (.+?) stops at the
    /// first closing parenthesis. Keys that are not found leave the dictionary unchanged, and
    /// existing entries are overwritten.
    /// </summary>
    private static void _PSTUpdateSettingDataTable(string prg_setting, Dictionary<string, string> addrGroupValue)
    {
        foreach (var addrId in AddressNames.Keys.ToList())
        {
            string regexExpression = @"\(" + addrId + @",(.+?)\)";

            Match m = Regex.Match(prg_setting, regexExpression, RegexOptions.Multiline);

            if (m.Success)
            {
                if (m.Groups.Count > 0)
                {
                    if (addrGroupValue.ContainsKey(AddressNames[addrId]))
                    {
                        addrGroupValue[AddressNames[addrId]] = m.Groups[1].Value;
                    }
                    else
                    {
                        addrGroupValue.Add(AddressNames[addrId], m.Groups[1].Value);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes one measurement definition per function block that belongs to the client, sits in an
    /// Nv_I/Nv_F/Nv_B SwitchCase catalogue and has XCP access enabled. Limits and the instance
    /// number come from the block's setting table.
    /// </summary>
    private static void PSTFileAddFunctionBlock(PBXInformation PBXinfo, StringBuilder function, string a2lFile, SelraTorClient client, bool merged)
    {
        try
        {
            List<SelraTorFunctionBlockCatalogue> catalogues = null;
            Dictionary<string, string> addrGroupValue = new Dictionary<string, string>();

            // Address values are collected from the A2L text before the early returns, but they
            // are only used when definitions are written.
            _PSTUpdateSettingDataTable(a2lFile, addrGroupValue);

            if (CurrentElements == null)
            {
                return;
            }

            // A catalogue is kept only if its name is one of the three AddressNames values and its
            // namespace begins with "SwitchCase".
            catalogues = CurrentElements.ElementFunctionBlockCatalogues.ToList()
                .FindAll(x => (x.Name.Equals(ResourceStrings.Nv_I) || x.Name.Equals(ResourceStrings.Nv_F) || x.Name.Equals(ResourceStrings.Nv_B)) && x.Namespace.StartsWith("SwitchCase"));

            if (catalogues.Count == 0)
            {
                return;
            }

            List<SelraTorFunctionBlock> functionBlocks = null;

            foreach (SelraTorFunctionBlockCatalogue cat in catalogues)
            {
                if (functionBlocks == null)
                {
                    // The blocks of all matching catalogues are gathered into one list, one
                    // catalogue at a time.
                    functionBlocks = CurrentElements.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cat }).ToList();
                }
                else
                {
                    functionBlocks.AddRange(CurrentElements.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cat }));
                }
            }

            if (functionBlocks == null)
            {
                return;
            }

            // The cast to object makes this a reference comparison, so only blocks attached to
            // this exact client instance are written.
            foreach (SelraTorFunctionBlock functionBlock in functionBlocks.Where(x => (object)x.Client == client))
            {
                // Stays -1 when the block has no entry-name setting.
                int connectorInstanceNumber = -1;
                bool minLimitEnable = false;
                bool maxLimitEnable = false;
                string minLimit = string.Empty;
                string maxLimit = string.Empty;
                string catergoryName = functionBlock.Catalogue.Name;
                string functionBlockname = ((DesignBlock)functionBlock).Name;
                bool xcpAccess = false;

                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(functionBlock))
                {
                    foreach (DataRow setting in settings.Rows)
                    {
                        if (string.Compare((string)setting[ResourceStrings.Setting_Name], ResourceStrings._settingsEntryName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            connectorInstanceNumber = System.Convert.ToInt32(setting[ResourceStrings.Setting_Value]);
                        }
                        else if (string.Compare((string)setting[ResourceStrings.Setting_Name], ResourceStrings._settingMinLimit, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            double valDouble;
                            // The limit is parsed in the user's culture and written in invariant
                            // form. For example, "1,5" under a German culture becomes "1.5". A
                            // value that does not parse is skipped, and the limit stays empty.
                            if (!double.TryParse(setting[ResourceStrings.Setting_Value].ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out valDouble))
                                continue;

                            minLimit = valDouble.ToString(CultureInfo.InvariantCulture);
                        }
                        else if (string.Compare((string)setting[ResourceStrings.Setting_Name], ResourceStrings._settingMaxLimit, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            double valDouble;
                            if (!double.TryParse(setting[ResourceStrings.Setting_Value].ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out valDouble))
                                continue;

                            maxLimit = valDouble.ToString(CultureInfo.InvariantCulture);
                        }
                        else if (string.Compare((string)setting[ResourceStrings.Setting_Name], ResourceStrings._settingMinLimitEnable, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            minLimitEnable = System.Convert.ToBoolean(setting[ResourceStrings.Setting_XCP_Access].ToString());
                        }
                        else if (string.Compare((string)setting[ResourceStrings.Setting_Name], ResourceStrings._settingMaxLimitEnable, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            maxLimitEnable = System.Convert.ToBoolean(setting[ResourceStrings.Setting_XCP_Access].ToString());
                        }
                        else if (string.Compare((string)setting[ResourceStrings.Setting_Name], ResourceStrings._settingXcp_Access, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            xcpAccess = System.Convert.ToBoolean(setting[ResourceStrings.Setting_Value].ToString());
                        }
                    }
                }

                // Blocks without XCP access produce no definition, whatever their limits are.
                if (!xcpAccess)
                {
                    continue;
                }

                bool nameChanged;
                // The corrected name is used for the measurement, and the original name is passed
                // along with it.
                string correctedName = CorrectName(functionBlockname, out nameChanged);
                MeasurementDefinition definition = new MeasurementDefinition(PBXinfo, connectorInstanceNumber, catergoryName, functionBlockname, correctedName);

                // A limit is applied only when its enable flag is true. An enabled limit that did
                // not parse is passed on as an empty string.
                if (maxLimitEnable)
                {
                    definition.SetMaximum(maxLimit);
                }

                if (minLimitEnable)
                {
                    definition.SetMinimum(minLimit);
                }

                definition.WriteDefinition(function, addrGroupValue, merged);
            }
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show(ex.Message);
            System.Windows.Forms.MessageBox.Show(ex.StackTrace);
            throw ex;
        }
    }

    /// <summary>
    /// Gets the specific measurement text splitted per connector
    /// </summary>
    /// <param name="client">The client whose connectors are exported</param>
    /// <param name="PBXinfo">PBXInformation of the client</param>
    /// <param name="changedNames">The connector names that had to be changed</param>
    /// <returns>Specific measurement text splitted per connector</returns>
    private static string GetMacroCSR(SelraTorClient client, PBXInformation PBXinfo, out IEnumerable<RenameRecord> changedNames)
    {
        // Builds the MEASUREMENTS_BEGIN/END block for all logged connectors of the client, renames
        // them so they are valid, unique names of at most 32 characters, and reports the renamed
        // ones.
        string measurements = string.Empty;
        measurements += System.Environment.NewLine;
        measurements = string.Concat(measurements, "MEASUREMENTS_BEGIN", System.Environment.NewLine);

        Dictionary<SelraTorConnector, RenameRecord> connectors = new Dictionary<SelraTorConnector, RenameRecord>();

        foreach (SelraTorFunctionBlock functionBlock in client.FunctionBlocks)
        {
            // Inputs and outputs of each of the client's function blocks are handled alike.
            foreach (SelraTorConnector connector in ((DesignBlock)functionBlock).ConnectorInputs.Concat<SelraTorConnector>(((DesignBlock)functionBlock).ConnectorOutputs))
            {
                // Connectors used for block configuration and connectors without event logging are
                // left out.
                if (connector.IsFbConfig || !connector.EventEnabled)
                {
                    continue;
                }

                // A connector is exported only if at least one of its logging settings, cycle or
                // change, is non-zero.
                if (connector.DataLogCycle == 0 && connector.DataLogChange == 0)
                {
                    continue;
                }

                string oldName = GetConnectorName(connector);
                bool nameChanged;
                string newName = CorrectName(oldName, out nameChanged);
                // Each connector records its raw name ("Block_Catalogue") together with its
                // corrected name. Later steps change only NewName on these shared records.
                connectors.Add(connector, new RenameRecord(oldName, newName));
            }
        }

        // Repeats until one pass truncates nothing, because truncating names can merge them into a
        // larger group that needs more suffix digits.
        while (MacroCheckDifferentName(connectors.Select(x => x.Value)))
        {
        }

        // Runs after all truncation, so appending the number keeps every name within 32
        // characters.
        MacroCorrectDuplicates(connectors.Select(x => x.Value));
        // This query is deferred. It reads the records after numbering, so names that were only
        // given a suffix are included.
        changedNames = connectors.Values.Where(x => x.NamesDifferent);

        bool needsCompuMethod = false;

        foreach (KeyValuePair<SelraTorConnector, RenameRecord> entry in connectors)
        {
            bool entryNeedsCompuMethod;
            string measurement = GetMeasurement(entry.Key, entry.Value, PBXinfo, out entryNeedsCompuMethod);

            if (measurement != null)
            {
                measurements += measurement;
                // The compu-method block is appended once, after all measurements, if any Double
                // or Long connector was written.
                needsCompuMethod |= entryNeedsCompuMethod;
            }
        }

        if (needsCompuMethod)
        {
            measurements += ResourceStrings.COMPU_METHOD_no_compu_method_selrator;
        }

        measurements += System.Environment.NewLine;
        measurements = string.Concat(measurements, "MEASUREMENTS_END", System.Environment.NewLine);
        measurements += System.Environment.NewLine;

        return measurements;
    }

    /// <summary>
    /// Chooses a template by data type and fills in the name, description, address and format.
    /// Double and Long also require the shared compu method. Any other type returns null, and the
    /// caller skips it.
    /// </summary>
    private static string GetMeasurement(SelraTorConnector connector, RenameRecord record, PBXInformation PBXinfo, out bool needsCompuMethod)
    {
        string measurement = null;
        string format = null;
        needsCompuMethod = false;

        switch (connector.Catalogue.DataType)
        {
            case SelraTorDataType.Boolean:
                measurement = ResourceStrings.MEASUREMENT_Template_Boolean;
                break;
            case SelraTorDataType.Double:
                measurement = ResourceStrings.MEASUREMENT_Template_Double;
                needsCompuMethod = true;
                // An empty connector format falls back to the type's default format.
                format = string.IsNullOrEmpty(connector.Format) ? ResourceStrings.MEASUREMENT_Double_DefaultFormat : connector.Format;
                break;
            case SelraTorDataType.Long:
                measurement = ResourceStrings.MEASUREMENT_Template_Long;
                needsCompuMethod = true;
                format = string.IsNullOrEmpty(connector.Format) ? ResourceStrings.MEASUREMENT_Long_DefaultFormat : connector.Format;
                break;
            default:
                return null;
        }

        // The description keeps the uncorrected name, so the original connector is still
        // recognisable after renaming.
        string description = record.OldName;
        if (!string.IsNullOrEmpty(connector.Description))
        {
            description = description + " - " + connector.Description;
        }

        measurement = measurement.Replace(ResourceStrings.MeasurementNameIdentifier, record.NewName);
        measurement = measurement.Replace(ResourceStrings.MeasurementDescriptionIdentifier, description);
        // The address is built from the low byte of the PBX PID and the connector's simple id.
        measurement = measurement.Replace(ResourceStrings.MeasurementAddressIdentifier, FormatAddress(GetMeasurementAddress(connector, (byte)PBXinfo.PID)));

        // Boolean templates have no format, so their format placeholder is left untouched.
        if (format != null)
        {
            measurement = measurement.Replace(ResourceStrings.MeasurementFormatIdentifier, format);
        }

        return measurement;
    }

    /// <summary>
    /// Produces "BlockName_CatalogueName", the raw name before correction.
    /// </summary>
    private static string GetConnectorName(SelraTorConnector connector)
    {
        return ((DesignBlock)connector.FunctionBlock).Name + "_" + connector.Catalogue.Name;
    }

    /// <summary>
    /// Makes an identifier from the name. For example, "3Motor-1 Speed" becomes "_3Motor_1_Speed":
    /// an underscore is prefixed because the name starts with a digit, and each disallowed
    /// character becomes an underscore. The result is cut to 32 characters, and changed reports
    /// whether anything was altered.
    /// </summary>
    private static string CorrectName(string name, out bool changed)
    {
        changed = false;

        // Reading name[0] means an empty name throws here.
        if (!_namingFirst.Contains(name[0]))
        {
            changed = true;
            name = _underscore + name;
        }

        // Only the first 32 characters are checked, because anything after them is removed by the
        // truncation below.
        for (int i = 0; i < Math.Min(name.Length, _maxConnectorNameLength); i++)
        {
            if (!_namingShort.Contains(name[i]))
            {
                changed = true;
                name = StringExtensions.ReplaceRange(name, i, 1, _underscore);
            }
        }

        if (name.Length > _maxConnectorNameLength)
        {
            changed = true;
            return name.Substring(0, _maxConnectorNameLength);
        }

        return name;
    }

    /// <summary>
    /// Packs the PID into the top byte and the connector id into the low 16 bits, with the constant
    /// 0x7D filling bits 16–23.
    /// </summary>
    private static uint GetMeasurementAddress(SelraTorConnector connector, byte pid)
    {
        // Ids above 65535 would not fit in the low 16 bits and are rejected with the connector's
        // name.
        if (connector.IDSimple > 65535)
        {
            throw new ArgumentOutOfRangeException("IDSimple", "Connector id of " + ((DesignBlock)connector.FunctionBlock).Name + "_" + connector.Catalogue.Name + " is out of range");
        }

        // For example, pid 5 and id 0x0123 give 0x057D0123.
        return (uint)pid << 24 | 0x7D0000u | (ushort)connector.IDSimple;
    }

    /// <summary>
    /// Always eight uppercase hex digits, zero-padded, so 0x7D0001 prints as 0x007D0001.
    /// </summary>
    private static string FormatAddress(uint address)
    {
        return "0x" + address.ToString("X8");
    }

    /// <summary>
    /// Plain text substitution used on both the entries file and the A2L text. Every occurrence of
    /// $IP$ and $PID$ is replaced.
    /// </summary>
    private static string _PSTUpdateEntriesPyContent(string entryFile, PBXInformation PBXInfo)
    {
        entryFile = entryFile.Replace("$IP$", PBXInfo.IP.ToString());
        entryFile = entryFile.Replace("$PID$", PBXInfo.PID.ToString());
        return entryFile;
    }

    /// <summary>
    /// Fills the export name from the client's device description. With EPK concatenation enabled,
    /// $EXPORT_NAME$ becomes "config_pst_clientId", trimmed to a maximum length. Otherwise
    /// $CONFIG_NAME$ is filled from FormatExportA2LFilePath. Only one of the two placeholders is
    /// filled per call.
    /// </summary>
    private static string UpdateExportFileName(string a2lFile, string configName, PBXInformation PBXInfo, SelraTorClient client)
    {
        DeviceDescription deviceDescription = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(ResourceStrings.Prop_OID_DASH_DeviceDescription, client);

        // Only the first ECU, export file and EPK entry are consulted.
        if (deviceDescription.ECU[0].Exportfile != null && deviceDescription.ECU[0].Exportfile[0].EPK != null)
        {
            string concat = deviceDescription.ECU[0].Exportfile[0].EPK[0].Concat;
            bool concatEnabled = false;

            // Concat must parse as the boolean true. Empty or non-boolean text selects the
            // $CONFIG_NAME$ path.
            if (!string.IsNullOrEmpty(concat) && bool.TryParse(concat, out concatEnabled) && concatEnabled)
            {
                string lengthText = deviceDescription.ECU[0].Exportfile[0].EPK[0].Length;
                // Used when the EPK gives no length.
                int maxLength = 64;
                if (!string.IsNullOrEmpty(lengthText))
                {
                    maxLength = System.Convert.ToInt32(lengthText);
                }

                string pstFileName = SaveLoadHelper.GetPstFileName(client);
                string pstName = pstFileName;
                if (pstFileName.EndsWith(_extensionPRG))
                {
                    pstName = pstFileName.Substring(0, pstFileName.Length - _extensionPRG.Length);
                }

                // Only the configuration name is shortened. For example, with a limit of 20,
                // config length 10, PST name length 6 and client id length 2, the total is 21, so
                // the configuration name is cut to 9 characters.
                int totalLength = configName.Length + pstName.Length + PBXInfo.ClientIdAlphaNumeric.Length + 3;
                string name = configName;
                if (totalLength > maxLength)
                {
                    name = configName.Substring(0, configName.Length - (totalLength - maxLength));
                }

                return a2lFile.Replace("$EXPORT_NAME$", string.Format("{0}_{1}_{2}", name, pstName, PBXInfo.ClientIdAlphaNumeric));
            }
        }

        return a2lFile.Replace("$CONFIG_NAME$", string.Format(SaveLoadHelper.FormatExportA2LFilePath, configName, PBXInfo.ClientIdAlphaNumeric));
    }

    /// <summary>
    /// For every group of records that share a NewName, shortens the names so that a suffix of as
    /// many digits as the group size still fits within 32 characters. Returns whether any name was
    /// shortened.
    /// </summary>
    private static bool MacroCheckDifferentName(IEnumerable<RenameRecord> changedNames)
    {
        int maxLength, replacementLength;

        IEnumerable<IGrouping<string, RenameRecord>> newNameGroup = changedNames.GroupBy(x => x.NewName);

        bool hasChanged = false;

        foreach (IGrouping<string, RenameRecord> group in newNameGroup)
        {
            // The group size decides how many digits the later suffix needs. For example, 12
            // duplicates need two digits, which leaves 30 characters for the name.
            maxLength = group.Count();

            if (maxLength == 1)
            {
                continue;
            }

            // leave room for the number suffix
            replacementLength = (_maxConnectorNameLength - maxLength.ToString().Length);

            foreach (RenameRecord entry in group)
            {
                if (entry.NewName.Length <= replacementLength)
                    continue;

                entry.NewName = entry.NewName.Substring(0, replacementLength);
                hasChanged = true;
            }
        }

        return hasChanged;
    }

    /// <summary>
    /// Gives each group of identical NewNames a numeric suffix starting at 1, zero-padded to the
    /// digit count of the group size. For example, 12 copies of "Pump" become "Pump01" through
    /// "Pump12". Unique names are left unchanged.
    /// </summary>
    private static void MacroCorrectDuplicates(IEnumerable<RenameRecord> changedNames)
    {
        int currentNumber;
        string numberString;

        IEnumerable<IGrouping<string, RenameRecord>> newNameGroupChanged = changedNames.GroupBy(x => x.NewName);
        foreach (IGrouping<string, RenameRecord> group in newNameGroupChanged)
        {
            currentNumber = group.Count();

            if (currentNumber == 1)
            {
                continue;
            }

            // add padding to be sure all strings have the same length
            numberString = String.Empty.PadRight(currentNumber.ToString().Length, '0');

            int actualNumber = 1;

            foreach (RenameRecord entry in group)
            {
                // The format string is all zeros, such as "00", so every number in a group has the
                // same width.
                entry.NewName += actualNumber++.ToString(numberString);
            }
        }
    }
    #endregion
}
