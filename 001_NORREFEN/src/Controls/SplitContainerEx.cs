/*
 * A SplitContainer that shows the split cursor matching its orientation while the splitter is
 * dragged and restores the default cursor once the move ends.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Controls
{
    [ToolboxBitmapAttribute(typeof(SplitContainer))]
    public class SplitContainerEx : SplitContainer
    {
        public SplitContainerEx() : base()
        {
            SplitterMoving += SplitContainerEx_SplitterMoving;
            SplitterMoved += SplitContainerEx_SplitterMoved;
        }

        private void SplitContainerEx_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            // VSplit is used for side-by-side panels and HSplit for stacked ones.
            if (this.Orientation == Orientation.Vertical)
                this.Cursor = Cursors.VSplit;
            else
                this.Cursor = Cursors.HSplit;
        }

        private void SplitContainerEx_SplitterMoved(object sender, SplitterEventArgs e)
        {
            //Reset cursor to default.
            this.Cursor = this.DefaultCursor;
        }
    }
}
