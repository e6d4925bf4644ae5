/*
 * Hosts an inner button that fills the control, and forwards its clicks, text, colours and font,
 * so the outer control can carry designer features. While the control has a window handle, it is
 * registered as an application-wide message filter. Every key-down message in the application then
 * passes PreFilterMessage, which clicks the button when the key matches ShortCut and is headed for
 * a window of the same form. ShortCut changes go through the ShortCutChanging event first. The
 * font is chosen again after every resize and font change, so the auto-size choice stays current.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Push button for the designer surface: the font follows the height when FontAutoSize is set,
    /// and ShortCut clicks it when the key goes to any window of its form.
    /// </summary>
    [ToolboxBitmap(typeof(System.Windows.Forms.Button))]
    public class Button : FontAutoSizeBase, IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100;
        private const int WM_SYSKEYDOWN = 0x104;
        /// <summary>
        /// Owned by this control and docked to fill it. All painting and mouse input go to it,
        /// which is why text, colours and font are copied onto it.
        /// </summary>
        private readonly ButtonWrapper mButton = new ButtonWrapper();
        private Shortcut mShortCut = Shortcut.None;

        public Button()
        {
            mButton.Dock = DockStyle.Fill;
            mButton.TextAlign = ContentAlignment.MiddleCenter;
            mButton.UseVisualStyleBackColor = true;
            // The inner button's click is raised again as this control's Click, so handlers
            // attached to the outer control run.
            mButton.Click += ButtonWrapper_Click;
            Controls.Add(mButton);
            // The same menu is also set on the inner button, because right clicks land on the
            // inner button rather than on this control; Dispose releases the menu once.
            ContextMenuStrip = new ButtonContextMenuStrip(this);
            mButton.ContextMenuStrip = ContextMenuStrip;
            ApplyFont();
        }

        /// <summary>Raised before ShortCut changes; a handler can replace NewValue or cancel.</summary>
        public event EventHandler<ShortCutChangingEventArgs> ShortCutChanging;

        protected override Size DefaultSize
        {
            get { return new Size(75, 23); }
        }

        [Category("UI Control"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The base keeps the text for designer serialization, and the inner button shows a
                // copy of it.
                base.Text = value;
                mButton.Text = value;
            }
        }

        [Category("UI Control"), DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign
        {
            get { return mButton.TextAlign; }
            set
            {
                if (mButton.TextAlign == value)
                    return;
                OnPropertyChanging("TextAlign");
                mButton.TextAlign = value;
                OnPropertyChanged("TextAlign");
            }
        }

        [Category("UI Control"), Description("Gets or sets the key that clicks the button."), DefaultValue(typeof(Shortcut), "None")]
        public Shortcut ShortCut
        {
            get { return mShortCut; }
            set
            {
                if (mShortCut == value)
                    return;
                // A handler can replace NewValue or cancel. The value stored is e.NewValue, so
                // without a handler it is simply the assigned value.
                var e = new ShortCutChangingEventArgs(mShortCut, value);
                ShortCutChanging?.Invoke(this, e);
                if (e.Cancel)
                    return;
                OnPropertyChanging("ShortCut");
                mShortCut = e.NewValue;
                OnPropertyChanged("ShortCut");
            }
        }

        public override bool FontAutoSize
        {
            get { return base.FontAutoSize; }
            set
            {
                base.FontAutoSize = value;
                ApplyFont();
            }
        }

        public void PerformClick()
        {
            mButton.PerformClick();
        }

        /// <summary>
        /// Clicks the button when its shortcut is pressed in its form.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) || mShortCut == Shortcut.None)
                return false;
            // WParam of a key-down message holds the virtual key, and adding the modifiers held
            // right now gives a value comparable to a Shortcut. For example, Ctrl+S gives
            // Keys.Control | Keys.S, which equals Shortcut.CtrlS.
            Keys keys = (Keys)(int)m.WParam | ModifierKeys;
            if (keys != (Keys)mShortCut || !Enabled || !Visible)
                return false;
            // The key must go to a window of this button's form.
            Control target = FromChildHandle(m.HWnd);
            Form form = FindForm();
            // A target that is itself a form is compared directly, and any other target by its
            // form. So when buttons in two open forms share a shortcut, only the button whose form
            // receives the key fires.
            if (form == null || target == null || (target as Form ?? target.FindForm()) != form)
                return false;
            // Returning true removes the message, so the focused control never sees a key that
            // clicked the button.
            PerformClick();
            return true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // Paired with the removal in OnHandleDestroyed, so registration follows the handle and
            // a recreated handle registers again.
            Application.AddMessageFilter(this);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Application.RemoveMessageFilter(this);
            base.OnHandleDestroyed(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ApplyFont();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ApplyFont();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            mButton.BackColor = BackColor;
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            mButton.ForeColor = ForeColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooks the inner click and disposes the context menu, which the inner button
                // also references.
                mButton.Click -= ButtonWrapper_Click;
                if (ContextMenuStrip != null)
                {
                    ContextMenuStrip.Dispose();
                    ContextMenuStrip = null;
                }
            }
            base.Dispose(disposing);
        }

        private void ApplyFont()
        {
            // Falls back to Font when auto-sizing is off or the base has not produced a sized
            // font.
            mButton.Font = (FontAutoSize && AutoSizedFont != null) ? AutoSizedFont : Font;
        }

        private void ButtonWrapper_Click(object sender, EventArgs e)
        {
            OnClick(e);
        }
    }
}
