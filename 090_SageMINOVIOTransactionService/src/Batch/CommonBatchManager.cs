/*
 * Numbers and stores batches in one table reached through the company data folder connection, and
 * creates the table when it is missing. Each CreateNewBatch overload reduces its input to an
 * origin, a source description and a date. An enum value is read through its name and Description
 * attribute, and a string is split at its first colon. A new batch takes the current highest
 * number plus one, while CreateOrLoadBatch uses a number the caller chooses. Every path that
 * writes ends in Insert, which stores the row and returns a matching CommonBatchInformation.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.TransactionService.Batch
{
    /// <summary>
    /// Keeps the batches shared by all applications in the company's TS_COMMON_BATCH table:
    /// each new batch takes the next batch number.
    /// </summary>
    internal sealed class CommonBatchManager
    {
        /// <summary>
        /// IF NOT EXISTS lets the constructor run this on every instantiation without failing once
        /// the table is there.
        /// </summary>
        private const string CreateTable = "CREATE TABLE IF NOT EXISTS TS_COMMON_BATCH (BATCHID INTEGER, ORIGIN TEXT, SRCDESC TEXT, BATCHDATE DATETIME)";
        private const string SelectBatch = "SELECT BATCHID, ORIGIN, SRCDESC, BATCHDATE FROM TS_COMMON_BATCH WHERE BATCHID = @BATCHID";
        private const string SelectLastBatchId = "SELECT MAX(BATCHID) AS LASTID FROM TS_COMMON_BATCH";
        private const string InsertBatch = "INSERT INTO TS_COMMON_BATCH (BATCHID, ORIGIN, SRCDESC, BATCHDATE) VALUES (@BATCHID, @ORIGIN, @SRCDESC, @BATCHDATE)";
        private const char SourceSeparator = ':';

        private readonly DataAccessor _accessor;

        internal CommonBatchManager(ELNETIASession session)
        {
            _accessor = new DataAccessor(session.CompanyDataFolderConnection);
            _accessor.ExecuteNonQueryCommand(CreateTable);
        }

        internal IBatchInformation CreateNewBatch(string applicationOfOrigin, string sourceDescription, DateTime batchDate)
        {
            DataTable last = _accessor.GetDataTable(SelectLastBatchId);
            // MAX over an empty table gives one row holding NULL, so IsNull makes 1 the first
            // number; with a stored maximum of 7, the new batch gets 8.
            int batchId = last.Rows.Count == 0 || last.Rows[0].IsNull(0) ? 1 : Convert.ToInt32(last.Rows[0][0]) + 1;
            return Insert(batchId, applicationOfOrigin, sourceDescription, batchDate);
        }

        internal IBatchInformation CreateNewBatch(BatchSource batchSource, DateTime batchDate)
        {
            return CreateNewBatch(GetOrigin(batchSource), GetSourceDescription(batchSource), batchDate);
        }

        /// <summary>Creates a batch from a source given as "origin:description".</summary>
        internal IBatchInformation CreateNewBatch(string batchSource, DateTime batchDate)
        {
            // With "Fixed Assets:Year end", the origin is "Fixed Assets" and the description "Year
            // end"; without a colon, the whole string serves as both.
            return CreateNewBatch(GetOrigin(batchSource), GetSourceDescription(batchSource), batchDate);
        }

        /// <summary>The batch with this number, made with the given values when the company has none.</summary>
        internal IBatchInformation CreateOrLoadBatch(string applicationOfOrigin, string sourceDescription, int batchId, DateTime batchDate)
        {
            WorkingSet parameters = new WorkingSet();
            parameters.AddValue("@BATCHID", batchId);
            DataTable existing = _accessor.GetDataTable(SelectBatch, parameters);
            if (existing.Rows.Count == 0)
            {
                return Insert(batchId, applicationOfOrigin, sourceDescription, batchDate);
            }
            DataRow row = existing.Rows[0];
            // A stored row wins: the origin, description and date passed in are ignored and the
            // stored ones are returned.
            return new CommonBatchInformation(batchId, Convert.ToString(row["ORIGIN"]), Convert.ToString(row["SRCDESC"]), Convert.ToDateTime(row["BATCHDATE"]));
        }

        internal string GetOrigin(BatchSource batchSource)
        {
            return batchSource.ToString();
        }

        internal string GetSourceDescription(BatchSource batchSource)
        {
            // Looks up the enum's public static field of the same name and reads its Description
            // attribute, so FixedAssets yields "Fixed Assets"; a member without the attribute
            // falls back to its name.
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(
                typeof(BatchSource).GetField(batchSource.ToString(), BindingFlags.Public | BindingFlags.Static), typeof(DescriptionAttribute));
            return description == null ? batchSource.ToString() : description.Description;
        }

        internal string GetOrigin(string batchSource)
        {
            return SplitSource(batchSource)[0];
        }

        internal string GetSourceDescription(string batchSource)
        {
            string[] parts = SplitSource(batchSource);
            return parts.Length > 1 ? parts[1] : parts[0];
        }

        private static string[] SplitSource(string batchSource)
        {
            // A limit of two splits only at the first colon, so later colons stay in the
            // description; null is treated as an empty string.
            return (batchSource ?? string.Empty).Split(new char[] { SourceSeparator }, 2);
        }

        private IBatchInformation Insert(int batchId, string applicationOfOrigin, string sourceDescription, DateTime batchDate)
        {
            WorkingSet parameters = new WorkingSet();
            parameters.AddValue("@BATCHID", batchId);
            parameters.AddValue("@ORIGIN", applicationOfOrigin);
            parameters.AddValue("@SRCDESC", sourceDescription);
            parameters.AddValue("@BATCHDATE", batchDate);
            _accessor.ExecuteNonQueryCommand(null, InsertBatch, parameters);
            return new CommonBatchInformation(batchId, applicationOfOrigin, sourceDescription, batchDate);
        }
    }
}
