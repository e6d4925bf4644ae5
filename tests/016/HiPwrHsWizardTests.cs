/*
 * Exercises the W016 catalogue wizard on HiPwrHS blocks, which carry both a channel and a linked
 * channel. The first test opens the wizard and checks in-use marks and the info label. It also
 * checks the rule that both channels must differ, then finishes through the private Finish_Click
 * handler. The second test calls ValidateConfig on a wizard with no selection to cover unset
 * channels and channels used twice at one client.
 */
extern alias W016;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W016::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class HiPwrHsWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public HiPwrHsWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlock Block(string name, long channel, long linked, SelraTorClient owner = null)
        {
            // All blocks share the namespace PBX190.IO.HiPwrHS. The owner defaults to PBX 1 unless
            // a test passes another client.
            SelraTorFunctionBlock block = elements.AddBlock("HiPwrHS", "PBX190.IO.HiPwrHS", name, owner ?? client);
            block.SetSettings("Channel", 3, channel, "LinkedChannel", 3, linked, "CurrentLimitValue", 2, 20.0, "CurrentLimitTime", 2, 1.5);
            return block;
        }

        [Fact]
        public void WizardStoresTheChosenChannelsAndRenamesTheBlock()
        {
            SelraTorFunctionBlock block = Block("HiPwrHS_HS1", 0, 1);
            Block("Other", 2, -1);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } })
            {
                wizard.Show();
                UltraComboEditor channel = Field<UltraComboEditor>(wizard, "cmb_Name");
                UltraComboEditor linked = Field<UltraComboEditor>(wizard, "cmb_LinkedChannel");
                UltraButton finish = Field<UltraButton>(wizard, "btn_Finish");
                // The stored channel 0 and linked channel 1 are preselected on load.
                Assert.Equal(new[] { 0, 1 }, new[] { channel.SelectedIndex, linked.SelectedIndex });
                // Display names count from HS1 at index 0, so channel 2 of the block "Other" shows
                // as HS3 with the in-use mark.
                Assert.Equal("HS3   (in use)", channel.Items[2].DisplayText); // taken by the other block
                Assert.Equal("Some channels are already used by other function blocks.", Field<UltraLabel>(wizard, "l_NoSupport").Text);

                channel.SelectedIndex = 1; // the same as the linked channel
                Assert.False(finish.Enabled);
                Assert.Equal("The channel and the linked channel must be different.", Field<UltraLabel>(wizard, "l_NoSupport").Text);
                // Index 3 (HS4) is free and differs from the linked channel, which enables Finish
                // again.
                channel.SelectedIndex = 3;
                Assert.True(finish.Enabled);
                Field<UltraNumericEditor>(wizard, "c_ed_CurrentLimitTime").Value = 2.25;
                // Finish_Click is private, so it is reached by reflection. It runs with a null
                // sender.
                typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("Finish_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.DataChanged);
                Assert.True(wizard.ValidateConfig(elements));
                Assert.Empty(closer.Texts);
            }
            // The name suffix follows the chosen channel: index 3 gives HS4.
            Assert.Equal("HiPwrHS_HS4", block.Name);
            // CurrentLimitValue keeps 20.0 because only the time editor was changed.
            Assert.Equal(new object[] { 3L, 1L, 20.0, 2.25 }, new[] { block.Setting("Channel"), block.Setting("LinkedChannel"), block.Setting("CurrentLimitValue"), block.Setting("CurrentLimitTime") });
        }

        [Fact]
        public void ValidateConfigRejectsUnsetChannelsAndChannelsUsedTwiceAtOneClient()
        {
            SelraTorFunctionBlock unset = Block("Unset", -1, -1);
            Block("First", 0, 1);
            Block("Second", 1, 2); // channel 1 is the first block's linked channel
            // The "Elsewhere" block reuses channels 0 and 1 at PBX 2. Duplicates count only within
            // one client.
            Block("Elsewhere", 0, 1, elements.AddClient("PBX 2", ClientTypes.ePXModules));
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                // The first call reports only the unset block. The duplicate surfaces in the
                // second call, once Unset has a channel.
                Assert.False(wizard.ValidateConfig(elements));
                unset.SetSettings("Channel", 3, 3L);
                Assert.False(wizard.ValidateConfig(elements));
                Assert.Equal(2, closer.Texts.Count);
                Assert.Contains("Unset (PBX 1)", closer.Texts[0]);
                // HS2 is channel 1: First's linked channel and Second's channel.
                Assert.Contains("HS2 is used more than once at client PBX 1", closer.Texts[1]);
                Assert.Contains("First", closer.Texts[1]);
                Assert.Contains("Second", closer.Texts[1]);
                Assert.DoesNotContain("Elsewhere", closer.Texts[1]);
            }
        }
    }
}
