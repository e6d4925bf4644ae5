/*
 * Plays a frame animation from one image strip of frames placed side by side, each ImageWidth
 * pixels wide. A timer owned by the control fires repeatedly. Each tick copies the current frame
 * into a temporary bitmap, draws it at the control's top-left, then moves to the next frame and
 * wraps at the end of the strip. An image narrower than one frame is shown as a centred background
 * image instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace NORREFEN.ULM.Licensing.Controls
{
    public class Animation : UserControl
    {
        /// <summary>
        /// The frame strip. When it is null, each tick clears the control to its back colour.
        /// </summary>
        private Image mImage;

        private int mImageWidth;

        /// <summary>
        /// Zero-based index of the next frame to draw.
        /// </summary>
        private int Position;

        private IContainer components;

        /// <summary>
        /// Enabled in InitializeComponent, so ticks begin as soon as the control exists.
        /// </summary>
        private Timer timer;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Animation()
        {
            InitializeComponent();
        }

        public int Interval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.timer.Interval; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.timer.Interval = value; }
        }

        public Image Image
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mImage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mImage = value; }
        }

        public int ImageWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mImageWidth; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mImageWidth = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void timer_Tick(object sender, EventArgs e)
        {
            Bitmap bitmap = null;
            Graphics graphics = null;
            Graphics graphic = null;
            try
            {
                // The frame is drawn straight onto the control on each tick, because the Paint
                // handler is empty.
                graphics = base.CreateGraphics();
                Image image = this.mImage;
                if (image == null)
                {
                    graphics.Clear(base.BackColor);
                }
                else
                {
                    // When the image is narrower than a frame, it is shown as a centred background
                    // image and Position does not advance.
                    if (image.Width < this.ImageWidth)
                    {
                        this.BackgroundImage = image;
                        this.BackgroundImageLayout = ImageLayout.Center;
                    }
                    else
                    {
                        this.BackgroundImage = null;
                        // The temporary bitmap is one frame wide and as tall as the strip.
                        bitmap = new Bitmap(this.mImageWidth, this.Image.Height);
                        graphic = Graphics.FromImage(bitmap);
                        graphic.Clear(this.BackColor);
                        // The source area starts at Position times the frame width. For frame 2
                        // with width 32, that is x = 64.
                        graphic.DrawImage(this.Image, (float)0, (float)0,
                            new RectangleF((float)(this.Position * this.mImageWidth), (float)0,
                                (float)(this.Position * this.mImageWidth + this.mImageWidth),
                                (float)this.Image.Height), GraphicsUnit.Pixel);
                        graphics.DrawImage(bitmap, 0, 0);
                        // The index wraps when the frame just drawn is the last full one. With a
                        // 160-pixel strip and 32-pixel frames, frame 4 (offset 128 = 160 - 32) is
                        // followed by frame 0.
                        if (this.Position * this.mImageWidth != this.Image.Width - this.mImageWidth)
                        {
                            this.Position++;
                        }
                        else
                        {
                            this.Position = 0;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs even when a tick fails, for example when ImageWidth is 0 and the Bitmap
                // constructor throws. The failure itself is swallowed and all three GDI objects
                // are disposed.
                if (graphic != null)
                {
                    graphic.Dispose();
                }
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
            return;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Animation_Paint(object sender, PaintEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components owns the timer, so disposing the control also disposes the timer.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
            return;
        }

        /// <summary>
        /// Creates the timer with components as its container, enables it, and wires the Tick and
        /// Paint handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timer = new Timer(this.components);
            base.SuspendLayout();
            this.timer.Enabled = true;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Name = "Animation";
            base.Paint += new PaintEventHandler(this.Animation_Paint);
            base.ResumeLayout(false);
        }
    }
}
