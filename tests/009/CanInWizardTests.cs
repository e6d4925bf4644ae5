/*
 * Tests the CAN input wizard, which turns a block with a loaded DBC file into a receiver of one
 * DBC signal. On OK it names the block after the signal, sets its output format and description,
 * and adds a receive message to the client's CAN model. The constructor writes the fixture's DBC
 * text to a temp file and stores the device description on the client. AddBlock loads that file
 * onto each new block, and OpenAndChoose sets interface, message and signal in the order a user
 * would. Later openings and ValidateConfig check that the choice is found again and that one
 * signal received by two blocks is rejected.
 */
extern alias W009;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using W009::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class CanInWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;
        /// <summary>
        /// Written in the constructor; every block from AddBlock loads this same file, so all
        /// blocks share its messages and signals.
        /// </summary>
        private readonly string dbcPath = Path.Combine(SelraTorFixture.TempDir(), "test.dbc");

        public CanInWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            client.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, SelraTorFixture.Device());
            File.WriteAllText(dbcPath, SelraTorFixture.Dbc);
        }

        /// <summary>
        /// A CAN in block with its DBC file chosen, as the Browse button leaves it.
        /// </summary>
        private SelraTorFunctionBlock AddBlock(string name)
        {
            SelraTorFunctionBlock block = elements.AddBlock("CAN_Input", "PBX190.CAN.Input", name, client, SelraTorDataType.Real, false);
            // Channel starts at -1; after OK in the first test it reads 0.
            block.SetSettings("Channel", 3, -1L);
            int messages, channels, skipped;
            // The counts are not used; LoadDBCFile attaches the parsed file to the block and the
            // elements.
            SaveLoadHelper.LoadDBCFile(dbcPath, "test.dbc", Path.GetDirectoryName(dbcPath), block, elements, out messages, out channels, out skipped);
            return block;
        }

        /// <summary>
        /// Opens the wizard on the block and picks interface CAN B, CAN id 100 and the signal, as the user does.
        /// </summary>
        private SelraTorFunctionBlockCatalogueWizard OpenAndChoose(SelraTorFunctionBlock block, string signal)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard
            {
                Elements = elements,
                SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block }
            };
            wizard.Show();
            // A null signal opens the wizard without touching its selections, so a test can check
            // what the wizard restores by itself.
            if (signal != null)
            {
                Field<UltraComboEditor>(wizard, "cbInterface").SelectedIndex = 1;
                // The message is picked by its listed text "100", and the model later holds canId
                // 256, so the list shows ids in hex: 0x100 = 256.
                Field<UltraComboEditor>(wizard, "cbMB").SelectedIndex = Field<UltraComboEditor>(wizard, "cbMB").FindStringExact("100");
                Field<UltraComboEditor>(wizard, "cbSignal").SelectedIndex = Field<UltraComboEditor>(wizard, "cbSignal").FindStringExact(signal);
            }
            return wizard;
        }

        /// <summary>
        /// Requires OK to be enabled, then invokes the private OnOk handler with a null sender and
        /// expects DialogResult.OK.
        /// </summary>
        private static void Ok(SelraTorFunctionBlockCatalogueWizard wizard)
        {
            Assert.True(Field<UltraButton>(wizard, "btOk").Enabled);
            typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("OnOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
        }

        [Fact]
        public void WizardReceivesTheChosenDbcSignalAndFindsItAgainAfterValidation()
        {
            SelraTorFunctionBlock block = AddBlock("In1");
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = OpenAndChoose(block, "Speed"))
                {
                    Assert.Equal(new[] { "CAN A", "CAN B" }, Field<UltraComboEditor>(wizard, "cbInterface").Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));
                    // The one message shown while loading, because the block had no signal
                    // configured yet.
                    Assert.Contains("No configured signal", closer.Texts.Single());
                    // This timeout reaches the model as the signal's timeout, 500.
                    Field<UltraNumericEditor>(wizard, "numTimeout").Value = 500;
                    Ok(wizard);
                    Assert.True(wizard.DataChanged);
                }
                Assert.Equal("Speed", block.Name);
                Assert.Equal("5.1", block.ConnectorOutputs[0].Format); // 4 integer places of 1000, 1 decimal place of 0.5
                Assert.StartsWith("Unit: km/h - Vehicle", block.ConnectorOutputs[0].Description);
                CANMb_In message = CANConfigModel.Load(client).CanIn.Single();
                CANSignal_In_SIG speed = (CANSignal_In_SIG)message.CanSignals.Single();
                // intf 1 is CAN B, the second interface; canId 256 is the hex 100 chosen;
                // FBIDSimple links the signal to this block.
                Assert.Equal(new object[] { 1u, 256u, "Speed", 500u, block.IDSimple }, new object[] { message.intf, message.canId, speed.Name, speed.timeout, speed.FBIDSimple });

                using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
                {
                    Assert.True(wizard.ValidateConfig(elements));
                }
                using (SelraTorFunctionBlockCatalogueWizard wizard = OpenAndChoose(block, null))
                {
                    Assert.Equal("Speed", Field<UltraComboEditor>(wizard, "cbSignal").Text); // the DBC file and the signal are found again
                    Assert.Equal("CAN B", Field<UltraComboEditor>(wizard, "cbInterface").Text);
                }
                // Still one text: validation and the second opening added no message to the one
                // from the first load.
                Assert.Single(closer.Texts);
                // After OK the Channel setting reads 0, no longer the -1 set by AddBlock.
                Assert.Equal(0L, block.Setting("Channel"));
            }
        }

        [Fact]
        public void ASignalReceivedByTwoBlocksIsShownAndRejected()
        {
            SelraTorFunctionBlock first = AddBlock("In1");
            // Both blocks load the same DBC file and then both choose Temp.
            SelraTorFunctionBlock second = AddBlock("In2");
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = OpenAndChoose(first, "Temp"))
                {
                    Ok(wizard);
                }
                using (SelraTorFunctionBlockCatalogueWizard wizard = OpenAndChoose(second, "Temp"))
                {
                    // The second OK succeeds although Temp is already taken; the duplicate is
                    // rejected only by ValidateConfig.
                    Ok(wizard);
                }
                using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
                {
                    // The rejection message is the last text caught, which the next asserts read.
                    Assert.False(wizard.ValidateConfig(elements));
                }
                Assert.Contains("The signal Temp you selected at PBX 1 does belong to another configuration block too:", closer.Texts.Last());
                Assert.Contains("\n - Temp\r\n\n - Temp_1\r\n", closer.Texts.Last()); // both blocks, renamed after the signal
                using (SelraTorFunctionBlockCatalogueWizard wizard = OpenAndChoose(first, null))
                {
                    Assert.True(Field<UltraLabel>(wizard, "lbId").Visible); // the hint that another block receives it too
                }
            }
        }
    }
}
