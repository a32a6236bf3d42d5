using System;
using Sage.Remoting;

namespace Sage.ServiceHost
{
  /// <summary>
  ///   Reaches the plug-in services of a service host from another process.
  /// </summary>
  public static class HostedObjectActivator
  {
    /// <summary>
    ///   A proxy of the plug-in service at <paramref name="uri"/> (tcp://host:port/service) typed to
    ///   <paramref name="type"/>.
    /// </summary>
    public static object GetObject(Type type, Uri uri)
    {
      ChannelRegistrar.RegisterTcpClient();
      return Activator.GetObject(type, uri.ToString());
    }
  }
}
