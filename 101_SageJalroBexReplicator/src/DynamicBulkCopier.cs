/*
 * Copies data tables from Pervasive databases into a SQL Server database, either for all of a
 * company's tables in parallel or for one table on demand. The three public Replicate overloads
 * open the Pervasive and SQL connections and pass each table to BulkCopyReplication. That method
 * bulk-copies the source rows into a uniquely named staging table, then moves them into the
 * destination table in one transaction. The move is a merge keyed on Row_ID when a column mapping
 * exists, or a full delete-and-insert otherwise. Failed tables are queued to be retried five
 * minutes later. Progress output goes through a per-thread StatusUpdate that the row-copied event
 * handler reads.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Sage.ApplicationTelemetry;
using Sage.Diagnostics;
using Sage.Environment;
using Sage.ExtensionMethods;
using Sage.Pervasive;
using Sage.SQL;

using ORM_Replicator = Sage.GeneratedORM.Replicator;

namespace Sage.JalroBex.Replicator {
	/// <summary>
	/// All members are static; the only shared state is the per-thread progress field below.
	/// </summary>
	public class DynamicBulkCopier {

		/// <summary>
		/// ThreadStatic gives each Parallel.ForEach worker its own slot, so concurrent tables don't
		/// overwrite each other's progress counters; the row-copied handler runs on the thread that
		/// called Copy and so reads the right one.
		/// </summary>
		[ThreadStatic]
		private static StatusUpdate bulkCopyStatus;

		/// <summary>
		/// Returns false if any table's work threw an exception that reached this method; the flag
		/// is only ever set to false from the worker threads, so a race between them cannot flip it
		/// back to true. The bool returned by either BulkCopyReplication call is not read here.
		/// </summary>
		public static bool Replicate(Sage.SQL.Server sqlServer, ORM_Replicator.Database_Setting companyInfo) {
			using (new ScopeLogger("DC")) {
				bool success = true;
				using (new ScopeLogger("Trace")) {
					using (var sqlDatabase = sqlServer.GetDatabase(companyInfo.DatabaseName)) {
						// Tables whose names start with QXM (any case) are skipped. Ordering by
						// name only sets the order in which items are handed out; Parallel.ForEach
						// may still finish them in any order.
						Parallel.ForEach(
							companyInfo.TableSettings.Where(x => !x.Value.TableName.StartsWith("QXM", StringComparison.OrdinalIgnoreCase)).OrderBy(x => x.Value.TableName),
							kvp => {
								// Set on every item because the pool threads that run the body are
								// not named by default.
								Log.SetCurrentThreadName("Dynamic Bulk Copier");

								var tableSetting = kvp.Value;

								// Disabled tables and tables missing from the source are skipped
								// without touching the success flag.
								if (tableSetting.Enabled && tableSetting.ExistsInSource) {
									try {
										// The source folder is the company data folder with
										// environment variables expanded, plus the table's folder
										// suffix, then turned into an absolute path by the
										// FileShare helper. The table's driver decides the route:
										// Solvinor-driver data goes to this class's merge path,
										// other data to BulkCopier.
										using (var pervasiveServer = new Pervasive.Server(Sage.Environment.FileShare.ConvertLocalFileSharePathToAbsolutePath(Path.Combine(System.Environment.ExpandEnvironmentVariables(companyInfo.PervasiveDataFolder), tableSetting.FolderSuffix), true), tableSetting.PervasiveDriver, companyInfo.PervasiveUserName, companyInfo.PervasivePassword))
										using (var pervasiveDatabase = pervasiveServer.GetDatabase()) {
											// Solvinor data
											if (pervasiveServer.UsesSolvinorDataDriver) {
												// Only Solvinor-driver data goes through this
												// class's merge path. All other data is handled by
												// BulkCopier.
												BulkCopyReplication(companyInfo, pervasiveDatabase, sqlDatabase, tableSetting, true, true, true);
											}
											else {
												// Normal data
												BulkCopier.BulkCopyReplication(companyInfo, pervasiveDatabase, sqlDatabase, tableSetting, true, true, true);
											}
										}
									}
									catch (Exception ex) {
										Program.WriteRed("Initial bulk-copy replication failed: {0}", ex);
										Log.Exception(ex);
										AppTel.Exception(ex);

										// Queue a retry
										ORM_Replicator.Table_Setting.EnqueueChangeNotication(tableSetting.FileName.ToUpperInvariant(), DateTime.UtcNow.AddMinutes(5));

										success = false;
									}
								}
							}
						);
					}
				}

				return success;
			}
		}

		/// <summary>
		/// First() throws InvalidOperationException when no table setting matches the name, which
		/// is compared without regard to case. The force and dynamicFeedback values pass through
		/// unchanged.
		/// </summary>
		public static bool Replicate(Sage.SQL.Server sqlServer, ORM_Replicator.Database_Setting companyInfo, string table, bool force = false, bool dynamicFeedback = false) {
			using (new ScopeLogger("DC")) {
				var tableSetting = companyInfo.TableSettings.Where(x => x.Value.TableName.Equals(table, StringComparison.OrdinalIgnoreCase)).First().Value;

				return Replicate(sqlServer, companyInfo, tableSetting, force, dynamicFeedback);
			}
		}
			
		/// <summary>
		/// Unlike the all-tables overload, this always uses this class's own copy path, whatever
		/// the driver, and returns its result. Exceptions while opening the servers are not caught
		/// here.
		/// </summary>
		public static bool Replicate(Sage.SQL.Server sqlServer, ORM_Replicator.Database_Setting databaseSetting, ORM_Replicator.Table_Setting tableSetting, bool force = false, bool dynamicFeedback = false) {
			using (new ScopeLogger("DC")) {
				bool success = false;
				using (var sqlDatabase = sqlServer.GetDatabase(databaseSetting.DatabaseName)) {
					using (var pervasiveServer = new Pervasive.Server(Sage.Environment.FileShare.ConvertLocalFileSharePathToAbsolutePath(Path.Combine(System.Environment.ExpandEnvironmentVariables(databaseSetting.PervasiveDataFolder), tableSetting.FolderSuffix), true), tableSetting.PervasiveDriver, databaseSetting.PervasiveUserName, databaseSetting.PervasivePassword))
					using (var pervasiveDatabase = pervasiveServer.GetDatabase()) {
						success = BulkCopyReplication(databaseSetting, pervasiveDatabase, sqlDatabase, tableSetting, true, force, dynamicFeedback);
					}
				}

				return success;
			}
		}

		/// <summary>
		/// Reads only the column schema, not the rows, by running FillSchema on a SELECT of the
		/// whole table. The result is keyed by column name with the default case-sensitive
		/// comparer, so two columns with the same name would make Add throw.
		/// </summary>
		public static Dictionary<string, ORM_Replicator.Column_Setting> GetColumnInformationFromPervasive(Pervasive.Connection pervasiveConnection, string tableName) {
			using (new ScopeLogger("Trace")) {
				var columnSettings = new Dictionary<string, ORM_Replicator.Column_Setting>();
				using (pervasiveConnection.OdbcConnection.CreateCommand()) {
					// Double quotes in the table name are doubled, so a name a"b becomes the
					// identifier "a""b".
					using (var pervasiveDataAdapter = new OdbcDataAdapter($@"SELECT * FROM ""{tableName.Replace("\"", "\"\"")}""", pervasiveConnection.OdbcConnection)) {
						using (var pervasiveSchema = new DataTable()) {
							// Invariant culture keeps type and format handling of the schema table
							// independent of the machine locale.
							pervasiveSchema.Locale = CultureInfo.InvariantCulture;
							try {
								pervasiveDataAdapter.FillSchema(pervasiveSchema, SchemaType.Source).Dispose();

								foreach (DataColumn pervasiveColumn in pervasiveSchema.Columns) {
									var columnSetting = new ORM_Replicator.Column_Setting();
									columnSetting.Ordinal = pervasiveColumn.Ordinal;
									columnSetting.Name = pervasiveColumn.ColumnName;
									columnSetting.Length = pervasiveColumn.MaxLength;
									columnSetting.Datatype = pervasiveColumn.DataType.ToString();

									columnSettings.Add(columnSetting.Name, columnSetting);
								}
							}
							catch (OdbcException ex) {
								Log.Exception(ex);
							}
						}
					}
				}

				return columnSettings;
			}
		}

		/// <summary>
		/// Any exception inside is caught and turns into a false result plus a queued retry, so
		/// callers never see a throw. LastReplication advances only when the body completes.
		/// </summary>
		private static bool BulkCopyReplication(ORM_Replicator.Database_Setting databaseSetting, Pervasive.Database pervasiveDatabase, Sage.SQL.Database sqlDatabase, ORM_Replicator.Table_Setting tableSetting, bool feedback = false, bool force = false, bool dynamicFeedback = false) {
			using (new ScopeLogger("DC")) {
				bool success = false;
				try {
					var lastReplication = tableSetting.LastReplication;
					// The timestamp is taken before copying starts, so source changes made during
					// the copy still count as newer than LastReplication on the next run.
					var replicationDateTime = DateTime.UtcNow.time_t();
					// The non-short-circuit | means PervasiveDataChanged is evaluated even when
					// force is true. When neither holds, nothing is copied, but LastReplication is
					// still updated and true is returned.
					if (tableSetting.PervasiveDataChanged(lastReplication) | force) {
						Program.WriteCR();
						using (var status = new StatusUpdate(tableSetting)) {
							// The total is the row count stored by the previous run, so it is only
							// an estimate until the count at the end refreshes it.
							status.TotalSteps = tableSetting.RowCount;
							status.updateIncrement = 1000;
							Log.Trace("   Replicating {0}.", tableSetting.TableName);
							if (feedback & dynamicFeedback) {
								// Prints the name and a starting count with no newline. The
								// in-place count updates and final line erase those trailing
								// characters with backspaces.
								Program.Write("   DC => {0} {1} row(s).", tableSetting.TableName.PadRight(50), status.CurrentStep.ToString("N0").PadLeft(10));
							}

							// Copy
							using (var pervasiveConnection = pervasiveDatabase.CreateConnection())
							using (var sqlConnection = sqlDatabase.CreateConnection()) {
								// Get Column Info
								var pervasiveColumnSettings = GetColumnInformationFromPervasive(pervasiveConnection, tableSetting.TableName);

								#region ----- Table Creation -----

								var pervasiveQuery = $@"SELECT * FROM ""{tableSetting.TableName.Replace("\"", "\"\"")}""";
								// The staging table and its _MD companion are ordinary tables with
								// a unique generated name, not # temp tables, which is why the
								// finally block drops them explicitly.
								var sqlTempTableName = "DBC".MakeUnique();

								var createTableMDQuery = $"CREATE TABLE {sqlTempTableName}_MD (\r\n    [StandardColumnName] sysname null,\r\n    [DefaultStandardColumnName] sysname null\r\n);";

								var createTableTempQuery = $"CREATE TABLE {sqlTempTableName} (\n";

								var createTableQuery = $"CREATE TABLE [dbo].[{tableSetting.TableName.EscapeBrackets()}] (\n";

								// The destination keeps each column's mapped SQL type, while the
								// staging table loosens it.
								foreach (var pervasiveColumnSetting in pervasiveColumnSettings.Values) {
									var columnTypeTemp = pervasiveColumnSetting.SQLDatatype;

									// Any type containing varchar( also matches nvarchar(, so a
									// column mapped as nvarchar(40) or varchar(40) is staged as
									// nvarchar(max). This keeps over-long source strings from
									// failing the bulk copy.
									if (columnTypeTemp.IndexOf("varchar(", StringComparison.OrdinalIgnoreCase) != -1) {
										columnTypeTemp = "nvarchar(max)";
									}

									createTableTempQuery += $"\t[{pervasiveColumnSetting.Name.EscapeBrackets()}] {columnTypeTemp},\n";

									createTableQuery += $"\t[{pervasiveColumnSetting.Name.EscapeBrackets()}] {pervasiveColumnSetting.SQLDatatype},\n";
								}
								createTableTempQuery += $");";
								createTableQuery += $");";

								#endregion

								try {
									var sw = new Stopwatch();

									// Create Temp Table
									using (var sqlCommand = sqlConnection.CreateCommand()) {
										sqlCommand.ExecuteNonQuery(createTableTempQuery);
										sqlCommand.ExecuteNonQuery(createTableMDQuery);

										// The destination is created only when no user table (type
										// U) of that name exists. An existing table is not
										// altered, so later steps copy only the column names that
										// both tables share.
										if (!sqlConnection.ObjectExists("dbo", tableSetting.TableName, "U")) {
											sqlCommand.ExecuteNonQuery(createTableQuery);
										}
									}

									using (var pervasiveCommand = pervasiveConnection.CreateCommand()) {
										// The mapping table is filled only for the Solvinor
										// driver. Otherwise _MD stays empty, no Row_ID mapping is
										// found, and the table is fully replaced.
										if (pervasiveConnection.Database.Server.UsesSolvinorDataDriver) {
											pervasiveCommand.SetParameter("TableName", tableSetting.TableName);

											using (var pervasiveReader = pervasiveCommand.ExecuteQuery(@"SELECT [StandardColumnName], [DefaultStandardColumnName] FROM [TS_MODE_COLUMN_NAME] WHERE [StandardTableName] = ?")) {
												using (var bulkCopier = sqlConnection.CreateBulkCopier(SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls)) {
													bulkCopier.DestinationTable = sqlTempTableName + "_MD";
													bulkCopier.Copy(pervasiveReader.IDataReader);
												}
											}
										}
									}

									bool hasSpecialRowIdColumn = false;
									bool hasSpecialIdColumn = false;
									using (var sqlCommand = sqlConnection.CreateCommand()) {
										// A mapping whose target name is Row_ID selects the merge
										// path below; an empty _MD selects full replacement.
										hasSpecialRowIdColumn = (int)sqlCommand.ExecuteScalar($"SELECT COUNT(*) FROM [{sqlTempTableName}_MD] WHERE [DefaultStandardColumnName] = N'Row_ID';") > 0;
										sqlCommand.SetParameter("TABLE_NAME", tableSetting.TableName);
										// When the destination has an _Id column, the merge fills
										// it from Row_ID cast to uniqueidentifier.
										hasSpecialIdColumn = (int)sqlCommand.ExecuteScalar(@"SELECT COUNT(*) FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = N'dbo' AND [TABLE_NAME] = @TABLE_NAME AND [COLUMN_NAME] = N'_Id';") > 0;
									}

									using (var pervasiveCommand = pervasiveConnection.CreateCommand()) {
										// The stopwatch covers the bulk copy, the transfer and the
										// final count, so the printed rate reflects the whole
										// replication.
										sw.Start();

										// Copy Pervasive data to temporary table
										using (var pervasiveReader = pervasiveCommand.ExecuteQuery(pervasiveQuery))
										using (var copier = sqlConnection.CreateBulkCopier(SqlBulkCopyOptions.TableLock | SqlBulkCopyOptions.KeepNulls)) {
											// Publishes this table's status to the thread-local
											// slot read by the handler.
											bulkCopyStatus = status;
											if (dynamicFeedback) {
												// The handler is detached after the copy, so it
												// stays attached only while this table is copied.
												copier.SqlBulkCopier.SqlRowsCopied += bk_SqlRowsCopied;
											}

											copier.DestinationTable = sqlTempTableName;
											copier.Copy(pervasiveReader.IDataReader);

											if (dynamicFeedback) {
												copier.SqlBulkCopier.SqlRowsCopied -= bk_SqlRowsCopied;
											}
										}
									}

									// Transfer data from temporary table to destination table
									if (hasSpecialRowIdColumn) {
										using (var sqlCommand = sqlConnection.CreateCommand()) {
											sqlCommand.SetParameter("TableName", tableSetting.TableName);
											sqlCommand.SetParameter("TempTableName", sqlTempTableName);

											// Columns are paired either through _MD, where a
											// staging column named StandardColumnName feeds a
											// destination column named DefaultStandardColumnName,
											// or by identical names in both tables. Worked example
											// of the generated merge: destination Row_IDs {1,2,3},
											// staging {2,3,4} with row 3's Row_Version changed.
											// Row 3 is updated, row 1 deleted and row 4 inserted,
											// so the batch returns 3.
											var commandText = (string)sqlCommand.ExecuteScalar($@"
DECLARE @UpdateSet nvarchar(max) = N'';
DECLARE @InsertDest nvarchar(max) = N'';
DECLARE @InsertSource nvarchar(max) = N'';

DECLARE [CR:ColumnMapping] CURSOR STATIC LOCAL FOR
    SELECT DISTINCT
		[Source].[COLUMN_NAME] [PervasiveColumnName],
		[Dest].[COLUMN_NAME] [SQLColumnName]
	FROM
		[INFORMATION_SCHEMA].[COLUMNS] [Dest]
	JOIN
		[{sqlTempTableName}_MD] ON [{sqlTempTableName}_MD].[DefaultStandardColumnName] = [Dest].[COLUMN_NAME]
    JOIN
        [INFORMATION_SCHEMA].[COLUMNS] [Source] ON [Source].[TABLE_SCHEMA] = [Dest].[TABLE_SCHEMA] AND [Source].[TABLE_NAME] = @TempTableName AND [Source].[COLUMN_NAME] = [{sqlTempTableName}_MD].[StandardColumnName]
	WHERE
		[Dest].[TABLE_SCHEMA] = N'dbo'
		AND [Dest].[TABLE_NAME] = @TableName
	UNION
		SELECT [COLUMN_NAME] [PervasiveColumnName], [COLUMN_NAME] [SQLColumnName] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = N'dbo' AND [TABLE_NAME] = @TempTableName
		INTERSECT
		SELECT [COLUMN_NAME] [PervasiveColumnName], [COLUMN_NAME] [SQLColumnName] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = N'dbo' AND [TABLE_NAME] = @TableName;


    DECLARE @PervasiveColumnName sysname;
	DECLARE @SQLColumnName sysname;

OPEN [CR:ColumnMapping];
FETCH NEXT FROM [CR:ColumnMapping] INTO @PervasiveColumnName, @SQLColumnName;
WHILE (@@FETCH_STATUS = 0)
BEGIN
	SET @UpdateSet = @UpdateSet + N'        [dbo].['+[Security].[EscapeBracket](@TableName)+N'].['+[Security].[EscapeBracket](@SQLColumnName)+N'] = '+@TempTableName+'.['+[Security].[EscapeBracket](@PervasiveColumnName)+N'],
';

	SET @InsertDest = @InsertDest + N'        ['+[Security].[EscapeBracket](@SQLColumnName)+N'],
';

	SET @InsertSource = @InsertSource + N'        ['+[Security].[EscapeBracket](@PervasiveColumnName)+N'],
';

    FETCH NEXT FROM [CR:ColumnMapping] INTO @PervasiveColumnName, @SQLColumnName
END
CLOSE [CR:ColumnMapping]
DEALLOCATE [CR:ColumnMapping]

SET @UpdateSet = LEFT(@UpdateSet,LEN(@UpdateSet)-3)
SET @InsertDest = LEFT(@InsertDest,LEN(@InsertDest)-3)
SET @InsertSource = LEFT(@InsertSource,LEN(@InsertSource)-3)


DECLARE @RBT nvarchar(max) = N'
BEGIN TRANSACTION;
    DECLARE @ROWCOUNT_BIG bigint = 0;


	-- First, update any existing changed rows
    UPDATE [dbo].['+[Security].[EscapeBracket](@TableName)+'] SET
' + @UpdateSet + N'
    FROM
		[dbo].['+[Security].[EscapeBracket](@TableName)+']
    JOIN
		'+@TempTableName+N' ON '+@TempTableName+'.[Row_ID] = [dbo].['+[Security].[EscapeBracket](@TableName)+'].[Row_ID]
    WHERE
		'+@TempTableName+N'.[Row_Version] != [dbo].['+[Security].[EscapeBracket](@TableName)+'].[Row_Version];

    SET @ROWCOUNT_BIG = @ROWCOUNT_BIG + ROWCOUNT_BIG();



    -- Second, delete any removed rows
	DELETE FROM [dbo].['+[Security].[EscapeBracket](@TableName)+']
    WHERE
		[dbo].['+[Security].[EscapeBracket](@TableName)+'].[Row_ID] NOT IN
		(
			SELECT [Row_ID] FROM '+@TempTableName+N'
		);

    SET @ROWCOUNT_BIG = @ROWCOUNT_BIG + ROWCOUNT_BIG();



	-- Third, insert any missing rows
    INSERT INTO [dbo].['+[Security].[EscapeBracket](@TableName)+']
    (
{ (hasSpecialIdColumn ? "        [_Id],\r\n" : string.Empty) }' + @InsertDest + N'
    )
    SELECT
{ (hasSpecialIdColumn ? "        CAST([Row_ID] AS uniqueidentifier),\r\n" : string.Empty) }' + @InsertSource + N'
    FROM
		'+@TempTableName+'
    WHERE
		'+@TempTableName+'.[Row_ID] NOT IN
		(
			SELECT [Row_ID] FROM [dbo].['+[Security].[EscapeBracket](@TableName)+']
		);

    SET @ROWCOUNT_BIG = @ROWCOUNT_BIG + ROWCOUNT_BIG();

    SELECT @ROWCOUNT_BIG;
COMMIT TRANSACTION;
';

PRINT @RBT;
SELECT @RBT;
");

											// All three steps run inside one BEGIN/COMMIT in the
											// generated text, so readers never see a half-merged
											// table.
											var rowcount_big = (long)sqlCommand.ExecuteScalar(commandText);
										}
									}
									else {
										// Full replacement: every destination row is deleted and
										// all staging rows are inserted for the columns the two
										// tables share, in one transaction.
										using (var sqlCommand = sqlConnection.CreateCommand()) {
											sqlCommand.SetParameter("TableName", tableSetting.TableName);
											sqlCommand.SetParameter("TempTableName", sqlTempTableName);

											var commandText = (string)sqlCommand.ExecuteScalar($@"
DECLARE @InsertDest nvarchar(max) = N'';
DECLARE @InsertSource nvarchar(max) = N'';

DECLARE [CR:ColumnMapping] CURSOR STATIC LOCAL FOR
	SELECT [COLUMN_NAME] [PervasiveColumnName], [COLUMN_NAME] [SQLColumnName] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = N'dbo' AND [TABLE_NAME] = @TempTableName
	INTERSECT
	SELECT [COLUMN_NAME] [PervasiveColumnName], [COLUMN_NAME] [SQLColumnName] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = N'dbo' AND [TABLE_NAME] = @TableName;

	DECLARE @PervasiveColumnName sysname
	DECLARE @SQLColumnName sysname

OPEN [CR:ColumnMapping]
FETCH NEXT FROM [CR:ColumnMapping] INTO @PervasiveColumnName, @SQLColumnName
WHILE (@@FETCH_STATUS = 0)
BEGIN
	--SELECT @PervasiveColumnName, @SQLColumnName

	SET @InsertDest = @InsertDest + N'        ['+[Security].[EscapeBracket](@SQLColumnName)+N'],
';

	SET @InsertSource = @InsertSource + N'        ['+[Security].[EscapeBracket](@PervasiveColumnName)+N'],
';

    FETCH NEXT FROM [CR:ColumnMapping] INTO @PervasiveColumnName, @SQLColumnName
END
CLOSE [CR:ColumnMapping]
DEALLOCATE [CR:ColumnMapping]

SET @InsertDest = LEFT(@InsertDest,LEN(@InsertDest)-3)
SET @InsertSource = LEFT(@InsertSource,LEN(@InsertSource)-3)


DECLARE @RBT nvarchar(max) = N'
BEGIN TRANSACTION;
	-- First, delete all the rows in the destination table
    DELETE FROM [dbo].['+[Security].[EscapeBracket](@TableName)+'];


	-- Finally, insert all the rows into the destination table from the temp table
    INSERT INTO [dbo].['+[Security].[EscapeBracket](@TableName)+']
    (
' + @InsertDest + N'
    )
    SELECT
' + @InsertSource + N'
    FROM
		'+@TempTableName+'

    SELECT ROWCOUNT_BIG();
COMMIT TRANSACTION;
';

PRINT @RBT;
SELECT @RBT;
");

											var rowcount_big = (long)sqlCommand.ExecuteScalar(commandText);
										}
									}

									// The count is read through the deadlock-retry wrapper, and
									// the stored RowCount becomes the next run's progress total.
									sqlConnection.WithDeadLockRetryTransaction(transaction => {
										using (var sqlCommand = transaction.CreateCommand()) {
											tableSetting.RowCount = (long)sqlCommand.ExecuteScalar(string.Format("SELECT COUNT_BIG(*) FROM {0}", tableSetting.TableName.Bracketed()));
											status.CurrentStep = tableSetting.RowCount;
										}

										transaction.Commit();
									}, 10, 1000);

									sw.Stop();
									if (feedback) {
										if (dynamicFeedback) {
											// The 18 backspaces erase the 10-character padded
											// count plus " row(s)." printed earlier. The rate is
											// rows divided by milliseconds times 1000; for
											// example, 50,000 rows in 2,500 ms prints 20,000
											// rows/sec.
											Program.Write("{0}{1} row(s) in {2}\t{3} rows/sec.\n", new string('\b', 18), status.CurrentStep.ToString("N0").PadLeft(10), sw.Elapsed.Scaled(10), ((int)(status.CurrentStep / ((double)sw.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10));
										}
										else {
											Program.WriteLine("   DC => {0} {1} row(s) in {2}\t{3} rows/sec.", tableSetting.TableName.PadRight(50), status.CurrentStep.ToString("N0").PadLeft(10), sw.Elapsed.Scaled(10), ((int)(status.CurrentStep / ((double)sw.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10));
										}

										Log.Information("   DC => {0} {1} row(s) in {2} {3} rows/sec.", tableSetting.TableName.PadRight(50), status.CurrentStep.ToString("N0").PadLeft(10), sw.Elapsed.Scaled(10), ((int)(status.CurrentStep / ((double)sw.ElapsedMilliseconds) * 1000)).ToString("N0").PadLeft(10));

										AppTel.RecordPerformance($"DynamicBulkcopy replicate {tableSetting.TableName}", sw.Elapsed.TotalMilliseconds);
									}
								}
								finally {
									// Runs on success or failure. The existence checks cover a
									// failure before one or both tables were created.
									if (sqlConnection.ObjectExists("dbo", sqlTempTableName)) {
										sqlConnection.DropTable("dbo", sqlTempTableName);
									}
									if (sqlConnection.ObjectExists("dbo", sqlTempTableName + "_MD")) {
										sqlConnection.DropTable("dbo", sqlTempTableName + "_MD");
									}
								}
							}
						}
					}
					// Record where we are
					tableSetting.LastReplication = replicationDateTime;
					success = true;
				}
				catch (Exception ex) {
					const int retryInMinutes = 5;
					// These two engine error codes get the in-use warning. Every failure is logged
					// and retried after the same delay whatever its message.
					if (ex.Message.Contains("[Sage][SQLEngine] (31740)") || ex.Message.Contains("[Sage][SQLEngine] (31834)")) {
						Program.WriteWarningLine("\nUnabled to open {0}. Most likely the file/table is in use. Replicator will retry the table in {1} minutes.", tableSetting.TableName, retryInMinutes);
					}
					else {
						Program.WriteRedLine("\n         BulkCopyReplication failed for {0}.", tableSetting.TableName);
					}

					Log.Exception(ex, "\nBulkCopyReplication failed for {0}.", tableSetting.TableName);
					ORM_Replicator.Table_Setting.EnqueueChangeNotication(tableSetting.FileName.ToUpperInvariant(), DateTime.UtcNow.AddMinutes(retryInMinutes));
				}
				return success;
			}
		}

		#region Dynamic Feedback
		/// <summary>
		/// Each event adds a fixed 1000 to the count, then redraws it in place with 18 backspaces.
		/// The null check skips output on a thread where no table has set a status.
		/// </summary>
		private static void bk_SqlRowsCopied(object sender, SqlRowsCopiedEventArgs e) {
			if (bulkCopyStatus != null) {
				bulkCopyStatus.CurrentStep += 1000;
				Program.Write("{0}{1} row(s).", new string('\b', 18), bulkCopyStatus.CurrentStep.ToString("N0").PadLeft(10));
			}
		}
		#endregion
	}
}
