/*
 * Tests the service host configuration created through the host's type registry, with Locator
 * supplying the provisioned server-mode host and fallback address. Connection tests go through the
 * callback given to Initialize. Each call records the name and fallback it received and dequeues
 * the next prepared result, so a test queues one answer per connection test it expects before
 * reading state. Every state change the configuration raises is recorded as "old>new" text for
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using NUnit.Framework;
using Sage.Activation;

namespace Sage.ServiceHost.Tests
{
  /// <summary>
  ///   The host's locator of the server-mode host, as a test helper: the provisioned name and fallback address.
  /// </summary>
  public class Locator : IServerModeHostLocator
  {
    public void Initialize(byte[] installBytes) { }
    public string ServerModeHost { get; set; }
    public string ServerModeHostFallbackIPAddress { get; set; }
    /// <summary>
    /// Registration depends only on whether a host name is set; null makes the host unregistered.
    /// </summary>
    public bool IsServerModeHostRegistered { get { return ServerModeHost != null; } }
    public bool IsLocalHostAllowedInServerMode { get { return true; } }
    public bool IsLocalHostAllowedInWorkstationOnlyMode { get { return true; } }
    public void CommitLocalMachineProvisioning() { }
    public event EventHandler<StringEventArgs> ServerModeHostChanged;

    /// <summary>
    /// The host is set before the event is raised, so subscribers see the new name; the event has
    /// no null check, so someone must have subscribed first.
    /// </summary>
    public void Change(string host)
    {
      ServerModeHost = host;
      ServerModeHostChanged(this, new StringEventArgs(host));
    }
  }

  [TestFixture]
  public class ServiceHostConfigurationTests
  {
    private Locator _locator;
    private Queue<ServerModeHostConnectionTestResult> _results;
    private List<string> _tested;
    private List<string> _changes;
    private IServiceHostConfiguration _configuration;

    [SetUp]
    public void SetUp()
    {
      _locator = new Locator { ServerModeHost = "accounting-server", ServerModeHostFallbackIPAddress = "10.1.2.3" };
      _results = new Queue<ServerModeHostConnectionTestResult>();
      _tested = new List<string>();
      _changes = new List<string>();

      // The host creates its configuration through its type registry's "IServiceHostConfiguration" lookup.
      XmlDocument registry = new XmlDocument();
      // The registry maps the IServiceHostConfiguration lookup to the configuration type and its
      // assembly, and the factory creates the object from that mapping.
      registry.LoadXml("<ServiceHost><Type TypeLookup=\"IServiceHostConfiguration\" Assembly=\"JallaNor.ServiceHost.Configuration\" Type=\"Sage.ServiceHost.ServiceHostConfiguration\"/></ServiceHost>");
      TypeFactory factory = (TypeFactory)new TypeFactoryReader(registry.DocumentElement).TypeFactoriesByTypeLookup["IServiceHostConfiguration"];
      _configuration = (IServiceHostConfiguration)factory.GetObject();
      // Initialize must precede any property read; if more connection tests run than answers were
      // queued, Dequeue throws InvalidOperationException.
      _configuration.Initialize(_locator, (locator, serverName, fallback) =>
      {
        _tested.Add(serverName + "|" + fallback);
        return _results.Dequeue();
      });
      _configuration.ServerConnectionStateChanged += (sender, e) => _changes.Add(Change(e.OldServerConnectionState, e.ServerConnectionState));
    }

    /// <summary>
    ///   The host's Controller reads the operating mode before the connection state.
    /// </summary>
    private ServerConnectionState ModeThenState()
    {
      Assert.AreEqual(OperatingMode.RemoteMode, _configuration.ProcessOperatingMode);
      return _configuration.ServerConnectionState;
    }

    [TearDown]
    public void TearDown()
    {
      _configuration.Dispose();
    }

    private static string Change(ServerConnectionState oldState, ServerConnectionState newState)
    {
      return oldState + ">" + newState;
    }

    private void Answer(ServerConnectionState state, string pingId,
      ServerNameUsageRecommendation recommendation = ServerNameUsageRecommendation.UsePrimaryServerName)
    {
      // Each answer carries the locator's current host name and a ping instance id; the
      // recommendation defaults to the primary name.
      _results.Enqueue(new ServerModeHostConnectionTestResult(state, recommendation, _locator.ServerModeHost, pingId));
    }

    [Test]
    public void OperatingMode_ThisMachineIsLocalAndConnectedWithoutTest_OtherMachineIsRemote()
    {
      Assert.AreEqual(OperatingMode.RemoteMode, _configuration.ProcessOperatingMode);
      Assert.AreEqual("accounting-server", _configuration.ServerName);

      // A change of the provisioned host re-determines the mode; this machine is always connected.
      _locator.Change(System.Net.Dns.GetHostName());
      Assert.AreEqual(OperatingMode.LocalMode, _configuration.ProcessOperatingMode);
      Assert.AreEqual(ServerConnectionState.Connected, _configuration.ServerConnectionState);
      Assert.IsEmpty(_tested);
    }

    [Test]
    public void ServerConnectionState_TestedThroughCallback_ChangeFromConnectedToDisconnectedIsRaised()
    {
      Answer(ServerConnectionState.Connected, "ping-1");
      // The first state read runs the first test; resuming monitoring runs the second, which
      // answers Disconnected, and both tests received the same name and fallback.
      Assert.AreEqual(ServerConnectionState.Connected, ModeThenState());

      Answer(ServerConnectionState.Disconnected, "");
      _configuration.ResumeServerConnectionStateMonitoring();

      Assert.AreEqual(ServerConnectionState.Disconnected, _configuration.ServerConnectionState);
      CollectionAssert.AreEqual(new[] { Change(ServerConnectionState.None, ServerConnectionState.Connected), Change(ServerConnectionState.Connected, ServerConnectionState.Disconnected) }, _changes);
      CollectionAssert.AreEqual(new[] { "accounting-server|10.1.2.3", "accounting-server|10.1.2.3" }, _tested);
    }

    [Test]
    public void ServerConnectionState_NewPingInstanceId_EmulatesDisconnect()
    {
      // Both answers are Connected, but the ping id changes from ping-1 to ping-2, which raises
      // Connected>Disconnected and then Disconnected>Connected.
      Answer(ServerConnectionState.Connected, "ping-1");
      Answer(ServerConnectionState.Connected, "ping-2");
      Assert.AreEqual(ServerConnectionState.Connected, ModeThenState());

      _configuration.ResumeServerConnectionStateMonitoring();

      CollectionAssert.AreEqual(new[] { Change(ServerConnectionState.None, ServerConnectionState.Connected), Change(ServerConnectionState.Connected, ServerConnectionState.Disconnected), Change(ServerConnectionState.Disconnected, ServerConnectionState.Connected) }, _changes);
    }

    [Test]
    public void ServerName_FallbackAddressWhileTheTestRecommendsIt()
    {
      // While the latest answer recommends the fallback, ServerName returns that address; the
      // second answer recommends the primary name, so after resuming ServerName is the host name
      // again.
      Answer(ServerConnectionState.Connected, "ping-1", ServerNameUsageRecommendation.UseFallbackIPAddress);
      Answer(ServerConnectionState.Connected, "ping-1");

      Assert.AreEqual(ServerConnectionState.Connected, ModeThenState());
      Assert.AreEqual("10.1.2.3", _configuration.ServerName);

      _configuration.ResumeServerConnectionStateMonitoring();
      Assert.AreEqual("accounting-server", _configuration.ServerName);
    }

    [Test]
    public void ServerConnectionState_NoRegisteredHost_IsNoneWithoutTest()
    {
      // With no host name the locator reports unregistered, so the state stays None and no test
      // runs.
      _locator.ServerModeHost = null;

      Assert.AreEqual(OperatingMode.RemoteMode, _configuration.ProcessOperatingMode);
      Assert.AreEqual(ServerConnectionState.None, _configuration.ServerConnectionState);
      Assert.IsEmpty(_tested);
    }

    [Test]
    public void ServerConnectionStateChanged_FailingSubscriberIsDroppedAndOthersStillHear()
    {
      int failingCalls = 0;
      // Added after the SetUp subscriber and throwing on its first call, it is called only once,
      // for None>Connected, while Connected>Disconnected still reaches the SetUp subscriber.
      _configuration.ServerConnectionStateChanged += (sender, e) =>
      {
        failingCalls++;
        throw new InvalidOperationException("subscriber gone");
      };
      Answer(ServerConnectionState.Connected, "ping-1");
      Answer(ServerConnectionState.Disconnected, "");

      Assert.AreEqual(ServerConnectionState.Connected, ModeThenState());
      _configuration.ResumeServerConnectionStateMonitoring();

      Assert.AreEqual(1, failingCalls);
      CollectionAssert.AreEqual(new[] { Change(ServerConnectionState.None, ServerConnectionState.Connected), Change(ServerConnectionState.Connected, ServerConnectionState.Disconnected) }, _changes);
    }

    [Test]
    public void Dispose_LaterUseThrows()
    {
      _configuration.Dispose();

      // Reading a property after Dispose throws; TearDown then calls Dispose a second time, which
      // must not throw.
      Assert.Throws<ObjectDisposedException>(() => { var mode = _configuration.ProcessOperatingMode; });
    }
  }
}
