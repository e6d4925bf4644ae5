/*
 * Exercises the W017 catalogue wizard on PwrOut blocks in PBX90.IO. The first test changes the
 * channel and both current-limit editors, clicks OK, and checks the stored settings and the new
 * name. The second test shows that OK stays disabled for a block without a CurrentLimitTime
 * setting and for one whose stored channel lies past the list.
 */
extern alias W017;

using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W017::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class PowerOutputWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public PowerOutputWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardStoresChannelAndCurrentLimitAndRenamesTheBlock()
        {
            SelraTorFunctionBlock block = elements.AddBlock("PwrOut", "PBX90.IO", "PwrOut X2", client);
            // The settings are set here rather than through a helper, because the second test
            // needs a block without CurrentLimitTime.
            block.SetSettings("Channel", 3, 1, "CurrentLimitValue", 2, 5.0, "CurrentLimitTime", 2, 20.0);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    // the value setting shows in the whole-number editor neTime, the time in the real-number editor neValue
                    UltraNumericEditor value = Field<UltraNumericEditor>(wizard, "neTime");
                    UltraNumericEditor time = Field<UltraNumericEditor>(wizard, "neValue");
                    UltraComboEditor channels = Field<UltraComboEditor>(wizard, "comboIO");
                    // On load, channel 1 is selected, the value shows as the whole number 5 and
                    // the time as 20.0.
                    Assert.Equal(new object[] { 1, 5, 20.0 }, new object[] { channels.SelectedIndex, value.Value, time.Value });
                    // Index 3 renames "PwrOut X2" to "PwrOut X4".
                    channels.SelectedIndex = 3;
                    value.Value = 7;
                    time.Value = 35.5;
                    Field<UltraButton>(wizard, "btnOk").PerformClick();
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.True(wizard.DataChanged);
                    Assert.True(wizard.ValidateConfig(elements));
                }
                Assert.Empty(closer.Texts);
            }
            // The value 7 typed into the whole-number editor is stored as 7.0. The time 35.5 is
            // stored unchanged.
            Assert.Equal(new object[] { 3L, 7.0, 35.5 }, new[] { block.Setting("Channel"), block.Setting("CurrentLimitValue"), block.Setting("CurrentLimitTime") });
            Assert.Equal("PwrOut X4", block.Name);
        }

        [Fact]
        public void BlockWithoutTimeOrWithAChannelPastTheListCannotBeConfirmed()
        {
            SelraTorFunctionBlock noTime = elements.AddBlock("PwrOut", "PBX90.IO", "PwrOut X1", client);
            // This block has no CurrentLimitTime setting at all.
            noTime.SetSettings("Channel", 3, 0, "CurrentLimitValue", 2, 5.0);
            // on a Powerbox of its own: a channel past the list would break the channel marks of its neighbours
            SelraTorFunctionBlock pastList = elements.AddBlock("PwrOut", "PBX90.IO", "PwrOut X5", elements.AddClient("PBX 2", ClientTypes.ePXModules));
            // Channel 4 is one past the list, so the load finds no matching entry.
            pastList.SetSettings("Channel", 3, 4, "CurrentLimitValue", 2, 5.0, "CurrentLimitTime", 2, 20.0);
            // Both blocks must give the same outcome from the same steps.
            foreach (SelraTorFunctionBlock block in new[] { noTime, pastList })
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    // Picking a channel inside the list is not enough to enable OK for either
                    // block.
                    Field<UltraComboEditor>(wizard, "comboIO").SelectedIndex = 2;
                    Assert.False(Field<UltraButton>(wizard, "btnOk").Enabled);
                }
            }
        }
    }
}
