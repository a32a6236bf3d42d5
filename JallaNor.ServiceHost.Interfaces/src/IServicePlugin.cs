namespace Sage.ServiceHost
{
  /// <summary>
  ///   A service plug-in of the service host: a remotable object that the host's plug-in host creates from its
  ///   configuration, then initializes, starts and stops.
  /// </summary>
  public interface IServicePlugin
  {
    /// <summary>
    ///   Hands the plug-in the host's controller and the operating mode of the host that loaded it.
    /// </summary>
    void Initialize(IServiceHostController serviceHostController, OperatingMode pluginOperatingMode);

    void Start();

    void Stop();
  }
}
