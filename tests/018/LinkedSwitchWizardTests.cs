/*
 * Exercises the W018 catalogue wizard on HighSideSwitch blocks. These store their channel under
 * SwitchChannel, next to a linked channel and two current-limit settings. The tests drive the
 * combos, check in-use marks and the rule that both channels must differ, and finish through the
 * private button_ok_Click handler. Other tests cover a load that fails on a stored channel past
 * the list, and ValidateConfig on unset or doubly used channels. The messages raised are read from
 * closer.Texts.
 */
extern alias W018;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W018::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class LinkedSwitchWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public LinkedSwitchWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlock Block(string name, long channel, long linked, SelraTorClient owner = null)
        {
            // The namespace uses slashes, and the owner defaults to PBX 1.
            SelraTorFunctionBlock block = elements.AddBlock("HighSideSwitch", "NORREFEN/PBX190/IO", name, owner ?? client);
            // The channel key here is SwitchChannel, not Channel, so every read and write in these
            // tests uses that name.
            block.SetSettings("SwitchChannel", 3, channel, "LinkedChannel", 3, linked, "CurrentLimitValue", 2, 10.5, "CurrentLimitTime", 2, 5.0);
            return block;
        }

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardStoresTheChosenChannelsAndLimitAndRenamesTheBlock()
        {
            // The name ends in CH3 while the channel is 2, because the display counts from CH1 at
            // index 0.
            SelraTorFunctionBlock block = Block("HighSideSwitch_CH3", 2, 3);
            // "Other" takes channel 0 and has no linked channel, so only CH1 is marked as in use.
            Block("Other", 0, -1);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                UltraComboEditor channel = Field<UltraComboEditor>(wizard, "comboBox_clientFB");
                UltraComboEditor linked = Field<UltraComboEditor>(wizard, "comboBox_Client");
                UltraButton ok = Field<UltraButton>(wizard, "button_ok");
                // The stored channels 2 and 3 are preselected.
                Assert.Equal(new[] { 2, 3 }, new[] { channel.SelectedIndex, linked.SelectedIndex });
                Assert.Equal("CH1 (in use)", channel.Items[0].DisplayText);

                channel.SelectedIndex = 3; // the same as the linked channel
                Assert.False(ok.Enabled);
                Assert.Equal("The switch channel and the linked channel must be different.", Field<UltraLabel>(wizard, "lab_Infodescription").Text);
                // Index 1 (CH2) is free and differs from linked channel 3, which enables OK again.
                channel.SelectedIndex = 1;
                Assert.True(ok.Enabled);
                // This editor feeds CurrentLimitValue: 12.75 appears there in the check below.
                Field<UltraNumericEditor>(wizard, "numericEditor_OverLoad").Value = 12.75;
                // The handler is private, so it is invoked by reflection with a null sender.
                typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("button_ok_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.DataChanged);
                Assert.True(wizard.ValidateConfig(elements));
                Assert.Empty(closer.Texts);
            }
            // Index 1 gives the suffix CH2.
            Assert.Equal("HighSideSwitch_CH2", block.Name);
            // CurrentLimitTime keeps 5.0 because its editor was not touched.
            Assert.Equal(new object[] { 1L, 3L, 12.75, 5.0 }, new[] { block.Setting("SwitchChannel"), block.Setting("LinkedChannel"), block.Setting("CurrentLimitValue"), block.Setting("CurrentLimitTime") });
        }

        [Fact]
        public void LoadReportsAStoredChannelBeyondTheList()
        {
            SelraTorFunctionBlock block = elements.AddBlock("HighSideSwitch", "NORREFEN/PBX190/IO", "Broken", null); // no client: the lists do not read its channel
            // SwitchChannel 4 lies one past the four entries, so the load finds no entry to
            // select.
            block.SetSettings("SwitchChannel", 3, 4L, "LinkedChannel", 3, 0L, "CurrentLimitValue", 2, 10.5, "CurrentLimitTime", 2, 5.0);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                Assert.Equal(-1, Field<UltraComboEditor>(wizard, "comboBox_clientFB").SelectedIndex);
                // The load raises exactly one message, saying the stored data does not fit the
                // wizard.
                Assert.Contains("do not match this wizard", Assert.Single(closer.Texts));
            }
        }

        [Fact]
        public void ValidateConfigRejectsUnsetChannelsAndChannelsUsedTwiceAtOneClient()
        {
            SelraTorFunctionBlock unset = Block("Unset", -1, -1);
            Block("First", 0, 1);
            Block("Second", 1, 2); // channel 1 is the first block's linked channel
            // "Elsewhere" reuses channels 0 and 1 at PBX 2. Duplicates count only within one
            // client.
            Block("Elsewhere", 0, 1, elements.AddClient("PBX 2", ClientTypes.ePXModules));
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                // The first call reports only the unset block, which is message 0.
                Assert.False(wizard.ValidateConfig(elements));
                unset.SetSettings("SwitchChannel", 3, 3L);
                Assert.False(wizard.ValidateConfig(elements));
                Assert.Equal(2, closer.Texts.Count);
                Assert.Contains("Unset (PBX 1)", closer.Texts[0]);
                // CH2 is channel 1, used by First as its linked channel and by Second as its
                // switch channel.
                Assert.Contains("CH2 is used more than once at client PBX 1", closer.Texts[1]);
                Assert.Contains("First", closer.Texts[1]);
                Assert.Contains("Second", closer.Texts[1]);
                Assert.DoesNotContain("Elsewhere", closer.Texts[1]);
            }
        }
    }
}
