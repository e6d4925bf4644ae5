/*
 * Drives the NORREFEN.Ixdalin.Controls DataGridView on a form that is really shown, so that its
 * inner RootControl builds cells, headers and the context menu as it does in use. Each test makes
 * a form with Host and the control with Grid or Curve. It then works only through RootControl's
 * selection and edit cycle, the menu items that Menu finds, and the clipboard, and reads the
 * results back from Value, the cell styles and the raised events. Calculations that open a modal
 * InputForm need AnswerInputForm started before the menu click, because the click returns only
 * once that form has closed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using Xunit;
using DataGridView = NORREFEN.Ixdalin.Controls.DataGridView;

namespace NORREFEN.Tests.Controls
{
    // The value table on a shown form. Keys are not sent: the grid maps them through user32,
    // which Mono lacks; the menu and the edit controls are used instead.
    public class A_DataGridViewTests
    {
        /// <summary>
        /// Each test disposes the returned form with using, and that also disposes the grid docked
        /// inside it.
        /// </summary>
        private static Form Host()
        {
            // Placed off the screen, so it covers no window that another test reads back.
            return new Form { ClientSize = new Size(500, 300), StartPosition = FormStartPosition.Manual, Location = new Point(3000, 3000) };
        }

        /// <summary>
        /// The control is added and the form shown before axes and values are set, and DoEvents
        /// then pumps the pending messages, so the cells exist when a test reads them. Value is
        /// indexed [x, y], so its first length must match the X axis and its second the Y axis: for
        /// X {0, 10, 20} and Y {1, 2} it is 3 by 2. Maximum 1000 lies above every value the tests
        /// write unless a test lowers it.
        /// </summary>
        private static DataGridView Grid(Form form, double[] x, double[] y, double[,] value)
        {
            var grid = new DataGridView { Dock = DockStyle.Fill, Maximum = 1000 };
            form.Controls.Add(grid);
            form.Show();
            grid.XAxisValue = x;
            grid.YAxisValue = y;
            grid.Value = value;
            Application.DoEvents();
            return grid;
        }

        /// <summary>
        /// Makes a one-row curve with X breakpoints 0, 10, 20 and so on, one per value, and no Y
        /// axis. For example, Curve(form, 1, 2, 3) gives X {0, 10, 20}, and Row reads back "1 2 3".
        /// </summary>
        private static DataGridView Curve(Form form, params double[] value)
        {
            return Grid(form, value.Select((v, i) => 10.0 * i).ToArray(), null, DataGridView.CreateValue(value));
        }

        /// <summary>
        /// Commits a value through the cell's editing control instead of keystrokes. EndEdit is the
        /// step that lets the control check limits and raise its events. The indexer takes the
        /// column (x) first and then the row (y).
        /// </summary>
        private static void Edit(DataGridView grid, int x, int y, string text)
        {
            grid.RootControl.CurrentCell = grid.RootControl[x, y];
            grid.RootControl.BeginEdit(true);
            grid.RootControl.EditingControl.Text = text;
            grid.RootControl.EndEdit();
        }

        /// <summary>
        /// The current cell is set before ClearSelection because setting it also selects that cell.
        /// Only the listed columns of row 0 stay selected afterwards. At least one column must be
        /// given.
        /// </summary>
        private static void Select(DataGridView grid, params int[] columns)
        {
            grid.RootControl.CurrentCell = grid.RootControl[columns[0], 0];
            grid.RootControl.ClearSelection();
            foreach (int x in columns)
                grid.RootControl[x, 0].Selected = true;
        }

        private static void SelectHeader(DataGridView grid, int x)
        {
            // Header cells are selected by a click on them, which has no public counterpart.
            var selected = grid.RootControl.SelectedHeaderCells;
            // The header cell is added to any current selection; nothing is cleared first.
            selected.GetType().GetMethod("Add", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(selected, new object[] { grid.RootControl.Columns[x].HeaderCell });
        }

        private static ToolStripItem Menu(DataGridView grid, string text)
        {
            // A right click (WM_CONTEXTMENU) opens the menu, which then builds its items.
            var message = Message.Create(grid.Handle, 0x7B, grid.Handle, new IntPtr(-1));
            // Passes the message straight to Control.WndProc. An lParam of -1 marks a menu opened
            // from the keyboard, with no mouse position.
            typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { message });
            // The items are copied into a list before the menu closes.
            var items = grid.ContextMenuStrip.Items.Cast<ToolStripItem>().ToList();
            grid.ContextMenuStrip.Close();
            // Searches the top-level items and then one level of submenus, matching either the
            // text or the shortcut shown, as with "Ctrl + *". First throws
            // InvalidOperationException when nothing matches, and the read-only test relies on
            // that.
            return items.Concat(items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.Cast<ToolStripItem>()))
                .First(i => i.Text == text || (i as ToolStripMenuItem)?.ShortcutKeyDisplayString == text);
        }

        private static string Row(DataGridView grid)
        {
            // Joins row 0 from left to right with spaces. For example, the values 1.25, 2, 3 and 4
            // give "1.25 2 3 4".
            return string.Join(" ", Enumerable.Range(0, grid.Value.GetLength(0)).Select(x => grid.Value[x, 0]));
        }

        private static void AnswerInputForm(double value)
        {
            // The calculation asks for its operand in a modal InputForm; it is answered once open.
            var timer = new Timer { Interval = 100 };
            // The ticks also run inside the modal loop, so this handler still fires while the menu
            // click is blocked in the dialog.
            timer.Tick += (s, e) =>
            {
                // The form is found by its type name, since the test refers to no InputForm type.
                var input = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "InputForm");
                if (input == null)
                    return;
                // Disposing the timer stops it, so the dialog is answered only once.
                timer.Dispose();
                var number = input.Controls.Find("num_Value", true)[0];
                // Value is set through reflection because Find gives back only a Control.
                number.GetType().GetProperty("Value").SetValue(number, value);
                ((System.Windows.Forms.Button)input.Controls.Find("btn_OK", true)[0]).PerformClick();
            };
            timer.Start();
        }

        [Fact]
        public void MapValuesFillTheGridAndAnEditRaisesMapChanged()
        {
            using (var form = Host())
            {
                // Cell [2, 1] is x = 2 and y = 1, so it shows 6. The header of column 1 shows X
                // breakpoint 10, and the header of row 1 shows Y breakpoint 2.
                var grid = Grid(form, new double[] { 0, 10, 20 }, new double[] { 1, 2 }, new double[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } });
                Assert.Equal(new[] { 3, 2 }, new[] { grid.RootControl.ColumnCount, grid.RootControl.RowCount });
                Assert.Equal(new object[] { "10", "2", "6" }, new[] { grid.RootControl.Columns[1].HeaderCell.Value, grid.RootControl.Rows[1].HeaderCell.Value, grid.RootControl[2, 1].FormattedValue });
                var changes = new List<MapValueChangedEventArgs>();
                grid.MapChanged += (s, e) => changes.Add(e);
                Edit(grid, 1, 0, "7.5");
                // A single edit raises exactly one MapChanged, with LastEvent true.
                Assert.Equal(new object[] { 1, 0, 7.5, true }, new object[] { changes.Single().X, changes[0].Y, changes[0].Value, changes[0].LastEvent });
                Assert.Equal(7.5, grid.Value[1, 0]);
            }
        }

        [Fact]
        public void FormatsShowTheValuesAsHexBinaryOrDecimalAndVerbalValuesAsText()
        {
            using (var form = Host())
            {
                var grid = Curve(form, 255, 10, 2.5);
                Func<string> shown = () => string.Join(" ", Enumerable.Range(0, 3).Select(x => grid.RootControl[x, 0].FormattedValue));
                grid.Format = ValueObjectTypes.Hex;
                // 2.5 is shown only by its whole part, as 2 in hex and as 10 in binary.
                Assert.Equal("FF A 2", shown());
                grid.Format = ValueObjectTypes.Binary;
                Assert.Equal("11111111 1010 10", shown());
                grid.Format = ValueObjectTypes.Decimal;
                grid.DecimalPlaces = 2;
                Assert.Equal("255.00 10.00 2.50", shown());
                // A null entry keeps the number shown, and "ten" replaces the shown value of
                // column 1.
                grid.DisplayValue = DataGridView.CreateDisplayValue(new[] { null, "ten", null });
                Assert.Equal("255.00 ten 2.50", shown());
                // Verbal values turn the cells into choices that show their text.
                grid.VerbalValue = new[] { "off", "on" };
                grid.DisplayValue = DataGridView.CreateDisplayValue(new[] { "on", "off", "on" });
                Assert.IsType<DataGridViewComboBoxCustomCell>(grid.RootControl[0, 0]);
                Assert.Equal("on off on", shown());
            }
        }

        [Fact]
        public void LimitsColourTheCellsAndValuesBeyondThemAreAskedForAndClamped()
        {
            using (var form = Host())
            {
                var grid = Curve(form, 0);
                grid.Minimum = 0;
                grid.Maximum = 10;
                grid.AlarmLow = 2;
                grid.AlarmHigh = 8;
                var events = new List<string>();
                bool reject = true;
                grid.AlarmCalling += (s, e) => events.Add("alarm " + e.X + (e.HighViolation ? " high" : " low"));
                grid.HardLimitViolation += (s, e) => events.Add("hard " + e.X);
                grid.ConstrainLimitViolation += (s, e) => { events.Add("ask " + e.ViolatedType + " " + e.ConstraintValue); e.Cancel = reject; };
                grid.CurveChanged += (s, e) => events.Add("changed " + e.X + "=" + e.Value);
                // Assigning Value as a whole asks no constraint question. It only reports alarms
                // and hard violations. 1 is below AlarmLow 2, 9 is above AlarmHigh 8, and 12 is
                // above Maximum 10; 12 gives only the hard event and no alarm.
                grid.Value = DataGridView.CreateValue(new double[] { 1, 5, 9, 12 });
                Assert.Equal(new[] { "alarm 0 low", "alarm 2 high", "hard 3" }, events);
                // The order is yellow for an alarm, the default colour for 5, yellow again, and
                // red for the hard violation.
                Assert.Equal(new[] { Color.Yellow, grid.RootControl.DefaultCellStyle.BackColor, Color.Yellow, Color.Red }, Enumerable.Range(0, 4).Select(x => grid.RootControl[x, 0].Style.BackColor));

                events.Clear();
                // 15 exceeds Maximum. The handler is asked with the limit 10 and cancels, so the
                // row stays unchanged.
                Edit(grid, 1, 0, "15");
                Assert.Equal(new[] { "ask Hard 10" }, events);
                Assert.Equal("1 5 9 12", Row(grid));

                events.Clear();
                reject = false;
                Edit(grid, 1, 0, "15");
                // Once accepted, 15 is clamped to 10. That still lies above AlarmHigh 8, so the
                // alarm for column 1 follows before the change event.
                Assert.Equal(new[] { "ask Hard 10", "alarm 1 high", "changed 1=10" }, events);

                // Within the hard limits a value beyond the alarm limits is asked for as a soft
                // violation; once taken, the alarm is reported.
                events.Clear();
                Edit(grid, 3, 0, "8.5");
                Assert.Equal(new[] { "ask Soft 8.5", "alarm 3 high", "changed 3=8.5" }, events);
            }
        }

        [Fact]
        public void TextInAnAxisHeaderIsReportedOnceAndStoredWhereADisplayValueExists()
        {
            using (var form = Host())
            {
                // The headers start as 0, 10 and 20, and only header 0 has a display value.
                var grid = Curve(form, 1, 2, 3);
                grid.XAxisState = AxisStates.InlineEditable;
                grid.XAxisTextFormat = true;
                grid.XAxisDisplayValue = new[] { "low" };
                var changes = new List<string>();
                grid.AxisChanged += (s, e) => changes.Add(e.Index + "=" + e.Value);
                var messages = new List<string>();
                grid.MessageBoxEvent += (s, e) => messages.Add(e.MainInstruction);
                // The pasted line fills the headers from the selected one on; the empty field
                // leaves header 1 alone, and header 2 lies beyond the display values.
                SelectHeader(grid, 0);
                Clipboard.SetText("idle\t\thigh");
                Menu(grid, "Paste").PerformClick();
                Assert.Empty(messages);
                // Only the two headers that received text are reported, once each.
                Assert.Equal(new[] { "0=idle", "2=high" }, changes);
                // "idle" replaces "low". "high" is reported but not stored, because the display
                // values hold a single entry.
                Assert.Equal(new[] { "idle" }, grid.XAxisDisplayValue);
            }
        }

        [Fact]
        public void CopyAndPasteCarryPhysicalValuesAndReadForeignTextInTheTableFormat()
        {
            using (var form = Host())
            {
                var grid = Curve(form, 1.25, 2, 3, 4);
                var messages = new List<string>();
                grid.MessageBoxEvent += (s, e) => messages.Add(e.MainInstruction);
                Select(grid, 0, 1);
                Menu(grid, "Copy").PerformClick();
                // The clipboard holds the values as shown, so 1.25 appears as 1.
                Assert.Equal("1\t2", Clipboard.GetText());
                Select(grid, 2);
                Menu(grid, "Paste").PerformClick();
                // Pasting the grid's own copy restores 1.25, not the shown 1, and the two values
                // fill columns 2 and 3.
                Assert.Equal("1.25 2 1.25 2", Row(grid));

                // Text of other programs is read in the table format, unless a value names its own.
                grid.Format = ValueObjectTypes.Hex;
                Clipboard.SetText("1F\tdec 7\r\n");
                Select(grid, 0);
                Menu(grid, "Paste").PerformClick();
                // "1F" is read as hex 31, "dec 7" as 7, and the trailing line break adds no row.
                Assert.Equal("31 7 1.25 2", Row(grid));

                // One value fills every selected cell; a block must fit into the table.
                Clipboard.SetText("A");
                Select(grid, 1, 3);
                Menu(grid, "Paste").PerformClick();
                Assert.Equal("31 10 1.25 10", Row(grid));
                Clipboard.SetText("1\t2");
                Select(grid, 3);
                Menu(grid, "Paste").PerformClick();
                Clipboard.SetText("xyz");
                Menu(grid, "Paste").PerformClick();
                // "1\t2" pasted at column 3 would need a column 4, and "xyz" reads as no value.
                // Both pastes leave the row unchanged, and each raises one message.
                Assert.Equal("31 10 1.25 10", Row(grid));
                Assert.Equal(2, messages.Count);

                // Copy all takes the axes along, as shown.
                Menu(grid, "Copy all data").PerformClick();
                // The first line holds an empty corner and the X breakpoints. The second line has
                // an empty row header, since there is no Y axis, followed by 31, 10, 1.25 and 10
                // shown in hex.
                Assert.Equal("\t0\t10\t20\t30\n\t1F\tA\t1\tA", Clipboard.GetText().Replace("\r\n", "\n"));
            }
        }

        [Fact]
        public void CalculationsApplyTheOperandToTheSelectionOrTheOperationPointAndInterpolate()
        {
            using (var form = Host())
            {
                var grid = Curve(form, 0, 5, 5, 30);
                Select(grid, 0, 1, 2, 3);
                Menu(grid, "X-Direction").PerformClick();
                // With all four cells selected, the inner cells are set on the straight line
                // between the ends 0 and 30 over X breakpoints 0 to 30.
                Assert.Equal("0 10 20 30", Row(grid));

                Select(grid, 1, 2);
                AnswerInputForm(3);
                // The operand 3 is added only to the selected columns 1 and 2.
                Menu(grid, "+").PerformClick();
                Assert.Equal("0 13 23 30", Row(grid));

                // The operation point at 26 lies nearest to the breakpoint 30, in column 3.
                grid.XAxisOperationPoint = 26;
                // 26 lies 4 from 30 but 6 from 20.
                Assert.Equal(new Point(3, 0), grid.OperationPointStart);
                AnswerInputForm(2);
                Menu(grid, "Ctrl + *").PerformClick();
                // The operand acts on the operation point cell, 30 × 2 = 60, and not on the
                // columns 1 and 2 that are still selected.
                Assert.Equal("0 13 23 60", Row(grid));
            }
        }

        [Fact]
        public void OperationPointCoversTheBreakpointsWithinItsCaptureArea()
        {
            using (var form = Host())
            {
                var grid = Grid(form, new double[] { 0, 10, 20, 30 }, new double[] { 100, 50 }, new double[4, 2]);
                Func<double, double, int, string> cover = (x, y, hopping) =>
                {
                    grid.OperationPointHopping = hopping;
                    grid.XAxisOperationPoint = x;
                    grid.YAxisOperationPoint = y;
                    return grid.OperationPointStart.X + "," + grid.OperationPointStart.Y + "-" + grid.OperationPointEnd.X + "," + grid.OperationPointEnd.Y;
                };
                // 12 lies nearest X breakpoint 10 (column 1), and 60 lies nearest Y breakpoint 50
                // (row 1).
                Assert.Equal("1,1-1,1", cover(12, 60, 50));
                // 15 and 75 lie halfway between their neighbours, so with a hopping of 50 the area
                // spans columns 1 to 2 and rows 0 to 1.
                Assert.Equal("1,0-2,1", cover(15, 75, 50));
                // A hopping of 100 widens the area so that even 12 and 60 span both neighbours.
                Assert.Equal("1,0-2,1", cover(12, 60, 100));
                // With a hopping of 0 only the nearest breakpoint is covered: 14 picks 10 and 16
                // picks 20.
                Assert.Equal("1,1-1,1", cover(14, 60, 0));
                Assert.Equal("2,1-2,1", cover(16, 60, 0));
                // Beyond the axes the point sticks to the outer breakpoints.
                Assert.Equal("0,0-0,0", cover(-5, 150, 50));
                Assert.Equal("3,1-3,1", cover(45, 20, 50));
                grid.OperationPoint = false;
                // Turning the operation point off reports (-1, -1) as the start.
                Assert.Equal(new Point(-1, -1), grid.OperationPointStart);
            }
        }

        [Fact]
        public void InterpolationFollowsTheAxisAndNewSetsTheOperand()
        {
            using (var form = Host())
            {
                // Rows at 0, 1 and 4: the middle row takes a quarter of the way.
                var grid = Grid(form, new double[] { 0, 1 }, new double[] { 0, 1, 4 }, new double[,] { { 0, 9, 40 }, { 8, 9, 16 } });
                grid.RootControl.CurrentCell = grid.RootControl[0, 0];
                grid.RootControl.ClearSelection();
                foreach (var p in new[] { new Point(0, 0), new Point(0, 1), new Point(0, 2), new Point(1, 0), new Point(1, 2) })
                    grid.RootControl[p.X, p.Y].Selected = true;
                Menu(grid, "Y-Direction").PerformClick();
                // Cell (1, 1) is not selected, yet it still takes 10 because it lies between the
                // selected ends of its column.
                Assert.Equal(new double[] { 0, 10, 40, 8, 10, 16 }, new[] { grid.Value[0, 0], grid.Value[0, 1], grid.Value[0, 2], grid.Value[1, 0], grid.Value[1, 1], grid.Value[1, 2] });
                AnswerInputForm(5);
                Menu(grid, "=").PerformClick();
                // "=" writes 5 into the selected cells only, so the unselected (1, 1) keeps 10.
                Assert.Equal(new double[] { 5, 5, 5, 5, 10, 5 }, new[] { grid.Value[0, 0], grid.Value[0, 1], grid.Value[0, 2], grid.Value[1, 0], grid.Value[1, 1], grid.Value[1, 2] });
            }
        }

        [Fact]
        public void ResetRequestsNameTheCellsAndAreWithheldWhenNotAllowedOrReadOnly()
        {
            using (var form = Host())
            {
                var grid = Curve(form, 1, 2, 3, 4);
                var resets = new List<string>();
                grid.ResetValue += (s, e) => resets.Add(string.Join(" ", e.Points.Select(p => p.X + "," + p.Y)));
                Select(grid, 1, 2);
                Menu(grid, "Reset selected point(s) to reference").PerformClick();
                Menu(grid, "Reset map to reference page").PerformClick();
                grid.XAxisOperationPoint = 30;
                Menu(grid, "Reset Operating Point to reference").PerformClick();
                // The map reset names no cells, which gives the empty entry. The operation point
                // at 30 lies on column 3.
                Assert.Equal(new[] { "1,0 2,0", "", "3,0" }, resets);

                grid.AllowResetToReference = false;
                Assert.False(Menu(grid, "Reset selected point(s) to reference").Enabled);
                grid.ReadOnly = true;
                // In read-only mode the menu has no Paste item, so Menu throws. Copy stays
                // available.
                Assert.Throws<InvalidOperationException>(() => Menu(grid, "Paste"));
                Assert.NotNull(Menu(grid, "Copy"));
            }
        }
    }
}
