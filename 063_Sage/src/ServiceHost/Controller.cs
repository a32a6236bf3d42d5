using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Xml;
using System.Xml.XPath;
using Sage.Activation;
using Sage.Diagnostics;
using System.Linq;
using Sage.LinkedSourceCodeFiles;
using Sage.LinkedSourceCodeFiles.LS1.ServiceHost;
using Sage.Threading;
using ConfigFlags = Sage.Activation.RemotableObjectHost.ConfigFlags;

namespace Sage.ServiceHost
{
	/// <summary>
	/// Class that implements IServiceHostController interface
	/// </summary>
	internal sealed class Controller : MarshalByRefObject, IServiceHostController
	{
		/// <summary>
		/// Hosts the server-mode and workstation-mode plugin hosts, each in its own isolated app
		/// domain, and brokers server registration and connection-state checks between them.
		/// Returns null from InitializeLifetimeService, so the remoting lease never expires while
		/// the service runs.
		/// </summary>
		public Controller()
		{
			AssemblyResolver.Enabled = true;
			// Convert.ToInt32 on a missing app setting yields 0 rather than throwing, so an absent
			// ServerResolutionRetries, ServerResolutionSleepInterval, IcmpPingTimeout or
			// NotifyHostReadyTimeout silently becomes zero.
			_serverResolutionRetries = Convert.ToInt32(ConfigurationManager.AppSettings["ServerResolutionRetries"], CultureInfo.InvariantCulture);
			_serverResolutionSleepInterval = Convert.ToInt32(ConfigurationManager.AppSettings["ServerResolutionSleepInterval"], CultureInfo.InvariantCulture);
			// A zero ICMP timeout is passed straight to Ping.Send, so the reachability check can
			// fail even for a reachable server when this setting is absent.
			_icmpPingTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["IcmpPingTimeout"], CultureInfo.InvariantCulture);
			_notifyHostReadyTimeout = Convert.ToInt32(ConfigurationManager.AppSettings["NotifyHostReadyTimeout"], CultureInfo.InvariantCulture);
		}

		#region IServiceHostController Implementation
		/// <summary>
		/// Gets an interface into the ServiceHost configuration information
		/// </summary>
		IServiceHostConfiguration IServiceHostController.Configuration
		{
			get
			{
				// This is lazy creation with no lock, so two threads reaching it first can both
				// build and initialize a configuration. The field is static, so every Controller
				// instance shares whichever one is stored last.
				if (_serviceHostConfiguration == null)
				{
					_serviceHostConfiguration = (IServiceHostConfiguration)TypeRegistry.GetServiceHostTypeFactoryForLookup(
						"IServiceHostConfiguration").GetObject();

					// The locator is assigned only here, so IsServerModeHostRegistered and
					// RegisterServerModeHost dereference null unless Configuration has been read
					// first.
					_serverModeHostLocator = (IServerModeHostLocator)TypeRegistry.GetServiceHostTypeFactoryForLookup(
						"IServerModeHostLocator").GetObject();

					// The locator has to be initialized before it is handed to the configuration,
					// because the configuration reads it during its own Initialize.
					_serverModeHostLocator.Initialize(TypeRegistry.InstallBytes);

					// The callback passed here runs the full connection test with no locator and
					// an empty fallback IP. That means it never updates the provisioned fallback
					// address and never recommends falling back to it.
					_serviceHostConfiguration.Initialize(_serverModeHostLocator, DetermineServerConnectionState);
				}

				return _serviceHostConfiguration;
			}
		}

		/// <summary>
		/// Thread-safe property used to store and retrieve the result of the last proxy request ping of the server
		/// </summary>
		ServerRequestResult IServiceHostController.ResultOfLastServerRequest
		{
			get
			{
				// A timeout of -1 waits forever for the lock. The lock is static, so every
				// instance shares it, and it also guards the workstation name list.
				_readerWriterLock.AcquireReaderLock(-1);
				try
				{
					return _resultOfLastServerRequest;
				}
				finally
				{
					_readerWriterLock.ReleaseReaderLock();
				}
			}
			set
			{
				_readerWriterLock.AcquireWriterLock(-1);
				try
				{
					// Environment.TickCount is stored alongside the result so its age can be
					// judged. It wraps after about 24.9 days, so subtracting two values must be
					// done in unchecked int arithmetic.
					_tickCountOfLastServerRequestResult = Environment.TickCount;
					_resultOfLastServerRequest = value;
				}
				finally
				{
					_readerWriterLock.ReleaseWriterLock();
				}
			}
		}

		/// <summary>
		/// Gets a list of machine names concerning Workstation-mode connections to <see cref="Controller"/>.
		/// </summary>
		ReadOnlyCollection<string> IServiceHostController.ConnectedWorkstationModeHosts
		{
			get
			{
				ReadOnlyCollection<string> listOfNames = null;

				_readerWriterLock.AcquireReaderLock(-1);
				try
				{
					// Copies the list while the reader lock is held, so callers get a snapshot
					// that later Add or Remove calls cannot change or invalidate during
					// enumeration.
					List<string> values = new List<string>(_connectedWorkstationMachineNames);
					listOfNames = values.AsReadOnly();
				}
				finally
				{
					_readerWriterLock.ReleaseReaderLock();
				}

				return listOfNames;
			}
		}

		/// <summary>
		/// Gets a flag indicating whether or not the server-mode host is responsive.  Must currently
		/// be in the <see cref="ServerConnectionState.Connected"/> state for this to return <b>true</b>.
		/// </summary>
		bool IServiceHostController.IsServerModeHostResponsive
		{
			get
			{
				bool isResponsive = false;

				// The remote ping runs only when the configuration already reports Connected. In
				// any other state this returns false without touching the network.
				if (((IServiceHostController)this).Configuration.ServerConnectionState == ServerConnectionState.Connected)
				{
					// Goes through the workstation-mode app domain, so it throws if that domain
					// was never created, for example in server-only mode.
					string id = PingServerModePingService(((IServiceHostController)this).Configuration.ServerName);
					if (!string.IsNullOrEmpty(id))
					{
						InfoTrace.WriteLine(this, "Received success response from server-mode ping service instance {0} on {1}.", id,
							((IServiceHostController)this).Configuration.ServerName);

						isResponsive = true;
					}
					else
					{
						InfoTrace.WriteLine(this, "Did not receive success response from server-mode ping service on {0}.",
							((IServiceHostController)this).Configuration.ServerName);
					}
				}
				else
				{
					InfoTrace.WriteLine(this, "Not connected, server-mode ping service test on {0}.",
                        ((IServiceHostController)this).Configuration.ServerName);
				}

				return isResponsive;
			}
		}

		/// <summary>
		/// Gets a flag indicating whether or not the server mode host is registered.
		/// Required by the backup service to determine whether or not there is a
		/// registered server mode host on the machine.
		/// </summary>
		public bool IsServerModeHostRegistered
		{
			get { return _serverModeHostLocator.IsServerModeHostRegistered; }
		}
		#endregion IServiceHostController Implementation

		public override Object InitializeLifetimeService()
		{
			return ((Object)null);
		}

