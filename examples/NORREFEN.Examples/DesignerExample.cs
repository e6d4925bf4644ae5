using System;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Examples
{
    /// <summary>
    /// designer: a form with a design surface holding a few controls of the control library and a property grid bound
    /// through PropertyGridService. Select with clicks or a rubber band, move by mouse or arrow keys,
    /// resize by the handles; snap lines show when edges line up.
    /// </summary>
    public static class DesignerExample
    {
        public static int Run(string[] args)
        {
            Application.EnableVisualStyles();
            using (var form = new Form { Text = "Designer", ClientSize = new Size(900, 560) })
            {
                var surface = new DesignSurface { Dock = DockStyle.Fill, BackColor = Color.White };
                var grid = new PropertyGrid { Dock = DockStyle.Right, Width = 300 };
                form.Controls.Add(surface);
                form.Controls.Add(grid);
                surface.PropertyGridService = grid;

                // Controls of the control library.
                var speed = new NORREFEN.Ixdalin.Controls.Label { Text = "Speed", Bounds = new Rectangle(40, 20, 160, 30) };
                var gauge = new NORREFEN.Ixdalin.Controls.Gauge { Value = 60, Bounds = new Rectangle(40, 60, 220, 220) };
                var display = new NORREFEN.Ixdalin.Controls.SevenSegmentDisplay { Title = "Speed", Value = 123.4, DecimalPlaces = 1, Bounds = new Rectangle(290, 60, 250, 100) };
                surface.AddControls(new Control[] { speed, gauge, display }, false);
                // The overlay draws the selection once it has a handle.
                form.Shown += (sender, e) => surface.SelectControls(gauge);

                Application.Run(form);
            }
            return 0;
        }
    }
}
