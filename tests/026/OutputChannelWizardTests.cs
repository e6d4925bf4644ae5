/*
 * Drives the output-channel wizard against an in-memory configuration of PwmOutput blocks that
 * share one client. Each test builds blocks through Output, then either shows the wizard or calls
 * ValidateConfig, and checks both the controls it fills and the settings it writes back. The first
 * test follows the interactive path: the channel list and message reflect the other blocks'
 * channels, and OK writes channel, frequency and name into the selected block. The second checks
 * that each rejected configuration leaves one dialog text.
 */
extern alias W026;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W026::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class OutputChannelWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts from fresh elements
        /// holding only this client.
        /// </summary>
        public OutputChannelWizardTests()
        {
            // Every block made by Output is attached to this one client, so all their channels
            // compete with each other.
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        /// <summary>
        /// An output block with the six settings the wizard reads (mode 3 is "Linked A").
        /// </summary>
        private SelraTorFunctionBlock Output(string name, long channel, long mode = 2, long linked = 0)
        {
            SelraTorFunctionBlock block = elements.AddBlock("PwmOutput", "Device.IO", name, client);
            block.SetSettings("Channel", 3, channel, "Mode", 3, mode, "LinkedChannel", 3, linked,
                "CurrentLimitValue", 2, 5.0, "CurrentLimitTime", 3, 100L, "Frequency", 2, 50.0);
            return block;
        }

        [Fact]
        public void WizardMarksUsedChannelsAndStoresTheChosenChannelAndFrequency()
        {
            // This block holds channel 1, which the wizard must then show as taken.
            Output("PwmOutput_OUT 2", 1);
            SelraTorFunctionBlock block = Output("PwmOutput_OUT 1", 0);

            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } })
            {
                wizard.Show();
                UltraComboEditor channel = Field<UltraComboEditor>(wizard, "cbChannel");
                // Channels are shown one-based, and the em space after OUT 2 marks channel 1 as
                // used by the other block.
                Assert.Equal(new[] { "OUT 1", "OUT 2\u2003", "OUT 3", "OUT 4" }, channel.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));
                Assert.Contains("already used", Field<UltraLabel>(wizard, "lblMessage").Text);
                // Mode 2, Output's default, is shown as PWM.
                Assert.Equal("PWM", Field<UltraComboEditor>(wizard, "cbMode").Text);

                // Index 2 is channel 2, shown as OUT 3; the checks after the using block find it
                // stored as 2 and the block renamed to PwmOutput_OUT 3.
                channel.SelectedIndex = 2;
                Field<UltraNumericEditor>(wizard, "nudFrequency").Value = 75.5;
                Assert.True(Field<UltraButton>(wizard, "btnOk").Enabled);
                // btnOk_Click is non-public, so it is invoked through reflection with a null
                // sender.
                typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("btnOk_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.ValidateConfig(elements));
            }
            // These checks run after the wizard is disposed, so they show the values were written
            // into the block itself; CurrentLimitValue keeps the 5.0 that Output set.
            Assert.Equal(2L, block.Setting("Channel"));
            Assert.Equal(75.5, block.Setting("Frequency"));
            Assert.Equal(5.0, block.Setting("CurrentLimitValue"));
            Assert.Equal("PwmOutput_OUT 3", block.Name);
        }

        [Fact]
        public void ValidateConfigRejectsIncompleteSettingsAndChannelsUsedTwiceOnAClient()
        {
            // Mode -1 leaves the block incomplete, so the first validation fails.
            SelraTorFunctionBlock unset = Output("Unset", 0, mode: -1);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                Assert.False(wizard.ValidateConfig(elements));
                unset.SetSettings("Mode", 3, 3L, "LinkedChannel", 3, -1L); // linked mode without its linked channel
                Assert.False(wizard.ValidateConfig(elements));
                // Linking to channel 1 completes Unset; that same channel becomes the clash once
                // Other is added below.
                unset.SetSettings("LinkedChannel", 3, 1L);
                Assert.True(wizard.ValidateConfig(elements));

                // channels are compared once the client catalogue is there too: Other takes Unset's linked channel
                elements.ElementFunctionBlockCatalogues.Add(new SelraTorFunctionBlockCatalogue("PwmOutput", "Client.IO"));
                Output("Other", 1);
                Assert.False(wizard.ValidateConfig(elements));

                // Each of the three failed validations left one text: the incomplete settings, the
                // missing linked channel, then channel 1 (OUT 2) claimed both by Unset's link and
                // by Other.
                Assert.Equal(3, closer.Texts.Count);
                Assert.Contains("Unset (PBX 1); ", closer.Texts[0]);
                Assert.Contains("Unset (PBX 1): linked channel missing", closer.Texts[1]);
                Assert.Contains("Channel OUT 2 on PBX 1:", closer.Texts[2]);
                Assert.Contains("- Other", closer.Texts[2]);
            }
        }
    }
}
