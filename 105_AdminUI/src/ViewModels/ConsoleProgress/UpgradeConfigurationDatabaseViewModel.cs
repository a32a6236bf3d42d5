using System;
using Sage.BISQL;
using Sage.SQL;
using Sage.SQL.Exceptions;

namespace AdminUI.ViewModels.ConsoleProgress
{
    /// <summary>
    /// This view model allows for upgrading without a Window or interaction manually of the system admin utility. 
    /// </summary>
    public class UpgradeConfigurationDatabaseViewModel : ConsoleProgressViewModel
    {
        private readonly Server _server;

        public UpgradeConfigurationDatabaseViewModel(Server server)
        {
            _server = server ?? throw new ArgumentNullException(nameof(server));
        }

        public override string Title
        {
            get { return "Upgrading Replicator Configuration Database"; }
        }

        public override void DoBackgroundWork()
        {
            Console.WriteLine(Properties.Resources.UpgradingConfigurationDatabaseInitialMessage);
            // Exceptions are not caught here, so a failed upgrade surfaces to the base class.
            _server.UpgradeConfigurationDatabase(null);
        }

        public override void OnCancel()
        {
            Console.WriteLine(Properties.Resources.CancelUpgradeConfigurationDatabaseMessage);
            // On cancel the configuration database is dropped by its fixed name; an SQL error is
            // only printed so cancelling itself never throws.
            try
            {
                _server.DropDatabase("SageELNETIAGlobalConfiguration");
            }
            catch (SQLException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
