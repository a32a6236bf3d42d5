/*
 * Keeps a SQL Server table in step with a source table by comparing per-row versions held in an
 * in-memory journal keyed by row GUID. Replicate is the entry point: on the first pass it creates
 * the SQL objects and seeds the journal from SQL through LoadInitialJournalFromSQL, then streams
 * every source row through ProcessPervasiveDataReader, which upserts new or changed rows and
 * stamps each seen entry with the next scan number. After the scan, entries whose stamp lags the
 * table's ScanCount stand for rows gone from the source and are deleted from SQL. One SQL
 * connection is opened lazily, shared by ref with the helpers, and disposed by Replicate.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Management.Instrumentation;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using Sage.GeneratedORM.Replicator;
using Sage.SQL;
using Sage.Threading.Tasks;

namespace Sage.JalroBex.Replicator
{
	public static class RAMJournal
	{
		private static object objectCreatedCacheLock = new object();
		private static System.Collections.Generic.HashSet<string> objectCreatedCache = new System.Collections.Generic.HashSet<string>();

		#region Implementation
		/// <summary>
		/// Seeds the journal with each SQL row's ID and version, stamped with scan 0, so any row
		/// the first source scan does not see is later treated as deleted. RowCount is reset only
		/// when the query returns rows; an empty table leaves its old value. A Row_Version that is
		/// not a whole number makes long.Parse throw, and a malformed Row_ID makes the Guid
		/// constructor throw.
		/// </summary>
		private static void LoadInitialJournalFromSQL(Transaction transaction, Table_Setting tableSetting)
		{
			using (new ScopeLogger("RJ"))
			{
				using (var comm = transaction.CreateCommand())
				{
					using (var reader = comm.ExecuteQuery($"SELECT [Row_ID], [Row_Version] FROM [dbo].[{tableSetting.TableName.EscapeBrackets()}]"))
					{
						if (reader.HasRows)
						{
							tableSetting.RowCount = 0;
							while (reader.Read())
							{
								var rowID = new Guid(reader.GetString(0));
								long rowVersion = long.Parse(reader.GetString(1));

								// If using this code Prior to Replicator beta 6, Do not use ScanCount + 1 for "Done", 
								// because ScanCount may have incremented hundreds of times since startup. 
								tableSetting.RowJournal.Add(rowID, new JournalEntry(rowVersion, 0));
								tableSetting.RowCount++;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs a pass only when the source reports changes since LastReplication, the table was
		/// never scanned, or force is set; otherwise it returns false. Trace on a fresh table:
		/// ScanCount 0 triggers the seed and becomes 1, the source scan stamps each seen entry with
		/// 2, ScanCount then becomes 2, so seeded entries still stamped 0 are the rows missing from
		/// the source.
		/// </summary>
		public static bool Replicate(Server sqlServer, Database_Setting databaseSetting, Table_Setting tableSetting, bool force = false)
		{
			using (new ScopeLogger("RJ"))
			{
				bool changesOccurred = false;

				using (var databaseNoCacheCheck = sqlServer.GetDatabase(databaseSetting.DatabaseName))
				{
					bool dataChangedOrNeverScannedAtAll = tableSetting.PervasiveDataChanged(tableSetting.LastReplication) || tableSetting.ScanCount == 0;
					if (dataChangedOrNeverScannedAtAll || force) // Pervasive has changed
					{
						// Stored into LastReplication only after a pass ends without an exception,
						// so a failed pass keeps the old timestamp and the next call checks the
						// same window again.
						var nextLastReplication = System.DateTime.UtcNow.time_t();

						using (var database = sqlServer.GetDatabase(databaseSetting.DatabaseName))
						{
							// Make Sure SQL Server Is installed for this table. 
							if (Table_Setting.CreateSQLTablesAndProcedures(database, databaseSetting, tableSetting))
							{
								// Reporting views are created only when
								// CreateSQLTablesAndProcedures returns true, through the outer
								// database handle that is later used for row writes.
								Program.CreateReportingViews(databaseNoCacheCheck, databaseSetting, tableSetting.TableName);
							}

							// Generate and save Journal from Database.
							if (tableSetting.ScanCount == 0)
							{
								using (var conn = database.CreateConnection())
								{
									using (var sqlTran = conn.BeginNoopTransaction())
									{
										LoadInitialJournalFromSQL(sqlTran, tableSetting);

										sqlTran.Commit();

										// ScanCount moves from 0 to 1 only after the seed is
										// committed; if the load throws, it stays 0 and the seed
										// is tried again on the next call.
										tableSetting.ScanCount++;
									}
								}
							}
						}

						try
						{
							var sw = new System.Diagnostics.Stopwatch();
							int insertCount = 0;
							int updateCount = 0;
							int deleteCount = 0;
							int scanCount = 0; // Counting this up.
							// Opened by the helpers the first time a row must be written, passed
							// to them by ref, and disposed in the finally below on success or
							// failure.
							Connection destConnection = null;

							// Environment variables in PervasiveDataFolder are expanded first,
							// FolderSuffix is appended, and the result goes through
							// ConvertLocalFileSharePathToAbsolutePath to give the folder the
							// source driver opens.
							string dataPath = Sage.Environment.FileShare.ConvertLocalFileSharePathToAbsolutePath(
								Path.Combine(System.Environment.ExpandEnvironmentVariables(databaseSetting.PervasiveDataFolder), tableSetting.FolderSuffix), true);

							try
							{
								using (var pervasiveServer = new Sage.Pervasive.Server(dataPath, tableSetting.PervasiveDriver, databaseSetting.PervasiveUserName,
									databaseSetting.PervasivePassword))
								{
									using (var databasePervasive = pervasiveServer.GetDatabase())
									{
										using (var pervasiveConnection = databasePervasive.CreateConnection())
										{
											using (var pervasiveCommand = pervasiveConnection.CreateCommand())
											{
												sw.Start();
												using (var pervasiveReader = pervasiveCommand.ExecuteQuery(tableSetting.PervasiveSelectTableStatement_AllChanges))
													changesOccurred = ProcessPervasiveDataReader(databaseSetting, ref destConnection, databaseNoCacheCheck, pervasiveConnection, pervasiveReader, ref tableSetting, ref insertCount, ref updateCount, ref deleteCount, ref scanCount);
											}
										}
									}
								}

								// Incremented only after the whole source read succeeds, so the
								// ScanCount + 1 stamps written during the read now equal
								// ScanCount.
								tableSetting.ScanCount++;

								// After successfully scanning the database, remove the entries that are missing from Pervasive.
								var idsToRemove = new System.Collections.Generic.List<Guid>(tableSetting.RowJournal.Count());
								// IDs are collected here and removed in the loop after, so the
								// journal is not changed while it is being enumerated.
								foreach (var kvp in tableSetting.RowJournal)
								{
									if (kvp.Value.ScanCount != tableSetting.ScanCount) // scan count hasn't been incremented to this point, so ScanCount is the old value.
									{
										if (destConnection == null)
											destConnection = databaseNoCacheCheck.CreateConnection();
										// Only a result of 0 or 1 drops the entry and counts a delete;
										// any other count is logged and the entry stays, so the
										// row is tried again next pass.
										int rowsDeleted = DeleteIndividualRow(kvp.Key, destConnection, tableSetting);
										if (rowsDeleted == 1 || rowsDeleted == 0) // 1 row deleted, or 0 rows affected because the row was already deleted.
										{
											idsToRemove.Add(kvp.Key);
											deleteCount++;
										}
										else // Delete failed.
										{
											Log.Error($"Delete failed for {tableSetting.TableName}. RowId {kvp.Key}", tableSetting.TableName, kvp.Key);
										}
									}
								}
								foreach (var id in idsToRemove)
								{
									tableSetting.RowJournal.Remove(id);
								}
							}
							finally
							{
								if (destConnection != null)
								{
									destConnection.Dispose();
									destConnection = null;
								}
							}

							// Save the time of the beginning of this replication. (We don't want to miss any changes that may occur during replication).
							tableSetting.LastReplication = nextLastReplication;

							// The counts are checked as well as the helper's result because
							// deletes are counted only in this method.
							changesOccurred = (changesOccurred || insertCount > 0 || updateCount > 0 || deleteCount > 0);

							sw.Stop();
							// Holds Program.Console_Lock so the several writes of one status line
							// are not interleaved with other output taken under the same lock.
							// Rate example: 5,000 rows in 2,000 ms gives 5000 / 2000 * 1000 =
							// 2,500 rows/sec.
							lock (Program.Console_Lock)
							{
								Program.WriteCR();
								Program.Write("   RJ => ");

								if (insertCount != 0 || updateCount != 0 || deleteCount != 0)
									Program.WriteGreen("{0}", tableSetting.TableName.PadRight(50));
								else
									Program.Write("{0}", tableSetting.TableName.PadRight(50));

								Program.Write(" {0} row(s) in {1}\t{2} rows/sec.    ",
									scanCount.ToString("N0").PadLeft(10),
									sw.Elapsed.Scaled(),
									((int)(((double)scanCount / sw.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10));

								if (insertCount == 0)
									Program.Write("I: {0}", insertCount.ToString("N0").PadRight(10));
								else
									Program.WriteGreen("I: {0}", insertCount.ToString("N0").PadRight(10));

								if (updateCount == 0)
									Program.Write(" U: {0}", updateCount.ToString("N0").PadRight(10));
								else
									Program.WriteGreen(" U: {0}", updateCount.ToString("N0").PadRight(10));

								if (deleteCount == 0)
									Program.Write(" D: {0}", deleteCount.ToString("N0").PadRight(10));
								else
									Program.WriteGreen(" D: {0}", deleteCount.ToString("N0").PadRight(10));

								Program.Write("\n");

								Log.Information("   RJ => {0} {1} row(s) in {2}   {3} rows/sec.     I: {4} U: {5} D: {6}",
									tableSetting.TableName.PadRight(50),
									scanCount.ToString("N0").PadLeft(10), sw.Elapsed.Scaled(),
									((int)(((double)scanCount / sw.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10),
									insertCount.ToString("N0").PadRight(10),
									updateCount.ToString("N0").PadRight(10),
									deleteCount.ToString("N0").PadRight(10));
							}
						}
						catch (Exception ex)
						{
							// Exceptions that Program.IsCustomLabelChangedException recognises
							// skip the error log and red console line, but every exception is
							// still rethrown.
							if (!Program.IsCustomLabelChangedException(ex))
							{
								Log.Exception(ex);
								Program.WriteRedLine("Failed to insert, update, or delete a row in {0}. {1}", tableSetting.TableName, ex);

								changesOccurred = false;
							}

							throw;
						}
					}
				}
				return changesOccurred;
			}
		}

		/// <returns>true if changes were applied to the sql server.</returns>
		private static bool ProcessPervasiveDataReader(Database_Setting companyInfo,
			ref Connection sqlConnection,
			Database sqlDatabase,
			Sage.Pervasive.Connection pervasiveConnection,
			Sage.Pervasive.Reader pervasiveReader,
			ref Table_Setting tableSetting,
			ref int inserts, ref int updates, ref int deletes, ref int scans)
		{
			// Adds to the caller's scan, insert and update counters and returns whether any row
			// was written. A row whose journal version differs is updated, or inserted if the
			// update touches no row; a row absent from the journal is inserted once ScanCount is
			// non-zero. Every row seen gets a ScanCount + 1 stamp, except a new row whose insert
			// fails.
			using (new ScopeLogger("RJ"))
			{
				bool changesOccurred = false;

				if (pervasiveReader.HasRows)
				{
					while (pervasiveReader.Read())
					{
						scans++;

						var rowID = new Guid(pervasiveReader.GetString(0));
						var rowVersion = long.Parse(pervasiveReader.GetString(1));

						JournalEntry rowVersionCheck;
						if (tableSetting.RowJournal.TryGetValue(rowID, out rowVersionCheck))
						{
							var curRowVersion = rowVersionCheck.RowVersion;

							if (curRowVersion != rowVersion)
							{
								if (sqlConnection == null)
									sqlConnection = sqlDatabase.CreateConnection();

								// Example: the journal holds version 7 and the source reports 9;
								// an UPDATE reporting 1 row moves the entry to 9, while 0 (no such
								// SQL row, or a logged error) leads to an INSERT instead.
								if (UpdateIndividualRow(rowID, pervasiveConnection, sqlConnection, companyInfo, tableSetting) == 1)
								{
									// Save for next iteration
									tableSetting.RowJournal[rowID].Set(rowVersion, tableSetting.ScanCount + 1); // tableSetting.ScanCount will increment after the completion of this method.
									changesOccurred = true;
									updates++;
								}
								else if (InsertIndividualRow(rowID, pervasiveConnection, sqlConnection, companyInfo, tableSetting) == 1)
								{
									// Save for next iteration
									tableSetting.RowJournal[rowID].Set(rowVersion, tableSetting.ScanCount + 1); // tableSetting.ScanCount will increment after the completion of this method.
									changesOccurred = true;
									inserts++;
								}
								else // Upsert failed. 0 rows affected.
								{
									// Keeps the old version but stamps the entry as seen: the
									// mismatch makes the next pass retry the upsert, and the stamp
									// keeps the deletion sweep from removing the SQL row.
									tableSetting.RowJournal[rowID].Set(curRowVersion, tableSetting.ScanCount + 1); // tableSetting.ScanCount will increment after the completion of this method.
									Log.Error("Upsert failed for {0}. RowId {1}.", tableSetting.TableName, rowID);
								}
							}
							else // Save for next iteration
								tableSetting.RowJournal[rowID].Set(rowVersion, tableSetting.ScanCount + 1); // tableSetting.ScanCount will increment after the completion of this method.
						}
						else
						{
							// Don't Insert the first time. Just load the rows. LoadInitialJournalFromSQL was supposed to do this but apparently not always. 
							if (tableSetting.ScanCount != 0)
							{
								if (sqlConnection == null)
									sqlConnection = sqlDatabase.CreateConnection();

								if (InsertIndividualRow(rowID, pervasiveConnection, sqlConnection, companyInfo, tableSetting) == 1)
								{
									tableSetting.RowJournal.Add(rowID, new JournalEntry(rowVersion, tableSetting.ScanCount + 1)); // tableSetting.ScanCount will increment after the completion of this method.
									changesOccurred = true;
									inserts++;
								}
								else // Insert failed. 0 rows affected.
								{
									// No journal entry is added, so the row is unknown again next
									// pass and its insert is retried.
									Log.Error("Insert failed for {0}. RowId {1}", tableSetting.TableName, rowID);
								}
							}
							else
							{
								tableSetting.RowJournal.Add(rowID, new JournalEntry(rowVersion, tableSetting.ScanCount + 1)); // tableSetting.ScanCount will increment after the completion of this method.
							}
						}
					}
				}
				return changesOccurred;
			}
		}

		private static int UpdateIndividualRow(Guid id, Sage.Pervasive.Connection pervConnection, Connection destConnection, Database_Setting databaseSetting, Table_Setting journal)
		{
			using (new ScopeLogger("RJ"))
			{
				int rowsChanged = 0;

				using (var getRowCommandPervasive = pervConnection.CreateCommand())
				{
					getRowCommandPervasive.SetParameter("RowID", id.ToString());
					using (var row = getRowCommandPervasive.ExecuteQuery(journal.PervasiveSelectRowStatement))
					{
						using (Command updateCommand = destConnection.CreateCommand())
						{
							updateCommand.SetParameter("Row_ID", id.ToString());
							if (row.HasRows)
							{
								int rowCount = row.RecordAffected;
								if (row.Read())
								{
									string update = $"UPDATE [dbo].[{journal.TableName.EscapeBrackets()}] SET ";
									System.Collections.Generic.List<string> updatePairs = new System.Collections.Generic.List<string>();
									for (int i = 0; i < row.FieldCount; i++)
									{
										string columnName = Table_Setting.GetSQLColumnNameFromPervasiveColumnName(destConnection,
											journal.TableName, row.ColumnName(i));
										if (!string.IsNullOrEmpty(columnName))
										{
											updateCommand.SetParameter(columnName, row.GetValue(i));
											updatePairs.Add(string.Format("[{0}] = @{1}", columnName.EscapeBrackets(), columnName));
										}
									}
									update += String.Join(", ", updatePairs.ToArray());
									update += " WHERE [Row_ID] = @Row_ID;";

									try
									{
										rowsChanged = updateCommand.ExecuteNonQuery(update);
									}
									catch (Exception e)
									{
										Log.Exception(e, "Row_ID: {0}", id);
										rowsChanged = 0;
									}
								}
								else
								{
									if (row.Read())
										throw new Exception("Invalid Primary Key fields");
								}
							}
						}
					}
				}
				return rowsChanged;
			}
		}

		private static int InsertIndividualRow(Guid id, Sage.Pervasive.Connection pervConnection, Connection destConnection, Database_Setting databaseSetting, Table_Setting journal)
		{
			using (new ScopeLogger("RJ"))
			{
				int rowsChanged = 0;

				using (var getRowCommandPervasive = pervConnection.CreateCommand())
				{
					getRowCommandPervasive.SetParameter("RowID", id.ToString());
					using (var row = getRowCommandPervasive.ExecuteQuery(journal.PervasiveSelectRowStatement))
					{
						using (Command insertCommand = destConnection.CreateCommand())
						{
							insertCommand.SetParameter("Row_ID", id.ToString());
							if (row.HasRows)
							{
								int rowCount = row.RecordAffected;
								if (row.Read())
								{
									System.Collections.Generic.List<string> destColumns = new System.Collections.Generic.List<string>();
									System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
									for (int i = 0; i < row.FieldCount; i++)
									{
										string columnName = Table_Setting.GetSQLColumnNameFromPervasiveColumnName(destConnection,
											journal.TableName, row.ColumnName(i));
										if (!string.IsNullOrEmpty(columnName))
										{
											insertCommand.SetParameter(columnName, row.GetValue(i));
											destColumns.Add(string.Format("[{0}]", columnName.EscapeBrackets()));
											values.Add(string.Format("@{0}", columnName));
										}
									}

									try
									{
										var insert = string.Format("INSERT INTO [dbo].[{0}]({1}) VALUES ({2});", journal.TableName.EscapeBrackets(), String.Join(", ", destColumns.ToArray()),
											String.Join(", ", values.ToArray()));
										rowsChanged = insertCommand.ExecuteNonQuery(insert);
									}
									catch (Exception e)
									{
										Log.Exception(e, "Row_ID: {0}", id);
										rowsChanged = 0;
									}
								}
								else
								{
									if (row.Read())
										throw new Exception("Invalid Primary Key fields");
								}
							}
						}
					}
				}
				return rowsChanged;
			}
		}

		/// <summary>
		/// Returns the affected-row count. Unlike the update and insert helpers it rethrows after
		/// logging, so a failing delete ends the whole Replicate pass.
		/// </summary>
		private static int DeleteIndividualRow(Guid rowId, Connection destConnection, Table_Setting tableSetting)
		{
			using (new ScopeLogger("RJ"))
			{
				using (var deleteQuery = destConnection.CreateCommand())
				{
					deleteQuery.SetParameter("Row_ID", rowId);
					try
					{
						return deleteQuery.ExecuteNonQuery($"DELETE FROM [dbo].[{tableSetting.TableName.EscapeBrackets()}] WHERE [Row_ID] = @Row_ID;");
					}
					catch (Exception e)
					{
						Log.Exception(e, "Row_ID: {0}", rowId);
						throw;
					}
				}
			}
		}
		#endregion
	}
}
