using System;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   Knows which machine this machine is provisioned to use as its server-mode host.
  /// </summary>
  public interface IServerModeHostLocator
  {
    void Initialize(byte[] installBytes);

    string ServerModeHost { get; set; }

    string ServerModeHostFallbackIPAddress { get; set; }

    bool IsServerModeHostRegistered { get; }

    bool IsLocalHostAllowedInServerMode { get; }

    bool IsLocalHostAllowedInWorkstationOnlyMode { get; }

    void CommitLocalMachineProvisioning();

    event EventHandler<StringEventArgs> ServerModeHostChanged;
  }
}
