/*
 * Backs the SQL Server connection dialog. Server name, authentication mode and login start from
 * saved user settings, and the two text properties are bound to the view. Connect builds a server
 * object and tests it, then validates it. It then either offers to create the configuration
 * database or vets the existing one: same host, minimum version, upgrade, and a single-instance
 * lock. Only then does it hand the server to the main view model. Side paths start a SQL Express
 * installer or, for a configuration database older than 18.1, run a script that drops the
 * product's databases and logins and then shut the application down.
 */
namespace AdminUI.ViewModels.Dialog
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;    
    using System.Windows.Input;
    using Logging;
    using VelreLor.MvvmInfrastructure.Commands;
    using Properties;
    using Sage.BISQL;
    using Sage.CommandLine;
    using Sage.Environment;
    using Sage.SQL;
    using Sage.SQL.Exceptions;
    using Sage.SystemWrapper;
    using Sage.SystemWrapper.Windows;
    using Services;
    using Services.Interfaces;    
    using Views.Interfaces;

    /// <summary>
    /// Wrapper class for the MS SQL server dialog
    /// </summary>
    public class MssqlConnectViewModel : BaseViewModel
    {
        /// <summary>
        /// Doubles as a busy marker: CanConnect refuses to run while the button shows this text, so
        /// a second Connect cannot start during an attempt.
        /// </summary>
        private const string ConnectingText = "Connecting...";
        private const string ConnectText = "Connect";
        private readonly MainViewModel _mainWindowModel;
        private readonly IMessageBox _msgbox;
        /// <summary>
        /// Wrapped system services (file, process, environment) taken from the main model, so file
        /// checks and process starts go through the shared service container.
        /// </summary>
        private readonly ServiceContainer _services;

        private string _authenticationMode;
        private RelayCommand _cancelCommand;
        private string _connectButtonText;
        private RelayCommand _connectCommand;
        private RelayCommand _helpCommand;
        private RelayCommand _installSqlExpressCommand;
        private bool _isEnabledUserNameAndPasswordFields;
        private string _password;
        private string _serverName;
        private string _userName;

        /// <summary>
        /// SQL Local Servers
        /// </summary>
        public IEnumerable<string> LocalSqlServers { get; } = Sage.SQL.Server.GetLocalSQLServers;

        /// <summary>
        /// SQL server authentication modes
        /// </summary>
        public ObservableCollection<string> AuthenticationModes { get; private set; } =
            new ObservableCollection<string>(new List<string> { Resources.WindowAuthenticationMode, Resources.SQLServerAuthenticationMode });

        /// <summary>
        /// MSSQL Connect view model
        /// </summary>
        /// <param name="mainWindowModel"></param>
        public MssqlConnectViewModel(MainViewModel mainWindowModel)
        {
            // Only the main model is null-checked; services and the message box are read from it
            // straight away.
            _mainWindowModel = mainWindowModel ?? throw new ArgumentNullException(nameof(mainWindowModel));
            _services = mainWindowModel.Services;
            _msgbox = mainWindowModel.Services.System.Windows.MessageBox;

            // The constructor repeats the mode logic of the AuthenticationMode setter on the
            // backing fields, so no change notifications are raised and no settings are saved
            // while building.
            _serverName = AdminUI.Properties.Settings.Default.LastMSSQLServerName;
            _authenticationMode = AdminUI.Properties.Settings.Default.LastAuthenticationMode;
            _connectButtonText = ConnectText;

            // Any stored value other than the Windows text, including an empty one, takes the else
            // branch and enables the login fields; the blank-to-SQL default applied in the setter
            // is not applied here.
            if (_authenticationMode == Resources.WindowAuthenticationMode)
            {
                _isEnabledUserNameAndPasswordFields = false;
                _userName = Thread.CurrentPrincipal.Identity.Name;
            }
            else
            {
                _isEnabledUserNameAndPasswordFields = true;
                _userName = AdminUI.Properties.Settings.Default.LastMSSQLServerAuthLoginName;
            }
        }

        /// <summary>
        /// View
        /// </summary>
        public IWindow View { get; set; }

        /// <summary>
        /// Authentication mode
        /// </summary>
        public string AuthenticationMode
        {
            get => _authenticationMode;

            set
            {
                // A null or whitespace selection falls back to SQL Server authentication rather
                // than leaving the mode blank.
                _authenticationMode = string.IsNullOrWhiteSpace(value) ? Resources.SQLServerAuthenticationMode : value;

                // The field is assigned before UserName is set below, so UserName's setter sees
                // the new mode; in Windows mode the principal's name is therefore never written to
                // the saved SQL login.
                if (_authenticationMode == Resources.WindowAuthenticationMode)
                {
                    IsEnabledUserNameAndPasswordFields = false;
                    // Setting through the property raises UserName change notifications so the
                    // bound text box refreshes.
                    UserName = Thread.CurrentPrincipal.Identity.Name;
                }
                else
                {
                    IsEnabledUserNameAndPasswordFields = true;
                    // Restores the last SQL login; as it equals the stored value, UserName's
                    // setter finds nothing new to save.
                    UserName = AdminUI.Properties.Settings.Default.LastMSSQLServerAuthLoginName;
                }

                // Notifications are raised on every set, even when the value is unchanged, and
                // UserNameLabel is included because its text depends on the mode.
                OnPropertyChanged(nameof(AuthenticationMode));
                OnPropertyChanged(nameof(UserNameLabel));
            }
        }

        /// <summary>
        /// Cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(
                    _ =>
                    {
                        // Cancel ends the whole application, not only this dialog, since no
                        // connection means nothing else can run.
                        System.Windows.Application.Current.Shutdown();
                    },
                    _ => true));
            }
        }

        /// <summary>
        /// Connect button text
        /// </summary>
        public string ConnectButtonText
        {
            get => _connectButtonText;

            set
            {
                if (_connectButtonText == value)
                {
                    return;
                }

                _connectButtonText = value;
                OnPropertyChanged(nameof(ConnectButtonText));
            }
        }

        /// <summary>
        /// Connect command
        /// </summary>
        public ICommand ConnectCommand
        {
            get
            {
                // CanConnect is the predicate, so the command is disabled while connecting or
                // while the server or user name is blank.
                return _connectCommand ?? (_connectCommand = new RelayCommand(
                    Connect,
                    _ => CanConnect()));
            }
        }

        /// <summary>
        /// Help command
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                return _helpCommand ?? (_helpCommand = new RelayCommand(
                    ShowHelp));
            }
        }

        /// <summary>
        /// Install Sql Express command
        /// </summary>
        public ICommand InstallSqlExpressCommand
        {
            get
            {
                return _installSqlExpressCommand ?? (_installSqlExpressCommand = new RelayCommand(
                    InstallSqlExpress));
            }
        }

        /// <summary>
        /// Is enabled username and password fields
        /// </summary>
        public bool IsEnabledUserNameAndPasswordFields
        {
            get => _isEnabledUserNameAndPasswordFields;

            set
            {
                if (_isEnabledUserNameAndPasswordFields == value)
                {
                    return;
                }

                _isEnabledUserNameAndPasswordFields = value;
                OnPropertyChanged(nameof(IsEnabledUserNameAndPasswordFields));
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get => _password;

            set
            {
                // Connect reads the password from the PasswordBox passed as the command parameter,
                // not from this property.
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// Server name
        /// </summary>
        public string ServerName
        {
            get => _serverName;

            set
            {
                _serverName = value;
                OnPropertyChanged(nameof(ServerName));
            }
        }

        /// <summary>
        /// User name
        /// </summary>
        public string UserName
        {
            get => _userName;

            set
            {
                _userName = value;

                // In SQL mode each change to the login is saved at once, so the last typed login
                // survives even if connecting fails; a change identical to the stored value is not
                // saved again.
                if (_authenticationMode == Resources.SQLServerAuthenticationMode)
                {
                    if (AdminUI.Properties.Settings.Default.LastMSSQLServerAuthLoginName != _userName)
                    {
                        AdminUI.Properties.Settings.Default.LastMSSQLServerAuthLoginName = _userName;
                        AdminUI.Properties.Settings.Default.Save();
                    }
                }

                OnPropertyChanged(nameof(UserName));
            }
        }

        /// <summary>
        /// User name label
        /// </summary>
        public string UserNameLabel =>
            _authenticationMode == Resources.SQLServerAuthenticationMode ? "_Login:" : "_User name:";

        /// <summary>
        /// Determine if Connect method can be executed
        /// </summary>
        /// <returns>True if execution is possible</returns>
        public bool CanConnect()
        {
            // Enabled only when no attempt is running (button text is not "Connecting...",
            // ignoring case) and both server and user name hold non-whitespace text.
            return !_connectButtonText.Equals(ConnectingText, StringComparison.OrdinalIgnoreCase)
                   && !string.IsNullOrWhiteSpace(ServerName)
                   && !string.IsNullOrWhiteSpace(UserName);
        }

        /// <summary>
        /// Connect method that will test connection to sql server
        /// </summary>
        /// <param name="pwBox">Password box holding the password</param>
        public void Connect(object pwBox)
        {
            // Any mode other than the SQL Server text maps to integrated security.
            var authenticationMode = AuthenticationMode == Resources.SQLServerAuthenticationMode
                ? Sage.SQL.Server.Authentication.SqlServer
                : Sage.SQL.Server.Authentication.Integrated;

            var userName = UserName;
            // A null parameter yields a null password through the null-conditional; a parameter
            // that is not a PasswordBox throws on the cast.
            var password = ((PasswordBox)pwBox)?.Password;
            Sage.SQL.Server server = null;

            try
            {
                // Busy state and button text are set before the connection work; finally resets
                // both on every exit path, including the early returns.
                _mainWindowModel.SetBusy(true);
                ConnectButtonText = ConnectingText;
                server = Server_Extensions.GetServer(ServerName, authenticationMode, userName, password);

                // When this check fails, nothing is handed to the main model, yet the dialog still
                // closes and the login choices are saved below.
                if (server.ConnectionPossible(5))
                {
                    if (!ValidateServer(server))
                    {
                        return;
                    }

                    // A missing configuration database leads to the create prompt; an existing one
                    // goes through owner, version, upgrade and lock checks. A false result from
                    // either aborts with the dialog left open.
                    if (!server.DoesDatabaseExist("SageELNETIAGlobalConfiguration"))
                    {
                        if (!CreateConfigurationDatabase(server))
                        {
                            return;
                        }
                    }
                    else if (!HandleExistingDatabaseOnConnect(server))
                    {
                        return;
                    }

                    // Records the server's data source as the replication server name under the
                    // accounting app-data folder before the main model takes the server.
                    new ReplicationServer(_mainWindowModel.Services.Environment.AccountingAppDataFolder).SetReplicationServerName(server.DataSource);
                    _mainWindowModel.ConfigurationDatabase = server.GetConfigurationDatabase();
                    _mainWindowModel.IsLocalServer = server.IsServerLocal();
                    // Assigned last: once this is non-null, the finally block leaves the server
                    // undisposed because the main model now owns it.
                    _mainWindowModel.SQLServer = server;
                }

                UpdateLastLoginSelection();
                View?.Close();
            }
            catch (LoginFailureException ex)
            {
                SystemAdministratorEventSource.Log.Error(nameof(MssqlConnectViewModel), ConnectText, ex.ToString());
                _msgbox.Show(ex.ToString());
            }
            finally
            {
                _mainWindowModel.SetBusy(false);
                ConnectButtonText = ConnectText;
                // The server is disposed only while the main model holds no server, which covers
                // every path where this attempt did not hand it over.
                if (_mainWindowModel.SQLServer == null)
                {
                    server?.Dispose();
                }
            }
        }

        /// <summary>
        /// Show help method
        /// </summary>
        /// <param name="a">Sender</param>
        public void ShowHelp(object a)
        {
            _msgbox.Show(Resources.ConnectToSQLServerHelpMessage, Resources.ConnectToSQLServerHelpTitle, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Install Sql Server Express Method
        /// </summary>
        /// <param name="a">Sender</param>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        public void InstallSqlExpress(object a)
        {
            try
            {
                // Looks for the installer in the 32-bit Program Files folder; the path is fixed,
                // not searched.
                var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "Sage", "Sage SQL Installer");
                var installer = "SageUniversalSQLInstaller.exe";
                // Existence is checked through the wrapped file service, so the missing-installer
                // message comes from this branch rather than from a failed start.
                if (_services.System.IO.File.Exists(Path.Combine(folder, installer)))
                {
                    // The dialog closes before the installer starts, so the user is not left with
                    // a connect dialog behind the installer.
                    View?.Close();
                    _services.System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                    {
                        WorkingDirectory = folder,
                        FileName = installer
                    });
                }
                else
                {
                    var message = Resources.UnableToInstallSQLExpressInstallerNotFound;
                    SystemAdministratorEventSource.Log.Error(nameof(MssqlConnectViewModel), nameof(InstallSqlExpress), message);
                    _msgbox.ShowError(message, Resources.Error_CannotInstallSQLExpressTitle);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including from Process.Start, is reported with the exception's type
                // name and message inserted into the resource text.
                var message = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture, 
                    Resources.UnableToInstallSQLExpressGeneric,
                    ex.GetType().ToString(), 
                    ex.Message);

                SystemAdministratorEventSource.Log.Error(nameof(MssqlConnectViewModel), nameof(InstallSqlExpress), message);

                _msgbox.Show(
                    message,
                    Resources.Error_CannotInstallSQLExpressTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error,
                    MessageBoxResult.OK);
            }
        }

        /// <summary>
        /// Asks to create the configuration database, defaulting to No. Yes runs the creation
        /// progress dialog; its nullable result is returned when set, and a null result or a No
        /// answer gives false.
        /// </summary>
        private bool CreateConfigurationDatabase(Sage.SQL.Server server)
        {
            var message = string.Format(
                System.Globalization.CultureInfo.InvariantCulture, 
                Resources.CreateConfigurationDatabaseQuestion,
                server.ServerName);

            var result = _msgbox.Show(
                message,
                Resources.CreateConfigurationDatabaseTitle,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question,
                MessageBoxResult.No);

            if (result == MessageBoxResult.Yes)
            {
                var isCreated = _mainWindowModel.LaunchCreateConfigurationDatabaseProgress(server);
                if (isCreated != null)
                {
                    return (bool)isCreated;
                }
            }

            return false;
        }

        /// <summary>
        /// Handles an exist sage database when connecting
        /// </summary>
        /// <param name="server">Specified Server</param>
        /// <returns>bool</returns>
        private bool HandleExistingDatabaseOnConnect(Sage.SQL.Server server)
        {
            var confDb = server.GetConfigurationDatabase();
            // The stored creator value may hold several parts separated by '¦'; only the first is
            // compared with COMPUTERNAME, so "HOST1¦x" gives "HOST1". The comparison is ordinal
            // and case-sensitive.
            var importedHost = confDb.GetExtendedProperty_String("Sage.Common.CreatedBy.HOSTNAME").Split('¦')[0];
            var localHost = _mainWindowModel.Services.System.Environment.GetEnvironmentVariable("COMPUTERNAME");
            if (importedHost != localHost)
            {
                // A database created on another host is rejected with an error naming the server,
                // and connecting stops.
                var message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.Error_WrongSQLOwner, ServerName);
                SystemAdministratorEventSource.Log.Error(nameof(MssqlConnectViewModel), ConnectText, message);
                _msgbox.Show(message, Resources.Title_ErrorDialog, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return false;
            }

            // A configuration database older than 18.1 cannot be kept: offer to remove it
            // together with all company databases, then close the application.
            var configDatabaseVersion = confDb.GetVersion();
            var minVersion = new Database.Version("18.1.0.0");
            // The Simulate17xDatabase application setting forces this branch even for a current
            // database.
            if (configDatabaseVersion < minVersion || Sage.GlobalSettings.Application.IsSet("Simulate17xDatabase"))
            {
                var result = _msgbox.Show(Resources.WarnRegardingUpgradeFromVersion17, Resources.WarnRegardingUpgradeFromVersion17_Title,
                    MessageBoxButton.YesNo, MessageBoxImage.Error, MessageBoxResult.Yes);
                if (result == MessageBoxResult.Yes)
                {
                    // The script and folder removal run only on Yes; either answer ends in
                    // shutdown with exit code -1.
                    CleanSQL(server);
                }
                System.Windows.Application.Current.Shutdown(-1);
                return false;
            }

            // Databases from 18.1 onward that still need an upgrade run the upgrade progress
            // dialog; any result other than true, including null, aborts connecting.
            if (server.RequireUpgradeConfigurationDatabase())
            {
                var upgradeStatus = _mainWindowModel.LaunchUpgradeConfigurationDatabaseProgress(server);
                if (upgradeStatus != true)
                {
                    return false;
                }
            }

            // The version read before any upgrade is used here, so a database below 18.2 that was
            // just upgraded still has all scheduled replication tasks removed.
            // Simulate181xDatabase forces the removal.
            if (configDatabaseVersion < new Database.Version("18.2.0.0") || Sage.GlobalSettings.Application.IsSet("Simulate181xDatabase"))
            {
                _mainWindowModel.Services.Replication.RemoveAllScheduledTasks();
            }

            // The lock is taken last, after all prompts, on the configuration database with the
            // current login; on success the handle is kept in App.SingleInstanceMutex for the
            // app's lifetime.
            if (!Sage.SQL.Mutex.TryAcquire(ServerName, server.GetConfigurationDatabase().Name, server.AuthenticationMode, UserName, server.Password, "System Administrator UI Single Instance", "System Administrator UI Single Instance", out App.SingleInstanceMutex))
            {
                // On failure the handle may still describe the holder; its host and process fill
                // the message, and a null handle leaves those parts empty.
                var message = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.SingleInstanceErrorMessage, App.SingleInstanceMutex?.Host, App.SingleInstanceMutex?.Process);
                SystemAdministratorEventSource.Log.Error(nameof(MssqlConnectViewModel), ConnectText, message);
                _msgbox.Show(message, Resources.SingleInstanceErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// SQL run against master, with batches split by GO. It removes a startup procedure if
        /// present and drops logins named in the configuration database's user table that lack the
        /// sysadmin role. It then deletes the directory, backup history and database for each
        /// replicated database listed in the configuration. The configuration and telemetry
        /// databases follow, along with one more named database, a fixed set of service logins, and
        /// any login whose name matches the two LIKE patterns. Databases are set to single user
        /// with immediate rollback so open connections cannot block the drop.
        /// </summary>
        private const string CleanSQLScript = @"
IF (OBJECT_ID('[dbo].[PervasiveTraceLogControl]') IS NOT NULL)
BEGIN
	EXEC sp_procoption 'PervasiveTraceLogControl', 'startup', 'false';
	PRINT N'DROP PROCEDURE [master].[dbo].[PervasiveTraceLogControl];'
	DROP PROCEDURE [dbo].[PervasiveTraceLogControl];
END;
GO

DECLARE [CR:Logins] CURSOR STATIC LOCAL FOR
	SELECT
		[SageELNETIAGlobalConfiguration].[Security].[User].[Name]
	FROM
		[SageELNETIAGlobalConfiguration].[Security].[User]
	JOIN
		sys.server_principals [Logins] ON [Logins].name = [SageELNETIAGlobalConfiguration].[Security].[User].[Name]
	LEFT JOIN 
		sys.server_role_members ON sys.server_role_members.member_principal_id = [Logins].[principal_id]
	LEFT JOIN 
		sys.server_principals [Roles] ON [Roles].[principal_id] = sys.server_role_members.[role_principal_id] AND [Roles].[type] = N'R'
	WHERE COALESCE([Roles].[name],N'') != 'sysadmin';

DECLARE @Name sysname;

OPEN [CR:Logins];
FETCH NEXT FROM [CR:Logins] INTO @Name;
WHILE (@@FETCH_STATUS = 0)
BEGIN
	DECLARE @statement nvarchar(max) = N'';
	SET @statement = 'DROP LOGIN '+QUOTENAME(@Name,N']')+N';';
	PRINT (@statement);
	EXEC (@statement);
    FETCH NEXT FROM [CR:Logins] INTO @Name;
END;
CLOSE [CR:Logins];
DEALLOCATE [CR:Logins];
GO

DECLARE [CR:ReplicatedDatabases] CURSOR STATIC LOCAL FOR
SELECT
	[DatabaseName]
FROM
	[SageELNETIAGlobalConfiguration].[Replicator].[Database_Setting]
JOIN
	[sys].[sysdatabases] ON [sys].[sysdatabases].[name] = [SageELNETIAGlobalConfiguration].[Replicator].[Database_Setting].[DatabaseName];

DECLARE @DatabaseName sysname;

OPEN [CR:ReplicatedDatabases];
FETCH NEXT FROM [CR:ReplicatedDatabases] INTO @DatabaseName;
WHILE (@@FETCH_STATUS = 0)
BEGIN
	DECLARE @statement nvarchar(max) = N'';
	SET @statement = N'EXEC '+QUOTENAME(@DatabaseName,N']')+N'.[Common].[DeleteDatabaseDirectory]';
	PRINT (@statement);
	EXEC (@statement);

	EXEC msdb.dbo.sp_delete_database_backuphistory @DatabaseName;

	SET @statement = N'ALTER DATABASE '+QUOTENAME(@DatabaseName,N']')+N' SET SINGLE_USER WITH ROLLBACK IMMEDIATE; DROP DATABASE '+QUOTENAME(@DatabaseName,N']')+N';';
	PRINT (@statement);
	EXEC (@statement);

    FETCH NEXT FROM [CR:ReplicatedDatabases] INTO @DatabaseName;
END;
CLOSE [CR:ReplicatedDatabases];
DEALLOCATE [CR:ReplicatedDatabases];
GO

EXEC [SageELNETIAGlobalConfiguration].[Common].[DeleteDatabaseDirectory];
EXEC msdb.dbo.sp_delete_database_backuphistory N'SageELNETIAGlobalConfiguration';
ALTER DATABASE [SageELNETIAGlobalConfiguration] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
DROP DATABASE [SageELNETIAGlobalConfiguration];
GO

EXEC [SageApplicationTelemetry].[Common].[DeleteDatabaseDirectory];
EXEC msdb.dbo.sp_delete_database_backuphistory N'SageApplicationTelemetry';
ALTER DATABASE [SageApplicationTelemetry] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
DROP DATABASE [SageApplicationTelemetry];
GO

EXEC msdb.dbo.sp_delete_database_backuphistory N'Izenda';
ALTER DATABASE [Izenda] SET SINGLE_USER WITH ROLLBACK IMMEDIATE;
DROP DATABASE [Izenda];
GO

DROP LOGIN [SageApplicationTelemetry];
DROP LOGIN [SageAuthorizationToken];
DROP LOGIN [SageTimeSync];
DROP LOGIN [Sage≡HangFire];
DROP LOGIN [Sage≡SecuredHangFireAccountInitializer];
GO


DECLARE @statement nvarchar(max) = N'';

DECLARE [CR:ProxyLogins] CURSOR STATIC LOCAL FOR
SELECT [name] FROM [sys].[server_principals] WHERE [name] LIKE N'%|deltaT|%' OR [name] LIKE N'%≡%'

DECLARE @name sysname

OPEN [CR:ProxyLogins]
FETCH NEXT FROM [CR:ProxyLogins] INTO @name
WHILE (@@FETCH_STATUS = 0)
BEGIN
	SET @statement = N'DROP LOGIN '+QUOTENAME(@name,N']')+N';';
	EXEC (@statement);
    FETCH NEXT FROM [CR:ProxyLogins] INTO @name
END
CLOSE [CR:ProxyLogins]
DEALLOCATE [CR:ProxyLogins]
GO
";

        private void CleanSQL(Sage.SQL.Server server)
        {
            // The master database handle is disposed right after the script runs, before the file
            // and task cleanup.
            using (var masterDb = server.GetMasterDatabase())
            {
                masterDb.ExecuteScript(CleanSQLScript, true);
            }

            // After the SQL cleanup, the shared settings folder under the common application data
            // path is removed recursively.
            var settingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Sage", "Settings");
            if (Directory.Exists(settingsPath))
            {
                try
                {
                    Directory.Delete(settingsPath, true); // Ignore exceptions
                }
                catch (Exception)
                {
                    // Swallowing this because we don't want to prompt the user with an
                    // inability to delete this path, as it could tempt them to attempt
                    // to perform other operations that could be damaging to the system.
                }
            }
            // Scheduled replication tasks are removed whether or not the folder delete succeeded.
            _mainWindowModel.Services.Replication.RemoveAllScheduledTasks();
        }

        /// <summary>
        /// Called only after a Connect attempt reaches its end; the SQL login is saved only in SQL
        /// mode, and Save runs each time even when nothing changed.
        /// </summary>
        private void UpdateLastLoginSelection()
        {
            if (!(AdminUI.Properties.Settings.Default.LastMSSQLServerName == ServerName))
            {
                AdminUI.Properties.Settings.Default.LastMSSQLServerName = ServerName;
            }

            if (!(AdminUI.Properties.Settings.Default.LastAuthenticationMode == AuthenticationMode))
            {
                AdminUI.Properties.Settings.Default.LastAuthenticationMode = AuthenticationMode;
            }

            if (AuthenticationMode == Resources.SQLServerAuthenticationMode)
            {
                AdminUI.Properties.Settings.Default.LastMSSQLServerAuthLoginName = UserName;
            }

            AdminUI.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Returns false only for an InvalidOperationException, after logging and showing it. A
        /// WarningException is logged and shown as a warning and the method still returns true;
        /// other exceptions pass to the caller.
        /// </summary>
        private bool ValidateServer(Sage.SQL.Server server)
        {
            try
            {
                // The SkipValidateConnection debug flag skips only the connection check; the
                // process startup check below always runs.
                if (!Debug.SkipValidateConnection)
                {
                    SqlServerService.ValidateConnection(server);
                }

                SqlServerService.ValidSqlServerProcessesStartup(server);
            }
            catch (InvalidOperationException ie)
            {
                SystemAdministratorEventSource.Log.Error(nameof(MssqlConnectViewModel), nameof(ValidateServer), ie.Message);
                _msgbox.Show(ie.Message, Resources.SQLValidationErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                return false;
            }
            catch (System.ComponentModel.WarningException wse)
            {
                SystemAdministratorEventSource.Log.Warning(nameof(MssqlConnectViewModel), nameof(ValidateServer), wse.Message);
                _msgbox.Show(wse.Message, Resources.SQLValidationWarningTitle, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            }

            return true;
        }
    }
}
