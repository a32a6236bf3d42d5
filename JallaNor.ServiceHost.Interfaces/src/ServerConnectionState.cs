namespace Sage.ServiceHost
{
  /// <summary>
  ///   The state of the connection to the server-mode host.  <see cref="None"/> (not determined yet) and
  ///   <see cref="Unknown"/> are the same state.
  /// </summary>
  public enum ServerConnectionState
  {
    None = 0,
    Unknown = None,
    Connected,
    Disconnected,
    ConnectedGoButNoServices,
    ConnectedGoNotReachable,
    CannotResolveGoHostName,
    NetworkNotFound
  }
}
