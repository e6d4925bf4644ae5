using System;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Examples
{
    /// <summary>
    /// designer: a form with a design surface holding a few controls and a property grid bound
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

                var speed = new Label { Text = "Speed", Font = new Font(FontFamily.GenericSansSerif, 14f), Bounds = new Rectangle(40, 30, 120, 30) };
                var gauge = new ProgressBar { Value = 60, Bounds = new Rectangle(40, 80, 240, 28) };
                var display = new Label { Text = "123.4", Font = new Font(FontFamily.GenericMonospace, 28f, FontStyle.Bold), ForeColor = Color.Red, BackColor = Color.Black, TextAlign = ContentAlignment.MiddleRight, Bounds = new Rectangle(40, 140, 180, 56) };
                surface.AddControls(new Control[] { speed, gauge, display }, false);
                // The overlay draws the selection once it has a handle.
                form.Shown += (sender, e) => surface.SelectControls(gauge);

                Application.Run(form);
            }
            return 0;
        }
    }
}
