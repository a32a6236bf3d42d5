using System;
using System.Runtime.InteropServices;

namespace DownloadSQLExpress
{
    /// <summary>
    /// The native WINTRUST_DATA for WinVerifyTrust: verify one file, with no UI and no revocation
    /// check. Field order and types mirror the native structure and must not change. pFile points
    /// to an unmanaged copy of the file info, which stays allocated for the life of the process.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct WINTRUST_DATA
    {
        public uint cbStruct;
        public IntPtr pPolicyCallbackData;
        public IntPtr pSIPClientData;
        public uint dwUIChoice;
        public uint fdwRevocationChecks;
        public uint dwUnionChoice;
        public IntPtr pFile;
        public uint dwStateAction;
        public IntPtr hWVTStateData;
        public IntPtr pwszURLReference;
        public uint dwProvFlags;
        public uint dwUIContext;

        private const uint WTD_UI_NONE = 2;
        private const uint WTD_REVOKE_NONE = 0;
        private const uint WTD_CHOICE_FILE = 1;
        private const uint WTD_STATEACTION_IGNORE = 0;

        public WINTRUST_DATA(WINTRUST_FILE_INFO fileInfo)
        {
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_DATA));
            pPolicyCallbackData = IntPtr.Zero;
            pSIPClientData = IntPtr.Zero;
            dwUIChoice = WTD_UI_NONE;
            fdwRevocationChecks = WTD_REVOKE_NONE;
            dwUnionChoice = WTD_CHOICE_FILE;
            pFile = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_FILE_INFO)));
            Marshal.StructureToPtr(fileInfo, pFile, false);
            dwStateAction = WTD_STATEACTION_IGNORE;
            hWVTStateData = IntPtr.Zero;
            pwszURLReference = IntPtr.Zero;
            dwProvFlags = 0;
            dwUIContext = 0;
        }
    }
}
