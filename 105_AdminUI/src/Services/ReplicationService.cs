/*
 * Controls per-company replication by pairing a Windows scheduled task, which runs the replicator
 * executable, with the replicator process whose ID each company's database setting stores. Task
 * names combine a fixed prefix, the database name and the server, and GetAllTasks finds the tasks
 * again by folder and prefix. A company's state is read first from its live process and then from
 * its task's info. Stopping takes three steps: killing the SQL session that holds the replicator's
 * mutex, ending and disabling the task, then killing the process if it is still up. Scheduler
 * failures are mostly swallowed rather than thrown.
 */
using Sage.SQL;
using ScheduleTasks;
using Sage.GeneratedORM.Replicator;
using Sage.BISQL.SecuredAccounts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AdminUI.Models;
using Sage.SystemWrapper;
using System.Security.Principal;
using Sage.Data.ELNETIA;
using Sage.BISQL;

namespace AdminUI.Services
{    public class ReplicationService : AdminUI.Services.Interfaces.IReplicationService
    {
        const string _taskNamePrefix = "Sage_Repl";
        /// <summary>
        /// Process name without extension, as GetProcessesByName expects; IsProcessRunning also
        /// matches against it.
        /// </summary>
        const string _replicatorProcessName = "JalroBex";
        const string _replicatorFilename = "JalroBex.exe";
        private readonly string _replicatorExecutable;
        private readonly ISystemContainer _system;
        private readonly Services.Interfaces.IEnvironmentService _environment;
        /// <summary>
        /// Taken from DateTime.Today when the service is built, so an instance kept past midnight
        /// still uses the earlier day's 22:00.
        /// </summary>
        private readonly DateTime _defaultScheduledStartTime = DateTime.Today.AddHours(22);
        private readonly Sage.BISQL.ReplicationServer _replicationServer;  

        public ReplicationService(Services.Interfaces.IEnvironmentService environment, ISystemContainer system)
        {
            _system = system ?? throw new ArgumentNullException(nameof(system));
            _environment = environment ?? throw new ArgumentNullException(nameof(environment));
            // The executable path and the replication server both come from folders that the
            // environment service reports.
            _replicatorExecutable = Path.Combine(environment.AccountingSharedFolder, _replicatorFilename);
            _replicationServer = new ReplicationServer(_environment.AccountingAppDataFolder);
        }

        public string GetReplicationServerName()
        {
            return _replicationServer.GetReplicationServerName();
        }

        public Server GetReplicationServer()
        {
            // Stays null when the SYSTEM branch finds no server name.
            Server replicationServer = null;

            using (var currUser = WindowsIdentity.GetCurrent())
            {
                // Under the SYSTEM account (its name looked up from its SID, so localized) the server
                // is resolved through the secured account lookup by name; a blank name leaves it null.
                if (currUser.Name == new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null).Translate(typeof(NTAccount)).Value)
                {
                   
                    string serverName = _replicationServer.GetReplicationServerName();
                    if (!String.IsNullOrEmpty(serverName))
                    {
                        replicationServer = Sage.BISQL.SecuredAccounts.SecuredAccountManager.GetServerForReplicator(serverName);
                    }                   
                }
                else
                {
                    // Any other account asks the replication server object directly.
                    replicationServer = _replicationServer.GetReplicationServer();
                }            
            }

            return replicationServer;
        }

        /// <summary>
        /// Sets ReplicationState on the companies in companyRepo.All and returns that same
        /// collection. A company whose state comes back null keeps its current value.
        /// </summary>
        public System.Collections.ObjectModel.Collection<CompanyModel> GetCompanyList(ICompanyRepository companyRepo)
        {
            if (companyRepo == null)
            {
                throw new ArgumentNullException(nameof(companyRepo));
            }

            var companySettings = companyRepo.All;

            foreach (var company in companySettings)
            {
                var replicationState = GetReplicationState(company);
                if (replicationState.HasValue)
                {
                    company.ReplicationState = replicationState.Value;
                }
            }

            return companySettings;
        }

        public bool IsReplicatorRunning()
        {
            // True if any process of that name is visible, whichever company it serves.
            return Process.GetProcessesByName(_replicatorProcessName).Any();
        }

