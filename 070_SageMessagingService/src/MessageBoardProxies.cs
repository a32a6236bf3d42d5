namespace Sage.Messaging.Service
{
  /// <summary>
  ///   The workstation mode local message board proxy.
  /// </summary>
  internal class WorkstationModeLocalMessageBoardProxy : MessageBoardProxyBase, IBrodcastToLocalTerminalServicesMessageBoards
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WorkstationModeLocalMessageBoardProxy"/> class.
    /// </summary>
    public WorkstationModeLocalMessageBoardProxy()
      : base(new WorkstationModeLocalMessageBoardProxyPolicy(), false)
    {
    }

    /// <summary>
    ///   Starts monitoring Terminal Services sessions.
    /// </summary>
    protected override void DoStart()
    {
      (InternalMessageChannel as IMonitorTerminalServices).StartMonitoring();
    }

    /// <summary>
    ///   Stops monitoring Terminal Services sessions.
    /// </summary>
    protected override void DoStop()
    {
      (InternalMessageChannel as IMonitorTerminalServices).StopMonitoring();
    }

    /// <summary>
    /// Explicit implementation, so these calls are reachable only through the interface. The
    /// network broadcast policy reaches this proxy that way over the local URI. Because false goes
    /// to the base constructor, these calls never update ResultOfLastServerRequest.
    /// </summary>
    string IBrodcastToLocalTerminalServicesMessageBoards.SendLocalBroadcastMessage(string userName, string sessionId,
      string messageTypeDescriptorAsXml, object argument)
    {
      // The channel from WorkstationModeLocalMessageBoardProxyPolicy has to implement this
      // interface and IMonitorTerminalServices. Otherwise the as-casts here and in DoStart/DoStop
      // yield null. These calls bypass the policy hooks and take no message cookie.
      return (InternalMessageChannel as IBrodcastToLocalTerminalServicesMessageBoards).SendLocalBroadcastMessage(
        userName, sessionId, messageTypeDescriptorAsXml, argument);
    }

    /// <summary>
    /// The caller's response sink is passed on as it is, with no PostMessageReturnProxy wrapped
    /// around it.
    /// </summary>
    void IBrodcastToLocalTerminalServicesMessageBoards.PostLocalBroadcastMessage(string userName, string sessionId,
      string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink)
    {
      (InternalMessageChannel as IBrodcastToLocalTerminalServicesMessageBoards).PostLocalBroadcastMessage(
        userName, sessionId, messageTypeDescriptorAsXml, argument, messageResponseSink);
    }
  }

  /// <summary>
  ///   The workstation mode proxy for the server's local message board.
  /// </summary>
  internal class WorkstationModeServerMessageBoardProxy : MessageBoardProxyBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WorkstationModeServerMessageBoardProxy"/> class.
    /// </summary>
    public WorkstationModeServerMessageBoardProxy()
      : base(new WorkstationModeServerMessageBoardProxyPolicy(), true)
    {
    }
  }

  /// <summary>
  ///   The workstation mode network broadcast message board proxy.
  /// </summary>
  internal class WorkstationModeNetworkBroadcastMessageBoardProxy : MessageBoardProxyBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="WorkstationModeNetworkBroadcastMessageBoardProxy"/> class.
    /// </summary>
    public WorkstationModeNetworkBroadcastMessageBoardProxy()
      : base(new WorkstationModeNetworkBroadcastMessageBoardProxyPolicy(), true)
    {
    }
  }

  /// <summary>
  ///   The server mode local message board proxy.
  /// </summary>
  internal class ServerModeLocalMessageBoardProxy : MessageBoardProxyBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ServerModeLocalMessageBoardProxy"/> class.
    /// </summary>
    public ServerModeLocalMessageBoardProxy()
      : base(new ServerModeLocalMessageBoardProxyPolicy(), false)
    {
    }
  }

  /// <summary>
  ///   The server mode network broadcast message board proxy.
  /// </summary>
  internal class ServerModeNetworkBroadcastMessageBoardProxy : MessageBoardProxyBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ServerModeNetworkBroadcastMessageBoardProxy"/> class.
    /// </summary>
    public ServerModeNetworkBroadcastMessageBoardProxy()
      : base(new ServerModeNetworkBroadcastMessageBoardProxyPolicy(), false)
    {
    }
  }
}
