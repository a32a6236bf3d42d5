/*
 * Creates the configuration database on the given server as a console progress task, writing
 * progress text to standard output. DoBackgroundWork announces the step and asks the server to
 * create the database. While the disposable the server returns is still open, it restarts the
 * remote print service with account initialization, and that disposable is released only after the
 * restart. OnCancel tries to drop the database by a fixed name and prints any SQL error instead of
 * throwing it.
 */
using System;
using System.Globalization;
using AdminUI.Services.Interfaces;
using Sage.BISQL;
using Sage.SQL;
using Sage.SQL.Exceptions;

namespace AdminUI.ViewModels.ConsoleProgress
{
    /// <summary>
    /// This view model allows for creating without a Window or interaction manually of the system admin utility. 
    /// </summary>
    public class CreateConfigurationDatabaseViewModel : ConsoleProgressViewModel
    {
        private readonly Server _server;
        private readonly ISageWindowsServiceManager _sageWindowsServiceManager;

        public CreateConfigurationDatabaseViewModel(ISageWindowsServiceManager sageWindowsServiceManager, Server server)
        {
            _sageWindowsServiceManager = sageWindowsServiceManager;
            // Only the server is null-checked; the service manager is stored as given and first
            // used when the restart runs.
            _server = server ?? throw new ArgumentNullException(nameof(server));
        }

        public override string Title
        {
            get { return "Creating Replicator Configuration Database"; }
        }

        public override void DoBackgroundWork()
        {
            Console.WriteLine(Properties.Resources.CreatingConfigurationDatabaseInitialMessage);
            using (_server.CreateConfigurationDatabase(null, null))
            {
                RestartRemotePrintAndNotifyUser();
            }
        }

        private void RestartRemotePrintAndNotifyUser()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Properties.Resources.NotifyRestartRemotePrint, "Sage Remote Print"));
            _sageWindowsServiceManager.RestartRemotePrintWithAccountInitialization();
        }

        public override void OnCancel()
        {
            Console.WriteLine(Properties.Resources.CancelCreateConfigurationDatabaseMessage);
            try
            {
                // The database name is a literal here, so it has to match the name the server uses
                // when creating it.
                _server.DropDatabase("SageELNETIAGlobalConfiguration");
            }
            catch (SQLException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
