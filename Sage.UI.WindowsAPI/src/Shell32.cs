using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Sage.UI.WindowsAPI
{
    /// <summary>
    /// The shell's icons for files, through Sage.PInvoke's SHGetFileInfo (none where there is no Windows shell).
    /// </summary>
    public static class Shell32
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;

        public static Icon GetShellSmallIcon(string path)
        {
            return GetShellIcon(path, SHGFI_ICON | SHGFI_SMALLICON);
        }

        public static Icon GetShellLargeIcon(string path)
        {
            return GetShellIcon(path, SHGFI_ICON | SHGFI_LARGEICON);
        }

        /// <summary>
        /// Returns a copy of the shell's icon for the path, which the caller disposes; null when
        /// the shell has none.
        /// </summary>
        private static Icon GetShellIcon(string path, uint flags)
        {
            var info = new Sage.PInvoke.SHFILEINFO();
            IntPtr result = Sage.PInvoke.Shell32.SHGetFileInfo(path, 0, ref info, Marshal.SizeOf(info), flags);
            if (result == IntPtr.Zero || info.hIcon == IntPtr.Zero)
            {
                return null;
            }

            try
            {
                return (Icon)Icon.FromHandle(info.hIcon).Clone();
            }
            finally
            {
                DestroyIcon(info.hIcon);
            }
        }

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
    }
}
