using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Sage.Environment
{
    /// <summary>
    /// Facts about this computer that the replicator checks and reports.
    /// </summary>
    public static class Machine
    {
        private const string PoliciesSystem = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";

        /// <summary>
        /// The User Account Control level (0 off to 3 always notify) and its description.
        /// </summary>
        public static Tuple<int, string> UACLevel()
        {
            if (RegistryValue.ReadInt(PoliciesSystem, "EnableLUA", 0) == 0)
                return Tuple.Create(0, "Never notify (UAC disabled)");
            int consent = RegistryValue.ReadInt(PoliciesSystem, "ConsentPromptBehaviorAdmin", 5);
            int secureDesktop = RegistryValue.ReadInt(PoliciesSystem, "PromptOnSecureDesktop", 1);
            if (consent == 2)
                return Tuple.Create(3, "Always notify");
            if (consent == 5 && secureDesktop != 0)
                return Tuple.Create(2, "Notify only when apps try to make changes (default)");
            if (consent == 5)
                return Tuple.Create(1, "Notify only when apps try to make changes (do not dim desktop)");
            return Tuple.Create(0, "Never notify");
        }

        public static bool IsCrashDumpEnabled()
        {
            return RegistryValue.ReadInt(@"SYSTEM\CurrentControlSet\Control\CrashControl", "CrashDumpEnabled", 0) != 0;
        }

        /// <summary>
        /// The time since the system started (the high resolution counter starts with it).
        /// </summary>
        public static TimeSpan Uptime()
        {
            return TimeSpan.FromSeconds((double)Stopwatch.GetTimestamp() / Stopwatch.Frequency);
        }

        public static long GetTotalPhysicalMemoryInMB()
        {
            // kernel32 is only on Windows; Mono reports the memory through its own counter.
            if (System.Environment.OSVersion.Platform == PlatformID.Unix)
                return new PerformanceCounter("Mono Memory", "Total Physical Memory").RawValue / (1024 * 1024);
            var status = new MEMORYSTATUSEX { dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX)) };
            GlobalMemoryStatusEx(ref status);
            return (long)(status.ullTotalPhys / (1024 * 1024));
        }

        /// <summary>
        /// A domain controller runs the "LanmanNt" product type.
        /// </summary>
        public static bool IsDomainController()
        {
            return "LanmanNt".Equals(RegistryValue.Read(@"SYSTEM\CurrentControlSet\Control\ProductOptions", "ProductType") as string,
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when the BIOS names a hypervisor's virtual hardware.
        /// </summary>
        public static bool IsVirtualMachine()
        {
            string bios = (RegistryValue.Read(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemManufacturer") as string) + " " +
                          (RegistryValue.Read(@"HARDWARE\DESCRIPTION\System\BIOS", "SystemProductName") as string);
            foreach (string vendor in new[] { "VMware", "Virtual", "Xen", "KVM", "QEMU", "VirtualBox", "Parallels" })
            {
                if (bios.IndexOf(vendor, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the computer is not joined to a Windows domain.
        /// </summary>
        public static bool IsWorkgroup()
        {
            // netapi32 is only on Windows, and a machine not running Windows is in no Windows domain.
            if (System.Environment.OSVersion.Platform == PlatformID.Unix)
                return true;
            IntPtr name;
            int status;
            if (NetGetJoinInformation(null, out name, out status) != 0)
                return true;
            NetApiBufferFree(name);
            return status != NetSetupDomainName;
        }

        public static long GetSystemDriveAvailableFreeSpaceInGB()
        {
            string drive = System.Environment.GetEnvironmentVariable("SystemDrive") ?? Path.GetPathRoot(Path.GetTempPath());
            return new DriveInfo(drive).AvailableFreeSpace / (1024L * 1024 * 1024);
        }

        public static string GetCPUName()
        {
            return ((RegistryValue.Read(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString") as string) ?? string.Empty).Trim();
        }

        /// <summary>
        /// A rough measure of single-core integer speed: thousands of rounds of an integer mix
        /// that one core runs per second, measured over a quarter second.
        /// </summary>
        public static long GetIntegerPerformanceEstimate()
        {
            var watch = Stopwatch.StartNew();
            long rounds = 0;
            int x = 1;
            while (watch.ElapsedMilliseconds < 250)
            {
                for (int i = 0; i < 1000; i++)
                {
                    x = (x * 31 + i) ^ (x >> 3);
                }
                rounds++;
            }
            GC.KeepAlive(x);
            return rounds * 1000 / Math.Max(1, watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// True when 32-bit ODBC tracing is switched on.
        /// </summary>
        public static bool IsODBCTracingEnabled()
        {
            return "1".Equals(RegistryValue.Read(@"SOFTWARE\ODBC\ODBC.INI\ODBC", "Trace", RegistryView.Registry32) as string);
        }

        private const int NetSetupDomainName = 3;

        [StructLayout(LayoutKind.Sequential)]
        private struct MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX buffer);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetGetJoinInformation(string server, out IntPtr domain, out int status);

        [DllImport("netapi32.dll")]
        private static extern int NetApiBufferFree(IntPtr buffer);
    }
}
