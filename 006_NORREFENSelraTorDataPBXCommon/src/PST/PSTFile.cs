/*
 * Wraps a PST archive on disk and lets callers read, extract, write and rename its entries. Each
 * instance gets its own randomly named temp directory as a cache. Read methods look there first,
 * pull only the requested entry from the archive when it is missing, and return null if it still
 * isn't there. The archive handle is loaded on first use and then reused. Disposal deletes the
 * cache and releases the handle.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace NORREFEN.SelraTor.Data.PBXCommon.PST {
	public class PSTFile : IDisposable {
		public const string RaceConDir = "racecon";
		public const string RaceLabDir = "racelab";
		public const string ECUDir = "ECU";

		public const string DeviceDescription2RaceConFile = "DeviceDescription2RaceCon.xml";

		public const string A2LExtension = ".a2l";
		public const string A2LFileHeadIdentifier = "head.a2l";
		public const string A2LFileHead2Identifier = "head_MO.a2l";
		public const string A2LFileTailIdentifier = "tail.a2l";

		public const string PSTFile_DeviceDescription_RelPath = @"racelab\DeviceDescription.xml";
		public const string PSTFile_FaultMemoryDescription_RelPath = @"racelab\FaultMemory.xml";
		public const string PSTFile_FunctionBlocks_RelPath = @"racelab\fb";

		/// <summary>
		/// Used by the obsolete ReadFile and WriteFile overloads that take no encoding.
		/// </summary>
		public static readonly Encoding DefaultEncoding = Encoding.Default;

		private string PathToPst;
		private string TempDir;
		private Zip Zipper;
		/// <summary>
		/// Selects entries by forward-slash entry names. "racecon/x.xml" is selected and
		/// "racecon/x.a2l" is not. "racelab/ECU/p1/a-head.a2l" is selected through the head suffix,
		/// and "racelab/ECU/p1/a.a2l" is not.
		/// </summary>
		private static readonly Func<string, bool> PRGRelevantPredicate = x => {
			return (
				// Non-A2L files in "racecon"
				(x.StartsWith($"{RaceConDir}/", StringComparison.OrdinalIgnoreCase) && string.Compare(Path.GetExtension(x), A2LExtension, StringComparison.OrdinalIgnoreCase) != 0) ||
				// DeviceDescription2RaceCon.xml in "racelab"
				string.Compare(x, $"{RaceLabDir}/{DeviceDescription2RaceConFile}", StringComparison.OrdinalIgnoreCase) == 0 ||
				// ECU head/tail Files "racelab/ECU/<device-pin>/*-(head|tail).a2l"
				(
					x.StartsWith($"{RaceLabDir}/{ECUDir}/", StringComparison.OrdinalIgnoreCase) &&
					(
						x.EndsWith(A2LFileHeadIdentifier, StringComparison.OrdinalIgnoreCase) ||
						x.EndsWith(A2LFileTailIdentifier, StringComparison.OrdinalIgnoreCase) ||
						x.EndsWith(A2LFileHead2Identifier, StringComparison.OrdinalIgnoreCase)
					)
				)
			);
		};
		/// <summary>
		/// Selects function block files by extension alone, whatever their folder.
		/// </summary>
		private static readonly Func<string, bool> FunctionBlocksPredicate = x => {
			return x.EndsWith(@".vfb", StringComparison.OrdinalIgnoreCase);
		};

		public PSTFile(string pathToPst) {
			PathToPst = pathToPst;
			// Only the path is chosen here. The directory comes into being when something is first
			// extracted or written into it.
			TempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void Dispose(bool disposing) {
			if (disposing) {
				// The directory may never have been created. Swallowing the error lets disposal
				// still reach the archive handle.
				try { Directory.Delete(TempDir, true); }
				catch { }

				if (Zipper != null) {
					Zipper.Dispose();
					Zipper = null;
				}
			}
		}

		public DeviceDescription ReadDeviceDescription() {
			var tmpPath = Path.Combine(TempDir, PSTFile_DeviceDescription_RelPath);
			if (!File.Exists(tmpPath)) { Decompress(PSTFile_DeviceDescription_RelPath); }
			// The second check catches an entry that the archive doesn't contain, so the caller
			// gets null instead of an exception.
			if (!File.Exists(tmpPath)) { return null; }
			return DeviceDescription.Deserialize(tmpPath);

		}
		/// <summary>
		/// Follows the same lookup as ReadDeviceDescription but returns the raw XML instead of
		/// deserializing it.
		/// </summary>
		public XmlDocument ReadXmlDeviceDescription() {
			var tmpPath = Path.Combine(TempDir, PSTFile_DeviceDescription_RelPath);
			if (!File.Exists(tmpPath)) { Decompress(PSTFile_DeviceDescription_RelPath); }
			if (!File.Exists(tmpPath)) { return null; }
			var doc = new XmlDocument();
			doc.Load(tmpPath);
			return doc;
		}

		public FaultMemory ReadFaultMemoryDescription() {
			var tmpPath = Path.Combine(TempDir, PSTFile_FaultMemoryDescription_RelPath);
			if (!File.Exists(tmpPath)) { Decompress(PSTFile_FaultMemoryDescription_RelPath); }
			if (!File.Exists(tmpPath)) { return null; }
			return FaultMemory.Deserialize(tmpPath);
		}

		public string[] ExtractFunctionBlocks(string destination) {
			CheckCreateZipper();
			Zipper.Unzip(destination, FunctionBlocksPredicate, true);

			// Lists only the top level of destination. Any .vfb files already there are returned
			// too.
			return Directory.GetFiles(destination, "*.vfb");
		}

		public void ExtractPRGRelevant(string destination) {
			CheckCreateZipper();
			Zipper.Unzip(destination, PRGRelevantPredicate);
		}

		[Obsolete("Please use ReadFile(string, Encoding) instead.")]
		public string ReadFile(string relativePathToFile) {
			return ReadFile(relativePathToFile, DefaultEncoding);
		}
		/// <summary>
		/// Returns null both when the entry is absent and when any step throws.
		/// </summary>
		public string ReadFile(string relativePathToFile, Encoding encoding) {
			try {
				var tmpPath = Path.Combine(TempDir, relativePathToFile);
				if (!File.Exists(tmpPath)) { Decompress(relativePathToFile); }
				if (File.Exists(tmpPath)) { return File.ReadAllText(tmpPath, encoding); }
			} catch { }
			return null;
		}

		private void Decompress() {
			Zip.Unzip(PathToPst, TempDir); // only needed extractions later, see Read* functions above
		}
		private void Decompress(string relativePathToFile) {
			CheckCreateZipper();
			Zipper.UnzipEntry(relativePathToFile, TempDir);
		}
		private void Decompress(Func<string, bool> predicate) {
			CheckCreateZipper();
			Zipper.Unzip(TempDir, predicate);
		}

		[Obsolete("Please use WriteFile(string, string, Encoding) instead.")]
		public bool WriteFile(string relativePathToFile, string contents) {
			return WriteFile(relativePathToFile, contents, DefaultEncoding);
		}
		public bool WriteFile(string relativePathToFile, string contents, Encoding encoding) {
			try {
				var tmpPath = Path.Combine(TempDir, relativePathToFile);
				// Creates the parent folders so that nested paths such as "racelab\fb\x" can be
				// written into the cache.
				Directory.CreateDirectory(Path.GetDirectoryName(tmpPath));
				// The cache copy is written before the archive update. A later ReadFile therefore
				// finds the new text without extracting it again.
				File.WriteAllText(tmpPath, contents, encoding);

				CheckCreateZipper();
				Zipper.UpdateAddEntry(relativePathToFile, encoding.GetBytes(contents));

				return true;
			} catch { }
			return false;
		}

		/// <summary>
		/// Changes only the archive entry name. A copy already cached under the old name stays
		/// where it is.
		/// </summary>
		public bool RenameFile(string oldRelativePathToFile, string newRelativePathToFile) {
			try {
				CheckCreateZipper();
				Zipper.RenameEntry(oldRelativePathToFile, newRelativePathToFile);

				return true;
			} catch { }
			return false;
		}

		/// <summary>
		/// Packs the directory contents into targetFile and wraps the result. Returns null if
		/// packing fails.
		/// </summary>
		public static PSTFile Create(string contentDirectory, string targetFile) {
			try {
				Zip.CreateFromDirectoryContent(contentDirectory, targetFile);
				return new PSTFile(targetFile);
			} catch { }
			return null;
		}

		/// <summary>
		/// Loads the archive once per instance. Every later archive operation reuses this handle
		/// until Dispose.
		/// </summary>
		private void CheckCreateZipper() {
			if (Zipper == null) {
				Zipper = Zip.Load(PathToPst);
			}
		}
	}
}
