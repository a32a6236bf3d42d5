using System;
using System.Globalization;
using AdminUI.Services.Interfaces;
using Sage.SystemWrapper;

namespace AdminUI.Services
{
    /// <summary>
    /// What backup and restore share: the system calls, the replication and environment services,
    /// the installation's folders, the names inside a backup zip, the run's log and cancelling.
    /// </summary>
    public abstract class BackupServiceBase
    {
        protected const string DatabaseFolder = "Databases";
        protected const string DatabaseMappingFile = "databaseMappings.xml";
        protected const string InfoFile = "info.txt";
        protected const string TimestampFormat = "yyyyMMdd_HHmmss";

        protected enum EventId
        {
            Information = 3000,
            Warning = 3001,
            Error = 3002,
        }

        protected readonly ISystemContainer _system;
        protected readonly IReplicationService _replicationService;
        protected readonly IEnvironmentService _envService;
        protected readonly string _appDataFolder;
        protected readonly string _sharedFolder;
        protected volatile bool _isCanceled;
        protected string _logPath;
        protected string _masterLog;

        protected BackupServiceBase(ISystemContainer system, IReplicationService replicationService, IEnvironmentService environment)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));
            _replicationService = replicationService ?? throw new ArgumentNullException(nameof(replicationService));
            _envService = environment ?? throw new ArgumentNullException(nameof(environment));
            _appDataFolder = environment.AccountingAppDataFolder;
            _sharedFolder = environment.AccountingSharedFolder;
        }

        /// <summary>Asks the running backup or restore to stop at its next step.</summary>
        public void Cancel()
        {
            _isCanceled = true;
        }

        /// <summary>Writes a line to this run's log and the folder's log; important lines also to the console.</summary>
        protected void Log(string text, bool important)
        {
            string line = DateTime.Now.ToString("G", CultureInfo.CurrentCulture) + "  " + text;
            if (_logPath != null)
                _system.IO.File.AppendLine(_logPath, line);
            if (_masterLog != null)
                _system.IO.File.AppendLine(_masterLog, line);
            if (important)
                Console.WriteLine(text);
        }

        /// <summary>Recycles the web server's application pools, so none holds a data file open.</summary>
        protected void ResetIIS()
        {
            using (var serverManager = new Microsoft.Web.Administration.ServerManager())
            {
                foreach (var pool in serverManager.ApplicationPools)
                {
                    pool.Recycle();
                }
            }
        }
    }
}
