namespace Sage.ServiceHost
{
  /// <summary>
  ///   The state of the service host that its clients may ask for.
  /// </summary>
  public interface IServiceHostState
  {
    /// <summary>
    ///   Gets whether the server-mode host answers.
    /// </summary>
    bool IsServerResponsive { get; }
  }
}
