/*
 * A replication service whose replicator command initializes a company's database, built from its
 * server data source and database name.
 */
using System;
using AdminUI.Models;
using AdminUI.Services.Interfaces;
using Sage.SystemWrapper;

namespace AdminUI.Services
{
    public class ReplicatorInitializationService : ReplicationService
    {
        public ReplicatorInitializationService(IEnvironmentService environment, ISystemContainer system)
            : base(environment, system)
        {
        }

        protected override string GetReplicatorCommand(CompanyModel company)
        {
            var serverName = company.DatabaseSetting.Database.Server.DataSource;
            var databaseName = company.DatabaseSetting.DatabaseName;
            // Quoting keeps names with spaces as single arguments, and Invariant keeps the
            // formatting independent of culture.
            return FormattableString.Invariant($"InitDB --Server \"{serverName}\" --Database \"{databaseName}\"");
        }
    }
}
