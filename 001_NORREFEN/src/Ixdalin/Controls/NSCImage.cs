/*
 * Wraps a System.Drawing Image with a display name and disposes the image when the wrapper is
 * disposed. FromFile loads an image from disk, keeps only the file-name part and returns null when
 * GDI+ rejects the file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
namespace NORREFEN.Ixdalin.Controls
{
    [Serializable]
    public class NSCImage : IDisposable
    {
        /// <summary>
        /// Owned by this wrapper: Dispose(true) disposes it and clears the field, so Image returns
        /// null afterwards.
        /// </summary>
        private Image mImage;
        private string mFileName;

        public Image Image { get { return mImage; } }
        public string FileName
        {
            get { return mFileName; }
            set { mFileName = value; }
        }

        #region Constructors

        private NSCImage()
        {
        }

        public NSCImage(Image image)
            : this()
        {
            mImage = image;
        }

        public NSCImage(Image image, string fileName)
            : this(image)
        {
            mFileName = fileName;
        }
        #endregion

        #region Hilfsmethoden

        #region IDisposable Members

        protected virtual void Dispose(bool disposing)
        {
            // Clearing the field after disposing makes repeated Dispose calls harmless.
            if (disposing && mImage != null)
            {
                mImage.Dispose();
                mImage = null;
            }
        }

        #endregion

        public static NSCImage FromFile(string fileName)
        {
            NSCImage img = new NSCImage();
            try
            {
                img.mImage = Image.FromFile(fileName);
            }
            catch (OutOfMemoryException)
            {
                // Image.FromFile throws OutOfMemoryException for unreadable image formats, which
                // becomes a null result; other exceptions such as FileNotFoundException still
                // propagate.
                return null;
            }
            // Keeps only the name, e.g. C:\img\a.png becomes a.png.
            img.mFileName = Path.GetFileName(fileName);
            return img;
        }

        /// <summary>
        /// Yields null when no file name was set, as with NSCImage(Image).
        /// </summary>
        public override string ToString() { return mFileName; }

        public void Dispose()
        {
            // Ruft Code in Dispose(bool disposing) auf, der angibt, dass die gesamte Bereinigung durchgeführt wurde
            Dispose(true);
            // Finalize muss für diese Instanz nicht aufgerufen werden, da Dispose erfolgreich bereinigt hat
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
