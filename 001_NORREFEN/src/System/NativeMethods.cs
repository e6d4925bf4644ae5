/*
 * Declares the user32 keyboard-layout lookups and the kernel32 file-mapping calls as P/Invoke
 * signatures with no wrappers. A caller maps a view from a mapping handle, then has to unmap the
 * view and close the handle itself.
 */
using System.Runtime.InteropServices;

namespace System
{
    /// <summary>
    /// The user32 and kernel32 functions that the controls call.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The result holds the virtual-key code in the low byte and the shift state in the high
        /// byte, or -1 when no key on the layout yields the character.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern short VkKeyScan(char ch);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern short VkKeyScanEx(char ch, IntPtr dwhkl);

        [DllImport("user32.dll")]
        internal static extern IntPtr GetKeyboardLayout(uint idThread);

        /// <summary>
        /// SetLastError lets callers read the Win32 error through Marshal.GetLastWin32Error when a
        /// zero handle comes back.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpFileMappingAttributes, uint flProtect, uint dwMaximumSizeHigh, uint dwMaximumSizeLow, string lpName);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr hObject);
    }
}
