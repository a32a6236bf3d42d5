/*
 * Runs one executable either as a Windows service or as a command-line tool that configures,
 * installs, uninstalls, starts, stops or console-runs that same service. Main reads the switch
 * once through ConfigCommand. A non-administrator run relaunches itself elevated and passes back
 * the child's exit code, an administrator run goes to Configure, and a run with no switch enters
 * ServiceBase.Run. Install and config paths build installer switches from the file found by
 * ConfigFile, run this assembly's installers through AssemblyInstaller, and then record or remove
 * that file's path in the registry. All service control callbacks go to one Controller guarded by
 * a single lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Sage.Diagnostics;
using Sage.LinkedSourceCodeFiles;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost
{
  /// <summary>
  /// Service instance whose start work runs on a thread-pool thread and whose pause, continue, stop
  /// and shutdown requests are forwarded to a lazily created Controller.
  /// </summary>
  internal sealed class Host : ServiceBase
  {
    private Container components = null;
    private Controller _controller = null;
    /// <summary>
    /// Guards _controller so control requests cannot touch it while OnStartThreadProc is creating
    /// or starting it; every access to _controller in this class happens inside this lock.
    /// </summary>
    private readonly object _syncRoot = new object();
    /// <summary>
    /// Static because Main, Configure and ConfigFile use it before or outside any Host instance.
    /// </summary>
    private static IEventLogger _eventLogger = new EventLogger();

    /// <summary>
    /// Cache for the ConfigCommand property; it is null until the first read, and after that the
    /// command line is not scanned again.
    /// </summary>
    private static Nullable<ConfigCommand> _configOptions;
    /// <summary>
    /// Cache for ConfigFile; it stays empty when no source yields a path, so each later read
    /// searches again.
    /// </summary>
    private static string _configFile;
    private const int _waitForServiceStatusTimeoutAsTicks = 100000000;

    /// <summary>
    /// The main entry point for the process
    /// </summary>
    static void Main()
    {
      try
      {
        // Any recognised switch makes this a tool run rather than a service run.
        if (ConfigCommand != ConfigCommand.None)
        {
          // Installing, writing to HKEY_LOCAL_MACHINE and controlling services need administrator
          // rights, so a non-elevated run hands the whole job to an elevated copy of itself.
          if (!IsAdmin)
          {
            // The child gets the same arguments, so it picks the same ConfigCommand and then
            // passes IsAdmin; waiting for it lets its exit code become this process's exit code.
            Process process = LaunchAsAdmin(Environment.GetCommandLineArgs());
            process.WaitForExit();
            Environment.ExitCode = process.ExitCode;
            return;
          }

          int exitCode;
          Configure(ConfigCommand, out exitCode);
          Environment.ExitCode = exitCode;
          return;
        }

        ServiceBase[] servicesToRun = new ServiceBase[] { new Host() };
        // Blocks until the service control manager ends the service.
        ServiceBase.Run(servicesToRun);
      }
      catch(Exception exception)
      {
        // Failures are reported only to the event log, and the exit code is left unchanged.
        WriteEventLogEntry(exception.ToString(), MessageType.Error);
      }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public Host()
    {
      // Required for Windows.Forms Class Composition Designer support
      InitializeComponent();

      // With AutoLog off, the base class writes no start and stop entries of its own; messages go
      // through WriteEventLogEntry instead.
      AutoLog = false;
      CanHandlePowerEvent = false;
      // These flags decide which control requests the service control manager sends; each accepted
      // request maps to an override below that forwards it to the controller.
      CanPauseAndContinue = true;
      CanShutdown = true;
      CanStop = true;
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ServiceName = "JallaNor.ServiceHost";
    }

    protected override void OnStart(string[] args)
    {
      // Handing the start work to the thread pool lets OnStart return to the service control
      // manager at once, even though configuration and controller start may take longer.
      ThreadPool.QueueUserWorkItem(OnStartThreadProc, args);
    }

    protected override void OnPause()
    {
      // A request that takes the lock before OnStartThreadProc has created the controller finds it
      // null and is dropped.
      lock (_syncRoot)
      {
        if (_controller != null)
        {
          _controller.DoPause();
        }
      }
    }

    protected override void OnContinue()
    {
      lock (_syncRoot)
      {
        if (_controller != null)
        {
          _controller.DoContinue();
        }
      }
    }

    protected override void OnStop()
    {
      lock (_syncRoot)
      {
        if (_controller != null)
        {
          _controller.DoStop();
        }
      }
    }

    protected override void OnShutdown()
    {
      lock (_syncRoot)
      {
        if (_controller != null)
        {
          _controller.DoShutdown();
        }
      }
    }

    /// <summary>
    /// Runs on the thread-pool thread queued by OnStart; args is the service start argument array,
    /// or null when console mode calls OnStart.
    /// </summary>
    private void OnStartThreadProc(object args)
    {
      // Ensure that the current directory is the base directory of the application domain.
      // This allows all relative paths (for example, the configuration file) to work.
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

      // If the host is not configured, then configure it
      if (!TypeRegistry.IsConfigured)
      {
        int exitCode;
        // On an unconfigured machine, the first start runs the same path as the /config switch;
        // the exit code is ignored, and any failure is only logged by Configure.
        Configure(ConfigCommand.Config, out exitCode);
      }

      lock (_syncRoot)
      {
        // Create the controller
        if (_controller == null)
        {
          // The controller is created once per Host and then reused, so a later start on the same
          // instance calls DoStart again on the existing object.
          _controller = new Controller();
        }

        // Start the controller
        _controller.DoStart((string[])args);
      }
    }

    /// <summary>
    /// Performs one ConfigCommand and reports 0 for success or 1 for failure; None matches no case
    /// and so yields 1. No exception escapes: the inner handlers set 1, and the outer handler logs
    /// the exception and keeps the initial 1.
    /// </summary>
    private static void Configure(ConfigCommand configOptions, out int exitCode)
    {
      // Failure is the default, so an exception thrown before any success assignment leaves 1.
      exitCode = 1;

      try
      {
        switch (configOptions)
        {
          case ConfigCommand.Config:
          case ConfigCommand.Install:
            {
              // BuildConfigArgs ends the list with the configcommand switch, which HostInstaller
              // reads so that Config drops the service installers while Install keeps them.
              List<string> installerArgs = BuildConfigArgs(configOptions);

              // The installer writes its log to this temporary file; the finally block copies the
              // file to the event log and deletes it even when installation throws.
              string logfile = Path.GetTempFileName();
              installerArgs.Add(String.Format("/LogFile={0}", logfile));

              try
              {
                // The argument array is wrapped in an object array because it is the delegate's
                // single parameter.
                IsolatedAppDomainHelper.InvokeDelegate(new RemoteInstallDelegate(InstallService), new object[] { installerArgs.ToArray() });
                exitCode = 0;
              }
              finally
              {
                WriteEventLogEntry(File.ReadAllText(logfile, Encoding.UTF8), MessageType.Information);
                File.Delete(logfile);
              }

              // Reached only after a successful install. Storing the config file path lets a later
              // service start, which has no /configFile switch, find the file through ConfigFile's
              // registry lookup. If the installer threw, the outer catch logs the exception and
              // this step is skipped.
              using (RegistryKey subKey = Registry.LocalMachine.CreateSubKey(LibraryConstants.LibraryRegistryKeyName))
              {
                subKey.SetValue("ConfigFile", ConfigFile);
              }
            }
            break;
          case ConfigCommand.Unconfig:
          case ConfigCommand.Uninstall:
            {
              // Builds the same arguments as the install branch, but passes the uninstall
              // delegate.
              List<string> installerArgs = BuildConfigArgs(configOptions);

              string logfile = Path.GetTempFileName();
              installerArgs.Add(String.Format("/LogFile={0}", logfile));

              try
              {
                IsolatedAppDomainHelper.InvokeDelegate(new RemoteInstallDelegate(UninstallService), new object[] { installerArgs.ToArray() });
                exitCode = 0;
              }
              finally
              {
                WriteEventLogEntry(File.ReadAllText(logfile, Encoding.UTF8), MessageType.Information);
                File.Delete(logfile);
              }

              // Deleting the key tree also removes the stored ConfigFile value, so a later run
              // must find the file from the command line or the application data folder.
              Registry.LocalMachine.DeleteSubKeyTree(LibraryConstants.LibraryRegistryKeyName);
            }
            break;
          case ConfigCommand.Start:
            try
            {
              // Exceptions here include a service that fails to reach the expected state within
              // StartService's 10-second waits.
              StartService();
              exitCode = 0;
            }
            catch (Exception)
            {
              exitCode = 1;
            }

            break;
          case ConfigCommand.Stop:
            try
            {
              StopService();
              exitCode = 0;
            }
            catch (Exception)
            {
              exitCode = 1;
            }

            break;
          case ConfigCommand.Console:
            try
            {
              // Console mode runs the service in-process. OnStart only queues the start work, so
              // the loop below begins while the controller may still be starting.
              using (Host service = new Host())
              {
                System.Console.WriteLine("Press 'q' to quit");
                service.OnStart(null);
                // Console.Read returns one character at a time, so input is consumed until a 'q'
                // arrives.
                while (System.Console.Read() != 'q')
                {
                }
                // OnStop takes the same lock, so if the start work holds it, OnStop waits until
                // that start finishes.
                service.OnStop();
                exitCode = 0;
              }
            }
            catch (Exception)
            {
              exitCode = 1;
            }

            break;
        }
      }
      catch (Exception exception)
      {
        WriteEventLogEntry(exception.ToString(), MessageType.Error);
      }
    }

    /// <summary>
    /// Builds the installer switches from the configuration file. For example, Install ends the
    /// list with "/jallanor.servicehost.configcommand=Install ", which HostInstaller reads back as
    /// the parameter "jallanor.servicehost.configcommand".
    /// </summary>
    private static List<string> BuildConfigArgs(ConfigCommand configOptions)
    {
      List<string> installerArgs = new List<string>();

      ConfigReader configReader = new ConfigReader(ConfigFile);
      // The install plug-in switch is always added, while the type registry switch below is added
      // only when at least one fragment exists.
      installerArgs.Add(String.Format("/jallanor.servicehost.installplugin=\"{0}\" ", configReader.InstallPluginXmlFragment));

      ReadOnlyCollection<string> typeRegistryXmlFragments = configReader.TypeRegistryXmlFragments;
      if (typeRegistryXmlFragments.Count > 0)
      {
        StringBuilder typeRegistryXmlFragmentsBuilder = new StringBuilder();
        typeRegistryXmlFragmentsBuilder.Append("/jallanor.servicehost.typeregistry=\"");
        // Fragments are joined with no separator inside one quoted value; for two fragments A and
        // B the switch is /jallanor.servicehost.typeregistry="AB".
        foreach (string typeRegistryXmlFragment in typeRegistryXmlFragments)
        {
          typeRegistryXmlFragmentsBuilder.Append(typeRegistryXmlFragment);
        }
        typeRegistryXmlFragmentsBuilder.Append("\"");
        installerArgs.Add(typeRegistryXmlFragmentsBuilder.ToString());
      }

      // The enum is formatted by name, so Config gives "/jallanor.servicehost.configcommand=Config
      // ", which HostInstaller parses back with Enum.Parse.
      installerArgs.Add(String.Format("/jallanor.servicehost.configcommand={0} ", configOptions));

      return installerArgs;
    }

    private static void InstallService(string[] args)
    {
      // AssemblyInstaller loads this executable and runs the installer classes in it that are
      // marked RunInstaller(true), such as HostInstaller; args becomes their context parameters.
      AssemblyInstaller installer = new AssemblyInstaller(Assembly.GetExecutingAssembly().Location, args);
      // A new context is built from args, so the install log goes to the /LogFile path that
      // Configure added.
      installer.UseNewContext = true;
      Hashtable savedState = new Hashtable();
      // Install and Commit share one state dictionary, so whatever Install saves is what Commit
      // receives.
      installer.Install(savedState);
      installer.Commit(savedState);
    }

    private static void UninstallService(string[] args)
    {
      AssemblyInstaller installer = new AssemblyInstaller(Assembly.GetExecutingAssembly().Location, args);
      installer.UseNewContext = true;
      // No state is kept between runs, so uninstall is given null.
      installer.Uninstall(null);
    }

    /// <summary>
    /// Resolves the switch once and caches it. When several switches appear, the first in the order
    /// install, config, unconfig, uninstall, start, stop, console wins, so "/stop /install" yields
    /// Install. No switch gives None.
    /// </summary>
    internal static ConfigCommand ConfigCommand
    {
      get
      {
        if (!_configOptions.HasValue)
        {
          _configOptions = ConfigCommand.None;
          if (Install)
          {
            _configOptions = ConfigCommand.Install;
          }
          else if (Config)
          {
            _configOptions = ConfigCommand.Config;
          }
          else if (Unconfig)
          {
            _configOptions = ConfigCommand.Unconfig;
          }
          else if (Uninstall)
          {
            _configOptions = ConfigCommand.Uninstall;
          }
          else if (Start)
          {
            _configOptions = ConfigCommand.Start;
          }
          else if (Stop)
          {
            _configOptions = ConfigCommand.Stop;
          }
          else if (Console)
          {
            _configOptions = ConfigCommand.Console;
          }
        }

        return _configOptions.Value;
      }
    }

    private static bool Install
    {
      get
      {
        // Each switch must match a whole argument, ignoring case: "/INSTALL" counts, but
        // "/install:x" or "-install" does not.
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/install", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    private static bool Config
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/config", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    private static bool Unconfig
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/unconfig", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    private static bool Uninstall
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/uninstall", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    private static bool Start
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/start", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    private static bool Stop
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/stop", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    private static bool Console
    {
      get
      {
        return (Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.Equals("/console", StringComparison.InvariantCultureIgnoreCase)) != -1);
      }
    }

    /// <summary>
    /// Looks for the config file in three places, in order: a /configFile: argument, the value
    /// stored in the registry by an earlier install or config, and the single .xml file in the
    /// application data folder. A found path is cached; if none is found, an empty or null value is
    /// returned.
    /// </summary>
    internal static string ConfigFile
    {
      get
      {
        if (String.IsNullOrEmpty(_configFile))
        {
          // Attempt to get config file from command line
          int index = Array.FindIndex(Environment.GetCommandLineArgs(), argument => argument.StartsWith("/configFile:", StringComparison.InvariantCultureIgnoreCase));
          if (index != -1)
          {
            string fullArgument = Environment.GetCommandLineArgs()[index];
            // Takes everything after the first colon and strips quotes from both ends, so
            // /configFile:"C:\cfg\host.xml" gives C:\cfg\host.xml. The first colon is the one in
            // the switch itself, so a drive colon in the value is kept.
            _configFile = fullArgument.Substring(fullArgument.IndexOf(':') + 1).Trim(new char[] { '\"' });
          }
          // Attempt to get config file from registry
          else
          {
            using (RegistryKey subKey = Registry.LocalMachine.OpenSubKey(LibraryConstants.LibraryRegistryKeyName))
            {
              if (subKey != null)
              {
                _configFile = subKey.GetValue("ConfigFile").ToString();
              }
            }

            // Attempt to get config file from application data folder if there is exactly one
            if (String.IsNullOrEmpty(_configFile))
            {
              string[] files = Directory.GetFiles(InternalConfig.ConfigurationAppDataFolder, "*.xml");
              // Exactly one candidate is required; zero files and two or more files both log the
              // same error and leave the path unset.
              if (files.GetLength(0) != 1)
              {
                WriteEventLogEntry(string.Format("No configuration files found at '{0}'", InternalConfig.ConfigurationAppDataFolder), MessageType.Error);
              }
              else
              {
                _configFile = files[0];
              }
            }
          }
        }

        return _configFile;
      }
    }

    internal static void WriteEventLogEntry(string message, MessageType messageType)
    {
      // Every entry is written under the source name "ServiceHost".
      _eventLogger.WriteMessage("ServiceHost", message, messageType);
    }

    /// <summary>
    /// Brings the installed service to Running from whatever state it is in, waiting up to 10
    /// seconds at each wait. A wait that times out throws, and Configure turns that into exit code
    /// 1.
    /// </summary>
    private static void StartService()
    {
      // Create the specified service controller
      using (ServiceController controller = new ServiceController("JallaNor.ServiceHost"))
      {
        // Start the service if not already in the running state
        if (ServiceControllerStatus.Running != controller.Status)
        {
          bool serviceChangedState = false;
          switch (controller.Status)
          {
            // A start or continue already under way needs no new command, so the code only waits
            // and serviceChangedState stays false.
            case ServiceControllerStatus.StartPending:
            case ServiceControllerStatus.ContinuePending:
              controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
              break;
            // A pause in progress must reach Paused before Continue is sent; likewise, a stop in
            // progress must reach Stopped before Start is sent.
            case ServiceControllerStatus.PausePending:
              controller.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(10));
              controller.Continue();
              serviceChangedState = true;
              break;
            case ServiceControllerStatus.StopPending:
              controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
              controller.Start();
              serviceChangedState = true;
              break;
            case ServiceControllerStatus.Paused:
              controller.Continue();
              serviceChangedState = true;
              break;
            case ServiceControllerStatus.Stopped:
              controller.Start();
              serviceChangedState = true;
              break;
          }
          if (serviceChangedState)
          {
            // One final wait covers every branch that sent a command.
            controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
          }
        }
      }
    }

    /// <summary>
    /// Mirror of StartService that drives the service to Stopped instead of Running.
    /// </summary>
    private static void StopService()
    {
      // Create the specified service controller
      using (ServiceController controller = new ServiceController("JallaNor.ServiceHost"))
      {
        // Stop the service if not already in the stopped state
        if (ServiceControllerStatus.Stopped != controller.Status)
        {
          bool serviceChangedState = false;
          switch (controller.Status)
          {
            // A start or continue in progress is allowed to reach Running before Stop is sent.
            case ServiceControllerStatus.StartPending:
            case ServiceControllerStatus.ContinuePending:
              controller.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(10));
              controller.Stop();
              serviceChangedState = true;
              break;
            case ServiceControllerStatus.PausePending:
              controller.WaitForStatus(ServiceControllerStatus.Paused, TimeSpan.FromSeconds(10));
              controller.Stop();
              serviceChangedState = true;
              break;
            // A stop already in progress is only awaited; no command is sent.
            case ServiceControllerStatus.StopPending:
              controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
              break;
            case ServiceControllerStatus.Paused:
              controller.Stop();
              serviceChangedState = true;
              break;
            case ServiceControllerStatus.Running:
              controller.Stop();
              serviceChangedState = true;
              break;
            case ServiceControllerStatus.Stopped:
              break;
          }
          if (serviceChangedState)
          {
            controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10));
          }
        }
      }
    }

    private static bool IsAdmin
    {
      get
      {
        WindowsIdentity identity = WindowsIdentity.GetCurrent();
        WindowsPrincipal principal = new WindowsPrincipal(identity);
        // True only when the current token is in the Administrators role; under UAC, an
        // administrator's non-elevated token is not, so such a run is relaunched.
        return principal.IsInRole(WindowsBuiltInRole.Administrator);
      }
    }

    /// <summary>
    /// Starts a new copy of this executable through the shell with the "runas" verb, which asks for
    /// elevation, and returns the process so the caller can wait on it.
    /// </summary>
    private static Process LaunchAsAdmin(string[] arguments)
    {
      // Build command-line to be used to elevate into administrator mode
      StringBuilder arg = new StringBuilder();
      // Arguments are rejoined with single spaces, and an argument containing spaces is quoted so
      // it reaches the child whole. The first element is the program path, which no switch
      // matches.
      foreach (string argument in arguments)
      {
        if (argument.IndexOfAny(new char[] { ' ', '\t' }) != -1)
        {
          // Trailing backslashes are doubled so they are not read as escaping the closing quote:
          // C:\My Dir\ becomes "C:\My Dir\\".
          arg.AppendFormat("\"{0}\" ", argument + new string('\\', argument.Length - argument.TrimEnd('\\').Length));
        }
        else
        {
          arg.AppendFormat("{0} ", argument);
        }
      }

      ProcessStartInfo newInstanceStartInfo = new ProcessStartInfo(Assembly.GetExecutingAssembly().Location, arg.ToString());
      newInstanceStartInfo.WorkingDirectory = Environment.CurrentDirectory;
      // The runas verb only takes effect when the process is started through the shell.
      newInstanceStartInfo.UseShellExecute = true;
      newInstanceStartInfo.Verb = "runas";
      return Process.Start(newInstanceStartInfo);
    }

    /// <summary>
    /// Signature shared by InstallService and UninstallService, so either can be passed to
    /// IsolatedAppDomainHelper.InvokeDelegate.
    /// </summary>
    private delegate void RemoteInstallDelegate(string[] args);
  }
}
