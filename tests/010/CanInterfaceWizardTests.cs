extern alias W010;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using W010::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class CanInterfaceWizardTests
    {
        // the wizard's hidden strings, as their stand-ins spell them: the client's device description key,
        // the setting row of the interface, and the namespace prefix ValidateConfig checks
        private const string DeviceKey = "t2277706401", ChannelRow = "t2985024442", Namespace = "s557786126.CAN";
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public CanInterfaceWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            client.SetWizardProperty(DeviceKey, SelraTorFixture.Device());
        }

        /// <summary>
        /// Shows the wizard for the block; an exception of its Load goes to Application.ThreadException
        /// (the form stays open) and is returned in loadError.
        /// </summary>
        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block, out Exception loadError)
        {
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } };
            loadError = ShowForLoadError(wizard);
            return wizard;
        }

        [Fact]
        public void WizardMarksTheUsedInterfaceAndNamesTheBlockAfterTheChosenOne()
        {
            SelraTorFunctionBlock used = elements.AddBlock("CAN_Interface", Namespace, "CanInterface1", client);
            used.SetSettings(ChannelRow, 3, 1L); // CAN B
            SelraTorFunctionBlock block = elements.AddBlock("CAN_Interface", Namespace, "CanInterface2", client);

            using (DialogCloser closer = new DialogCloser())
            {
                Exception loadError;
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block, out loadError))
                {
                    Assert.Null(loadError);
                    Assert.Contains("r3300040871", closer.Texts.Single()); // no interface stored yet
                    UltraComboEditor interfaces = Field<UltraComboEditor>(wizard, "comboBox1");
                    Assert.Equal(new[] { "CAN A", "CAN B (ALREADY USED)" }, interfaces.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));
                    Assert.True(Field<UltraLabel>(wizard, "label11").Visible);

                    UltraButton ok = Field<UltraButton>(wizard, "buttonOK");
                    Assert.False(ok.Enabled);
                    interfaces.SelectedIndex = 0;
                    ok.PerformClick();
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    Assert.False(wizard.DataChanged); // the block holds no interface row to write
                    Assert.Equal("CAN_Interfacep3776183336CAN A", block.Name);

                    // a block holding its row stops the validation at the settings' hidden column name
                    ArgumentException error = Assert.Throws<ArgumentException>(() => wizard.ValidateConfig(elements));
                    Assert.Contains("s3004904443", error.Message);
                }
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(used, out loadError))
                {
                    Assert.Contains("s3004904443", loadError.Message); // and so does its Load
                    Assert.Equal(2, Field<UltraComboEditor>(wizard, "comboBox1").Items.Count);
                }
            }
        }

        [Fact]
        public void ValidateConfigChecksOnlyBlocksWithAClientOfItsCatalogue()
        {
            SelraTorFunctionBlock block = elements.AddBlock("CAN_Interface", "PBX190.CAN", "Other", client);
            block.SetSettings(ChannelRow, 3, -1L);
            elements.AddBlock("CAN_Interface", Namespace, "NoClient", null).SetSettings(ChannelRow, 3, -1L);
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                Assert.True(wizard.ValidateConfig(elements));
            }
        }
    }
}
