/*
 * Installer that AssemblyInstaller picks up from this executable through the RunInstaller
 * attribute; its constructor adds a LocalSystem service process installer and an automatic-start
 * service installer. Install, Commit and Uninstall each log begin and end lines into the install
 * context and drop the child installers when the command is Config or Unconfig. Each then hands
 * the work to IsolatedAppDomainInstallMethodHelper with HostInstallerImpl, a step name and the
 * matching base method. Errors are logged and rethrown, so the log that Host.Configure copies to
 * the event log records them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Globalization;
using System.Reflection;
using System.ServiceProcess;
using Sage.LinkedSourceCodeFiles;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost
{
  [RunInstaller(true)]
  public sealed class HostInstaller : Installer
  {
    public HostInstaller()
    {
      InitializeComponent();
    }

    public override void Install(IDictionary stateSaver)
    {
      Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "({0}): Begin {1}.Install() (CodeBase={2})", DateTime.Now.ToString("yyyy-MM-dd@HH.mm.ss", CultureInfo.InvariantCulture), _myTypeName, Assembly.GetExecutingAssembly().CodeBase));
      try
      {
        AdjustInstallersForConfig();
        // Install fills only the first of the two HostInstallerImpl method-name arguments, while
        // Commit and Uninstall fill only the second.
        IsolatedAppDomainInstallMethodHelper.ExecuteInstallerMethod(Context, stateSaver, typeof(HostInstallerImpl), "BeforeInstall", null, base.Install);
      }
      catch (Exception exception)
      {
        Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "An exception occurred during installation:\n\n{0}", exception.ToString()));
        // Rethrowing lets the failure reach AssemblyInstaller and then Host.Configure, which
        // leaves its exit code at 1.
        throw;
      }
      finally
      {
        Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "({0}): End {1}.Install() (CodeBase={2})", DateTime.Now.ToString("yyyy-MM-dd@HH.mm.ss", CultureInfo.InvariantCulture), _myTypeName, Assembly.GetExecutingAssembly().CodeBase));
      }
    }

    public override void Commit(IDictionary savedState)
    {
      Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "({0}): Begin {1}.Commit() (CodeBase={2})", DateTime.Now.ToString("yyyy-MM-dd@HH.mm.ss", CultureInfo.InvariantCulture), _myTypeName, Assembly.GetExecutingAssembly().CodeBase));
      try
      {
        // Each entry point runs the check again; clearing an already empty collection changes
        // nothing, so the repeat is harmless.
        AdjustInstallersForConfig();
        IsolatedAppDomainInstallMethodHelper.ExecuteInstallerMethod(Context, savedState, typeof(HostInstallerImpl), null, "AfterCommit", base.Commit);
      }
      catch (Exception exception)
      {
        Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "An exception occurred during installation:\n\n{0}", exception.ToString()));
        throw;
      }
      finally
      {
        Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "({0}): End {1}.Commit() (CodeBase={2})", DateTime.Now.ToString("yyyy-MM-dd@HH.mm.ss", CultureInfo.InvariantCulture), _myTypeName, Assembly.GetExecutingAssembly().CodeBase));
      }
    }

    public override void Uninstall(IDictionary savedState)
    {
      Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "({0}): Begin {1}.Uninstall() (CodeBase={2})", DateTime.Now.ToString("yyyy-MM-dd@HH.mm.ss", CultureInfo.InvariantCulture), _myTypeName, Assembly.GetExecutingAssembly().CodeBase));
      try
      {
        AdjustInstallersForConfig();
        IsolatedAppDomainInstallMethodHelper.ExecuteInstallerMethod(Context, savedState, typeof(HostInstallerImpl), null, "AfterUninstall", base.Uninstall);
      }
      catch (Exception exception)
      {
        Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "An exception occurred during installation:\n\n{0}", exception.ToString()));
        throw;
      }
      finally
      {
        Context.LogMessage(String.Format(CultureInfo.InvariantCulture, "({0}): End {1}.Uninstall() (CodeBase={2})", DateTime.Now.ToString("yyyy-MM-dd@HH.mm.ss", CultureInfo.InvariantCulture), _myTypeName, Assembly.GetExecutingAssembly().CodeBase));
      }
    }

    /// <summary>
    /// The parameter comes from the configcommand switch built by Host.BuildConfigArgs; when it is
    /// absent, the installers stay unchanged.
    /// </summary>
    private void AdjustInstallersForConfig()
    {
      // Look for a config command
      if (Context.Parameters.ContainsKey("jallanor.servicehost.configcommand"))
      {
        // If configuring the host, remove all service installers
        ConfigCommand configCommand = (ConfigCommand)Enum.Parse(typeof(ConfigCommand), Context.Parameters["jallanor.servicehost.configcommand"]);
        if ((configCommand == ConfigCommand.Config) || (configCommand == ConfigCommand.Unconfig))
        {
          // With no child installers left, Config and Unconfig register or remove no Windows
          // service, while Install and Uninstall keep both installers.
          Installers.Clear();
        }
      }
    }

    private void InitializeComponent()
    {
      // Create service process installer
      _serviceProcessInstaller = new ServiceProcessInstaller();
      _serviceProcessInstaller.Account = ServiceAccount.LocalSystem;
      _serviceProcessInstaller.Password = null;
      _serviceProcessInstaller.Username = null;

      // Create service installer
      _serviceInstaller = new ServiceInstaller();
      _serviceInstaller.DisplayName = ServiceConstants.ServiceDisplayName;
      _serviceInstaller.ServiceName = "JallaNor.ServiceHost";
      _serviceInstaller.ServicesDependedOn = new string[] { "lanmanserver", "lanmanworkstation", "eventlog", "spooler" };
      _serviceInstaller.StartType = ServiceStartMode.Automatic;

      // Done
      Installers.AddRange(new Installer[] { _serviceProcessInstaller, _serviceInstaller });
    }

    private ServiceInstaller _serviceInstaller;
    private ServiceProcessInstaller _serviceProcessInstaller;

    /// <summary>
    /// Computed once and reused in every begin and end log line.
    /// </summary>
    private static string _myTypeName = typeof(HostInstaller).FullName;
  }
}
