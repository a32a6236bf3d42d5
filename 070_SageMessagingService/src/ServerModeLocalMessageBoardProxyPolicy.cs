using Sage.Diagnostics;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   The policy of the server mode local message board proxy.
  /// </summary>
  internal class ServerModeLocalMessageBoardProxyPolicy : MessageBoardProxyPolicyBase
  {
    /// <summary>
    ///   Creates the server mode local message board.
    /// </summary>
    /// <returns>The message channel.</returns>
    public override IMessageChannel CreateMessageChannel()
    {
      VerboseTrace.WriteLine(this, "Invoked");
      // A new board on every call. The proxy calls this once and then reuses the channel.
      return new ServerModeLocalMessageBoard();
    }
  }
}