		/// <summary>
		/// Start all plugin services.
		/// Called from ServiceHostController.DoStart().
		/// </summary>
		public void DoStart(string[] args)
		{
			try
			{
				
				// ServerName has to be read through Configuration first, because that read also
				// creates the locator that later steps use.
				if (((IServiceHostController)this).Configuration.ServerName == null)
				{
					Host.WriteEventLogEntry(Resources.ServerNotRegistered, MessageType.Error);

					// force an end to the main thread, since this cannot be allowed to continue
					Process currentProcess = Process.GetCurrentProcess();
					// Kills the process outright so the service cannot run without a registered
					// server. Nothing after this point is meant to run.
					currentProcess.Kill();
				}

				//
				// Start server-side ServiceHost
				//
				if ((((int)((IServiceHostController)this).Configuration.ProcessOperatingMode) & (int)OperatingMode.Server) == (int)OperatingMode.Server)
				{
					_serverModeAppDomainHelper = new IsolatedAppDomainHelper("ServerModeAppDomain");
					// The server host is initialized and its configuration, singleton and
					// well-known plugins are started before the workstation host exists. This lets
					// a machine in both modes ping its own server host later.
					_serverModePluginHost = _serverModeAppDomainHelper.CreateInstanceAndUnwrap(typeof(ServerModePluginHost));
					// The config XML getter builds the document on first use and throws
					// ServiceHostConfigurationException if any Wellknown service lacks
					// ManualLifetimeManagement='true'. That lands in the catch below and kills the
					// process.
					_serverModeAppDomainHelper.InvokeMethod(
						_serverModePluginHost,
						typeof(ServerModePluginHost),
						"Initialize",
						new object[] { this, OperatingMode.Server, this.ServerModeRemotableObjectHostConfigXml, "ServerModeRemotableObjectHost" });

					_serverModeAppDomainHelper.InvokeMethod(
						_serverModePluginHost,
						typeof(ServerModePluginHost),
						"StartHostedServicePlugins",
						ConfigFlags.ConfigurationMask | ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
				}

				//
				// Start client-side ServiceHost
				//
				if ((((int)((IServiceHostController)this).Configuration.ProcessOperatingMode) & (int)OperatingMode.Workstation) ==
					(int)OperatingMode.Workstation)
				{
					_workstationModeAppDomainHelper = new IsolatedAppDomainHelper("WorkstationModeAppDomain");
					_workstationModePluginHost = _workstationModeAppDomainHelper.CreateInstanceAndUnwrap(typeof(WorkstationModePluginHost));
					ServerConnectionState connectionState = ((IServiceHostController)this).Configuration.ServerConnectionState;
					_workstationModeAppDomainHelper.InvokeMethod(
						_workstationModePluginHost,
						typeof(WorkstationModePluginHost),
						"Initialize",
						new Object[] { this, OperatingMode.Workstation, this.WorkstationModeRemotableObjectHostConfigXml, "WorkstationModeRemotableObjectHost" });

					_workstationModeAppDomainHelper.InvokeMethod(
						_workstationModePluginHost,
						typeof(WorkstationModePluginHost),
						"StartHostedServicePlugins",
						ConfigFlags.ConfigurationMask | ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
				}

				// Starts the well-known plugins a second time with WellknownMask and then signals
				// readiness. NotifyHostReady throws on timeout, which also lands in the catch and
				// kills the process.
				SetUpHostAndNotifyReady();

				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ServiceStartedFormat,
					ServiceConstants.ServiceDisplayName), MessageType.Information);
			}

			catch (Exception ex)
			{
				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ErrorStartingServiceFormat,
					ServiceConstants.ServiceDisplayName, ex.Message, ex.ToString()), MessageType.Error);

