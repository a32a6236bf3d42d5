using System;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   The result of a test of the connection to a server-mode host.
  /// </summary>
  [Serializable]
  public sealed class ServerModeHostConnectionTestResult
  {
    public ServerModeHostConnectionTestResult(ServerConnectionState serverConnectionState,
      ServerNameUsageRecommendation serverNameUsageRecommendation, string hostName, string pingServiceInstanceId)
    {
      ServerConnectionState = serverConnectionState;
      ServerNameUsageRecommendation = serverNameUsageRecommendation;
      HostName = hostName;
      PingServiceInstanceId = pingServiceInstanceId;
    }

    public ServerConnectionState ServerConnectionState { get; private set; }

    public ServerNameUsageRecommendation ServerNameUsageRecommendation { get; private set; }

    /// <summary>
    ///   Gets the name or address that was tested.
    /// </summary>
    public string HostName { get; private set; }

    /// <summary>
    ///   Gets the id of the server's ping service instance that answered, or an empty string.
    /// </summary>
    public string PingServiceInstanceId { get; private set; }
  }
}
