using System;
using System.Globalization;
using System.IO;
#if !NetCf
using System.Configuration;
#endif
using Sage.Configuration;
using Sage.Diagnostics;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;


namespace Sage.ServiceHost
{
	/// <summary>
  /// Helper class to expose the internal configuration values as programmable constants.
	/// </summary>
	internal static class InternalConfig
	{

		#region Private Fields
		private static string _myTypeName = typeof(InternalConfig).FullName;
		#endregion

    #region Public Properties

    public static string WorkstationModeAppDataFolder
    {
      get
      {
        return Path.Combine(
          LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation),
          "Workstation Mode");
      }
    }

    public static string ServerModeAppDataFolder
    {
      get
      {
        return Path.Combine(
          LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation),
          "Server Mode");
      }
    }

    public static string ConfigurationAppDataFolder
    {
      get
      {
        return Path.Combine(
          LibraryConstants.LibraryApplicationDataFolder(LibraryManager.SharedConfigLocation),
          "Configuration");
      }
    }

    public static string ServiceHostServicesSubKey
    {
      get
      {
        return String.Format(
          CultureInfo.InvariantCulture,
          @"SYSTEM\CurrentControlSet\Services\{0}",
          "JallaNor.ServiceHost");
      }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Returns the URI for this machine's ServerModeHandshakeService.
    /// </summary>
    /// <param name="host">The hostname of the machine you want the URI for.</param>
    /// <returns></returns>
    public static Uri ServerModeHandshakeServiceUri(string host)
    {
      ArgumentValidator.ValidateNonEmptyString(host, "host", _myTypeName + ".ServerModeHandshakeServiceUri");

      return Config.FormatServerModeServiceUri(host, "ServerModeHandshakeService.rem");
    }

    /// <summary>
    /// Returns the URI for this machine's ServerModePingService.
    /// </summary>
    /// <param name="host">The hostname of the machine you want the URI for.</param>
    /// <returns></returns>
    public static Uri ServerModePingServiceUri(string host)
    {
      ArgumentValidator.ValidateNonEmptyString(host, "host", _myTypeName + ".ServerModePingServiceUri");

      return Config.FormatServerModeServiceUri(host, "ServerModePingService.rem");
    }

    #endregion

  }
}
