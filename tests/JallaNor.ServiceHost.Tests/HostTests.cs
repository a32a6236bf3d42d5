/*
 * Runs the service-host executable under mono as a separate process, with its data folder, event
 * log and registry key cleared for each test. The console test writes encrypted type-registry and
 * plug-in files and waits for the host's TCP ports to be free. It then drives the hosted objects
 * over remoting: it registers this machine as the server-mode host, tests that connection, checks
 * the registry value and a system check, and stops the host with 'q'. The install test expects
 * exit code 1 when no configuration file exists. Calls into the host go through Remote, and
 * WhenServing retries them while the host starts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using NUnit.Framework;
using Sage.Environment.Verification.ObjectModel;
using Sage.LinkedSourceCodeFiles;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;

namespace Sage.ServiceHost.Tests
{
  /// <summary>
  /// Starts bin/JallaNor.ServiceHost.exe as a user would, with its data folder (SAGE_DATA_FOLDER) in a
  /// temporary folder; its provisioning is kept under HKLM\SOFTWARE\Sage\LS1\ServiceHost\1.0, removed after.
  /// </summary>
  [TestFixture]
  public class HostTests
  {
    /// <summary>
    /// The key is deleted in both SetUp and TearDown, so each test starts without provisioning left
    /// by an earlier run; passing false to DeleteSubKeyTree means a missing key is not an error.
    /// </summary>
    private const string RegistryKey = @"SOFTWARE\Sage\LS1\ServiceHost\1.0";
    private string _folder;

    [SetUp]
    public void SetUp()
    {
      // A fresh GUID per test keeps each test's data and log folders apart; the "N" format has no
      // hyphens.
      _folder = Path.Combine(Path.GetTempPath(), "ServiceHostTests" + Guid.NewGuid().ToString("N"));
      Registry.LocalMachine.DeleteSubKeyTree(RegistryKey, false);
    }

    /// <summary>
    /// The client channel that HostedObjectActivator registers is removed, so that it doesn't carry the test
    /// runner's own remoting as the runner unloads.
    /// </summary>
    [OneTimeTearDown]
    public void RemoveClientChannel()
    {
      // When no channel of this name is registered nothing is unregistered, so the fixture can
      // finish even if no test activated a hosted object.
      System.Runtime.Remoting.Channels.IChannel channel = System.Runtime.Remoting.Channels.ChannelServices.GetChannel("tcp client");
      if (channel != null)
        System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(channel);
    }

    [TearDown]
    public void TearDown()
    {
      Registry.LocalMachine.DeleteSubKeyTree(RegistryKey, false);
      if (Directory.Exists(_folder))
        Directory.Delete(_folder, true);
    }

    [Test]
    public void ConsoleHostServesItsPluginsAndRegistersThisMachineAsItsServer()
    {
      // This mirrors the layout under the data folder, which Start points SAGE_DATA_FOLDER at as
      // _folder/data; both files are written before the host is started.
      string library = Path.Combine(_folder, "data", "Config", "LS1", "ServiceHost", "1.0");
      WriteEncrypted(Path.Combine(library, "TypeRegistry.dat"),
        "<TypeRegistry><ServiceHost>" +
        "<Type TypeLookup='IServiceHostConfiguration' Assembly='JallaNor.ServiceHost.Configuration' Type='Sage.ServiceHost.ServiceHostConfiguration'/>" +
        "<Type TypeLookup='IServerModeHostLocator' Assembly='JallaNor.ServiceHost' Type='Sage.ServiceHost.ServerModeHostLocator'/>" +
        "</ServiceHost></TypeRegistry>");
      // The plug-in file registers the well-known object WorkstationModeServiceHostState.rem,
      // which the test then activates through its workstation-mode URI.
      WriteEncrypted(Path.Combine(library, "Workstation Mode", "Messaging.dat"),
        "<PluginServices><Wellknown ObjectUri='WorkstationModeServiceHostState.rem' Assembly='JallaNor.Messaging.Service' " +
        "Type='Sage.Messaging.Service.WorkstationModeServiceHostState' ManualLifetimeManagement='true'/></PluginServices>");

      // A host that ran just before leaves its ports in TIME_WAIT for up to a minute.
      foreach (int port in new[] { 48101, 48102 })
        Assert.That(() => PortIsFree(port), Is.True.After(90000, 1000));

      // Standard input is redirected, so the test can stop the console host by writing 'q' to it.
      using (Process host = Start("/console"))
      {
        try
        {
          IServiceHostState state = (IServiceHostState)HostedObjectActivator.GetObject(typeof(IServiceHostState),
            Config.FormatWorkstationModeServiceUri("WorkstationModeServiceHostState.rem"));
          // This first call goes through WhenServing because the host may not be listening yet;
          // later calls use Remote directly.
          Assert.IsFalse(WhenServing(() => state.IsServerResponsive), "no server is registered yet");
          // The host logs that it started only once its ready event is set.
          Assert.That(() => EventLog(), Does.Contain("Sage Service Host (v1.0) started.").After(10000, 200));

          IServiceHostConfigurationService configuration = (IServiceHostConfigurationService)HostedObjectActivator.GetObject(
            typeof(IServiceHostConfigurationService), Config.FormatWorkstationModeServiceUri("WorkstationModeConfigurationService.rem"));
          Assert.IsFalse(Remote(() => configuration.IsServerModeHostRegistered));
          string machine = Dns.GetHostName();
          // The expected value ORs three flags, so the first registration must report exactly
          // these three, and no others.
          Assert.AreEqual(RegistrationResponse.HostReinitialized | RegistrationResponse.ModeChanged | RegistrationResponse.ServerNameChanged,
            Remote(() => configuration.RegisterServerModeHost(machine)));
          Assert.AreEqual(RegistrationResponse.Success, Remote(() => configuration.RegisterServerModeHost(machine)), "nothing changes the second time");

          // The candidate is named by machine name, but the result reports the host as 127.0.0.1.
          ServerModeHostConnectionTestResult test = Remote(() => configuration.TestCandidateServerModeHost(machine));
          Assert.AreEqual(ServerConnectionState.Connected, test.ServerConnectionState);
          Assert.AreEqual("127.0.0.1", test.HostName);
          Assert.IsNotEmpty(test.PingServiceInstanceId);
          Assert.IsTrue(Remote(() => configuration.IsServerModeHostRegistered));
          Assert.AreEqual(machine, Remote(() => configuration.ServerModeHost));
          Assert.IsTrue(Remote(() => state.IsServerResponsive), "the plug-in asks the host, which pings its own server-mode host");
          // The registration is kept as the ServerModeHost value under the key that SetUp and
          // TearDown remove.
          using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryKey))
            Assert.AreEqual(machine, key.GetValue("ServerModeHost"));

          // 065's check of the configuration service reports the registration and the server's test.
          ISystemCheck check = new Sage.ServiceHost.Verification.SystemCheckFactory().CreateSystemChecks()
            .Single(c => c.Title == "Service host configuration service");
          // Execute runs on Remote's thread like the other calls into the host; Details are read
          // after it returns.
          Assert.IsTrue(Remote(() => check.Execute()).Passed);
          CollectionAssert.IsSubsetOf(new[] { "IsServerModeHostRegistered: True", "ServerModeHost: " + machine,
            "ServerConnectionState: Connected" }, check.Details);

          // Writing 'q' stops the console host, which must then exit with code 0 within 20 seconds
          // and log that it stopped.
          host.StandardInput.Write('q');
          host.StandardInput.Flush();
          Assert.IsTrue(host.WaitForExit(20000));
          Assert.AreEqual(0, host.ExitCode);
          StringAssert.Contains("Sage Service Host (v1.0) stopped.", EventLog());
        }
        finally
        {
          // When an assertion fails first, the host is killed so that it doesn't keep running
          // after the test.
          if (!host.HasExited)
            host.Kill();
        }
      }
    }

    [Test]
    public void InstallWithNoConfigurationFileReportsItAndExitsOne()
    {
      // Only an empty Configuration folder is created, so /install finds no configuration file
      // there.
      Directory.CreateDirectory(Path.Combine(_folder, "data", "Config", "LS1", "ServiceHost", "1.0", "Configuration"));
      using (Process host = Start("/install"))
      {
        Assert.IsTrue(host.WaitForExit(20000));
        Assert.AreEqual(1, host.ExitCode);
      }
      StringAssert.Contains("No configuration files found", EventLog());
      // OpenSubKey returns null for a missing key, so a non-null result would mean the failed
      // install wrote provisioning.
      Assert.IsNull(Registry.LocalMachine.OpenSubKey(RegistryKey), "a failed install records no configuration file");
    }

    private Process Start(string arguments)
    {
      // The path climbs four folders from the test output folder to bin.
      string exe = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../bin/JallaNor.ServiceHost.exe"));
      // The executable is run through mono, with its path quoted so that spaces in it survive.
      ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
      {
        UseShellExecute = false,
        RedirectStandardInput = true,
        RedirectStandardOutput = true,
        WorkingDirectory = Path.GetDirectoryName(exe)
      };
      start.EnvironmentVariables["SAGE_DATA_FOLDER"] = Path.Combine(_folder, "data");
      // MONO_IOMAP=all lets mono match paths regardless of case and separator, and the local:
      // event-log type writes entries as files under _folder/log, which EventLog reads back.
      start.EnvironmentVariables["MONO_IOMAP"] = "all";
      start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(_folder, "log");
      return Process.Start(start);
    }

    private string EventLog()
    {
      string log = Path.Combine(_folder, "log");
      // Every .log file at any depth is joined into one string; before the folder exists the
      // result is empty, so the polling Does.Contain checks keep failing until the entry is
      // written.
      return Directory.Exists(log)
        ? string.Join("\n", Array.ConvertAll(Directory.GetFiles(log, "*.log", SearchOption.AllDirectories), File.ReadAllText))
        : string.Empty;
    }

    private static bool PortIsFree(int port)
    {
      // Binding on all interfaces throws SocketException while anything holds the port; Stop in
      // finally releases the listener whether or not it started.
      System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(IPAddress.Any, port);
      try
      {
        listener.Start();
        return true;
      }
      catch (System.Net.Sockets.SocketException)
      {
        return false;
      }
      finally
      {
        listener.Stop();
      }
    }

    private static T WhenServing<T>(Func<T> call)
    {
      // Attempts 0 to 59 swallow the exception and sleep 500 ms, about 30 seconds in all; the
      // exception from attempt 60 is no longer caught and reaches the caller.
      for (int attempt = 0; ; attempt++)
      {
        try
        {
          return Remote(call);
        }
        catch (Exception) when (attempt < 60)
        {
          Thread.Sleep(500);
        }
      }
    }

    /// <summary>
    /// Calls the host from a thread that doesn't carry NUnit's context, which the host can't call back.
    /// </summary>
    private static T Remote<T>(Func<T> call)
    {
      // The lambda writes the result or the exception into these locals, and the exception is
      // rethrown on the caller's thread after Join, so the test sees the host's failure.
      T result = default(T);
      Exception error = null;
      Thread thread;
      // SuppressFlow stops the new thread from inheriting the caller's execution context; the
      // using ends suppression right after Start, before the join.
      using (System.Threading.ExecutionContext.SuppressFlow())
      {
        thread = new Thread(() =>
        {
          try
          {
            result = call();
          }
          catch (Exception exception)
          {
            error = exception;
          }
        });
        thread.Start();
      }
      thread.Join();
      if (error != null)
        throw error;
      return result;
    }

    private static void WriteEncrypted(string path, string xml)
    {
      XmlDocument document = new XmlDocument();
      // Parsing first means malformed XML fails here, before any folder or file is created.
      document.LoadXml(xml);
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      CryptoXmlSerializer.EncryptXmlDocumentToBinaryFile(document, CryptoAlgorithm.DES, CryptoConstants.Key, CryptoConstants.IV, path);
    }
  }
}
