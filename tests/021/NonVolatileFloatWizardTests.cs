/*
 * Tests the catalogue wizard on a float non-volatile block by acting as a user would. Each test
 * builds a client whose device description allows two such blocks and adds blocks with preset
 * settings. It then opens the wizard on one of them, types into its edit fields and invokes the
 * private OK handler. A dialog closer collects the text of every message box shown. The tests can
 * therefore check both the settings stored on the block and the messages the wizard reported.
 * xUnit creates a new instance for each fact, so the elements and the client are never shared
 * between tests.
 */
extern alias W021;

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
using W021::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class NonVolatileFloatWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        /// <summary>
        /// Gives the client a device description whose first ECU's first function-block list allows
        /// two NonVolatile_F blocks. Every slot and count check in these tests compares against
        /// this 2.
        /// </summary>
        public NonVolatileFloatWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            DeviceDescription device = SelraTorFixture.Device();
            device.ECU[0].Functionblocks[0].NonVolatile_F = new[] { new DeviceDescriptionECUFunctionblocksCount { Count = "2" } };
            client.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, device);
        }

        /// <summary>
        /// Adds a float block to the shared client, with settings given as name, type code and
        /// value triples. The block gets its channel in Functionblock_ID, a default of 1.5, and
        /// limits -10 and 100 with only the minimum enabled. The tests pass -1 for a block the
        /// wizard is expected to place on a free slot.
        /// </summary>
        private SelraTorFunctionBlock Block(string name, long channel)
        {
            SelraTorFunctionBlock block = elements.AddBlock("NonVolatile_F", "Function.NonVolatile", name, client, SelraTorDataType.Float);
            block.SetSettings("Functionblock_ID", 3, channel, "Default", 2, 1.5, "Non-Volatile Floats", 0, false,
                "MinimumEnabled", 0, true, "MaximumEnabled", 0, false, "Minimum", 2, -10.0, "Maximum", 2, 100.0);
            return block;
        }

        /// <summary>
        /// Shows the form without waiting, which raises its Load event, so the controls are filled
        /// from the block's settings before the test reads them.
        /// </summary>
        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            wizard.Show();
            return wizard;
        }

        /// <summary>
        /// Types the limits and the default as text and ticks the maximum check box only when a
        /// maximum is given, so null leaves the maximum disabled. The result is OK when the values
        /// were accepted and None when a message kept the dialog open.
        /// </summary>
        private static DialogResult Ok(SelraTorFunctionBlockCatalogueWizard wizard, string minimum, string maximum, string value)
        {
            Field<UltraMaskedEdit>(wizard, "ultraMaskedEditMinimumValue").Text = minimum;
            Field<CheckBox>(wizard, "checkBoxEnableMaximum").Checked = maximum != null;
            Field<UltraMaskedEdit>(wizard, "ultraMaskedEditMaximumValue").Text = maximum;
            Field<UltraMaskedEdit>(wizard, "ultraMaskedEditDefaultValue").Text = value;
            // The handler is private and is looked up by name; if the name does not match,
            // GetMethod returns null and the call throws.
            typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("buttonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
            return wizard.DialogResult;
        }

        [Fact]
        public void WizardStoresTheEditedValuesAndGivesTheBlockAFreeSlot()
        {
            // First occupies slot 0 of the two, so the only slot left for Second is 1.
            Block("First", 0);
            SelraTorFunctionBlock block = Block("Second", -1);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    // The form shows the stored default 1.5 and enables only the minimum field,
                    // matching the flags set in Block.
                    Assert.Equal("1.5", Field<UltraMaskedEdit>(wizard, "ultraMaskedEditDefaultValue").Text);
                    Assert.True(Field<UltraMaskedEdit>(wizard, "ultraMaskedEditMinimumValue").Enabled);
                    Assert.False(Field<UltraMaskedEdit>(wizard, "ultraMaskedEditMaximumValue").Enabled);
                    Field<CheckBox>(wizard, "checkBoxNonVolatileFloat").Checked = true;
                    Assert.Equal(DialogResult.OK, Ok(wizard, "-10", "50", "-2.5"));
                    Assert.True(wizard.DataChanged);
                    Assert.True(wizard.ValidateConfig(elements));
                }
                // After OK the block holds slot 1, the edited default and limits as doubles, and
                // both check boxes as the string "True".
                Assert.Equal(new object[] { 1L, -2.5, "True", "True", -10.0, 50.0 },
                    new[] { "Functionblock_ID", "Default", "Non-Volatile Floats", "MaximumEnabled", "Minimum", "Maximum" }.Select(block.Setting));
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void OkWantsTheMinimumBelowTheMaximumAndTheDefaultWithinBoth()
        {
            SelraTorFunctionBlock block = Block("First", 0);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                // Each refused OK leaves the dialog open. Equal limits of 10 and 10 break the
                // minimum-below-maximum rule, and defaults of 10.5 and -0.5 lie outside 0..10.
                Assert.Equal(DialogResult.None, Ok(wizard, "10", "10", "10"));
                Assert.Equal(DialogResult.None, Ok(wizard, "0", "10", "10.5"));
                Assert.Equal(DialogResult.None, Ok(wizard, "0", "10", "-0.5"));
                // The refusals stored nothing, so the block still has its original default.
                Assert.Equal(1.5, block.Setting("Default"));
                // A default equal to the maximum is accepted.
                Assert.Equal(DialogResult.OK, Ok(wizard, "0", "10", "10"));
                Assert.Equal(10.0, block.Setting("Default"));
                // There is one message per refusal, in the order of the attempts.
                Assert.Equal(3, closer.Texts.Count);
                Assert.Contains("must be below the maximum", closer.Texts[0]);
                Assert.All(closer.Texts.Skip(1), x => Assert.Contains("outside the limits", x));
            }
        }

        [Fact]
        public void ChannelsStayUniqueAndWithinTheDeviceCount()
        {
            Block("First", 0);
            SelraTorFunctionBlock second = Block("Second", 0);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(second))
                {
                    Assert.False(wizard.ValidateConfig(elements)); // both on slot 0
                    Assert.Equal(DialogResult.OK, Ok(wizard, "-10", null, "1.5"));
                    Assert.Equal(1L, second.Setting("Functionblock_ID")); // moved to the free slot
                    Assert.True(wizard.ValidateConfig(elements));
                }
                // With First on 0 and Second now on 1, both slots are taken, so Third cannot be
                // placed.
                SelraTorFunctionBlock third = Block("Third", -1);
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(third))
                {
                    Assert.Equal(DialogResult.None, Ok(wizard, "-10", null, "1.5")); // the device holds two
                    Assert.False(wizard.ValidateConfig(elements));
                }
                // The messages appear in order: the duplicate found by the first validation, the
                // refused OK, and the last validation, which names the block and the device's
                // count.
                Assert.Equal(3, closer.Texts.Count);
                Assert.Contains("duplicated", closer.Texts[0]);
                Assert.Contains("holds 2", closer.Texts[1]);
                Assert.Contains("Maximum Count : 2", closer.Texts[2]);
                Assert.Contains("Third", closer.Texts[2]);
            }
        }
    }
}
