using System.Runtime.InteropServices;

namespace Sage.PInvoke
{
    /// <summary>Calls into kernel32.dll.</summary>
    public static class Kernel32
    {
        /// <summary>The session attached to the physical console.</summary>
        [DllImport("kernel32.dll")]
        public static extern uint WTSGetActiveConsoleSessionId();
    }
}
