/*
 * Checks whether the Windows Firewall lets the service executable through, using the NetFw COM
 * interfaces. DoExecute first creates a firewall manager. If that fails, an activation failure or
 * a stopped firewall service gives a pass with a "skipped" message, and any other failure gives a
 * fail. Otherwise it reads the current profile and calls the tryShow helpers in a fixed order,
 * each adding header and named-value detail items and swallowing its own exceptions. It then looks
 * up the service executable among the authorized applications; if it is missing or disabled, the
 * fail result points to WindowsFirewallConfigurationFixer.
 */
using System.IO;
using NetFw;
using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost.Verification.Internal
{
    /// <summary>
    /// The context mask is Any with the ResidualForest and WebDeploy bits cleared.
    /// </summary>
    [ExecutionContextCondition(ExecutionContext.Any &
        ~ExecutionContext.ResidualForest & ~ExecutionContext.WebDeploy)]
    internal sealed class WindowsFirewallConfigurationCheck : SystemCheck
    {
        public WindowsFirewallConfigurationCheck() : base(Strings.WindowsFirewallConfigurationCheckTitle)
        {
        }

        /// <summary>
        /// Returns null when reading LocalPolicy.CurrentProfile throws. DoExecute still passes that
        /// null to every helper, where the dereference is caught, and the later lookup's ?. turns
        /// it into a fail result.
        /// </summary>
        private NetFw.INetFwProfile tryGetCurrentProfile(NetFw.INetFwMgr firewallManager)
        {
            try
            {
                return firewallManager.LocalPolicy.CurrentProfile;
            }
            catch
            {
                return null;
            }
        }

        private void tryShowCurrentProfileType(NetFw.INetFwMgr firewallManager, NetFw.INetFwProfile profile)
        {
            try
            {
                // The CurrentProfileType item and the header use only the manager, so they are
                // still recorded when profile is null; the throw comes at the first profile
                // property.
                AddDetailsNamedValueItem("CurrentProfileType", firewallManager.CurrentProfileType.ToString());
                AddDetailsHeaderItem(
                    $"Configuration for current profile ({firewallManager.CurrentProfileType.ToString()}).");
                AddDetailsNamedValueItem("FirewallEnabled", profile.FirewallEnabled.ToString());
                AddDetailsNamedValueItem("ExceptionsNotAllowed", profile.ExceptionsNotAllowed.ToString());
                AddDetailsNamedValueItem("NotificationsDisabled", profile.NotificationsDisabled.ToString());
                AddDetailsNamedValueItem("UnicastResponsesToMulticastBroadcastDisabled",
                    profile.UnicastResponsesToMulticastBroadcastDisabled.ToString());
            }
            catch
            {
            }
        }

        private void tryShowRemoteAdminSettings(
            NetFw.INetFwMgr firewallManager,
            NetFw.INetFwProfile profile)
        {
            try
            {
                // The header is added before the settings are read, so with a null or unreadable
                // profile the output shows this header with no values under it.
                AddDetailsHeaderItem(
                    $"Remote admin settings configuration for current profile ({firewallManager.CurrentProfileType.ToString()}).");
                NetFw.INetFwRemoteAdminSettings settings = profile.RemoteAdminSettings;
                AddDetailsNamedValueItem("Enabled", settings.Enabled.ToString());
                AddDetailsNamedValueItem("IpVersion", settings.IpVersion.ToString());
                AddDetailsNamedValueItem("RemoteAddresses", settings.RemoteAddresses.ToString());
                AddDetailsNamedValueItem("Scope", settings.Scope.ToString());
            }
            catch
            {
            }
        }

        private void tryShowICMPSettings(
            NetFw.INetFwMgr firewallManager,
            NetFw.INetFwProfile profile)
        {
            try
            {
                // Same pattern as the remote admin section: header first, then each ICMP flag; a
                // failure on any flag drops the flags after it but keeps those already added.
                AddDetailsHeaderItem(
                    $"ICMP settings configuration for current profile ({firewallManager.CurrentProfileType.ToString()}).");
                NetFw.INetFwIcmpSettings settings = profile.IcmpSettings;
                AddDetailsNamedValueItem("AllowInboundEchoRequest",
                    settings.AllowInboundEchoRequest.ToString());
                AddDetailsNamedValueItem("AllowInboundMaskRequest",
                    settings.AllowInboundMaskRequest.ToString());
                AddDetailsNamedValueItem("AllowInboundRouterRequest",
                    settings.AllowInboundRouterRequest.ToString());
                AddDetailsNamedValueItem("AllowInboundTimestampRequest",
                    settings.AllowInboundTimestampRequest.ToString());
                AddDetailsNamedValueItem("AllowOutboundDestinationUnreachable",
                    settings.AllowOutboundDestinationUnreachable.ToString());
                AddDetailsNamedValueItem("AllowOutboundPacketTooBig",
                    settings.AllowOutboundPacketTooBig.ToString());
                AddDetailsNamedValueItem("AllowOutboundParameterProblem",
                    settings.AllowOutboundParameterProblem.ToString());
                AddDetailsNamedValueItem("AllowOutboundSourceQuench",
                    settings.AllowOutboundSourceQuench.ToString());
                AddDetailsNamedValueItem("AllowOutboundTimeExceeded",
                    settings.AllowOutboundTimeExceeded.ToString());
                AddDetailsNamedValueItem("AllowRedirect", settings.AllowRedirect.ToString());
            }
            catch
            {
            }
        }

        private void tryShowGloballyOpenedPorts(
            NetFw.INetFwMgr firewallManager,
            NetFw.INetFwProfile profile)
        {
            // The outer catch covers failing to get or enumerate the collection; each port has its
            // own try, so one unreadable port does not hide the ones after it.
            try
            {
                foreach (NetFw.INetFwOpenPort port in profile.GloballyOpenPorts)
                {
                    tryShowGloballyOpenedPort(port);
                }
            }
            catch
            {
            }
        }

        private void tryShowGloballyOpenedPort(NetFw.INetFwOpenPort port)
        {
            try
            {
                // Reading Name inside the interpolation can throw before any item for this port is
                // added.
                AddDetailsHeaderItem($"Globally open port configuration: {port.Name}");
                AddDetailsNamedValueItem("Enabled", port.Enabled.ToString());
                AddDetailsNamedValueItem("Port", port.Port.ToString());
                AddDetailsNamedValueItem("Protocol", port.Protocol.ToString());
                AddDetailsNamedValueItem("BuiltIn", port.BuiltIn.ToString());
                AddDetailsNamedValueItem("IpVersion", port.IpVersion.ToString());
                AddDetailsNamedValueItem("RemoteAddresses", port.RemoteAddresses);
                AddDetailsNamedValueItem("Scope", port.Scope.ToString());
            }
            catch
            {
            }
        }

        private void tryShowServices(
            NetFw.INetFwMgr firewallManager,
            NetFw.INetFwProfile profile)
        {
            // Same two-level handling as the ports: the outer try guards the enumeration, and
            // tryShowService guards each entry.
            try
            {
                foreach (NetFw.INetFwService service in profile.Services)
                {
                    tryShowService(service);
                }
            }
            catch
            {
            }
        }

        private void tryShowService(NetFw.INetFwService service)
        {
            try
            {
                AddDetailsHeaderItem($"Service configuration: {service.Name}");
                AddDetailsNamedValueItem("Enabled", service.Enabled.ToString());
                AddDetailsNamedValueItem("Customized", service.Customized.ToString());
                AddDetailsNamedValueItem("IpVersion", service.IpVersion.ToString());
                AddDetailsNamedValueItem("RemoteAddresses", service.RemoteAddresses);
                AddDetailsNamedValueItem("Scope", service.Scope.ToString());
            }
            catch
            {
            }
        }

        private void tryShowAuthorizedApplications(
            NetFw.INetFwMgr firewallManager,
            NetFw.INetFwProfile profile)
        {
            // Lists every authorized application, not only the service, so the details show what
            // else is allowed through the current profile.
            try
            {
                foreach (NetFw.INetFwAuthorizedApplication application in profile.AuthorizedApplications)
                {
                    tryShowAuthorizedApplication(application);
                }
            }
            catch
            {
            }
        }

        private void tryShowAuthorizedApplication(NetFw.INetFwAuthorizedApplication application)
        {
            try
            {
                AddDetailsHeaderItem($"Authorized application configuration: {application.Name}");
                AddDetailsNamedValueItem("Enabled", application.Enabled.ToString());
                AddDetailsNamedValueItem("ProcessImageFileName", application.ProcessImageFileName);
                AddDetailsNamedValueItem("IpVersion", application.IpVersion.ToString());
                AddDetailsNamedValueItem("RemoteAddresses", application.RemoteAddresses);
                AddDetailsNamedValueItem("Scope", application.Scope.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a result in every path except when AuthorizedApplications.Item throws something
        /// other than FileNotFoundException, which propagates to the caller.
        /// </summary>
        protected override ISystemCheckResult DoExecute()
        {
            // This initial value is always overwritten through the out parameter.
            WindowsFirewallCreationResult creationResult = WindowsFirewallCreationResult.OtherFailure;
#pragma warning disable S1481
            NetFw.INetFwMgr firewallManager =
                WindowsFirewallConfiguration.TryCreateFirewallManager(out creationResult);
#pragma warning restore S1481

            // A null manager means creation failed, and creationResult gives the reason.
            if (firewallManager == null)
            {
                switch (creationResult)
                {
                    // These two cases pass, with a "skipped" message, so an unavailable or stopped
                    // firewall does not block verification.
                    case WindowsFirewallCreationResult.ComponentActivationFailure:
                        return SystemCheckResult.CreatePassResult(this,
                            Strings.WindowsFirewallConfigurationCheckSkippedComponentActivationFailure);
                    case WindowsFirewallCreationResult.FirewallServiceNotRunning:
                        return SystemCheckResult.CreatePassResult(this,
                            Strings.WindowsFirewallConfigurationCheckSkippedServiceNotRunning);
                    // Every other reason, including one that is not a named enum member, fails
                    // without a fixer.
                    default:
                        return SystemCheckResult.CreateFailResult(this,
                            Strings.WindowsFirewallConfigurationCheckFailed);
                }
            }

            // The detail sections appear in the output in the order of these calls.
            NetFw.INetFwProfile currentProfile = tryGetCurrentProfile(firewallManager);
            tryShowCurrentProfileType(firewallManager, currentProfile);
            tryShowRemoteAdminSettings(firewallManager, currentProfile);
            tryShowICMPSettings(firewallManager, currentProfile);
            tryShowGloballyOpenedPorts(firewallManager, currentProfile);
            tryShowServices(firewallManager, currentProfile);
            tryShowAuthorizedApplications(firewallManager, currentProfile);

            NetFw.INetFwAuthorizedApplication serviceAuthorizedApplication = null;

            // Looks up the service executable by its path. A path that is not listed surfaces as
            // FileNotFoundException, which leaves the variable null.
            try
            {
                serviceAuthorizedApplication =
                    currentProfile?.AuthorizedApplications.Item(ServiceConstants.ServiceExeFilePath);
            }
            catch (FileNotFoundException)
            {
            }

            // A missing entry and a disabled entry fail the same way, and the fixer needs
            // elevation and can run automatically.
            if (serviceAuthorizedApplication == null || !serviceAuthorizedApplication.Enabled)
            {
                return
                    SystemCheckResult.CreateFailResult(this,
                        Strings.WindowsFirewallConfigurationCheckFailed,
                        new SystemCheckFailureInfo(
                            new ProblemFixerInfo(typeof(WindowsFirewallConfigurationFixer),
                                ElevationRequirement.ElevationRequired, AutoFixBehavior.AutomaticFix)));
            }

            // Passes only when the service executable is listed and enabled in the current
            // profile.
            return SystemCheckResult.CreatePassResult(this, Strings.WindowsFirewallConfigurationCheckPassed);
        }
    }
}
