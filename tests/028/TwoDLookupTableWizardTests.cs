/*
 * Checks the two-D lookup table wizard without opening its form: the tests use the block settings,
 * the size dialog and the OK handler that the wizard's handlers rely on. The first test writes
 * table settings through FunctionBlockSettings to a block and reads them back. The second checks
 * the size dialog's limit. The third builds a wizard without running its constructor, sets only
 * the fields the OK handler reads, and calls that handler through reflection.
 */
extern alias TwoDWizard;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using TwoDWizard::NORREFEN.SelraTor.Designer;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    /// <summary>
    /// The wizard form and its Map load the 3-D chart of the characteristic view, a WPF control that
    /// Mono lacks; these tests go through the block settings and the size dialog that the wizard's
    /// Load, OK and resize handlers use.
    /// </summary>
    public class TwoDLookupTableWizardTests
    {
        [Fact]
        public void TableSettingsAreWrittenToTheBlockAndReadBack()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorFunctionBlock block = elements.AddBlock("TwoDLookupTable", "Function.Map", "Map1", null);
            // Each setting is given as a name, a number and a value; zero counts and empty strings
            // make up the default state that CheckIfDefault detects.
            block.SetSettings("BreakpointsColumnCount", 3, 0, "BreakpointsRowCount", 3, 0, "BreakpointsColumn", 4, "", "BreakpointsRow", 4, "",
                "TableData1", 4, "", "TableData2", 4, "", "TableData3", 4, "", "TableData4", 4, "", "LookupMethod", 3, 0, "Unit", 1, "mm");

            // a block with default settings is new: Load asks for the table size
            FunctionBlockSettings settings = new FunctionBlockSettings(SelraTorFunctionBlockConfiguration.GetSettingDataTable(block));
            Assert.True(FunctionBlockSettings.CheckIfDefault(settings));

            // what OK stores for a 10 x 7 table: the values go in chunks of 64 to TableData1..4
            settings.BreakpointsColumn = new float[] { 1, 2, 4 };
            // A 10 x 7 table holds 70 values, so TableData below runs from 0 to 34.5 in steps of
            // 0.5.
            settings.BreakpointsColumnCount = 10;
            settings.BreakpointsRowCount = 7;
            settings.TableData = Enumerable.Range(0, 70).Select(x => x / 2f).ToArray();
            settings.LookupMethod = 1;
            SelraTorFunctionBlockConfiguration.SetSettingPipeString(block, settings.ApplyChangesToDataTable(), true);
            Assert.Equal(10L, block.Setting("BreakpointsColumnCount"));
            Assert.Equal(1L, block.Setting("LookupMethod"));
            // Breakpoints are stored as the IEEE 754 single-precision hex of each float: 1 is
            // 3F800000, 2 is 40000000 and 4 is 40800000.
            Assert.Equal("3F800000,40000000,40800000", block.Setting("BreakpointsColumn"));
            Assert.Equal(64, ((string)block.Setting("TableData1")).Split(',').Length);
            // Values 64 to 69 spill into the second chunk: 64 / 2 = 32 is 42000000, and each 0.5
            // step adds 20000 to the hex, up to 34.5 as 420A0000.
            Assert.Equal("42000000,42020000,42040000,42060000,42080000,420A0000", block.Setting("TableData2"));
            // Only 70 values exist, so TableData3 (and TableData4) stay empty.
            Assert.Equal("", block.Setting("TableData3"));
            Assert.Equal("mm", block.Setting("Unit"));

            // Reading the block back must rebuild all 70 values from the two chunks.
            FunctionBlockSettings saved = new FunctionBlockSettings(SelraTorFunctionBlockConfiguration.GetSettingDataTable(block));
            Assert.False(FunctionBlockSettings.CheckIfDefault(saved));
            Assert.Equal(settings.TableData, saved.TableData);
            Assert.Equal(7L, saved.BreakpointsRowCount);
        }

        [Fact]
        public void SizeDialogAcceptsAtMostTheValuesTheDeviceHolds()
        {
            using (DialogCloser closer = new DialogCloser())
            using (TwoDLookupTableSetupMessageBox box = new TwoDLookupTableSetupMessageBox(16, 17))
            {
                // Show instead of ShowDialog keeps the test thread free; the message box from the
                // rejected OK is caught by closer.
                box.Show();
                System.Windows.Forms.Button ok = (System.Windows.Forms.Button)box.Controls.Find("btnOK", true)[0];
                ok.PerformClick();
                // The starting size of 16 x 17 is 272 values, more than 256, so OK is refused.
                Assert.NotEqual(DialogResult.OK, box.DialogResult);
                Assert.Contains("more than maximum number of 256 values", closer.Texts.Single());
                ((NumericUpDown)box.Controls.Find("nudRows", true)[0]).Value = 16;
                ok.PerformClick();
                // Once nudRows is set to 16, the size is 16 x 16 = 256, which is accepted.
                Assert.Equal(DialogResult.OK, box.DialogResult);
            }
        }

        [Fact]
        public void OkWarnsWhenTheDeviceDescriptionLacksTheTableCount()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            DeviceDescription device = SelraTorFixture.Device();
            device.ECU[0].Functionblocks[0].TwoDLookupTable = null; // a description loaded from an older pst
            client.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, device);
            SelraTorFunctionBlock block = elements.AddBlock("TwoDLookupTable", "Function.Map", "Map1", client);

            // the form's constructor stops at the 3-D chart; the OK handler needs only what is set here
            SelraTorFunctionBlockCatalogueWizard wizard = (SelraTorFunctionBlockCatalogueWizard)FormatterServices.GetUninitializedObject(typeof(SelraTorFunctionBlockCatalogueWizard));
            // Without this, the Form finalizer would later run on an object whose constructor
            // never ran.
            GC.SuppressFinalize(wizard);
            wizard.Elements = elements;
            typeof(SelraTorFunctionBlockCatalogueWizard).GetField("RelatedCatalogues", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, new List<string> { "TwoDLookupTable" });
            typeof(SelraTorFunctionBlockCatalogueWizard).GetField("CurrentBlock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(wizard, block);
            using (DialogCloser closer = new DialogCloser())
            {
                // Invoke wraps any exception from the handler in TargetInvocationException, so a
                // failure surfaces as that type.
                typeof(SelraTorFunctionBlockCatalogueWizard).GetMethod("ButtonOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, new object[] { null, EventArgs.Empty });
                Assert.NotEqual(DialogResult.OK, wizard.DialogResult);
                Assert.Contains("Please load the pst file again.", closer.Texts.Single());
            }
        }
    }
}
