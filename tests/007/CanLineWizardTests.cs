/*
 * Tests that the CAN line wizard lists the CAN lines from the device description set on a client,
 * renames a block after the line chosen in it, and marks lines that other blocks on the same
 * client already hold. The constructor adds one client and stores the device description on it
 * under HiddenDeviceDescriptionKey. Each test adds blocks, opens the wizard through Open, works
 * its controls and runs its private OK handler by reflection. It then checks the block name, the
 * CAN model loaded from the client, ValidateConfig and the message texts the DialogCloser caught.
 */
extern alias W007;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using W007::NORREFEN.SelraTor.Designer;
using Xunit;
using static NORREFEN.Tests.SelraTor.SelraTorFixture;

namespace NORREFEN.Tests.SelraTor
{
    public class CanLineWizardTests
    {
        /// <summary>
        /// The wizard reads the device description, names its channel setting and finds its catalogues'
        /// namespace by texts its string table hides; the accessors' stand-ins give them as these names.
        /// </summary>
        private const string HiddenDeviceDescriptionKey = "r3168685468";
        private const string HiddenChannelName = "r2101833465";
        private const string HiddenNamespace = "t4042403320.CAN";
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient client;

        public CanLineWizardTests()
        {
            client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            // The description is stored on the client, not on the elements, so
            // CANConfigModel.Load(client) finds the two interfaces after the wizard loads.
            client.SetWizardProperty(HiddenDeviceDescriptionKey, SelraTorFixture.Device());
        }

        /// <summary>
        /// Returns the line combo's display texts in list order, including any " (ALREADY USED)"
        /// suffix, so tests can compare the whole list at once.
        /// </summary>
        private static string[] Lines(SelraTorFunctionBlockCatalogueWizard wizard)
        {
            return Field<UltraComboEditor>(wizard, "_combodiCanLine").Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText).ToArray();
        }

        private SelraTorFunctionBlockCatalogueWizard Open(SelraTorFunctionBlock block)
        {
            // Show rather than ShowDialog, so the form loads and control returns at once for the
            // test to drive; callers dispose the wizard.
            SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard
            {
                Elements = elements,
                SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block }
            };
            wizard.Show();
            return wizard;
        }

        [Fact]
        public void WizardRenamesTheBlockAfterTheChosenLineAndTheConfigurationValidates()
        {
            SelraTorFunctionBlock block = elements.AddBlock("CAN_Line", HiddenNamespace, "Line1", client, valueIsInput: false);
            using (DialogCloser closer = new DialogCloser())
            {
                using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
                {
                    Assert.Equal(2, CANConfigModel.Load(client).Can.Count); // filled from the device description
                    Assert.Equal(new[] { "CAN A", "CAN B" }, Lines(wizard));
                    Assert.Contains("q2801314438", closer.Texts.Single()); // no line stored yet

                    // Index 1 picks CAN B, which enables OK; the handler is private, so it is
                    // invoked by reflection with a null sender.
                    Field<UltraComboEditor>(wizard, "_combodiCanLine").SelectedIndex = 1;
                    Assert.True(Field<UltraButton>(wizard, "_btnOK").Enabled);
                    typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("_btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
                    Assert.Equal(DialogResult.OK, wizard.DialogResult);
                }
                Assert.Equal("CAN_Line" + "s3384332858" + "CAN B", block.Name); // catalogue, separator, line
                // A bare wizard, without Elements or blocks set, validates whatever elements are
                // passed to ValidateConfig.
                using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
                {
                    Assert.True(wizard.ValidateConfig(elements));
                }
                // Still one text: neither OK nor validation added a message to the one shown at
                // load.
                Assert.Single(closer.Texts);
            }
        }

        [Fact]
        public void LinesOfOtherBlocksOnTheSamePowerboxAreMarkedUsed()
        {
            SelraTorFunctionBlock block = elements.AddBlock("CAN_Line", HiddenNamespace, "Line1", client, valueIsInput: false);
            elements.AddBlock("CAN_Line", HiddenNamespace, "Line2", client, valueIsInput: false).SetSettings(HiddenChannelName, 3, 1L);
            elements.AddBlock("CAN_Line", HiddenNamespace, "Other", elements.AddClient("PBX 2", ClientTypes.ePXModules), valueIsInput: false).SetSettings(HiddenChannelName, 3, 0L);
            using (DialogCloser closer = new DialogCloser())
            using (SelraTorFunctionBlockCatalogueWizard wizard = Open(block))
            {
                Assert.Equal(new[] { "CAN A", "CAN B (ALREADY USED)" }, Lines(wizard));
                // The label warns as soon as a listed line is in use.
                Assert.StartsWith("Please be aware", Field<UltraLabel>(wizard, "ultraLabel1").Text);
            }
        }
    }
}
