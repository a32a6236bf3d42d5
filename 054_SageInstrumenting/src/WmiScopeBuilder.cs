using System.Management;

namespace Sage.Instrumenting
{
    /// <summary>
    /// Builds the WMI scope for a machine and namespace.
    /// </summary>
    public class WmiScopeBuilder
    {
        /// <summary>
        /// Creates the scope of a namespace on a machine.
        /// </summary>
        /// <param name="machineName">The machine; null or empty for this machine.</param>
        /// <param name="namespacePath">The WMI namespace, ex: "root\\cimv2".</param>
        public static ManagementScope CreateScope(string machineName, string namespacePath)
        {
            if (string.IsNullOrEmpty(machineName))
            {
                return new ManagementScope(namespacePath);
            }
            return new ManagementScope(string.Format("\\\\{0}\\{1}", machineName, namespacePath));
        }
    }
}
