/*
 * Tests the catalogue wizard on an integer non-volatile block in the same way as the float tests,
 * through a differently named set of fields and OK handler. Each test builds a client whose device
 * description allows two NonVolatileI blocks, adds blocks with preset channel and border settings,
 * and fills the wizard's fields. It then calls the private OK handler and checks the stored
 * settings. Message boxes are caught by a dialog closer and checked by their text and order. A
 * last test shows that validation also covers clients in the same elements that have no device
 * description.
 */
extern alias W022;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using W022::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class NonVolatileIntegerWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        /// <summary>
        /// Gives the client a device description whose first ECU allows two NonVolatile_I blocks.
        /// Every count check in these tests compares against this 2.
        /// </summary>
        public NonVolatileIntegerWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            DeviceDescription device = SelraTorFixture.Device();
            device.ECU[0].Functionblocks[0].NonVolatile_I = new[] { new DeviceDescriptionECUFunctionblocksCount { Count = "2" } };
            client.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, device);
        }

        /// <summary>
        /// Adds an integer block on the given channel with a reserved channel value of 5, a lower
        /// border of 0 that is enabled and an upper border of 100 that is not. The tests pass -1
        /// for a block the wizard is expected to place on a free slot.
        /// </summary>
        private SelraTorFunctionBlock Block(string name, long channel)
        {
            SelraTorFunctionBlock block = elements.AddBlock("NonVolatileI", "Function.NonVolatile", name, client);
            block.SetSettings("ECU_NonVolatileI", 3, channel, "NonVolatileItemChannelValue", 3, 5, "NonVolatileItemIndividual", 0, false,
                "NonVolatileItemUseFixedLowerBorder", 0, true, "NonVolatileItemUseFixedUpperBorder", 0, false,
                "ChannelFixedLowerBorder", 3, 0, "ChannelFixedUpperBorder", 3, 100);
            return block;
        }

        /// <summary>
        /// Shows the form without waiting, so Load fills the controls from the block's settings
        /// before the test reads them.
        /// </summary>
        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            wizard.Show();
            return wizard;
        }

        /// <summary>
        /// Types both borders and the reserved channel as text, and enables the upper border only
        /// when one is given. The result is OK when the values were accepted and None when a
        /// message kept the dialog open.
        /// </summary>
        private static DialogResult Ok(SelraTorFunctionBlockCatalogueWizard wizard, string lower, string upper, string reserved)
        {
            Field<UltraMaskedEdit>(wizard, "maskedEditNonVolatileItemFixedLowerBorder").Text = lower;
            Field<CheckBox>(wizard, "checkBoxNonVolatileItemUseFixedUpperBorder").Checked = upper != null;
            Field<UltraMaskedEdit>(wizard, "maskedEditNonVolatileItemFixedUpperBorder").Text = upper;
            Field<UltraMaskedEdit>(wizard, "maskedEditReservedChannelId").Text = reserved;
            // This form's private OK handler has a different name from the float wizard's, and it
            // is looked up by that name.
            typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("OkButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
            return wizard.DialogResult;
        }

        [Fact]
        public void WizardStoresTheReservedChannelAndBordersAndGivesTheBlockAFreeSlot()
        {
            // First occupies slot 0, so the free slot left for Second is 1.
            Block("First", 0);
            SelraTorFunctionBlock block = Block("Second", -1);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    Assert.Equal("5", Field<UltraMaskedEdit>(wizard, "maskedEditReservedChannelId").Text);
                    Assert.True(Field<UltraMaskedEdit>(wizard, "maskedEditNonVolatileItemFixedLowerBorder").Enabled);
                    Assert.False(Field<UltraMaskedEdit>(wizard, "maskedEditNonVolatileItemFixedUpperBorder").Enabled);
                    // Ticking the individual flag is what makes that setting read "True"
                    // afterwards.
                    Field<CheckBox>(wizard, "checkBoxNonVolatileItemIndividual").Checked = true;
                    Assert.Equal(DialogResult.OK, Ok(wizard, "2", "20", "7"));
                    Assert.True(wizard.DataChanged);
                    Assert.True(wizard.ValidateConfig(elements));
                }
                // The wizard stores the slot, the reserved channel and the borders as longs, and
                // the check boxes as the string "True".
                Assert.Equal(new object[] { 1L, 7L, "True", "True", 2L, 20L },
                    new[] { "ECU_NonVolatileI", "NonVolatileItemChannelValue", "NonVolatileItemIndividual", "NonVolatileItemUseFixedUpperBorder", "ChannelFixedLowerBorder", "ChannelFixedUpperBorder" }.Select(block.Setting));
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void OkWantsTheLowerBorderBelowTheUpperAndTheReservedChannelWithinBoth()
        {
            SelraTorFunctionBlock block = Block("First", 0);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                // Equal borders of 6 and 6 are refused, and a reserved channel of 7 lies above the
                // upper border 6.
                Assert.Equal(DialogResult.None, Ok(wizard, "6", "6", "6"));
                Assert.Equal(DialogResult.None, Ok(wizard, "2", "6", "7"));
                // With the upper border disabled, the lower border of 2 alone still rejects a
                // reserved channel of 1.
                Assert.Equal(DialogResult.None, Ok(wizard, "2", null, "1"));
                // The refusals stored nothing, so the block keeps its original value.
                Assert.Equal(5L, block.Setting("NonVolatileItemChannelValue"));
                // A reserved channel equal to the upper border is accepted and stored.
                Assert.Equal(DialogResult.OK, Ok(wizard, "2", "6", "6"));
                Assert.Equal(6L, block.Setting("NonVolatileItemChannelValue"));
                Assert.Equal(3, closer.Texts.Count);
                Assert.Contains("below the upper border", closer.Texts[0]);
                Assert.All(closer.Texts.Skip(1), x => Assert.Contains("outside the borders", x));
            }
        }

        /// <summary>
        /// The device holds two blocks, so valid slots are 0 and 1. Slot 2 is out of range, and OK
        /// reports this instead of moving the block to the free slot 1.
        /// </summary>
        [Fact]
        public void ASlotBeyondTheDeviceCountIsRefusedNotMoved()
        {
            Block("First", 0);
            SelraTorFunctionBlock block = Block("Second", 2);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                Assert.Equal(DialogResult.None, Ok(wizard, "0", null, "5"));
                Assert.Equal(2L, block.Setting("ECU_NonVolatileI"));
                // Adding a block directly to the elements, while the wizard is open, puts three
                // blocks on a client that holds two.
                Block("Third", 1);
                Assert.False(wizard.ValidateConfig(elements)); // three blocks, the device holds two
                // The first message is the refused OK. The second comes from validation and names
                // Second, the block on the slot beyond the count.
                Assert.Equal(2, closer.Texts.Count);
                Assert.Contains("holds 2", closer.Texts[0]);
                Assert.Contains("Maximum Count : 2", closer.Texts[1]);
                Assert.Contains("Second", closer.Texts[1]);
            }
        }

        [Fact]
        public void ValidateConfigReportsAClientWithoutDeviceDescription()
        {
            Block("First", 0);
            // The second client is never given a device description.
            SelraTorClient other = elements.AddClient("PBX 2", ClientTypes.ePXModules);
            // This block sets only its channel; the missing description is what validation is
            // expected to report.
            elements.AddBlock("NonVolatileI", "Function.NonVolatile", "Other", other).SetSettings("ECU_NonVolatileI", 3, 0L);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                Assert.False(wizard.ValidateConfig(elements));
                Assert.Contains("no device description", closer.Texts.Single());
            }
        }
    }
}
