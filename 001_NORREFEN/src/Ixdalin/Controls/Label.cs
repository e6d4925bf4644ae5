/*
 * A label that draws its own text in OnPaint on one line, cutting it with an ellipsis when it does
 * not fit. It uses the auto-sized font when FontAutoSize is on. Changes to text, alignment and
 * padding each force a repaint. The constructor attaches a context menu made for this label, and
 * Dispose releases it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// A better label control that offers more font scaling options and provides many advantages over the original Label control.
    /// </summary>
    [Serializable]
    [ToolboxBitmap (typeof(System.Windows.Forms.Label))]
    public class Label : FontAutoSizeBase
    {
        protected override Size DefaultSize
        {
            // Values obtained from SysLabel class.
            get { return new Size(29, 13); }
        }
        #region Public member properties

        /// <summary>
        /// Gets or sets the text associated with this control.
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the text associated with this control.")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            // A repaint is needed because the text is painted by OnPaint and not by the base
            // control.
            set
            {
                base.Text = value;
                Invalidate();
            }
        }
        #endregion
        #region Public member properties

        /// <summary>
        /// Gets or sets the alignment of text in the label. 
        /// </summary>
        [Category("UI Control"), Description("Gets or sets the alignment of text in the label.")]
        [DefaultValue(typeof(ContentAlignment), "TopLeft")]
        public virtual ContentAlignment TextAlign
        {
            get { return mTextAlign; }
            // Events fire only on a real change. Changing is raised before the new value is
            // stored, and Changed after the repaint is queued.
            set
            {
                if (mTextAlign != value)
                {
                    OnPropertyChanging("TextAlign");
                    mTextAlign = value;
                    Invalidate();
                    OnPropertyChanged("TextAlign");
                }
            }
        } ContentAlignment mTextAlign = ContentAlignment.TopLeft;
        #endregion
        public Label() :base ()
        {
            // Assign new context menu.
            ContextMenuStrip = new LabelContextMenuStrip(this);
        }
        /// <summary>
        /// The menu is disposed and cleared only on explicit disposal, not on finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            // Sanity for context menu.
            if (disposing) {
            if (ContextMenuStrip != null)
            {
                ContextMenuStrip.Dispose();
                ContextMenuStrip = null;
            }
             }
            base.Dispose(disposing);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (Brush brush = new SolidBrush(ForeColor))
            {
                using (var format = ToStringFormat(mTextAlign))
                {
                    format.Trimming = StringTrimming.EllipsisCharacter;
                    format.FormatFlags = StringFormatFlags.NoWrap;
                    // NoWrap keeps the text on one line, and EllipsisCharacter trims whatever
                    // overflows DisplayRectangle.
                    e.Graphics.DrawString(Text, FontAutoSize ? AutoSizedFont : Font, brush, DisplayRectangle, format);
                }
            }
            // The base paint runs after the text, so Paint handlers draw on top of it.
            base.OnPaint(e);
        }
        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged( e );
            Invalidate();
        }
    }
}
