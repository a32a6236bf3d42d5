using System;
using System.Runtime.InteropServices;

namespace Sage.PInvoke
{
    /// <summary>
    /// Terminal Services calls (wtsapi32.dll). Callers reach them only when
    /// <see cref="TerminalServices.IsInstalledInAppServerMode"/> is true.
    /// </summary>
    public static class Wtsapi32
    {
        /// <summary>The handle that names the local server (WTS_CURRENT_SERVER_HANDLE).</summary>
        public static readonly IntPtr WTS_SESSION_HANDLE_SERVER = IntPtr.Zero;

        /// <summary>Events of WTSWaitSystemEvent (Win32 WTS_EVENT_*).</summary>
        [Flags]
        public enum WTSEventFlags : uint
        {
            WTS_EVENT_LOGON = 0x20,
            WTS_EVENT_LOGOFF = 0x40,
            WTS_EVENT_FLUSH = 0x80000000
        }

        [DllImport("wtsapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WTSEnumerateSessions(IntPtr hServer, int reserved, int version, ref IntPtr ppSessionInfo, ref uint pCount);

        [DllImport("wtsapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WTSQuerySessionInformation(IntPtr hServer, uint sessionId, WtsInfoClass wtsInfoClass, ref IntPtr ppBuffer, ref int pBytesReturned);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        public static extern bool WTSWaitSystemEvent(IntPtr hServer, uint eventMask, out uint pEventFlags);

        [DllImport("wtsapi32.dll")]
        public static extern void WTSFreeMemory(IntPtr pMemory);
    }
}
