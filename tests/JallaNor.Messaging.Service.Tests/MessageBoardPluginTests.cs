/*
 * Starts the messaging plug-ins inside the test process through a HostController, then reaches
 * each board over tcp remoting as a client of the host would and checks how it routes. The
 * one-time setup writes encrypted routing catalogs for workstation and server mode that name this
 * assembly's target types. It also marshals a RunningTarget before the host starts, and every test
 * shares that host and the static ReplyTarget list. Requests are MessageTypeDescriptor XML, with
 * Envelope wrapping an inner message in an outer message id plus name/value parameters, and
 * responses are read back through MessageResponseCollection counts.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using NUnit.Framework;
using Sage.ServiceHost;

namespace Sage.Messaging.Service.Tests
{
  /// <summary>
  ///   070's plug-ins started by the test acting as the service host (workstation and server on this machine), and
  ///   reached over tcp remoting on 127.0.0.1 as the clients of the service host reach them.
  /// </summary>
  [TestFixture]
  public class MessageBoardPluginTests
  {
    /// <summary>
    /// These three literals are the message ids and the parameter name the host uses for return
    /// addresses, network broadcasts and the originating machine.
    /// </summary>
    private const string ReturnAddress = "__ServiceHost.MessageId.RETURN_ADDRESS";
    private const string NetworkBroadcastRequest = "__ServiceHost.MessageId.NETWORK_BROADCAST_REQUEST";
    private const string OriginatorMachineName = "__ServiceHost.ParamName.OriginatorMachineName";
    private string _dataFolder;
    private HostController _host;

    [OneTimeSetUp]
    public void StartHost()
    {
      // The data folder variable is set before the catalog folder path is read and before the host
      // starts, so both use this fresh temporary folder.
      _dataFolder = Path.Combine(Path.GetTempPath(), "servicehost-" + Guid.NewGuid());
      Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _dataFolder);
      string catalogs = Path.Combine(MessagingConfigLocator.RoutingCatalogFoldersPathName, "JallaNor.ServiceHost", "1.0");
      // HasReturnParams is "true" for Echo, whose target answers, and "false" for Reply, whose
      // target returns nothing.
      HostController.WriteCatalog(Path.Combine(catalogs, "WorkstationMode"),
        "<RoutingCatalog>" + Entry("Echo", typeof(EchoTarget), "true") + Entry("Reply", typeof(ReplyTarget), "false") + "</RoutingCatalog>");
      HostController.WriteCatalog(Path.Combine(catalogs, "ServerMode"),
        "<RoutingCatalog>" + Entry("AskServer", typeof(ServerTarget), "true") + "</RoutingCatalog>");

      // Marshaled under the URI that TargetCache later points at on the workstation port, so the
      // board can reach it once that port is open.
      RemotingServices.Marshal(new RunningTarget(), "RunningTarget.rem");
      _host = new HostController();
      _host.Start();
    }

    [OneTimeTearDown]
    public void StopHost()
    {
      // Plug-ins are stopped and channels unregistered before the folder with the catalogs is
      // deleted.
      _host.Stop();
      Directory.Delete(_dataFolder, true);
    }

    [Test]
    public void WorkstationBoardRoutesToCatalogTargetsAndToRunningTargetsOfItsTargetCache()
    {
      IMessageChannel board = Channel(Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("LocalMessageBoard.rem"));

      MessageResponseCollection echo = new MessageResponseCollection(board.SendMessage(Echo("hello"), null));
      // EchoTarget copies the Text parameter into a return parameter, so the first success carries
      // "hello" back.
      Assert.AreEqual("hello", echo.Successes.Item(0).ReturnParams.Find("Text").Value);

      // AddRunningTarget makes the board's target cache send Ping messages to the RunningTarget
      // URL; the cache message itself answers with one success.
      Assert.AreEqual(1, new MessageResponseCollection(board.SendMessage(TargetCache(Const.ParamValue.OperationType.AddRunningTarget), null)).SuccessCount);
      MessageResponseCollection ping = new MessageResponseCollection(board.SendMessage(new MessageTypeDescriptor("Ping").Xml, null));
      Assert.AreEqual(1, ping.SuccessCount);
      // Ping has no catalog entry, so its one answer comes from the running target, whose response
      // id is Running.
      Assert.AreEqual("Running", ping.Successes.Item(0).TargetId);

      board.SendMessage(TargetCache(Const.ParamValue.OperationType.RemoveRunningTarget), null);
      // Once the target is removed, Ping reaches no target at all, so the collection is empty
      // rather than holding an error.
      Assert.AreEqual(0, new MessageResponseCollection(board.SendMessage(new MessageTypeDescriptor("Ping").Xml, null)).Count);
    }

    [Test]
    public void BroadcastReachesTheLocalBoardAndTheBoardsOfOtherWorkstationsButNotTheOriginatorsAndMergesTheResponses()
    {
      // Both entries name this machine; the originator is set to the first, so only the second
      // counts as another workstation, and the local board plus that one give two Echo responses.
      _host.Workstations.AddRange(new[] { "localhost", "127.0.0.1" });
      try
      {
        // From outside in: a return-address envelope with the originator machine name, a
        // terminal-services-session envelope with user name and session id, the broadcast request,
        // and Echo at the centre.
        string request = Envelope(ReturnAddress,
          Envelope(Const.MessageId.TERMINAL_SERVICES_SESSION, Envelope(NetworkBroadcastRequest, Echo("all")),
            Const.ParamName.OriginatorTerminalServicesSessionUserName, "anna", Const.ParamName.OriginatorTerminalServicesSessionId, "2"),
          OriginatorMachineName, "localhost");

        MessageResponseCollection responses = new MessageResponseCollection(
          Channel(Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("NetworkBroadcastMessageBoard.rem")).SendMessage(request, null));

        Assert.AreEqual(2, responses.Count);
        Assert.AreEqual(2, responses.SuccessCount);
      }
      finally
      {
        // Cleared in finally so later tests see no connected workstations on the shared host.
        _host.Workstations.Clear();
      }
    }

    [Test]
    public void ServerBoardAnswersAForwardedMessageAndItsTargetReachesTheOriginatorsBoard()
    {
      // Both the received list and the last server request result persist across tests; starting
      // from Failed shows that this request sets Succeeded.
      ReplyTarget.Received.Clear();
      _host.ResultOfLastServerRequest = ServerRequestResult.Failed;
      string request = Envelope(ReturnAddress, new MessageTypeDescriptor("AskServer").Xml, OriginatorMachineName, "127.0.0.1");

      // The second SendMessage argument reaches ServerTarget as its context's inner argument, so
      // the Reply it sends over the originator's board carries "from server to question" to
      // ReplyTarget.
      MessageResponseCollection responses = new MessageResponseCollection(
        Channel(Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("ServerMessageBoard.rem")).SendMessage(request, "question"));

      Assert.AreEqual("Server", responses.Successes.Item(0).TargetId);
      CollectionAssert.AreEqual(new[] { "from server to question" }, ReplyTarget.Received);
      Assert.AreEqual(ServerRequestResult.Succeeded, _host.ResultOfLastServerRequest);
    }

    [Test]
    public void ServiceHostStateTellsWhetherTheServerAnswers()
    {
      // This plug-in is not a message channel, so it is reached with Activator.GetObject; the
      // assertions show each read follows the host's ServerResponsive field.
      IServiceHostState state = (IServiceHostState)Activator.GetObject(typeof(IServiceHostState),
        Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("ServiceHostState.rem").ToString());

      _host.ServerResponsive = true;
      Assert.IsTrue(state.IsServerResponsive);
      _host.ServerResponsive = false;
      Assert.IsFalse(state.IsServerResponsive);
    }

    [Test]
    public void TargetCacheMessageOfAnUnknownOperationIsAnError()
    {
      IMessageChannel board = Channel(Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("LocalMessageBoard.rem"));
      // Rename is no operation the target cache knows, so its single response is an error.
      MessageResponseCollection responses = new MessageResponseCollection(board.SendMessage(TargetCache("Rename"), null));
      Assert.AreEqual(1, responses.ErrorCount);
    }

    [Test]
    public void SessionMessageGoesToTheSessionsOwnBoardWhichHasTheCatalogButNotTheRunningTargets()
    {
      IMessageChannel board = Channel(Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("LocalMessageBoard.rem"));
      // Added for this test and removed in finally, so the running target cannot leak into other
      // tests that share the local board.
      board.SendMessage(TargetCache(Const.ParamValue.OperationType.AddRunningTarget), null);
      try
      {
        // Inside a session envelope Ping gets no response because the running target sits only in
        // the local board's cache, while Echo still succeeds through the catalog.
        Assert.AreEqual(0, new MessageResponseCollection(board.SendMessage(Session(new MessageTypeDescriptor("Ping").Xml), null)).Count);
        Assert.AreEqual(1, new MessageResponseCollection(board.SendMessage(Session(Echo("x")), null)).SuccessCount);
      }
      finally
      {
        board.SendMessage(TargetCache(Const.ParamValue.OperationType.RemoveRunningTarget), null);
      }
    }

    [Test]
    public void ServerBroadcastBoardRefusesABroadcastWithoutReturnAddressAndOtherMessages()
    {
      IMessageChannel board = Channel(Sage.ServiceHost.Config.FormatServerModeServiceUri("127.0.0.1", "ServerModeNetworkBroadcastMessageBoard.rem"));

      // Without a return-address envelope the broadcast request is refused with one error, and so
      // is a plain Echo that is no broadcast.
      Assert.AreEqual(1, new MessageResponseCollection(board.SendMessage(Envelope(NetworkBroadcastRequest, Echo("x")), null)).ErrorCount);
      Assert.AreEqual(1, new MessageResponseCollection(board.SendMessage(Echo("x"), null)).ErrorCount);
    }

    [Test]
    public void ServerProxyOfAHostWithoutConfigurationAnswersWithAnErrorAndRecordsTheFailure()
    {
      // A separate, never started controller whose HostConfiguration is null; the proxy is
      // initialized directly against it, without remoting.
      HostController host = new HostController { HostConfiguration = null };
      IServicePlugin proxy = new WorkstationModeServerMessageBoardProxy();
      proxy.Initialize(host, OperatingMode.Workstation);

      MessageResponseCollection responses = new MessageResponseCollection(((IMessageChannel)proxy).SendMessage(Echo("x"), null));

      Assert.AreEqual(1, responses.ErrorCount);
      // The failure is recorded on this controller, not on the shared host.
      Assert.AreEqual(ServerRequestResult.Failed, host.ResultOfLastServerRequest);
    }

    [Test]
    public void PostedMessageForwardedToTheServerHandsItsResponsesToTheSink()
    {
      ResponseSink sink = new ResponseSink();
      string request = Envelope(ReturnAddress, new MessageTypeDescriptor("AskServer").Xml, OriginatorMachineName, "127.0.0.1");

      // PostMessage does not hand back the response; it arrives later through the sink's
      // MessageResponse setter, which also sets the Delivered event.
      Channel(Sage.ServiceHost.Config.FormatWorkstationModeServiceUri("ServerMessageBoard.rem")).PostMessage(request, "post", sink);

      // Waits up to ten seconds for the posted response before reading it.
      Assert.IsTrue(sink.Delivered.WaitOne(10000));
      Assert.AreEqual("Server", new MessageResponseCollection(sink.Response).Successes.Item(0).TargetId);
    }

    private static IMessageChannel Channel(Uri uri)
    {
      // Creates a transparent proxy only; nothing is sent until the first call on the channel.
      return (IMessageChannel)RemotingServices.Connect(typeof(IMessageChannel), uri.ToString());
    }

    private static string Entry(string messageId, Type target, string hasReturnParams)
    {
      // Maps messageId to a managed, local, uncached target whose id is the type's simple name and
      // whose assembly is this test assembly.
      return "<RoutingCatalogMessage MessageId='" + messageId + "'><RoutingCatalogTarget TargetId='" + target.Name +
        "' Assembly='JallaNor.Messaging.Service.Tests' QualifiedTypeName='" + target.FullName +
        "' ExecutionEnvironment='managed' Location='local' HasReturnParams='" + hasReturnParams + "' CacheTarget='false'/></RoutingCatalogMessage>";
    }

    private static string Echo(string text)
    {
      MessageTypeDescriptor message = new MessageTypeDescriptor("Echo");
      message["Text"] = text;
      return message.Xml;
    }

    private static string TargetCache(string operation)
    {
      // Routes Ping to target id Running at the marshaled RunningTarget's URL on the workstation
      // port, typed as the interface that target implements.
      MessageTypeDescriptor message = new MessageTypeDescriptor(Const.MessageId.TARGET_CACHE);
      message[Const.ParamName.OperationType] = operation;
      message[Const.ParamName.TargetMsgId] = "Ping";
      message[Const.ParamName.TargetId] = "Running";
      message[Const.ParamName.Url] = string.Format("tcp://127.0.0.1:{0}/RunningTarget.rem", HostController.WorkstationModePort);
      message[Const.ParamName.QualifiedTypeName] = typeof(IMessageTargetWithReturn).ToString();
      return message.Xml;
    }

    private static string Session(string inner)
    {
      return Envelope(Const.MessageId.TERMINAL_SERVICES_SESSION, inner,
        Const.ParamName.OriginatorTerminalServicesSessionUserName, "anna", Const.ParamName.OriginatorTerminalServicesSessionId, "7");
    }

    private static string Envelope(string messageId, string inner, params string[] parameters)
    {
      MessageTypeDescriptor envelope = new MessageTypeDescriptor(messageId);
      // parameters are name/value pairs taken two at a time, so the count must be even; an odd
      // count throws IndexOutOfRangeException on the last name.
      for (int i = 0; i < parameters.Length; i += 2)
      {
        envelope[parameters[i]] = parameters[i + 1];
      }
      // The inner message goes into ExtendedXml, so passing another Envelope's Xml as inner nests
      // the envelopes.
      envelope.ExtendedXml = inner;
      return envelope.Xml;
    }
  }
}
