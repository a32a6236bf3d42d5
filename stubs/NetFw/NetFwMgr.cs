// Stand-in for the Windows Firewall (it isn't here): the firewall manager of this machine. Its one profile, the
// current one, is on, allows exceptions and holds the authorised applications it is given while the process runs;
// no port or service is open.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace NetFw
{
  public class NetFwMgr : INetFwMgr, INetFwPolicy, INetFwProfile, INetFwRemoteAdminSettings, INetFwIcmpSettings, INetFwAuthorizedApplications
  {
    /// <summary>
    /// The list is static, so every NetFwMgr shares one list, and it is gone when the process ends,
    /// whereas the real firewall keeps authorised applications in its stored policy.
    /// </summary>
    private static readonly Dictionary<string, INetFwAuthorizedApplication> _applications =
      new Dictionary<string, INetFwAuthorizedApplication>(StringComparer.OrdinalIgnoreCase);

    public INetFwPolicy LocalPolicy { get { return this; } }
    public NET_FW_PROFILE_TYPE CurrentProfileType { get { return NET_FW_PROFILE_TYPE.NET_FW_PROFILE_STANDARD; } }
    public INetFwProfile CurrentProfile { get { return this; } }

    /// <summary>
    /// These are fixed values in this stub, while the real profile reports the machine's actual
    /// firewall, remote admin and ICMP settings.
    /// </summary>
    public bool FirewallEnabled { get { return true; } }
    public bool ExceptionsNotAllowed { get { return false; } }
    public bool NotificationsDisabled { get { return false; } }
    public bool UnicastResponsesToMulticastBroadcastDisabled { get { return false; } }
    public INetFwRemoteAdminSettings RemoteAdminSettings { get { return this; } }
    public INetFwIcmpSettings IcmpSettings { get { return this; } }
    public IEnumerable GloballyOpenPorts { get { return new INetFwOpenPort[0]; } }
    public IEnumerable Services { get { return new INetFwService[0]; } }
    public INetFwAuthorizedApplications AuthorizedApplications { get { return this; } }

    bool INetFwRemoteAdminSettings.Enabled { get { return false; } }
    public NET_FW_IP_VERSION IpVersion { get { return NET_FW_IP_VERSION.NET_FW_IP_VERSION_ANY; } }
    public string RemoteAddresses { get { return "*"; } }
    public NET_FW_SCOPE Scope { get { return NET_FW_SCOPE.NET_FW_SCOPE_ALL; } }

    public bool AllowInboundEchoRequest { get { return false; } }
    public bool AllowInboundMaskRequest { get { return false; } }
    public bool AllowInboundRouterRequest { get { return false; } }
    public bool AllowInboundTimestampRequest { get { return false; } }
    public bool AllowOutboundDestinationUnreachable { get { return false; } }
    public bool AllowOutboundPacketTooBig { get { return false; } }
    public bool AllowOutboundParameterProblem { get { return false; } }
    public bool AllowOutboundSourceQuench { get { return false; } }
    public bool AllowOutboundTimeExceeded { get { return false; } }
    public bool AllowRedirect { get { return false; } }

    public INetFwAuthorizedApplication Item(string imageFileName)
    {
      lock (_applications)
      {
        INetFwAuthorizedApplication application;
        if (!_applications.TryGetValue(imageFileName, out application))
          throw new FileNotFoundException("The application is not authorised.", imageFileName);
        return application;
      }
    }

    public void Add(INetFwAuthorizedApplication application)
    {
      lock (_applications)
        _applications[application.ProcessImageFileName] = application;
    }

    public IEnumerator GetEnumerator()
    {
      lock (_applications)
        return new List<INetFwAuthorizedApplication>(_applications.Values).GetEnumerator();
    }
  }

  /// <summary>An application to authorise (the firewall's FwAuthorizedApplication class).</summary>
  public class NetFwAuthorizedApplication : INetFwAuthorizedApplication
  {
    public string Name { get; set; }
    public bool Enabled { get; set; }
    public string ProcessImageFileName { get; set; }
    public NET_FW_IP_VERSION IpVersion { get; set; }
    public string RemoteAddresses { get; set; }
    public NET_FW_SCOPE Scope { get; set; }
  }
}
