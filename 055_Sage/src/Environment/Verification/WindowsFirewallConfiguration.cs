namespace Sage.Environment.Verification
{
    using System;
    using System.IO;
    using NetFw;

    /// <summary>
    ///     Reads and changes the Windows Firewall of this machine.
    /// </summary>
    public static class WindowsFirewallConfiguration
    {
        /// <summary>
        ///     The firewall manager, or null when it can't be had (<paramref name="result" /> says why).
        /// </summary>
        public static INetFwMgr TryCreateFirewallManager(out WindowsFirewallCreationResult result)
        {
            try
            {
                INetFwMgr manager = new NetFwMgr();
                result = WindowsFirewallCreationResult.Success;
                return manager;
            }
            catch (Exception)
            {
                result = WindowsFirewallCreationResult.ComponentActivationFailure;
                return null;
            }
        }

        /// <summary>
        ///     Authorises the program <paramref name="processImageFileName" /> to take connections in
        ///     <paramref name="profile" />, enabled, from any address.
        /// </summary>
        public static WindowsFirewallConfigurationResult AddApplicationException(INetFwProfile profile, string processImageFileName)
        {
            try
            {
                INetFwAuthorizedApplication application = new NetFwAuthorizedApplication();
                application.Name = Path.GetFileNameWithoutExtension(processImageFileName);
                application.ProcessImageFileName = processImageFileName;
                application.Enabled = true;
                application.IpVersion = NET_FW_IP_VERSION.NET_FW_IP_VERSION_ANY;
                application.RemoteAddresses = "*";
                application.Scope = NET_FW_SCOPE.NET_FW_SCOPE_ALL;
                profile.AuthorizedApplications.Add(application);
                return WindowsFirewallConfigurationResult.Success;
            }
            catch (Exception)
            {
                return WindowsFirewallConfigurationResult.Failure;
            }
        }
    }
}
