/*
 * Builds a FaultMemory over a small DataTable and checks the grid, the MIL lamp, the Clear event
 * and both export paths. Create gives columns a display format and a hidden flag through
 * FaultMemory's static helpers before the table is bound. The tests then read those settings back
 * from the grid's first band. Both exports are called through reflection: the text export
 * directly, and the Excel export by wiring FaultMemory's own non-public handlers to an
 * UltraGridExcelExporter. The written workbook is then read back with HSSFWorkbook.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using NORREFEN.Ixdalin.Controls;
using NPOI.HSSF.UserModel;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // FaultMemory: the fault table in its grid, the MIL lamp, the Clear button and both exports.
    [Collection("WinForms")]
    public class B_FaultMemoryTests
    {
        private static FaultMemory Create()
        {
            var table = new DataTable();
            table.Columns.Add("Code", typeof(int));
            table.Columns.Add("Text", typeof(string));
            table.Columns.Add("Internal", typeof(string));
            // The format set on the column before binding must reach the grid column; "X4" is the
            // standard four-digit hexadecimal format.
            FaultMemory.SetFormat(table.Columns[0], "X4");
            // The hidden column is hidden in the grid but still written by the text export, as its
            // header line shows.
            FaultMemory.SetHidden(table.Columns[2], true);
            table.Rows.Add(17, "Oil pressure", "a");
            table.Rows.Add(42, "Coolant", "b");
            return new FaultMemory { Size = new Size(400, 300), Data = table };
        }

        private static bool Lit(Color c)
        {
            // These are the channel ranges of the lamp's lit colour; an unlit lamp has no pixel
            // inside them.
            return c.R > 230 && c.G > 50 && c.G < 90 && c.B < 30;
        }

        [Fact]
        public void GridShowsTheTableAndTheLampFollowsItsState()
        {
            var fm = Create();
            using (B_DisplayTests.Host(fm))
            {
                var band = fm.DataGrid.DisplayLayout.Bands[0];
                Assert.Equal(2, fm.DataGrid.Rows.Count);
                Assert.Equal("X4", band.Columns[0].Format);
                Assert.True(band.Columns[2].Hidden);

                Control lamp = fm.Controls.Find("MIL", true)[0];
                Assert.Equal(0, B_DisplayTests.Count(lamp, Lit));
                fm.MILState = MILStates.On;
                Assert.True(B_DisplayTests.Count(lamp, Lit) > 10);

                // With a 20 ms interval, the lamp should go dark within the loop's 50 checks of 10
                // ms each. sawOff ends the loop at the first dark frame.
                fm.Interval = 20;
                fm.MILState = MILStates.Blink;
                bool sawOff = false;
                for (int i = 0; i < 50 && !sawOff; i++)
                {
                    System.Threading.Thread.Sleep(10);
                    sawOff = B_DisplayTests.Count(lamp, Lit) == 0;
                }
                Assert.True(sawOff);

                int cleared = 0;
                fm.Clear += delegate { cleared++; };
                ((System.Windows.Forms.Button)fm.Controls.Find("buttonClear", true)[0]).PerformClick();
                Assert.Equal(1, cleared);
            }
        }

        [Fact]
        public void ExportsWriteTheLampStateAboveTheTable()
        {
            var fm = Create();
            fm.MILState = MILStates.On;
            // GetTempFileName creates an empty file, while the .xls file next to it is only
            // created by the export. The finally block deletes both.
            string text = Path.GetTempFileName(), excel = Path.ChangeExtension(text, ".xls");
            try
            {
                typeof(FaultMemory).GetMethod("TextExport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(fm, new object[] { text });
                string[] lines = File.ReadAllLines(text);
                // The lamp state comes first, then an empty line, then the headers and the rows
                // separated by tabs, with the hidden column included.
                Assert.Equal("MIL\tOn", lines[0]);
                Assert.Equal("", lines[1]);
                Assert.Equal("Code\tText\tInternal", lines[2]);
                Assert.Equal("17\tOil pressure\ta", lines[3]);

                // The Excel export as ExportToExcel wires it, after its file dialog.
                using (var exporter = new UltraGridExcelExporter())
                {
                    // Binds a non-public FaultMemory method, with fm as its target, to the
                    // exporter's delegate type, so the handlers run the same way as in the real
                    // export.
                    Func<string, Type, Delegate> handler = (name, type) => Delegate.CreateDelegate(type, fm, typeof(FaultMemory).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic));
                    exporter.BeginExport += (BeginExportEventHandler)handler("exporter_BeginExport", typeof(BeginExportEventHandler));
                    exporter.HeaderCellExported += (HeaderCellExportedEventHandler)handler("exporter_HeaderCellExported", typeof(HeaderCellExportedEventHandler));
                    exporter.CellExported += (CellExportedEventHandler)handler("exporter_CellExported", typeof(CellExportedEventHandler));
                    exporter.EndExport += (EndExportEventHandler)handler("exporter_EndExport", typeof(EndExportEventHandler));
                    exporter.Export(fm.DataGrid, excel);
                }
                using (var stream = File.OpenRead(excel))
                {
                    var sheet = new HSSFWorkbook(stream).GetSheetAt(0);
                    Assert.Equal("MIL", sheet.GetRow(0).GetCell(0).StringCellValue);
                    // ToString is used because the lamp cell need not be a string cell. The
                    // headers sit in row 2 and the second fault in row 4, matching the text
                    // layout.
                    Assert.Equal("On", sheet.GetRow(0).GetCell(1).ToString());
                    Assert.Equal("Code", sheet.GetRow(2).GetCell(0).StringCellValue);
                    Assert.Equal("Coolant", sheet.GetRow(4).GetCell(1).StringCellValue);
                }
            }
            finally
            {
                File.Delete(text);
                File.Delete(excel);
            }
        }
    }
}
