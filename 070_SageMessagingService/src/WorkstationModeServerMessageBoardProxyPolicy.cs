using System.Runtime.Remoting;

using Sage.Diagnostics;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   The policy of the workstation mode proxy for the server's local message board.
  /// </summary>
  internal class WorkstationModeServerMessageBoardProxyPolicy : MessageBoardProxyPolicyBase
  {
    /// <summary>
    ///   Connects to the server's local message board.
    /// </summary>
    /// <returns>The message channel.</returns>
    public override IMessageChannel CreateMessageChannel()
    {
      VerboseTrace.WriteLine(this, "Invoked");
      return RemotingServices.Connect(typeof(IMessageChannel),
        Config.ServerModeLocalMessageBoardUri(_controller.Configuration.ServerName).ToString()) as IMessageChannel;
    }
  }
}
