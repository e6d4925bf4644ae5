/*
 * Wraps DotNetZip archives for extracting, creating, updating and renaming entries. An instance
 * holds one archive opened by Load. Most operations come in three forms: a public instance
 * overload that uses the loaded archive, a public static overload that opens a path for a single
 * call and then disposes it, and a private static core that both call. Before each entry is
 * extracted, its resolved path is checked against the destination, and existing files are
 * overwritten. Updates and renames save the archive right after the change.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using Ionic.Zip;

namespace NORREFEN.SelraTor.Data.PBXCommon.PST
{
    internal class Zip : IDisposable
    {
        #region Variables        

        /// <summary>
        /// Set only by Load and set to null by Dispose, so the instance overloads need an
        /// undisposed object.
        /// </summary>
        private ZipFile LoadedFile;
        bool IsDisposed;

        #endregion

        #region Methods

        /// <summary>
        /// Private so that instances can only be made through Load.
        /// </summary>
        private Zip()
        {            
        }

        /// <summary>
        /// IsDisposed makes repeated calls do nothing; the archive is released only when disposing
        /// is true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    if (this.LoadedFile != null)
                    {
                        this.LoadedFile.Dispose();
                        this.LoadedFile = null;
                    }
                }

                this.IsDisposed = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        public static Zip Load(string file)
        {
            // Reads entry names with the default encoding; the static overloads call ZipFile.Read
            // without this option.
            return new Zip()
            {
                LoadedFile = ZipFile.Read(file, new ReadOptions { Encoding = Encoding.Default }),
            };
        }

        public static void CreateFromDirectoryContent(string source, string targetFile)
        {
            // If source path is not a directory.
            if ((File.GetAttributes(source) & FileAttributes.Directory) != FileAttributes.Directory)
            {
                // Reached when the path exists but is a file; a missing path makes GetAttributes
                // throw first.
                throw new ArgumentException("source is not a directory.", "source");
            }

            using (var zip = new ZipFile())
            {
                // The empty archive path puts the directory's contents at the archive root rather
                // than under a folder named after the source.
                zip.AddDirectory(source, "");
                zip.Save(targetFile);
            }
        }

        public void Unzip(string destination)
        {
            Unzip(this.LoadedFile, destination);
        }

        public static void Unzip(string file, string destination)
        {
            using (var zip = ZipFile.Read(file))
            {
                Unzip(zip, destination);
            }
        }

        private static void Unzip(ZipFile file, string destination)
        {
            foreach (var entry in file)
            {
                EnsureInsideDestination(file, entry, destination);
                entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// Throws before any file is written when an entry's name would resolve outside the
        /// destination.
        /// </summary>
        private static void EnsureInsideDestination(ZipFile file, ZipEntry entry, string destination)
        {
            // An empty destination means the current directory, and the trailing separator stops a
            // sibling folder from passing the prefix test: with base "C:\out\", the target
            // "C:\output\x" is rejected.
            var baseDirectory = Path.GetFullPath(string.IsNullOrEmpty(destination) ? "." : destination);
            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDirectory += Path.DirectorySeparatorChar;
            }

            // Matches where Extract writes when flattening is on, because then only the file name
            // is used.
            var name = file.FlattenFoldersOnExtract ? Path.GetFileName(entry.FileName) : entry.FileName;
            var target = Path.GetFullPath(Path.Combine(baseDirectory, name));
            // Example: the entry "../a.txt" under "C:\out\" resolves to "C:\a.txt" and is
            // rejected; the comparison ignores case.
            if (!target.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("Entry '" + entry.FileName + "' would be extracted outside of the destination directory.");
            }
        }

        public void Unzip(string destination, Func<string, bool> predicate)
        {
            Unzip(this.LoadedFile, destination, predicate, false);
        }

        public void Unzip(string destination, Func<string, bool> predicate, bool flattenFoldersOnExtract)
        {
            Unzip(this.LoadedFile, destination, predicate, flattenFoldersOnExtract);
        }

        private static void Unzip(ZipFile file, string destination, Func<string, bool> predicate, bool flattenFoldersOnExtract)
        {
            if (flattenFoldersOnExtract)
            {
                // This sets the flag on the loaded archive itself, so it is cleared again below
                // once this extraction ends.
                file.FlattenFoldersOnExtract = true;
            }

            try
            {
                // This query is lazy, so Contains below runs it again for each entry, and the
                // predicate may be called many times for one name.
                var entryNames = file.EntryFileNames.Where(predicate);
                var entries = file.Where(x => entryNames.Contains(x.FileName));

                foreach (var entry in entries)
                {
                    EnsureInsideDestination(file, entry, destination);
                    entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);
                }
            }
            finally
            {
                // Always clears the flag, even if it was already set before the call.
                file.FlattenFoldersOnExtract = false;
            }
        }

        public void UnzipEntry(string entryName, string destination)
        {
            UnzipEntry(this.LoadedFile, entryName, destination);
        }

        public static void UnzipEntry(string file, string entryName, string destination)
        {
            using (var zip = ZipFile.Read(file))
            {
                UnzipEntry(zip, entryName, destination);
            }
        }

        private static void UnzipEntry(ZipFile file, string entryName, string destination)
        {
            if (!file.ContainsEntry(entryName))
            {
                // A missing entry is ignored without an error.
                return;
            }

            var entry = file[entryName];
            EnsureInsideDestination(file, entry, destination);
            entry.Extract(destination, ExtractExistingFileAction.OverwriteSilently);
        }

        public void UpdateAddEntry(string entryName, Byte[] content)
        {
            UpdateAddEntry(this.LoadedFile, entryName, content);
        }

        public static void UpdateAddEntry(string file, string entryName, Byte[] content)
        {
            using (var zip = ZipFile.Read(file))
            {
                UpdateAddEntry(zip, entryName, content);
            }
        }

        private static void UpdateAddEntry(ZipFile file, string entryName, Byte[] content)
        {
            // An existing entry gets its content replaced; otherwise a new entry is added under
            // that name.
            if (file.ContainsEntry(entryName))
            {
                file.UpdateEntry(entryName, content);
            }
            else
            {
                file.AddEntry(entryName, content);
            }            
            // Writes the whole archive back to its file on every call.
            file.Save();
        }

        public void RenameEntry(string oldEntryName, string newEntryName)
        {
            RenameEntry(this.LoadedFile, oldEntryName, newEntryName);
        }

        public static void RenameEntry(string file, string oldEntryName, string newEntryName)
        {
            using (var zip = ZipFile.Read(file))
            {
                RenameEntry(zip, oldEntryName, newEntryName);
            }
        }

        private static void RenameEntry(ZipFile file, string oldEntryName, string newEntryName)
        {
            if (!file.ContainsEntry(oldEntryName))
            {
                // A missing entry is ignored and the archive is not saved.
                return;
            }

            // Changes the name in memory only; the Save below persists it.
            file[oldEntryName].FileName = newEntryName;
            file.Save();
        }

        #endregion Methods
    }
}
