/*
 * Tests how the wizard exports a PRG package for each client when the configuration is saved. A
 * client is loaded from a test PST package and given a logged sensor, an unlogged sensor and a
 * non-volatile store. The wizard then runs New, validation and Saved. The test opens the PRG
 * written beside the configuration and checks the entries file, the function file with its head
 * and tail, the measurement for the logged connector and the calibration part. A second test shows
 * that a failing export reports messages and writes no PRG.
 */
extern alias PrgWizard;

using System.Collections.Generic;
using System.IO;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using PrgWizard::NORREFEN.SelraTor.Designer;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class PrgExportWizardTests
    {
        [Fact]
        public void SavedExportsThePrgOfEachClientNextToTheConfiguration()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            // Loading the PST gives the client the package files, such as the head and tail
            // templates, that the export reads.
            Assert.True(SaveLoadHelper.LoadPSTData(PstTests.MakePst(), client));
            SelraTorFunctionBlock sensor = elements.AddBlock("Sensor", "PBX190.IO", "Engine Speed", client, SelraTorDataType.Double, false);
            // Only this connector is both event-enabled and logged, so it is the one expected as a
            // measurement.
            sensor.ConnectorOutputs[0].EventEnabled = true;
            sensor.ConnectorOutputs[0].DataLogCycle = 100;
            SelraTorFunctionBlock unlogged = elements.AddBlock("Sensor", "PBX190.IO", "Quiet", client, SelraTorDataType.Double, false);
            SelraTorFunctionBlock store = elements.AddBlock("NonVolatile_F", "SwitchCase.NV", "Store", client);
            // These setting names end in "=", and the values follow the same name, type code and
            // value triples used elsewhere.
            store.SetSettings("Xcp_Access=", 4, "True", "EnitryName=", 3, 2, "MaxLimitEnable=", 4, "True", "MaxLimit=", 4, "10.5");

            string configuration = Path.Combine(SelraTorFixture.TempDir(), "cfg.str");
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                wizard.Elements = elements;
                wizard.SelectedFunctionBlocks = new List<SelraTorFunctionBlock>();
                // New must succeed before validation and saving.
                Assert.True(wizard.New(elements));
                Assert.True(wizard.ValidateConfig(elements));
                // Saved takes the configuration's path and writes the PRG into the same folder.
                wizard.Saved(elements, configuration);
                // A successful export shows no message box.
                Assert.Empty(closer.Texts);
            }

            // The PRG is expected beside the configuration, under the name cfg_A.PRG.
            string prg = Path.Combine(Path.GetDirectoryName(configuration), "cfg_A.PRG");
            using (PSTFile file = new PSTFile(prg))
            {
                Assert.Equal("ip = '127.0.0.1'; pid = 1", file.ReadFile(@"racecon\entries.py", PSTFile.DefaultEncoding));
                // No entry keeps the unfilled name pattern.
                Assert.Null(file.ReadFile(@"racecon\ECU\{0}_{1}.a2l", PSTFile.DefaultEncoding));
                string func = file.ReadFile(@"racecon\ECU\10_2_003_PWT_cfg_A.func", PSTFile.DefaultEncoding);
                Assert.StartsWith("HEAD cfg_A.a2l $EXPORT_NAME$", func);
                Assert.EndsWith("TAIL 127.0.0.1 1\r\n", func);
                // the logged connector as measurement, its name made valid and its address from PID, 0x7D and connector id
                Assert.Contains("Engine Speed_Value \"Engine_Speed_Value\" FLOAT32_IEEE", func);
                Assert.Contains("ECU_ADDRESS 0x017D000A", func);
                // The sensor without a log cycle leaves no trace in the file.
                Assert.DoesNotContain("Quiet", func);
                Assert.Contains("COMPU_METHOD no_compu_method_selrator", func);
                // the calibration value of the non-volatile store, behind the function header
                Assert.Contains("FUNCTION_HEADER", func);
                Assert.Contains("FUNCTION_VERSION", func);
            }
        }

        [Fact]
        public void AFailedExportLeavesNoPrgNextToTheConfiguration()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            Assert.True(SaveLoadHelper.LoadPSTData(PstTests.MakePst(), client));
            // A logged sensor gives the export something to write, so any failure comes from the
            // template update.
            elements.AddBlock("Sensor", "PBX190.IO", "Engine Speed", client, SelraTorDataType.Double, false).ConnectorOutputs[0].DataLogCycle = 100;
            SaveLoadHelper.WritePropertyToClient(SaveLoadHelper.DeviceDescription_Name, null, client); // the template update fails without it

            string configuration = Path.Combine(SelraTorFixture.TempDir(), "cfg.str");
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                wizard.Elements = elements;
                wizard.SelectedFunctionBlocks = new List<SelraTorFunctionBlock>();
                // Saved returns nothing, so the failure shows only as message boxes.
                wizard.Saved(elements, configuration);
                Assert.NotEmpty(closer.Texts);
            }
            // No part-written PRG is left behind.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(configuration), "cfg_A.PRG")));
        }
    }
}
