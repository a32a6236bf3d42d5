namespace Sage.Environment
{
    /// <summary>
    /// Settings of the Pervasive database engine on this machine.
    /// </summary>
    public static class Pervasive
    {
        /// <summary>
        /// The engine's "Max MicroKernel Memory Usage" percentage; 0 when it is not set.
        /// </summary>
        public static int GetMaxMicroKernelMemoryUsage()
        {
            object value = RegistryValue.Read(@"SOFTWARE\Pervasive Software\Microkernel Server Engine\Settings", "Max MicroKernel Memory Usage");
            int percent;
            return value is int ? (int)value : int.TryParse(value as string, out percent) ? percent : 0;
        }
    }
}
