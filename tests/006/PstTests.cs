/*
 * Tests PSTFile packages and the client-side loading built on them. MakePst lays out a folder tree
 * with racelab and racecon parts, writes every file in PSTFile.DefaultEncoding and packs the tree
 * with PSTFile.Create into Device.pst inside a fresh temporary directory. The first test reads,
 * writes and renames entries inside a package and checks that the changes survive reopening. The
 * second loads a package into a client through SaveLoadHelper and opens the PRG templates it
 * stores, which are packages of their own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class PstTests
    {
        /// <summary>
        /// Head and Tail are the two halves of the A2L template; the PRG test expects them joined
        /// around the measurement and XCP markers, with the $...$ placeholders kept as they are.
        /// </summary>
        public const string Head = "HEAD $CONFIG_NAME$ $EXPORT_NAME$\r\n(PstPeriod,0x1000) (PstEvent,0x2000)\r\n";
        public const string Tail = "TAIL $IP$ $PID$\r\n";

        /// <summary>
        /// A small PST package as the device maker ships it; head_MO adds the second template set.
        /// </summary>
        public static string MakePst(bool withTail = true, bool withMergedHead = false)
        {
            string dir = SelraTorFixture.TempDir();
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                { "racelab/DeviceDescription.xml", SelraTorFixture.DeviceXml },
                { "racelab/FaultMemory.xml", "<FaultMemory><Fault Code=\"1\" /></FaultMemory>" },
                { "racelab/DeviceDescription2RaceCon.xml", "<RaceCon />" },
                { "racelab/ECU/pbx-head.a2l", Head },
                { "racelab/fb/Functions.vfb", "catalogues" },
                { "racecon/entries.py", "ip = '$IP$'; pid = $PID$" },
                { "racecon/tools/tool.cfg", "tool" },
                { "racecon/ECU/ecu.cfg", "ecu" },
                { "racecon/ignored.a2l", "not for the PRG" },
            };
            // Leaving out the tail makes CreatePRGTemplate throw InvalidDataException, as the
            // second test checks.
            if (withTail) { files.Add("racelab/ECU/pbx-tail.a2l", Tail); }
            // The _MO head adds a second template key, {0}_{1}_MO, to the loaded client.
            if (withMergedHead) { files.Add("racelab/ECU/pbx-head_MO.a2l", "MERGED " + Head); }
            foreach (KeyValuePair<string, string> file in files)
            {
                string path = Path.Combine(dir, "content", file.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Files are written in the package encoding, so ReadFile with the same encoding
                // returns them unchanged.
                File.WriteAllText(path, file.Value, PSTFile.DefaultEncoding);
            }
            string pst = Path.Combine(dir, "Device.pst");
            // Create returns an open PSTFile; it is disposed at once so the archive is closed
            // before the tests open it again.
            PSTFile.Create(Path.Combine(dir, "content"), pst).Dispose();
            return pst;
        }

        [Fact]
        public void PackageIsReadExtractedWrittenAndRenamed()
        {
            string pst = MakePst();
            string functionBlocks = SelraTorFixture.TempDir();
            using (PSTFile file = new PSTFile(pst))
            {
                // CAN B is the second CANInterface in DeviceXml.
                Assert.Equal("CAN B", file.ReadDeviceDescription().ECU[0].CAN_IO[0].CANInterface[1].Name);
                Assert.NotNull(file.ReadFaultMemoryDescription());
                Assert.Equal("DeviceDescription", file.ReadXmlDeviceDescription().DocumentElement.Name);
                // Entries are looked up with backslash paths even though they were packed from
                // folders, and a missing entry gives null instead of throwing.
                Assert.Equal("ip = '$IP$'; pid = $PID$", file.ReadFile(@"racecon\entries.py", PSTFile.DefaultEncoding));
                Assert.Null(file.ReadFile(@"racecon\missing.py", PSTFile.DefaultEncoding));

                // WriteFile and RenameFile return true on success, and both changes are checked
                // again after reopening below.
                Assert.True(file.WriteFile(@"racecon\entries.py", "changed", PSTFile.DefaultEncoding));
                Assert.Equal("changed", file.ReadFile(@"racecon\entries.py", PSTFile.DefaultEncoding));
                Assert.True(file.RenameFile(@"racecon\tools\tool.cfg", @"racecon\tools\renamed.cfg"));
                // extraction flattens the folders of this archive for the reads that follow
                Assert.Equal(new[] { "Functions.vfb" }, file.ExtractFunctionBlocks(functionBlocks).Select(Path.GetFileName));
            }
            using (PSTFile file = new PSTFile(pst))
            {
                Assert.Equal("changed", file.ReadFile(@"racecon\entries.py", PSTFile.DefaultEncoding));
                Assert.Null(file.ReadFile(@"racecon\tools\tool.cfg", PSTFile.DefaultEncoding));
                Assert.Equal("tool", file.ReadFile(@"racecon\tools\renamed.cfg", PSTFile.DefaultEncoding));
            }

            string empty = SelraTorFixture.TempDir();
            File.WriteAllText(Path.Combine(empty, "readme.txt"), "no description");
            // A package built from a folder without racelab/DeviceDescription.xml has no device
            // description, so the read gives null.
            using (PSTFile file = PSTFile.Create(empty, Path.Combine(SelraTorFixture.TempDir(), "empty.pst")))
            {
                Assert.Null(file.ReadDeviceDescription());
            }
            Assert.Null(PSTFile.Create(Path.Combine(empty, "readme.txt"), Path.Combine(empty, "x.pst"))); // not a directory
        }

        [Fact]
        public void LoadingAPackageStoresItsDataAndPrgTemplatesOnTheClient()
        {
            string pst = MakePst(withMergedHead: true);
            SelraTorClient client = new SelraTorElements().AddClient("PBX 1", ClientTypes.ePXModules);

            // LoadPSTData stores the path, the parsed description and fault memory, and the PRG
            // templates as wizard properties of the client.
            Assert.True(SaveLoadHelper.LoadPSTData(pst, client));
            Assert.Equal(pst, client.GetWizardProperty(SaveLoadHelper.PSTFilePath_Name));
            // The name is returned without its folder or its extension.
            Assert.Equal("Device", SaveLoadHelper.GetPstFileName(client));
            Assert.IsType<DeviceDescription>(client.GetWizardProperty(SaveLoadHelper.DeviceDescription_Name));
            Assert.IsType<FaultMemory>(client.GetWizardProperty(SaveLoadHelper.FaultMemoryDescription_Name));
            Dictionary<string, byte[]> templates = (Dictionary<string, byte[]>)client.GetWizardProperty(SaveLoadHelper.PRGTemplatePropertyName);
            // The keys are format strings; sorting them makes the check independent of dictionary
            // order.
            Assert.Equal(new[] { "{0}_{1}", "{0}_{1}_MO" }, templates.Keys.OrderBy(x => x));

            string prg = Path.Combine(SelraTorFixture.TempDir(), "template.prg");
            File.WriteAllBytes(prg, templates["{0}_{1}"]);
            using (PSTFile file = new PSTFile(prg))
            {
                string a2l = file.ReadFile(SaveLoadHelper.GetA2LTemplateRelPath("{0}_{1}"), PSTFile.DefaultEncoding);
                // The A2L template is Head, then the measurements identifier and a newline, then
                // the XCP enable identifier directly followed by Tail.
                Assert.Equal(Head + SaveLoadHelper.PRGA2LMeasurementsIdentifier + Environment.NewLine + SaveLoadHelper.PRGA2LXcpEnableIdentifier + Tail, a2l);
                // The DeviceDescription.xml at the template root holds the content of
                // racelab/DeviceDescription2RaceCon.xml.
                Assert.Equal("<RaceCon />", file.ReadFile("DeviceDescription.xml", PSTFile.DefaultEncoding));
                Assert.Equal("tool", file.ReadFile(@"racecon\tools\tool.cfg", PSTFile.DefaultEncoding));
                // Only chosen racecon files go into the template: the tools folder is copied, a
                // loose A2L in racecon is not, and the _MO head stays out of the base template.
                Assert.Null(file.ReadFile(@"racecon\ignored.a2l", PSTFile.DefaultEncoding));
                Assert.Null(file.ReadFile(@"racecon\ECU\{0}_{1}_MO.a2l", PSTFile.DefaultEncoding));
            }
            File.WriteAllBytes(prg, templates["{0}_{1}_MO"]);
            using (PSTFile file = new PSTFile(prg))
            {
                Assert.StartsWith("MERGED HEAD", file.ReadFile(@"racecon\ECU\{0}_{1}_MO.a2l", PSTFile.DefaultEncoding));
            }

            SaveLoadHelper.WritePropertyToClient(SaveLoadHelper.PSTFilePath_Name, MakePst(withTail: false), client);
            // A package without pbx-tail.a2l is rejected, and a null path throws
            // ArgumentException.
            Assert.Throws<InvalidDataException>(() => SaveLoadHelper.CreatePRGTemplate(client));
            SaveLoadHelper.WritePropertyToClient(SaveLoadHelper.PSTFilePath_Name, null, client);
            Assert.Throws<ArgumentException>(() => SaveLoadHelper.CreatePRGTemplate(client));
        }
    }
}
