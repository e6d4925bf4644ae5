/*
 * Tests the compare-to-constant wizard, which shows a block's "DI" setting as one of three
 * channels, matched by type id, and its "AI" setting as a constant, and writes both back on OK.
 * The first test round-trips a changed channel and constant, and the second shows that a missing
 * AI row or an unknown type id leaves no channel selected.
 */
extern alias W012;

using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using W012::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class CompareToConstantWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard
            {
                Elements = elements,
                SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block }
            };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardWritesTheChosenChannelAndConstantAndTheConfigurationValidates()
        {
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            SelraTorFunctionBlock block = elements.AddBlock("CompToConst", "PBX190.Logic", "Compare1", client);
            // DI holds type id 3510 and AI the constant 1.5.
            block.SetSettings("DI", 3, 3510L, "AI", 2, 1.5);

            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                UltraComboEditor channel = Field<UltraComboEditor>(wizard, "ultraCombo1");
                UltraNumericEditor constant = Field<UltraNumericEditor>(wizard, "ultraNumericEditor1");
                Assert.Equal(3, channel.Items.Count);
                Assert.Equal(1, channel.SelectedIndex); // 3510 is the second channel's type id
                Assert.Equal(1.5, constant.Value);

                // After OK DI reads 3511, so index 1 maps to 3510 and index 2 to 3511.
                channel.SelectedIndex = 2;
                constant.Value = 2.25;
                // OK here is a public button, so PerformClick runs it without reflection.
                Field<UltraButton>(wizard, "ultraButton1").PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(wizard.DataChanged);
                // Validation passes while this wizard is still open.
                Assert.True(wizard.ValidateConfig(elements));
            }
            Assert.Equal(3511L, block.Setting("DI"));
            Assert.Equal(2.25, block.Setting("AI"));

            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                Assert.Equal(2, Field<UltraComboEditor>(wizard, "ultraCombo1").SelectedIndex); // the saved channel reads back
            }
        }

        [Fact]
        public void LoadSelectsNothingWithoutBothRowsOrForAnUnknownTypeId()
        {
            // The block has no client; the wizard loads it all the same.
            SelraTorFunctionBlock block = elements.AddBlock("CompToConst", "PBX190.Logic", "Compare1", null);
            // Only the DI row is set, so with no AI row nothing is selected.
            block.SetSettings("DI", 3, 3510L);
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                Assert.Equal(-1, Field<UltraComboEditor>(wizard, "ultraCombo1").SelectedIndex);
            }
            // 3507 matches no channel's type id, so nothing is selected, yet AI's 4.0 still loads.
            block.SetSettings("DI", 3, 3507L, "AI", 2, 4.0);
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                Assert.Equal(-1, Field<UltraComboEditor>(wizard, "ultraCombo1").SelectedIndex);
                Assert.Equal(4.0, Field<UltraNumericEditor>(wizard, "ultraNumericEditor1").Value);
            }
        }
    }
}
