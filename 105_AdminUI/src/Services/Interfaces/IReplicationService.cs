/*
 * Replication contract used by the main, replicator and restore pages: the replication SQL Server,
 * the companies it serves, and per-company scheduled tasks.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AdminUI.Models;
using Sage.SQL;
using ScheduleTasks;

namespace AdminUI.Services.Interfaces
{
    public interface IReplicationService
    {
        string GetReplicationServerName();

        /// <summary>
        /// Callers dispose the returned Server and treat null as having no server to work on.
        /// </summary>
        Server GetReplicationServer();

        Collection<CompanyModel> GetCompanyList(ICompanyRepository companyRepo);

        bool IsReplicatorRunning();

        /// <summary>
        /// RestoreService keeps the returned tasks and hands them back to ResumeReplication in a
        /// finally block, passing null when IsReplicatorRunning was false.
        /// </summary>
        Collection<ScheduleTask> PauseReplication();

        void ResumeReplication(IEnumerable<ScheduleTask> pausedTasks);

        void StartReplicate(CompanyModel company);

        void StopReplicate(CompanyModel company);

        ScheduleTask UpsertScheduledTask(CompanyModel company);

        void RemoveScheduledTask(CompanyModel company);

        void RemoveAllScheduledTasks();
    }
}
