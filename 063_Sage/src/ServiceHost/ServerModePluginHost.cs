namespace Sage.ServiceHost
{
  /// <summary>
  /// The plug-in host of the server-mode application domain; it runs the server-mode plug-ins, among them
  /// the handshake and ping services that workstation-mode hosts call.
  /// </summary>
  internal sealed class ServerModePluginHost : PluginHost
  {
  }
}
