/*
 * Owner-draws a combo box whose rows can show an image before the text. For ImageComboBoxItem rows
 * with an image set, the image is scaled to a square as tall as the row. Every row's text starts
 * one row-height in, so text lines up with or without an image. With ImagesVisible off, the text
 * alone fills the row bounds. Any exception while drawing is caught and reported through
 * MessageBoxEvent instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Controls
{
    public class ImageComboBox : ComboBox
    {
        private bool mImagesVisible = true;

        /// <summary>
        /// This event is raised when a MessageBox should be displayed.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;

        /// <summary>
        /// Gets or sets a value indicating whether the images of the items are shown.
        /// </summary>
        [Description("Gets or sets a value indicating whether the images of the items are shown.")]
        [DefaultValue(true)]
        public bool ImagesVisible
        {
            get
            {
                return mImagesVisible;
            }
            set
            {
                // Repaints only on an actual change.
                if (mImagesVisible != value)
                {
                    mImagesVisible = value;
                    Invalidate();
                }
            }
        }

        public ImageComboBox()
        {
            // Without an owner-draw mode OnDrawItem is never called. Fixed gives every row the
            // same height, which the square image size relies on.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            try
            {
                base.OnDrawItem(e);

                e.DrawBackground();
                e.DrawFocusRectangle();

                // Index is -1 when there is no item to draw, such as an empty selection; only the
                // background and focus rectangle are drawn then.
                if(e.Index >= 0 && e.Index < Items.Count)
                {
                    using(var transBrush = new SolidBrush(e.ForeColor))
                    {
                        if (mImagesVisible)
                        {
                            ImageComboBoxItem imageComboBoxItem = Items[e.Index] as ImageComboBoxItem;
                            if(imageComboBoxItem != null)
                            {
                                if(imageComboBoxItem.Image != null)
                                {
                                    // For a 16-pixel row at Left 0, the image fills 0 to 16 and
                                    // the text is drawn from x 16.
                                    e.Graphics.DrawImage(imageComboBoxItem.Image, e.Bounds.Left, e.Bounds.Top, e.Bounds.Height, e.Bounds.Height);
                                }

                                e.Graphics.DrawString(imageComboBoxItem.ToString(), e.Font, transBrush, e.Bounds.Left + e.Bounds.Height, e.Bounds.Top);
                            }
                            else
                            {
                                e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, transBrush, e.Bounds.Left + e.Bounds.Height, e.Bounds.Top);
                            }
                        }
                        else
                        {
                            e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, transBrush, e.Bounds);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Nothing is shown if no handler is attached, and the exception ends here either
                // way.
                MessageBoxEventArgs args = new MessageBoxEventArgs("Image Initialization failed", "Characteristic Image initialization failed " + ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBoxEvent?.Invoke(this, args);
            }
        }
    }
}
