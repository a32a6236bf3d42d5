/*
 * Hosts workstation-mode plugins and talks to a server-side ServiceHost over .NET Remoting.
 * Initialize runs the base setup and then opens an encrypted IPC server channel. The hello and
 * goodbye methods contact the handshake service only when the given state is Connected, and they
 * report the outcome only through trace output. The ping method returns the ping service's reply
 * as a string.
 */
using System;
using System.Net;
using Sage.Diagnostics;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;
using Sage.Remoting;

namespace Sage.ServiceHost
{
	internal sealed class WorkstationModePluginHost : Sage.ServiceHost.PluginHost
	{
		public override void Initialize(IServiceHostController serviceController, OperatingMode operatingMode, string xml, string id)
    {
      base.Initialize(serviceController, operatingMode, xml, id);
      // The channel name, algorithm name and key all come from ConfigConstants, and registration
      // follows base initialization.
      ChannelRegistrar.RegisterEncryptedIpcServer(Sage.LinkedSourceCodeFiles.LS1.ServiceHost.ConfigConstants.WorkstationModeIpcChannelName, Sage.LinkedSourceCodeFiles.LS1.ServiceHost.ConfigConstants.CryptoAlgorithmName, Sage.LinkedSourceCodeFiles.LS1.ServiceHost.ConfigConstants.Key);
    }

    /// <summary>
    /// Any exception from building the proxy, the DNS lookup or the remote call is swallowed and
    /// counted as failure, so this method does not throw.
    /// </summary>
    public void SayHelloToServerSideServiceHost(string serverName, ServerConnectionState serverConnectedState)
    {
      if (serverConnectedState == ServerConnectionState.Connected)
      {
        var success = false;
        try
        {
          // Activator.GetObject only builds a proxy; the server is first contacted when SayHello
          // is invoked.
          var handshakeService = Activator.GetObject(typeof(IHandshakeService), InternalConfig.ServerModeHandshakeServiceUri(serverName).ToString()) as IHandshakeService;
          // The workstation identifies itself by the host name resolved through DNS for the local
          // machine.
          success = handshakeService.SayHello(Dns.GetHostEntry(Dns.GetHostName()).HostName);
        }

        catch (Exception)
        {
        }

        if (success)
          InfoTrace.WriteLine(this, "Server-side ServiceHost responded to hello message.", new object[0]);
        else
          InfoTrace.WriteLine(this, "Did not receive success response from Server-side ServiceHost to hello message", new object[0]);
      }

      else
        InfoTrace.WriteLine(this, "Not connected, skipping sending hello message to server {0}.", new object[1] { serverName });
    }

    /// <summary>
    /// Mirrors the hello path but calls SayGoodbye, with the same Connected check and the same
    /// swallowing of exceptions.
    /// </summary>
    public void SayGoodbyeToServerSideServiceHost(string serverName, ServerConnectionState serverConnectedState)
    {
      if (serverConnectedState == ServerConnectionState.Connected)
      {
        var success = false;
        try
        {
          var handshakeService = Activator.GetObject(typeof(IHandshakeService), InternalConfig.ServerModeHandshakeServiceUri(serverName).ToString()) as IHandshakeService;
          success = handshakeService.SayGoodbye(Dns.GetHostEntry(Dns.GetHostName()).HostName);
        }

        catch (Exception)
        {
        }

        if (success)
          InfoTrace.WriteLine(this, "Server-side ServiceHost responded to goodbye message.", new object[0]);
        else
          InfoTrace.WriteLine(this, "Did not receive success response from Server-side ServiceHost to goodbye message", new object[0]);
      }

      else
        InfoTrace.WriteLine(this, "Not connected, skipping sending goodbye message to server {0}.", new object[1] { serverName });
    }

    public string PingServerModePingService(string serverName)
    {
      // The proxy is created outside the try, so only exceptions from the DNS lookup and the Ping
      // call are caught and logged.
      var pingService = Activator.GetObject(typeof(IPingService), InternalConfig.ServerModePingServiceUri(serverName).ToString()) as IPingService;
      var pingResult = string.Empty;
      try
      {
        pingResult = pingService.Ping(Dns.GetHostEntry(Dns.GetHostName()).HostName);
      }

      catch (Exception exception)
      {
        InfoTrace.WriteLine(this, exception.Message, new object[0]);
      }

      // If Ping threw, the result is still string.Empty.
      return pingResult;
    }
	}
}
