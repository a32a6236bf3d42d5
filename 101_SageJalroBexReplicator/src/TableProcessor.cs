/*
 * Serializes replication requests for one table onto a background worker. EnqueueRequest drops a
 * request that duplicates one still waiting, then adds it to a blocking collection. The worker
 * task started in the constructor takes requests one at a time and waits on a semaphore shared by
 * every TableProcessor, so at most 16 replications run at once. It then replicates the table from
 * the settings given at construction; the request itself only feeds log lines. Failures are logged
 * and the loop moves on to the next request.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Sage.BISQL.v2_Scripting.Model;
using Sage.Diagnostics;
using Sage.Environment;
using Sage.Environment.v20.Extensions;
using Sage.GeneratedORM.Replicator;
using Sage.GlobalSettings;
using Sage.PersistentStorage;

namespace Sage.JalroBex.Replicator
{
    public class TableProcessor
    {
        public TableProcessor(
            string tableName,
            Sage.SQL.Server server,
            Database_Setting database_Setting,
            Table_Setting table_Setting
            )
        {
            this.TableName = tableName;
            this.Server = server;
            this.Database_Setting = database_Setting;
            this.Table_Setting = table_Setting;
            
            // Take blocks until a request arrives, and the loop has no exit, so the worker never
            // ends on its own.
            task = Task.Run(() =>
            {
                while (true)
                {
                    var item = Requests.Take();
                    try
                    {
                        Log.Information($"TP => Table: “{item.Table}”   Waiting for available processor");
                        maxConcurrentProcessCount.WaitOne();
                        Log.Information($"TP => Table: “{item.Table}”   processor available.");
                        // The request's RowId and Type are not passed on, so every request leads
                        // to the same call using the table's configured method.
                        ReplicateTable(this.Server, this.Database_Setting, this.Table_Setting);

                    }
                    catch (Exception ex)
                    {
                        Log.Information($"TP => Table: “{item.Table}”   replication failed: {ex}");
                    }
                    finally
                    {
                        // Releasing in finally keeps the shared count from leaking when
                        // replication throws.
                        maxConcurrentProcessCount.Release();
                    }

                }
            });
        }

        public void EnqueueRequest(ChangeQueue request)
        {
            // Locks so the duplicate scan and the Add happen as one step for concurrent callers;
            // the worker's Take does not use this lock.
            lock(requests)
            {
                var shouldAddRequest = true;

                // Only requests still waiting are seen, so once the worker has taken a request, an
                // identical one is queued again. A null-RowId request duplicates another with the
                // same Type, and a RowId request duplicates any waiting request with the same
                // RowId, whatever its Type.
                foreach (var existingRequest in this.Requests)
                {
                    if (existingRequest.RowId == null && request.RowId == null)
                    {
                        if (existingRequest.Type == request.Type)
                        {
                            shouldAddRequest = false;
                            Log.Information($"TP => Table: “{request.Table}”   Full-table replication request already exists in requests queue: request ignored.");
                            break;
                        }
                    }
                    else if (existingRequest.RowId != null && request.RowId != null)
                    {
                        if (existingRequest.RowId == request.RowId)
                        {
                            shouldAddRequest = false;
                            Log.Information($"TP => Table: “{request.Table}”   Individual row replication request for RowId = {request.RowId} already exists in requests queue: request ignored.");
                            break;
                        }
                    }
                }

                if (shouldAddRequest)
                {
                    Requests.Add(request);
                    Log.Information($"TP => Table: “{request.Table}”  change requested. File = “{request.Filename}”   RowId = {request.RowId}");
                }
            }
        }

        static bool ReplicateTable(
            SQL.Server sqlServer,
            Database_Setting databaseSetting,
            Table_Setting tableSetting
        )
        {
            using (new ScopeLogger())
            {
			    bool bResults	= false;
			    // The ForceReplicationSet global setting overrides the table's method: bulk copy
			    // without clustered indexes.
			    if (GlobalSettings.Application.IsSet("ForceReplicationSet"))
			    {
				    bResults = BulkCopier.Replicate(
					    sqlServer, 
					    databaseSetting, 
					    tableSetting, 
					    false, // No clustered indexes 
					    false	// No edtended properties
				    );
			    }
			    else
			    {
				    // A method not listed leaves the result false.
				    switch (tableSetting.MethodOfReplication)
				    {
					    case ReplicationMethod.BulkCopy: 
						    bResults = BulkCopier.Replicate(
							    sqlServer, 
							    databaseSetting, 
							    tableSetting,
							    true, // Use clustered indexes 
							    false // No extended properties
						    );
						    break;

					    case ReplicationMethod.RAMJournal:
						    bResults = RAMJournal.Replicate(
							    sqlServer,
							    databaseSetting, 
							    tableSetting, 
							    true // Use clustered indexes 
						    );
						    break;

					    case ReplicationMethod.SQLJournal:
						    bResults = SQLJournal.Replicate(
							    sqlServer, 
							    databaseSetting, 
							    tableSetting, 
							    true // Use clustered indexes 
						    );
						    break;

					    case ReplicationMethod.DynamicTable:
						    bResults = DynamicBulkCopier.Replicate(
							    sqlServer,
							    databaseSetting, 
							    tableSetting, 
							    true, // Use clustered indexes 
							    false // No extended properties 
						    );
						    break;
				    }
			    }
			    return bResults;

            }            
        }

        public string TableName { get; private set; }

        public SQL.Server Server { get; private set; }

        public Database_Setting Database_Setting { get; private set; }

        public Table_Setting Table_Setting { get; private set; }


        private readonly ConcurrentQueue<ChangeQueue> requests = new ConcurrentQueue<ChangeQueue>();
        private readonly BlockingCollection<ChangeQueue> Requests = new BlockingCollection<ChangeQueue>();
        private Task task;

        const int maxReplicatorProcesses = 16;
        /// <summary>
        /// Static, so the limit of 16 holds across all TableProcessor instances in the process.
        /// </summary>
        private static readonly Semaphore maxConcurrentProcessCount =
            new Semaphore(maxReplicatorProcesses, maxReplicatorProcesses);
    }
}
