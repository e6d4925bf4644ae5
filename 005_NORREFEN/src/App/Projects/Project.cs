namespace App.Projects
{
	internal sealed partial class ProjectFileStore
	{
		internal sealed partial class Project
		{
			/// <summary>
			/// Serializes the project document to bytes through an in-memory stream.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public byte[] ToXmlBytes()
			{
				ProjectFileStore.ProjectXmlDocument document = this.BuildDocument();
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
				System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memoryStream);
				document.Save(streamWriter);
				ProjectFileStore store = new ProjectFileStore();
				return store.ReadBytes(memoryStream, true);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public byte[] ToStoredBytes()
			{
				if (this.IsEncrypted)
				{
					byte[] array = this.ToXmlBytes();
					// The signature is computed over the exact serialized bytes, so the stored
					// payload must be those bytes, not a reserialization.
					byte[] key = ProjectFileStore.Encryptor.Sign(this.Cipher.GetKey(), array);
					ProjectFileStore.ProjectXmlDocument document = new ProjectFileStore.ProjectXmlDocument();
					ProjectFileStore.ProjectXmlElement element = new ProjectFileStore.ProjectXmlElement(Strings.StringLookup.Get(65594));
					// Payload and signature are Base64-encoded so binary data can sit in XML
					// attributes.
					element.SetAttribute(Strings.StringLookup.Get(65642), System.Convert.ToBase64String(array), "");
					element.SetAttribute(Strings.StringLookup.Get(65672), System.Convert.ToBase64String(key), "");
					document.GetRoot().AppendChild(element);
					System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
					System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memoryStream);
					document.Save(streamWriter);
					ProjectFileStore store = new ProjectFileStore();
					byte[] result = store.ReadBytes(memoryStream, true);
					// Closing the writer also closes the underlying memory stream; this happens
					// only after ReadBytes has copied its contents.
					streamWriter.Close();
					return result;
				}
				return this.ToXmlBytes();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static byte[] DocumentToBytes(ProjectFileStore.ProjectXmlDocument document)
			{
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
				System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memoryStream);
				document.Save(streamWriter);
				ProjectFileStore store = new ProjectFileStore();
				return store.ReadBytes(memoryStream, true);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void SaveEncryptedFile(string path)
			{
				byte[] array = this.ToXmlBytes();
				array = this.EncryptPayload(array);
				System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
				fileStream.Write(array, 0, array.Length);
				fileStream.Close();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public byte[] EncryptPayload(byte[] payload)
			{
				ProjectFileStore.ProjectXmlDocument document = new ProjectFileStore.ProjectXmlDocument();
				ProjectFileStore.ProjectXmlElement element = new ProjectFileStore.ProjectXmlElement(Strings.StringLookup.Get(65710));
				element.SetAttribute(Strings.StringLookup.Get(65758), System.Convert.ToBase64String(payload), "");
				// The initialization vector is stored next to the payload so a reader can rebuild
				// the cipher state.
				element.SetAttribute(Strings.StringLookup.Get(65788), System.Convert.ToBase64String(this.InitVector), "");
				document.GetRoot().AppendChild(element);
				System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
				System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memoryStream);
				document.Save(streamWriter);
				ProjectFileStore store = new ProjectFileStore();
				// Passes false where the other serializers pass true; the stream is left to this
				// flag and not closed here.
				return store.ReadBytes(memoryStream, false);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void SaveToFile(string path)
			{
				// Encrypted projects are written as a wrapper holding the plain XML and its
				// signature; others as plain XML.
				if (this.IsEncrypted)
				{
					byte[] array = this.ToXmlBytes();
					byte[] key = ProjectFileStore.Encryptor.Sign(this.Cipher.GetKey(), array);
					ProjectFileStore.ProjectXmlDocument document = new ProjectFileStore.ProjectXmlDocument();
					ProjectFileStore.ProjectXmlElement element = new ProjectFileStore.ProjectXmlElement(Strings.StringLookup.Get(65826));
					element.SetAttribute(Strings.StringLookup.Get(65874), System.Convert.ToBase64String(array), "");
					element.SetAttribute(Strings.StringLookup.Get(65904), System.Convert.ToBase64String(key), "");
					document.GetRoot().AppendChild(element);
					System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
					System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(memoryStream);
					document.Save(streamWriter);
					ProjectFileStore store = new ProjectFileStore();
					byte[] array2 = store.ReadBytes(memoryStream, true);
					streamWriter.Close();
					// FileMode.Create truncates an existing file, so a shorter new save leaves no
					// old bytes behind.
					System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
					fileStream.Write(array2, 0, array2.Length);
					fileStream.Close();
					return;
				}
				byte[] array3 = this.ToXmlBytes();
				System.IO.FileStream fileStream2 = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
				fileStream2.Write(array3, 0, array3.Length);
				fileStream2.Close();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void SaveRawFile(string path)
			{
				byte[] array = this.ToRawBytes();
				System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
				fileStream.Write(array, 0, array.Length);
				fileStream.Close();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public string MakeRelativePath(string basePath, string path)
			{
				string result;
				try
				{
					// Only paths inside the base file's directory become relative; the ToUpper
					// comparison makes the match case-insensitive, as Windows paths are.
					if (System.IO.Path.GetDirectoryName(path.Replace(Strings.StringLookup.Get(65942), "").Replace(Strings.StringLookup.Get(65948), "")).ToUpper().IndexOf((System.IO.Path.GetDirectoryName(basePath) + Strings.StringLookup.Get(65954)).ToUpper()) >= 0)
					{
						// Cuts the base directory prefix and the separator slashes, e.g. base
						// C:\P\a.prj and path C:\P\Out\x.exe give Out\x.exe.
						result = path.Substring(System.IO.Path.GetDirectoryName(basePath).Length).Trim(new char[]
						{
							'\\'
						});
					}
					else
					{
						result = path;
					}
				}
				catch
				{
					result = path;
				}
				return result;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public string MakeAbsolutePath(string basePath, string path)
			{
				string result;
				try
				{
					// Values starting with '<' are kept as they are and never joined to the base
					// directory.
					if (path != null && path.Length > 0 && path[0] == '<')
					{
						result = path;
					}
					else if (!System.IO.Path.IsPathRooted(path.Replace(Strings.StringLookup.Get(65960), "").Replace(Strings.StringLookup.Get(65966), "")))
					{
						// Relative paths are resolved against the directory of basePath, mirroring
						// MakeRelativePath.
						result = System.IO.Path.GetDirectoryName(basePath) + '\\' + path;
					}
					else
					{
						result = path;
					}
				}
				catch
				{
					result = path;
				}
				return result;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void SaveRelativeTo(string path, bool saveRaw)
			{
				// The seven originals are captured before any rewrite so the in-memory project
				// keeps absolute paths; the restore at the end runs even if saving throws.
				string text = this.RootPath;
				string text2 = this.ReferencePath;
				string text3 = this.OutputPath;
				string text4 = this.IconPath;
				string text5 = this.ResourcePath;
				string text6 = this.FilePaths;
				// Title is trimmed on the live object and stays trimmed after the restore, since
				// the snapshot is taken after the trim.
				this.Title = this.Title.Trim();
				string text7 = this.Title;
				if (this.RootPath.Length > 0)
				{
					this.RootPath = this.MakeRelativePath(path, this.RootPath);
				}
				if (this.ReferencePath.Length > 0)
				{
					this.ReferencePath = this.MakeRelativePath(path, this.ReferencePath);
				}
				if (this.OutputPath.Length > 0)
				{
					this.OutputPath = this.MakeRelativePath(path, this.OutputPath);
				}
				if (this.IconPath.Length > 0)
				{
					this.IconPath = this.MakeRelativePath(path, this.IconPath);
				}
				if (this.Title.Length > 0)
				{
					this.Title = this.MakeRelativePath(path, this.Title);
				}
				if (this.ResourcePath.Length > 0)
				{
					this.ResourcePath = this.MakeRelativePath(path, this.ResourcePath);
				}
				// Each '|'-separated entry is made relative on its own and rejoined; an empty
				// entry stays empty because MakeRelativePath returns a path that is not under the
				// base unchanged.
				if (this.FilePaths.Length > 0)
				{
					string text8 = "";
					string[] array = this.FilePaths.Split(new char[]
					{
						'|'
					});
					for (int i = 0; i < array.Length; i++)
					{
						text8 += this.MakeRelativePath(path, array[i]);
						if (i < array.Length - 1)
						{
							text8 += Strings.StringLookup.Get(65972);
						}
					}
					this.FilePaths = text8;
				}
				try
				{
					if (!saveRaw)
					{
						this.BuildExport(false, false).Save(path);
					}
					else
					{
						byte[] array2 = this.ToRawBytes();
						System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
						fileStream.Write(array2, 0, array2.Length);
						fileStream.Close();
					}
				}
				finally
				{
					// Restores every field changed above, so callers see the same absolute values as
					// before the save.
					this.RootPath = text;
					this.ReferencePath = text2;
					this.ResourcePath = text5;
					this.FilePaths = text6;
					this.Title = text7;
					this.OutputPath = text3;
					this.IconPath = text4;
				}
			}
		}
	}
}
