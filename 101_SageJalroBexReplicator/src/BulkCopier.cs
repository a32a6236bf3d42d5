/*
 * Copies Pervasive tables into SQL Server. Each table is bulk-loaded into a staging table in the
 * ReplicatorTemp schema, then a per-table transfer procedure runs inside a transaction opened by
 * WithDeadLockRetryTransaction. The Replicate overloads open the SQL database and a Pervasive
 * server for the table's folder, then pass both to BulkCopyReplication. BulkCopyReplication
 * decides whether to copy, prepares the schema and select statement, runs the copy, and records
 * the row count and replication time. On failure, a change notification for the table's file is
 * re-enqueued five minutes ahead so a later pass retries it. Running progress output goes through
 * a thread-static status that the SqlRowsCopied handler advances.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Sage.Diagnostics;
using Sage.Environment;
using Sage.ExtensionMethods;
using Sage.GeneratedORM.Replicator;
using Sage.SQL;
using Sage.Threading.Tasks;
using Database = Sage.SQL.Database;
using Server = Sage.SQL.Server;

namespace Sage.JalroBex.Replicator
{
    // BulkCopier.cs
    public class BulkCopier
    {
        /// <summary>
        /// Holds the status of the copy running on the current thread so the static
        /// bk_SqlRowsCopied handler, which has no access to locals, can advance it. Because it is
        /// thread-static, each thread of the parallel loop in Replicate sees only its own table's
        /// status. It is set just before the bulk copy and cleared to null right after it.
        /// </summary>
        [ThreadStatic]
        private static StatusUpdate bulkCopyStatus;

        /// <summary>
        /// Copies every enabled table that exists in the source, in parallel and ordered by table
        /// name. Force is set, so each table is copied whether or not its data changed. Returns
        /// false if any table's setup threw; the bool result of BulkCopyReplication is not
        /// consulted here.
        /// </summary>
        public static bool Replicate(Server sqlServer, Database_Setting companyInfo)
        {
            using (new ScopeLogger("BC"))
            {
                bool success = true;
                using (new ScopeLogger("Trace"))
                {
                    using (Database sqlDatabase = sqlServer.GetDatabase(companyInfo.DatabaseName))
                    {
                        System.Threading.Tasks.Parallel.ForEach(companyInfo.TableSettings.OrderBy(x => x.Value.TableName),
                            kvp =>
                            {
                                // Set on every iteration because Parallel.ForEach can run the body
                                // on pooled threads that carry other names.
                                Log.SetCurrentThreadName("Bulk Copier");
                                Table_Setting tableSetting = kvp.Value;
                                if (tableSetting.Enabled && tableSetting.ExistsInSource)
                                {
                                    try
                                    {
                                        // The source path is the company data folder with
                                        // environment variables expanded, joined with the table's
                                        // folder suffix and converted to an absolute share path. A
                                        // missing directory throws here and lands in the catch
                                        // below.
                                        using (Sage.Pervasive.Server pervasiveServer = new(Sage.Environment.FileShare.ConvertLocalFileSharePathToAbsolutePath(Path.Combine(System.Environment.ExpandEnvironmentVariables(companyInfo.PervasiveDataFolder), tableSetting.FolderSuffix), throwExceptionIfDirectoryNotExists: true),
                                             tableSetting.PervasiveDriver, companyInfo.PervasiveUserName, companyInfo.PervasivePassword))
                                        {
                                            using (Sage.Pervasive.Database pervasiveDatabase = pervasiveServer.GetDatabase())
                                            {
                                                BulkCopyReplication(companyInfo, pervasiveDatabase, sqlDatabase, tableSetting, feedback: true, force: true, dynamicFeedback: true);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // BulkCopyReplication catches its own errors, so this
                                        // handler mainly sees failures from resolving the folder
                                        // or opening the Pervasive server or database.
                                        Program.WriteRed("Initial bulk-copy replication failed: {0}", ex);
                                        Log.Exception(ex);
                                        Sage.ApplicationTelemetry.AppTel.Exception(ex);

                                        // Mark the file dirty, so the next replicator can pick up 
                                        Table_Setting.EnqueueChangeNotication(tableSetting.FileName.ToUpperInvariant(), DateTime.UtcNow.AddMinutes(5));
                                        // Only ever set to false inside the loop, so a single
                                        // failing table makes the whole call return false.
                                        success = false;
                                    }
                                }
                            });
                    }
                }

                return success;
            }
        }


        /// <summary>
        ///     Replicate a single table.
        /// </summary>
        public static bool Replicate(Server sqlServer, Database_Setting companyInfo, string table, bool force = false, bool dynamicFeedback = false)
        {
            using (new ScopeLogger("BC"))
            {
                // Technically, shouldn't have more or less than one, but let's just grab the first regardless of count
                Table_Setting tableSetting = companyInfo.TableSettings.Where(x => x.Value.TableName.Equals(table, StringComparison.OrdinalIgnoreCase)).First().Value;
                // The table was looked up by name case-insensitively just above. First throws
                // InvalidOperationException when no setting matches, so an unknown name never
                // reaches the copy.
                return Replicate(sqlServer, companyInfo, tableSetting, force, dynamicFeedback);
            }
        }


        /// <summary>
        ///     This assumes a single table setting, not looped through all.
        /// </summary>
        public static bool Replicate(Server sqlServer, Database_Setting databaseSetting, Table_Setting tableSetting, bool force = false, bool dynamicFeedback = false)
        {
            using (new ScopeLogger("BC"))
            {
                bool success = false;
                using (Database sqlDatabase = sqlServer.GetDatabase(databaseSetting.DatabaseName))
                {
                    // Unlike the all-tables overload, exceptions from opening the source folder or
                    // server are not caught here and propagate to the caller.
                    using (Sage.Pervasive.Server pervasiveServer = new(Sage.Environment.FileShare.ConvertLocalFileSharePathToAbsolutePath(Path.Combine(System.Environment.ExpandEnvironmentVariables(databaseSetting.PervasiveDataFolder), tableSetting.FolderSuffix), throwExceptionIfDirectoryNotExists: true),
                             tableSetting.PervasiveDriver, databaseSetting.PervasiveUserName, databaseSetting.PervasivePassword))
                    {
                        using (Sage.Pervasive.Database pervasiveDatabase = pervasiveServer.GetDatabase())
                        {
                            // Force and dynamicFeedback come from the caller, and the result is
                            // BulkCopyReplication's own success flag.
                            success = BulkCopyReplication(databaseSetting, pervasiveDatabase, sqlDatabase, tableSetting, feedback: true, force: force, dynamicFeedback: dynamicFeedback);
                        }
                    }
                }

                return success;
            }
        }


        /// <summary>
        /// Returns true only when the transfer procedure reports at least one affected row. It
        /// returns false when no change is detected and force is off, when no select statement can
        /// be built, when the source has no rows, or on any exception. Exceptions are logged and
        /// re-enqueued rather than thrown.
        /// </summary>
        public static bool BulkCopyReplication(Database_Setting databaseSetting, Sage.Pervasive.Database pervasiveDatabase, Database sqlDatabase, Table_Setting tableSetting, bool feedback = false, bool force = false, bool dynamicFeedback = false)
        {
            using (new ScopeLogger("BC"))
            {
                Log.SetCurrentThreadName("Bulk Copier");
                bool success = false;
                try
                {
                    // Both times are read before any work starts. LastReplication advances to this
                    // start time only after the copy path finishes, so source changes made during
                    // the copy still count as changes on the next check.
                    long lastReplication = tableSetting.LastReplication;
                    long currentReplication = DateTime.UtcNow.time_t();
                    // Force skips the change test entirely; otherwise PervasiveDataChanged
                    // receives the previous replication time.
                    if (tableSetting.PervasiveDataChanged(lastReplication) || force)
                    {
                        Program.WriteCR();

                        using (StatusUpdate status = new(tableSetting))
                        {
                            // The starting total is the row count stored by the previous copy, so
                            // progress is measured against the last known size. The final recount
                            // replaces it after the transfer.
                            status.TotalSteps = tableSetting.RowCount;
                            status.updateIncrement = 1000L;

                            Log.Trace("   Replicating {0}.", tableSetting.TableName);
                            if (feedback & dynamicFeedback)
                            {
                                // The count is padded to 10 characters and followed by " row(s).",
                                // 18 characters in all. That is exactly what the runs of 18
                                // backspaces written later erase so the count can be redrawn in
                                // place.
                                Program.Write("   BC => {0} {1} row(s).", tableSetting.TableName.PadRight(50), status.CurrentStep.ToString("N0").PadLeft(10));
                            }

                            // The statement is fetched before the SQL tables and procedures are
                            // ensured. It is fetched again if it came back empty or the schema
                            // check reports a change, for example a _CUSTOM_FIELDS table.
                            string selectAllStatement = Table_Setting.GetPervasiveSelectAllRowsStatement(sqlDatabase, tableSetting);

                            // A true result from creating the SQL tables and procedures is the cue
                            // to build the reporting views for this table as well.
                            if (Table_Setting.CreateSQLTablesAndProcedures(sqlDatabase, databaseSetting, tableSetting))
                            {
                                Program.CreateReportingViews(sqlDatabase, databaseSetting, tableSetting.TableName);
                            }

                            if (string.IsNullOrEmpty(selectAllStatement) || HasPervasiveSchemaChanged(databaseSetting, pervasiveDatabase, sqlDatabase, tableSetting))
                            {
                                selectAllStatement = Table_Setting.GetPervasiveSelectAllRowsStatement(sqlDatabase, tableSetting);
                            }

                            // An empty statement after both attempts takes the failure branch
                            // below. That branch re-enqueues the file and returns without
                            // advancing LastReplication.
                            if (string.IsNullOrEmpty(selectAllStatement) == false)
                            {
                                Stopwatch read = new();

                                using (Sage.Pervasive.Connection pervasiveConnection = pervasiveDatabase.CreateConnection())
                                {
                                    using (Connection sqlConnection = sqlDatabase.CreateConnection())
                                    {
                                        using (Sage.Pervasive.Command pervasiveCommand = pervasiveConnection.CreateCommand())
                                        {
                                            using (Sage.Pervasive.Reader pervasiveReader = pervasiveCommand.ExecuteQuery(selectAllStatement))
                                            {
                                                // The timer starts after the source query has been
                                                // executed. The reported time therefore covers
                                                // truncation, bulk copy, transfer and connection
                                                // disposal, but not running the source query.
                                                read.Start();

                                                using (Command sqlCommand = sqlConnection.CreateCommand())
                                                {
                                                    // The staging table is emptied before loading so
                                                    // rows left from an earlier interrupted run are not
                                                    // mixed into this copy.
                                                    sqlCommand.ExecuteNonQuery($"TRUNCATE TABLE [ReplicatorTemp].[{tableSetting.TableName.EscapeBrackets()}¦RT];");
                                                }

                                                bulkCopyStatus = status;

                                                // TableLock takes a bulk update lock on the staging
                                                // table for the copy. KeepNulls keeps source nulls
                                                // instead of applying destination column defaults.
                                                using (Sage.SQL.BulkCopier bulkCopier = sqlConnection.CreateBulkCopier(SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls))
                                                {
                                                    // The progress handler is attached only for dynamic
                                                    // feedback and detached after the copy, so a copy
                                                    // without it prints no running count.
                                                    if (dynamicFeedback)
                                                    {
                                                        bulkCopier.SqlBulkCopier.SqlRowsCopied += bk_SqlRowsCopied;
                                                    }


                                                    bulkCopier.DestinationTable = "[ReplicatorTemp].[" + tableSetting.TableName + "¦RT]";
                                                    // Reads the Pervasive result set through its
                                                    // IDataReader into the staging table named above.
                                                    bulkCopier.Copy(pervasiveReader.IDataReader);

                                                    if (dynamicFeedback)
                                                    {
                                                        bulkCopier.SqlBulkCopier.SqlRowsCopied -= bk_SqlRowsCopied;
                                                    }
                                                }

                                                bulkCopyStatus = null;

                                                // The transfer, staging cleanup and recount are
                                                // committed together in one transaction. The lambda
                                                // assigns success, RowCount and CurrentStep rather
                                                // than accumulating them, so running it more than
                                                // once leaves the same result.
                                                sqlConnection.WithDeadLockRetryTransaction(
                                                    transaction =>
                                                    {
                                                        // Bulk tranfer
                                                        using (Command transferCommand = transaction.CreateCommand())
                                                        {
                                                            // Success is true only when the procedure reports
                                                            // affected rows, so an empty source table yields
                                                            // false even though nothing threw.
                                                            int affectedRows = ExecuteBulkTransferProcedure(transferCommand, tableSetting.TableName);

                                                            // We need to be able to return a false if necessary so DM and other levels can know if something failed.
                                                            success = (affectedRows > 0);

                                                            // cleanup
                                                            transferCommand.ExecuteNonQuery($"TRUNCATE TABLE [ReplicatorTemp].[{tableSetting.TableName.EscapeBrackets()}¦RT];");

                                                            // The live row count of the target table replaces
                                                            // both the stored count and the progress figure, so
                                                            // the output shows actual rows rather than the
                                                            // handler's 1000-step figure. Example: with 12,345
                                                            // rows copied, the running display may stop at
                                                            // 12,000, and the final line prints 12,345.
                                                            tableSetting.RowCount = (long)transferCommand.ExecuteScalar($"SELECT COUNT_BIG(*) FROM {tableSetting.TableName.Bracketed()}");
                                                            status.CurrentStep = tableSetting.RowCount;
                                                        }

                                                        transaction.Commit();
                                                    }, 10, 1000);
                                            }
                                        }
                                    }
                                }

                                read.Stop();

                                if (feedback)
                                {
                                    if (dynamicFeedback)
                                    {
                                        // Backs up over the 18-character count written earlier and
                                        // rewrites it with the elapsed time and rate. The rate is
                                        // rows divided by elapsed milliseconds, times 1000: 50,000
                                        // rows in 2,000 ms gives 25,000 rows/sec.
                                        Program.Write("{0}{1} row(s) in {2}\t{3} rows/sec.\n",
                                            new string('\b', 18),
                                            status.CurrentStep.ToString("N0").PadLeft(10),
                                            read.Elapsed.Scaled(10),
                                            ((int)(status.CurrentStep / (double)(read.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10));
                                    }
                                    else
                                    {
                                        Program.WriteLine("   BC => {0} {1} row(s) in {2}\t{3} rows/sec.",
                                            tableSetting.TableName.PadRight(50),
                                            status.CurrentStep.ToString("N0").PadLeft(10),
                                            read.Elapsed.Scaled(10),
                                            ((int)(status.CurrentStep / (double)(read.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10)
                                        );
                                    }

                                    // The log line is written whenever feedback is on, whichever
                                    // console format was used above.
                                    Log.Information("   BC => {0} {1} row(s) in {2} {3} rows/sec.",
                                        tableSetting.TableName.PadRight(50),
                                        status.CurrentStep.ToString("N0").PadLeft(10),
                                        read.Elapsed.Scaled(10),
                                        ((int)(status.CurrentStep / (double)(read.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10)
                                        );

                                    Sage.ApplicationTelemetry.AppTel.RecordPerformance($"Bulkcopy replicate {tableSetting.TableName}", read.Elapsed.TotalMilliseconds);
                                }
                            }
                            else
                            {
                                // Reached when no select statement could be built. The early
                                // return skips the LastReplication update, so the table still
                                // counts as changed on the next check.
                                Program.WriteRedLine(" Failed! Destination table could not be created.\n");
                                Table_Setting.EnqueueChangeNotication(tableSetting.FileName.ToUpperInvariant(), DateTime.UtcNow.AddMinutes(5));
                                return success;
                            }
                        }
                    }

                    // Also reached when no change was found and force is off, so the change check
                    // then moves forward to this run's start time.
                    tableSetting.LastReplication = currentReplication;
                }
                catch (Exception ex)
                {
                    int reEnqueuePeriod = 5;
                    // These two engine message fragments are reported as a busy-table warning, and
                    // every other failure is printed as an error. Both paths log and re-enqueue in
                    // the same way.
                    if (ex.Message.Contains("[Sage][SQLEngine] (31740)") || ex.Message.Contains("[Sage][SQLEngine] (31834)"))
                    {
                        Program.WriteWarningLine("\nUnabled to open {0}. Most likely the file/table is in use. Replicator will retry the table in {1} minutes.",
                            tableSetting.TableName,
                            reEnqueuePeriod
                        );
                    }
                    else
                    {
                        Program.WriteRedLine("\n         BulkCopyReplication failed for {0}.", tableSetting.TableName);
                    }

                    // The exception is logged, not rethrown. Callers learn of the failure only
                    // through the false return and the notification re-enqueued five minutes
                    // ahead.
                    Log.Exception(ex, "\nBulkCopyReplication failed for {0}.", tableSetting.TableName);

                    // Mark the file dirty, so the next replicator can pick up 
                    Table_Setting.EnqueueChangeNotication(tableSetting.FileName.ToUpperInvariant(), DateTime.UtcNow.AddMinutes(reEnqueuePeriod)); ;
                }

                return success;
            }
        }


        /// <summary>
        /// Returns true for every table whose name ends in _CUSTOM_FIELDS and false for all others,
        /// so for those tables the caller always rebuilds the select statement. The dbo table is
        /// dropped only when a column was actually added.
        /// </summary>
        private static bool HasPervasiveSchemaChanged(Database_Setting databaseSetting, Sage.Pervasive.Database pervasiveDatabase, Database sqlDatabase, Table_Setting tableSetting)
        {
            using (new ScopeLogger("BC"))
            {
                bool success = false;

                // Only a select few tables change like this. Typically, if a new column is added (maybe other times), the 
                // BC's GetPervasiveSelectAllRowsStatement method will correctly insert explicit columns (instead of *) in 
                // the statement. But because the above naming statement is not valid within the sql database, we need
                // to catch the change and drop the sql table so it gets re-created later
                //
                // Only double-checking _CUSTOM_FIELDS table, but can add more in the future as we find it's needed
                if (tableSetting.TableName.EndsWith("_CUSTOM_FIELDS"))
                {
                    using (Sage.Pervasive.Connection pervasiveConnection = pervasiveDatabase.CreateConnection())
                    {
                        // Columns are read fresh from Pervasive and matched to stored settings by
                        // exact, case-sensitive name. SingleOrDefault throws if two stored columns
                        // share a name.
                        Dictionary<string, Column_Setting> dictionary = databaseSetting.GetColumnInformationFromPervasive(pervasiveConnection, tableSetting.TableName, verbose: false);
                        foreach (Column_Setting column in dictionary.Values)
                        {
                            // The cast requires Columns to be a SortedDictionary keyed by
                            // Column_Setting.PrimaryKey and throws InvalidCastException otherwise.
                            Column_Setting findMyType = ((SortedDictionary<Column_Setting.PrimaryKey, Column_Setting>)tableSetting.Columns).Values.SingleOrDefault(x => x.Name == column.Name);
                            if (findMyType == null)
                            {
                                findMyType = column;
                                // New columns are enabled and added to the stored settings, so the
                                // select statement built afterwards includes them.
                                column.Enabled = true;
                                tableSetting.Columns.Add(findMyType);
                                success = true;
                            }
                        }
                    }

                    if (success)
                    {
                        // Runs only when at least one column was new. The name is bracket-escaped
                        // so a table name containing ] stays a single identifier.
                        sqlDatabase.ExecuteNonQuery($"DROP TABLE [dbo].[{tableSetting.TableName.EscapeBrackets()}]");
                    }
                    success = true;
                }
                return success;
            }
        }


        /// <summary>
        /// Runs the table's transfer procedure, named from the table name plus the ¦RBT suffix with
        /// no schema prefix, and returns the count reported by the wrapper. On failure it runs
        /// FindMaxLengthViolations to log which columns are too long, then rethrows the original
        /// exception.
        /// </summary>
        private static int ExecuteBulkTransferProcedure(Command command, string tableName)
        {
            using (new ScopeLogger("BC"))
            {
                // procedures were getting called with dbo.dbo.
                try
                {
                    int result = command.ExecuteStoredProcedure_NoResultSet($"[{tableName.EscapeBrackets()}¦RBT]");
                    return result;
                }
                catch (Exception ex)
                {
                    // The failed command is disposed before a fresh command is created on the same
                    // connection for the diagnostic query.
                    command.Dispose();
                    using (Command batchCommand = command.Connection.CreateCommand())
                    {
                        batchCommand.SetParameter("schema", "dbo");
                        batchCommand.SetParameter("table", tableName);
                        using (Reader _ = batchCommand.ExecuteStoredProcedure("[dbo].[FindMaxLengthViolations]"))
                        {
                            // Each result row is read as column name, actual max length and
                            // expected max length. Nothing is logged when the procedure returns no
                            // rows, and the rethrow below happens either way.
                            if (_.HasRows)
                            {
                                string errorMessage = string.Format("Pervasive source table {0} has columns whose lengths exceed the destination schema.", tableName);
                                while (_.Read())
                                {
                                    string column = _.GetString(0);
                                    long actMax = _.GetInt64(1);
                                    long expMax = _.GetInt64(2);

                                    errorMessage += $"\r\nColumn: [{column}]       ActualMaxLength: {actMax}        ExpectedMaxLength: {expMax}";
                                }

                                Log.Exception(ex, "BulkCopyReplication failed for {0}.", tableName);
                                Log.Error(errorMessage);
                            }
                        }
                    }

                    // A bare throw keeps the original exception and stack trace for the
                    // transaction wrapper and BulkCopyReplication's catch.
                    throw;
                }
            }
        }


        /// <summary>
        /// Adds a fixed 1000 per event, matching the status update increment, so the shown figure
        /// moves in steps of 1000 until the recount replaces it. The null check skips events when
        /// no copy status is set on this thread.
        /// </summary>
        private static void bk_SqlRowsCopied(object sender, SqlRowsCopiedEventArgs e)
        {
            if (bulkCopyStatus != null)
            {
                bulkCopyStatus.CurrentStep += 1000L;
                Program.Write("{0}{1} row(s).",
                    new string('\b', 18),
                    bulkCopyStatus.CurrentStep.ToString("N0").PadLeft(10));
            }
        }




    }
}
