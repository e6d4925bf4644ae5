/*
 * Shows a borderless, topmost splash form that paints the configured splash image and the licence
 * text over it. The constructor sizes the form to the configured image and copies that image into
 * a background bitmap. It hides the form if no image is configured or if setup throws. Setting
 * Name1 or Name2 triggers a repaint, and the Paint handler draws the background, the licence label
 * and up to two name lines beneath it.
 */
using System.Security;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using NORREFEN.ModeOne.Data;

using NORREFEN.ModeOne.Design.Language;

namespace NORREFEN.ModeOne.Design
{
    /// <summary>
    /// SplashScreen
    /// </summary>
    public class Splash : Form
    {
        private Bitmap animatedBitmap = null;
        private SecureString name1 = null;
        private SecureString name2 = null;

        private IContainer components = null;


        public Splash()
        {
            InitializeComponent();

            try
            {
                // Without an image the form is hidden before any background is set, so OnPaint
                // returns at once.
                if (ModeOneConfiguration.SplashScreenImage == null)
                {
                    Hide();
                    return;
                }

                SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);

                Height = ModeOneConfiguration.SplashScreenImage.Height;
                Width = ModeOneConfiguration.SplashScreenImage.Width;

                // Drawing into a new bitmap the size of the form gives the background its own copy
                // of the configured image.
                Image image1 = new Bitmap(Width, Height);
                using (Graphics gr = Graphics.FromImage(image1))
                {
                    gr.DrawImage(ModeOneConfiguration.SplashScreenImage, ClientRectangle);
                }

                BackgroundImage = image1;

                if (ModeOneConfiguration.SplashScreenAnimationImage != null)
                {
                    animatedBitmap = (Bitmap)ModeOneConfiguration.SplashScreenAnimationImage.Clone();
                    // The colour of the top-left pixel is treated as the backdrop and made
                    // transparent in the copy only.
                    animatedBitmap.MakeTransparent(animatedBitmap.GetPixel(0, 0));
                }
            }
            catch
            {
                Hide();
            }

            // Processes pending window messages so the form can paint before the constructor
            // returns to its caller.
            Application.DoEvents();
        }

        public SecureString Name1
        {
            get { return name1; }
            // Invalidate makes the Paint handler run again so the new name appears.
            set { name1 = value; Invalidate(); }
        }

        public SecureString Name2
        {
            get { return name2; }
            set { name2 = value; Invalidate(); }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            if (BackgroundImage == null) return;

            try
            {
                e.Graphics.DrawImage(BackgroundImage, new Point(0, 0));

                // The label sits at the configured left and top, and the names follow 15 and 30
                // pixels lower, so a top of 200 gives rows at 200, 215 and 230.
                e.Graphics.DrawString(Lang.Licensed, new Font(Font, FontStyle.Bold), new SolidBrush(ModeOneConfiguration.SplashScreenLicenseInfoColor), (float)ModeOneConfiguration.SplashScreenLicenseInfoLeft, (float)ModeOneConfiguration.SplashScreenLicenseInfoTop);

                // A null name leaves its row blank while the other rows still draw.
                if (name1 != null) e.Graphics.DrawString(CryptoMaterial.SecureStringToString(name1), Font, new SolidBrush(ModeOneConfiguration.SplashScreenLicenseInfoColor), (float)ModeOneConfiguration.SplashScreenLicenseInfoLeft, (float)(ModeOneConfiguration.SplashScreenLicenseInfoTop + 15));

                if (name2 != null) e.Graphics.DrawString(CryptoMaterial.SecureStringToString(name2), Font, new SolidBrush(ModeOneConfiguration.SplashScreenLicenseInfoColor), (float)ModeOneConfiguration.SplashScreenLicenseInfoLeft, (float)(ModeOneConfiguration.SplashScreenLicenseInfoTop + 30));
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here; the base form handles its own
            // resources.
            if (disposing)
                if (components != null) components.Dispose();

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            SuspendLayout();

            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(378, 325);
            BackgroundImageLayout = ImageLayout.None;
            BackColor = SystemColors.Control;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            Name = "Splash";
            Text = "Splash";
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            TransparencyKey = Color.Fuchsia;
            ShowIcon = false;

            Paint += new PaintEventHandler(OnPaint);

            ResumeLayout(false);
        }

        #endregion
    }
}
