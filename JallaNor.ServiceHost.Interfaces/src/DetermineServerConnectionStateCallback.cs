namespace Sage.ServiceHost
{
  /// <summary>
  ///   Tests the connection to a server-mode host; the service host hands it to its configuration.
  /// </summary>
  public delegate ServerModeHostConnectionTestResult DetermineServerConnectionStateCallback(
    IServerModeHostLocator serverModeHostLocator, string serverName, string fallbackIpAddress);
}
