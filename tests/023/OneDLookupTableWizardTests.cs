/*
 * Tests the one-dimensional lookup table wizard by calling its private load, save and step methods
 * by name, with no form shown. One test checks how the points are read from a block's
 * semicolon-separated input and output lists. It then checks how those lists are rebuilt, together
 * with the point count, after the user adds a point. The other test checks how the wizard judges a
 * point table, through the run button's enabled state and the status label's text.
 */
extern alias W023;

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using W023::NORREFEN.SelraTor.Designer;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    /// <summary>
    /// The wizard's grid and point checks name the point columns by hidden strings, whose stand-ins
    /// give accessor name and key ("v38465239" for the input, "v3669168489" for the output), while the
    /// table it binds names them "V" and "Y". So its Load stops where the grid lays out its columns;
    /// the steps after it are followed on a point table that also carries the stand-in names.
    /// </summary>
    public class OneDLookupTableWizardTests
    {
        /// <summary>
        /// Calls a private instance method by name. An exception thrown inside it comes back
        /// wrapped in a TargetInvocationException, which the first test relies on.
        /// </summary>
        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Writes a private instance field by name, so a test can give the wizard a block or a
        /// point table without Load.
        /// </summary>
        private static void Set(object owner, string name, object value)
        {
            owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
        }

        /// <summary>
        /// Reads a private instance field by name and casts it to T.
        /// </summary>
        private static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The point table under the stand-in names the checks read, and "V"/"Y" that the save reads.</summary>
        private static DataTable Points(params double[] xy)
        {
            DataTable table = new DataTable();
            table.Columns.Add("v38465239", typeof(double));
            table.Columns.Add("v3669168489", typeof(double));
            // This computed column mirrors the input column.
            table.Columns.Add("t3670280632", typeof(double), "v38465239");
            // V and Y are expression columns, so they always follow the first two columns and
            // cannot be written directly.
            table.Columns.Add("V", typeof(double), "v38465239");
            table.Columns.Add("Y", typeof(double), "v3669168489");
            // The arguments come in input and output pairs, so (1, 2, 3, 4) gives the rows (1,2)
            // and (3,4).
            for (int i = 0; i < xy.Length; i += 2)
            {
                // A NaN output becomes DBNull, which leaves that row incomplete.
                table.Rows.Add(xy[i], double.IsNaN(xy[i + 1]) ? (object)DBNull.Value : xy[i + 1]);
            }
            return table;
        }

        [Fact]
        public void WizardReadsThePointsOfItsBlockAndSavesTheEditedOnes()
        {
            SelraTorElements elements = new SelraTorElements();
            // The block has no client; the curve wizard does not need one for these steps.
            SelraTorFunctionBlock block = elements.AddBlock("OneDLookupTable", "Function.Curve", "Curve1", null);
            // The lists hold three points: inputs 0, 50, 100 in P1 and outputs 0, 5, 20 in Out.
            block.SetSettings("Count", 3, 3, "Out", 4, "0;5;20", "P1", 4, "0;50;100", "InputIndex", 3, 3);
            // This snapshot of all settings shows that the failed Load leaves the block unchanged.
            string settings = SelraTorFunctionBlockConfiguration.GetSettingPipeString(block);

            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } })
            {
                // The wizard is not shown, so Load is invoked directly with the wizard as sender.
                Exception e = Assert.Throws<TargetInvocationException>(() => Call(wizard, "SelraTorFunctionBlockCatalogueWizard_Load", wizard, EventArgs.Empty));
                Assert.StartsWith("Key not found: s1847360791", e.InnerException.Message); // the grid's first hidden column name
                Assert.Equal(settings, SelraTorFunctionBlockConfiguration.GetSettingPipeString(block));
                Assert.True(wizard.ValidateConfig(elements));
            }

            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard { Elements = elements, SelectedFunctionBlocks = new List<SelraTorFunctionBlock> { block } })
            {
                // This second wizard skips Load: the block and an empty point table are written
                // into it directly.
                Set(wizard, "functionBlock", block);
                Set(wizard, "catalogueTable", Points());
                // LoadSettings fills the table by pairing P1 with Out, giving (0,0), (50,5) and
                // (100,20).
                Assert.True((bool)Call(wizard, "LoadSettings"));
                DataTable points = Get<DataTable>(wizard, "catalogueTable");
                Assert.Equal(new object[] { 0d, 0d, 50d, 5d, 100d, 20d }, points.Rows.Cast<DataRow>().SelectMany(x => new[] { x["V"], x["Y"] }));
                // The selector's index follows the block's InputIndex of 3.
                Assert.Equal(3, Get<Infragistics.Win.UltraWinEditors.UltraComboEditor>(wizard, "chartTypeSelector").SelectedIndex);

                points.Rows.Add(150d, 30d); // the user adds a point; OK saves
                // A result of 0 means the save succeeded.
                Assert.Equal(0, System.Convert.ToInt32(Call(wizard, "SaveSettings")));
                Assert.True(wizard.DataChanged);
                // The count becomes 4, and the new point is appended to both lists as 150 and 30,
                // while InputIndex stays 3.
                Assert.Equal(new object[] { 4L, "0;5;20;30", "0;50;100;150", 3L }, new[] { "Count", "Out", "P1", "InputIndex" }.Select(block.Setting));
                Assert.True(wizard.ValidateConfig(elements));
            }
        }

        [Fact]
        public void PointsMustBeTwoToFortyTwoCompleteRowsWithRisingInputs()
        {
            using (SelraTorFunctionBlockCatalogueWizard wizard = new SelraTorFunctionBlockCatalogueWizard())
            {
                UltraButton run = Get<UltraButton>(wizard, "runButton");
                UltraLabel status = Get<UltraLabel>(wizard, "statusLabel");
                // Gives the wizard the table, lets it choose its step, and returns "run" when the
                // run button is enabled, or the status text otherwise.
                Func<DataTable, string> check = table =>
                {
                    Set(wizard, "catalogueTable", table);
                    Call(wizard, "DetermineWizardStep");
                    return run.Enabled ? "run" : status.Text;
                };
                // The numbers 0 to 83 make 42 points with rising inputs 0, 2, ..., 82, which is
                // the largest table accepted.
                double[] fortyTwo = Enumerable.Range(0, 84).Select(x => (double)x).ToArray();

                // A single point is too few, and each refused table shows its own status text.
                Assert.Equal("w460989018", check(Points(1, 2)));
                Assert.Equal("run", check(Points(fortyTwo)));
                // Adding the pair (90, 1) makes 43 points, one more than allowed.
                Assert.Equal("u330338321842t4027378028", check(Points(fortyTwo.Concat(new[] { 90d, 1d }).ToArray())));
                // The second row has no output.
                Assert.Equal("t2107219903", check(Points(1, 2, 3, double.NaN)));
                // The rows (3,4) and (3,5) repeat the input 3, so the inputs do not strictly rise.
                Assert.Equal("t4119412144", check(Points(1, 2, 3, 4, 3, 5)));
            }
        }
    }
}
