/*
 * Mirrors the native session record field by field, so each record of the native array can be
 * marshaled into it.
 */
using System.Runtime.InteropServices;

namespace Sage.PInvoke
{
    /// <summary>One session of WTSEnumerateSessions (Win32 WTS_SESSION_INFO).</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct WtsSessionInfo
    {
        public uint SessionID;
        /// <summary>
        /// The native field is a string pointer, marshaled as ANSI or Unicode according to the Auto
        /// character set.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string WinStationName;
        public WtsConnectStateClass State;
    }
}
