/*
 * Checks the chooser form of the catalogue wizard, taken from the assembly behind the W027 alias
 * so its type names can coexist with those of other referenced assemblies. Shown over two blocks,
 * the wizard lists every block, keeps OK disabled until one is chosen, and records that choice
 * when OK is clicked.
 */
extern alias W027;

using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using W027::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class FunctionBlockChooserWizardTests
    {

        [Fact]
        public void ChooserListsTheConfigurationsBlocksAndTheChoiceEnablesOk()
        {
            SelraTorElements elements = new SelraTorElements();
            // Blocks are added in this order, and the list's data values must follow it.
            SelraTorFunctionBlock first = elements.AddBlock("Sensor", "PBX190.IO", "Engine Speed", null);
            SelraTorFunctionBlock second = elements.AddBlock("OneDLookupTable", "Function.Curve", "Curve1", null);

            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { second } })
            {
                wizard.Show();
                UltraComboEditor choice = Field<UltraComboEditor>(wizard, "_myChoice");
                UltraButton ok = Field<UltraButton>(wizard, "OKButton");
                Assert.Equal(new object[] { first, second }, choice.Items.Cast<ValueListItem>().Select(x => x.DataValue));
                Assert.False(ok.Enabled);

                // Index 1 picks the second block, which both enables OK and stores that block in
                // _selectedFunctionBlock.
                choice.SelectedIndex = 1;
                Assert.True(ok.Enabled);
                Assert.Same(second, Field<SelraTorFunctionBlock>(wizard, "_selectedFunctionBlock"));
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                // Closing with OK yields DialogResult.OK while DataChanged stays false.
                Assert.False(wizard.DataChanged);
                Assert.True(wizard.ValidateConfig(elements));
            }
        }
    }
}
