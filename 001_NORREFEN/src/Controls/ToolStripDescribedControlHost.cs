/*
 * Tool strip items that place a description label next to a hosted control inside a Panel.
 * ToolStripDescribedControlHost builds the panel and lays out the label and control on each
 * resize. It can also flash the control's background red through FlashGenerator, which calls back
 * through IStateFlashing. ToolStripDescribedTextBox wraps a TextBox and raises TextChanged when
 * Return is pressed or focus is lost.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripDescribedControlHost : ToolStripControlHost, IStateFlashing
    {
        static readonly Color ErrorColor = Color.Red;
        /// <summary>
        /// The hosted control's back color at construction time. It is restored when the flash
        /// signal turns off, so any later change to the control's back color is overwritten after a
        /// blink.
        /// </summary>
        Color ControlOriginBackColor = new Color();

        private Panel ControlHost;
        private Label mLabel;
        private Control mControl;

        public ToolStripDescribedControlHost(string description, Control control)
            : base(new System.Windows.Forms.Panel())
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            mControl = control;
            ControlOriginBackColor = control.BackColor;

            mLabel = new Label();
            mLabel.AutoEllipsis = true;
            mLabel.Text = description;
            mLabel.TextAlign = ContentAlignment.MiddleLeft;

            // The base class received a new Panel, which it exposes as its Control. That panel
            // holds both the label and the hosted control.
            ControlHost = base.Control as Panel;
            ControlHost.BackColor = Color.Transparent;
            // The panel's height follows the hosted control and its width the 250-pixel default.
            ControlHost.Size = new Size(DefaultSize.Width, control.Height);
            ControlHost.SuspendLayout();
            ControlHost.Controls.Add(mLabel);
            ControlHost.Controls.Add(mControl);
            ControlHost.ResumeLayout();
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unregisters this item from FlashGenerator before the children are disposed.
                FlashGenerator.RemoveItem(this);
                if (mLabel != null)
                {
                    mLabel.Dispose();
                    mLabel = null;
                }
                if (mControl != null)
                {
                    mControl.Dispose();
                    mControl = null;
                }
            }
            base.Dispose(disposing);
        }

        protected override Size DefaultSize
        {
            get { return new Size(250, 20); }
        }
        public Label Label
        {
            get { return mLabel; }
        }

        /// <summary>
        /// Hides the base Control (the panel) and returns the hosted control instead; derived
        /// classes use this.
        /// </summary>
        protected new Control Control
        {
            get { return mControl; }
        }

        #region Methods to be readily exposed

        public string Description
        {
            get
            {
                if (mLabel != null)
                {
                    return mLabel.Text;
                }
                return null;
            }
            set
            {
                if (mLabel != null)
                {
                    mLabel.Text = value;
                }
            }
        }
 
        #endregion

        protected override void OnHostedControlResize(EventArgs e)
        {
            base.OnHostedControlResize(e);
            // Mono's base constructor resizes the panel before this constructor has run.
            if (ControlHost == null)
                return;
            Rectangle size = ControlHost.ClientRectangle;
            // The width is split into fifths: 3/5 for the label and 2/5 for the control. Example:
            // a 250-pixel panel gives unit 50, a 150-pixel label, and a 100-pixel control starting
            // at x = 150. Both are centered vertically.
            int unit = size.Width / 5;
            mLabel.Location = new Point(0, (size.Height - mLabel.Height) / 2);
            mLabel.Size = new Size(unit * 3, mLabel.Height);
            mControl.Location = new Point(mLabel.Width, (size.Height - mControl.Height) / 2);
            mControl.Size = new Size(unit * 2, mControl.Height);
        }

        /// <summary>
        /// Passes this item and 3 to FlashGenerator.Start. The generator then drives the effect
        /// through SetFlashSignal and Finished.
        /// </summary>
        public void Blink()
        {
            // toggle err signal
            FlashGenerator.Start(this, 3);
        }

        /// <summary>
        /// Sets red when state is true and the captured original color otherwise. It does nothing
        /// once disposal has cleared mControl.
        /// </summary>
        void IStateFlashing.SetFlashSignal(bool state)
        {
            if (mControl != null)
            {
                if (state)
                {
                    mControl.BackColor = ErrorColor;
                }
                else
                {
                    mControl.BackColor = ControlOriginBackColor;
                }
            }
        }

        void IStateFlashing.Finished()
        {
            // do nothing here
        }
    }

    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripDescribedTextBox : ToolStripDescribedControlHost
    {
        public ToolStripDescribedTextBox(string description)
            : base(description, new TextBox())
        {
            // Runs after the base constructor has placed the TextBox in the panel. Control here is
            // the hiding property, so it returns that TextBox.
            TextBox.BorderStyle = BorderStyle.FixedSingle;
            Control.LostFocus += new EventHandler(Control_LostFocus);
            Control.KeyDown += new KeyEventHandler(Control_KeyDown);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Control.LostFocus -= new EventHandler(Control_LostFocus);
                Control.KeyDown -= new KeyEventHandler(Control_KeyDown);
            }
            base.Dispose(disposing);
        }

        #region Properties to be readily exposed

        /// <summary>
        /// Gets the internal Windows Forms <see cref="TextBox"/>.
        /// </summary>
        public TextBox TextBox
        {
            get { return (TextBox) Control; }
        }

        /// <summary>
        /// Reads and writes the TextBox's text, not the container panel's.
        /// </summary>
        public override string Text
        {
            get { return Control.Text; }
            set { Control.Text = value; }
        }

        #endregion

        private void Control_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Return commits the text by raising TextChanged. The key is not marked handled,
                // so the TextBox still receives it.
                OnTextChanged(e);
            }
        }

        private void Control_LostFocus(object sender, EventArgs e)
        {
            // Leaving the box raises TextChanged even when the text did not change.
            OnTextChanged(e);
        }
    }
}
