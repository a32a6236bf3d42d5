using System;
using Sage.BISQL;
using Sage.SQL;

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
            // The database being upgraded is the existing one with its data, so a cancel only
            // reports; the upgrade itself runs to its end.
            Console.WriteLine(Properties.Resources.CancelUpgradeConfigurationDatabaseMessage);
        }
    }
}
