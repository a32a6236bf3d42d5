namespace AdminUI.ViewModels.ConsoleProgress
{
    using System;
    using System.Threading;
    using AdminUI.Models;
    using AdminUI.Services.Interfaces;
    using Sage.BISQL;
    using Sage.SQL;
    using Sage.SQL.Exceptions;

    /// <summary>
    /// View model for the process to create a company database
    /// </summary>
    public class CreateCompanyDatabaseViewModel : ConsoleProgressViewModel
    {
        private readonly Server _server;
        private readonly CompanyModel _company;
        private readonly IReplicationService _replicationService;

        /// <summary>
        /// Instantiate the view model
        /// </summary>
        /// <param name="server">SQLServer connection</param>
        /// <param name="company">CompanyModel</param>
        /// <param name="replicationService">Replication Service</param>
        public CreateCompanyDatabaseViewModel(Server server, CompanyModel company, IReplicationService replicationService)
        {
            _server = server ?? throw new ArgumentNullException(nameof(server));
            _company = company ?? throw new ArgumentNullException(nameof(company));
            _replicationService = replicationService ?? throw new ArgumentNullException(nameof(replicationService));
        }

        /// <summary>
        /// True if the process completed successfully
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Gets the title for the progress dialog
        /// </summary>
        public override string Title => "Creating Replicator Company Database";

        /// <summary>
        /// Process to create the database
        /// </summary>
        public override void DoBackgroundWork()
        {
            Database database = null;
            try
            {
                // In-order to know when the database creation is complete we must wait for
                // the correct version on the Common table. However: in some circumstances the
                // correct version is already present (for instance in unit tests), that is why
                // we begin with a zero version.
                var requiredVersion = Server_Extensions.GetRequireDatabaseVersionForCompanyDatabase();
                // Starting from a zero version means an already current database is still detected
                // on the first poll.
                var lastVersionSeen = new Database.Version(@"00.00.00.0000");
                Console.WriteLine(@"Looking for database " + _company.DatabaseName);

                // To minimize the chance of a race condition, with little impact
                // on performance, we will start the task first and then start 
                // the Database poll.
                _replicationService.UpsertScheduledTask(_company); // Needs to exist
                // The scheduled task must exist before replication starts, which then creates the
                // database.
                _replicationService.StartReplicate(_company);

                // Wait for the company database to exist. We poll until it does.
                while (database == null && !IsCanceled)
                {
                    try
                    {
                        database = _server.GetDatabase(_company.DatabaseName);
                    }
                    catch
                    {
                        Thread.Sleep(1000);
                    }
                }

                Console.WriteLine(@"Found database " + _company.DatabaseName);
                Console.WriteLine(@"Waiting for version " + requiredVersion.ToString());

                // The loop ends once the required version or a newer one is seen, or on cancel.
                while (lastVersionSeen < requiredVersion)
                {
                    try
                    {
                        if (IsCanceled)
                        {
                            // Stop waiting so that no further work is done here.
                            break;
                        }

                        // The required version may not be present yet. Simply catch any exception
                        // and move on.
                        var currentVersion = database.GetVersion();
                        if (currentVersion > lastVersionSeen)
                        {
                            Console.WriteLine(@"Detected version " + currentVersion.ToString());
                            lastVersionSeen = currentVersion;
                        }
                    }
                    catch
                    {
                    }

                    Thread.Sleep(1000);
                }

                // Completion is checked separately because leaving the loop by cancel does not
                // mean the database is whole.
                Success = _server.IsCompanyDatabaseComplete(_company.DatabaseName);
                _replicationService.RemoveScheduledTask(_company);
            }
            finally
            {
                database?.Dispose();
            }
        }

        /// <summary>
        /// Additional logic for Cancel
        /// </summary>
        public override void OnCancel()
        {
            Console.WriteLine(Properties.Resources.CancelCreateConfigurationDatabaseMessage);
            try
            {
                // The partly created database is dropped; only SQL errors are reported, others
                // reach the background worker.
                _server.DropDatabase(_company.DatabaseName);
            }
            catch (SQLException ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
