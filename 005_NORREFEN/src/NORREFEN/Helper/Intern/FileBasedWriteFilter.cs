/*
 * Wraps the native File-Based Write Filter library so callers can check whether the filter is
 * installed and active, whether a volume is protected, and commit one file's pending changes to
 * disk. CommitFile, IsFilterEnabled and IsVolumeProtected first require the current Windows
 * identity to be in the Administrators role and throw SecurityException otherwise. CommitFile
 * splits a full path into a two-character volume and the rest, validating each through IO helpers
 * before the native call.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;
using NORREFEN.ULM.Licensing.Language;

namespace NORREFEN.Helper.Intern
{
    public static class FileBasedWriteFilter
    {
        /// <summary>
        /// The native calls return UInt64 status values, and CommitFile is the only caller that
        /// inspects one.
        /// </summary>
        [DllImport("fbwflib.dll", EntryPoint = "FbwfCommitFile", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt64 FbwfCommitFile(string volume, string path);

        [DllImport("fbwflib.dll", EntryPoint = "FbwfIsFilterEnabled", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt64 FbwfIsFilterEnabled(out Boolean currentSession, out Boolean nextSession);

        [DllImport("fbwflib.dll", EntryPoint = "FbwfIsVolumeProtected", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern UInt64 FbwfIsVolumeProtected(string volume, out Boolean currentSession, out Boolean nextSession);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CommitFile(string path)
        {
            String driveLetter = String.Empty;

            if (!FileBasedWriteFilter.IsInAdministratorContext())
            {
                throw new SecurityException();
            }

            if (String.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }

            // A path of two characters or fewer, such as "C:", leaves nothing after the volume to
            // commit, so it is rejected.
            if (path.Length <= 2)
            {
                throw new ArgumentException();
            }

            // The first two characters are taken as the volume, so "D:\logs\a.txt" yields "D:",
            // and after stripping the native call receives "\logs\a.txt".
            driveLetter = path.Substring(0, 2);

            // Both IO helpers take their argument by ref, so the volume and path used afterwards
            // are whatever these calls leave in them. The stripping step below therefore also
            // handles a path that no longer starts with the volume.
            if (!IO.IsVolumeKnown(ref driveLetter))
            {
                throw new DriveNotFoundException(String.Format(Lang.DriveNotFoundException, driveLetter));
            }

            if (!IO.IsValidPathString(ref path))
            {
                throw new DirectoryNotFoundException(String.Format(Lang.DirectoryNotFoundException, path));
            }

            if (!File.Exists(path))
            {
                throw new FileNotFoundException(String.Format(Lang.FileNotFoundException, path));
            }

            // Remove the drive letter from the path
            path = path.StartsWith(driveLetter, StringComparison.OrdinalIgnoreCase) ? path.Substring(driveLetter.Length) : path.Replace(driveLetter, String.Empty);

            // Only a drive letter and a path are passed; a non-zero status is raised as a
            // Win32Exception so the caller can tell a failed commit apart from success. The native
            // status is a 32-bit ULONG, so only the low half of the UInt64 result is read.
            UInt64 result = FileBasedWriteFilter.FbwfCommitFile(driveLetter, path);

            if ((UInt32)result != 0)
            {
                // The status is wrapped as a Win32 error code, so the exception's Message carries
                // the system text for that code.
                throw new Win32Exception((int)result);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsInAdministratorContext()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);

            // Checks membership of the built-in Administrators group for the current process
            // identity.
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsFilterEnabled()
        {
            Boolean currentSession = false;
            Boolean nextSession = false;

            if (!FileBasedWriteFilter.IsInAdministratorContext())
            {
                throw new SecurityException();
            }

            // Checked before the P/Invoke, so a machine without the filter returns false instead
            // of failing to load fbwflib.dll on the first native call.
            if (!FileBasedWriteFilter.IsInstalled())
            {
                return false;
            }

            FileBasedWriteFilter.FbwfIsFilterEnabled(out currentSession, out nextSession);

            // Only the current-session flag is returned, and nextSession is read but discarded.
            return currentSession;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsInstalled()
        {
            // Both the driver and the library must be present in the system directory, and either
            // one missing means not installed. This check needs no administrator rights.
            if (!File.Exists(Path.Combine(Environment.SystemDirectory, "fbwf.sys")))
            {
                return false;
            }

            if (!File.Exists(Path.Combine(Environment.SystemDirectory, "fbwflib.dll")))
            {
                return false;
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean IsVolumeProtected(String volume)
        {
            Boolean currentSession = false;
            Boolean nextSession = false;

            if (!FileBasedWriteFilter.IsInAdministratorContext())
            {
                throw new SecurityException();
            }

            if (String.IsNullOrEmpty(volume))
            {
                throw new ArgumentNullException("volume");
            }

            // This is the same ref-based volume check as in CommitFile, and the value it leaves is
            // what gets passed to the native query.
            if (!IO.IsVolumeKnown(ref volume))
            {
                throw new DriveNotFoundException(String.Format(Lang.DriveNotFoundException, volume));
            }

            FileBasedWriteFilter.FbwfIsVolumeProtected(volume, out currentSession, out nextSession);

            return currentSession;
        }
    }
}
