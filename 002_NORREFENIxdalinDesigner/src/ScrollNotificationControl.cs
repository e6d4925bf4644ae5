using System;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Designer
{
    /// <summary>
    /// 滾動事件檢查
    /// </summary>
    /// <remarks>
    /// Raises the <see cref="ScrollingChanged"/> event notifying the change
    /// in the scrolling state.
    /// </remarks>
    internal class ScrollNotificationControl : ScrollableControl
    {
        private const int WM_HSCROLL = 0x114;
        private const int WM_VSCROLL = 0x115;
        private bool mScrolling;

        [System.ComponentModel.DefaultValue(false)]
        public bool Scrolling
        {
            get => mScrolling;
            private set
            {
                // ScrollingChanged is raised only on a real change, so repeated scroll messages
                // give one notification.
                if (mScrolling == value) return;

                mScrolling = value;
                OnScrollingChanged(EventArgs.Empty);

                // Raising EndScroll when scrolling stops lets Scroll handlers see the end of a
                // scroll caused by the wheel as well.
                if (mScrolling == false)
                {
                    OnScroll(new ScrollEventArgs(ScrollEventType.EndScroll, 0));
                }
            }
        }

        public event EventHandler ScrollingChanged;

        private void OnScrollingChanged(EventArgs e)
        {
            ScrollingChanged?.Invoke(this, e);
        }

        #region Overrides
        /// <summary>
        /// 當滑鼠滾輪滾動時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // The finally block clears Scrolling even if the wheel handling throws, so the flag
            // never stays set.
            try
            {
                Scrolling = true;
                base.OnMouseWheel(e);
            }
            finally
            {
                Scrolling = false;
            }
        }
        /// <summary>
        /// 自定義窗口處理
        /// </summary>
        /// <remarks>
        /// Processes the Windows scroll messages, both horizontal and vertical
        /// and detects when the scrolling has ended.
        /// </remarks>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HSCROLL || m.Msg == WM_VSCROLL)
            {
                Scrolling = true;

                int value = m.WParam.ToInt32();
                // The low word of wParam holds the scroll request code; code 8 ends scrolling
                // while any other code keeps it active.
                if ((value & 0xFFFF) == 8)
                {
                    Scrolling = false;
                }
            }
            base.WndProc(ref m);
        }
        #endregion
    }
}
