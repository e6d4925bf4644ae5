namespace App.Projects
{
	/// <summary>
	/// Project files: a project's XML document, its signature and the byte buffers they are
	/// written through.
	/// </summary>
	internal sealed partial class ProjectFileStore
	{
		/// <summary>
		/// Copies the written content of a stream; closes it when asked.
		/// </summary>
		public byte[] ReadBytes(System.IO.MemoryStream stream, bool closeStream)
		{
			byte[] result = stream.ToArray();
			if (closeStream)
			{
				stream.Close();
			}
			return result;
		}

		/// <summary>
		/// An XML document with one root element, "Project".
		/// </summary>
		internal sealed class ProjectXmlDocument
		{
			private readonly System.Xml.XmlDocument mDocument = new System.Xml.XmlDocument();
			private readonly ProjectXmlElement mRoot;

			public ProjectXmlDocument()
			{
				this.mDocument.AppendChild(this.mDocument.CreateXmlDeclaration("1.0", "utf-8", null));
				this.mRoot = new ProjectXmlElement((System.Xml.XmlElement)this.mDocument.AppendChild(this.mDocument.CreateElement("Project")));
			}

			public ProjectXmlElement GetRoot()
			{
				return this.mRoot;
			}

			public string OuterXml
			{
				get { return this.mDocument.OuterXml; }
			}

			public void Save(System.IO.TextWriter writer)
			{
				this.mDocument.Save(writer);
				writer.Flush();
			}

			public void Save(string path)
			{
				this.mDocument.Save(path);
			}
		}

		/// <summary>
		/// An element of a project document; elements made on their own are adopted by the document
		/// they are appended to.
		/// </summary>
		internal sealed class ProjectXmlElement
		{
			private static readonly System.Xml.XmlDocument Owner = new System.Xml.XmlDocument();
			private System.Xml.XmlElement mElement;

			public ProjectXmlElement(string name)
			{
				lock (Owner)
				{
					this.mElement = Owner.CreateElement(name);
				}
			}

			internal ProjectXmlElement(System.Xml.XmlElement element)
			{
				this.mElement = element;
			}

			internal System.Xml.XmlElement Element
			{
				get { return this.mElement; }
			}

			public void SetAttribute(string name, string value, string namespaceUri)
			{
				this.mElement.SetAttribute(name, namespaceUri, value);
			}

			public void AppendChild(ProjectXmlElement child)
			{
				child.mElement = (System.Xml.XmlElement)this.mElement.AppendChild(this.mElement.OwnerDocument.ImportNode(child.mElement, true));
			}
		}

		/// <summary>
		/// Signs project bytes with a key (HMAC-SHA256).
		/// </summary>
		internal static class Encryptor
		{
			public static byte[] Sign(byte[] key, byte[] data)
			{
				using (System.Security.Cryptography.HMACSHA256 hmac = new System.Security.Cryptography.HMACSHA256(key))
				{
					return hmac.ComputeHash(data);
				}
			}
		}

		/// <summary>
		/// The key of an encrypted project.
		/// </summary>
		internal sealed class ProjectCipher
		{
			private readonly byte[] mKey;

			public ProjectCipher(byte[] key)
			{
				this.mKey = key;
			}

			public byte[] GetKey()
			{
				return this.mKey;
			}
		}

		internal sealed partial class Project
		{
			public string Title = "";
			public string RootPath = "";
			public string ReferencePath = "";
			public string OutputPath = "";
			public string IconPath = "";
			public string ResourcePath = "";
			/// <summary>
			/// The project's files, separated by '|'.
			/// </summary>
			public string FilePaths = "";
			public ProjectCipher Cipher;
			public byte[] InitVector = new byte[0];

			/// <summary>
			/// A project with a cipher is saved signed.
			/// </summary>
			public bool IsEncrypted
			{
				get { return this.Cipher != null; }
			}

			/// <summary>
			/// The project as a document: one attribute of the root element per value.
			/// </summary>
			public ProjectFileStore.ProjectXmlDocument BuildDocument()
			{
				ProjectFileStore.ProjectXmlDocument document = new ProjectFileStore.ProjectXmlDocument();
				ProjectFileStore.ProjectXmlElement root = document.GetRoot();
				root.SetAttribute("Title", this.Title, "");
				root.SetAttribute("RootPath", this.RootPath, "");
				root.SetAttribute("ReferencePath", this.ReferencePath, "");
				root.SetAttribute("OutputPath", this.OutputPath, "");
				root.SetAttribute("IconPath", this.IconPath, "");
				root.SetAttribute("ResourcePath", this.ResourcePath, "");
				root.SetAttribute("FilePaths", this.FilePaths, "");
				return document;
			}

			/// <summary>
			/// The project document for export, with the initialization vector and the signature
			/// of the document when asked.
			/// </summary>
			public ProjectFileStore.ProjectXmlDocument BuildExport(bool withInitVector, bool withSignature)
			{
				ProjectFileStore.ProjectXmlDocument document = this.BuildDocument();
				if (withSignature && this.IsEncrypted)
				{
					byte[] signature = ProjectFileStore.Encryptor.Sign(this.Cipher.GetKey(), System.Text.Encoding.UTF8.GetBytes(document.OuterXml));
					document.GetRoot().SetAttribute("Signature", System.Convert.ToBase64String(signature), "");
				}
				if (withInitVector)
				{
					document.GetRoot().SetAttribute("InitVector", System.Convert.ToBase64String(this.InitVector), "");
				}
				return document;
			}

			/// <summary>
			/// The project document as UTF-8 text, without the XML declaration.
			/// </summary>
			public byte[] ToRawBytes()
			{
				ProjectFileStore.ProjectXmlDocument document = this.BuildDocument();
				return System.Text.Encoding.UTF8.GetBytes(document.GetRoot().Element.OuterXml);
			}
		}
	}
}
