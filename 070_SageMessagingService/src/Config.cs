using System;
using System.Globalization;

namespace Sage.Messaging.Service
{
  /// <summary>
  ///   This is a static class which provides support for getting LOCAL and SERVER mode configuration information.
  /// </summary>
  internal static class Config
  {
    #region Properties

    /// <summary>
    /// The routing catalog folder sits under MessagingConfigLocator.RoutingCatalogFoldersPathName.
    /// The invariant culture keeps the path the same whatever the thread culture. The workstation
    /// and server folders differ only in their last segment.
    /// </summary>
    public static string WorkstationModeRoutingCatalogFolder
    {
      get
      {
        return string.Format(
            CultureInfo.InvariantCulture,
            @"{0}\JallaNor.ServiceHost\1.0\WorkstationMode",
            MessagingConfigLocator.RoutingCatalogFoldersPathName);
      }
    }

    public static string ServerModeRoutingCatalogFolder
    {
      get
      {
        return string.Format(
            CultureInfo.InvariantCulture,
            @"{0}\JallaNor.ServiceHost\1.0\ServerMode",
            MessagingConfigLocator.RoutingCatalogFoldersPathName);
      }
    }
    #endregion

    #region Methods

    /// <summary>
    ///   Formats a WorkstationMode instance of the URL for a service.
    /// </summary>
    /// <param name="name">The server name.</param>
    /// <returns>Returns a URI for the local Service Host instance's WorkstationMode instance of the service.</returns>
    public static Uri WorkstationModeLocalMessageBoardUri(string name)
    {
      // The same message board is published under different names per mode:
      // "LocalMessageBoard.rem" in workstation mode and names prefixed with "ServerMode" in server
      // mode.
      return Sage.ServiceHost.Config.FormatWorkstationModeServiceUri(name, @"LocalMessageBoard.rem");
    }

    /// <summary>
    ///   Formats the ServerMode Uri for the LocalMessageBoard service associated with a given server.
    /// </summary>
    /// <param name="name">The server name.</param>
    /// <returns>Returns the URI for the server's LocalMessageBoard service.</returns>
    public static Uri ServerModeLocalMessageBoardUri(string name)
    {
      return Sage.ServiceHost.Config.FormatServerModeServiceUri(name, @"ServerModeLocalMessageBoard.rem");
    }

    /// <summary>
    ///   Formats the ServerMode Uri for the ServerModeNetworkBroadcastMessageBoard service associated with a given server.
    /// </summary>
    /// <param name="name">The server name.</param>
    /// <returns>Returns the URI for the server's NetworkBroadcastMessageBoard service.</returns>
    public static Uri ServerModeNetworkBroadcastMessageBoardUri(string name)
    {
      // This is the name the workstation network broadcast policy connects to on the configured
      // server.
      return Sage.ServiceHost.Config.FormatServerModeServiceUri(name, @"ServerModeNetworkBroadcastMessageBoard.rem");
    }
    #endregion
  }
}