				// force an end to the main thread, since this cannot be allowed to continue
				Process currentProcess = Process.GetCurrentProcess();
				// Any failure during start terminates the process instead of leaving the service
				// half started.
				currentProcess.Kill();
			}
		}

		/// <summary>
		/// Pause all plugin services.
		/// Called from ServiceController.DoPause().
		/// </summary>
		public void DoPause()
		{
			try
			{
				((IServiceHostController)this).Configuration.PauseServerConnectionStateMonitoring();

				// Monitoring is paused first so that a state-change callback cannot say hello
				// again while plugins are being halted.
				TearDownHostAndNotifyNotReady();

				// This flag is set only after teardown succeeds, so that a later Stop skips a
				// second teardown. If teardown throws, the flag stays false.
				_serviceInPausedState = true;

				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ServicePausedFormat,
					ServiceConstants.ServiceDisplayName), MessageType.Information);
			}
			catch (Exception ex)
			{
				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ErrorPausingServiceFormat,
					ServiceConstants.ServiceDisplayName, ex.Message, ex.ToString()), MessageType.Error);

				throw;
			}

		}

		/// <summary>
		/// Continue all plugin services.
		/// Called from ServiceController.DoContinue().
		/// </summary>
		public void DoContinue()
		{
			try
			{
				// The flag is cleared before set-up, so if set-up throws, a later Stop still
				// attempts a full teardown.
				_serviceInPausedState = false;

				SetUpHostAndNotifyReady();

				((IServiceHostController)this).Configuration.ResumeServerConnectionStateMonitoring();

				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ServiceContinuedFormat,
					ServiceConstants.ServiceDisplayName), MessageType.Information);
			}
			catch (Exception ex)
			{
				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ErrorContinuingServiceFormat,
					ServiceConstants.ServiceDisplayName, ex.Message, ex.ToString()), MessageType.Error);

				throw;
			}

		}

		/// <summary>
		/// Stop all plugin services.
		/// Called from ServiceController.DoStop().
		/// </summary>
		public void DoStop()
		{
			try
			{
				// Stop and shutdown share one path. It tears down each app domain that exists and
				// nulls the helper fields, so a second call finds nothing left to do.
				TearDownRemotingAndNotifyExit();

				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ServiceStoppedFormat,
					ServiceConstants.ServiceDisplayName), MessageType.Information);
			}
			catch (Exception ex)
			{
				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ErrorStoppingServiceFormat,
					ServiceConstants.ServiceDisplayName, ex.Message, ex.ToString()), MessageType.Error);

				throw;
			}
		}

		/// <summary>
		/// Called when a system is shutting down.
		/// ServiceController.DoShutdown().
		/// </summary>
		public void DoShutdown()
		{
			try
			{
				TearDownRemotingAndNotifyExit();

				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ServiceShutdownFormat,
					ServiceConstants.ServiceDisplayName), MessageType.Information);
			}
			catch (Exception ex)
			{
				Host.WriteEventLogEntry(String.Format(CultureInfo.CurrentCulture, Resources.ErrorShuttingDownServiceFormat,
					ServiceConstants.ServiceDisplayName, ex.Message, ex.ToString()), MessageType.Error);

				throw;
			}
		}

		/// <summary>
		/// This adds a connected workstation to the static _connectedWorkstationMachineNames.
		/// </summary>
		/// <param name="name"></param>
		public void AddConnectedWorkstation(string name)
		{
			_readerWriterLock.AcquireWriterLock(-1);
			try
			{
				// Names are kept unique and matched with the list's default comparison, which is
				// case-sensitive, so names differing only in case count as separate entries.
				if (!_connectedWorkstationMachineNames.Contains(name))
				{
					VerboseTrace.WriteLine(null, "Adding {0} to _connectedWorkstationMachineNames", name);
					_connectedWorkstationMachineNames.Add(name);
				}
				else
				{
					VerboseTrace.WriteLine(null, "{0} was previously added to _connectedWorkstationMachineNames", name);
				}
				VerboseTrace.WriteLine(null, "_connectedWorkstationMachineNames.Count={0}", _connectedWorkstationMachineNames.Count);
			}
			finally
			{
				_readerWriterLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// This removes a connected workstation from the static _connectedWorkstationMachineNames.
		/// </summary>
		/// <param name="name"></param>
		public void RemoveConnectedWorkstation(string name)
		{
			_readerWriterLock.AcquireWriterLock(-1);
			try
			{
				// Removing a name that is not present only logs. The count is traced either way.
				if (_connectedWorkstationMachineNames.Contains(name))
				{
					VerboseTrace.WriteLine(null, "Removing {0} from _connectedWorkstationMachineNames", name);
					_connectedWorkstationMachineNames.Remove(name);
				}
				else
				{
					VerboseTrace.WriteLine(null, "{0} does not exist in _connectedWorkstationMachineNames", name);
				}
				VerboseTrace.WriteLine(null, "_connectedWorkstationMachineNames.Count={0}", _connectedWorkstationMachineNames.Count);
			}
			finally
			{
				_readerWriterLock.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Registers the given host as the server-mode host.  If the resulting process operating mode or
		/// server name changes, tears down and sets up the plugin services again.
		/// </summary>
		public RegistrationResponse RegisterServerModeHost(string hostName)
		{
			// Checks the mode first, then computes the would-be mode and server on a throwaway
			// configuration. Plugins are torn down and rebuilt only if either value differs from
			// the current one.
			VerboseTrace.WriteLine(this, "Invoked;  hostName={0}", hostName);

			RegistrationResponse registrationResponse = RegistrationResponse.Success;

            // verify this server should be allowed to be the server
		    if (HostNameIsLocalMachine(hostName) && !_serverModeHostLocator.IsLocalHostAllowedInServerMode)
		    {
		        // These early returns happen before monitoring is paused, so the finally block
		        // below does not run for them.
		        return RegistrationResponse.ModeConflictServerOnly;
		    }
		    if (!HostNameIsLocalMachine(hostName) && !_serverModeHostLocator.IsLocalHostAllowedInWorkstationOnlyMode)
		    {
		        return RegistrationResponse.ModeConflictWorkstationOnly;
            }

			// pause server connection state monitoring from within ServiceConfiguration
			((IServiceHostController)this).Configuration.PauseServerConnectionStateMonitoring();

			try
			{
				// Local to this method
				VerboseTrace.WriteLine(this, "resulting server and/or process operating mode are different;  performing plugin teardown/setup");
				// Previous values are captured before the new locator is set, because the
				// comparison below decides whether teardown is needed.
				OperatingMode prevOperatingMode = ((IServiceHostController)this).Configuration.ProcessOperatingMode;
				string prevServerName = ((IServiceHostController)this).Configuration.ServerName;

				OperatingMode currProcessOperatingMode;
				string currServerName;
				// A separate configuration and locator are used so that the live configuration is
				// not modified when the new mode is evaluated. Only the configuration is disposed
				// at the end of the using block.
				using (IServiceHostConfiguration serviceHostConfiguration = (IServiceHostConfiguration)TypeRegistry.GetServiceHostTypeFactoryForLookup(
					"IServiceHostConfiguration").GetObject())
				{
                    IServerModeHostLocator serverModeHostLocator = (IServerModeHostLocator)TypeRegistry.GetServiceHostTypeFactoryForLookup(
                        "IServerModeHostLocator").GetObject();

                    serverModeHostLocator.Initialize(TypeRegistry.InstallBytes);
                    serverModeHostLocator.ServerModeHost = hostName;

					// Determine new process operation mode without touching the current ServerConfiguration instance.
					// This new instance of ServerConfiguration will get a new IP address resolved as necessary.
					serviceHostConfiguration.Initialize(serverModeHostLocator, DetermineServerConnectionStateWithoutCommit);

					currProcessOperatingMode = serviceHostConfiguration.ProcessOperatingMode;
					currServerName = serviceHostConfiguration.ServerName;
				}

				// If new process operating mode effect change, we need to tear down and set up plugins
				//
                // Note that even if the plugins are not changing in this mode, we still need to provision 
                // the machine since switching from workstation-only mode to serer mode, the provisioning
                // for server-mode must now match in the IServerModeHostLocator (NewWorkflowMessageHandler),
                // even if the plugins did not change.  

                // Now, appspecific changes (as opposed to changes to the services)
			    // require a switch to a new appdomain somehow (probably the ApplicationConnection instance).
			    // That's outside the scope of this service host layer, and which will take effect
                // will no longer matter after the upcoming ApplicationConnectionManager rewrite.
				if (currProcessOperatingMode != prevOperatingMode ||  currServerName != prevServerName)
				{
					VerboseTrace.WriteLine(this, "Tearing down host");
					// Readiness is reset before halting so that no one treats the host as ready
					// mid-switch. Workstation plugins stop first, which also says goodbye to the
					// server side.
					NotifyHostNotReady();
					HaltServicePluginsForMode(OperatingMode.Workstation, ConfigFlags.None);
					// When the new mode drops Server, the whole server app domain is unloaded.
					// Otherwise only its singleton and well-known plugins stop, and the
					// configuration plugins stay up.
					if ((((int)currProcessOperatingMode) & (int)OperatingMode.Server) != (int)OperatingMode.Server && _serverModeAppDomainHelper != null)
					{
						VerboseTrace.WriteLine(this, "Previously initialized server-mode host will now be disposed");
						HaltServicePluginsForMode(OperatingMode.Server, ConfigFlags.ConfigurationMask | ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
						_serverModeAppDomainHelper.Dispose();
						_serverModeAppDomainHelper = null;
						_serverModePluginHost = null;
					}
					else
					{
						HaltServicePluginsForMode(OperatingMode.Server, ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
					}

					VerboseTrace.WriteLine(this, "Completed tearing down host");

                    // Store the server mode computername 
                    _serverModeHostLocator.ServerModeHost = hostName;

                    // Resolve the provided server mode computername to an IP address
                    IPHostEntry ipHostEntry = null;
                    IPAddress resolvedIPAddress = null;

                    // HostName could actually be an IP address since it's a valid host name as far as .NET is concerned.
                    if (!IPAddress.TryParse(hostName, out resolvedIPAddress))
                    {

                        try
                        {
                            ipHostEntry = Dns.GetHostEntry(hostName);
                            // Keeps the last IPv4 entry from DNS, or null when DNS returns only
                            // IPv6 addresses.
                            resolvedIPAddress = GetIPv4AddressFromIPHostEntry(ipHostEntry);
                        }
                        catch (SocketException)
                        {
                            // log the failure ... no address could be resolved
                            InfoTrace.WriteLine(this, "Unable to resolve hostName '{0}' to IP address ... try again", hostName);
                        }
                    }
                    else
                    {
                        InfoTrace.WriteLine(this, "hostName '{0}' is an IP address ... skipping Dns.GetHostEntry()", hostName);
                    }



					try
					{
                        _serverModeHostLocator.ServerModeHostFallbackIPAddress = resolvedIPAddress != null ? resolvedIPAddress.ToString() : string.Empty;

					}
					catch (SocketException sex)
					{
						VerboseTrace.WriteLine(this, "Received unexpected exception during Dns.GetHostByName:  {0}", sex.Message);
					}

                    // Provisioning is committed before set-up so that the server host and the
                    // plugins that start next see the new host name and fallback IP.
                    _serverModeHostLocator.CommitLocalMachineProvisioning();

					VerboseTrace.WriteLine(this, "Setting up host");
					// A server domain is created only if the new mode needs Server and none
					// exists. An existing domain is reused and gets just its singleton and
					// well-known plugins restarted.
					if ((((int)currProcessOperatingMode) & (int)OperatingMode.Server) == (int)OperatingMode.Server && _serverModeAppDomainHelper == null)
					{
						VerboseTrace.WriteLine(this, "New server-mode host will now be initialized");
						_serverModeAppDomainHelper = new IsolatedAppDomainHelper("ServerModeAppDomain");
						_serverModePluginHost = _serverModeAppDomainHelper.CreateInstanceAndUnwrap(typeof(ServerModePluginHost));
						_serverModeAppDomainHelper.InvokeMethod(
							_serverModePluginHost,
							typeof(ServerModePluginHost),
							"Initialize",
							new object[] { this, OperatingMode.Server, this.ServerModeRemotableObjectHostConfigXml, "ServerModeRemotableObjectHost" });
						ResumeServicePluginsForMode(OperatingMode.Server, ConfigFlags.ConfigurationMask | ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
					}
					else
					{
						ResumeServicePluginsForMode(OperatingMode.Server, ConfigFlags.SingletonMask | ConfigFlags.WellknownMask);
					}

					// Workstation plugins restart after the server host, and restarting them says
					// hello to the server again.
					ResumeServicePluginsForMode(OperatingMode.Workstation, ConfigFlags.None);
					NotifyHostReady();
					VerboseTrace.WriteLine(this, "Completed setting up host");

					// The flags build up. For example, a change of server name alone yields
					// HostReinitialized | ServerNameChanged, and a change of both adds ModeChanged
					// as well.
					registrationResponse = RegistrationResponse.HostReinitialized;
					registrationResponse |= (currProcessOperatingMode != prevOperatingMode) ? RegistrationResponse.ModeChanged : RegistrationResponse.Success;
					registrationResponse |= (currServerName != prevServerName) ? RegistrationResponse.ServerNameChanged : RegistrationResponse.Success;
					VerboseTrace.WriteLine(this, "completed performing plugin teardown/setup");
				}
				else
				{
					VerboseTrace.WriteLine(this, "server and process operating mode are the same;  skipping plugin teardown/setup");
				}
			}
			finally
			{
				// re-enable server connection state monitoring from within ServiceConfiguration
				((IServiceHostController)this).Configuration.ResumeServerConnectionStateMonitoring();
			}

			return registrationResponse;
		}

		#region Internal Methods
		/// <summary>
		/// Tests go machine is reachable, shares the same IP address as we know to be provisioned locally,
		/// and has compatible ServiceHost up and running.s
		/// </summary>
		/// <param name="serverName">The go machine name or IP address.</param>
		/// <returns>A <see cref="ServerModeHostConnectionTestResult"/> containing results of connection test.</returns>
		/// <exception cref="ArgumentException">Thrown if the serverName is null or empty.</exception>
		internal ServerModeHostConnectionTestResult DetermineServerConnectionState(string serverName)
		{
            // Passing no locator and an empty fallback means an unresolvable name yields
            // CannotResolveGoHostName instead of a fallback attempt.
            return DetermineServerConnectionState(null, serverName, string.Empty);
        }
        #endregion Internal Methods

        #region Private Properties
        /// <summary>
        /// Gets the server-mode remotable object host configuration.  If the config does
        /// not already exist, the hardcoded configuration file from the resources will
        /// be loaded.  Next, if files in InternalConfig.ServerModeAppDataFolder exist,
        /// they will be referenced via an URI as part of the remotable object host config.
        /// </summary>
        private string ServerModeRemotableObjectHostConfigXml
        {
            get
            {
                // NOTE:  This is cached in _serverModeXPathNavigator, so changes will not be reflected until restart

                if (_serverModeXPathNavigator == null)
                {
                    // Create base configuration xml either from ls0.servicehost.config
                    // in the appdata folder of the install (if it exists) or the built-in
                    // default if not available yet.
                    if (Directory.Exists(InternalConfig.ServerModeAppDataFolder))
                    {
                        _serverModeXPathNavigator = XPathNavigatorFactory.CreateFromFolderPath(
                            InternalConfig.ServerModeAppDataFolder, "*.dat", CryptoAlgorithmName.DES,
                            CryptoConstants.Key, CryptoConstants.IV);
                    }
                    else
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml("<XPathNavigatorFactory_Root />");
                        _serverModeXPathNavigator = document.CreateNavigator();
                    }

                    // The shell is added only when the folder files supplied no
                    // RemotableObjectHost, so a host element from the files takes precedence.
                    if (_serverModeXPathNavigator.SelectSingleNode("//RemotableObjectHost") == null)
                    {
                        XPathNavigator root = _serverModeXPathNavigator.SelectSingleNode("//XPathNavigatorFactory_Root");
                        root.PrependChild(Resources.ServerModeShellXmlDocument);
                    }

                    // Add channel bits
                    XPathNavigator node = _serverModeXPathNavigator.SelectSingleNode("//RemotableObjectHost");
                    // Prepending puts the channel element first under RemotableObjectHost.
                    node.PrependChild(string.Format(CultureInfo.InvariantCulture,
                        Resources.ServerModeChannelXmlFragmentFormat, ConfigConstants.ServerModePortNumber,
                        ConfigConstants.CryptoAlgorithmName, Convert.ToBase64String(ConfigConstants.Key)));

                    // Add ping service
                    node = _serverModeXPathNavigator.SelectSingleNode("//PluginServices");
                    // PrependChild inserts at the front, so after these two calls the ping
                    // services fragment ends up before the handshake fragment.
                    node.PrependChild(Resources.ServerModeHandshakeServiceXmlFragment);
                    node.PrependChild(Resources.ServerModePingServicesXmlFragment);

                    // Validation runs after the built-in fragments are added, so those fragments
                    // must also set ManualLifetimeManagement='true' or start-up fails.
                    ValidateConfiguredServicesUseManualLifetimeManagement(_serverModeXPathNavigator);

                    // Assembly resolve paths from this config are registered before the XML is
                    // handed to the plugin host, so its types can load.
                    AssemblyResolver.AddResolvePaths(_serverModeXPathNavigator.Select("//RemotableObjectHost/AssemblyResolvePaths/Path"));
                }

                return _serverModeXPathNavigator.OuterXml;
            }
        }

        /// <summary>
        /// Gets the workstation-mode remotable object host configuration.  If the config does
        /// not already exist, the hardcoded configuration file from the resources will
        /// be loaded.  Next, if files in InternalConfig.WorkstationModeAppDataFolder exist,
        /// they will be referenced via an URI as part of the remotable object host config.
        /// </summary>
        private string WorkstationModeRemotableObjectHostConfigXml
        {
            get
            {
                // NOTE:  This is cached in _workstationModeXPathNavigator, so changes will not be reflected until restart

                if (_workstationModeXPathNavigator == null)
                {
                    // Create base configuration xml either from ls0.ServiceHost.config
                    // in the appdata folder of the install (if it exists) or the built-in
                    // default if not available yet.
                    if (Directory.Exists(InternalConfig.WorkstationModeAppDataFolder))
                    {
                        _workstationModeXPathNavigator = XPathNavigatorFactory.CreateFromFolderPath(
                            InternalConfig.WorkstationModeAppDataFolder, "*.dat", CryptoAlgorithmName.DES,
                            CryptoConstants.Key, CryptoConstants.IV);
                    }
                    else
                    {
                        XmlDocument document = new XmlDocument();
                        document.LoadXml("<XPathNavigatorFactory_Root />");
                        _workstationModeXPathNavigator = document.CreateNavigator();
                    }

                    // Same rule as in server mode: the shell is added only when the folder files
                    // supplied no RemotableObjectHost.
                    if (_workstationModeXPathNavigator.SelectSingleNode("//RemotableObjectHost") == null)
                    {
                        XPathNavigator root = _workstationModeXPathNavigator.SelectSingleNode("//XPathNavigatorFactory_Root");
                        root.PrependChild(Resources.WorkstationModeShellXmlDocument);
                    }

                    // Add channel bits
                    XPathNavigator node = _workstationModeXPathNavigator.SelectSingleNode("//RemotableObjectHost");
                    node.PrependChild(string.Format(CultureInfo.InvariantCulture,
                        Resources.WorkstationModeChannelXmlFragmentFormat,
                        ConfigConstants.WorkstationModePortNumber, ConfigConstants.CryptoAlgorithmName,
                        Convert.ToBase64String(ConfigConstants.Key)));

                    // Add configuration service
                    node = _workstationModeXPathNavigator.SelectSingleNode("//PluginServices");
                    node.PrependChild(Resources.WorkstationModeConfigurationServiceXmlFragment);

                    ValidateConfiguredServicesUseManualLifetimeManagement(_workstationModeXPathNavigator);

                    AssemblyResolver.AddResolvePaths(_workstationModeXPathNavigator.Select("//RemotableObjectHost/AssemblyResolvePaths/Path"));
                }

                return _workstationModeXPathNavigator.OuterXml;
            }
        }
        #endregion Private Properties

        #region Private Methods

        /// <summary>
        /// Tests go machine is reachable, shares the same IP address as we know to be provisioned locally,
        /// and has compatible ServiceHost up and running.s
        /// </summary>
        /// <param name="serverModeHostLocator">The IServerModeHostLocator that can update fallback IP.</param>
        /// <param name="serverName">The go machine name or IP address.</param>
        /// <param name="fallbackIpAddress">The IP address that was provisioned for most recently provisioned server.</param>
        /// <returns>A <see cref="ServerModeHostConnectionTestResult"/> containing results of connection test.</returns>
        /// <exception cref="ArgumentException">Thrown if the serverName is null or empty.</exception>
        private ServerModeHostConnectionTestResult DetermineServerConnectionStateWithoutCommit(IServerModeHostLocator serverModeHostLocator, string serverName, string fallbackIpAddress)
        {
            // Drops the supplied locator and fallback IP so the test cannot commit provisioning.
            // Only the server name reaches the full test.
            return DetermineServerConnectionState(serverName);
        }

        /// <summary>
        /// Tests that go machine name or IP address can be resolved into an IP address, the resolved address
        /// is the same as the locally provisioned address if its provided, and that either the go machine
        /// or the recently updated fallback IP address can be used to connect to ServiceHost.
        /// </summary>
        /// <param name="serverModeHostLocator">The <see cref="IServerModeHostLocator"/>.</param>
        /// <param name="serverName">The go machine name or IP address.</param>
        /// <param name="fallbackIpAddress">The locally provisioned fallback IP address.</param>
        /// <returns>A <see cref="ServerModeHostConnectionTestResult"/> containing results of connection test.</returns>
        /// <exception cref="ArgumentException">Thrown if the serverName is null or empty.</exception>
        private ServerModeHostConnectionTestResult DetermineServerConnectionState(IServerModeHostLocator serverModeHostLocator, 
            string serverName, string fallbackIpAddress)
        {
            ServerModeHostConnectionTestResult testResult = null;

            ServerNameUsageRecommendation serverNameUsageRecommendation = ServerNameUsageRecommendation.UseServerName;
            ServerConnectionState serverConnectionState = ServerConnectionState.Unknown;
            string serverHostName = string.Empty;
            string serverId = string.Empty;

            // The finally block builds the result even when an exception escapes, but the
            // exception still propagates and the result is discarded. Callers see either a
            // complete result or an exception.
            try
            {

                // Special case where named is given, but the actual server name must be the same as the local machine
                // name in this case, so just return the local machine as the only IP to try 
                if (this.HostNameIsLocalMachine(serverName))
                {
                    serverHostName = IPAddress.Loopback.ToString();  // use 127.0.0.1 as IPAddress.AnyAddress doesn't work
                    InfoTrace.WriteLine(this, "serverName {0} is the local machine; overriding to just use loopback address {1}.", serverName, serverHostName);

                    // Even on the local path this goes through the workstation-mode domain, so it
                    // throws when that domain does not exist.
                    serverId = this.PingServerModePingService(serverHostName);
                    if (!string.IsNullOrEmpty(serverId))
                    {
                        InfoTrace.WriteLine(this, "Received success response from server-mode ping service {0} on {1}.",
                            serverId, serverHostName);

                        serverConnectionState = ServerConnectionState.Connected;
                    }
                    else
                    {
                        InfoTrace.WriteLine(this, "Did not receive success response from server-mode ping service on {0}.",
                            serverHostName);

                        serverConnectionState = ServerConnectionState.ConnectedGoButNoServices;
                    }
                }

                // Test if network is available
                else if (NetworkInterface.GetIsNetworkAvailable())
                {
                    InfoTrace.WriteLine(this, "Network is currently available.");

                    IPHostEntry ipHostEntry = null;
                    IPAddress resolvedIPAddress = null;

                    // serverName could actually be an IP address since it's a valid host name as far as .NET is concerned.
                    if (!IPAddress.TryParse(serverName, out resolvedIPAddress))
                    {
                        try
                        {
                            ipHostEntry = Dns.GetHostEntry(serverName);
                        }
                        catch (SocketException)
                        {
                            InfoTrace.WriteLine(this, "Unable to resolve server '{0}' to IP address ... try again", serverName);
                        }
                    }
                    else
                    {
                        InfoTrace.WriteLine(this, "serverName '{0}' is an IP address ... skipping Dns.GetHostEntry()", serverName);
                    }

                    //
                    // Determine what IP address to attempt a connection on - either the resolved one or the fallback one
                    //
                    serverHostName = serverName;
                    string addressToPing = serverName;
                    // A null entry means DNS was skipped for a literal or failed. A non-empty
                    // fallback is tried before the raw name, so a literal with a fallback pings
                    // the fallback and not the literal.
                    if (ipHostEntry == null)
                    {
                        if (String.IsNullOrEmpty(fallbackIpAddress))
                        {
                            if (resolvedIPAddress != null)
                            {
                                InfoTrace.WriteLine(this, "serverName '{0}' is an IP address;  recommend use server name", serverName);
                                serverNameUsageRecommendation = ServerNameUsageRecommendation.UseServerName;
                            }
                            else
                            {
                                InfoTrace.WriteLine(this, "serverName '{0}' could not be resolved, is not an IP address, no fallback IP address provided;  unable to connect to server;  recommend use server name (for next attempt)", serverName);
                                serverNameUsageRecommendation = ServerNameUsageRecommendation.UseServerName;
                                // An empty address means neither a resolved name nor a fallback is
                                // available, so the state becomes CannotResolveGoHostName without
                                // a ping.
                                addressToPing = string.Empty;
                            }
                        }
                        else
                        {
                            InfoTrace.WriteLine(this, "serverName '{0}' could not be resolved, but fallback IP address '{1}' provided;  recommending use fallback IP address", serverName, fallbackIpAddress);
                            serverNameUsageRecommendation = ServerNameUsageRecommendation.UseFallbackIpAddress;
                            addressToPing = fallbackIpAddress;
                        }
                    }
                    else
                    {
                        // This returns null when DNS gives only IPv6 addresses, and then no
                        // address is pinged.
                        IPAddress ipAddress = this.GetIPv4AddressFromIPHostEntry(ipHostEntry);

                        // A null fallback also differs from any resolved address, so the first
                        // successful resolution always writes and commits the fallback when a
                        // locator is given.
                        if (ipAddress == null)
                        {
                            InfoTrace.WriteLine(this, "serverName '{0}' resolved to no IPv4 address", serverName);
                            serverNameUsageRecommendation = ServerNameUsageRecommendation.UseServerName;
                            addressToPing = string.Empty;
                        }
                        else if (ipAddress.ToString() != fallbackIpAddress)
                        {
                            InfoTrace.WriteLine(this, "fallback IP address '{0}' is different from resolved address '{1}';  recommending use server name;  update fallback IP address", fallbackIpAddress, ipAddress.ToString());
                            if (serverModeHostLocator != null)
                            {
                                serverModeHostLocator.ServerModeHostFallbackIPAddress = ipAddress.ToString();
                                serverModeHostLocator.CommitLocalMachineProvisioning();
                            }
                            serverNameUsageRecommendation = ServerNameUsageRecommendation.UseServerName;
                            addressToPing = ipAddress.ToString();
                        }
                        else
                        {
                            InfoTrace.WriteLine(this, "serverName '{0}' successfully resolved to the same value as the provisioned fallback IP address '{1}';  recommending use server name", serverName, fallbackIpAddress);
                            serverNameUsageRecommendation = ServerNameUsageRecommendation.UseServerName;
                            addressToPing = ipAddress.ToString();
                        }
                    }

                    if (string.IsNullOrEmpty(addressToPing))
                    {
                        InfoTrace.WriteLine(this, "Unable to resolve server '{0}' to IP address;  no fallback IP address available", serverName);
                        serverConnectionState = ServerConnectionState.CannotResolveGoHostName;
                    }
                    else
                    {
                        // Test that the server can be reached via 'ping'
                        Ping pingSender = new Ping();
                        // A Ping that does not succeed gives ConnectedGoNotReachable. Only a
                        // successful ICMP reply goes on to the remoting ping.
                        PingReply pingReply = pingSender.Send(addressToPing, this._icmpPingTimeout);
                        if (pingReply.Status == IPStatus.Success)
                        {
                            InfoTrace.WriteLine(this, "Received success response to ICMP ping from {0}.", addressToPing);
                            serverId = this.PingServerModePingService(addressToPing);
                            if (!string.IsNullOrEmpty(serverId))
                            {
                                InfoTrace.WriteLine(this, "Received success response from server-mode ping service {0} on {1}.",
                                    serverId, addressToPing);

                                serverConnectionState = ServerConnectionState.Connected;
                            }
                            else
                            {
                                InfoTrace.WriteLine(this, "Did not receive success response from server-mode ping service on {0}.",
                                    addressToPing);

                                serverConnectionState = ServerConnectionState.ConnectedGoButNoServices;
                            }
                        }
                        else
                        {
                            InfoTrace.WriteLine(this, "Did not receive success response to ICMP ping from {0}.", addressToPing);
                            serverConnectionState = ServerConnectionState.ConnectedGoNotReachable;
                        }
                    }
                }
                else
                {
                    InfoTrace.WriteLine(this, "Network is currently not available.");
                    serverConnectionState = ServerConnectionState.NetworkNotFound;
                }
            }
            finally
            {
                testResult = new ServerModeHostConnectionTestResult(serverConnectionState, serverNameUsageRecommendation, serverHostName, serverId);
            }

            return testResult;
        }

        /// <summary>
        /// Teardown plugin services and remoting.
        /// Called from controller on Dispose();
        /// </summary>
        private void TearDownRemotingAndNotifyExit()
        {
            // When paused, the well-known plugins were already halted, so halting them again is
            // skipped.
            if (!_serviceInPausedState)
            {
                TearDownHostAndNotifyNotReady();
            }

            if (_workstationModeAppDomainHelper != null)
            {
                // The workstation domain is torn down before the server domain, so the workstation
                // side disconnects while its server is still up.
                _workstationModeAppDomainHelper.InvokeMethod(_workstationModePluginHost, typeof(WorkstationModePluginHost), "TearDown");

                _workstationModeAppDomainHelper.Dispose();
                _workstationModeAppDomainHelper = null;
                _workstationModePluginHost = null;
            }

            if (_serverModeAppDomainHelper != null)
            {
                // Teardown desktop-side connections
                _serverModeAppDomainHelper.InvokeMethod(_serverModePluginHost, typeof(ServerModePluginHost), "TearDown");

                _serverModeAppDomainHelper.Dispose();
                _serverModeAppDomainHelper = null;
                _serverModePluginHost = null;
            }
        }

        /// <summary>
        /// Starts remoting and all plugins and notifies that the host is ready.
        /// </summary>
		private void SetUpHostAndNotifyReady()
        {
            // The bitwise OR of both modes resumes whichever hosts exist. Modes whose helper is
            // null are skipped, apart from the hello call.
            this.ResumeServicePluginsForMode(OperatingMode.Workstation | OperatingMode.Server, ConfigFlags.WellknownMask);
            this.NotifyHostReady();
        }

        /// <summary>
        /// Performs tasks and RemotableObjectHost operations that must occur when the host is coming online.
        /// </summary>
        /// <param name="modeToSetUp">The <see cref="OperatingMode"/>s to set up services which support.</param>
        /// <param name="configFlags">The <see cref="ConfigFlags"/>.</param>
        private void ResumeServicePluginsForMode(OperatingMode modeToSetUp, ConfigFlags configFlags)
        {
            InfoTrace.WriteLine(this, "Invoked;  modeToSetUp={0}, configFlags={1}", modeToSetUp, configFlags);

            // The field check makes this a no-op in workstation-only mode.
            if ((int)(OperatingMode.Server & modeToSetUp) > 0 && _serverModeAppDomainHelper != null)
            {
                _serverModeAppDomainHelper.InvokeMethod(_serverModePluginHost, typeof(ServerModePluginHost), "StartHostedServicePlugins", configFlags);
            }

            if ((int)(OperatingMode.Workstation & modeToSetUp) > 0)
            {
                if (_workstationModeAppDomainHelper != null)
                {
                    _workstationModeAppDomainHelper.InvokeMethod(_workstationModePluginHost, typeof(WorkstationModePluginHost), "StartHostedServicePlugins", configFlags);
                }

                // The hello call runs even when no workstation domain exists, but it does nothing
                // in that case.
                SayHelloToServerSideServiceHost();
            }
        }

        /// <summary>
        /// Performs tasks and RemotableObjectHost operations that must occur when the host is going offline.
        /// </summary>
        private void TearDownHostAndNotifyNotReady()
        {
            // Readiness is reset before the plugins stop, the reverse of set-up, so observers
            // never see ready while plugins are going down.
            NotifyHostNotReady();
            HaltServicePluginsForMode(OperatingMode.Workstation | OperatingMode.Server, ConfigFlags.WellknownMask);
        }

        /// <summary>
        /// Performs tasks and RemotableObjectHost operations that must occur when the host is going offline.
        /// </summary>
        /// <param name="modeToTearDown">The <see cref="OperatingMode"/>s to tear down services which support.</param>
        /// <param name="configFlags">The <see cref="ConfigFlags"/>.</param>
		private void HaltServicePluginsForMode(OperatingMode modeToTearDown, ConfigFlags configFlags)
        {
            InfoTrace.WriteLine(this, "Invoked;  modeToTearDown={0}, configFlags={1}", modeToTearDown, configFlags);

            // Tell desktop-side connections to disconnect
            if ((int)(OperatingMode.Workstation & modeToTearDown) > 0)
            {
                // Goodbye is sent before the workstation plugins stop, while the remoting channel
                // can still carry it.
                SayGoodbyeToServerSideServiceHost();

                // Tear down RemotableObjectHost instance
                if (_workstationModeAppDomainHelper != null)
                {
                    _workstationModeAppDomainHelper.InvokeMethod(_workstationModePluginHost, typeof(WorkstationModePluginHost), "StopHostedServicePlugins", configFlags);
                }
            }

            if ((int)(OperatingMode.Server & modeToTearDown) > 0 && _serverModeAppDomainHelper != null)
            {
                _serverModeAppDomainHelper.InvokeMethod(_serverModePluginHost, typeof(ServerModePluginHost), "StopHostedServicePlugins", configFlags);
            }
        }

        /// <summary>
        /// Performs tasks and RemotableObjectHost operations that must occur when the host is coming online.
        /// </summary>
        private void SayHelloToServerSideServiceHost()
        {
            if (_workstationModeAppDomainHelper != null)
            {
                var connectedState = ((IServiceHostController)this).Configuration.ServerConnectionState;
                _workstationModeAppDomainHelper.InvokeMethod(_workstationModePluginHost, typeof(WorkstationModePluginHost), "SayHelloToServerSideServiceHost", ((IServiceHostController)this).Configuration.ServerName, connectedState);

                // The flag keeps the state-changed handler attached at most once, however many
                // times hello is sent.
                if (!this._serverConnectionStateChangedRegistered)
                {
                    // This uses the static configuration field directly, so Configuration must
                    // have been read before any hello.
                    _serviceHostConfiguration.ServerConnectionStateChanged += this.OnServerConnectionStateChanged;
                    _serverConnectionStateChangedRegistered = true;
                }
            }
        }

        /// <summary>
        /// Performs tasks and RemotableObjectHost operations that must occur when the host is going offline.
        /// </summary>
        private void SayGoodbyeToServerSideServiceHost()
        {
            if (_workstationModeAppDomainHelper != null)
            {
                var connectedState = ((IServiceHostController)this).Configuration.ServerConnectionState;
                this._workstationModeAppDomainHelper.InvokeMethod(this._workstationModePluginHost, typeof(WorkstationModePluginHost), "SayGoodbyeToServerSideServiceHost", ((IServiceHostController)this).Configuration.ServerName, connectedState);

                if (this._serverConnectionStateChangedRegistered)
                {
                    // Detaching on goodbye stops state changes from triggering a hello while the
                    // host is down.
                    _serviceHostConfiguration.ServerConnectionStateChanged -= this.OnServerConnectionStateChanged;
                    _serverConnectionStateChangedRegistered = false;
                }
            }
        }

        /// <summary>
        /// Sets the host ready event, indicating to the service controller that the host is onlne.
        /// </summary>
        private void NotifyHostReady()
        {
            // Throws if the named event cannot be set within the configured timeout. With the
            // timeout setting absent, that timeout is zero.
            bool success = this._hostReadyEvent.Set(ServiceConstants.ServiceHostReadyMutexName, this._notifyHostReadyTimeout);
            if (!success)
            {
                throw new System.ServiceProcess.TimeoutException(string.Format(CultureInfo.InvariantCulture,
                    "Failed to set {0} event", ServiceConstants.ServiceHostReadyMutexName));
            }
        }

        /// <summary>
        /// Resets the host ready event, indicating to the service controller that the host is offline.
        /// </summary>
        private void NotifyHostNotReady()
        {
            this._hostReadyEvent.Reset();
        }

        /// <summary>
        /// Confirm that individually CAO-configured RemotableObjectHost plugin services use the manual lifetime management
        /// scheme.  This is required because the RemotableObjectHost has a file watcher that automatically deletes the
        /// configuration file for the managed lifetime object, so the manager will never know that it's expired.
        /// If this method throws, you should either fix the configuration or perhaps use the /FIX command line config switch.
        /// </summary>
        /// <param name="navigator">The <see cref="XPathNavigator"/> with the CAO plugin service configurations.</param>
        /// <exception cref="ServiceHostConfigurationException">Thrown if an error is detected in the config file.</exception>
        private void ValidateConfiguredServicesUseManualLifetimeManagement(XPathNavigator navigator)
        {
            // Matches Wellknown services whose attribute is missing or is anything other than the
            // exact lowercase 'true', so 'True' is rejected.
            const string SELECT_ERROR_CONFIGURATION_NODES =
                "//PluginServices/Wellknown[@ManualLifetimeManagement!='true'] | //PluginServices/Wellknown[not(@ManualLifetimeManagement)]";

            XPathNodeIterator iterator = navigator.Select(SELECT_ERROR_CONFIGURATION_NODES);
            // Only the first offending node is reported, even when several match.
            if (iterator.Count > 0)
            {
                iterator.MoveNext();
                throw new ServiceHostConfigurationException(string.Format(
                    CultureInfo.CurrentCulture,
                    "Invalid configuration specified: '{0}'.  Plugin services must set ManualLifetimeManagement='true'.",
                    iterator.Current.OuterXml));
            }
        }

		/// <summary>
		/// Pings the server-mode ping service on the given host, doing so from the WorkstationMode host.
		/// </summary>
		/// <returns>The identifier of the responding ping service instance, or <b>null</b> or empty if there was no success response.</returns>
		private string PingServerModePingService(string hostName)
		{
			// Returns whatever the workstation plugin host returns. Callers treat null or empty as
			// no response.
			return ((string)_workstationModeAppDomainHelper.InvokeMethod(_workstationModePluginHost, typeof(WorkstationModePluginHost), "PingServerModePingService", hostName));
		}

		/// <summary>
		/// Says hello to the server-side host again once the server connection state becomes connected.
		/// </summary>
		private void OnServerConnectionStateChanged(object sender, ServerConnectionStateChangedEventArgs e)
		{
			// Only a transition to Connected re-sends hello. Other states are ignored.
			if (e.ServerConnectionState == ServerConnectionState.Connected)
			{
				SayHelloToServerSideServiceHost();
			}
		}

        /// <summary>
        /// Determines if the <paramref name="hostName"/> is the same as the local machine name.  In addition to a straightforward
        /// hostname comparison, this method performs a check of all IP address bound to the machine and a check to see if the
        /// hostname is the "loopback" address.
        /// </summary>
        /// <param name="hostName">The server/hostname to check.</param>
        /// <returns><b>true</b> if the <paramref name="hostName"/> is a reference to the local machine.</returns>
        /// <exception cref="ArgumentException">Thrown if the <paramref name="hostName"/> is <b>null</b> or empty.</exception>
        private bool HostNameIsLocalMachine(string hostName)
        {
            // Throws ArgumentException for a null or empty name before any DNS lookup.
            ArgumentValidator.ValidateNonEmptyString(hostName, "hostName", typeof (Controller).FullName +
                                                                           ".HostNameIsLocalMachine");
            bool result = false;

            string localHostName = Dns.GetHostName();
            // A local DNS lookup runs on every call, and a SocketException from it propagates to
            // the caller.
            IPHostEntry localIpHostEntry = Dns.GetHostEntry(localHostName);
            IPAddress[] localIpAddresses = localIpHostEntry.AddressList;

            for (int i = 0; i < localIpAddresses.Length; ++i)
            {
                InfoTrace.WriteLine(this, "IP address {0}:  {1}", i, localIpAddresses[i].ToString());
            }

            // If the host name contains a dot it may be one of the local IP addresses ... check all IP addresses here
            bool isCandidate = false;
            // The IP comparison runs only for names containing a dot. It compares strings, so a
            // local address written in another form does not match.
            if (-1 != hostName.IndexOf('.'))
            {
                for (int i = 0; !isCandidate && i < localIpAddresses.Length; ++i)
                {
                    if (0 == string.Compare(hostName, localIpAddresses[i].ToString(), true, CultureInfo.InvariantCulture))
                    {
                        isCandidate = true;
                    }
                }
            }

            // intentional fall through
            if (isCandidate || 0 == string.Compare(hostName, IPAddress.Loopback.ToString(), true,CultureInfo.InvariantCulture) ||
                0 == string.Compare(hostName, localHostName, true, CultureInfo.InvariantCulture) ||
                0 == string.Compare(hostName, localIpHostEntry.HostName, true, CultureInfo.InvariantCulture))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Finds the last IPv4 address in the <paramref name="ipHostEntry"/> <see cref="IPAddress"/> list.
        /// If no IPv4 address exists, then the method returns <b>null</b>.
        /// </summary>
        /// <param name="ipHostEntry">The <see cref="IPHostEntry"/>.</param>
        /// <returns>The <see cref="IPAddress"/> from the <paramref name="ipHostEntry"/> that has <see cref="AddressFamily"/>
        /// <see cref="AddressFamily.InterNetwork"/>, or <b>null</b> if this address does not exist in the <paramref name="ipHostEntry"/>
        /// provided.</returns>
        private IPAddress GetIPv4AddressFromIPHostEntry(IPHostEntry ipHostEntry)
        {
            IPAddress resolvedIPAddress = null;

            // The loop never breaks early, so the last IPv4 address in DNS order wins.
            for (int i = 0; i < ipHostEntry.AddressList.Length; ++i)
            {
                IPAddress oneIpAddress = ipHostEntry.AddressList[i];
                InfoTrace.WriteLine(this, "ipHostEntry.HostName '{0}' has IP address '{1}' ({2})", ipHostEntry.HostName, oneIpAddress.ToString(), oneIpAddress.AddressFamily);
                if (oneIpAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    resolvedIPAddress = oneIpAddress;
                }
            }

            return resolvedIPAddress;
        }
        #endregion Private Methods
        
        #region Private Fields
		/// <summary>
		/// List of machine names of workstations that have connected to this service host.
		/// </summary>
		private static List<string> _connectedWorkstationMachineNames = new List<string>();

		/// <summary>
		/// <see cref="System.Threading.ReaderWriterLock"/> to pass work around the thread access disturbance on <see cref="_resultOfLastServerRequest"/> and the like.
		/// </summary>
		private static System.Threading.ReaderWriterLock _readerWriterLock = new System.Threading.ReaderWriterLock();

		//
		// New Remoting fields
		//
		private InterProcessEvent _hostReadyEvent = new InterProcessEvent();

		private readonly int _serverResolutionRetries;

		private readonly int _serverResolutionSleepInterval;

		private readonly int _icmpPingTimeout;

		private readonly int _notifyHostReadyTimeout;

		private object _serverModePluginHost;

		private IsolatedAppDomainHelper _serverModeAppDomainHelper;

		private object _workstationModePluginHost;
		private IsolatedAppDomainHelper _workstationModeAppDomainHelper;

		/// <summary>
		/// The configuration is static, but the locator is per instance. A second instance would
		/// reuse the configuration and leave its own locator null.
		/// </summary>
		private static IServiceHostConfiguration _serviceHostConfiguration;

		private static int _tickCountOfLastServerRequestResult = 0;
		private static ServerRequestResult _resultOfLastServerRequest;
		private bool _serviceInPausedState;

		private XPathNavigator _serverModeXPathNavigator;
		private XPathNavigator _workstationModeXPathNavigator;

		private IServerModeHostLocator _serverModeHostLocator;
		private bool _serverConnectionStateChangedRegistered = false;
		#endregion Private Fields
    }
}
