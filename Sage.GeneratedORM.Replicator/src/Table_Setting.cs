using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sage.SQL;

namespace Sage.GeneratedORM.Replicator
{
    /// <summary>
    /// A replicated table: its Pervasive file, how it is replicated, and what the last replication
    /// saw. A row of [Replicator].[Table_Setting]; the replicator keeps the rest in memory.
    /// </summary>
    public class Table_Setting
    {
        public struct PrimaryKey
        {
            public Guid _Id;
        }

        /// <summary>A table's columns in source order.</summary>
        public class ColumnCollection : SortedDictionary<Column_Setting.PrimaryKey, Column_Setting>
        {
            public void Add(Column_Setting column)
            {
                Add(column.Key, column);
            }
        }

        private static readonly Dictionary<string, Dictionary<string, string>> SqlColumnNames = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Raised when a change notification that EnqueueChangeNotication put off falls due, with
        /// the data file's name.
        /// </summary>
        public static event Action<string> ChangeNotificationDue;

        public Guid _Id { get; set; }

        public PrimaryKey Key
        {
            get { return new PrimaryKey { _Id = _Id }; }
        }

        /// <summary>The name that the replicator's per-process caches know the table by.</summary>
        public string Table { get; set; }

        public string TableName { get; set; }

        /// <summary>The data file, as the file monitors report it.</summary>
        public string FileName { get; set; }

        /// <summary>The sub-folder of the company data folder that holds the file.</summary>
        public string FolderSuffix { get; set; } = string.Empty;

        public string PervasiveDriver { get; set; } = "SOLVINOR DATA";

        public bool Enabled { get; set; } = true;

        public bool ExistsInSource { get; set; } = true;

        public ReplicationMethod MethodOfReplication { get; set; }

        /// <summary>When the last replication began (time_t).</summary>
        public long LastReplication { get; set; }

        public long ScanCount { get; set; }

        public long RowCount { get; set; }

        public ColumnCollection Columns { get; } = new ColumnCollection();

        public Dictionary<Guid, JournalEntry> RowJournal { get; } = new Dictionary<Guid, JournalEntry>();

        public Table_Status TableStatus { get; } = new Table_Status();

        /// <summary>Every row's id and version, for the RAM journal's scan.</summary>
        public string PervasiveSelectTableStatement_AllChanges
        {
            get { return $"SELECT [Row_ID], [Row_Version] FROM [{TableName}]"; }
        }

        /// <summary>One row, by the Row_ID parameter.</summary>
        public string PervasiveSelectRowStatement
        {
            get { return $"SELECT * FROM [{TableName}] WHERE [Row_ID] = ?"; }
        }

        /// <summary>True when the data file was written at or after the given time_t, or can't be found.</summary>
        public bool PervasiveDataChanged(long since)
        {
            if (string.IsNullOrEmpty(FileName) || !File.Exists(FileName))
                return true;
            return (long)(File.GetLastWriteTimeUtc(FileName) - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds >= since;
        }

        /// <summary>Asks again, at the given time, for the file's table to be replicated.</summary>
        public static void EnqueueChangeNotication(string fileName, DateTime when)
        {
            TimeSpan wait = when.ToUniversalTime() - DateTime.UtcNow;
            Task.Delay(wait > TimeSpan.Zero ? wait : TimeSpan.Zero).ContinueWith(_ => ChangeNotificationDue?.Invoke(fileName));
        }

        /// <summary>The statement that reads every row of the enabled columns (all columns when none are listed).</summary>
        public static string GetPervasiveSelectAllRowsStatement(Database sqlDatabase, Table_Setting tableSetting)
        {
            var columns = tableSetting.Columns.Values.Where(c => c.Enabled).Select(c => "[" + c.Name + "]").ToList();
            return $"SELECT {(columns.Count == 0 ? "*" : string.Join(", ", columns))} FROM [{tableSetting.TableName}]";
        }

        /// <summary>The CREATE TABLE statement of the table's SQL copy in dbo.</summary>
        public static string CreateTableSQL(Connection connection, Table_Setting tableSetting)
        {
            return CreateTableSQL("dbo", tableSetting.TableName, tableSetting);
        }

        private static string CreateTableSQL(string schema, string table, Table_Setting tableSetting)
        {
            var columns = tableSetting.Columns.Values.Where(c => c.Enabled)
                .Select(c => $"    [{c.Name.EscapeBrackets()}] {c.SQLDatatype} NULL");
            return $"CREATE TABLE [{schema}].[{table.EscapeBrackets()}]\n(\n{string.Join(",\n", columns)}\n);";
        }

        /// <summary>
        /// Creates the table's SQL copy, its bulk-copy staging table [ReplicatorTemp].[T¦RT] and the
        /// [T¦RBT] procedure that moves the staged rows into the copy. True when it created them.
        /// </summary>
        public static bool CreateSQLTablesAndProcedures(Database database, Database_Setting databaseSetting, Table_Setting tableSetting)
        {
            string name = tableSetting.TableName.EscapeBrackets();
            using (Connection connection = database.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                if (connection.ObjectExists("dbo", tableSetting.TableName, "U"))
                    return false;
                command.ExecuteNonQuery(CreateTableSQL(connection, tableSetting));
                if (!connection.ObjectExists("ReplicatorTemp", tableSetting.TableName + "¦RT", "U"))
                    command.ExecuteNonQuery(CreateTableSQL("ReplicatorTemp", tableSetting.TableName + "¦RT", tableSetting));
                if (!connection.ObjectExists("dbo", tableSetting.TableName + "¦RBT", "P"))
                    command.ExecuteNonQuery($@"CREATE PROCEDURE [dbo].[{name}¦RBT] AS
BEGIN
    DELETE FROM [dbo].[{name}];
    INSERT INTO [dbo].[{name}] SELECT * FROM [ReplicatorTemp].[{name}¦RT];
END;");
                lock (SqlColumnNames)
                {
                    SqlColumnNames.Remove(tableSetting.TableName);
                }
                return true;
            }
        }

        /// <summary>
        /// The name of the SQL copy's column for a Pervasive column; empty when the copy has no such
        /// column (the driver's hidden columns).
        /// </summary>
        public static string GetSQLColumnNameFromPervasiveColumnName(Connection connection, string tableName, string pervasiveColumnName)
        {
            Dictionary<string, string> names;
            lock (SqlColumnNames)
            {
                if (!SqlColumnNames.TryGetValue(tableName, out names))
                {
                    names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    using (Command command = connection.CreateCommand())
                    {
                        command.SetParameter("TABLE_NAME", tableName);
                        using (Reader reader = command.ExecuteQuery("SELECT [COLUMN_NAME] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = N'dbo' AND [TABLE_NAME] = @TABLE_NAME;"))
                        {
                            while (reader.Read())
                                names[reader.GetString(0)] = reader.GetString(0);
                        }
                    }
                    SqlColumnNames.Add(tableName, names);
                }
            }
            string name;
            return names.TryGetValue(pervasiveColumnName, out name) ? name : string.Empty;
        }
    }
}
