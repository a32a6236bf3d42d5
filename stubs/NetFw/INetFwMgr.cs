// Stand-in for the Windows Firewall's COM interfaces (the Windows Firewall isn't here): the firewall manager.
namespace NetFw
{
  public interface INetFwMgr
  {
    INetFwPolicy LocalPolicy { get; }

    NET_FW_PROFILE_TYPE CurrentProfileType { get; }
  }

  public interface INetFwPolicy
  {
    INetFwProfile CurrentProfile { get; }
  }

  public enum NET_FW_PROFILE_TYPE
  {
    NET_FW_PROFILE_DOMAIN,
    NET_FW_PROFILE_STANDARD
  }

  public enum NET_FW_IP_VERSION
  {
    NET_FW_IP_VERSION_V4,
    NET_FW_IP_VERSION_V6,
    NET_FW_IP_VERSION_ANY
  }

  public enum NET_FW_SCOPE
  {
    NET_FW_SCOPE_ALL,
    NET_FW_SCOPE_LOCAL_SUBNET,
    NET_FW_SCOPE_CUSTOM
  }
}