        /// <summary>
        /// Every task found is ended and disabled, but only the tasks that were running are
        /// returned, so ResumeReplication restarts just those.
        /// </summary>
        public Collection<ScheduleTask> PauseReplication()
        {
            var pausedTasks = new Collection<ScheduleTask>();
            var scheduleTasks = GetAllTasks();

            foreach (var scheduleTask in scheduleTasks)
            {
                var info = scheduleTask.GetInfo();

                if (info != null && info.IsRunning)
                {
                    pausedTasks.Add(scheduleTask);
                }

                // End and disable failures are not fatal, so the loop carries on with the next task.
                EndAndDisableScheduledTask(scheduleTask);
            }

            return pausedTasks;
        }

        /// <summary>
        /// Re-enables and runs each task from PauseReplication. A null list does nothing, and
        /// Enable errors are not caught here.
        /// </summary>
        public void ResumeReplication(IEnumerable<ScheduleTask> pausedTasks)
        {
            if (pausedTasks != null)
            {
                foreach (var scheduleTask in pausedTasks)
                {
                    scheduleTask.Enable();
                    scheduleTask.Run();
                }
            }
        }

        public void StartReplicate(CompanyModel company)
        {          
            // Creating or updating the task first means Run acts on the current command line and
            // credentials.
            var scheduleTask = UpsertScheduledTask(company);
            scheduleTask.Run();
        }

        public void StopReplicate(CompanyModel company)
        {
            if (company == null)
            {
                throw new ArgumentNullException(nameof(company));
            }

            // The graceful step comes first so the replicator can release its mutex. The task is
            // then disabled so the scheduler does not start it again, and only a process still
            // running after that is killed.
            GracefullyQuitReplicator(company);
            EndAndDisableScheduledTask(company);
            ForceQuitReplicator(company);
        }

        /// <summary>
        /// Needs a company that is in the database. A new task is created. An existing one is ended
        /// and disabled, given the current command line and run-as credentials, then re-enabled.
        /// Either way, the returned object is built from the defaults.
        /// </summary>
        public ScheduleTask UpsertScheduledTask(CompanyModel company)
        {
            if (company == null)
            {
                throw new ArgumentNullException(nameof(company));
            }

            if (!company.IsInDatabase)
            {
                throw new ArgumentException("company must be configured first");
            }

            var scheduleTask = GetDefaultScheduledTask(company);
            if (!scheduleTask.Exists())
            {
                scheduleTask.Create();
            }
            else
            {
                EndAndDisableScheduledTask(company);
                scheduleTask.UpdateTaskRun();
                scheduleTask.UpdateRunAsCredential();
                try
                {
                    scheduleTask.Enable();
                }
                catch (ScheduleTasksFailedSetEnableException)
                {
                    // Not being able to enable the scheduled task is not considered a fatal error.
                    // If this happens, the replication can be started manually.
                }
            }

            return scheduleTask;
        }

        /// <summary>
        /// Deletes without ending the task first; a delete failure is ignored.
        /// </summary>
        public void RemoveScheduledTask(CompanyModel company)
        {
            if (company == null)
            {
                throw new ArgumentNullException(nameof(company));
            }

            var scheduleTask = GetScheduledTask(company);
            try
            {
                scheduleTask.Delete();  
            }
            catch(ScheduleTasksFailedDeleteException)
            {
                // Not being able to remove the task does not seem to be a fatal error.
            }
        }                

        /// <summary>
        /// Each task is ended, disabled and deleted. Then every process with the replicator name is
        /// killed, whatever company it serves.
        /// </summary>
        public void RemoveAllScheduledTasks()
        {
            foreach (var scheduleTask in GetAllTasks())
            {
                EndAndDisableScheduledTask(scheduleTask);
                try
                {
                    scheduleTask.Delete();
                }
                catch (ScheduleTasksFailedDeleteException)
                {
                    // Not being able to remove the task does not seem to be a fatal error.
                    // Nothing to handle here.
                }
            }

            ForceQuitAllReplicatorProcesses();
        }
        
        /// <summary>
        /// Joins the parts with underscores: database ACCDAT on server SQL01, instance INST, gives
        /// the prefix followed by _ACCDAT_SQL01_INST. A null instance name is joined as empty,
        /// which leaves a trailing underscore. A blank database name yields an empty string.
        /// </summary>
        public static string GetScheduledTaskName(string databaseName, Sage.SQL.Server server)
        {
            if (string.IsNullOrWhiteSpace(databaseName))
            {
                return string.Empty;
            }
            if (server != null)
            {
                return string.Join("_", _taskNamePrefix, databaseName, server.ServerName, server.InstanceName);
            }
            return string.Join("_", _taskNamePrefix, databaseName);
        }

