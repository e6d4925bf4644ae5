/*
 * Exercises the W014 catalogue wizard on IoChannel blocks. Each test builds blocks in a fresh
 * SelraTorElements under one client, opens the wizard on a single block, and drives its channel
 * combo and OK button. It then checks the stored Channel setting, the block's new name and what
 * ValidateConfig returns. The wizard's messages are gathered in closer.Texts, so an empty list
 * means none were raised.
 */
extern alias W014;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W014::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class IoChannelWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public IoChannelWizardTests()
        {
            // Every block made by Block hangs on this one client, so channel use is compared among
            // all of them.
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlock Block(string nameSpace, string name, long channel)
        {
            // The namespace picks the channel list the wizard loads: PBX90.IO gives the four
            // entries A1 to A4 and PBX190.IO gives eight, as the asserts below expect.
            SelraTorFunctionBlock block = elements.AddBlock("IoChannel", nameSpace, name, client);
            block.SetSettings("Channel", 3, channel);
            return block;
        }

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            // The wizard sees only Elements and the one block in SelectedFunctionBlocks. Show runs
            // its Load, which fills the combo before the caller reads it.
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardStoresTheChosenChannelAndRenamesTheBlock()
        {
            SelraTorFunctionBlock block = Block("PBX90.IO", "IoChannel - A1", 0);
            Block("PBX90.IO", "other", 1);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    UltraComboEditor channels = Field<UltraComboEditor>(wizard, "comboBoxChannelValue");
                    // The block "other" holds channel 1, so only the second entry carries the
                    // in-use mark. The block's own channel 0 is shown unmarked.
                    Assert.Equal(new[] { "A1", "A2 (ALREADY USED)", "A3", "A4" }, channels.Items.Cast<ValueListItem>().Select(x => x.DisplayText));
                    Assert.Equal(0, channels.SelectedIndex);
                    UltraButton ok = Field<UltraButton>(wizard, "btOk");
                    Assert.False(ok.Enabled);
                    // Index 2 is A3. It is stored as channel 2, and the name suffix changes from
                    // A1 to A3.
                    channels.SelectedIndex = 2;
                    ok.PerformClick();
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.True(wizard.DataChanged);
                    Assert.True(wizard.ValidateConfig(elements));
                }
                Assert.Empty(closer.Texts);
            }
            // These checks run after both using blocks, so they see what the block keeps once the
            // wizard is disposed.
            Assert.Equal(2L, block.Setting("Channel"));
            Assert.Equal("IoChannel - A3", block.Name);
        }

        [Fact]
        public void CatalogueChoosesTheChannelListAndAChannelUsedTwiceFailsValidation()
        {
            SelraTorFunctionBlock pbx190 = Block("PBX190.IO", "IoChannel - B1", 4);
            SelraTorFunctionBlock block = Block("PBX90.IO", "IoChannel - A4", 3);
            Block("PBX90.IO", "other", 1);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(pbx190))
                {
                    // Eight entries for a PBX190.IO block, against four for PBX90.IO.
                    Assert.Equal(8, Field<UltraComboEditor>(wizard, "comboBoxChannelValue").Items.Count);
                }
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    Field<UltraComboEditor>(wizard, "comboBoxChannelValue").SelectedIndex = 1; // "A2 (ALREADY USED)"
                    Field<UltraButton>(wizard, "btOk").PerformClick();
                    Assert.Equal("IoChannel - A2", block.Name); // the marker stays out of the name
                }
                // An empty wizard still validates the elements passed in. The A4 block now sits on
                // channel 1 like "other" at the same client, so validation fails.
                using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
                {
                    Assert.False(wizard.ValidateConfig(elements));
                }

                block.SetSettings("Channel", 3, 4); // one past the four PBX90 channels: not loaded, the wizard stays disabled
                using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } })
                {
                    Assert.Null(ShowForLoadError(wizard)); // Load ran through
                    UltraComboEditor channels = Field<UltraComboEditor>(wizard, "comboBoxChannelValue");
                    // Stored channel 4 matches no entry, so nothing is selected.
                    Assert.Equal(-1, channels.SelectedIndex);
                    channels.SelectedIndex = 0;
                    // Even after a listed channel is picked, OK stays disabled because the load
                    // did not finish.
                    Assert.False(Field<UltraButton>(wizard, "btOk").Enabled);
                }
                // Single proves the duplicate report from ValidateConfig is the only message in
                // the test. The failed load and the PBX190 block added none.
                Assert.Contains("Blocks configured as A2 (PBX PBX 1):", closer.Texts.Single());
            }
        }
    }
}
