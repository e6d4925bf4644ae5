using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Tests.Designer
{
    /// <summary>
    /// A shown form holding a DesignSurface, as a host builds it, and the input a user gives it:
    /// mouse events raised on the control under the pointer (with the pointer put there, since the
    /// surface reads Control.MousePosition), keys through the surface's ProcessCmdKey, and
    /// modifier keys set in Mono's X11 keyboard state, which Control.ModifierKeys reads (so these
    /// tests run under Mono only, as the project's tests do).
    /// </summary>
    internal sealed class SurfaceHost : IDisposable
    {
        public readonly Form Form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(640, 480) };
        public readonly TestSurface Surface = new TestSurface { Dock = DockStyle.Fill };

        public SurfaceHost()
        {
            Form.Controls.Add(Surface);
            Form.Show();
            Pump();
        }

        /// <summary>The scrollable canvas that holds the designed controls (the overlay is brought in front of it).</summary>
        public Control Frame => Surface.Controls[1];

        /// <summary>The transparent window above it with the glyphs.</summary>
        public Control Overlay => Surface.Controls[0];

        public T Add<T>(int x, int y, int width = 80, int height = 30) where T : Control, new()
        {
            T control = new T { Bounds = new Rectangle(x, y, width, height), Text = "#" + Surface.DesignerControls.Count };
            Surface.AddControls(new Control[] { control }, false);
            Pump();
            return control;
        }

        /// <summary>The snap lines the overlay holds now, as (x1, y1, x2, y2).</summary>
        public List<int[]> Lines()
        {
            var lines = new List<int[]>();
            foreach (object line in (IEnumerable)Overlay.GetType().GetField("Lines", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Overlay))
            {
                Func<string, int> get = name => (int)line.GetType().GetField(name).GetValue(line);
                lines.Add(new[] { get("x1"), get("y1"), get("x2"), get("y2") });
            }
            return lines;
        }

        public static void Pump()
        {
            for (int i = 0; i < 3; i++)
            {
                Application.DoEvents();
            }
        }

        public static void Raise(Control control, string name, EventArgs e)
        {
            control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary>
        /// Press, move in steps and release, from and to points given in the control's client
        /// coordinates at the press; a control that moves along gets the points as it sees them.
        /// </summary>
        public void Drag(Control control, Point from, Point to, Keys modifiers = Keys.None, Action beforeRelease = null)
        {
            Point start = control.PointToScreen(from);
            using (Hold(modifiers))
            {
                Send(control, "OnMouseDown", start, MouseButtons.Left);
                for (int step = 1; step <= 4; step++)
                {
                    Send(control, "OnMouseMove", new Point(start.X + (to.X - from.X) * step / 4, start.Y + (to.Y - from.Y) * step / 4), MouseButtons.Left);
                }
                beforeRelease?.Invoke();
                Send(control, "OnMouseUp", start + new Size(to.X - from.X, to.Y - from.Y), MouseButtons.Left);
            }
            Pump();
        }

        public void Click(Control control, Point at, Keys modifiers = Keys.None, MouseButtons button = MouseButtons.Left)
        {
            Point screen = control.PointToScreen(at);
            using (Hold(modifiers))
            {
                Send(control, "OnMouseDown", screen, button);
                Send(control, "OnMouseUp", screen, button);
            }
            Pump();
        }

        private static void Send(Control control, string name, Point screen, MouseButtons button)
        {
            Cursor.Position = screen;
            Point at = control.PointToClient(screen);
            Raise(control, name, new MouseEventArgs(button, name == "OnMouseMove" ? 0 : 1, at.X, at.Y, 0));
        }

        /// <summary>Holds Shift, Control and Alt down for Control.ModifierKeys until disposed.</summary>
        public static IDisposable Hold(Keys modifiers)
        {
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            object keyboard = x11.GetField("Keyboard", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            byte[] state = (byte[])keyboard.GetType().GetField("key_state_table", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(keyboard);
            Action<byte> set = value =>
            {
                if ((modifiers & Keys.Shift) != 0) state[(int)Keys.ShiftKey] = value;
                if ((modifiers & Keys.Control) != 0) state[(int)Keys.ControlKey] = value;
                if ((modifiers & Keys.Alt) != 0) state[(int)Keys.Menu] = value;
            };
            set(0x80);
            return new Release(() => set(0));
        }

        private sealed class Release : IDisposable
        {
            private readonly Action Action;
            public Release(Action action) { Action = action; }
            public void Dispose() { Action(); }
        }

        public void Dispose()
        {
            Form.Dispose();
        }
    }

    /// <summary>
    /// The surface with the key entry a focused window gives it and the delete prompt answered.
    /// </summary>
    internal sealed class TestSurface : DesignSurface
    {
        public bool DeleteAnswer;
        public int DeletePrompts;

        public bool Key(Keys keyData)
        {
            Message msg = Message.Create(Handle, 0x100, (IntPtr)(int)(keyData & Keys.KeyCode), IntPtr.Zero);
            bool handled = ProcessCmdKey(ref msg, keyData);
            SurfaceHost.Pump();
            return handled;
        }

        protected override bool OnPromptDeleteSelectedControls()
        {
            DeletePrompts++;
            return DeleteAnswer;
        }
    }
}
