/*
 * Exercises the W020 catalogue wizard on IO_FN blocks whose channel is an instance slot on a
 * device description. The client is given a device with two NonVolatile_B slots. The first test
 * lets the wizard pick the first free slot and store both checkbox flags. The second test shows
 * ValidateConfig resetting a channel past the slots to -1 and reporting duplicates, and that OK
 * cannot close a wizard when no slot is free.
 */
extern alias W020;

using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using W020::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class NonVolatileBooleanWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public NonVolatileBooleanWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            DeviceDescription device = SelraTorFixture.Device();
            // A Count of "2" on the first function block of the first ECU gives two slots, 0 and
            // 1.
            device.ECU[0].Functionblocks[0].NonVolatile_B = new[] { new DeviceDescriptionECUFunctionblocksCount { Count = "2" } };
            // The device is attached to the client as a wizard property, so every block of that
            // client is checked against its slot count.
            client.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, device);
        }

        private SelraTorFunctionBlock Block(string name, long channel)
        {
            SelraTorFunctionBlock block = elements.AddBlock("IO_FN", "Function.IO", name, client);
            // Both flags start false, so the stored "True" values below can only come from the
            // checkboxes.
            block.SetSettings("Channel", 3, channel, "NonVolatile_B", 0, false, "Target", 0, false);
            return block;
        }

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardGivesTheBlockTheFirstFreeChannelAndStoresBothFlags()
        {
            Block("First", 0);
            // "First" holds slot 0, leaving slot 1 as the first free one for this unset block.
            SelraTorFunctionBlock block = Block("Second", -1);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                // Both checkboxes are ticked, which sets both flags at once.
                Field<CheckBox>(wizard, "newDataTab").Checked = true;
                Field<CheckBox>(wizard, "blockInitialUnit").Checked = true;
                Field<UltraButton>(wizard, "ultraButton2").PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.DataChanged);
                // Slot 1 is the first free one. Both flags are stored as the string "True", not as
                // a boolean.
                Assert.Equal(new object[] { 1L, "True", "True" }, new object[] { block.Setting("Channel"), block.Setting("NonVolatile_B"), block.Setting("Target") });
                Assert.True(wizard.ValidateConfig(elements));
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void ChannelsBeyondTheDeviceOrUsedTwiceAreRejected()
        {
            SelraTorFunctionBlock first = Block("First", 0);
            SelraTorFunctionBlock second = Block("Second", 5);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                Assert.False(wizard.ValidateConfig(elements)); // 5 is beyond the 2 slots: reset to -1
                // ValidateConfig writes -1 back into the block, not just into its result.
                Assert.Equal(-1L, second.Setting("Channel"));
                second.SetSettings("Channel", 3, 0L);
                // Both blocks now sit on slot 0, which is reported as duplicated in message 1.
                Assert.False(wizard.ValidateConfig(elements));
                Assert.Contains("not configured", closer.Texts[0]);
                Assert.Contains("duplicated", closer.Texts[1]);

                // With First on slot 1 and Second on slot 0, no slot is left for a new block.
                first.SetSettings("Channel", 3, 1L); // both slots are taken
                using (SelraTorFunctionBlockCatalogueWizard third = Open(Block("Third", -1)))
                {
                    Field<UltraButton>(third, "ultraButton2").PerformClick();
                    // With no free slot, the click leaves the wizard open without an OK result.
                    Assert.NotEqual(DialogResult.OK, third.DialogResult);
                    // This is the third message overall, after the two from the ValidateConfig
                    // calls above.
                    Assert.Contains("Instance nr.2 is not configured", closer.Texts[2]);
                }
            }
        }
    }
}
