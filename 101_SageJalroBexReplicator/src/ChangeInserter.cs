/*
 * Moves Pervasive file-change notifications from the in-process Program.PervasiveFileChangeQueue
 * into per-database change queues held in Redis or SQL Server, as chosen by the queue app setting.
 * Each producer runs on a background task that opens a configuration-database connection once,
 * then processes items one at a time with the same command. An item that fails is put back on the
 * in-process queue before the error leaves the inner loop. The outer loop then reopens the server
 * and connection and carries on.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Sage.BISQL;
using Sage.BISQL.SecuredAccounts;
using Sage.Diagnostics;
using Sage.GeneratedORM.Replicator;
using Sage.JalroBex.Replicator.Queue.Redis;
using Sage.SQL;

namespace Sage.JalroBex.Replicator
{
    public static class ChangeInserter
    {
        private const string _threadName = "Change Queue Producer";
        /// <summary>
        /// Finds every database linked to table settings for a given file. The COLLATE clause makes
        /// the file name comparison case-insensitive, and DISTINCT over the upper-cased values
        /// returns one row per mapped database. Example: a file mapped in databases A and b returns
        /// rows (FILE, A) and (FILE, B).
        /// </summary>
        private const string _getQueueCommand = @"
        SELECT DISTINCT
            UPPER([Replicator].[Table_Setting].[FileName]) [FileName],
            UPPER([Replicator].[Database_Setting].[DatabaseName]) [DatabaseName]
        FROM
            [Replicator].[Table_Setting]
        JOIN
            [Replicator].[Database_Setting↔TableSettings] ON [Replicator].[Database_Setting↔TableSettings].[Table_Setting_Id] = [Replicator].[Table_Setting].[_Id]
        JOIN
            [Replicator].[Database_Setting] ON [Replicator].[Database_Setting].[_Id] = [Replicator].[Database_Setting↔TableSettings].[Database_Setting_Id]
        WHERE
            [Replicator].[Table_Setting].[FileName] COLLATE SQL_Latin1_General_CP1_CI_AS = @Filename COLLATE SQL_Latin1_General_CP1_CI_AS";

        /// <summary>
        /// The setting is upper-cased, so "redis" and "Redis" both select Redis. A missing setting
        /// gives null and, like any other value, throws InvalidOperationException before any task
        /// starts.
        /// </summary>
        public static void Start(string instanceName)
        {
            switch (System.Configuration.ConfigurationManager.AppSettings["queue"]?.ToUpperInvariant())
            {
                case "REDIS":
                    StartRedisChangeQueueProducer(instanceName);
                    break;
                case "SQL":
                    StartSqlChangeQueueProducer(instanceName);
                    break;
                default:
                    throw new InvalidOperationException("Unconfigured or unsupported queue in configuration");
            }
        }

        private static void StartRedisChangeQueueProducer(string instanceName)
        {
            // One backoff handler serves every pass of the loop. Its retry state is reset after
            // each item that succeeds, so it only reflects failures since the last success.
            var exceptionHandler = new BackoffExceptionHandler(_threadName);
            Task.Run(() =>
            {
                Log.SetCurrentThreadName(_threadName);
                Log.Information("Starting Change Queue Producer");

                // The exitSystem check is reached only when an exception leaves the inner loop,
                // because that loop never ends while items succeed.
                while (!Program.exitSystem)
                {
                    try
                    {
                        //ensure that redis service is running before starting this fuctionality
                        RedisServiceHelper.EnsureRedisServiceIsInstalledAndRunning();

                        using (var server = SecuredAccountManager.GetServerForReplicator(instanceName))
                        {
                            using (var configurationDatabase = server.GetConfigurationDatabase())
                            {
                                using (var connection = configurationDatabase.CreateConnection())
                                {
                                    using (var cmd = connection.CreateCommand())
                                    {
                                        // The connection and command are reused for every item;
                                        // only the Filename parameter changes between queries.
                                        while (true)
                                        {
                                            var item = Program.PervasiveFileChangeQueue.Take();
                                            try
                                            {

                                            Log.Information($"CQ => Change queue request detected for “{item.Filename}”");

                                            int count = 0;
                                            cmd.SetParameter("Filename", item.Filename);
                                            using (var reader = cmd.ExecuteQuery(_getQueueCommand))
                                            {
                                                // One ChangeQueue object is filled per row with the
                                                // file name from the query, the item's time and
                                                // type, and null row id and table. It is sent to the
                                                // queue named "ChangeQueue" plus the upper-cased
                                                // database name, so each mapped database receives
                                                // its own copy of the notification.
                                                var changeQueue = new ChangeQueue();
                                                while (reader.Read())
                                                {
                                                    int idx = 0;
                                                    changeQueue.Filename = reader.GetString(idx++);
                                                    changeQueue.When = item.When;
                                                    changeQueue.Type = item.Type.ToString();
                                                    changeQueue.RowId = null;
                                                    changeQueue.Table = null;
                                                    string database = reader.GetString(idx++);
                                                    var queue = new QueueFactory().CreateQueue<ChangeQueue>("ChangeQueue" + database);
                                                    queue.Enqueue(changeQueue);
                                                    count++;
                                                }
                                            }

                                            // Zero means no table setting refers to this file; the
                                            // item is consumed without being put back.
                                            if (count > 0)
                                            {
                                                Log.Information($"CQ => Enqueued {count} rows for “{item.Filename}”");
                                            }
                                            else
                                            {
                                                Log.Information($"CQ => No rows to enqueue for “{item.Filename}”.");
                                            }
                                            }
                                            catch
                                            {
                                                // The item is put back before rethrowing so a
                                                // connection or Redis failure does not lose the
                                                // notification. It is retried after the outer loop
                                                // reconnects.
                                                Program.PervasiveFileChangeQueue.Add(item);
                                                throw;
                                            }

                                            exceptionHandler.ResetRetryState();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        exceptionHandler.HandleException(ex);
                    }
                }
            });
        }

        /// <summary>
        /// Follows the same flow as the Redis producer, but the ChangeQueue_Enqueue stored
        /// procedure does the lookup and the enqueue. Failures are only logged, with no backoff and
        /// no exit check, and the outer loop reconnects at once.
        /// </summary>
        private static void StartSqlChangeQueueProducer(string instanceName)
        {
            Task t = Task.Run(async () =>
            {
                Log.SetCurrentThreadName(_threadName);
                Log.Information("Starting Change Queue Producer");

                while (true)
                {
                    try
                    {
                        using (var server = SecuredAccountManager.GetServerForReplicator(instanceName))
                        {
                            using (var configurationDatabase = server.GetConfigurationDatabase())
                            {
                                using (var connection = configurationDatabase.CreateConnection())
                                {
                                    using (var cmd = connection.CreateCommand())
                                    {
                                        while (true)
                                        {
                                            var item = Program.PervasiveFileChangeQueue.Take();
                                            try
                                            {

                                            Log.Information($"CQ => Change queue request detected for “{item.Filename}”");

                                            cmd.SetParameter("Filename", item.Filename);
                                            cmd.SetParameter("When", item.When);
                                            cmd.SetParameter("Type", item.Type.ToString());
                                            cmd.SetParameter("RowId", System.DBNull.Value);
                                            cmd.SetParameter("Table", System.DBNull.Value);
                                            // The scalar result is cast directly to Int32, so the
                                            // procedure must return an int. A null or any other
                                            // type throws, which re-adds the item below.
                                            Int32 count = (Int32)cmd.ExecuteScalar("EXEC [Replicator].[ChangeQueue_Enqueue] @Filename, @When, @Type, @RowId, @Table;");

                                            if (count > 0)
                                            {
                                                Log.Information($"CQ => Enqueued {count} rows for “{item.Filename}”");
                                            }
                                            else
                                            {
                                                Log.Information($"CQ => No rows to enqueue for “{item.Filename}”.");
                                            }
                                            }
                                            catch
                                            {
                                                Program.PervasiveFileChangeQueue.Add(item);
                                                throw;
                                            }
                                        }
                                    }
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
    }
}
