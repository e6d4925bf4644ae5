/*
 * Tests the CAN output wizard, which links a block to a DBC signal it sends. OK on a chosen signal
 * adds a send message and signal to the client's CAN model, names the block after the signal and
 * describes its input, and ValidateConfig accepts the result. The constructor stores the device
 * description both on the elements under SaveLoadHelper.DeviceDescription_Name and on the client
 * under HiddenDeviceDescriptionKey, and writes the DBC text to a temp file. A second test builds
 * the model directly, with one signal sent by two blocks, and checks that validation fails first
 * for missing interfaces and then for the duplicate.
 */
extern alias CanOutWizard;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using CanOutWizard::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class CanOutWizardTests
    {
        /// <summary>
        /// The wizard reads the device description under the key its string table hides; the
        /// accessor's stand-in gives that key as "s751385184".
        /// </summary>
        private const string HiddenDeviceDescriptionKey = "s751385184";
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;
        private readonly string dbcPath = Path.Combine(SelraTorFixture.TempDir(), "test.dbc");

        public CanOutWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            elements.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, SelraTorFixture.Device());
            client.SetWizardProperty(HiddenDeviceDescriptionKey, SelraTorFixture.Device());
            File.WriteAllText(dbcPath, SelraTorFixture.Dbc);
        }

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard
            {
                Elements = elements,
                SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block },
                ConfigurationFileName = Path.Combine(SelraTorFixture.TempDir(), "cfg.str")
            };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardAddsTheChosenDbcSignalToTheClientModelAndTheConfigurationValidates()
        {
            SelraTorFunctionBlock block = elements.AddBlock("CAN_Output", "PBX190.CAN.Output", "Out1", client, SelraTorDataType.Float);
            int messages, channels, skipped;
            // The parsed DBCFile is kept so the test can put the Speed signal object itself into
            // the signal combo.
            DBCFile dbc = SaveLoadHelper.LoadDBCFile(dbcPath, "test.dbc", Path.GetDirectoryName(dbcPath), block, elements, out messages, out channels, out skipped);

            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    Assert.Equal(2, CANConfigModel.Load(client).Can.Count); // created from the device description
                    UltraComboEditor interfaces = Field<UltraComboEditor>(wizard, "interfaceComboEditor");
                    Assert.Equal(new[] { "CAN A", "CAN B" }, interfaces.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));

                    // the interface list is bound by a member name the string table hides; the test binds the
                    // interface numbers that member stands for, then picks the signal as the message list would
                    interfaces.DataSource = new List<uint> { 0, 1 };
                    // Index 0 of the bound list is interface 0, CAN A.
                    interfaces.SelectedIndex = 0;
                    UltraComboEditor signals = Field<UltraComboEditor>(wizard, "signalComboEditor");
                    // The combo receives the signal object from the DBC file, not its name.
                    signals.Items.Add(dbc.Signal("Speed"));
                    signals.SelectedIndex = 0;
                    // The OK handler is private, so it is invoked by reflection with a null
                    // sender.
                    typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("okButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.True(wizard.DataChanged);
                }
                Assert.Equal("Speed", block.Name); // renamed after the signal
                Assert.Contains("km/h", block.ConnectorInputs[0].Description);
                CANSignal_Out_SIG speed = (CANSignal_Out_SIG)CANConfigModel.Load(client).CanOut.Single().CanSignals.Single();
                // chIdx 0 is the first channel, and fact 0.5 is the signal's scale factor from the
                // DBC file, the same 0.5 that gives the input block one decimal place.
                Assert.Equal(new object[] { "Speed", 0L, 0.5, block.IDSimple }, new object[] { speed.Name, speed.chIdx, speed.fact, speed.FBIDSimple });

                // the next opening stores the signal on the block; then the configuration validates
                Open(block).Dispose();
                // Same, not Equal: the block holds the very signal object of the model, read under
                // CANSIGNALKEY.
                Assert.Same(speed, SaveLoadHelper.ReadPropertyFromFB<CANSignal>(CANConfigModel.CANSIGNALKEY, block));
                using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
                {
                    Assert.True(wizard.ValidateConfig(elements));
                }
                // No message at all during the run, unlike the input wizard, which reports a
                // missing signal on load.
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void ValidateConfigRejectsMissingInterfacesAndSignalsSentTwice()
        {
            // ParseDbc gives the DBC content without a file on disk or a block.
            DBCFile dbc = SelraTorFixture.ParseDbc();
            SelraTorFunctionBlock first = elements.AddBlock("CAN_Output", "PBX190.CAN.Output", "First", client);
            SelraTorFunctionBlock second = elements.AddBlock("CAN_Output", "PBX190.CAN.Output", "Second", client);
            // Create gives the client a model without interfaces, which the first ValidateConfig
            // reports.
            CANConfigModel model = CANConfigModel.Create(client);
            model.AddOutSignal(dbc.Signal("ValA"), first, 0);
            // The second block sends the same ValA signal, which is the duplicate validation must
            // find.
            model.AddOutSignal(dbc.Signal("ValA"), second, 0);
            List<Tuple<CANSignal, uint, uint>> changed;
            // The list of changed indices is not used.
            model.RenumberCANOutIndex(out changed);
            model.RemoveUnusedSignals(client); // stores each block's signal

            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                Assert.False(wizard.ValidateConfig(elements)); // the model has no CAN interface
                // Once the interfaces are added, the second call fails for the duplicate instead,
                // as the second text shows.
                model.InitializeFromPST(SelraTorFixture.Device());
                Assert.False(wizard.ValidateConfig(elements));
                // One message per failed call, in call order.
                Assert.Equal(2, closer.Texts.Count);
                Assert.Contains("PBX 1", closer.Texts[0]);
                Assert.Contains("ValA", closer.Texts[1]);
                Assert.Contains("First", closer.Texts[1]);
                Assert.Contains("Second", closer.Texts[1]);
            }
        }
    }
}
