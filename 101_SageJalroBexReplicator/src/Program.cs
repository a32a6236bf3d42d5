/*
 * Copies Pervasive tables into SQL Server. Change requests come from either a Redis queue or a SQL
 * dequeue procedure woken by change notifications; both consumers push into the shared ChangeQueue
 * collection. ReplicateTables drains that collection and hands each request to a per-table
 * TableProcessor, which is created on first use. SQLJournal does a full comparison instead: it
 * bulk-copies every Row_ID/Row_Version pair into a staging table, runs a generated procedure that
 * labels rows I, U or D, and applies each one by copying single rows. The staging objects must
 * exist before a scan, and a process-wide cache keeps them from being checked more than once per
 * table.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;
using System.Diagnostics;
using System.Threading.Tasks;

using Sage.BISQL;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using Sage.GeneratedORM.Replicator;
using Sage.IO;
using Sage.SQL;
using Sage.Threading;
using Sage.Threading.Tasks;
using static Sage.SQL.BasicSchemaISExtensions;

namespace Sage.JalroBex.Replicator
{
    /// <summary>
    /// Converts ReplicationStates values to and from their member names.
    /// </summary>
    public static class ReplicationStatesExtensions
    {
        /// <summary>
        /// Compares the enum's name ignoring case, so Replicating matches "REPLICATING" or
        /// "replicating".
        /// </summary>
        public static bool IsEqual(this ReplicationStates left, string right)
        {
            return left.ToString().Equals(right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "stopped" is rejected. A null value also falls
        /// to the default branch, and both throw ArgumentOutOfRangeException.
        /// </summary>
        public static ReplicationStates ToEnum(string value)
        {
            switch (value)
            {
                case nameof(ReplicationStates.Disabled): return ReplicationStates.Disabled;
                case nameof(ReplicationStates.Stopped): return ReplicationStates.Stopped;
                case nameof(ReplicationStates.Replicating): return ReplicationStates.Replicating;
                case nameof(ReplicationStates.Initializing): return ReplicationStates.Initializing;
                default: throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Returns the member name for each of the four known members. Any other value, such as an
        /// undefined number cast to the enum, throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ToString(this ReplicationStates value)
        {
            switch (value)
            {
                case ReplicationStates.Disabled: return nameof(ReplicationStates.Disabled);
                case ReplicationStates.Stopped: return nameof(ReplicationStates.Stopped);
                case ReplicationStates.Replicating: return nameof(ReplicationStates.Replicating);
                case ReplicationStates.Initializing: return nameof(ReplicationStates.Initializing);
                default: throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

    }

    public static class Scheduler
    {
        #region ReplicateTables

        /// <summary>
        /// Guards processingThreads, so concurrent dispatchers cannot create two processors for the
        /// same table.
        /// </summary>
        private static object threadLock = new object();
        /// <summary>
        /// Maps a table name to its TableProcessor. Entries are only ever added here, so one
        /// processor serves each table for the life of the process.
        /// </summary>
        private static readonly Dictionary<string, TableProcessor> processingThreads = new Dictionary<string, TableProcessor>();
        /// <summary>
        /// Unbounded hand-off between the queue consumer threads, which add, and ReplicateTables,
        /// which takes.
        /// </summary>
        public static readonly BlockingCollection<ChangeQueue> ChangeQueue = new BlockingCollection<ChangeQueue>();
        const string _threadName = "Change Queue Consumer";

        /// <summary>
        /// The "queue" app setting picks the source and is matched case-insensitively after
        /// ToUpperInvariant. A missing key yields null and throws before the switch is reached.
        /// </summary>
        public static void StartChangeQueueConsumer(Sage.SQL.Server server, string databaseName)
        {
            switch (ConfigurationManager.AppSettings["queue"].ToUpperInvariant())
            {
                case "REDIS":
                    StartRedisChangeQueueConsumer(databaseName);
                    break;

                case "SQL":
                    StartSqlChangeQueueConsumer(server);
                    break;

                default:
                    throw new InvalidOperationException("Unconfigured or unsupported queue in configuration");
            }
        }

        private static void StartRedisChangeQueueConsumer(string databaseName)
        {
            // The handler is created once, outside the retry loop, so its retry state carries
            // across consecutive failures.
            BackoffExceptionHandler exceptionHandler = new BackoffExceptionHandler(_threadName);
            // Task.Run returns at once; the consumer keeps running on a thread-pool thread.
            Task.Run(() =>
            {
                Log.SetCurrentThreadName(_threadName);
                Log.Information("Starting Change Queue Consumer");
                // exitSystem is checked only after a failure. The inner loop has no exit of its
                // own and ends only when an exception is thrown.
                while (!Program.exitSystem)
                {
                    try
                    {
                        // Each outer iteration checks the service again and recreates the queue,
                        // so recovery after an exception starts from a fresh connection.
                        Queue.Redis.RedisServiceHelper.EnsureRedisServiceIsInstalledAndRunning();

                        // The queue name embeds the upper-cased database name; for example,
                        // "sales" gives "ChangeQueueSALES".
                        var queue = (new QueueFactory()).CreateQueue<Sage.GeneratedORM.Replicator.ChangeQueue>($"ChangeQueue{databaseName.ToUpperInvariant()}");
                        var request = queue.Receive();
                        while (true)
                        {
                            // Receive can return null, and such results are skipped rather than
                            // forwarded.
                            if(request != null)
                            {
                                Log.Trace("Send change request to ReplicateTables.");
                                ChangeQueue.Add(request);
                            }
                            // Each receive that does not throw clears the retry state, so the next
                            // failure starts its backoff from the beginning.
                            exceptionHandler.ResetRetryState();
                            request = queue.Receive();
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptionHandler.HandleException(ex);
                    }
                }
            });
        }

        private static void StartSqlChangeQueueConsumer(Sage.SQL.Server server)
        {
            // Unlike the Redis consumer, failures here are only logged, and the loop reconnects
            // without any backoff.
            Task.Run(() =>
            {
                Log.SetCurrentThreadName(_threadName);
                Log.Information("Starting Change Queue Consumer");
                while (!Program.exitSystem)
                {
                    try
                    {
                        // Opens the configuration database, a connection for dequeuing, and a
                        // uniquely named notification subscription on Replicator.ChangeQueue. All
                        // three are rebuilt after any exception.
                        using (var cdb = server.GetConfigurationDatabase())
                        using (var cdbc = cdb.CreateConnection())
                        using (var cn = new ChangeNotificationRequest(cdb, "ChangeQueue".MakeUnique(), "Replicator", "ChangeQueue", null))
                        {
                            // Each cycle blocks until a notification arrives and then drains
                            // everything the dequeue procedure returns.
                            while (true)
                            {
                                //wait for notification to arrive
                                cn.ReceiveNotifications();

                                // The transaction is committed only after every returned row has
                                // been added to the in-memory queue.
                                using (Transaction t = cdbc.BeginTransaction())
                                {
                                    using (Command c = t.CreateCommand())
                                    using (Reader r = c.ExecuteStoredProcedure("[Replicator].[ChangeQueue_Dequeue]"))
                                    {
                                        if (r.HasRows)
                                        {
                                            while (r.Read())
                                            {
                                                // Read advances the index by reference, so it
                                                // restarts at column 0 for every row.
                                                int index = 0;
                                                ChangeQueue cq = new ChangeQueue();
                                                Sage.GeneratedORM.Replicator.ChangeQueue.Read(r, cq, ref index);
                                                Log.Trace("Send change request to ReplicateTables.");
                                                ChangeQueue.Add(cq);
                                            }
                                        }
                                    }
                                    t.Commit();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            });
        }
        /// <summary>
        /// Builds two lookups from the settings: table name to setting, and file name to table
        /// name. When keys repeat, the first occurrence wins. For example, two settings for "Items"
        /// keep only the first one.
        /// </summary>
        public static void ReplicateTables(Sage.SQL.Server server, Database_Setting database_Setting, IEnumerable<KeyValuePair<Table_Setting.PrimaryKey, Table_Setting>> targetTables, bool onDemand = false)
        {
            Dictionary<string, Table_Setting> tables = new Dictionary<string, Table_Setting>();
            Dictionary<string, string> FileToTable = new Dictionary<string, string>();
            foreach (var f in targetTables)
            {
                if (!tables.ContainsKey(f.Value.TableName)) tables.Add(f.Value.TableName, f.Value);
                if (!FileToTable.ContainsKey(f.Value.FileName)) FileToTable.Add(f.Value.FileName, f.Value.TableName);
            }
            ReplicateTables(server, database_Setting, tables, FileToTable, onDemand);
        }

        public static void ReplicateTables(Sage.SQL.Server server, Database_Setting database_Setting, Dictionary<string, Table_Setting> tables, Dictionary<string, string> fileToTable, bool onDemand)
        {
            //queues
            while (!Program.exitSystem)
            {
                // Because & binds tighter than ||, this reads as (empty and onDemand) or
                // completed. An on-demand run therefore stops once the queue is empty, while a
                // continuous run blocks in Take.
                if ((ChangeQueue.Count == 0) & onDemand || ChangeQueue.IsCompleted)
                {
                    return;
                }
                var request = ChangeQueue.Take();
                // Requests that carry only a file name are given their table through fileToTable.
                // An unknown file name leaves Table empty, so the request falls to the else branch
                // below.
                if (string.IsNullOrEmpty(request.Table))
                {
                    if (fileToTable.ContainsKey(request.Filename)) request.Table = fileToTable[request.Filename];
                }

                // Only tables configured for this database are dispatched. Anything else is logged
                // as belonging to another company and dropped.
                if (request.Table != null && tables.TryGetValue(request.Table, out var tableSetting))
                {
                    // Lookup, creation and enqueue happen under one lock, so two callers handling
                    // the same table share a single processor.
                    lock (threadLock)
                    {
                        TableProcessor tableProcessor = null;
                        if (!processingThreads.TryGetValue(request.Table, out tableProcessor))
                        {
                            tableProcessor = new TableProcessor(request.Table, server, database_Setting, tableSetting);
                            processingThreads.Add(request.Table, tableProcessor);
                        }
                        Log.Trace("Send change request to TableProcessor.");
                        tableProcessor.EnqueueRequest(request);
                    }
                }
                else
                {
                    Log.Trace($"Change request is for a different company. Current company: “{database_Setting.CompanyName}”. Change request file name: “{request.Filename}”.");
                }
            }
        }
        #endregion

    }

    public static class SQLJournal
    {
        #region SJ

        private static object SQLObjectCacheLock = new object();
        private static HashSet<String> SQLObjectCache = new HashSet<string>();
        /// <summary>
        /// Runs a full comparison only when the source reports a change since LastReplication, on
        /// the first scan (ScanCount 0), or when forced. Returns true if at least one row was
        /// inserted, updated or deleted, and false when the scan is skipped.
        /// </summary>
        public static bool Replicate(Sage.SQL.Server sqlServer, Database_Setting databaseSetting, Table_Setting tableSetting, bool force = false)
        {
            using (ScopeLogger sl = new ScopeLogger("SJ"))
            {
                bool r = false;
                if (tableSetting.PervasiveDataChanged(tableSetting.LastReplication) || tableSetting.ScanCount == 0 || force)
                {
                    // Taken before the scan starts and stored only after the scan completes, so
                    // the next change check compares against the scan's start time.
                    long timeStamp = DateTime.UtcNow.time_t();

                    // Two SQL connections are opened. cn holds the bulk copy and the open RJS
                    // reader, and cn2 lets the row writes run while that reader is still open.
                    using (var pServer = new Sage.Pervasive.Server(databaseSetting.PervasiveDataFolder, "SOLVINOR DATA", databaseSetting.PervasiveUserName, databaseSetting.PervasivePassword))
                    using (var pDatabase = pServer.GetDatabase())
                    using (var db = sqlServer.GetDatabase(databaseSetting.DatabaseName))
                    using (var cn = db.CreateConnection())
                    using (var cn2 = db.CreateConnection())
                    {
                        // The dbo table, the staging table and the RJS procedure must all exist
                        // before the truncate and bulk copy below.
                        EnsureSQLJounralDatabaseObjectsExists(cn, tableSetting);
                        var dbTimer = new Stopwatch();

                        using (Command cmd = cn.CreateCommand())
                        {
                            // Clears the staging table first, so rows left over from an
                            // interrupted earlier run cannot be counted as current.
                            cmd.ExecuteNonQuery($"TRUNCATE TABLE [ReplicatorTemp].[{tableSetting.TableName.EscapeBrackets()}¦RJ];");
                        }

                        using (Sage.Pervasive.Connection cn3 = pDatabase.CreateConnection())
                        using (Sage.Pervasive.Command cmd3 = cn3.CreateCommand())
                        {
                            long rows = 0;
                            dbTimer.Start();
                            // Only the key and version columns are streamed. Full rows are fetched
                            // later, one at a time, and only for rows that differ.
                            using (Sage.Pervasive.Reader reader = cmd3.ExecuteQuery($"SELECT [Row_ID], [Row_Version] FROM [{tableSetting.TableName}]"))
                            using (Sage.SQL.BulkCopier bc = cn.CreateBulkCopier(System.Data.SqlClient.SqlBulkCopyOptions.TableLock | System.Data.SqlClient.SqlBulkCopyOptions.KeepNulls))
                            {
                                bc.DestinationTable = $"[ReplicatorTemp].[{tableSetting.TableName.EscapeBrackets()}¦RJ]";
                                bc.Copy(reader.IDataReader);
                            }

                            // Counted before RJS runs, because the procedure truncates the staging
                            // table. The value is the source row count used for the throughput
                            // figure.
                            rows = db.GetRowCount("ReplicatorTemp", tableSetting.TableName + "¦RJ");
                            int i = 0, u = 0, d = 0;
                            // RJS returns one row per difference, made of an action letter and a
                            // Row_ID string, and it empties the staging table inside the same
                            // transaction.
                            using (Command cmd4 = cn.CreateCommand())
                            using (Reader sqlRjs = cmd4.ExecuteStoredProcedure($"[ReplicatorTemp].[{tableSetting.TableName.EscapeBrackets()}¦RJS]"))
                            {
                                while (sqlRjs.Read())
                                {
                                    string action = sqlRjs.GetString(0);
                                    // Row_ID strings that are not valid GUIDs throw
                                    // FormatException, which aborts the scan.
                                    Guid rowId = Guid.Parse(sqlRjs.GetString(1));
                                    if (action == "I")
                                    {
                                        // Inserts and updates read the full source row through cn3
                                        // and write it through cn2. Each returns 0 when the source
                                        // row is missing or the SQL write fails.
                                        i += InsertIndividualRow(rowId, cn3, cn2, tableSetting.TableName);
                                    }
                                    else if (action == "U")
                                    {
                                        u += UpdateIndividualRow(rowId, cn3, cn2, tableSetting.TableName);
                                    }
                                    else if (action == "D")
                                    {
                                        d += DeleteIndividualRow(rowId, cn2, tableSetting.TableName);
                                    }
                                    else
                                    {
                                        // Any other action letter aborts the scan, so
                                        // LastReplication and ScanCount are left unchanged.
                                        throw new InvalidOperationException("WTH?");
                                    }
                                }

                                r = (i > 0 || u > 0 || d > 0);

                                dbTimer.Stop();
                                    // The console lock keeps this multi-part line from
                                    // interleaving with output from other threads.
                                    lock (Program.Console_Lock)
                                    {
                                        // Clamped to at least 1 ms so the rate never divides by
                                        // zero. For example, 5,000 rows in 250 ms gives
                                        // 5000/250*1000 = 20,000 rows/sec.
                                        long milliSeconds = Math.Max(1, dbTimer.ElapsedMilliseconds);
                                        // to get proper padding.
                                        Program.WriteCR();
                                        Program.Write("   SJ => ");
                                        // The table name is shown in green when anything changed,
                                        // and each non-zero I/U/D count below is also green.
                                        if (i != 0 || u != 0 || d != 0)
                                        {
                                            Program.WriteGreen("{0}", tableSetting.TableName.PadRight(50));
                                        }
                                        else
                                        {
                                            Program.Write("{0}", tableSetting.TableName.PadRight(50));
                                        }
                                        Program.Write(" {0} row(s) in {1}\t{2} rows/sec.    ", rows.ToString("N0").PadLeft(10), dbTimer.Elapsed.Scaled(), ((int)((rows / (double)milliSeconds) * 1000)).ToString("N0").PadLeft(10));
                                        if (i == 0)
                                        {
                                            Program.Write("I: {0}", i.ToString("N0").PadRight(10));
                                        }
                                        else
                                        {
                                            Program.WriteGreen("I: {0}", i.ToString("N0").PadRight(10));
                                        }
                                        if (u == 0)
                                        {
                                            Program.Write(" U: {0}", u.ToString("N0").PadRight(10));
                                        }
                                        else
                                        {
                                            Program.WriteGreen(" U: {0}", u.ToString("N0").PadRight(10));
                                        }
                                        if (d == 0)
                                        {
                                            Program.Write(" D: {0}", d.ToString("N0").PadRight(10));
                                        }
                                        else
                                        {
                                            Program.WriteGreen(" D: {0}", d.ToString("N0").PadRight(10));
                                        }
                                        Program.Write("\n");
                                        // Writes the same figures to the log without colour.
                                        Log.Information("   SJ => {0} {1} row(s) in {2}   {3} rows/sec.     I: {4} U: {5} D: {6}", tableSetting.TableName.PadRight(50), rows.ToString("N0").PadLeft(10), dbTimer.Elapsed.Scaled(), ((int)((rows / (double)milliSeconds) * 1000)).ToString("N0").PadLeft(10), i.ToString("N0").PadRight(10), u.ToString("N0").PadRight(10), d.ToString("N0").PadRight(10));
                                    }
                            }
                        }
                    }

                        // Reached only when the scan finishes without an exception, so a failed
                        // scan is retried on the next call even without new changes.
                        tableSetting.LastReplication = timeStamp;
                        tableSetting.ScanCount++;
                    }

                
                return r;
            }
        }

        public static void ReplicateIndividualRows(Sage.PersistentStorage.Interfaces.IServer sqlServer, string databaseName, IDictionary<string, List<Tuple<string, Guid>>> tablesAndIds)
        {
            // Opens both connections for the database, applies the row actions, and disposes the
            // connections afterwards.
            SQLJournal.UsingDualConnections(sqlServer, databaseName, (sqlConnection, pConnection) =>
            {
                ReplicateIndividualRows(sqlConnection, pConnection, tablesAndIds);
            });
        }

        /// <summary>
        /// Resolves the Pervasive data folder from the database name and opens one connection on
        /// each side. Both connections are disposed once action returns.
        /// </summary>
        public static void UsingDualConnections(Sage.PersistentStorage.Interfaces.IServer sqlServer, string databaseName, Action<Sage.SQL.Connection, Sage.Pervasive.Connection> action)
        {
            if(databaseName == null) { throw new ArgumentNullException(nameof(databaseName)); }
            if(action == null) { throw new ArgumentNullException(nameof(action)); }

            // Only the concrete Server type is accepted. Null, or any other IServer
            // implementation, ends in ArgumentNullException.
            if(sqlServer is Server sqlServer2)
            {
                using (var pServer = new Sage.Pervasive.Server(sqlServer2.GetPervasiveDataFolderForDatabaseName(databaseName), "SOLVINOR DATA", "user", "password"))
                using (var sqlDatabase = sqlServer2.GetDatabase(databaseName))
                using (var pDatabase = pServer.GetDatabase())
                using (var sqlConnection = sqlDatabase.CreateConnection())
                using (var pConnection = pDatabase.CreateConnection())
                {
                    action.Invoke(sqlConnection, pConnection);
                }
            }
            else
            {
                throw new ArgumentNullException(nameof(sqlServer));
            }
            
        }

        /// <summary>
        /// Applies the given row actions to the SQL copy of each table.
        /// </summary>
        /// <param name="sqlConnection"></param>
        /// <param name="pConnection"></param>
        /// <param name="tablesAndIds">The key values of the dictionary  are the table names, the values in the list tuples are action,Guid,  I/U/D, GUID of the row</param>
        public static void ReplicateIndividualRows(Sage.SQL.Connection sqlConnection, Sage.Pervasive.Connection pConnection, IDictionary<string, List<Tuple<string, Guid>>> tablesAndIds)
        {
            ValidateParameter.IsNotNull(tablesAndIds, nameof(tablesAndIds));

            // Tables are handled in dictionary order and rows in list order. Row counts are
            // discarded, and any action letter other than I, U or D is skipped without error.
            foreach(KeyValuePair<string, List<Tuple<string,Guid>>> kvp in tablesAndIds)
            {
                string tableName = kvp.Key;
                foreach(Tuple<string, Guid> actionAndId in kvp.Value)
                {
                    string action = actionAndId.Item1;
                    Guid rowId = actionAndId.Item2;
                    // The letters are compared case-sensitively, so "i" is ignored.
                    if (action == "I")
                    {
                        InsertIndividualRow(rowId, pConnection, sqlConnection, tableName);
                    }
                    else if (action == "U")
                    {
                        UpdateIndividualRow(rowId, pConnection, sqlConnection, tableName);
                    }
                    else if (action == "D")
                    {
                        DeleteIndividualRow(rowId, sqlConnection, tableName);
                    }
                }
            }
        }

        /// <summary>
        /// Creates, if absent, the dbo table, the staging table and the RJS procedure for one
        /// table. The whole check runs under a lock, and the table is recorded in the cache only
        /// after all three steps succeed. If any step throws, it is retried on the next call.
        /// </summary>
        public static void EnsureSQLJounralDatabaseObjectsExists(Connection connection, Table_Setting tableSetting)
        {
            using (ScopeLogger sl = new ScopeLogger("SJ"))
            {
                lock (SQLObjectCacheLock)
                {
                    // The cache is keyed by tableSetting.Table, while the object names are built
                    // from TableName.
                    if (!SQLObjectCache.Contains(tableSetting.Table))
                    {
                        // The escaped name goes into generated SQL. The raw name is passed to
                        // ObjectExists.
                        string tableName = tableSetting.TableName.EscapeBrackets();

                        if (!connection.ObjectExists("dbo", tableSetting.TableName))
                        {
                            using (Command c = connection.CreateCommand())
                            {
                                c.ExecuteNonQuery(Table_Setting.CreateTableSQL(connection, tableSetting));
                            }
                        }
                        // if temp table does not exists
                        //        create temp table
                        if (!connection.ObjectExists("ReplicatorTemp", tableSetting.TableName + "¦RJ", "U"))
                        {
                            using (Command c = connection.CreateCommand())
                            {
                                // Row_ID holds 36 characters, the length of a hyphenated GUID
                                // string. The primary key rejects duplicate IDs during the bulk
                                // copy.
                                c.ExecuteNonQuery($@"
CREATE TABLE [ReplicatorTemp].[{tableName}¦RJ]
(
    [Row_ID] [nvarchar](36) NOT NULL primary key,
    [Row_Version] [nvarchar](20)
);

CREATE INDEX [IX:ReplicatorTemp.{tableName}¦RJ¦Row_ID¦Row_Version] ON [ReplicatorTemp].[{tableName}¦RJ]([Row_ID],[Row_Version]);
");
                            }
                        }
                        //if RJS procedure not exists
                        //    create RJS procedure
                        if (!connection.ObjectExists("ReplicatorTemp", tableSetting.TableName + "¦RJS","P"))
                        {
                            using (Command c = connection.CreateCommand())
                            {
                                // RJS labels staged IDs missing from dbo as I, shared IDs whose
                                // Row_Version differs as U, and dbo IDs missing from staging as D.
                                // For example, staging {A v1, B v2} against dbo {B v1, C v1} gives
                                // I A, U B and D C. Because != with a NULL version is not true,
                                // such rows are never labelled U.
                                c.ExecuteNonQuery($@"
CREATE PROCEDURE [ReplicatorTemp].[{tableName}¦RJS] /*WITH ENCRYPTION*/ AS
BEGIN
    BEGIN TRANSACTION;
        SELECT N'I' [Action], [Row_ID] FROM [ReplicatorTemp].[{tableName}¦RJ]
        EXCEPT
        SELECT N'I' [Action], [Row_ID] FROM [dbo].[{tableName}]
        UNION
            SELECT N'U' [Action], [dbo].[{tableName}].[Row_ID] FROM [dbo].[{tableName}]
            JOIN [ReplicatorTemp].[{tableName}¦RJ] ON [ReplicatorTemp].[{tableName}¦RJ].[Row_ID] = [dbo].[{tableName}].[Row_ID]
            WHERE [dbo].[{tableName}].[Row_Version] != [ReplicatorTemp].[{tableName}¦RJ].[Row_Version]
        UNION
        SELECT N'D', [Row_ID] FROM
        (
        SELECT [Row_ID] FROM [dbo].[{tableName}]
        EXCEPT
        SELECT [Row_ID] FROM [ReplicatorTemp].[{tableName}¦RJ]
        ) Deletes;

        TRUNCATE TABLE [ReplicatorTemp].[{tableName}¦RJ];
    COMMIT TRANSACTION;
