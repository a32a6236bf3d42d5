using System.Management;

namespace Sage.Instrumenting
{
    /// <summary>
    /// Helper class to build WmiClasses
    /// </summary>
    public class WmiClassBuilder
    {
        /// <summary>
        /// Builds a ManagementClass on the local machine.
        /// </summary>
        /// <param name="wmiClassNamespace">Wmi class namespace, ex: "Root\\Cimv2"</param>
        /// <param name="wmiClassName">Wmi class name.</param>
        /// <returns>Returns a ManagmentClass.</returns>
        public static ManagementClass BuildManagementClass(string wmiClassNamespace, string wmiClassName)
        {
            // Uses the local DNS host name as the server, so the class schema always comes from
            // this machine.
            return BuildManagementClass(wmiClassNamespace, wmiClassName, System.Net.Dns.GetHostName());
        }
        
        /// <summary>
        /// Builds a ManagementClass on the given server.
        /// </summary>
        /// <param name="wmiClassNamespace">Wmi class namespace, ex: "Root\\Cimv2"</param>
        /// <param name="wmiClassName">Wmi class name.</param>
        /// <param name="server">The server that the wmiClassName can be found on.</param>
        /// <returns>Returns a ManagmentClass.</returns>
        public static ManagementClass BuildManagementClass(string wmiClassNamespace, string wmiClassName, string server)
        {
            ManagementPath mgmtPath = new ManagementPath()
            {
                Server = server,
                NamespacePath = wmiClassNamespace,
                ClassName = wmiClassName
            };

            // The class is bound to the path lazily; an invalid namespace or class is only
            // reported when it is first used.
            ManagementClass mgmtClass = new ManagementClass(mgmtPath);
            return mgmtClass;
        }
    }
}
