/*
 * Workstation-mode plugin that answers configuration queries by delegating to the host controller
 * captured during IServicePlugin.Initialize. Start and Stop do nothing, and Initialize must run
 * before any configuration member is used.
 */
using System;
using System.ServiceProcess;

namespace Sage.ServiceHost
{
	internal sealed class WorkstationModeConfigurationService : MarshalByRefObject, IServicePlugin, IServiceHostConfigurationService
  {
    private IServiceHostController _serviceHostController;

    public WorkstationModeConfigurationService()
    {
    }

    /// <summary>
    /// Returning null gives this remoted object an infinite lease, so it stays alive while clients
    /// hold proxies.
    /// </summary>
    public override object InitializeLifetimeService()
    {
      return null;
    }

    void IServicePlugin.Initialize(IServiceHostController serviceHostController, OperatingMode pluginOperatingMode)
    {
      // The operating mode is ignored; only the controller is kept for later calls.
      _serviceHostController = serviceHostController;
    }

    void IServicePlugin.Start()
    {
    }

    void IServicePlugin.Stop()
    {
    }

    bool IServiceHostConfigurationService.IsServerModeHostRegistered
    {
      get
      {
        // Server-mode queries need the concrete Controller, so the controller passed to Initialize
        // must be one for these members to work.
        return (_serviceHostController as Controller).IsServerModeHostRegistered;
      }
    }

    ServerModeHostConnectionTestResult IServiceHostConfigurationService.TestCandidateServerModeHost(string hostName)
    {
      return (_serviceHostController as Controller).DetermineServerConnectionState(hostName);
    }

    RegistrationResponse IServiceHostConfigurationService.RegisterServerModeHost(string hostName)
    {
      return (_serviceHostController as Controller).RegisterServerModeHost(hostName);
    }

    string IServiceHostConfigurationService.ServerModeHost
    {
      get
      {
        // Reads the configured server name through the interface, so no Controller cast is needed
        // here.
        return _serviceHostController.Configuration.ServerName;
      }
    }
  }
}