        /// <summary>
        /// Unlike the static overload, this one throws on a blank database name. A company with no
        /// Database object gets the two-part name.
        /// </summary>
        private string GetScheduledTaskName(CompanyModel company)
        {
            if (company == null)
            {
                throw new ArgumentNullException(nameof(company));
            }

            if(string.IsNullOrWhiteSpace(company?.DatabaseSetting?.DatabaseName))
            {
                throw new ArgumentException("Database name is empty");
            }

            return GetScheduledTaskName(company.DatabaseSetting.DatabaseName, company.DatabaseSetting.Database?.Server);
        }

        /// <summary>
        /// Builds a task object from the name alone, which is enough to query, end, disable or
        /// delete an existing task.
        /// </summary>
        private ScheduleTask GetScheduledTask(CompanyModel company)
        {
            return new ScheduleTask(GetScheduledTaskName(company));
        }

        /// <summary>
        /// If DataSource is SQL01\INST and the database is ACCDAT, the command is Replicate
        /// --Server "SQL01\INST" --Database "ACCDAT". It uses DataSource, whereas the task name
        /// uses ServerName and InstanceName; being virtual, it can be overridden.
        /// </summary>
        protected virtual string GetReplicatorCommand(CompanyModel company)
        {
            var dataBaseServerName = company.DatabaseSetting.Database.Server.DataSource;
            var dataBaseName = company.DatabaseSetting.DatabaseName;

            return FormattableString.Invariant($"Replicate --Server \"{dataBaseServerName}\" --Database \"{dataBaseName}\"");
        }

        private ScheduleTask GetDefaultScheduledTask(CompanyModel company)
        {
            var taskName = GetScheduledTaskName(company);
            var taskArgs = GetReplicatorCommand(company);
            bool allowStartIfOnBatteries = true;

            var task = new ScheduleTask(taskName, _replicatorExecutable, taskArgs, allowStartIfOnBatteries, _defaultScheduledStartTime);

            // Run-as user and password are set only when the company enables them; otherwise the
            // task keeps the ScheduleTask defaults.
            if (company.RunAsUserPassEnabled)
            {
                task.RunAsUser = company.RunAsUserName;
                task.RunAsPassword = company.RunAsPassword;
            }

            return task;
        }              

        private void EndAndDisableScheduledTask(CompanyModel company)
        {
            var scheduleTask = GetScheduledTask(company);
            EndAndDisableScheduledTask(scheduleTask);
        }

        private void EndAndDisableScheduledTask(ScheduleTask scheduleTask)
        {
            // The task must be stopped before it can be disabled
            EndScheduledTask(scheduleTask);
            DisableScheduledTask(scheduleTask);
        }
        private void EndScheduledTask(ScheduleTask scheduleTask)
        {
            try
            {
                scheduleTask.EndTask();
            }
            catch (ScheduleTasksFailedEndException)
            {
                // Not being able to end the scheduled task is not considered a fatal error.
                // It might already be ended.
            }
        }

        private void DisableScheduledTask(ScheduleTask scheduleTask)
        {
            try
            {
                scheduleTask.Disable();
            }
            catch (ScheduleTasksFailedSetEnableException)
            {
                // Not being able to disable the scheduled task is not considered a fatal error.
                // We may fail to disable the task if the Scheduled Task Service is not present.
            }
        }
        private void EnableScheduledTask(ScheduleTask scheduleTask)
        {
            try
            {
                scheduleTask.Enable();
            }
            catch (ScheduleTasksFailedSetEnableException)
            {
                // Not being able to enable the scheduled task is not considered a fatal error.
                // We may fail to Enable the task if the Scheduled Task Service is not present.
            }
        }

