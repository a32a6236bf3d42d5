using Sage.Diagnostics;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   The policy of the server mode network broadcast message board proxy.
  /// </summary>
  internal class ServerModeNetworkBroadcastMessageBoardProxyPolicy : MessageBoardProxyPolicyBase
  {
    /// <summary>
    ///   Creates the server mode network broadcast message channel.
    /// </summary>
    /// <returns>The message channel.</returns>
    public override IMessageChannel CreateMessageChannel()
    {
      VerboseTrace.WriteLine(this, "Invoked");
      ServerModeNetworkBroadcastMessageChannel channel = new ServerModeNetworkBroadcastMessageChannel();
      // The controller is copied at creation, so it must already be set by the proxy's Initialize.
      channel.Controller = _controller;
      return channel;
    }
  }
}