END;
");
                            }
                        }

                        SQLObjectCache.Add(tableSetting.Table);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the current source row by Row_ID and overwrites every mapped SQL column with its
        /// values. Returns the SQL rows affected, which is 0 when the source has no such row or the
        /// update fails.
        /// </summary>
        public static int UpdateIndividualRow(Guid id, Sage.Pervasive.Connection pervasiveConnection, Sage.SQL.Connection sqlConnection, string tableName)
        {
            ValidateParameter.IsNotNull(sqlConnection, nameof(sqlConnection));
            ValidateParameter.IsNotNull(pervasiveConnection, nameof(pervasiveConnection));
            using (ScopeLogger sl = new ScopeLogger("SJ"))
            {
                int rowsAffected = 0;
                using (Sage.Pervasive.Command pervasiveCmd = pervasiveConnection.CreateCommand())
                {
                    // The Pervasive query uses a positional ? marker, so only the parameter's
                    // position matters, not its name.
                    pervasiveCmd.SetParameter("RowID", id.ToString());
                    using (Sage.Pervasive.Reader pervasiveData = pervasiveCmd.ExecuteQuery($"SELECT * FROM [{tableName}] WHERE [Row_ID] = ?"))
                    {
                        using (Sage.SQL.Command sqlCmd = sqlConnection.CreateCommand())
                        {
                            sqlCmd.SetParameter("Row_ID", id.ToString());

                            if (pervasiveData.HasRows)
                            {
                                // Only the first matching source row is copied.
                                if (pervasiveData.Read())
                                {
                                    string update_query = $"UPDATE [dbo].[{tableName.EscapeBrackets()}] SET ";
                                    List<string> columns = new List<string>();
                                    for (int i = 0; i < pervasiveData.FieldCount; i++)
                                    {
                                        string columnName = Table_Setting.GetSQLColumnNameFromPervasiveColumnName(sqlConnection, tableName, pervasiveData.ColumnName(i));
                                        if (!string.IsNullOrEmpty(columnName)) // currently internal (hidden) columns are returning empty columnnames. We should not try to update those.
                                        {
                                            // Each parameter is named after its SQL column, so the
                                            // generated SET clause and the parameter values stay
                                            // paired.
                                            sqlCmd.SetParameter(columnName, pervasiveData.GetValue(i));
                                            columns.Add($"[{columnName.EscapeBrackets()}] = @{columnName}");
                                        }
                                    }
                                    // For example, mapped columns Name and Qty give "UPDATE
                                    // [dbo].[Items] SET [Name] = @Name, [Qty] = @Qty WHERE
                                    // [Row_ID] = @Row_ID;".
                                    update_query += string.Join(", ", columns.ToArray());
                                    update_query += " WHERE [Row_ID] = @Row_ID;";
                                    try
                                    {
                                        rowsAffected = sqlCmd.ExecuteNonQuery(update_query);
                                        return rowsAffected;
                                    }
                                    catch (Exception e)
                                    {
                                        // Failures are logged with the Row_ID and counted as 0, so
                                        // one bad row does not stop the rest of the scan.
                                        Sage.Diagnostics.Log.Exception(e, "Row_ID: {0}", id);
                                        return 0;
                                    }
                                }
                                else
                                {
                                    if (pervasiveData.Read())
                                    {
                                        throw new Exception("Invalid Primary Key fields");
                                    }
                                }
                            }
                        }
                    }
                }
                return rowsAffected;
            }
        }
        /// <summary>
        /// inserts based on replication metadata (rowID, which table etc)
        /// </summary>
        public static int InsertIndividualRow(Guid id, Sage.Pervasive.Connection pervasiveConnection, Sage.SQL.Connection sqlConnection,string tableName)
        {
            ValidateParameter.IsNotNull(pervasiveConnection, nameof(pervasiveConnection));
            ValidateParameter.IsNotNull(sqlConnection, nameof(sqlConnection));
            using (ScopeLogger sl = new ScopeLogger("SJ"))
            {
                int rowsAffected = 0;
                using (Sage.Pervasive.Command pervasiveCmd = pervasiveConnection.CreateCommand())
                {
                    pervasiveCmd.SetParameter("RowID", id.ToString());
                    using (Sage.Pervasive.Reader pervasiveData = pervasiveCmd.ExecuteQuery($"SELECT * FROM [{tableName}] WHERE [Row_ID] = ?"))
                    {
                        using (Sage.SQL.Command sqlCmd = sqlConnection.CreateCommand())
                        {
                            sqlCmd.SetParameter("Row_ID", id.ToString());

                            if (pervasiveData.HasRows)
                            {
                                if (pervasiveData.Read())
                                {
                                    // Column and parameter lists are built in the same order, so
                                    // each value lines up with its column in the INSERT.
                                    List<string> columns = new List<string>();
                                    List<string> parameters = new List<string>();

                                    for (int i = 0; i < pervasiveData.FieldCount; i++)
                                    {
                                        string columnName = Table_Setting.GetSQLColumnNameFromPervasiveColumnName(sqlConnection, tableName, pervasiveData.ColumnName(i));
                                        if (!string.IsNullOrEmpty(columnName)) // currently internal (hidden) columns are returning empty columnnames. We should not try to update those.
                                        {
                                            sqlCmd.SetParameter(columnName, pervasiveData.GetValue(i));
                                            columns.Add($"[{columnName.EscapeBrackets()}]");
                                            parameters.Add($"@{columnName}");
                                        }
                                    }
                                    try
                                    {
                                        // For example, columns Row_ID and Name give "INSERT INTO
                                        // [dbo].[Items]([Row_ID], [Name]) VALUES (@Row_ID,
                                        // @Name);".
                                        string insert_query = $"INSERT INTO [dbo].[{tableName.EscapeBrackets()}]({string.Join(", ", columns.ToArray())}) VALUES ({string.Join(", ", parameters.ToArray())});";
                                        rowsAffected = sqlCmd.ExecuteNonQuery(insert_query);
                                        return rowsAffected;
                                    }
                                    catch (Exception e)
                                    {
                                        // Like updates, failed inserts are logged and return 0
                                        // instead of propagating.
                                        Sage.Diagnostics.Log.Exception(e, "Row_ID: {0}", id);
                                        return 0;
                                    }
                                }
                                else
                                {
                                    if (pervasiveData.Read())
                                    {
                                        throw new Exception("Invalid Primary Key fields");
                                    }
                                }
                            }
                        }
                    }
                }
                return rowsAffected;
            }
        }

        /// <summary>
        /// Deletes by key without reading the source. Unlike insert and update, a failure is logged
        /// and then rethrown, so it aborts the calling scan.
        /// </summary>
        public static int DeleteIndividualRow(Guid id, Sage.SQL.Connection sqlConnection, string tableName)
        {
            ValidateParameter.IsNotNull(sqlConnection, nameof(sqlConnection));
            using (ScopeLogger sl = new ScopeLogger("SJ"))
            {
                using (Sage.SQL.Command sqlCmd = sqlConnection.CreateCommand())
                {
                    // The key is bound as a Guid here, whereas insert and update bind it as a
                    // string.
                    sqlCmd.SetParameter("Row_ID", id);

                    try
                    {
                        // Returns 0 when the row is already absent.
                        return sqlCmd.ExecuteNonQuery($"DELETE FROM [dbo].[{tableName.EscapeBrackets()}] WHERE [Row_ID] = @Row_ID;");
                    }
                    catch (Exception e)
                    {
                        Sage.Diagnostics.Log.Exception(e, "Row_ID: {0}", id);
                        throw;
                    }
                }
            }
        }

        #endregion
    }
}
