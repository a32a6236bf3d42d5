using Sage.Diagnostics;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   The policy of the workstation mode local message board proxy.
  /// </summary>
  internal class WorkstationModeLocalMessageBoardProxyPolicy : MessageBoardProxyPolicyBase
  {
    /// <summary>
    ///   Creates the local workstation mode message board.
    /// </summary>
    /// <returns>The message channel.</returns>
    public override IMessageChannel CreateMessageChannel()
    {
      VerboseTrace.WriteLine(this, "Invoked");
      // A new board on every call. The proxy casts it to IMonitorTerminalServices and
      // IBrodcastToLocalTerminalServicesMessageBoards, so it has to implement both.
      return new WorkstationModeLocalMessageBoard();
    }
  }
}