        /// <summary>
        /// Order matters: a live process means Replicating, whatever the task says. Without one, a
        /// missing task or a failed query gives null and missing info gives None. The task flags
        /// are then tried in turn: Scheduled, then Starting for a queued task, then Initializing
        /// for a running task whose process was not found. A task in none of these states is
        /// Stopped, unless the company's ReplicationMode is None.
        /// </summary>
        private ReplicationState? GetReplicationState(CompanyModel company)
        {
            // Companies not in the database get null, so GetCompanyList leaves their state alone.
            if (!company.IsInDatabase)
            {
                return null;
            }

            if (IsReplicatorRunning(company))
            {
                return ReplicationState.Replicating;
            }

            var scheduleTask = GetScheduledTask(company);
            try
            {
                if (!scheduleTask.Exists())
                {
                    return null;
                }

                var info = scheduleTask.GetInfo();
                if (info == null)
                {
                    return ReplicationState.None;
                }

                if (info.IsScheduled)
                {
                    return ReplicationState.Scheduled;
                }

                if (info.IsQueued)
                {
                    return ReplicationState.Starting;
                }

                if (info.IsRunning)
                {
                    return ReplicationState.Initializing;
                }
                if (company.ReplicationMode != "None")
                {
                    return ReplicationState.Stopped;
                }

                return ReplicationState.None;
            }
            catch (ScheduleTasksFailedQueryException)
            {
                // Not being able to query the scheduled task is not considered a fatal error.
                return null;
            }
        }

        /// <summary>
        /// Finds the SQL connection recorded in [Common].[Mutex] for the company's self-termination
        /// mutex, kills that session and deletes the row; with no row, nothing happens. Every
        /// exception is swallowed, so StopReplicate always goes on to its next steps.
        /// </summary>
        private void GracefullyQuitReplicator(CompanyModel company)
        {
            try
            {
                using (var server = company.DatabaseSetting.Database.Server)
                using (Database configDb = server.GetConfigurationDatabase())
                using (Connection connection = configDb.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    // The mutex name is the fixed text and the company's DatabaseName, joined by
                    // ¦.
                    command.SetParameter("MutexName", FormattableString.Invariant($"ReplicatorSelfTerminationMutex¦{company.DatabaseName}"));
                    // KILL does not accept a variable, so the statement is built as text and run
                    // with EXEC.
                    command.ExecuteNonQuery(
                        @"
DECLARE @ConnectionId int = null;
SELECT @ConnectionId = [Connection] FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = @MutexName;
IF (@ConnectionId IS NOT NULL)
BEGIN
    DECLARE @kill nvarchar(max) = N'';
    SET @kill = N'KILL ' + CAST(@ConnectionId AS sysname);
    EXEC (@kill);
    DELETE FROM [Common].[Mutex] WHERE [Name] = @MutexName;
END;
");
                }

                System.Threading.Thread.Sleep(1000); // Give the Replicator a moment to return the mutex. Ideally, this would be done better by Replicator.
            }
            catch
            {
                //Swallow all errors
            }          
        }

        private void ForceQuitAllReplicatorProcesses()
        {
            var replicatorProcesses = Process.GetProcessesByName(_replicatorProcessName);

            foreach (var p in replicatorProcesses)
            {
                p.Kill();
            }         
        }

        /// <summary>
        /// Kills only the process whose ID the company stored, and only after IsProcessRunning
        /// confirms it.
        /// </summary>
        private void ForceQuitReplicator(CompanyModel company)
        {
            var replicatorProcess = GetReplicatorProcess(company);
            if (IsProcessRunning(replicatorProcess))
            {
                replicatorProcess.Kill();
            }
        }

        private bool IsReplicatorRunning(CompanyModel company)
        {
            var p = GetReplicatorProcess(company);
            return IsProcessRunning(p);
        }

        /// <summary>
        /// Because of the name check, a stored ID that now belongs to another program is not
        /// treated as the replicator.
        /// </summary>
        private bool IsProcessRunning(Sage.SystemWrapper.Diagnostics.IProcess p)
        {
            return p != null && !p.HasExited && p.ProcessName.Equals(_replicatorProcessName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null or zero stored ID yields no process.
        /// </summary>
        private Sage.SystemWrapper.Diagnostics.IProcess GetReplicatorProcess(CompanyModel company)
        {
            if (company?.DatabaseSetting?.ReplicatorPID != null)
            {
                if (company.DatabaseSetting.ReplicatorPID.Value != 0)
                {
                    return _system.Diagnostics.Process.GetProcessById(company.DatabaseSetting.ReplicatorPID.Value);
                }
            }
            return null;
        }

        private Collection<ScheduleTask> GetAllTasks()
        {
            // Tasks are filtered by the "Sage 300 ELNETIA" folder plus prefix, with a case-sensitive
            // match.
            string fullPrefix = Path.Combine("Sage 300 ELNETIA", _taskNamePrefix);
            return ScheduleTaskCommands.GetTasks(x => x.StartsWith(fullPrefix, StringComparison.Ordinal));
        }
    }
}
