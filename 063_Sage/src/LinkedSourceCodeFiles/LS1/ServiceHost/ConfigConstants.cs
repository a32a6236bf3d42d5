namespace Sage.LinkedSourceCodeFiles.LS1.ServiceHost
{
  /// <summary>
  /// The tcp ports on which the service host serves its workstation-mode and server-mode plug-ins, the
  /// pipe of its workstation-mode IPC channel, and the algorithm and key its channels name.
  /// </summary>
  internal static class ConfigConstants
  {
    public const int WorkstationModePortNumber = 48101;

    public const int ServerModePortNumber = 48102;

    public const string WorkstationModeIpcChannelName = "JallaNor.ServiceHost.WorkstationMode";

    public static string CryptoAlgorithmName
    {
      get { return Sage.LinkedSourceCodeFiles.CryptoAlgorithmName.DES; }
    }

    public static byte[] Key
    {
      get { return CryptoConstants.Key; }
    }
  }
}
