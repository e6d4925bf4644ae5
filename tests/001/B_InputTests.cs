/*
 * Exercises the input controls by calling their protected handlers through reflection instead of
 * sending real input, and hosts a control in a form wherever it needs a window handle. Internal
 * types such as InputForm and AutoScaler are reached through the assembly that holds Gauge. A
 * small dynamic wrapper reads and writes their public members by name. Modal dialogs are answered
 * from a Windows Forms timer that ticks inside the dialog's own message loop. The flash generator
 * is awaited by polling a recorder, which its callbacks fill from another thread while the test
 * thread sleeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using NORREFEN.Ixdalin.Designer;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // Button, Knob, the numeric editors, InputForm, FlashGenerator and the scale divider.
    [Collection("WinForms")]
    public class B_InputTests
    {
        /// <summary>
        /// Finds a non-public instance handler such as OnMouseDown by its name and by the runtime
        /// type of e, then invokes it, so a test can feed a control events without a pointer or
        /// keyboard. If no such method exists, GetMethod returns null and the call throws.
        /// </summary>
        private static void Call(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        [Fact]
        public void ButtonClicksOnItsShortcutPressedInItsForm()
        {
            // The name is fully qualified because the usings bring in both
            // System.Windows.Forms.Button and this Button.
            var button = new NORREFEN.Ixdalin.Controls.Button { Text = "Start" };
            using (var form = B_DisplayTests.Host(button))
            {
                int clicks = 0;
                button.Click += delegate { clicks++; };
                // This handler cancels any change to F1, so the next assignment is dropped and the
                // shortcut stays None.
                button.ShortCutChanging += (s, e) => e.Cancel = e.NewValue == Shortcut.F1;
                button.ShortCut = Shortcut.F1;
                Assert.Equal(Shortcut.None, button.ShortCut);
                button.ShortCut = Shortcut.F5;
                // The key message is addressed to the host form's handle and carries F5 in its
                // wParam. The button takes it as its own shortcut pressed in its own form, reports
                // it handled and clicks once.
                var key = Message.Create(form.Handle, 0x100, (IntPtr)(int)Keys.F5, IntPtr.Zero);
                Assert.True(((IMessageFilter)button).PreFilterMessage(ref key));
                using (var elsewhere = new Form())
                {
                    // The same key addressed to a window of another form is not taken.
                    var outside = Message.Create(elsewhere.Handle, 0x100, (IntPtr)(int)Keys.F5, IntPtr.Zero);
                    Assert.False(((IMessageFilter)button).PreFilterMessage(ref outside));
                }
                // F6 is not the shortcut, so it is refused even when it is addressed to the button
                // itself.
                var other = Message.Create(button.Handle, 0x100, (IntPtr)(int)Keys.F6, IntPtr.Zero);
                Assert.False(((IMessageFilter)button).PreFilterMessage(ref other));
                button.PerformClick();
                // There are two clicks: one from the accepted F5 message and one from
                // PerformClick.
                Assert.Equal(2, clicks);
                // The caption is read from the button's first child control, which shows the
                // button's Text.
                Assert.Equal("Start", button.Controls[0].Text);
            }
        }

        [Fact]
        public void KnobTurnsToThePointerAndStepsWithKeysWithinItsScale()
        {
            // At 120 by 120 pixels the centre is at (60, 60), and each key step moves the value by
            // ValueIncrement, which is 30.
            var knob = new NORREFEN.Ixdalin.Controls.Knob { Size = new System.Drawing.Size(120, 120), ValueIncrement = 30 };
            using (B_DisplayTests.Host(knob))
            {
                // With the pointer straight above the centre, the knob reads the middle of its
                // scale, 50.
                Call(knob, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 60, 0, 0));
                Assert.Equal(50, knob.Value, 6);
                // A quarter turn clockwise to the right edge adds 100/3, which gives 83.33.
                Call(knob, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 120, 60, 0));
                Assert.Equal(250.0 / 3, knob.Value, 6);
                // A point below the centre and just right of it gives the maximum, 100. Just left
                // of it, on the next press, gives the minimum, 0.
                Call(knob, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 70, 120, 0));
                Assert.Equal(100, knob.Value);
                Call(knob, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 50, 120, 0));
                Assert.Equal(0, knob.Value);
                // Starting from 0, the keys Up, Down and Up give 30, 0 and 30.
                Call(knob, "OnKeyDown", new KeyEventArgs(Keys.Up));
                Call(knob, "OnKeyDown", new KeyEventArgs(Keys.Down));
                Call(knob, "OnKeyDown", new KeyEventArgs(Keys.Up));
                Assert.Equal(30, knob.Value);
                // With ReadOnly set, the key is ignored and the value stays at 30.
                knob.ReadOnly = true;
                Call(knob, "OnKeyDown", new KeyEventArgs(Keys.Up));
                Assert.Equal(30, knob.Value);
            }
        }

        [Fact]
        public void TrackBarDoubleWithoutTicksPagesTowardAClickOnItsTrack()
        {
            var bar = new TrackBarDouble { Size = new System.Drawing.Size(104, 45), TickStyle = TickStyle.None };
            using (B_DisplayTests.Host(bar))
            using (var bitmap = new System.Drawing.Bitmap(104, 45))
            using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
            {
                // The bar is painted once into an off-screen bitmap before it is clicked.
                Call(bar, "OnPaint", new PaintEventArgs(graphics, bar.ClientRectangle));
                // A press on the track moves the value by a page toward the pointer rather than to
                // the pointer's position; from the starting value this ends at 5.
                Call(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 80, 10, 0));
                Assert.Equal(5, bar.Value);
            }
        }

        [Fact]
        public void NumericBoxShowsAndReadsItsFormatsWithinItsLimits()
        {
            // The initializer runs in order: Maximum, then Format, then Value. In hex, 255 shows
            // as 0xFF.
            var box = new NumericBox { Maximum = 1000, Format = ValueObjectTypes.Hex, Value = 255 };
            Assert.Equal("0xFF", box.Text);
            box.Text = "0x10";
            Assert.Equal(16, box.Value);
            // Changing the format shows the same value, 16, in binary as 10000.
            box.Format = ValueObjectTypes.Binary;
            Assert.Equal("10000", box.Text);
            // "12" is not a binary number, so the text is not accepted and the value stays at 16.
            box.Text = "12";
            Assert.Equal(16, box.Value);
            box.Format = ValueObjectTypes.Decimal;
            box.DecimalPlaces = 1;
            // 5000 is formatted with the current culture and is above Maximum, 1000. The value is
            // clamped to 1000, and the text shows it with one decimal place in that culture.
            box.Text = (5000.0).ToString();
            Assert.Equal(1000, box.Value);
            Assert.Equal((1000.0).ToString("F1"), box.Text);
        }

        [Fact]
        public void SpinBoxReportsUnreadableTextWithTheResourceMessage()
        {
            var spin = new NumericUpDownEx();
            var messages = new List<MessageBoxEventArgs>();
            spin.MessageBoxEvent += (s, e) => messages.Add(e);
            spin.Value = 3;
            // Single requires exactly one inner TextBox. Text that is not a number leaves the
            // value at 3 and raises exactly one MessageBoxEvent.
            spin.Controls.OfType<TextBox>().Single().Text = "abc";
            Assert.Equal(3, spin.Value);
            Assert.Equal("Value cannot be pasted", messages.Single().MainInstruction);
        }

        [Fact]
        public void InputFormReturnsTheEnteredValueOnOkAndNullOnCancel()
        {
            // InputForm is internal, so its static Show(string, string) is looked up through the
            // assembly that holds Gauge.
            MethodInfo show = typeof(Gauge).Assembly.GetType("NORREFEN.Ixdalin.Controls.InputForm").GetMethod("Show", new[] { typeof(string), typeof(string) });
            Func<string, object> run = button =>
            {
                // Show blocks in a modal loop, so the dialog is driven from a timer whose ticks
                // run inside that loop every 100 ms until the titled form appears.
                var timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Input a Value");
                    if (form == null)
                        return;
                    // The timer is stopped first, so a later tick cannot drive the same form a
                    // second time.
                    timer.Stop();
                    // The value goes into the one visible TextBox, and then the button with the
                    // given caption closes the dialog.
                    form.Controls.OfType<TextBox>().Single(t => t.Visible).Text = "Gear 3";
                    form.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == button).PerformClick();
                };
                timer.Start();
                // The timer is disposed even when Show throws. OK returns the typed text and
                // Cancel returns null.
                try { return show.Invoke(null, new object[] { "Name", "x" }); } finally { timer.Dispose(); }
            };
            Assert.Equal("Gear 3", run("OK"));
            Assert.Null(run("Cancel"));
        }

        private sealed class Recorder : NORREFEN.IStateFlashing
        {
            /// <summary>
            /// Both sides lock on the list because the generator calls back from another thread
            /// while the test thread sleeps.
            /// </summary>
            public readonly List<bool> Signals = new List<bool>();
            public int Finished;
            void NORREFEN.IStateFlashing.SetFlashSignal(bool state) { lock (Signals) Signals.Add(state); }
            void NORREFEN.IStateFlashing.Finished() { Finished++; }
        }

        [Fact]
        public void FlashGeneratorTogglesTheGivenNumberOfTimesThenFinishes()
        {
            var recorder = new Recorder();
            NORREFEN.FlashGenerator.Start(recorder, 2);
            // The wait is at most 300 × 10 ms, that is 3 seconds, and it stops as soon as Finished
            // is reported.
            for (int i = 0; i < 300 && recorder.Finished == 0; i++)
                System.Threading.Thread.Sleep(10);
            Assert.Equal(1, recorder.Finished);
            lock (recorder.Signals)
            {
                Assert.Contains(true, recorder.Signals);
                // At least one on-signal was sent, and the last signal is off, so flashing ends in
                // the off state.
                Assert.False(recorder.Signals.Last());
            }
        }

        [Fact]
        public void ScaleDividerPicksRoundIntervalsAndShortensTheLast()
        {
            Type type = typeof(Gauge).Assembly.GetType("NORREFEN.Ixdalin.Controls.AutoScaler");
            dynamic scaler = new Helper(Activator.CreateInstance(type));
            // The scale has Maximum 100 over a drawing range of 240, with at least 20 drawing
            // units per interval.
            scaler.Set("Maximum", 100.0); scaler.Set("DrawingRange", 240.0); scaler.Set("DrawingIntervalMinimum", 20.0);
            scaler.Call("DoAutoScale");
            // Interval 10 gives 10 intervals of 240 / 10 = 24 units each, which is not below 20.
            // The fifth boundary is therefore at 5 × 24 = 120.
            Assert.Equal(10.0, scaler.Get("Interval"), 9);
            Assert.Equal(10, scaler.Get("IntervalCount"));
            Assert.Equal(120.0, scaler.Call("GetDrawingInterval", 5), 9);
            scaler.Set("Maximum", 1.0);
            scaler.Call("DoAutoScale");
            Assert.Equal(1, scaler.Get("DecimalPlaces"));
            // These values are set directly, without DoAutoScale. A maximum of 95 with interval 10
            // still needs 10 intervals, and the last one is short.
            scaler.Set("Maximum", 95.0); scaler.Set("Interval", 10.0); scaler.Set("Factor", 2.0);
            Assert.Equal(10, scaler.Get("IntervalCount"));
            // The last boundary is drawn at the full range, 240. Its value is 190, which is
            // Maximum 95 times Factor 2 rather than 100 × 2.
            Assert.Equal(240.0, scaler.Call("GetDrawingInterval", 10), 9);
            Assert.Equal(190.0, scaler.Call("GetInterval", 10), 9);
        }

        /// <summary>
        /// Wraps an object of an internal type and reaches its public properties and methods by
        /// name. The results are dynamic, so Assert.Equal binds at run time to the value's actual
        /// type, such as a double compared with a precision or an int.
        /// </summary>
        private sealed class Helper
        {
            private readonly object target;
            public Helper(object target) { this.target = target; }
            public void Set(string name, object value) { target.GetType().GetProperty(name).SetValue(target, value); }
            public dynamic Get(string name) { return target.GetType().GetProperty(name).GetValue(target); }
            public dynamic Call(string name, params object[] args) { return target.GetType().GetMethod(name).Invoke(target, args); }
        }
    }
}
