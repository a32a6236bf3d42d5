// Stand-in for the Windows Firewall's COM interfaces (the Windows Firewall isn't here): a firewall profile and what
// it holds.
using System.Collections;

namespace NetFw
{
  public interface INetFwProfile
  {
    /// <summary>
    /// This stub has getters only, while the real profile also lets settings such as
    /// FirewallEnabled be set.
    /// </summary>
    bool FirewallEnabled { get; }

    bool ExceptionsNotAllowed { get; }

    bool NotificationsDisabled { get; }

    bool UnicastResponsesToMulticastBroadcastDisabled { get; }

    INetFwRemoteAdminSettings RemoteAdminSettings { get; }

    INetFwIcmpSettings IcmpSettings { get; }

    IEnumerable GloballyOpenPorts { get; }

    IEnumerable Services { get; }

    INetFwAuthorizedApplications AuthorizedApplications { get; }
  }

  public interface INetFwRemoteAdminSettings
  {
    bool Enabled { get; }

    NET_FW_IP_VERSION IpVersion { get; }

    string RemoteAddresses { get; }

    NET_FW_SCOPE Scope { get; }
  }

  public interface INetFwIcmpSettings
  {
    bool AllowInboundEchoRequest { get; }
    bool AllowInboundMaskRequest { get; }
    bool AllowInboundRouterRequest { get; }
    bool AllowInboundTimestampRequest { get; }
    bool AllowOutboundDestinationUnreachable { get; }
    bool AllowOutboundPacketTooBig { get; }
    bool AllowOutboundParameterProblem { get; }
    bool AllowOutboundSourceQuench { get; }
    bool AllowOutboundTimeExceeded { get; }
    bool AllowRedirect { get; }
  }

  public interface INetFwOpenPort
  {
    string Name { get; }
    bool Enabled { get; }
    int Port { get; }
    int Protocol { get; }
    bool BuiltIn { get; }
    NET_FW_IP_VERSION IpVersion { get; }
    string RemoteAddresses { get; }
    NET_FW_SCOPE Scope { get; }
  }

  public interface INetFwService
  {
    string Name { get; }
    bool Enabled { get; }
    bool Customized { get; }
    NET_FW_IP_VERSION IpVersion { get; }
    string RemoteAddresses { get; }
    NET_FW_SCOPE Scope { get; }
  }
}
