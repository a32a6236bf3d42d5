/*
 * Checks that the service host's binaries and its type registry file exist on disk. The overridden
 * property supplies the full paths: fifteen under the install folder taken from the factory and
 * one under a configuration folder in the common application data directory. The execute method
 * checks every path through the inherited check. It returns a soft error with fix text if any file
 * is missing and a pass otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;

using Sage.Environment.Verification;
using Sage.Environment.Verification.ObjectModel;

namespace Sage.ServiceHost.Verification.Internal
{
  /// <summary>
  /// RequiredFilesCheck
  /// </summary>
  [ExecutionContextCondition(ExecutionContext.GUI | ExecutionContext.Console)]
  internal class RequiredFilesCheck : Environment.Verification.ObjectModel.RequiredFilesCheck
  {
    /// <summary>
    /// Initialized once per process when the type is first used, so a later change to the common
    /// application data folder is not seen.
    /// </summary>
    private static string _baseConfigurationPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), Constants.ServiceHostConfigurationPath);


    /// <summary>
    /// Ctor
    /// </summary>
    public RequiredFilesCheck()
    {
    }


    /// <summary>
    /// Executes the check implementation
    /// </summary>
    /// <returns>The result of the check</returns>
    protected override ISystemCheckResult DoExecute()
    {
      bool failedToFindOneOrMoreFiles = false;


      // Reads the overridden property below, so each execution builds a fresh array of paths.
      ReadOnlyCollection<string> filenamesToSearchFor = this.RequiredFileNamesAndPaths;

      foreach( string nextFilename in filenamesToSearchFor)
      {
        // The call comes before || so it runs for every path even after a miss; with the operands
        // swapped, the first missing file would skip all later checks and their details.
        failedToFindOneOrMoreFiles = (!this.CheckForRequiredFile(nextFilename)) || failedToFindOneOrMoreFiles;
      }


      // Assigned in both branches below, so the null start is never returned.
      SystemCheckResult result = null;

      if (failedToFindOneOrMoreFiles)
      {
        // If the file wasn't found, report the error.
        result = SystemCheckResult.CreateSoftErrorResult(this
                                          , Strings.RequiredFilesCheckFailed
                                          , new SystemCheckFailureInfo(Strings.RequiredFilesFix)
                                          , null);
      }
      else
      {
        result = SystemCheckResult.CreatePassResult(this, Strings.RequiredFilesCheckPassed);
      }

      return result;    
    }


    /// <summary>
    /// Gets the name of the required assemblies for the context.
    /// </summary>
    /// <value>The name of the required file.</value>
    protected override ReadOnlyCollection<string> RequiredFileNamesAndPaths
    {
      get
      {
        // Reading ServiceHostInstallLocation runs the factory's static constructor if it has not
        // run yet. Inside this class the bare name RequiredFilesCheck means this type, not the
        // base, which is why the base type is written with its namespace.
        string[] filenamesToSearchFor = (new string[]{ System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.COMAdminFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SensEventsFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SagePInvokeFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SageServiceHostConfigurationFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SageServiceHostHostFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SageServiceHostHostConfigFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SageServiceHostInterfacesFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SageServiceHostProxyFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.SageThreadingFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.tsActivationFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.tsConfigFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.tsDiagnosticsFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.tsReflectionInterfacesFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.tsRemotingFile),
                                                    System.IO.Path.Combine(SystemCheckFactory.ServiceHostInstallLocation, Constants.tsXmlUtilsFile),
                                                    System.IO.Path.Combine(RequiredFilesCheck._baseConfigurationPath, Constants.TypeRegistryFile)});

        // Array.AsReadOnly wraps the array rather than copying it, and since the array is local to
        // this getter no caller can change it.
        return Array.AsReadOnly(filenamesToSearchFor);
      } 
    }
  }
}
