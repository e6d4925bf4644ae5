/*
 * Exercises the W015 catalogue wizard on HighSide blocks. A block is opened, its channel and its
 * two current-limit editors are changed, and OK is clicked. The test then reads back the stored
 * settings and the renamed block. A second test covers a stored channel past the list and the rule
 * that ValidateConfig checks only PBX90 blocks.
 */
extern alias W015;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W015::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class HighSideWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public HighSideWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlock Block(string nameSpace, string name, long channel)
        {
            SelraTorFunctionBlock block = elements.AddBlock("HighSide", nameSpace, name, client);
            // Each block starts with a current limit value of 10.0 and a time of 50.0, which the
            // editors must show on load.
            block.SetSettings("Channel", 3, channel, "CurrentLimitValue", 2, 10.0, "CurrentLimitTime", 2, 50.0);
            return block;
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
            SelraTorFunctionBlock block = Block("PBX90.IO", "HighSide : A", 0);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    UltraNumericEditor cutOff = Field<UltraNumericEditor>(wizard, "touCutOff");
                    UltraNumericEditor time = Field<UltraNumericEditor>(wizard, "touFrequency");
                    // The cut-off editor shows the value as a whole number (10), while the time
                    // editor keeps the real number 50.0.
                    Assert.Equal(new object[] { 0, 10, 50.0 }, new object[] { Field<UltraComboEditor>(wizard, "cboChannelValue").SelectedIndex, cutOff.Value, time.Value });
                    Field<UltraComboEditor>(wizard, "cboChannelValue").SelectedIndex = 2;
                    cutOff.Value = 12;
                    // The new value 12 and time 30.0 are typed straight into the editors, next to
                    // a new channel choice of index 2.
                    time.Value = 30.0;
                    Field<UltraButton>(wizard, "btnOk").PerformClick();
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.True(wizard.DataChanged);
                    Assert.True(wizard.ValidateConfig(elements));
                }
                Assert.Empty(closer.Texts);
            }
            // The whole number 12 typed into the cut-off editor is stored as 12.0.
            Assert.Equal(new object[] { 2L, 12.0, 30.0 }, new[] { block.Setting("Channel"), block.Setting("CurrentLimitValue"), block.Setting("CurrentLimitTime") });
            // The letter follows the index: 0 gives A, so index 2 gives C.
            Assert.Equal("HighSide : C", block.Name);
        }

        [Fact]
        public void ChannelPastTheListIsNotLoadedAndOnlyPbx90BlocksAreValidated()
        {
            // Channel 4 lies past the list, so the load selects nothing and reports invalid data.
            SelraTorFunctionBlock block = Block("PBX90.IO", "HighSide : E", 4);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    Assert.Equal(-1, Field<UltraComboEditor>(wizard, "cboChannelValue").SelectedIndex);
                    Assert.Contains("No valid configuration data available!", closer.Texts.Single());

                    block.SetSettings("Channel", 3, 0);
                    Block("PBX190.IO", "not configured PBX190", -1); // the wizard hands no PBX190 channels: not checked
                    // Back on channel 0, the PBX90 block passes. The PBX190 block at -1 is not
                    // counted.
                    Assert.True(wizard.ValidateConfig(elements));
                    block.SetSettings("Channel", 3, -1);
                    // An unset channel on the PBX90 block fails validation.
                    Assert.False(wizard.ValidateConfig(elements));
                }
                // Texts[1] is the message from the failing ValidateConfig, coming after the load
                // error in Texts[0].
                Assert.Contains("There is one not configured HighSide FunctionBlock", closer.Texts[1]);
            }
        }
    }
}
