/*
 * Exercises the design surface end to end through SurfaceHost's simulated clicks, drags and keys:
 * selection gestures and their events, snap-line moves and resizes, keyboard nudging, the align,
 * size, spacing and centre commands, z-order commands in transactions, clipboard operations with
 * the delete prompt, toolbox drops, held property changes, read-only mode and zoom. Each test
 * places controls with host.Add and checks the bounds, child indexes, event logs and selection
 * lists that follow. MenuClick drives a context menu as a user would and pumps messages so that
 * work the click leaves queued completes before the asserts.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;
using Xunit;

namespace NORREFEN.Tests.Designer
{
    /// <summary>
    /// Sharing the DesignSurface collection keeps these tests from running at the same time as
    /// DesignSurfaceRuleTests.
    /// </summary>
    [Collection("DesignSurface")]
    public class DesignSurfaceTests
    {
        [Fact]
        public void ClickCtrlClickShiftClickRubberBandAndSelectAllSelect()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10);
                var b = host.Add<Button>(150, 10);
                var c = host.Add<Button>(10, 100);
                var d = host.Add<Button>(300, 300);
                var changed = new List<int>();
                var proposed = new List<int>();
                // proposed records the size of each proposed selection before it applies; changed
                // records the count after each applied change.
                host.Surface.SelectedControlsChanging += (s, e) => proposed.Add(e.PreliminarySelectedControls.Count);
                host.Surface.SelectedControlsChanged += (s, e) => changed.Add(host.Surface.SelectedControls.Count);

                host.Click(a, new Point(5, 5));
                Assert.Equal(new Control[] { a }, host.Surface.SelectedControls);
                Assert.Same(a, host.Surface.PrimarySelection);

                // Ctrl-click toggles: the first click adds b and the second takes it out again.
                host.Click(b, new Point(5, 5), Keys.Control);
                Assert.Equal(new Control[] { a, b }, host.Surface.SelectedControls);
                host.Click(b, new Point(5, 5), Keys.Control);
                Assert.Equal(new Control[] { a }, host.Surface.SelectedControls);

                // Shift-click selects what lies between the selected control and the clicked one.
                host.Click(c, new Point(5, 5), Keys.Shift);
                // The result is compared as a set because the order of the added control is not
                // what is tested.
                Assert.Equal(new HashSet<Control> { a, c }, new HashSet<Control>(host.Surface.SelectedControls));

                // A rubber band on the empty canvas selects what it touches.
                host.Drag(host.Frame, new Point(140, 5), new Point(400, 320));
                // The band from (140, 5) to (400, 320) meets b at (150, 10) and d at (300, 300),
                // but not a or c, which end at x 90. It replaces the earlier selection instead of
                // adding to it.
                Assert.Equal(new HashSet<Control> { b, d }, new HashSet<Control>(host.Surface.SelectedControls));

                host.Surface.SelectAll();
                Assert.Equal(4, host.Surface.SelectedControls.Count);
                // A click on empty canvas clears the selection, so the last changed count is 0 and
                // PrimarySelection becomes null; the proposals included the 4 from SelectAll.
                host.Click(host.Frame, new Point(600, 400));
                Assert.Empty(host.Surface.SelectedControls);
                Assert.Null(host.Surface.PrimarySelection);
                Assert.Contains(4, proposed);
                Assert.Equal(0, changed[changed.Count - 1]);
            }
        }

        [Fact]
        public void MouseMovesAndResizesWithSnapLinesAltAndGrid()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10);
                var b = host.Add<Button>(200, 100);
                List<int[]> lines = null;

                // Dropped 3 px left of b's left edge, a snaps onto it and the line is shown meanwhile.
                host.Drag(a, new Point(5, 5), new Point(5 + 187, 5 + 150), beforeRelease: () => lines = host.Lines());
                // The drag would put a at (197, 160), 3 px left of b's edge at 200, so x snaps to
                // 200 while y stays at 160. The line at x 200 runs from b's top at 100 to a's
                // bottom at 190 and is cleared after release.
                Assert.Equal(new Point(200, 160), a.Location);
                Assert.Contains(lines, l => l[0] == 200 && l[2] == 200 && l[1] == 100 && l[3] == 190);
                Assert.Empty(host.Lines());

                // Alt turns snapping off.
                host.Drag(a, new Point(5, 5), new Point(5 - 3, 5), Keys.Alt);
                // From (200, 160) the Alt drag of -3 lands at (197, 160), unsnapped.
                Assert.Equal(new Point(197, 160), a.Location);

                // The middle-right grab handle of the selection resizes; the right edge snaps onto b's.
                a.Location = new Point(10, 10);
                host.Surface.SelectControls(a);
                // The handle at (93, 25) sits on a's right edge, 10 + 80 = 90, at mid height.
                // Dragging it 183 px right brings the edge near b's right edge at 280, where it
                // snaps, giving width 270; the line is drawn at 279, the last pixel column of
                // both.
                host.Drag(host.Overlay, new Point(93, 25), new Point(276, 25), beforeRelease: () => lines = host.Lines());
                Assert.Equal(new Rectangle(10, 10, 270, 30), a.Bounds);
                Assert.Contains(lines, l => l[0] == 279 && l[2] == 279);

                // A corner handle keeps the aspect ratio.
                a.Size = new Size(80, 30);
                // Dragging the bottom-right handle 30 px down doubles the height from 30 to 60,
                // and the width follows to keep 80:30, giving 160 by 60.
                host.Drag(host.Overlay, new Point(93, 43), new Point(93, 73));
                Assert.Equal(new Size(160, 60), a.Size);

                // The border strip drawn around the selection moves it, as the body does.
                a.Bounds = new Rectangle(10, 10, 80, 30);
                // (25, 6) lies just above a's top at y 10, in the border strip, and the 20 by 30
                // drag moves a from (10, 10) to (30, 40).
                host.Drag(host.Overlay, new Point(25, 6), new Point(45, 36));
                Assert.Equal(new Point(30, 40), a.Location);

                // With the grid on, a move lands on the grid.
                host.Surface.SnapToGrid = true;
                a.Location = new Point(10, 10);
                host.Drag(a, new Point(5, 5), new Point(5 + 21, 5 + 13));
                // A plain move by (21, 13) from (10, 10) would give (31, 23); with the grid on it
                // lands on the grid point (32, 24).
                Assert.Equal(new Point(32, 24), a.Location);
            }
        }

        [Fact]
        public void ArrowKeysMoveResizeSnapAndReorder()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10);
                var b = host.Add<Button>(200, 100);
                host.Surface.SelectControls(a);

                // Key returns true when it acted, and a plain arrow moves a by one pixel.
                Assert.True(host.Surface.Key(Keys.Right));
                Assert.Equal(new Point(11, 10), a.Location);

                // Ctrl jumps to the nearest snap line ahead: a's right margin onto b's left margin.
                host.Surface.Key(Keys.Control | Keys.Right);
                // a.Right ends at 194, 6 px short of b at 200, and the margin line is shown at
                // 197, halfway between.
                Assert.Equal(200 - 6, a.Right);
                Assert.Contains(host.Lines(), l => l[0] == 197 && l[2] == 197);

                host.Surface.Key(Keys.Shift | Keys.Right);
                host.Surface.Key(Keys.Shift | Keys.Down);
                // Shift with an arrow resizes by one pixel in that direction, so 80 by 30 becomes
                // 81 by 31.
                Assert.Equal(new Size(81, 31), a.Size);

                int index = host.Frame.Controls.GetChildIndex(a);
                // Alt+Down moves a one step back in the child order, raising its index by one.
                host.Surface.Key(Keys.Alt | Keys.Down);
                Assert.Equal(index + 1, host.Frame.Controls.GetChildIndex(a));

                // With the grid on, a step goes to the next grid line.
                host.Surface.SnapToGrid = true;
                a.Location = new Point(114, 10);
                host.Surface.Key(Keys.Right);
                // From x 114 the step goes to the grid line at 120, not to 115.
                Assert.Equal(new Point(120, 10), a.Location);
            }
        }

        [Fact]
        public void AlignSizeSpacingAndCentreCommandsLayOutTheSelection()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10, 80, 30);
                var b = host.Add<Button>(100, 50, 40, 20);
                var c = host.Add<Button>(300, 90, 60, 40);
                host.Surface.SelectControls(a, b, c);

                // a, b and c start with tops 10, 50 and 90 and widths 80, 40 and 60; AlignTop puts
                // every top at 10.
                host.Surface.AlignTop();
                Assert.Equal(new[] { 10, 10, 10 }, new[] { a.Top, b.Top, c.Top });
                host.Surface.MakeHorizontalSpacingEqual();
                // The outer controls stay at 10 and 300. The room between a's right edge at 90 and
                // c at 300 is 210, less b's 40 leaves 170, which splits into two gaps of 85, so b
                // goes to 90 + 85 = 175.
                Assert.Equal(new[] { 10, 175, 300 }, new[] { a.Left, b.Left, c.Left });
                host.Surface.IncreaseHorizontalSpacing();
                // Each gap grows from 85 to 93, so b moves 8 to 183 and c moves 16 to 183 + 40 +
                // 93 = 316.
                Assert.Equal(new[] { 10, 183, 316 }, new[] { a.Left, b.Left, c.Left });
                host.Surface.RemoveHorizontalSpacing();
                // With no spacing the controls pack edge to edge from a: 10 + 80 = 90, then 90 +
                // 40 = 130.
                Assert.Equal(new[] { 10, 90, 130 }, new[] { a.Left, b.Left, c.Left });
                host.Surface.CenterHorizontal();
                // The packed group spans 10 to 190, 180 wide, and centring puts its midpoint at
                // half the client width, so a lands 90 left of it.
                Assert.Equal(host.Frame.ClientSize.Width / 2 - 90, a.Left);
                host.Surface.SizeToControl();
                // SizeToControl gives b and c the size of a.
                Assert.Equal(new[] { a.Size, a.Size }, new[] { b.Size, c.Size });
                host.Surface.AlignRight();
                // Now that all sizes are equal, aligned right edges mean equal Left values.
                Assert.Equal(new[] { a.Left, a.Left }, new[] { b.Left, c.Left });
                host.Surface.RemoveVerticalSpacing();
                // Removing the vertical spacing stacks them from a's top at 10, each 30 high: 10,
                // 40, 70.
                Assert.Equal(new[] { 10, 40, 70 }, new[] { a.Top, b.Top, c.Top });
                host.Surface.CenterVertical();
                // The stack is 90 high, so a's top sits 45 above the vertical centre.
                Assert.Equal(host.Frame.ClientSize.Height / 2 - 45, a.Top);
            }
        }

        [Fact]
        public void ZOrderCommandsRunInATransactionAndReportZIndexOnCommit()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10);
                var b = host.Add<Button>(20, 20);
                var c = host.Add<Button>(30, 30);
                var log = new List<string>();
                host.Surface.TransactionOpened += (s, e) => log.Add("opened");
                host.Surface.TransactionClosed += (s, e) => log.Add(e.TransactionCommitted ? "committed" : "cancelled");
                host.Surface.PropertyChanging += (s, e) => log.Add("changing " + e.PropertyName);
                host.Surface.PropertyChanged += (s, e) => log.Add("changed " + e.PropertyName);
                host.Surface.SelectControls(c);

                host.Surface.BringToFront();
                Assert.Equal(0, host.Frame.Controls.GetChildIndex(c));
                // The ZIndex change is wrapped in one transaction, and the log shows opened,
                // changing, changed and committed in that order.
                Assert.Equal(new[] { "opened", "changing ZIndex", "changed ZIndex", "committed" }, log);

                // With three children, index 0 is the front and 2 the back; BringForward and
                // SendBackward each move c by one step.
                host.Surface.SendToBack();
                Assert.Equal(2, host.Frame.Controls.GetChildIndex(c));
                host.Surface.BringForward();
                Assert.Equal(1, host.Frame.Controls.GetChildIndex(c));
                host.Surface.SendBackward();
                Assert.Equal(2, host.Frame.Controls.GetChildIndex(c));
                // Each command closed its own transaction, so none is left open.
                Assert.False(host.Surface.InTransaction);
            }
        }

        /// <summary>
        /// Opens a control's context menu, clicks the item with the text and closes the menu.
        /// </summary>
        private static void MenuClick(Control control, string text)
        {
            ContextMenuStrip menu = control.ContextMenuStrip;
            // OnOpening is raised before the lookup so the menu's opening handlers run before an
            // item is found by its text, & mnemonic included.
            SurfaceHost.Raise(menu, "OnOpening", new System.ComponentModel.CancelEventArgs());
            var item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == text);
            // Each item clicked here must carry a 16 by 16 image.
            Assert.Equal(new Size(16, 16), item.Image.Size);
            item.PerformClick();
            SurfaceHost.Raise(menu, "OnClosing", new ToolStripDropDownClosingEventArgs(ToolStripDropDownCloseReason.ItemClicked));
            // Pump lets queued messages run before the caller asserts.
            SurfaceHost.Pump();
        }

        [Fact]
        public void CutCopyPasteAndDeleteWithItsPrompt()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<CheckBox>(40, 60);
                a.Text = "Pump on";
                host.Surface.SelectControls(a);

                // Copy and then Paste on the frame adds a new CheckBox with the same text,
                // parented to the frame and made the primary selection.
                MenuClick(a, "&Copy");
                MenuClick(host.Frame, "&Paste");
                var copy = (CheckBox)host.Surface.PrimarySelection;
                Assert.NotSame(a, copy);
                Assert.Equal("Pump on", copy.Text);
                Assert.Same(host.Frame, copy.Parent);
                Assert.Equal(2, host.Surface.DesignerControls.Count);

                // Cut disposes the copy; the next Paste brings the count back to 2, so the cut
                // control was on the clipboard.
                MenuClick(copy, "Cu&t");
                Assert.True(copy.IsDisposed);
                Assert.True(host.Surface.Paste());
                Assert.Equal(2, host.Surface.DesignerControls.Count);

                host.Surface.SelectControls(a);
                // The first Delete prompts and, before DeleteAnswer is set, keeps the control.
                // With the answer set, the second Delete disposes it and clears the selection.
                host.Surface.Key(Keys.Delete);
                Assert.Equal(1, host.Surface.DeletePrompts);
                Assert.False(a.IsDisposed);
                host.Surface.DeleteAnswer = true;
                host.Surface.Key(Keys.Delete);
                Assert.True(a.IsDisposed);
                Assert.Single(host.Surface.DesignerControls);
                Assert.Empty(host.Surface.SelectedControls);
            }
        }

        [Fact]
        public void PastingAContainerAttachesOnlyTheChildrenThatWereDesignerControls()
        {
            using (var host = new SurfaceHost())
            {
                // The label is an inner part of the panel; the button was put into it on the surface.
                var inner = new Label { Text = "inner" };
                var panel = new Panel { Bounds = new Rectangle(20, 20, 200, 120) };
                panel.Controls.Add(inner);
                host.Surface.AddControls(new Control[] { panel }, false);
                host.Surface.AddControls(panel, new Control[] { new Button { Text = "Start" } }, false);
                // Pump lets the additions settle before the designer controls are counted.
                SurfaceHost.Pump();
                Assert.DoesNotContain(inner, host.Surface.DesignerControls);
                // The two designer controls are the panel and the button.
                Assert.Equal(2, host.Surface.DesignerControls.Count);

                host.Surface.SelectControls(panel);
                Assert.True(host.Surface.Copy());
                host.Surface.SelectControls(new Control[0]);
                Assert.True(host.Surface.Paste());
                var copy = (Panel)host.Surface.PrimarySelection;
                Assert.NotSame(panel, copy);
                // The copy keeps both children, but only the button, which was a designer control
                // in the source, becomes one again.
                Assert.Equal(new[] { "inner", "Start" }, copy.Controls.Cast<Control>().Select(c => c.Text).OrderBy(t => t));
                Assert.DoesNotContain(copy.Controls.OfType<Label>().Single(), host.Surface.DesignerControls);
                Assert.Contains(copy.Controls.OfType<Button>().Single(), host.Surface.DesignerControls);
            }
        }

        [Fact]
        public void DroppingAControlTypeFromAToolboxCreatesAndSelectsIt()
        {
            using (var host = new SurfaceHost())
            {
                var closed = new List<bool>();
                host.Surface.TransactionClosed += (s, e) => closed.Add(e.TransactionCommitted);
                var data = new DataObject();
                // The Type is stored under its full name, the format the surface takes as a
                // toolbox item.
                data.SetData(typeof(System.Type).FullName, typeof(Label));
                Point screen = host.Frame.PointToScreen(new Point(120, 80));
                var e1 = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);

                SurfaceHost.Raise(host.Frame, "OnDragEnter", e1);
                // DragEnter accepts the type with Copy.
                Assert.Equal(DragDropEffects.Copy, e1.Effect);
                SurfaceHost.Raise(host.Frame, "OnDragDrop", e1);

                var label = Assert.IsType<Label>(Assert.Single(host.Surface.DesignerControls));
                // The drop point (120, 80) in frame coordinates becomes the label's location, and
                // the creation closes as one committed transaction.
                Assert.Equal(new Point(120, 80), label.Location);
                Assert.Same(label, host.Surface.PrimarySelection);
                Assert.Equal(new[] { true }, closed);
            }
        }

        [Fact]
        public void TransactionsHoldPropertyChangedUntilCommitAndDropItOnCancel()
        {
            using (var host = new SurfaceHost())
            {
                var box = host.Add<Box>(10, 10);
                var changing = new List<string>();
                var changed = new List<object>();
                host.Surface.PropertyChanging += (s, e) => changing.Add(e.PropertyName);
                host.Surface.PropertyChanged += (s, e) => { if (e.PropertyName == "Text") changed.Add(e.NewValue); };

                box.Text = "a";
                // Outside a transaction each change is reported at once.
                Assert.Equal(new object[] { "a" }, changed);

                var transaction = host.Surface.CreateTransaction("Rename");
                Assert.True(host.Surface.InTransaction);
                box.Text = "b";
                box.Text = "c";
                // Inside a transaction the changes are held, and Commit reports only the last
                // value, c.
                Assert.Equal(new object[] { "a" }, changed);
                transaction.Commit();
                Assert.Equal(new object[] { "a", "c" }, changed);

                // Opening a transaction cancels the open one, and a cancel drops its changes.
                host.Surface.CreateTransaction();
                box.Text = "d";
                // Committing Next reports nothing because it held no change.
                host.Surface.CreateTransaction("Next").Commit();
                Assert.Equal(new object[] { "a", "c" }, changed);
                // Text changed four times, a to d, and PropertyChanging fired for each even while
                // PropertyChanged was held or dropped.
                Assert.Equal(4, changing.Count(n => n == "Text"));

                // Code that changes a property itself reports it.
                host.Surface.OnPropertyChanged(box, " Text ");
                Assert.Equal(new object[] { "a", "c", "d" }, changed);
            }
        }

        [Fact]
        public void ReadOnlyIgnoresUserInputAndZoomScalesTheControls()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10);
                host.Surface.SelectControls(a);

                host.Surface.ReadOnly = true;
                // Turning ReadOnly on clears the selection. After that, clicks, drags and toolbox
                // drags change nothing, and the drag-enter reports None.
                Assert.Empty(host.Surface.SelectedControls);
                host.Click(a, new Point(5, 5));
                host.Drag(a, new Point(5, 5), new Point(60, 60));
                Assert.Empty(host.Surface.SelectedControls);
                Assert.Equal(new Point(10, 10), a.Location);
                var data = new DataObject();
                data.SetData(typeof(System.Type).FullName, typeof(Label));
                var drag = new DragEventArgs(data, 0, 100, 100, DragDropEffects.Copy, DragDropEffects.Copy);
                SurfaceHost.Raise(host.Frame, "OnDragEnter", drag);
                Assert.Equal(DragDropEffects.None, drag.Effect);
                host.Surface.ReadOnly = false;

                int zoomed = 0;
                host.Surface.ZoomChanged += (s, e) => zoomed++;
                host.Surface.Zoom = 2f;
                // Zoom 2 doubles location and size from (10, 10, 80, 30); going back to 1 restores
                // them, and each change raises ZoomChanged once.
                Assert.Equal(new Rectangle(20, 20, 160, 60), a.Bounds);
                host.Surface.Zoom = 1f;
                Assert.Equal(new Rectangle(10, 10, 80, 30), a.Bounds);
                Assert.Equal(2, zoomed);
            }
        }
    }

    /// <summary>
    /// A DesignerControl subclass with nothing added, so the tests see the base class's Locked
    /// handling and its Text notifications.
    /// </summary>
    internal class Box : DesignerControl
    {
    }
}
