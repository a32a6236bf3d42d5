using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Security.Cryptography;
using System.Text;
using Sage.ServiceHost;

namespace Sage.Messaging.Service.Tests
{
  /// <summary>
  ///   The test's host controller: it does what the service host's Controller and PluginHost do for 070's plug-ins.  It
  ///   serves the workstation-mode and server-mode tcp ports on 127.0.0.1, registers each plug-in type as a well-known
  ///   singleton under its URI (as the host's remotable object configuration does), then initializes and starts it
  ///   through IServicePlugin at its URL.
  /// </summary>
  public class HostController : MarshalByRefObject, IServiceHostController
  {
    public const string Assembly = "JallaNor.Messaging.Service";
    private readonly List<IChannel> _channels = new List<IChannel>();
    private readonly List<string> _pluginUrls = new List<string>();

    public HostConfiguration HostConfiguration = new HostConfiguration();
    public List<string> Workstations = new List<string>();
    public bool ServerResponsive;

    public override object InitializeLifetimeService()
    {
      return null;
    }

    public IServiceHostConfiguration Configuration
    {
      get { return HostConfiguration; }
    }

    public ServerRequestResult ResultOfLastServerRequest { get; set; }

    public ReadOnlyCollection<string> ConnectedWorkstationModeHosts
    {
      get { return new List<string>(Workstations).AsReadOnly(); }
    }

    public bool IsServerModeHostResponsive
    {
      get { return ServerResponsive; }
    }

    /// <summary>The tcp ports of the service host (from its service URIs).</summary>
    public static readonly int WorkstationModePort = Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("x").Port;
    public static readonly int ServerModePort = Sage.ServiceHost.Config.FormatServerModeServiceUri("127.0.0.1", "x").Port;

    public void Start()
    {
      OpenPort("WorkstationMode", WorkstationModePort);
      OpenPort("ServerMode", ServerModePort);
      Host(ServerModePort, "ServerModeLocalMessageBoardProxy", "ServerModeLocalMessageBoard.rem", OperatingMode.Server);
      Host(ServerModePort, "ServerModeNetworkBroadcastMessageBoardProxy", "ServerModeNetworkBroadcastMessageBoard.rem", OperatingMode.Server);
      Host(WorkstationModePort, "WorkstationModeLocalMessageBoardProxy", "LocalMessageBoard.rem", OperatingMode.Workstation);
      Host(WorkstationModePort, "WorkstationModeServerMessageBoardProxy", "ServerMessageBoard.rem", OperatingMode.Workstation);
      Host(WorkstationModePort, "WorkstationModeNetworkBroadcastMessageBoardProxy", "NetworkBroadcastMessageBoard.rem", OperatingMode.Workstation);
      Host(WorkstationModePort, "WorkstationModeServiceHostState", "ServiceHostState.rem", OperatingMode.Workstation);
    }

    public void Stop()
    {
      foreach (string url in _pluginUrls)
      {
        ((IServicePlugin)Activator.GetObject(typeof(IServicePlugin), url)).Stop();
      }
      foreach (IChannel channel in _channels)
      {
        ChannelServices.UnregisterChannel(channel);
      }
    }

    private void OpenPort(string name, int port)
    {
      Hashtable properties = new Hashtable { { "name", name }, { "port", port }, { "bindTo", "127.0.0.1" }, { "machineName", "127.0.0.1" } };
      BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
      TcpChannel channel = new TcpChannel(properties, new BinaryClientFormatterSinkProvider(), formatter);
      ChannelServices.RegisterChannel(channel, false);
      _channels.Add(channel);
    }

    private void Host(int port, string typeName, string uri, OperatingMode mode)
    {
      Type type = Type.GetType("Sage.Messaging.Service." + typeName + ", " + Assembly, true);
      RemotingConfiguration.RegisterWellKnownServiceType(type, uri, WellKnownObjectMode.Singleton);
      string url = string.Format("tcp://127.0.0.1:{0}/{1}", port, uri);
      IServicePlugin plugin = (IServicePlugin)Activator.GetObject(typeof(IServicePlugin), url);
      plugin.Initialize(this, mode);
      plugin.Start();
      _pluginUrls.Add(url);
    }

    /// <summary>
    ///   Writes a routing catalog file in the format of the routing catalog folders (see Sage.Messaging's
    ///   RoutingCatalogFile): the XML in UTF-8, RC2-encrypted under the service host's key, which is also the IV.
    /// </summary>
    public static void WriteCatalog(string folder, string xml)
    {
      Directory.CreateDirectory(folder);
      byte[] key = Sage.LinkedSourceCodeFiles.LS1.ServiceHost.CryptoConstants.Key;
      using (RC2 algorithm = new RC2CryptoServiceProvider())
      using (ICryptoTransform encryptor = algorithm.CreateEncryptor(key, key))
      using (Stream file = File.Create(Path.Combine(folder, "catalog.dat")))
      using (CryptoStream stream = new CryptoStream(file, encryptor, CryptoStreamMode.Write))
      {
        byte[] bytes = Encoding.UTF8.GetBytes(xml);
        stream.Write(bytes, 0, bytes.Length);
      }
    }
  }

  /// <summary>
  ///   The host's configuration as the test sets it: the server's name.
  /// </summary>
  public class HostConfiguration : MarshalByRefObject, IServiceHostConfiguration
  {
    public string Server = "127.0.0.1";

    public string ServerName
    {
      get { return Server; }
    }

    public OperatingMode ProcessOperatingMode
    {
      get { return OperatingMode.LocalMode; }
    }

    public ServerConnectionState ServerConnectionState
    {
      get { return ServerConnectionState.Connected; }
    }

    public event EventHandler<ServerConnectionStateChangedEventArgs> ServerConnectionStateChanged;

    public void Initialize(IServerModeHostLocator serverModeHostLocator, DetermineServerConnectionStateCallback callback)
    {
    }

    public void PauseServerConnectionStateMonitoring()
    {
    }

    public void ResumeServerConnectionStateMonitoring()
    {
    }

    public void Dispose()
    {
    }
  }
}
