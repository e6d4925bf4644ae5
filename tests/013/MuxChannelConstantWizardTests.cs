/*
 * Tests the mux channel constant wizard, which offers four mux channels and a constant for one
 * selected block. With the settings rows given here, its load lists the channels but then throws,
 * because the settings lack the column s509689700. OK throws the same way, leaving the block
 * unchanged. With no block or with two blocks, the wizard shows a message and does not stay
 * visible.
 */
extern alias W013;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using W013::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class MuxChannelConstantWizardTests
    {
        private readonly SelraTorElements elements = new SelraTorElements();

        /// <summary>
        /// Shows the wizard for the blocks; an exception of its Load goes to Application.ThreadException
        /// (the form stays open) and is returned in loadError.
        /// </summary>
        private SelraTorFunctionBlockCatalogueWizard Open(out Exception loadError, params SelraTorFunctionBlock[] blocks)
        {
            // ToList lets a test pass no block at all, or the same block twice.
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = blocks.ToList() };
            // The fixture's ShowForLoadError shows the wizard and returns the exception its Load
            // raised, or null.
            loadError = ShowForLoadError(wizard);
            return wizard;
        }

        [Fact]
        public void WizardListsTheMuxChannelsAndStopsAtTheSettingColumnsItsStringTableNames()
        {
            // the rows are named as the code names them, by the stand-in text of its hidden accessors
            SelraTorFunctionBlock block = elements.AddBlock("MuxChannelConstant", "PBX190.Logic", "MuxConst1", null);
            // Row t2878191583 holds 7 and row r534121021 holds 1.
            block.SetSettings("t2878191583", 3, 7L, "r534121021", 3, 1L);
            Exception loadError;
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(out loadError, block))
            {
                Assert.Contains("s509689700", loadError.Message); // the settings' column names are hidden too
                UltraComboEditor channel = Field<UltraComboEditor>(wizard, "uc_mux_channel");
                Assert.Equal(new[] { "Mux channel 1", "Mux channel 2", "Mux channel 3", "Mux channel 4" }, channel.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));
                // The stored 7 is never selected, because load stopped at the exception.
                Assert.Equal(-1, channel.SelectedIndex);

                channel.SelectedIndex = 1;
                Field<UltraNumericEditor>(wizard, "uc_constant_value").Value = 9;
                // OK throws an ArgumentException naming t2238378676 before writing anything, so
                // DataChanged stays false and the setting still reads 7 afterwards.
                ArgumentException saveError = Assert.Throws<ArgumentException>(() => Field<UltraButton>(wizard, "ucOK").PerformClick());
                Assert.Contains("t2238378676", saveError.Message);
                Assert.False(wizard.DataChanged);
                // Validation passes even though the save failed.
                Assert.True(wizard.ValidateConfig(elements));
            }
            Assert.Equal(7L, block.Setting("t2878191583"));
        }

        [Fact]
        public void WizardClosesWithAMessageWithoutOrWithSeveralBlocks()
        {
            SelraTorFunctionBlock block = elements.AddBlock("MuxChannelConstant", "PBX190.Logic", "MuxConst1", null);
            using (DialogCloser closer = new DialogCloser())
            {
                Exception loadError;
                // First an empty block list, then the same block twice.
                foreach (SelraTorFunctionBlock[] blocks in new[] { new SelraTorFunctionBlock[0], new[] { block, block } })
                {
                    using (SelraTorFunctionBlockCatalogueWizard wizard = Open(out loadError, blocks))
                    {
                        // No exception: the wizard shows its message before it reaches the
                        // settings.
                        Assert.Null(loadError);
                        Assert.False(wizard.Visible);
                    }
                }
                // One message per opening, in loop order: empty list first, two blocks second.
                Assert.Equal(2, closer.Texts.Count);
                Assert.Contains("p2329856534", closer.Texts[0]);
                Assert.Contains("r1298644744", closer.Texts[1]);
            }
        }
    }
}
