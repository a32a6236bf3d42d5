using System;
using System.Globalization;
using System.Net;
#if !NetCf
using System.ServiceProcess;
#endif
using Sage.Activation;
using Sage.Diagnostics;


using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;


namespace Sage.ServiceHost
{
  /// <summary>
  /// Helper class to expose the configuration values as programmable constants.
  /// </summary>
  public static class Config
  {

    #region Private Fields

    private static string _myTypeName = typeof(Config).FullName;

    #endregion


    #region Public Members

    // Public Shared Methods

    public static Uri FormatWorkstationModeServiceUri(
      string service)
    {
      ArgumentValidator.ValidateNonEmptyString(service, "service", _myTypeName + ".FormatWorkstationModeServiceUri");

      // Don't format the service name with culture info.
      return new Uri(
        String.Format(
          CultureInfo.InvariantCulture,
          "tcp://{0}:{1}/{2}",
          IPAddress.Loopback.ToString(),
          ConfigConstants.WorkstationModePortNumber,
          service),
        UriKind.Absolute);
    }

    public static Uri FormatWorkstationModeServiceUri(
      string host,
      string service)
    {
      ArgumentValidator.ValidateNonEmptyString(host, "host", _myTypeName + ".FormatWorkstationModeServiceUri");
      ArgumentValidator.ValidateNonEmptyString(service, "service", _myTypeName + ".FormatWorkstationModeServiceUri");

      return new Uri(
        String.Format(
          CultureInfo.InvariantCulture,
          "tcp://{0}:{1}/{2}",
          host,
          ConfigConstants.WorkstationModePortNumber,
          service),
        UriKind.Absolute );
    }

    public static Uri FormatServerModeServiceUri(
      string host,
      string service)
    {
      ArgumentValidator.ValidateNonEmptyString(host, "host", _myTypeName + ".FormatServerModeServiceUri");
      ArgumentValidator.ValidateNonEmptyString(service, "service", _myTypeName + ".FormatServerModeServiceUri");

      // Don't format the service name with culture info.
      return new Uri(
        String.Format(
          CultureInfo.InvariantCulture,
          "tcp://{0}:{1}/{2}",
          host,
          ConfigConstants.ServerModePortNumber,
          service),
        UriKind.Absolute );
    }

    #endregion

  }
}
