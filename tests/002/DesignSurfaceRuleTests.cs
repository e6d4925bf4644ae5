/*
 * Checks the design surface's guards and policies through SurfaceHost: argument and state checks,
 * selection vetoes and the property grid link, locked and editing controls under keys, containers
 * that accept or refuse drops, clamping at the canvas origin, and bring-to-front on click. Drop
 * fakes a toolbox drag by raising OnDragOver and raises OnDragDrop only when the drag-over
 * accepted it. Editor and Tray are minimal controls that give the surface an editing control and a
 * container that records its calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;
using Xunit;

namespace NORREFEN.Tests.Designer
{
    /// <summary>
    /// Being in the DesignSurface collection makes xUnit run these tests one after another with
    /// DesignSurfaceTests, never in parallel.
    /// </summary>
    [Collection("DesignSurface")]
    public class DesignSurfaceRuleTests
    {
        [Fact]
        public void GuardsRejectInvalidSettingsAndUnknownControls()
        {
            using (var host = new SurfaceHost())
            {
                // A grid size of 1 is out of range.
                Assert.Throws<ArgumentOutOfRangeException>(() => host.Surface.GridSize = 1);
                // A control added straight to the surface's Controls, not through AddControls, is
                // refused.
                Assert.Throws<InvalidOperationException>(() => host.Surface.Controls.Add(new Button()));
                var a = host.Add<Button>(10, 10);
                // With a control already on the surface, both UserDrag and UserContextMenu throw
                // when set.
                Assert.Throws<InvalidOperationException>(() => host.Surface.UserDrag = true);
                Assert.Throws<InvalidOperationException>(() => host.Surface.UserContextMenu = true);
                // Selecting a control the surface does not hold is an argument error. So is adding
                // children to an unheld panel or to a, a plain Button on the surface.
                Assert.Throws<ArgumentException>(() => host.Surface.SelectControls(new Button()));
                Assert.Throws<ArgumentException>(() => host.Surface.AddControls(new Panel(), new Control[] { new Button() }, false));
                Assert.Throws<ArgumentException>(() => host.Surface.AddControls(a, new Control[] { new Button() }, false));
                // A whitespace-only property name throws ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => host.Surface.OnPropertyChanging(a, " "));
            }
        }

        [Fact]
        public void SelectionChangesCanBeVetoedAndReachThePropertyGrid()
        {
            using (var host = new SurfaceHost())
            using (var grid = new PropertyGrid())
            {
                var a = host.Add<Button>(10, 10);
                var b = host.Add<Button>(150, 10);
                host.Surface.PropertyGridService = grid;
                host.Surface.SelectControls(a, b);
                // The grid gets the selection in selection order.
                Assert.Equal(new object[] { a, b }, grid.SelectedObjects);

                // Once every change is vetoed, neither the click on empty canvas, the deselect nor
                // SelectAll changes the selection.
                host.Surface.SelectedControlsChanging += (s, e) => e.Cancel = true;
                host.Click(host.Frame, new Point(600, 400));
                host.Surface.DeselectControls(b);
                host.Surface.SelectAll();
                Assert.Equal(new Control[] { a, b }, host.Surface.SelectedControls);
            }
        }

        [Fact]
        public void LockedControlsEditingControlsAndUserShortcutsKeepTheirPlaceAndKeys()
        {
            using (var host = new SurfaceHost())
            {
                var box = host.Add<Box>(10, 10);
                // A locked control is neither dragged nor moved or resized by arrow keys, and Key
                // returns false for both keys; its bounds stay 10, 10, 80, 30.
                box.Locked = true;
                host.Surface.SelectControls(box);
                host.Drag(box, new Point(5, 5), new Point(60, 60));
                Assert.False(host.Surface.Key(Keys.Right));
                Assert.False(host.Surface.Key(Keys.Shift | Keys.Right));
                Assert.Equal(new Rectangle(10, 10, 80, 30), box.Bounds);

                var editor = host.Add<Editor>(10, 100);
                host.Surface.SelectControls(editor);
                // Editor claims Right as an input key, so the surface does not move it for that
                // key.
                Assert.False(host.Surface.Key(Keys.Right));
                Assert.Equal(new Point(10, 100), editor.Location);

                // With UserShortcuts on, Delete is not acted on by the surface: no prompt is
                // counted and the editor survives, even with DeleteAnswer set.
                host.Surface.UserShortcuts = true;
                host.Surface.DeleteAnswer = true;
                host.Surface.Key(Keys.Delete);
                Assert.Equal(0, host.Surface.DeletePrompts);
                Assert.False(editor.IsDisposed);
            }
        }

        [Fact]
        public void ContainersDecideWhatTheyTakeOnDropAndMove()
        {
            using (var host = new SurfaceHost())
            {
                var tray = host.Add<Tray>(200, 100, 200, 150);
                var box = host.Add<Box>(10, 10, 60, 30);

                // Tray's CanParent refuses Label, so the drag-over reports None and the drop is
                // skipped. A CheckBox is accepted and becomes the tray's only child.
                Assert.Equal(DragDropEffects.None, Drop(host, typeof(Label), tray.PointToScreen(new Point(20, 20))));
                Assert.Equal(DragDropEffects.Copy, Drop(host, typeof(CheckBox), tray.PointToScreen(new Point(20, 20))));
                Assert.IsType<CheckBox>(Assert.Single(tray.Controls.Cast<Control>()));

                // The offset (240, 140) takes the box from (10, 10) to (250, 150) on the frame,
                // which is (50, 50) inside the tray at (200, 100). The tray is told enter and then
                // drop, with no leave.
                host.Drag(box, new Point(5, 5), new Point(5 + 240, 5 + 140));
                Assert.Same(tray, box.Parent);
                Assert.Equal(new Point(50, 50), box.Location);
                Assert.Equal(new[] { "enter", "drop" }, tray.Calls);

                // Other data goes to the host's own drag events.
                var received = new List<object>();
                host.Surface.DragDrop += (s, e) => received.Add(e.Data.GetData(DataFormats.Text));
                // This data has no entry under the Type's full name, which Drop and the toolbox
                // tests use.
                var text = new DragEventArgs(new DataObject(DataFormats.Text, "note"), 0, 5, 5, DragDropEffects.Copy, DragDropEffects.Copy);
                SurfaceHost.Raise(host.Frame, "OnDragDrop", text);
                Assert.Equal(new object[] { "note" }, received);
            }
        }

        [Fact]
        public void MovesStopAtTheCanvasOriginAndClicksCanBringToFront()
        {
            using (var host = new SurfaceHost())
            {
                var a = host.Add<Button>(10, 10);
                var b = host.Add<Button>(30, 20);
                // Dragging 100 up and left from (30, 20) would give (-70, -80); the surface clamps
                // it to (0, 0).
                host.Drag(b, new Point(5, 5), new Point(5 - 100, 5 - 100));
                Assert.Equal(new Point(0, 0), b.Location);

                var zIndex = new List<Control>();
                host.Surface.PropertyChanged += (s, e) => { if (e.PropertyName == "ZIndex") zIndex.Add((Control)e.Object); };
                // With bring-to-front on, a click moves b to child index 0 and reports one ZIndex
                // change, for b only.
                host.Surface.BringComponentToFrontOnClick = true;
                host.Click(b, new Point(5, 5));
                Assert.Equal(0, host.Frame.Controls.GetChildIndex(b));
                Assert.Equal(new Control[] { b }, zIndex);
            }
        }

        /// <summary>
        /// Stores the control type under the Type's full name with Effect None and raises the drop
        /// only if the drag-over set an effect. The returned effect tells whether the target
        /// accepted the type.
        /// </summary>
        private static DragDropEffects Drop(SurfaceHost host, Type type, Point screen)
        {
            var data = new DataObject();
            data.SetData(typeof(Type).FullName, type);
            var e = new DragEventArgs(data, 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.None);
            SurfaceHost.Raise(host.Frame, "OnDragOver", e);
            if (e.Effect != DragDropEffects.None)
            {
                SurfaceHost.Raise(host.Frame, "OnDragDrop", e);
            }
            return e.Effect;
        }
    }

    internal sealed class Editor : TextBox, IEditingControl
    {
        /// <summary>
        /// Only the Right arrow is claimed as an input key.
        /// </summary>
        bool IEditingControl.IsInputKey(Keys keys)
        {
            return keys == Keys.Right;
        }
    }

    /// <summary>A container that takes no labels and records the drag calls it gets.</summary>
    internal sealed class Tray : Box, IParentControlDesigner
    {
        /// <summary>
        /// Records "enter", "leave" and "drop" in call order; drag-over adds nothing.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        /// <summary>
        /// Both allow flags are true, so children dropped in the tray may be reordered and placed
        /// where they land.
        /// </summary>
        public bool AllowSetChildIndex => true;
        public bool AllowSetLocation => true;
        public bool CanParent(Type type) => type != typeof(Label);
        public void OnControlsDragEnter(IEnumerable<Control> controls, Point location) => Calls.Add("enter");
        public void OnControlsDragOver(IEnumerable<Control> controls, Point location) { }
        public void OnControlsDragLeave(IEnumerable<Control> controls, Point location) => Calls.Add("leave");
        public void OnControlsDragDrop(IEnumerable<Control> controls, Point location) => Calls.Add("drop");
    }
}
