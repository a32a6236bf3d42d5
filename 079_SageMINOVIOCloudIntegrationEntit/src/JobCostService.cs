/*
 * Stages production units as job cost transactions and posts them as one batch. Each unit is
 * checked against the job master and then against that job's cost codes. Units that pass are
 * inserted into the JCT_NEW__TRANSACTION table under a shared batch id; the rest are recorded as
 * rejected. If any unit was accepted, JCBatchPoster posts that batch from NEW.JCT to CURRENT.JCT,
 * and its PostSucceeded flag becomes the result. The accepted and rejected lists are never
 * cleared, so they build up across calls on one instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using Sage.Data.ELNETIA;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration.EntityPosting
{
    /// <summary>
    /// Sends production units to job cost: each unit whose job and cost code exist goes into a new
    /// batch of the company's new job cost transactions (NEW.JCT), the others are rejected, and the
    /// batch is then posted to the current transactions (CURRENT.JCT) through JCBatchPoster.
    /// </summary>
    class JobCostService : IDisposable
    {
        /// <summary>
        /// Staging table that the accepted rows go into; its columns match the keys filled in
        /// below.
        /// </summary>
        private const string NewTransactions = "JCT_NEW__TRANSACTION";

        private readonly string m_username;
        private readonly string m_password;
        private readonly string m_dataFolderPath;

        /// <summary>
        /// Set by the caller. Traces must be non-null before a call that accepts any unit, because
        /// the posting step adds to it.
        /// </summary>
        public List<ErrorInformation> Errors { get; set; }
        public List<string> Traces { get; set; }
        public List<ProductionUnit> AcceptedProductionUnits = new List<ProductionUnit>();
        public List<EntityErrorInformation<ProductionUnit>> RejectedProductionUnits = new List<EntityErrorInformation<ProductionUnit>>();

        public JobCostService(string username, string password, string dataFolderPath)
        {
            m_username = username;
            m_password = password;
            m_dataFolderPath = dataFolderPath;
        }

        /// <summary>False when the batch could not be posted; rejected units alone leave it true.</summary>
        public bool SendTransactionsToJobCost(IEnumerable<ProductionUnit> productionUnits)
        {
            // Uses the current session's company data folder. The same connection info is later
            // passed to the poster.
            AccountingConnectionInfo connectionInfo = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection;
            // Seventeen digits of local time, from year down to millisecond, tagging every row of
            // this call. Two calls in the same millisecond would share an id.
            string batch = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            using (tsDbConnection connection = new tsDbConnection(connectionInfo.ConnectionString))
            {
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    // Creates the staging table if it is missing, so the first insert on a new
                    // company succeeds.
                    command.CommandText = "CREATE TABLE IF NOT EXISTS " + NewTransactions + " (BATCH TEXT, JOB TEXT, EXTRA TEXT, PHASE TEXT, DATE TEXT, UNITS REAL, DESCRIPTION TEXT)";
                    command.ExecuteNonQuery();
                }
                foreach (ProductionUnit unit in productionUnits)
                {
                    // The cost code lookup matches PJOB to the job and PHASE to the cost code. If
                    // the job is missing, the cost code table is not scanned. Either miss gives
                    // the same message.
                    if (!Exists(connection, "JCM_MASTER__JOB", "JOB = __job", unit) || !Exists(connection, "JCM_MASTER__COST_CODE", "PJOB = __job AND PHASE = __phase", unit))
                    {
                        RejectedProductionUnits.Add(new EntityErrorInformation<ProductionUnit>(new ErrorInformation(string.Format(
                            "The job '{0}' has no cost code '{1}'.", unit.JobUniqueIdentifier, unit.CostCodeUniqueIdentifier)), unit));
                        continue;
                    }
                    // Keys are the staging columns. A null sub job or description is stored as an
                    // empty string.
                    Hashtable values = new Hashtable();
                    values["BATCH"] = batch;
                    values["JOB"] = unit.JobUniqueIdentifier;
                    values["EXTRA"] = unit.SubJobUniqueIdentifier ?? "";
                    values["PHASE"] = unit.CostCodeUniqueIdentifier;
                    values["DATE"] = unit.WorkDate;
                    values["UNITS"] = unit.Units;
                    values["DESCRIPTION"] = unit.Description ?? "";
                    int affected;
                    // Inserts one staging row tagged with this call's batch.
                    connection.Transactional.ExecuteNonQuery(NewTransactions, "", null, values, QueryType.Insert, out affected);
                    AcceptedProductionUnits.Add(unit);
                }
            }
            // Accepted counts every unit accepted on this instance so far. With none, nothing is
            // posted, so three rejected units alone still return true.
            if (AcceptedProductionUnits.Count == 0)
            {
                return true;
            }
            // The poster gets the file names, and the batch id selects which staged rows are
            // posted.
            JCBatchPoster poster = new JCBatchPoster { CurrentJCTFileName = "CURRENT.JCT", NewJCTFileName = "NEW.JCT" };
            poster.PostBatch(connectionInfo, batch);
            Traces.Add(string.Format("Production units posted to job cost in batch {0}.", batch));
            return poster.PostSucceeded;
        }

        /// <summary>
        /// Both parameters are always supplied; a filter uses only the ones it names. A null id
        /// becomes "", so it matches only rows whose key is empty.
        /// </summary>
        private static bool Exists(tsDbConnection connection, string table, string filter, ProductionUnit unit)
        {
            Hashtable parameters = new Hashtable();
            parameters["__job"] = unit.JobUniqueIdentifier ?? "";
            parameters["__phase"] = unit.CostCodeUniqueIdentifier ?? "";
            return connection.Transactional.ExecuteScan(table, filter, parameters, null, new StringCollection(), null, LockAction.None, "").Rows.Count > 0;
        }

        /// <summary>
        /// Nothing to release; the database connection is disposed inside
        /// SendTransactionsToJobCost.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
