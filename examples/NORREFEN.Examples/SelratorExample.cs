/*
 * Drives each wizard plug-in the way the structure editor would, against one SelraTorElements
 * built at start-up. Run loads a client from the PST package written by WritePst and adds one
 * block per catalogued Wizards row through AddBlock and SetSettings, keyed by assembly name. It
 * then loads each assembly in turn, passes in the elements, the file name and the selection, and
 * calls New if offered. It shows the dialog under a close timer, validates, and calls Saved with
 * the copy Save reads back. All wizards share the same elements, so what one changes is seen by
 * those after it, and PrintConfiguration reports the state after each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

namespace NORREFEN.Examples
{
    /// <summary>
    /// selrator [seconds]: does the structure editor's part for the wizard plug-ins. It builds a
    /// configuration with one device (client) from a small PST package and some function blocks, loads
    /// each wizard assembly, hands it the configuration, the selected blocks and the file name, shows
    /// it (closing it after the given seconds, if any), then calls ValidateConfig, and New and Saved
    /// where the wizard takes element hooks, and prints what changed.
    /// </summary>
    public static class SelratorExample
    {
        /// <summary>
        /// One row a wizard: its assembly, and the block of its catalogue that it is given (catalogue,
        /// namespace, block name, whether the block's value connector is an input, its settings
        /// "Name|DataType|Value|..."); a row without a catalogue gives the wizard no block.
        /// </summary>
        private static readonly object[][] Wizards =
        {
            new object[] { "NORREFEN.SelraTor.Designer", null, null, null, false, null },
            new object[] { "NORREFEN.SelraTor.Designer.TwoDLookupTable", "TwoDLookupTable", "Function.Map", "Map1", false, "BreakpointsColumnCount|3|0|BreakpointsRowCount|3|0|BreakpointsColumn|4||BreakpointsRow|4||TableData1|4||TableData2|4||TableData3|4||TableData4|4||LookupMethod|3|0" },
            new object[] { "NORREFEN.SelraTor.Designer.CanOut", "CAN_Output", "PBX190.CAN.Output", "CanOut1", true, null },
            new object[] { "NORREFEN.SelraTor.Designer.ProjectSetup", null, null, null, false, null },
            new object[] { "NORREFEN.SelraTor.Designer.PwmOutputChannel", "PwmOutput", "Device.IO", "PwmOutput_OUT 1", true, "Channel|3|0|Mode|3|2|LinkedChannel|3|0|CurrentLimitValue|2|5|CurrentLimitTime|3|100|Frequency|2|50" },
            new object[] { "NORREFEN.SelraTor.Designer.NonVolatileFloat", "NonVolatile_F", "Function.NonVolatile", "NvFloat1", true, "Functionblock_ID|3|0|Default|2|1.5|Non-Volatile Floats|0|True|MinimumEnabled|0|True|MaximumEnabled|0|False|Minimum|2|-10|Maximum|2|100" },
            new object[] { "NORREFEN.SelraTor.Designer.NonVolatileInteger", "NonVolatileI", "Function.NonVolatile", "NvInt1", true, "ECU_NonVolatileI|3|0|NonVolatileItemChannelValue|3|5|NonVolatileItemIndividual|0|False|NonVolatileItemUseFixedLowerBorder|0|True|NonVolatileItemUseFixedUpperBorder|0|True|ChannelFixedLowerBorder|3|0|ChannelFixedUpperBorder|3|10" },
            new object[] { "NORREFEN.SelraTor.Designer.HiPwrHsPbx190", "HiPwrHS", "PBX190.IO.HiPwrHS", "HiPwrHS_HS1", true, "Channel|3|0|LinkedChannel|3|1|CurrentLimitValue|2|20|CurrentLimitTime|2|1.5" },
            new object[] { "NORREFEN.SelraTor.Designer.LinkedSwitchChannel", "HighSideSwitch", "NORREFEN/PBX190/IO", "HighSideSwitch_CH3", true, "SwitchChannel|3|2|LinkedChannel|3|3|CurrentLimitValue|2|10.5|CurrentLimitTime|2|5" },
            new object[] { "NORREFEN.SelraTor.Designer.PassiveNodeChannel", "PowerOutput", "PassiveNode.IO", "PowerOutput1", true, "Channel|3|0|LinkedChannel|3|1|CurrentLimitValue|2|10|CurrentLimitTime|2|2" },
            new object[] { "NORREFEN.SelraTor.Designer.NonVolatileBoolean", "IO_FN", "Function.IO", "NonVolatileB1", true, "Channel|3|-1|NonVolatile_B|0|False|Target|0|False" },
            new object[] { "NORREFEN.SelraTor.Designer.CanInterface", "CAN_Interface", "s557786126.CAN", "CanInterface1", false, null },
            new object[] { "NORREFEN.SelraTor.Designer.CompareToConstant", "CompToConst", "PBX190.Logic", "Compare1", false, "DI|3|3510|AI|2|1.5" },
            new object[] { "NORREFEN.SelraTor.Designer.MuxChannelConstant", "MuxChannelConstant", "PBX190.Logic", "MuxConst1", false, null },
            new object[] { "NORREFEN.SelraTor.Designer.CanLine", "CAN_Line", "t4042403320.CAN", "CanLine1", false, null },
            new object[] { "NORREFEN.SelraTor.Designer.CanIn", "CAN_Input", "PBX190.CAN.Input", "CanIn1", false, null },
            new object[] { "NORREFEN.SelraTor.Designer.IoChannel", "IoChannel", "PBX90.IO", "IoChannel - A1", false, "Channel|3|0" },
            new object[] { "NORREFEN.SelraTor.Designer.HighSideChannel", "HighSide", "PBX90.IO", "HighSide : A", true, "Channel|3|0|CurrentLimitValue|2|10|CurrentLimitTime|2|50" },
            new object[] { "NORREFEN.SelraTor.Designer.CurrentLimitChannel", "PwrOut", "PBX90.IO", "PwrOut X2", true, "Channel|3|1|CurrentLimitValue|2|5|CurrentLimitTime|2|20" },
            new object[] { "NORREFEN.SelraTor.Designer.FunctionBlockChooser", null, null, null, false, null },
            new object[] { "NORREFEN.SelraTor.Designer.OneDLookupTable", "OneDLookupTable", "Function.Curve", "Curve1", false, "Count|3|3|Out|4|0;5;20|P1|4|0;50;100|InputIndex|3|0" },
        };

        /// <summary>
        /// Returns 0 once every row has been tried; a wizard that cannot be loaded or created is
        /// reported and skipped rather than ending the run.
        /// </summary>
        public static int Run(string[] args)
        {
            // With no argument seconds is 0, which leaves the close timer off so each dialog waits
            // for the user; a non-numeric argument makes int.Parse throw.
            int seconds = args.Length > 0 ? int.Parse(args[0]) : 0;
            // Everything is written under one temp folder that is reused across runs;
            // CreateDirectory does nothing if it already exists.
            string dir = Path.Combine(Path.GetTempPath(), "selrator-example");
            Directory.CreateDirectory(dir);
            // The wizards receive this path as their configuration file, Save overwrites it, and
            // PrintConfiguration lists it next to Device.pst.
            string configuration = Path.Combine(dir, "Demo.str");

            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            // The client must be loaded first, because the lines below copy the value it holds
            // under SaveLoadHelper.DeviceDescription_Name into each wizard's key.
            SaveLoadHelper.LoadPSTData(WritePst(dir), client);
            // the CAN out wizard reads the device description under a key its string table hides; its
            // accessor's stand-in names that key "s751385184"
            client.SetWizardProperty("s751385184", client.GetWizardProperty(SaveLoadHelper.DeviceDescription_Name));
            client.SetWizardProperty("t2277706401", client.GetWizardProperty(SaveLoadHelper.DeviceDescription_Name)); // the CAN interface wizard's key
            client.SetWizardProperty("r3168685468", client.GetWizardProperty(SaveLoadHelper.DeviceDescription_Name)); // the CAN line wizard's key
            // This block matches no Wizards row, so it is never handed to a wizard as a selection
            // and simply stays in the configuration. ConnectorOutputs[0] exists because AddBlock
            // with valueIsInput false puts its Value connector there.
            SelraTorFunctionBlock speed = AddBlock(elements, client, "Sensor", "PBX190.IO", "Engine Speed", false);
            speed.ConnectorOutputs[0].EventEnabled = true;
            speed.ConnectorOutputs[0].DataLogCycle = 100;
            // Keyed by assembly name; Dictionary.Add would throw if two rows named the same
            // assembly.
            Dictionary<string, SelraTorFunctionBlock> selected = new Dictionary<string, SelraTorFunctionBlock>();
            // Rows whose catalogue is null get no block, so their wizards later receive an empty
            // selection.
            foreach (object[] row in Wizards.Where(x => x[1] != null))
            {
                SelraTorFunctionBlock block = AddBlock(elements, client, (string)row[1], (string)row[2], (string)row[3], (bool)row[4]);
                // Rows with no settings string, such as CanOut or CanIn, keep the block without a
                // SetSettings call.
                if (row[5] != null)
                {
                    SetSettings(block, (string)row[5]);
                }
                selected.Add((string)row[0], block);
            }

            // Every row is visited here, including those without a block, so wizards such as
            // ProjectSetup still run.
            foreach (string name in Wizards.Select(x => (string)x[0]))
            {
                Console.WriteLine("== " + name);
                Form wizard;
                try
                {
                    // Each assembly is loaded from the application folder as its name plus .dll; a
                    // missing file lands in the catch below.
                    Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll"));
                    // The first type implementing IFunctionBlockCatalogueWizard is created and
                    // cast to Form. First throws if there is none, and Activator wraps a
                    // constructor's exception, which is why the message prefers InnerException.
                    wizard = (Form)Activator.CreateInstance(assembly.GetTypes().First(x => typeof(IFunctionBlockCatalogueWizard).IsAssignableFrom(x)));
                }
                catch (Exception e)
                {
                    Console.WriteLine("not shown: " + (e.InnerException ?? e).Message);
                    continue;
                }
                // Both casts are unchecked, so the type must be a Form that implements both
                // interfaces, or InvalidCastException leaves Run.
                IFunctionBlockCatalogueWizard catalogueWizard = (IFunctionBlockCatalogueWizard)wizard;
                IStructureEditorWizard editorWizard = (IStructureEditorWizard)wizard;
                Console.WriteLine("{0}: {1} (tool bar: {2})", catalogueWizard.Name, catalogueWizard.Description, catalogueWizard.VisibleInToolBar);
                editorWizard.Elements = elements;
                editorWizard.ConfigurationFileName = configuration;
                // Wizards without an entry get an empty list rather than null.
                catalogueWizard.SelectedFunctionBlocks = selected.ContainsKey(name) ? new List<SelraTorFunctionBlock> { selected[name] } : new List<SelraTorFunctionBlock>();
                // Only wizards implementing IElementHooks get New and Saved; for the rest hooks
                // stays null and both calls are skipped.
                IElementHooks hooks = wizard as IElementHooks;
                // Math.Max keeps the interval at one second or more even when seconds is 0,
                // because a zero interval is rejected; for 3 the timer ticks every 3000 ms.
                using (Timer close = new Timer { Interval = Math.Max(1, seconds) * 1000 })
                {
                    // Each tick closes every modal form, not just this wizard, so dialogs the
                    // wizard opens itself close as well. ToList copies the forms first because
                    // closing them changes Application.OpenForms.
                    close.Tick += delegate { foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList()) { form.Close(); } };
                    // The timer is enabled before New, so a dialog that New shows is also closed
                    // on time.
                    close.Enabled = seconds > 0;
                    if (hooks != null)
                    {
                        // a wizard may show itself in New (the project setup does)
                        Console.WriteLine("New: " + hooks.New(elements));
                    }
                    try
                    {
                        // DataChanged is read only after the dialog returns, so it reflects
                        // whatever the wizard did while it was open.
                        Console.WriteLine("shown: " + wizard.ShowDialog() + ", data changed: " + editorWizard.DataChanged);
                    }
                    catch (ObjectDisposedException)
                    {
                        // Mono prints an exception of the wizard's Load and disposes the window
                        Console.WriteLine("not shown: its Load failed");
                    }
                    // ValidateConfig still runs when the dialog could not be shown, and the timer
                    // stays live until the using block ends.
                    Console.WriteLine("ValidateConfig: " + editorWizard.ValidateConfig(elements));
                }
                if (hooks != null)
                {
                    // Saved gets the deserialized copy, not elements, so whatever the wizard
                    // changes on that copy never reaches later wizards or PrintConfiguration.
                    hooks.Saved(Save(elements, configuration), configuration);
                }
                // The wizard is disposed before the next row; the timer was already disposed when
                // its using block ended.
                wizard.Dispose();
                // Printing after each wizard shows the cumulative effect of every wizard run so
                // far.
                PrintConfiguration(elements, dir);
            }
            return 0;
        }

        /// <summary>
        /// Each call adds a new catalogue, even when a catalogue name repeats, and the id follows
        /// the block count. The Sensor block is added first with id 1 and connector id 10, and the
        /// TwoDLookupTable row's block follows with id 2 and 20.
        /// </summary>
        private static SelraTorFunctionBlock AddBlock(SelraTorElements elements, SelraTorClient client, string catalogue, string nameSpace, string name, bool valueIsInput)
        {
            SelraTorFunctionBlockCatalogue cat = new SelraTorFunctionBlockCatalogue(catalogue, nameSpace);
            elements.ElementFunctionBlockCatalogues.Add(cat);
            int id = elements.ElementFunctionBlocks.Count + 1;
            SelraTorFunctionBlock block = new SelraTorFunctionBlock(elements, cat, id, name) { Client = client };
            SelraTorConnector value = new SelraTorConnector(block, new SelraTorConnectorCatalogue("Value", SelraTorDataType.Double), id * 10);
            (valueIsInput ? block.ConnectorInputs : block.ConnectorOutputs).Add(value);
            elements.ElementFunctionBlocks.Add(block);
            return block;
        }

        /// <summary>
        /// Gives a new block the settings its catalogue defines ("Name|DataType|Value|...").
        /// </summary>
        private static void SetSettings(SelraTorFunctionBlock block, string pipe)
        {
            // Rows are added below as name, integer data type and value, in the order that
            // GetSettingDataTable's table takes them.
            System.Data.DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block);
            string[] parts = pipe.Split('|');
            // The string is read three fields at a time, and a count that is not a multiple of
            // three throws IndexOutOfRangeException. "Channel|3|0" adds the row ("Channel", 3,
            // "0"), while "BreakpointsColumn|4||" adds an empty value.
            for (int i = 0; i < parts.Length; i += 3)
            {
                table.Rows.Add(parts[i], int.Parse(parts[i + 1]), parts[i + 2]);
            }
            SelraTorFunctionBlockConfiguration.SetSettingPipeString(block, table, true);
        }

        /// <summary>
        /// Writes the configuration as the editor saves it and returns the clone read back from the file.
        /// </summary>
        private static SelraTorElements Save(SelraTorElements elements, string file)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            // File.Create overwrites any earlier save, so the file always holds the latest state.
            using (FileStream stream = File.Create(file))
            {
                formatter.Serialize(stream, elements);
            }
            // The handler is attached only for the read, so
            // SelraTorElements.AutomaticAssemblyResolve can locate assemblies the stream refers
            // to; finally removes it even when Deserialize throws.
            AppDomain.CurrentDomain.AssemblyResolve += SelraTorElements.AutomaticAssemblyResolve;
            try
            {
                using (FileStream stream = File.OpenRead(file))
                {
                    // Returning inside using still closes the stream before finally detaches the
                    // handler.
                    return (SelraTorElements)formatter.Deserialize(stream);
                }
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= SelraTorElements.AutomaticAssemblyResolve;
            }
        }

        private static void PrintConfiguration(SelraTorElements elements, string dir)
        {
            Console.WriteLine("blocks: " + string.Join(", ", elements.ElementFunctionBlocks.Select(x => x.Name)));
            foreach (SelraTorClient client in elements.ElementClients)
            {
                // A null model prints as 0 interfaces and 0 out messages.
                CANConfigModel model = CANConfigModel.Load(client);
                Console.WriteLine("client {0}: CAN interfaces {1}, out messages {2}", client.Name, model == null ? 0 : model.Can.Count, model == null ? 0 : model.CanOut.Count);
            }
            // File names are sorted so the listing reads the same from run to run.
            Console.WriteLine("files: " + string.Join(", ", Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(x => x)));
        }

        /// <summary>
        /// A small PST package: the device description, fault memory, the A2L and tool files of the PRG export and one catalogue.
        /// </summary>
        private static string WritePst(string dir)
        {
            // The files are staged under dir/pst and then packed into dir/Device.pst by
            // PSTFile.Create.
            string content = Path.Combine(dir, "pst");
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                { "racelab/DeviceDescription.xml", "<DeviceDescription><ECU ShortDescription=\"PBX190\"><CAN_IO><CANInterface Name=\"CAN A\" Num=\"0\" ResistorSwitch=\"true\" BaudrateSwitch=\"true\" />"
                    + "<Baudrates><Baudrate rate=\"500000\" /><Baudrate rate=\"1000000\" /></Baudrates></CAN_IO><Functionblocks><TwoDLookupTable Count=\"4\" /><NonVolatile_F Count=\"4\" /><NonVolatile_I Count=\"4\" /><NonVolatile_B Count=\"4\" /></Functionblocks></ECU></DeviceDescription>" },
                { "racelab/FaultMemory.xml", "<FaultMemory />" },
                { "racelab/DeviceDescription2RaceCon.xml", "<RaceCon />" },
                { "racelab/ECU/pbx-head.a2l", "/* $CONFIG_NAME$ */\r\n" },
                { "racelab/ECU/pbx-tail.a2l", "/* $IP$ */\r\n" },
                { "racecon/entries.py", "ip = '$IP$'" },
                { "racecon/ECU/ecu.cfg", "" },
            };
            // Parent folders are created per file, because the keys name nested paths such as
            // racelab/ECU.
            foreach (KeyValuePair<string, string> file in files)
            {
                string path = Path.Combine(content, file.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, file.Value);
            }
            // one function-block catalogue that project setup imports; none of the example's blocks uses it
            Directory.CreateDirectory(Path.Combine(content, "racelab", "fb"));
            // The catalogue file is a SelraTorElements holding just one catalogue, serialized the
            // same way Save writes a configuration.
            SelraTorElements catalogue = new SelraTorElements();
            catalogue.ElementFunctionBlockCatalogues.Add(new SelraTorFunctionBlockCatalogue("Timer", "Function.Logic"));
            using (FileStream stream = File.Create(Path.Combine(content, "racelab", "fb", "Function.Logic.Timer.vfb")))
            {
                new BinaryFormatter().Serialize(stream, catalogue);
            }
            string pst = Path.Combine(dir, "Device.pst");
            // The PST object is disposed at once because only the written file is needed; the
            // returned path is what LoadPSTData reads.
            PSTFile.Create(content, pst).Dispose();
            return pst;
        }
    }
}
