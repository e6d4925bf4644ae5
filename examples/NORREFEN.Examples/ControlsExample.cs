using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;

namespace NORREFEN.Examples
{
    /// <summary>
    /// controls: a gauge, a seven-segment display, a bit field, a described numeric field and a
    /// fault memory, fed from a timer. The speed swings past the gauge's alarm limit; each alarm
    /// adds a fault and makes the lamp blink, and Clear empties the list.
    /// </summary>
    public static class ControlsExample
    {
        public static int Run(string[] args)
        {
            Application.EnableVisualStyles();
            using (var form = new Form { Text = "Controls", ClientSize = new Size(820, 560) })
            {
                var gauge = new Gauge { Bounds = new Rectangle(10, 10, 260, 260), AlarmHigh = 90, AlarmBlinking = true };
                var display = new SevenSegmentDisplay { Bounds = new Rectangle(290, 10, 250, 100), Title = "Speed", AlarmHigh = 90, NumberOfSegments = 5, DecimalPlaces = 1 };
                var bits = new BitField { Bounds = new Rectangle(290, 130, 250, 80), Title = "Inputs", Bit = 8, BitPerRow = 8 };
                var field = new DescribedNumericBox { Bounds = new Rectangle(290, 230, 250, 26), Description = "Temperature", Unit = "°C", DecimalPlaces = 1, AlarmHigh = 95, FontAutoSize = false };
                var faults = new FaultMemory { Bounds = new Rectangle(10, 290, 800, 260), Title = "Fault memory" };
                var table = new DataTable();
                table.Columns.Add("Time", typeof(string));
                table.Columns.Add("Code", typeof(int));
                table.Columns.Add("Text", typeof(string));
                faults.Data = table;
                faults.Clear += delegate { table.Rows.Clear(); faults.MILState = MILStates.Off; };
                bool alarm = false;
                gauge.AlarmCalling += (sender, e) =>
                {
                    // The gauge calls on every value beyond the limit; one fault per excursion.
                    if (alarm)
                        return;
                    alarm = true;
                    table.Rows.Add(DateTime.Now.ToLongTimeString(), 0x0217, "Speed above " + gauge.AlarmHigh);
                    faults.MILState = MILStates.Blink;
                };
                form.Controls.AddRange(new Control[] { gauge, display, bits, field, faults });

                int tick = 0;
                var timer = new Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    tick++;
                    double speed = 50 + 45 * Math.Sin(tick / 15.0);
                    alarm &= speed > gauge.AlarmHigh;
                    gauge.Value = Math.Round(speed, 1);
                    display.Value = Math.Round(speed, 1);
                    bits.Value = (ulong)(tick / 5 % 256);
                    field.Value = 80 + 20 * Math.Sin(tick / 40.0);
                };
                timer.Start();
                Application.Run(form);
                timer.Dispose();
            }
            return 0;
        }
    }
}
