using System.Runtime.InteropServices;

namespace AdminUI
{
    internal static class NativeMethods
    {
        /// <summary>Joins the console of a process (-1: the parent), so a window program can write to it.</summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool AttachConsole(int processId);
    }
}
