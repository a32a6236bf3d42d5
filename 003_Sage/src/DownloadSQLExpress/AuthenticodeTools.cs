/*
 * Checks a file's Authenticode signature by calling WinVerifyTrust in Wintrust.dll with hand-built
 * native structures. The string overload puts the path into a WINTRUST_FILE_INFO, copies the
 * action GUID and a WINTRUST_DATA built from that file info into HGlobal blocks, and passes their
 * addresses. The nested using blocks free those blocks after the call returns. IsTrusted turns the
 * raw status into a bool.
 */
using System;
using System.Runtime.InteropServices;

namespace DownloadSQLExpress
{
    internal static class AuthenticodeTools
    {
        /// <summary>
        /// PreserveSig keeps the native return value as the method result, so a failed check comes
        /// back as a nonzero status and not as an exception.
        /// </summary>
        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
        static extern uint WinVerifyTrust(
         IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        static uint WinVerifyTrust(string fileName)
        {
            Guid wintrust_action_generic_verify_v2 = new Guid(
                "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");
            // Keeps whatever status the native call returns, unchanged, so callers can tell
            // failure codes apart.
            uint result = 0;
            using (WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO(fileName, Guid.Empty)) {
                using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(
                    Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal)) {
                    using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(
                        Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal)) {
                        WINTRUST_DATA wvtData = new WINTRUST_DATA(fileInfo);
                        IntPtr pGuid = (IntPtr)guidPtr;
                        IntPtr pWVTData = (IntPtr)wvtDataPtr;
                        Marshal.StructureToPtr(wintrust_action_generic_verify_v2, pGuid, true);
                        Marshal.StructureToPtr(wvtData, pWVTData, true);
                        result = WinVerifyTrust(IntPtr.Zero, pGuid, pWVTData);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only a status of exactly 0 counts as trusted; every nonzero status gives false, whatever
        /// it means.
        /// </summary>
        internal static bool IsTrusted(string fileName)
        {
            return WinVerifyTrust(fileName) == 0;
        }
    }

    /// <summary>
    /// Field order matters: StructureToPtr copies the fields in declaration order, since a C#
    /// struct defaults to sequential layout.
    /// </summary>
    internal struct WINTRUST_FILE_INFO : IDisposable
    {
        public uint cbStruct;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            // cbStruct records the marshaled size of this structure, with the string field counted
            // as a pointer.
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            pcwszFilePath = fileName;
            // Guid.Empty means there is no known subject, so nothing is allocated and the pointer
            // stays zero. AuthenticodeTools always passes Guid.Empty.
            if (subject != Guid.Empty) {
                pgKnownSubject = Marshal.AllocHGlobal(
                    Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
            }
            else {
                pgKnownSubject = IntPtr.Zero;
            }
            // A zero handle leaves the file to be found through pcwszFilePath.
            hFile = (IntPtr)0;
        }

        public void Dispose() { Dispose(true); }

        private void Dispose(bool disposing)
        {
            // Frees only the block the constructor allocated. With a zero pointer there is nothing
            // to release.
            if (pgKnownSubject != IntPtr.Zero) {
                Marshal.DestroyStructure(this.pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(this.pgKnownSubject);
            }
        }
    }
}
