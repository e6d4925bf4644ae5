/*
 * Tests the project setup path of the wizard. On load the wizard names the device. On OK it takes
 * over a chosen PST package: it stores the package path on the client and replaces the project's
 * function-block catalogues with those the package holds. A catalogue already in use moves to the
 * new namespace, and dropping a catalogue is reported first. The package is built by the test as a
 * temporary folder, packed into a PST file. The second test covers validation against the device's
 * table sizes, inputs that are both linked and event-enabled, and the catalogue list stored on the
 * client.
 */
extern alias W025;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using W025::NORREFEN.SelraTor.Designer;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class ProjectSetupWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public ProjectSetupWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        /// <summary>
        /// A PST package of a PBX190 with one catalogue file per catalogue name.
        /// </summary>
        private static string MakePst(params string[] catalogues)
        {
            string dir = SelraTorFixture.TempDir();
            // These are the smallest set of files the package is given, with a device description
            // that names a PBX190 ECU.
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                { "racelab/DeviceDescription.xml", "<DeviceDescription><ECU ShortDescription=\"PBX190\" /></DeviceDescription>" },
                { "racelab/FaultMemory.xml", "<FaultMemory />" },
                { "racelab/DeviceDescription2RaceCon.xml", "<RaceCon />" },
                { "racelab/ECU/pbx-head.a2l", "head" },
                { "racelab/ECU/pbx-tail.a2l", "tail" },
                { "racecon/ECU/ecu.cfg", "" },
            };
            foreach (KeyValuePair<string, string> file in files)
            {
                string path = Path.Combine(dir, "content", file.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, file.Value);
            }
            // The fb folder is created even when no catalogue is given.
            Directory.CreateDirectory(Path.Combine(dir, "content", "racelab", "fb"));
            foreach (string name in catalogues)
            {
                SelraTorElements catalogue = new SelraTorElements();
                // Each name is split at its last dot, so "Device.Math.Timer" becomes catalogue
                // Timer in namespace Device.Math.
                catalogue.ElementFunctionBlockCatalogues.Add(new SelraTorFunctionBlockCatalogue(name.Split('.').Last(), name.Substring(0, name.LastIndexOf('.'))));
                using (FileStream stream = File.Create(Path.Combine(dir, "content", "racelab", "fb", name + ".vfb")))
                {
                    // Each catalogue file holds a whole elements object that contains just that
                    // catalogue.
                    new BinaryFormatter().Serialize(stream, catalogue);
                }
            }
            string pst = Path.Combine(dir, "Device.pst");
            // Only the file's path is needed, so the created package is disposed of at once.
            PSTFile.Create(Path.Combine(dir, "content"), pst).Dispose();
            return pst;
        }

        private static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        private static void Ok(SelraTorFunctionBlockCatalogueWizard wizard)
        {
            typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void WizardNamesTheDeviceLoadsItsPstAndTakesOverItsCatalogues()
        {
            // an older math catalogue in use, and a catalogue that no package holds
            SelraTorFunctionBlock timer = elements.AddBlock("Timer", "System.Math", "Timer1", client);
            // This catalogue is the one that no package holds.
            elements.ElementFunctionBlockCatalogues.Add(new SelraTorFunctionBlockCatalogue("Old", "Device.Legacy"));
            // The package holds the Timer catalogue under a new namespace, plus a PWM output
            // catalogue.
            string pst = MakePst("Device.Math.Timer", "Device.IO.PwmOutput");

            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock>() })
            {
                wizard.Show();
                Assert.Equal("PBX190_A", client.Name); // an unsuffixed pool device gets the pool name on load

                // the user picks the package, as the file button does after its dialog
                Set(wizard, "target_pool_device", pst);
                // The flag tells the OK handler that a package file was chosen.
                Set(wizard, "isPoolDeviceFileSelected", true);
                Ok(wizard);
                Assert.Equal(DialogResult.None, wizard.DialogResult); // deleting a catalogue is reported and keeps the dialog open
                Assert.Contains("Device.Legacy.Old", closer.Texts.Single());
                // The second OK goes on past the report and closes the dialog.
                Ok(wizard);
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.DataChanged);
                Assert.True(wizard.ValidateConfig(elements));
                // Only the first OK's report was shown.
                Assert.Single(closer.Texts);
            }
            // Taking over the package sets the elements' communication group to "Default".
            Assert.Equal("Default", elements.CommunicationGroup);
            Assert.Equal(pst, SaveLoadHelper.ReadPropertyFromClient<string>(SaveLoadHelper.PSTFilePath_Name, client));
            // The project's catalogues are now exactly those of the package: Device.Legacy.Old and
            // System.Math.Timer are gone.
            Assert.Equal(new[] { "Device.Math.Timer", "Device.IO.PwmOutput" }, elements.ElementFunctionBlockCatalogues.Select(x => x.ToStringWithNamespace()));
            Assert.Equal("Device.Math.Timer", timer.Catalogue.ToStringWithNamespace()); // the catalogue in use took over the new namespace
            // The client stores the same catalogue names as its function block list.
            Assert.Equal(new[] { "Device.Math.Timer", "Device.IO.PwmOutput" }, SaveLoadHelper.ReadPropertyFromClient<List<string>>(SaveLoadHelper.FunctionBlockList_Name, client));
        }

        [Fact]
        public void ValidateConfigChecksTheDeviceTablesOverflowingInputsAndTheClientsCatalogues()
        {
            SelraTorFunctionBlock first = elements.AddBlock("Timer", "Device.Math", "Timer1", client);
            // Gain1's output is linked to Timer1's first input, which gives one internal link and
            // two entries in the call table.
            SelraTorFunctionBlock second = elements.AddBlock("Gain", "Device.Math", "Gain1", client, valueIsInput: false);
            elements.ElementVariables.Add(new SelraTorVariable(second.ConnectorOutputs[0], first.ConnectorInputs[0]));
            // The device has one ECU and no Sysconfig.
            DeviceDescription device = new DeviceDescription { ECU = new[] { new DeviceDescriptionECU() } };
            client.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, device);
            SelraTorConnector input = first.ConnectorInputs[0];

            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                Assert.True(wizard.ValidateConfig(elements)); // no table limits given: the default ones hold

                // A call table of one entry cannot hold the two blocks.
                device.ECU[0].Sysconfig = new[] { new DeviceDescriptionECUSysconfig { MAX_CALLTAB_ENTRIES = 1 } };
                Assert.False(wizard.ValidateConfig(elements));
                // The call table now fits, but a log table of 0 entries cannot hold the input's
                // data-log change.
                device.ECU[0].Sysconfig[0] = new DeviceDescriptionECUSysconfig { MAX_CALLTAB_ENTRIES = 2, MAX_INT_IN_LINKTAB_ENTRIES = 1, MAX_LOGTAB_ENTRIES = 0 };
                input.DataLogChange = 1;
                Assert.False(wizard.ValidateConfig(elements));
                // With the Sysconfig cleared, the default limits hold again for the checks that
                // follow.
                device.ECU[0].Sysconfig = null;

                input.EventEnabled = true; // a linked input that also takes events
                Assert.False(wizard.ValidateConfig(elements));
                input.EventEnabled = false;

                // The client's list holds only the Timer catalogue, so Gain1's catalogue is
                // reported as not available.
                client.SetWizardProperty(SaveLoadHelper.FunctionBlockList_Name, new List<string> { "Device.Math.Timer" });
                Assert.False(wizard.ValidateConfig(elements));

                // Each failed validation showed one message, in the order above.
                Assert.Equal(4, closer.Texts.Count);
                Assert.Contains("call table (function blocks) of device PBX 1 is full. It holds at most 1 entries.", closer.Texts[0]);
                Assert.Contains("log table", closer.Texts[1]);
                Assert.Contains("(Internal Connectors) Block: Timer1", closer.Texts[2]);
                Assert.Contains("Gain1", closer.Texts[3]);
                Assert.DoesNotContain("Timer1", closer.Texts[3]);
            }
        }
    }
}
