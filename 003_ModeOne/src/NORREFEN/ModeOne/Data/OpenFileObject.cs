using System.Drawing;

namespace NORREFEN.ModeOne.Data
{
	/// <summary>
	/// A handler for handed-over files: the extension it opens (kept upper case, e.g. ".TXT"), its
	/// description and picture for the chooser, and the file it is asked to open.
	/// </summary>
	public class OpenFileObject
	{
		private string extension;

		public OpenFileObject(string extension, string path, string image, Image picture)
		{
			Extension = extension;
			Path = path;
			Image = image;
			Picture = picture;
		}

		public string Extension
		{
			get { return extension; }
			set { extension = value == null ? null : value.ToUpperInvariant(); }
		}

		public string FileName { get; set; }

		public string Path { get; set; }

		public string Image { get; set; }

		public Image Picture { get; set; }
	}
}
