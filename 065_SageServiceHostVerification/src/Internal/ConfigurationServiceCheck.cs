/*
 * Verifies that the workstation-mode configuration service can be reached and asked about the
 * server-mode host, recording each answer as a named detail. The two port constants are logged
 * first. Then a remote object is obtained at a workstation-mode URI, and its registration flag and
 * server host name are read. That host name is passed back to the object for a connection test,
 * whose fields are logged. Reaching the end gives a pass; any exception gives a soft error.
 */
using System;
using System.Globalization;

using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost.Verification.Internal
{
  /// <summary>
  /// ConfigurationServiceCheck
  /// </summary>
  [ExecutionContextCondition(ExecutionContext.GUI | ExecutionContext.Console)]
  internal sealed class ConfigurationServiceCheck : SystemCheck
  {
    /// <summary>
    /// Ctor
    /// </summary>
    public ConfigurationServiceCheck()
      : base(Strings.ConfigurationServiceCheckTitle)
    {
    }


    /// <summary>
    /// Executes the check implementation
    /// </summary>
    /// <returns>The result of the check</returns>
    protected override ISystemCheckResult DoExecute()
    {
      // Every exception is caught the same way, so a failed lookup, a failed remote call, or a
      // null left by the cast below all end as the same soft-error result with no exception detail
      // added.
      try
      {
        this.AddDetailsNamedValueItem("WorkstationModePortNumber", ConfigConstants.WorkstationModePortNumber);
        this.AddDetailsNamedValueItem("ServerModePortNumber", ConfigConstants.ServerModePortNumber);



        Uri workstationUri = Config.FormatWorkstationModeServiceUri("WorkstationModeConfigurationService.rem");


        IServiceHostConfigurationService configService = HostedObjectActivator.GetObject(typeof(IServiceHostConfigurationService), workstationUri) 
                                                        as IServiceHostConfigurationService;
        this.AddDetailsNamedValueItem("IsServerModeHostRegistered", configService.IsServerModeHostRegistered.ToString());
        string serverMode = configService.ServerModeHost;
        this.AddDetailsNamedValueItem("ServerModeHost", serverMode);
        // The host name read above is the one tested, so the results logged below describe the
        // currently configured server-mode host.
        ServerModeHostConnectionTestResult result = configService.TestCandidateServerModeHost(serverMode);
        this.AddDetailsHeaderItem(String.Format(CultureInfo.CurrentCulture, "Results of server testing of '{0}'", serverMode));
        this.AddDetailsNamedValueItem("HostName", result.HostName);
        this.AddDetailsNamedValueItem("PingServiceInstanceId", result.PingServiceInstanceId);
        this.AddDetailsNamedValueItem("ServerConnectionState", result.ServerConnectionState.ToString());
        this.AddDetailsNamedValueItem("ServerNameUsageRecommendation", result.ServerNameUsageRecommendation.ToString());
      }
      catch (Exception)
      {

        return SystemCheckResult.CreateSoftErrorResult(this, Strings.ConfigurationServiceCheckFailed);
      }

      return SystemCheckResult.CreatePassResult(this, Strings.ConfigurationServiceCheckPassed);
    }
  }
}
