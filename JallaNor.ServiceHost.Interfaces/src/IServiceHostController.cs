using System.Collections.ObjectModel;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   The service host as its plug-ins see it.
  /// </summary>
  public interface IServiceHostController
  {
    /// <summary>
    ///   Gets the configuration of the host: its operating mode, the server's name and the server connection state.
    /// </summary>
    IServiceHostConfiguration Configuration { get; }

    /// <summary>
    ///   Gets or sets the result of the last request that a workstation-mode proxy forwarded to the server.
    /// </summary>
    ServerRequestResult ResultOfLastServerRequest { get; set; }

    /// <summary>
    ///   Gets the machine names of the workstation-mode hosts connected to this (server-mode) host.
    /// </summary>
    ReadOnlyCollection<string> ConnectedWorkstationModeHosts { get; }

    /// <summary>
    ///   Gets whether the server-mode host answers.
    /// </summary>
    bool IsServerModeHostResponsive { get; }
  }
}
