using System;
using Sage.Diagnostics;

namespace Sage.ServiceHost
{
  /// <summary>
  /// The server-mode ping service ("ServerModePingService.rem"): answers a workstation-mode host with the id of
  /// this instance, which changes each time the server-mode host starts.
  /// </summary>
  internal sealed class ServerModePingService : MarshalByRefObject, IServicePlugin, IPingService
  {
    public override object InitializeLifetimeService()
    {
      return null;
    }

    void IServicePlugin.Initialize(IServiceHostController serviceHostController, OperatingMode pluginOperatingMode)
    {
    }

    void IServicePlugin.Start()
    {
    }

    void IServicePlugin.Stop()
    {
    }

    string IPingService.Ping(string senderMachineName)
    {
      VerboseTrace.WriteLine(this, "Ping from {0}", senderMachineName);
      return _instanceId;
    }

    private readonly string _instanceId = Guid.NewGuid().ToString();
  }
}
