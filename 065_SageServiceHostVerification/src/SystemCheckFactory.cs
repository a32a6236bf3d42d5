/*
 * Supplies the set of service host checks. Once per process, it also works out the host's install
 * folder and registers that folder with an assembly resolver. Other checks read the install folder
 * through the internal property, which returns the path fixed by the static constructor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Sage.ServiceHost.Verification.Internal;

namespace Sage.ServiceHost.Verification
{
    /// <summary>
    /// ISystemCheckFactory implementation for the ServiceHost
    /// </summary>
    public sealed class SystemCheckFactory : ISystemCheckFactory
    {
        /// <summary>
        /// static ctor
        /// </summary>
        static SystemCheckFactory()
        {
            SystemCheckFactory._fileLocationPath = Path.Combine(Sage.Configuration.LibraryManager.SharedLibrariesLocation, Constants.ServiceHostFolderName);

            SystemCheckFactory._assemblyResolver = new AssemblyResolver();
            // Must follow the assignment above, because the property returns _fileLocationPath and
            // would give null before it is set.
            SystemCheckFactory._assemblyResolver.AddResolvePath(SystemCheckFactory.ServiceHostInstallLocation);
        }


        /// <summary>
        /// Creates System checks for the ServiceHost.
        /// </summary>
        /// <returns>A collection of system check objects for the various checks.</returns>
        public ReadOnlyCollection<ISystemCheck> CreateSystemChecks()
        {
            // Each call returns new check instances in a fixed list order: installed, dependent
            // services, firewall, running, configuration service.
            List<ISystemCheck> systemChecks = new List<ISystemCheck>();

            systemChecks.Add(new ServiceInstalledCheck());
            systemChecks.Add(new DependentServicesCheck());
            systemChecks.Add(new WindowsFirewallConfigurationCheck());
            systemChecks.Add(new ServiceRunningCheck());
            systemChecks.Add(new ConfigurationServiceCheck());

            return new ReadOnlyCollection<ISystemCheck>(systemChecks);
        }


        internal static string ServiceHostInstallLocation
        {
            get
            {
                return SystemCheckFactory._fileLocationPath;
            }
        }


        private static string _fileLocationPath;
        /// <summary>
        /// Holding the resolver in a static field keeps it referenced for the life of the type.
        /// </summary>
        private static AssemblyResolver _assemblyResolver;
    }
}
