using System;
using System.ServiceProcess;

using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.ServiceHost.Verification.Internal
{
  /// <summary>
  /// ServiceInstalledCheck
  /// </summary>
  [ExecutionContextCondition(ExecutionContext.GUI | ExecutionContext.Console)]
  internal sealed class ServiceInstalledCheck : SystemCheck
  {
    private const int _serviceReadyTimeoutAsMilliseconds = 30000;


    /// <summary>
    /// Ctor
    /// </summary>
    public ServiceInstalledCheck() : base(Strings.ServiceInstalledCheckTitle)
    {
    }

    /// <summary>
    /// Executes the check implementation
    /// </summary>
    /// <returns>The result of the check</returns>
    protected override ISystemCheckResult DoExecute()
    {
      string svcValue = string.Empty;
      try
      {
        // Reading DisplayName throws InvalidOperationException when no service of this name is
        // installed, which this check treats as not installed.
        using (ServiceController sc = new ServiceController("JallaNor.ServiceHost"))
        {
          svcValue = sc.DisplayName;
        }
      }
      catch ( InvalidOperationException ex)
      {
        this.AddDetailsItem(ex.ToString());
        // we will just  leave svcValue empty so that the check indicates a failure
      }

      // Check the status of the service and report the results
      if (!String.IsNullOrEmpty(svcValue))
      {
        return SystemCheckResult.CreatePassResult(this, Strings.ServiceInstalledCheckPassed);
      }
      else
      {
        // The fixer needs local administrator rights because it registers a Windows service.
        return SystemCheckResult.CreateSoftErrorResult(  this
                                                      , Strings.ServiceInstalledCheckFailed
                                                      , new SystemCheckFailureInfo(new ProblemFixerInfo(typeof(ServiceInstalledFixer)
                                                                                                        , ElevationRequirement.ClientMachineLocalAdministrator
                                                                                                        , AutoFixBehavior.AutoFix)));
      }    
    }
  }


  /// <summary>
  /// ServiceInstalledFixer
  /// </summary>
  internal sealed class ServiceInstalledFixer: ProblemFixer
  {
    /// <summary>
    /// Executes the fixer implementation
    /// </summary>
    /// <returns>The result of the state of the system after having executed the fixer</returns>
    protected override IProblemFixerResult DoExecute()
    {
      IProblemFixerResult fixResult = new ProblemFixerResult(ProblemFixerStatus.Fail);
      System.Diagnostics.Process sProcess = new System.Diagnostics.Process();
      // Runs the host executable from the common files folder with /install so it registers itself
      // as a service.
      sProcess.StartInfo.FileName = System.IO.Path.Combine(Sage.LinkedSourceCodeFiles.LS1.ServiceHost.LibraryConstants.LibraryCommonFilesFolder(Sage.Configuration.LibraryManager.SharedLibrariesLocation), 
                                                         "JallaNor.ServiceHost.exe");
      sProcess.StartInfo.Arguments = "/install";
      sProcess.StartInfo.CreateNoWindow = true;
      sProcess.StartInfo.UseShellExecute = false;
      // Redirected streams need UseShellExecute false; standard error is redirected and read
      // asynchronously.
      sProcess.StartInfo.RedirectStandardInput = true;
      sProcess.StartInfo.RedirectStandardOutput = true;
      sProcess.StartInfo.RedirectStandardError = true;

      sProcess.Start();
      sProcess.BeginErrorReadLine();

      // Output is read to the end before waiting so a full pipe cannot block the child before it
      // exits.
      string sStandardOutput = sProcess.StandardOutput.ReadToEnd();

      int _serviceReadyTimeoutAsMilliseconds = 30000;
      // If the process has not exited after 30 seconds, reading ExitCode below throws
      // InvalidOperationException.
      sProcess.WaitForExit(_serviceReadyTimeoutAsMilliseconds);

      int iExitCode = sProcess.ExitCode;
      // Only exit code 0 counts as success; anything else leaves the Fail result.
      if (iExitCode == 0)
      {
        fixResult = new ProblemFixerResult(ProblemFixerStatus.Success);
      }

      return fixResult;
    }

  }
}
