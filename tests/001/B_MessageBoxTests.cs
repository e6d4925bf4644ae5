/*
 * Opens the message window through both CustomMessageBox entry points and by constructing
 * FrmMessageBox directly, then checks its buttons, its details area and its result. WhileOpen
 * starts a timer before the blocking show call. The timer ticks inside the modal loop, finds the
 * open window, stops itself and runs the given action. That action must close the window, or the
 * show call never returns. The last test checks how MdiChildFormManager finds open MDI children by
 * name or by type.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // The message window behind both CustomMessageBox classes, driven while it is open.
    [Collection("WinForms")]
    public class B_MessageBoxTests
    {
        private static T WhileOpen<T>(Func<T> show, Action<FrmMessageBox> act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                var box = Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault();
                if (box == null)
                    return;
                timer.Stop();
                act(box);
            };
            timer.Start();
            // The timer is disposed whether show returns or throws.
            try { return show(); } finally { timer.Dispose(); }
        }

        private static string[] Buttons(Form box)
        {
            // Only the visible buttons of the single button row count, taken in their collection
            // order.
            return box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Where(b => b.Visible).Select(b => b.Text).ToArray();
        }

        [Fact]
        public void WindowTypesChooseTheButtonsAndEnterAcceptsTheFirstChoice()
        {
            string[] seen = null;
            var result = WhileOpen(() => CustomMessageBox.Show(WindowType.YesNoCancel, HeaderImage.Question, "Save?"), box =>
            {
                seen = Buttons(box);
                ((Button)box.AcceptButton).PerformClick();
            });
            // Cancel, No, Yes is the collection order. The AcceptButton is expected to be Yes,
            // which becomes the result.
            Assert.Equal(new[] { "Cancel", "No", "Yes" }, seen);
            Assert.Equal(DialogResult.Yes, result);

            result = WhileOpen(() => NORREFEN.Ixdalin.CustomMessageBox.ShowSync(NORREFEN.Ixdalin.WindowTypes.ErrorWindow, NORREFEN.Ixdalin.HeaderImages.Error, "Failed"), box =>
            {
                seen = Buttons(box);
                ((Button)box.CancelButton).PerformClick();
            });
            // An error window shows only OK, and its cancel button also returns OK.
            Assert.Equal(new[] { "OK" }, seen);
            Assert.Equal(DialogResult.OK, result);
        }

        [Fact]
        public void DetailsOpenOnlyWhenAskedAndTheButtonTogglesThem()
        {
            using (var box = new FrmMessageBox(WindowType.Error, HeaderImage.ERROR, "Failed", "stack", false, true))
            {
                box.Show();
                int height = box.Height;
                Assert.False(box.Expanded);
                // With details text present, the Details button expands the window and makes it
                // taller.
                box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Details").PerformClick();
                Assert.True(box.Expanded);
                Assert.True(box.Height > height);
                Assert.Equal("Error", box.Text);
            }
            // With null details, the window stays collapsed and offers no Details button, whatever
            // the two flags say.
            using (var box = new FrmMessageBox(WindowType.Ok, HeaderImage.Warning, "Note", null, true, true))
            {
                box.Show();
                Assert.False(box.Expanded);
                Assert.Contains("OK", Buttons(box));
                Assert.DoesNotContain("Details", Buttons(box));
            }
        }

        [Fact]
        public void AnOpenMdiChildIsFoundByNameOrType()
        {
            using (var parent = new Form { IsMdiContainer = true })
            {
                var child = new Form { MdiParent = parent, Name = "RightsManagementEditor" };
                parent.Show();
                child.Show();
                // true looks the child up by Name and false by type name, which here is "Form".
                Assert.True(MdiChildFormManager.IsMdiChildOpen(parent, "RightsManagementEditor", true));
                Assert.True(MdiChildFormManager.IsMdiChildOpen(parent, "Form", false));
                Assert.False(MdiChildFormManager.IsMdiChildOpen(parent, "UserEditForm", true));
                child.Close();
            }
        }
    }
}
