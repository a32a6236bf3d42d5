namespace Sage.ServiceHost
{
  /// <summary>
  ///   The workstation-mode configuration service of a service host ("WorkstationModeConfigurationService.rem"): which
  ///   server-mode host it is registered with, and the test and registration of a candidate.
  /// </summary>
  public interface IServiceHostConfigurationService
  {
    bool IsServerModeHostRegistered { get; }

    string ServerModeHost { get; }

    ServerModeHostConnectionTestResult TestCandidateServerModeHost(string hostName);

    RegistrationResponse RegisterServerModeHost(string hostName);
  }
}
