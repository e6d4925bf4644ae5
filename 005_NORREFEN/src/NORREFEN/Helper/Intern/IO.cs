/*
 * Collects file paths from a folder tree and checks strings as plain file names, as local drive
 * paths, or as drive prefixes matched against the machine's logical drives. GetFileList recurses
 * depth-first through subfolders. IsValidPathString ends by calling IsVolumeKnown on the first two
 * characters of the path. The validators take their argument by ref and write the trimmed or
 * shortened string back to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace NORREFEN.Helper.Intern
{
    public static class IO
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetFileList(string rootFolder, bool withSubFolders)
        {
            List<string> strs;
            // These checks sit outside the try, so they reach the caller as exceptions: null or ""
            // gives ArgumentNullException, and a missing folder gives DirectoryNotFoundException.
            if (string.IsNullOrEmpty(rootFolder))
            {
                throw new ArgumentNullException("rootFolder");
            }
            if (!Directory.Exists(rootFolder))
            {
                throw new DirectoryNotFoundException(rootFolder);
            }
            List<string> strs1 = new List<string>();
            // Any exception in here makes this call return null instead of a partial list.
            try
            {
                string[] files = Directory.GetFiles(rootFolder);
                string[] directories = Directory.GetDirectories(rootFolder);
                // The folder's own files are added before any subfolder's files, so each folder's
                // entries come just ahead of its children's.
                for (int i = 0; i < files.Length; i++)
                {
                    strs1.Add(files[i].ToString());
                }
                if (withSubFolders)
                {
                    for (int j = 0; j < directories.Length; j++)
                    {
                        // A nested call that fails returns null, and AddRange then throws inside
                        // this try. So a failure at any depth turns the whole result into null.
                        strs1.AddRange(GetFileList(directories[j], withSubFolders));
                    }
                }
            }
            catch
            {
                strs = null;
                return strs;
            }
            return strs1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidFileString(ref string file)
        {
            bool flag;
            if (string.IsNullOrEmpty(file))
            {
                return false;
            }
            // The trimmed value goes back to the caller through ref, even when the method later
            // returns false.
            file = file.Trim();
            // Rejects strings made only of colons, such as ":" or "::".
            if (string.IsNullOrEmpty(file.Replace(":", string.Empty)))
            {
                return false;
            }
            // Names starting with a double backslash are rejected.
            if (file.StartsWith("\\\\"))
            {
                return false;
            }
            // Returns false on the first character that appears in the platform's invalid
            // file-name set.
            char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
            int num = 0;
            while (num < invalidFileNameChars.Length)
            {
                if (!file.Contains(invalidFileNameChars[num].ToString()))
                {
                    num++;
                }
                else
                {
                    flag = false;
                    return flag;
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidPathString(ref string path)
        {
            bool flag;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // The trimmed value is written back to the caller.
            path = path.Trim();
            if (string.IsNullOrEmpty(path.Replace("\\", string.Empty)))
            {
                return false;
            }
            // A drive letter, colon and backslash need at least three characters, so "C:" is
            // rejected here.
            if (path.Length <= 2)
            {
                return false;
            }
            if (path.StartsWith("\\\\"))
            {
                return false;
            }
            // For "C:\Temp", index 1 is ':' and index 2 is '\', so it passes both checks and goes
            // on to the character and drive tests.
            if (path.Substring(1, 1) != ":")
            {
                return false;
            }
            else if (path.Substring(2, 1) != "\\")
            {
                return false;
            }
            char[] invalidPathChars = Path.GetInvalidPathChars();
            int num = 0;
            while (num < invalidPathChars.Length)
            {
                if (!path.Contains(invalidPathChars[num].ToString()))
                {
                    num++;
                }
                else
                {
                    flag = false;
                    return flag;
                }
            }
            string str = string.Empty;
            try
            {
                // Only the "X:" prefix is checked against the drives. It is held in a local copy,
                // so the caller's path is not shortened by IsVolumeKnown.
                str = path.Substring(0, 2);
                if (!IsVolumeKnown(ref str))
                {
                    flag = false;
                    return flag;
                }
            }
            finally
            {
                str = string.Empty;
                str = null;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsVolumeKnown(ref string volume)
        {
            if (string.IsNullOrEmpty(volume))
            {
                return false;
            }
            bool flag = false;
            // Input longer than two characters is cut to its first two and written back through
            // ref; "d:\data" becomes "D:" after the next line.
            if (volume.Length > 2)
            {
                volume = volume.Remove(2);
            }
            volume = volume.ToUpperInvariant();
            string[] logicalDrives = Environment.GetLogicalDrives();
            int num = 0;
            while (num < logicalDrives.Length)
            {
                // Drive strings such as "D:\" start with "D:", so that input matches. A volume
                // that is only "D" would match as well.
                if (!logicalDrives[num].ToUpperInvariant().StartsWith(volume))
                {
                    num++;
                }
                else
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
    }
}
