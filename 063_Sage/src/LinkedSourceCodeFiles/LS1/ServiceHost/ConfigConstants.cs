namespace Sage.LinkedSourceCodeFiles.LS1.ServiceHost
{
  /// <summary>
  /// The tcp ports on which the service host serves its workstation-mode and server-mode plug-ins.
  /// </summary>
  internal static class ConfigConstants
  {
    public const int WorkstationModePortNumber = 48101;

    public const int ServerModePortNumber = 48102;
  }
}
