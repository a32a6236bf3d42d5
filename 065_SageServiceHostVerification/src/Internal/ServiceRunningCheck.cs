using System;
using System.ServiceProcess;

using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;
using Sage.Threading;

namespace Sage.ServiceHost.Verification.Internal
{
  /// <summary>
  /// ServiceRunningCheck
  /// </summary>
  [ExecutionContextCondition(ExecutionContext.GUI | ExecutionContext.Console, true)] // include 'NonInteractiveOnly' since we don't want to automatically restart every time the check is run
  internal sealed class ServiceRunningCheck : SystemCheck
  {
    private const int _serviceReadyTimeoutAsMilliseconds = 30000;


    /// <summary>
    /// Ctor
    /// </summary>
    public ServiceRunningCheck() : base(Strings.ServiceRunningCheckTitle)
    {
    }


    /// <summary>
    /// Executes the check implementation
    /// </summary>
    /// <returns>The result of the check</returns>
    protected override ISystemCheckResult DoExecute()
    {
      bool bReady = false;

      try
      {
        using (ServiceController sc = new ServiceController("JallaNor.ServiceHost"))
        {
          // Running is not enough; the host must also signal its ready event, waited on for up to
          // 30 seconds.
          if (sc.Status == ServiceControllerStatus.Running)
          {
            InterProcessEvent serviceCheckerMutex = new InterProcessEvent();
            bReady = serviceCheckerMutex.Wait(ServiceConstants.ServiceHostReadyMutexName, _serviceReadyTimeoutAsMilliseconds);

            if (bReady)
            {
              return SystemCheckResult.CreatePassResult(this, Strings.ServiceRunningCheckPassed);
            }
          }
        }
      }
      catch ( InvalidOperationException ex)
      {
        // A missing service ends here and falls through to the soft error, so the fixer tries to
        // start it.
        this.AddDetailsItem(ex.ToString());
      }

      // Check the status of the service and report the results
      return SystemCheckResult.CreateSoftErrorResult(  this
                                                    , Strings.ServiceRunningCheckFailed
                                                    , new SystemCheckFailureInfo(new ProblemFixerInfo(typeof(ServiceRunningFixer)
                                                                                                    , ElevationRequirement.ClientMachineLocalAdministrator
                                                                                                    , AutoFixBehavior.AutoFix)));
    }
  }


  /// <summary>
  /// ServiceRunningFixer
  /// </summary>
  internal sealed class ServiceRunningFixer : ProblemFixer
  {
    private const int _serviceReadyTimeoutAsMilliseconds = 30000;


    /// <summary>
    /// Executes the fixer implementation
    /// </summary>
    /// <returns>The result of the state of the system after having executed the fixer</returns>
    protected override IProblemFixerResult DoExecute()
    {
      IProblemFixerResult fixResult = new ProblemFixerResult(ProblemFixerStatus.Fail);

      // Start the service
      StartService();

      bool bServiceRunning = false;
      InterProcessEvent serviceCheckerMutex = new InterProcessEvent();
      // Success requires the ready event within 30 seconds, not only the Running state, matching
      // what the check needs.
      bServiceRunning = serviceCheckerMutex.Wait(ServiceConstants.ServiceHostReadyMutexName, _serviceReadyTimeoutAsMilliseconds);
      if (bServiceRunning)
      {
        fixResult = new ProblemFixerResult(ProblemFixerStatus.Success);
      }

      return fixResult;
    }


    /// <summary>
    /// Attempts to start the service
    /// </summary>
    private static void StartService()
    {
      using (ServiceController sc = new ServiceController("JallaNor.ServiceHost"))
      {
        // Nothing is done if the service is already running.
        if (ServiceControllerStatus.Running != sc.Status)
        {
          bool serviceControllerStatusChanged = false;
          switch (sc.Status)
          {
            // the service could only go to running if it were in one of these states
            case ServiceControllerStatus.StartPending:
            case ServiceControllerStatus.ContinuePending:
              {
                // 100000000 ticks is 10 seconds; WaitForStatus throws
                // System.ServiceProcess.TimeoutException if the state is not reached in time.
                sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(100000000));
                // do not call Continue() or Start() since the service controller is already attempting to make progress.
                break;
              }
            case ServiceControllerStatus.PausePending:
              {
                sc.WaitForStatus(ServiceControllerStatus.Paused, new TimeSpan(100000000));
                // Continue is only valid once the service has reached Paused, so the pending pause
                // is waited out first.
                sc.Continue();
                serviceControllerStatusChanged = true;
                break;
              }
            case ServiceControllerStatus.StopPending:
              {
                sc.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(100000000));
                // Start is only valid from Stopped, so the pending stop is waited out first.
                sc.Start();
                serviceControllerStatusChanged = true;
                break;
              }
            case ServiceControllerStatus.Paused:
              {
                sc.Continue();
                serviceControllerStatusChanged = true;
                break;
              }
            case ServiceControllerStatus.Stopped:
              {
                sc.Start();
                serviceControllerStatusChanged = true;
                break;
              }
            default:
              {
                // No other state can lead to Running, so the ready wait in DoExecute decides the
                // result.
                break;
              }
          }

          if (serviceControllerStatusChanged)
          {
            // Waits up to 10 seconds again after a Start or Continue request before DoExecute
            // waits for readiness.
            sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(100000000));
          }
        }
      }
    }
  }
}
