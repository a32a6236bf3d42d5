using System;
using System.Runtime.InteropServices;

namespace Sage.PInvoke
{
    /// <summary>
    /// Calls into the Windows shell (shell32.dll).
    /// </summary>
    public static class Shell32
    {
        /// <summary>
        /// Fills <paramref name="psfi"/> with the shell's information for the file, as the flags
        /// ask (SHGFI_ICON | SHGFI_SMALLICON gives the small icon in hIcon). Returns zero when the
        /// shell gives no information; where there is no Windows shell (Mono on Unix) that is
        /// always the answer.
        /// </summary>
        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, int cbFileInfo, uint uFlags)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return IntPtr.Zero;
            return NativeSHGetFileInfo(pszPath, dwFileAttributes, ref psfi, (uint)cbFileInfo, uFlags);
        }

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo", CharSet = CharSet.Auto)]
        private static extern IntPtr NativeSHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
