using System.Drawing;
using System.Windows.Interop;

namespace System.Drawing
{
	/// <summary>
	/// Establishes a GDI bitmap as a rendering target for a WPF image.  Derived classes need only
	/// implement the DrawCore method and use the GDIBitmap property.
	/// </summary>
	public class InteropBitmapGDIRenderer : InteropBitmapRenderer
	{
        #region Private field

        private Bitmap mGDIBitmap; 

        #endregion

        #region Public property

        public Bitmap GDIBitmap
        {
            get { return mGDIBitmap; }
        } 

	    #endregion
		
        /// <summary>
        /// Creates a new target image with given dimensions.
        /// </summary>
        /// <param name="width">The width of the image in pixels.</param>
        /// <param name="height">The height of the image in pixels.</param>
        public InteropBitmapGDIRenderer(int width, int height) :
			base(width, height)
		{
		}

		/// <summary>
		/// The GDI bitmap only wraps the mapped buffer, so it is disposed before the base releases
		/// that memory.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && mGDIBitmap != null)
            {
                mGDIBitmap.Dispose();
                mGDIBitmap = null;
            }
			base.Dispose(disposing);
		}

		protected override void DrawCore() { }

		protected override void CreateMapping()
		{
			base.CreateMapping();
            // The stride is Width times the base's bytes per pixel, and the Bitmap draws straight
            // into BitmapPointer, the buffer shared with the WPF image; premultiplied ARGB matches
            // that buffer.
            mGDIBitmap = new Bitmap(Width, Height, Width * InteropBitmapRenderer.DefaultBytesPerPixel, Imaging.PixelFormat.Format32bppPArgb, BitmapPointer);
		}

		protected override void CloseMapping()
		{
			// After the base closes the mapping the bitmap must be discarded, as its pixel pointer
			// no longer refers to valid memory.
			base.CloseMapping();
            if (mGDIBitmap != null)
            {
                mGDIBitmap.Dispose();
                mGDIBitmap = null;
            }
		}
	}
}
