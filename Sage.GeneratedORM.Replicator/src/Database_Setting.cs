/*
 * Loads each replicated company's settings from the configuration database into memory, and
 * separately reads the column layout of Pervasive tables. ReadAll first collects every company's
 * DatabaseName, then calls Read once for each name. Read opens one connection and fills a
 * Database_Setting in three stages: the company row, then its Table_Setting rows through the link
 * table, then each table's Column_Setting rows. GetColumnInformationFromPervasive describes a
 * Pervasive table's columns over an ODBC connection the caller supplies, and does not use the
 * configuration database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Globalization;
using Sage.SQL;

namespace Sage.GeneratedORM.Replicator
{
    /// <summary>
    /// A replicated company: its SQL database, its Pervasive data folder and its tables. A row of
    /// [Replicator].[Database_Setting] with its [Replicator].[Table_Setting] rows.
    /// </summary>
    public class Database_Setting
    {
        /// <summary>
        /// The primary key of the company row; Read uses it to find the table settings linked to
        /// the company.
        /// </summary>
        public Guid _Id { get; set; }

        public string DatabaseName { get; set; }

        public string CompanyName { get; set; }

        public string PervasiveDataFolder { get; set; }

        public string PervasiveUserName { get; set; }

        public string PervasivePassword { get; set; }

        /// <summary>The process id of the replicator that runs for the company; null when none runs.</summary>
        public int? ReplicatorPID { get; set; }

        /// <summary>The company's SQL database, on the configuration database's server.</summary>
        public Database Database { get; set; }

        /// <summary>
        /// Keyed by each table's Key, which wraps its _Id. Read fills it, and a table linked to the
        /// company twice makes Add throw.
        /// </summary>
        public Dictionary<Table_Setting.PrimaryKey, Table_Setting> TableSettings { get; } = new Dictionary<Table_Setting.PrimaryKey, Table_Setting>();

        /// <summary>Reads every replicated company's settings from the configuration database.</summary>
        public static IEnumerable<Database_Setting> ReadAll(Database configurationDatabase)
        {
            // All names are gathered and the connection is closed before any Read runs, because
            // each Read opens its own connection. Two rows with the same DatabaseName lead to two
            // reads of that same name.
            var names = new List<string>();
            using (Connection connection = configurationDatabase.CreateConnection())
            using (Command command = connection.CreateCommand())
            using (Reader reader = command.ExecuteQuery("SELECT [DatabaseName] FROM [Replicator].[Database_Setting];"))
            {
                while (reader.Read())
                    names.Add(reader.GetString(0));
            }
            var settings = new List<Database_Setting>();
            foreach (string name in names)
                settings.Add(Read(configurationDatabase, name));
            return settings;
        }

        /// <summary>Reads a company's settings, tables and columns from the configuration database.</summary>
        public static Database_Setting Read(Database configurationDatabase, string databaseName)
        {
            var setting = new Database_Setting();
            using (Connection connection = configurationDatabase.CreateConnection())
            {
                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("DatabaseName", databaseName);
                    using (Reader reader = command.ExecuteQuery("SELECT [_Id], [DatabaseName], [CompanyName], [PervasiveDataFolder], [PervasiveUserName], [PervasivePassword], [ReplicatorPID] FROM [Replicator].[Database_Setting] WHERE [DatabaseName] = @DatabaseName;"))
                    {
                        // When no row matches, for example a company removed after ReadAll listed
                        // it, the read ends with an exception.
                        if (!reader.Read())
                            throw new InvalidOperationException($"The configuration database has no replication settings for “{databaseName}”.");
                        setting._Id = (Guid)reader.GetValue(0);
                        setting.DatabaseName = reader.GetString(1);
                        setting.CompanyName = Text(reader, 2);
                        setting.PervasiveDataFolder = reader.GetString(3);
                        setting.PervasiveUserName = Text(reader, 4);
                        setting.PervasivePassword = Text(reader, 5);
                        // Gives null when the column holds DBNull, which stands for no running
                        // replicator.
                        setting.ReplicatorPID = reader.GetValue(6) as int?;
                        // The company's database is looked up by name on the same server as the
                        // configuration database.
                        setting.Database = configurationDatabase.Server.GetDatabase(setting.DatabaseName);
                    }
                }

                using (Command command = connection.CreateCommand())
                {
                    command.SetParameter("Database_Setting_Id", setting._Id);
                    // Tables belong to the company only through the link table, joined on the
                    // table id.
                    using (Reader reader = command.ExecuteQuery(@"SELECT t.[_Id], t.[Table], t.[TableName], t.[FileName], t.[FolderSuffix], t.[PervasiveDriver], t.[Enabled], t.[ExistsInSource], t.[MethodOfReplication]
FROM [Replicator].[Table_Setting] t
JOIN [Replicator].[Database_Setting↔TableSettings] d ON d.[Table_Setting_Id] = t.[_Id]
WHERE d.[Database_Setting_Id] = @Database_Setting_Id;"))
                    {
                        while (reader.Read())
                        {
                            var table = new Table_Setting
                            {
                                _Id = (Guid)reader.GetValue(0),
                                Table = reader.GetString(1),
                                TableName = reader.GetString(2),
                                FileName = reader.GetString(3),
                                FolderSuffix = Text(reader, 4) ?? string.Empty,
                                PervasiveDriver = reader.GetString(5),
                                Enabled = (bool)reader.GetValue(6),
                                ExistsInSource = (bool)reader.GetValue(7),
                                MethodOfReplication = (ReplicationMethod)Enum.Parse(typeof(ReplicationMethod), reader.GetString(8)),
                            };
                            setting.TableSettings.Add(table.Key, table);
                        }
                    }
                }

                // Columns are read only after all tables are loaded, with one command per table on
                // the shared connection. Each reader is disposed before the next query starts.
                foreach (Table_Setting table in setting.TableSettings.Values)
                {
                    using (Command command = connection.CreateCommand())
                    {
                        command.SetParameter("Table_Setting_Id", table._Id);
                        using (Reader reader = command.ExecuteQuery("SELECT [Ordinal], [Name], [Datatype], [Length], [Enabled] FROM [Replicator].[Column_Setting] WHERE [Table_Setting_Id] = @Table_Setting_Id;"))
                        {
                            while (reader.Read())
                            {
                                table.Columns.Add(new Column_Setting
                                {
                                    Ordinal = (int)reader.GetValue(0),
                                    Name = reader.GetString(1),
                                    Datatype = reader.GetString(2),
                                    Length = (int)reader.GetValue(3),
                                    Enabled = (bool)reader.GetValue(4),
                                });
                            }
                        }
                    }
                }
            }
            return setting;
        }

        /// <summary>
        /// DBNull becomes null; any other value must be a string, or the cast throws.
        /// </summary>
        private static string Text(Reader reader, int index)
        {
            object value = reader.GetValue(index);
            return value == DBNull.Value ? null : (string)value;
        }

        /// <summary>The columns of a Pervasive table, by name, read from its schema (no rows are fetched).</summary>
        public Dictionary<string, Column_Setting> GetColumnInformationFromPervasive(Sage.Pervasive.Connection connection, string tableName, bool verbose)
        {
            var columns = new Dictionary<string, Column_Setting>();
            // Doubling every quote inside the name keeps it a single quoted identifier, so the
            // name ab"c becomes "ab""c".
            using (var adapter = new OdbcDataAdapter($@"SELECT * FROM ""{tableName.Replace("\"", "\"\"")}""", connection.OdbcConnection))
            using (var schema = new DataTable { Locale = CultureInfo.InvariantCulture })
            {
                // FillSchema reads only the result's column metadata and fetches no rows.
                adapter.FillSchema(schema, SchemaType.Source).Dispose();
                foreach (DataColumn column in schema.Columns)
                {
                    // In verbose mode, one line is printed per column with the table, the column
                    // name, its .NET type and its maximum length.
                    if (verbose)
                        Console.WriteLine("   {0}.{1}: {2}({3})", tableName, column.ColumnName, column.DataType, column.MaxLength);
                    // Keys use the default case-sensitive comparer, so a duplicate column name in
                    // the schema makes Add throw. Enabled is not set here.
                    columns.Add(column.ColumnName, new Column_Setting
                    {
                        Ordinal = column.Ordinal,
                        Name = column.ColumnName,
                        Length = column.MaxLength,
                        Datatype = column.DataType.ToString(),
                    });
                }
            }
            return columns;
        }
    }
}
