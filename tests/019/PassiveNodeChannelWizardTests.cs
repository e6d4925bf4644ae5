/*
 * Exercises the W019 catalogue wizard on PowerOutput blocks in PassiveNode.IO, each with a channel
 * and a linked channel. The first test checks that channels held by another block carry a star. It
 * also checks that picking the same entry in both combos keeps OK disabled, then stores channels
 * and current limits and renames the block. The second test walks ValidateConfig from an unset
 * block, through a shared linked channel, to a passing setup.
 */
extern alias W019;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using W019::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class PassiveNodeChannelWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public PassiveNodeChannelWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlock Block(string name, long channel, long linked)
        {
            SelraTorFunctionBlock block = elements.AddBlock("PowerOutput", "PassiveNode.IO", name, client);
            // Current limits start at 0.0, so the editors must be set before the values are
            // checked.
            block.SetSettings("Channel", 3, channel, "LinkedChannel", 3, linked, "CurrentLimitValue", 2, 0.0, "CurrentLimitTime", 2, 0.0);
            return block;
        }

        [Fact]
        public void WizardStoresChannelsAndCurrentLimitAndRenamesTheBlock()
        {
            // "Other" holds channels 0 and 3, which become the starred entries OUT1* and OUT4*.
            Block("Other", 0, 3);
            // The block under test starts with both channels unset (-1).
            SelraTorFunctionBlock block = Block("Out", -1, -1);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } })
            {
                wizard.Show();
                UltraComboEditor channel = Field<UltraComboEditor>(wizard, "NumericSpeedSignCombo");
                UltraComboEditor linked = Field<UltraComboEditor>(wizard, "NumericSpeedCombo");
                UltraButton ok = Field<UltraButton>(wizard, "okbutton");
                // Only the channels of other blocks are starred. The block's own -1 values mark
                // nothing.
                Assert.Equal(new[] { "OUT1*", "OUT2", "OUT3", "OUT4*" }, channel.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));
                Assert.Contains("already in use", Field<UltraLabel>(wizard, "labelCustomDataInfo").Text);

                channel.SelectedIndex = 1;
                linked.SelectedIndex = 1; // the same selection twice is refused
                Assert.False(ok.Enabled);
                // Index 2 differs from the channel's index 1, which clears the clash.
                linked.SelectedIndex = 2;
                // NumericSpeedSign feeds CurrentLimitValue and NumericSpeed feeds
                // CurrentLimitTime, as the stored 12.0 and 5.0 show.
                Field<UltraNumericEditor>(wizard, "NumericSpeedSign").Value = 12;
                Field<UltraNumericEditor>(wizard, "NumericSpeed").Value = 5;
                Assert.True(ok.Enabled);
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.DataChanged);
                // Each name is passed through block.Setting, giving channel 1, linked 2, and the
                // two limits as reals.
                Assert.Equal(new object[] { 1L, 2L, 12.0, 5.0 }, new[] { "Channel", "LinkedChannel", "CurrentLimitValue", "CurrentLimitTime" }.Select(block.Setting));
                // Channel 1 gives the suffix OUT2.
                Assert.Equal("PowerOutput_OUT2", block.Name);
                Assert.True(wizard.ValidateConfig(elements));
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void ValidateConfigRejectsBlocksWithoutChannelAndChannelsUsedTwicePerClient()
        {
            SelraTorFunctionBlock first = Block("First", -1, -1);
            Block("Second", 1, 2);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                // First is unset, so message 0 names it.
                Assert.False(wizard.ValidateConfig(elements));
                first.SetSettings("Channel", 3, 0L, "LinkedChannel", 3, 2L); // linked of First = linked of Second
                Assert.False(wizard.ValidateConfig(elements));
                // Linked channel 3 is used by no other block, so validation passes and adds no
                // message.
                first.SetSettings("LinkedChannel", 3, 3L);
                Assert.True(wizard.ValidateConfig(elements));
                Assert.Equal(2, closer.Texts.Count);
                Assert.Contains("First", closer.Texts[0]);
                // Linked channel 2 shows as OUT3, counting from OUT1 at 0.
                Assert.Contains("'OUT3' is used more than once", closer.Texts[1]);
            }
        }
    }
}
