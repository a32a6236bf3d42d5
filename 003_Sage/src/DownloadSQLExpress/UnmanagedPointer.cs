using System;
using System.Runtime.InteropServices;

namespace DownloadSQLExpress
{
    /// <summary>
    /// Owns a block of unmanaged memory and frees it, by its AllocMethod, when disposed.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr pointer;
        private readonly AllocMethod method;

        internal UnmanagedPointer(IntPtr ptr, AllocMethod method)
        {
            this.pointer = ptr;
            this.method = method;
        }

        public static explicit operator IntPtr(UnmanagedPointer ptr)
        {
            return ptr.pointer;
        }

        public void Dispose()
        {
            if (pointer != IntPtr.Zero && method == AllocMethod.HGlobal) {
                Marshal.FreeHGlobal(pointer);
            }
            pointer = IntPtr.Zero;
        }
    }
}
