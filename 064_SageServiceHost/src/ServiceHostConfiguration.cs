namespace Sage.ServiceHost
{
    using System;
    using System.Net.NetworkInformation;
    using System.Threading;

    using Sage.Activation;
    using Sage.Diagnostics;

    /// <summary>
    /// Implements <b>IServiceHostConfiguration</b>.
    /// </summary>
    public sealed class ServiceHostConfiguration : MarshalByRefObject, IServiceHostConfiguration, IDisposable
    {
        /// <summary>
        /// The backing field for <see cref="IServiceHostConfiguration.ProcessOperatingMode"/>.
        /// </summary>
        private OperatingMode _operatingMode = OperatingMode.None;

        /// <summary>
        /// The backing field for <see cref="IServiceHostConfiguration.ServerConnectionState"/>.
        /// </summary>
        private ServerConnectionState _serverConnectionState = ServerConnectionState.None;

        /// <summary>
        /// The backing field for the configured server name.
        /// </summary>
        private string _provisionedServerName = null;

        /// <summary>
        /// The backing field for <see cref="IServiceHostConfiguration.ServerConnectionStateChanged"/>.
        /// </summary>
        private EventHandler<ServerConnectionStateChangedEventArgs> _serverConnectionStateChanged = null;

        /// <summary>
        /// Timer for testing the connection state of the server, after initial testing has occurred.
        /// </summary>
        private Timer _serverConnectionStateTimer = null;

        /// <summary>
        /// This method's signature is intended to match the signature of the ServiceHostConfiguration.
        /// DetermineServerConnectionState method.  ServiceHostConfiguration.Initialize sets it to a
        /// delegate for the ServiceHostConfiguration.DetermineServerConnectionState method.  That code
        /// can be replaced with a delegate that represents any other code as well.  All of that allows
        /// easier unit testing, because:
        /// 
        /// 1 .Environment functions such as Dns.GetHostName can vary in their behavior across systems.
        /// 
        /// 2.  Network functions such as ICMP checks can also vary in their behavior across systems.
        /// 
        /// 3.  Differentiating between loopback and remote modes can be implemented independently,
        ///     from those other details.
        /// 
        /// 4.  Replacing the delegate increases the unlikelihood that the mechanism under test might
        ///     be short-circuited.
        /// </summary>
        private DetermineServerConnectionStateCallback _determineServerConnectionStateCallback = null;

        /// <summary>
        /// Indicates whether this object has been registered for network availability changes, or not.
        /// </summary>
        private bool _registeredForNetworkAvailabilityChanged = false;

        // Summary:
        //     Identifies the server instance provided by a service, when it responds to a location ping.
        private string _pingServiceInstanceId = string.Empty;

        /// <summary>
        /// Indicates whether or not this object has been disposed.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Provides the host mode server name for which hosting services are operating.
        /// </summary>
        private IServerModeHostLocator _serverModeHostLocator = null;

        /// <summary>
        /// Recommendation from the determination of server connection state, regarding how to use
        /// the configured server name.
        ///
        /// The default is "UsePrimaryServerName".
        /// </summary>
        private ServerNameUsageRecommendation _serverNameUsageRecommendation = ServerNameUsageRecommendation.UsePrimaryServerName;

        /// <summary>
        /// Provides a synchronization object.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// The type name of this object.
        /// </summary>
        private readonly string _myTypeName = typeof(ServiceHostConfiguration).FullName;

        /// <summary>
        /// Server name to use for emulating a server-side disconnect.
        /// </summary>
        private const string UnknownServer = "<Unknown>";

        /// <summary>
        /// The seconds to use for the interval for testing server connection state.
        /// </summary>
        private readonly int _testServerInterval;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceHostConfiguration"/> class.
        /// </summary>
        public ServiceHostConfiguration()
        {
            // Initialize _testServerInterval.
            _testServerInterval = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["TestServerInterval"],
                                                  System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prevents <see cref="ServiceHostConfiguration"/> instances from expiring due to lease timeout.
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // A null lease never expires, so the remoting proxy to this object stays valid for the
            // life of the domain.
            return null;
        }

        #region IDisposable Members

        /// <summary>
        /// Closes the object and releases resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            // After an explicit Dispose the finalizer would have nothing to do, so it is
            // suppressed.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer.
        /// </summary>
        ~ServiceHostConfiguration()
        {
            // The argument is false so the finalizer does not touch the timer, the network
            // subscription or the locator, which may already be finalized. _disposed is still set.
            Dispose(false);
        }

        #endregion

        #region IServiceHostConfiguration Members

        /// <summary>
        /// See <b>IServiceHostConfiguration.Initialize</b>.
        /// </summary>
        void IServiceHostConfiguration.Initialize(
            IServerModeHostLocator                serverModeHostLocator,
            DetermineServerConnectionStateCallback determineServerConnectionStateCallback)
        {
            VerifyNotDisposed();

            // The callback is checked before anything is stored or subscribed. A failed call
            // leaves the object unchanged.
            ArgumentValidator.ValidateNonNullReference(
                determineServerConnectionStateCallback,
                "determineServerConnectionStateCallback",
                _myTypeName + ".IServiceHostConfiguration.Initialize");

            // Stash references to interface implementations for external services.
            _serverModeHostLocator = serverModeHostLocator;

            // See whether the name of the host server used by hosting services has changed.
            _serverModeHostLocator.ServerModeHostChanged += new EventHandler<StringEventArgs>(OnServerModeHostChanged);

            // Stash a reference to the callback to be used for determining server connection state.
            _determineServerConnectionStateCallback = determineServerConnectionStateCallback;
        }

        /// <summary>
        /// See <b>IServiceHostConfiguration.ProcessOperatingMode</b>.
        /// </summary>
        OperatingMode IServiceHostConfiguration.ProcessOperatingMode
        {
            get
            {
                VerifyNotDisposed();

                // If _operatingMode has not been determined yet, do so.
                if (OperatingMode.None == _operatingMode)
                {
                    // Operating mode is resolved lazily, on first read, and then cached. It is
                    // only recomputed when the server mode host changes.
                    DetermineOperatingMode();
                }

                return _operatingMode;
            }
        }

        /// <summary>
        /// See <b>IServiceHostConfiguration.ServerConnectionState</b>.
        /// </summary>
        ServerConnectionState IServiceHostConfiguration.ServerConnectionState
        {
            get
            {
                VerifyNotDisposed();

                // If _serverConnectionState has not been determined yet, do so.
                if (ServerConnectionState.None == _serverConnectionState)
                {
                    // None is both the "not yet determined" marker and the state used for an
                    // unregistered server. While the server name is UnknownServer, every read runs
                    // the determination again.
                    DetermineServerConnectionState();
                }

                return _serverConnectionState;
            }
        }

        /// <summary>
        /// See <b>IServiceHostConfiguration.ServerName</b>.
        /// </summary>
        string IServiceHostConfiguration.ServerName
        {
            get
            {
                VerifyNotDisposed();

                // If _operatingMode has not been determined yet, do so.
                if (OperatingMode.None == _operatingMode)
                {
                    DetermineOperatingMode();
                }

                string serverName = _provisionedServerName;

                // The recommendation only changes after a remote connection test. Until then it
                // holds its default, so the provisioned name is returned.
                if (ServerNameUsageRecommendation.UseFallbackIPAddress == _serverNameUsageRecommendation)
                {
                    // The fallback address replaces the provisioned name only while the last test
                    // recommends it. The next test can switch back.
                    serverName = _serverModeHostLocator.ServerModeHostFallbackIPAddress;
                }

                return serverName;
            }
        }

        /// <summary>
        /// See <b>IServiceHostConfiguration.ServerConnectionStateChanged</b>.
        /// </summary>
        event EventHandler<ServerConnectionStateChangedEventArgs> IServiceHostConfiguration.ServerConnectionStateChanged
        {
            add
            {
                VerifyNotDisposed();

                _serverConnectionStateChanged += value;
            }

            remove
            {
                VerifyNotDisposed();

                _serverConnectionStateChanged -= value;
            }
        }

        /// <summary>
        /// See <b>IServiceHostConfiguration.PauseServerConnectionStateMonitoring</b>.
        /// </summary>
        void IServiceHostConfiguration.PauseServerConnectionStateMonitoring()
        {
            VerifyNotDisposed();

            lock (_syncRoot)
            {
                // Both resources are checked and cleared, so pausing twice, or pausing and then
                // disposing, unsubscribes and disposes only once.
                if (_registeredForNetworkAvailabilityChanged)
                {
                    NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;
                    _registeredForNetworkAvailabilityChanged = false;
                }

                if (null != _serverConnectionStateTimer)
                {
                    _serverConnectionStateTimer.Dispose();
                    // The timer is set to null so that the next determination creates a fresh one.
                    _serverConnectionStateTimer = null;
                }
            }
        }

        /// <summary>
        /// See <b>IServiceHostConfiguration.ResumeServerConnectionStateMonitoring</b>.
        /// </summary>
        void IServiceHostConfiguration.ResumeServerConnectionStateMonitoring()
        {
            VerifyNotDisposed();

            lock (_syncRoot)
            {
                // Determine the server connection state.
                DetermineServerConnectionState();
            }
        }

        #endregion

        /// <summary>
        /// Closes the object and releases resources.
        /// </summary>
        private void Dispose(bool disposing)
        {
            lock (_syncRoot)
            {
                // The release runs only once. A second Dispose only sets _disposed again.
                if (!_disposed)
                {
                    if (disposing)
                    {
                        // Pause server connection state monitoring.
                        if (_registeredForNetworkAvailabilityChanged)
                        {
                            NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;
                            _registeredForNetworkAvailabilityChanged = false;
                        }
                        if (null != _serverConnectionStateTimer)
                        {
                            _serverConnectionStateTimer.Dispose();
                            _serverConnectionStateTimer = null;
                        }

                        // Disconnect from events from external services.
                        if (null != _serverModeHostLocator)
                        {
                            // The locator is unsubscribed so it no longer calls
                            // OnServerModeHostChanged on a disposed object.
                            _serverModeHostLocator.ServerModeHostChanged -= OnServerModeHostChanged;
                            _serverModeHostLocator = null;
                        }
                    }
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Verifies that not-disposed processing can take place against the state of the object.
        /// </summary>
        private void VerifyNotDisposed()
        {
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(_myTypeName);
                }
            }
        }

        /// <summary>
        /// Determines <b>IServiceHostConfig.OperatingMode</b>
        /// </summary>
        private void DetermineOperatingMode()
        {
            VerifyNotDisposed();

            // Machine name, DNS name and addresses are traced for diagnosing why a name was
            // classed as local or remote.
            InfoTrace.WriteLine(this, "Environment.MachineName={0}",
                Environment.MachineName);
            string dnsHostName = System.Net.Dns.GetHostName();
            InfoTrace.WriteLine(this, "Dns.GetHostName()={0}",
                dnsHostName);
            System.Net.IPHostEntry hostInfo =
                System.Net.Dns.GetHostEntry(dnsHostName);
            InfoTrace.WriteLine(this, "hostInfo.HostName={0}",
                hostInfo.HostName);
            System.Net.IPAddress[] hostIPAddresses = hostInfo.AddressList;
            for (int idx = 0; idx < hostIPAddresses.Length; idx++)
            {
                InfoTrace.WriteLine(this, "IP address {0}:  {1}",
                    idx, hostIPAddresses[idx].ToString());
            }

            // A new host starts with the default recommendation until it is tested again.
            _serverNameUsageRecommendation = ServerNameUsageRecommendation.UsePrimaryServerName;

            if (_serverModeHostLocator.IsServerModeHostRegistered)
            {
                // Store off the non-null value.
                string serverName = _serverModeHostLocator.ServerModeHost;

                ArgumentValidator.ValidateNonEmptyString(
                    serverName,
                    "serverName",
                    _myTypeName + ".DetermineOperatingMode");

                bool isIPAddress = false;

                // Arbitrarily determine whether serverName is actually an IP address.
                if (-1 != serverName.IndexOf('.'))
                {
                    for (int idx = 0;
                         false == isIPAddress && idx < hostIPAddresses.Length;
                         idx++)
                    {
                        // This comparison is case-insensitive and culture-invariant, like the name
                        // comparisons below.
                        if (0 == string.Compare(serverName, hostIPAddresses[idx].ToString(), true, System.Globalization.CultureInfo.InvariantCulture))
                        {
                            isIPAddress = true;
                        }
                    }
                }

                // Determine whether the mode is local or remote.
                if (isIPAddress                                                                           ||
                    (0 == string.Compare(serverName, System.Net.IPAddress.Loopback.ToString(), true, System.Globalization.CultureInfo.InvariantCulture)) ||
                    (0 == string.Compare(serverName, dnsHostName,              true, System.Globalization.CultureInfo.InvariantCulture)) ||
                    (0 == string.Compare(serverName, hostInfo.HostName,        true, System.Globalization.CultureInfo.InvariantCulture)))
                {
                    _operatingMode = OperatingMode.LocalMode;
                    _provisionedServerName = serverName;
                }
                else
                {
                    _operatingMode = OperatingMode.RemoteMode;
                    _provisionedServerName = serverName;
                }
            }
            else
            {
                // Provision a service-side disconnect.
                _provisionedServerName = UnknownServer;

                // With no registered host, the marker name and RemoteMode make
                // DetermineServerConnectionState report None instead of testing a server.
                _operatingMode = OperatingMode.RemoteMode;
            }

            InfoTrace.WriteLine(this, "_operatingMode:  {0}",
                _operatingMode);
            InfoTrace.WriteLine(this, "_configuredServerName:  {0}",
                _provisionedServerName);
        }

        /// <summary>
        /// Timer callback used to live-test server connections.
        /// </summary>
        private void OnServerConnectionStateTimerIntervalElapsed(object state)
        {
            // The timer keeps firing until it is disposed. A tick after Dispose returns here
            // instead of testing.
            lock (_syncRoot)
            {
                if (_disposed)
                {
                    return;
                }

                // Emulate another call to IServiceHostConfiguration.ServerConnectionState, since the state
                // is tested after each interval.
                DetermineServerConnectionState();
            }
        }

        /// <summary>
        /// Determines <b>IServiceHostConfig.ServerConnectionState</b>
        /// </summary>
        private void DetermineServerConnectionState()
        {
            VerifyNotDisposed();

            InfoTrace.WriteLine(this, "Invoked");

            lock (_syncRoot)
            {
                // Only the marker set when no host is registered reaches this branch. A configured
                // server literally named "<Unknown>" would be treated the same way. No tests,
                // timer or network subscription start here.
                if (UnknownServer == _provisionedServerName)
                {
                    // Emulate a disconnect from the server.
                    UpdateServerConnectionState(ServerConnectionState.None);
                }
                else if (OperatingMode.LocalMode == (_operatingMode & OperatingMode.LocalMode))
                {
                    // State is always Connected, and no live-tests occur, in LocalMode.
                    UpdateServerConnectionState(ServerConnectionState.Connected);
                }
                else
                {
                    // Determine the server connection state.
                    ServerModeHostConnectionTestResult serverModeHostConnectionTestResult =
                        _determineServerConnectionStateCallback.Invoke(
                            _serverModeHostLocator,
                            _provisionedServerName,
                            _serverModeHostLocator.ServerModeHostFallbackIPAddress);

                    // Store the ServerNameUsageRecommendation for access by IServiceHostConfiguration.
                    // ServerName.
                    _serverNameUsageRecommendation = serverModeHostConnectionTestResult.ServerNameUsageRecommendation;

                    // Save them off for convenience.
                    string hostName = serverModeHostConnectionTestResult.HostName;
                    // The instance id lets UpdateServerConnectionState tell a restarted server
                    // from one that stayed up.
                    string pingServiceInstanceId = serverModeHostConnectionTestResult.PingServiceInstanceId;
                    ServerConnectionState serverConnectionState = serverModeHostConnectionTestResult.ServerConnectionState;

                    // Update the object's ServerConnectionState.
                    UpdateServerConnectionState(serverConnectionState, pingServiceInstanceId);

                    // The flag keeps the handler from being added again on every test. Each timer
                    // tick and network change runs through here.
                    if (false == _registeredForNetworkAvailabilityChanged)
                    {
                        NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;
                        _registeredForNetworkAvailabilityChanged = true;
                    }

                    // See whether the timer needs to be started.
                    if (null == _serverConnectionStateTimer)
                    {
                        // The due time and the period are both _testServerInterval seconds. A
                        // setting of 30 gives a first test 30 seconds from now and then one every
                        // 30 seconds. A missing setting converts to 0, which gives one immediate
                        // test and no repeats.
                        _serverConnectionStateTimer =
                            new Timer(new TimerCallback(OnServerConnectionStateTimerIntervalElapsed),
                                      null,
                                      new TimeSpan(0, 0, _testServerInterval),
                                      new TimeSpan(0, 0, _testServerInterval));
                    }
                }
            }

            // This trace is written outside the lock, so it may show a value already changed by
            // another thread.
            InfoTrace.WriteLine(this, "_serverConnectionState:  {0}",
                _serverConnectionState);
        }

        /// <summary>
        /// Wrapper to call <see cref="UpdateServerConnectionState(ServerConnectionState, string)"/>
        /// with an empty string value for <b>pingServiceInstanceId</b>.
        /// </summary>
        /// <param name="newState">
        /// Value to become <b>_serverConnectionState</b> if different from its current value.
        /// </param>
        private void UpdateServerConnectionState(
            ServerConnectionState newState)
        {
            // An empty id is used for the None and local Connected states. A local host kept at
            // Connected never triggers the restart check.
            UpdateServerConnectionState(newState, string.Empty);
        }

        /// <summary>
        /// For ensuring _serverConnectionState is always up-to-date.  All code in this class that
        /// manipulates that field should call here first, in order to be uniformly thread-safe, and
        /// to abstract out checking whether the server was disconnected and then re-connected.
        /// </summary>
        /// <param name="newState">
        /// Value to become <b>_serverConnectionState</b> if different from its current value.
        /// </param>
        /// <param name="pingServiceInstanceId">
        /// Value to become <see cref="_pingServiceInstanceId"/> if any state change occurs.
        /// </param>
        private void UpdateServerConnectionState(
            ServerConnectionState newState,
            string pingServiceInstanceId)
        {
            VerifyNotDisposed();

            // Before proceeding, see whether a server was disconnected and then re-connected.
            if ((ServerConnectionState.Connected == newState) &&
                (ServerConnectionState.Connected == _serverConnectionState) &&
                 (_pingServiceInstanceId != pingServiceInstanceId))
            {
                InfoTrace.WriteLine(this, "pingServiceInstanceId has changed;  emulating a server-side disconnect");
                UpdateServerConnectionState(ServerConnectionState.Disconnected, pingServiceInstanceId);
            }

            if (newState != _serverConnectionState)
            {
                ServerConnectionState oldServerConnectionState = _serverConnectionState;
                _serverConnectionState = newState;
                // The instance id is only stored when the state changes. A later Connected result
                // is compared with the id recorded at the last transition.
                _pingServiceInstanceId = pingServiceInstanceId;

                if (null != _serverConnectionStateChanged)
                {
                    // UpdateServerConnectionState is only reached from inside the _syncRoot lock
                    // in DetermineServerConnectionState. Handlers therefore run under that lock,
                    // on whatever thread triggered the test: a caller, the timer or a
                    // network-change thread.
                    InfoTrace.WriteLine(this, "Notifying new _serverConnectionState:  {0}",
                        _serverConnectionState);

                    // Notify subscribers of the state change.
                    System.Collections.ObjectModel.ReadOnlyCollection<Delegate> badDelegates;
                    // Delegates reported back in badDelegates are removed from the backing field,
                    // which is passed by ref so the field itself is replaced.
                    EventsHelper.Notify<ServerConnectionStateChangedEventArgs>(_serverConnectionStateChanged,
                                                                               this,
                                                                               new ServerConnectionStateChangedEventArgs(_serverConnectionState,
                                                                                                                         oldServerConnectionState),
                                                                               out badDelegates);
                    EventsHelper.RemoveDelegatesFromEventHandler<ServerConnectionStateChangedEventArgs>(
                        ref _serverConnectionStateChanged,
                        badDelegates);
                }
            }
        }

        /// <summary>
        /// Event handler for when the value returned from IServerModeHostLocator.ServerModeHost changes.
        /// </summary>
        private void OnServerModeHostChanged(
            object    sender,
            StringEventArgs e)
        {
            InfoTrace.WriteLine(this, "OnServerModeHostChanged;  e.Value={0}",
                e.Value);

            // Pause monitoring, and re-constitute the server name to use.
            ((IServiceHostConfiguration)this).PauseServerConnectionStateMonitoring();
            DetermineOperatingMode();

            // Determine the server connection state, and resume monitoring.
            DetermineServerConnectionState();
        }

        /// <summary>
        /// Event handler for when network availability changes.
        /// </summary>
        private void OnNetworkAvailabilityChanged(object sender,
                                                  NetworkAvailabilityEventArgs e)
        {
            InfoTrace.WriteLine(this, "OnNetworkAvailabilityChanged;  e.IsAvailable={0}",
                e.IsAvailable);

            // This is checked after the trace, so a network change received after Dispose is still
            // logged before the throw.
            VerifyNotDisposed();

            // Determine the server connection state.
            DetermineServerConnectionState();
        }
    }
}
