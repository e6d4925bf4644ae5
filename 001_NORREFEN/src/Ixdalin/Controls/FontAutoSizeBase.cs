using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Represents the base class of classes whose font
    /// can be auto-sized.
    /// </summary>
    public abstract class FontAutoSizeBase : CustomPaintingBase
    {
        #region Fields

        /// <summary>
        /// Owned by this control and disposed here; null while auto-sizing is off or blocked.
        /// </summary>
        private Font mAutoSizedFont = null;
        private bool mFontAutoSize = true;

        #endregion

        #region Ctor. & Dtor.

        /// <summary>
        /// Initializes an instance of the <see cref="FontAutoSizeBase"/> class.
        /// </summary>
        protected FontAutoSizeBase()
        {
            // Runs before any handle exists, so the first font is scaled to the initial Height.
            this.AutoSizeFont();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="FontAutoSizeBase"/> and optionally 
        /// releases the managed resources. 
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; 
        /// false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Only disposes on the managed path; the finalizer path must not touch other managed
            // objects.
            if (disposing && this.mAutoSizedFont != null)
            {
                this.mAutoSizedFont.Dispose();
                this.mAutoSizedFont = null;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Overriden Event Handlers

        /// <summary>
        /// Called when control is resized.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        /// <remarks>
        /// Overrides <see cref="Control.OnResize"/>.
        /// </remarks>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            this.AutoSizeFont();
        }

        /// <summary>
        /// Called when font is changed.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        /// <remarks>
        /// Overrides <see cref="Control.OnFontChanged"/>.
        /// </remarks>
        protected override void OnFontChanged(EventArgs e)
        {
            // Base call first so Font already holds the new value before it is rescaled.
            base.OnFontChanged(e);
            this.AutoSizeFont();
            // The auto-sized font is rebuilt here but not repainted by the base, so a redraw is
            // forced.
            this.Invalidate();
        }

        #endregion

        #region AutoSizeFont

        private void AutoSizeFont()
        {
            // While blocked, the old scaled font is kept as is, even if it no longer matches
            // Height or Font.
            if (this.BlockAutoSizeFont) { return; }

            // The previous font is released before replacing it, so each resize does not leak a
            // GDI font handle.
            if (this.mAutoSizedFont != null)
            {
                this.mAutoSizedFont.Dispose();
                this.mAutoSizedFont = null;
            }

            // With auto-sizing off, AutoSizedFont stays null and callers must fall back to Font.
            if (this.mFontAutoSize)
            {
                this.mAutoSizedFont = Helper.ScaleFont(this.Font, this.Height);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the font is automatically resized to the size of the control.
        /// </summary>
        [Category("UI Control")]
        [Description("Gets or sets a value indicating whether the font is automatically resized to the size of the control.")]
        [DefaultValue(true)]
        public virtual bool FontAutoSize
        {
            get
            {
                return this.mFontAutoSize;
            }

            set
            {
                // Setting the same value does nothing, so no change notifications and no repaint.
                if (this.mFontAutoSize != value)
                {
                    this.OnPropertyChanging("FontAutoSize");
                    this.mFontAutoSize = value;
                    // Rebuilt before Invalidate so the repaint uses the font that matches the new
                    // setting.
                    this.AutoSizeFont();
                    this.Invalidate();
                    this.OnPropertyChanged("FontAutoSize");
                }
            }
        }

        /// <summary>
        /// Gets the auto-sized font. The size of the auto-sized font is equal to the size of the control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Font AutoSizedFont
        {
            // Returns the owned instance; callers must not dispose it, and it may be null.
            get
            {
                return this.mAutoSizedFont;
            }
        }

        /// <summary>
        /// When set back to false, nothing rescales until the next resize, font or FontAutoSize
        /// change.
        /// </summary>
        internal bool BlockAutoSizeFont { get; set; } = false;

        #endregion
    }
}
