/*
 * Checks that four Windows services the host relies on are running, logging each one's status as a
 * detail and failing softly if any is not running or cannot be queried.
 */
using System;
using System.Globalization;
using System.ServiceProcess;

using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.ServiceHost.Verification.Internal
{
  /// <summary>
  /// DependentServicesCheck
  /// </summary>
  [ExecutionContextCondition(ExecutionContext.GUI | ExecutionContext.Console)]
  internal sealed class DependentServicesCheck : SystemCheck
  {
    private const int _serviceReadyTimeoutAsMilliseconds = 30000;


    /// <summary>
    /// Ctor
    /// </summary>
    public DependentServicesCheck() : base(Strings.DependentServicesCheckTitle)
    {
    }


    /// <summary>
    /// Executes the check implementation
    /// </summary>
    /// <returns>The result of the check</returns>
    protected override ISystemCheckResult DoExecute()
    {
      string[] requiredServices = { "lanmanserver", "lanmanworkstation", "eventlog", "spooler" };
      bool everythingIsAllRight = true;
      string stoppedServices = "";

      // Each service has its own try, so a service that cannot be opened or queried is logged and
      // the loop moves on to the next one.
      foreach (string service in requiredServices)
      {
        try
        {
          using (ServiceController sc = new ServiceController(service))
          {
            this.AddDetailsNamedValueItem(service, sc.Status.ToString());

            if ( sc.Status != ServiceControllerStatus.Running)
            {
              everythingIsAllRight = false;
              // Builds a list such as "{eventlog}, {spooler}, ". Services that threw in the catch
              // below are not added here, so a failure can come with a list that leaves them out.
              stoppedServices += '{' + service + "}, ";
            }
          }
        }
        catch ( InvalidOperationException ex )
        {
          everythingIsAllRight = false;
          
          this.AddDetailsItem(String.Format(CultureInfo.CurrentUICulture, Strings.ErrorQueryingServiceFormat, service));
          this.AddDetailsItem(ex.ToString());
        }
      }

      if ( stoppedServices != String.Empty )
      {
        // Drops the trailing ", ", so "{eventlog}, {spooler}, " becomes "{eventlog}, {spooler}".
        // The guard matters, since Substring with a length of -2 on an empty string would throw.
        stoppedServices = stoppedServices.Substring(0, stoppedServices.Length - 2);
      }

      // Check the status of the service and report the results
      if (everythingIsAllRight)
      {
        return SystemCheckResult.CreatePassResult(this, Strings.DependentServicesCheckPassed);
      }
      else
      {
        string description = Strings.DependentServicesCheckFailedDescription + stoppedServices;
        return SystemCheckResult.CreateSoftErrorResult(this, Strings.DependentServicesCheckFailed, new SystemCheckFailureInfo(description), null);
      }
    }
  }
}
