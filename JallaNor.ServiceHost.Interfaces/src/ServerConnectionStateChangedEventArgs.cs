/*
 * Event data for a change of the server connection state: the new state and the state before it,
 * both set once by the constructor.
 */
using System;

namespace Sage.ServiceHost
{
  [Serializable]
  public class ServerConnectionStateChangedEventArgs : EventArgs
  {
    public ServerConnectionStateChangedEventArgs(ServerConnectionState serverConnectionState,
      ServerConnectionState oldServerConnectionState)
    {
      ServerConnectionState = serverConnectionState;
      OldServerConnectionState = oldServerConnectionState;
    }

    /// <summary>
    ///   Gets the new state.
    /// </summary>
    public ServerConnectionState ServerConnectionState { get; private set; }

    /// <summary>
    /// The state before the change, which a handler can compare with ServerConnectionState.
    /// </summary>
    public ServerConnectionState OldServerConnectionState { get; private set; }
  }
}
