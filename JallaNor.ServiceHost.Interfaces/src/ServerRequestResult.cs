namespace Sage.ServiceHost
{
  /// <summary>
  ///   The result of a request that a workstation-mode proxy forwarded to the server.
  /// </summary>
  public enum ServerRequestResult
  {
    Succeeded,
    Failed
  }
}
