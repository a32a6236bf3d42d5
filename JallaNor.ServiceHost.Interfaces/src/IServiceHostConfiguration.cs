using System;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   The configuration of a service host; the host creates it through its type registry ("IServiceHostConfiguration").
  /// </summary>
  public interface IServiceHostConfiguration : IDisposable
  {
    void Initialize(IServerModeHostLocator serverModeHostLocator,
      DetermineServerConnectionStateCallback determineServerConnectionStateCallback);

    OperatingMode ProcessOperatingMode { get; }

    ServerConnectionState ServerConnectionState { get; }

    /// <summary>
    ///   Gets the name (or address) by which the server-mode host is reached.
    /// </summary>
    string ServerName { get; }

    event EventHandler<ServerConnectionStateChangedEventArgs> ServerConnectionStateChanged;

    void PauseServerConnectionStateMonitoring();

    void ResumeServerConnectionStateMonitoring();
  }
}
