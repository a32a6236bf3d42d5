using System;

namespace Sage.ServiceHost
{
  /// <summary>
  /// The server-mode handshake service ("ServerModeHandshakeService.rem"): keeps the host's list of the
  /// workstation-mode hosts that said hello and not yet goodbye.
  /// </summary>
  internal sealed class ServerModeHandshakeService : MarshalByRefObject, IServicePlugin, IHandshakeService
  {
    private Controller _controller;

    public override object InitializeLifetimeService()
    {
      return null;
    }

    void IServicePlugin.Initialize(IServiceHostController serviceHostController, OperatingMode pluginOperatingMode)
    {
      _controller = (Controller)serviceHostController;
    }

    void IServicePlugin.Start()
    {
    }

    void IServicePlugin.Stop()
    {
    }

    bool IHandshakeService.SayHello(string workstationMachineName)
    {
      _controller.AddConnectedWorkstation(workstationMachineName);
      return true;
    }

    bool IHandshakeService.SayGoodbye(string workstationMachineName)
    {
      _controller.RemoveConnectedWorkstation(workstationMachineName);
      return true;
    }
  }
}
