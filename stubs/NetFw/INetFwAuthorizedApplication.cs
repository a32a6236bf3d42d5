// Stand-in for the Windows Firewall's COM interfaces (the Windows Firewall isn't here): the applications a profile
// lets take connections.
using System.Collections;

namespace NetFw
{
  public interface INetFwAuthorizedApplication
  {
    string Name { get; set; }

    bool Enabled { get; set; }

    string ProcessImageFileName { get; set; }

    NET_FW_IP_VERSION IpVersion { get; set; }

    string RemoteAddresses { get; set; }

    NET_FW_SCOPE Scope { get; set; }
  }

  public interface INetFwAuthorizedApplications : IEnumerable
  {
    /// <summary>The application of that image file; a FileNotFoundException when it isn't authorised.</summary>
    INetFwAuthorizedApplication Item(string imageFileName);

    void Add(INetFwAuthorizedApplication application);
  }
}
