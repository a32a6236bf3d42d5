using System.Linq;
using System.Net.NetworkInformation;

namespace Sage.Environment
{
    /// <summary>
    /// The hardware figures that decide whether the replicator runs well here.
    /// </summary>
    public static class Performance
    {
        public static int NumberOfProcessors
        {
            get { return System.Environment.ProcessorCount; }
        }

        public static int ProcessorSpeedInMHz
        {
            get { return RegistryValue.ReadInt(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", "~MHz", 0); }
        }

        /// <summary>
        /// The speed of the fastest working network adapter other than the loopback one.
        /// </summary>
        public static long NICSpeedInMbps
        {
            get
            {
                return NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.Speed / 1000000)
                    .DefaultIfEmpty(0)
                    .Max();
            }
        }

        public static bool Is64BitOS
        {
            get { return System.Environment.Is64BitOperatingSystem; }
        }

        public static long PhysicalMemoryInMB
        {
            get { return Machine.GetTotalPhysicalMemoryInMB(); }
        }
    }
}
