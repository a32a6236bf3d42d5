/*
 * Adapts a base data access provider to SQL Server by creating SqlClient connections and adapters,
 * filling table schemas, adding unique constraints from index metadata, and looking up which
 * DateTime columns a table lists as UTC. Index rows and UTC column lists come from stored
 * procedures. They are cached in static dictionaries keyed by connection string, a newline and
 * table name, so every provider instance in the process shares them. Each lookup borrows a
 * connection with GetConnection and hands it back with ReleaseConnection in a finally block.
 * DataSet changes go out through a SqlDataAdapter whose row events are forwarded to this
 * provider's own events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Sage.Data.AOF;
using Sage.Diagnostics;

namespace Sage.Data.Sql
{
    /// <summary>
    /// Provides an in-process implementation of a database provider for SQL Server database files.
    /// </summary>
    public class SqlAccessProvider : DataAccessProvider, ISupportUpdateNotification
    {
        public SqlAccessProvider()
            : base()
        {
            // Turns on the inherited FillSchemaInfo setting for every instance.
            this.FillSchemaInfo = true;
        }

        /// <summary>
        /// The rest of the class casts commands and adapters to SqlClient types, so this connection
        /// type must stay SqlConnection.
        /// </summary>
        protected override IDbConnection CreateConnection(string connectionString)
        {
            return new SqlConnection(connectionString);
        }

        protected override IDbDataAdapter CreateDataAdapter(IDbCommand selectCommand)
        {
            // The cast throws InvalidCastException for a command not created from a SqlConnection.
            return new SqlDataAdapter((SqlCommand)selectCommand);
        }

        /// <summary>
        /// Convenience method to query Unique Indexes for the tablename specified and apply it to the datatable specified
        /// </summary>
        /// <param name="dataTable"></param>
        public override void ApplyUniqueIndexes(DataTable dataTable)
        {
            // Index rows from GetUniqueIndexes arrive one per index column and are grouped by
            // IndexName into column lists, each becoming one UniqueConstraint. A constraint is
            // skipped when the table already has one on the same column set, whatever its name.
            IDbConnection connection = GetConnection();
            try
            {
                //Key includes ConnectionString + NewLine + TableName
                string strCacheKey = string.Format("{0}{1}{2}",
                    connection.ConnectionString
                    , Environment.NewLine
                    , dataTable.TableName);

                DataTable uniqueIndexes = null;
                // Index rows are fetched from the database once per connection string and table
                // name and reused afterwards. Later schema changes are not seen until the process
                // restarts.
                // The shared cache is checked and filled under a lock on it.
                lock (uniqueIndexCache)
                {
                    // The key includes the connection string, so two databases with a same-named
                    // table get separate entries.
                    if (!uniqueIndexCache.ContainsKey(strCacheKey))
                    {
                        //build the query to query unique indexes
                        IDbCommand command = connection.CreateCommand();
                        // Single quotes in the table name are doubled so the name stays one
                        // literal in the EXEC text, e.g. Bob's becomes 'Bob''s'.
                        ApplyCommandInfo(command, string.Format("EXEC [GetUniqueIndexes] '{0}'", dataTable.TableName.Replace("'", "''")));
                        SqlDataAdapter adapter = GetDataAdapter(command, false) as SqlDataAdapter;
                        uniqueIndexes = new DataTable();
                        // Fill runs while the lock on the shared cache is held, so concurrent
                        // callers for any table wait on this query.
                        adapter.Fill(uniqueIndexes);

                        //Cache the queried results for performance
                        uniqueIndexCache.Add(strCacheKey, uniqueIndexes);
                    }
                    else
                    {
                        uniqueIndexes = uniqueIndexCache[strCacheKey];
                    }
                }

                //Create UniqueConstraint and add to the datatable
                List<string> invalidIndexes = new List<string>();
                // An index on two columns yields two rows here and ends up as one two-column
                // constraint.
                Dictionary<string, List<DataColumn>> columnConstraints = new Dictionary<string, List<DataColumn>>();
                foreach (DataRow row in uniqueIndexes.Rows)
                {
                    string indexName = (string)row["IndexName"];
                    string columnName = (string)row["ColumnName"];

                    if (!columnConstraints.ContainsKey(indexName))
                        columnConstraints.Add(indexName, new List<DataColumn>());
                    List<DataColumn> indexColumns = columnConstraints[indexName];

                    // If an index names a column the DataTable lacks, the whole index is dropped
                    // rather than trimmed. For example, with index IX on (X, Y) and only X in the
                    // table, no constraint on X alone is made, since that would demand more
                    // uniqueness than the database does.
                    if (dataTable.Columns.Contains(columnName))
                    {
                        // Repeated rows for the same column are ignored so a constraint never
                        // lists a column twice.
                        if (!indexColumns.Contains(dataTable.Columns[columnName]))
                            indexColumns.Add(dataTable.Columns[columnName]);
                    }
                    else
                    {
                        if (!invalidIndexes.Contains(indexName))
                            invalidIndexes.Add(indexName);
                    }
                }

                foreach (string invalidIndex in invalidIndexes)
                    columnConstraints.Remove(invalidIndex);

                foreach (KeyValuePair<string, List<DataColumn>> keyPair in columnConstraints)
                {
                    string indexName = keyPair.Key;
                    List<DataColumn> constraintColumns = keyPair.Value;

                    UniqueConstraint uniqueConstraint = new UniqueConstraint(indexName, constraintColumns.ToArray());

                    // Matching by column set keeps a primary key or a schema-filled constraint on
                    // the same columns from being duplicated.
                    if (!ContainsUniqueConstraint(dataTable, uniqueConstraint))
                        dataTable.Constraints.Add(uniqueConstraint);
                }
            }
            finally
            {
                ReleaseConnection(connection);
            }
        }
        /// <summary>
        /// Returns true at the first existing UniqueConstraint (primary keys included) whose
        /// columns match, ignoring constraint names and column order.
        /// </summary>
        private bool ContainsUniqueConstraint(DataTable table, UniqueConstraint constraint)
        {
            bool contained = false;

            foreach (Constraint checkConstraint in table.Constraints)
            {
                if (checkConstraint is UniqueConstraint)
                {
                    UniqueConstraint uniqueConstraint = checkConstraint as UniqueConstraint;

                    contained = ContainsSameColumns(uniqueConstraint, constraint);

                    if (contained)
                        break;
                }
            }

            return contained;
        }
        /// <summary>
        /// Both column lists become sorted names joined by ':'. For example, (B, A) and (A, B) both
        /// give "A:B" and match. The final string comparison is case-sensitive.
        /// </summary>
        private bool ContainsSameColumns(UniqueConstraint l, UniqueConstraint r)
        {
            List<string> lColumnNames = new List<string>();
            foreach (DataColumn column in l.Columns)
                lColumnNames.Add(column.ColumnName);

            List<string> rColumnNames = new List<string>();
            foreach (DataColumn column in r.Columns)
                rColumnNames.Add(column.ColumnName);

            //Sort both the constraint column names to ensure result is reliable
            lColumnNames.Sort();
            rColumnNames.Sort();

            return string.Join(":", lColumnNames.ToArray()) == string.Join(":", rColumnNames.ToArray());
        }
        /// <summary>
        /// The adapter's SqlClient row events are forwarded to this provider's events only for the
        /// length of this call. The handlers are held in locals so exactly those instances are
        /// removed in finally, and a reused adapter stops raising into this provider.
        /// </summary>
        public override void Update(DataSet dataSet, IDataAdapter adapter)
        {
            SqlDataAdapter dataAdapter = adapter as SqlDataAdapter;
            // Any other adapter type, or null, is refused with InvalidOperationException before
            // anything is sent.
            if (dataAdapter == null)
                throw new InvalidOperationException();

            SqlRowUpdatedEventHandler rowUpdatedHandler =
                new SqlRowUpdatedEventHandler(
                    delegate(object sender, SqlRowUpdatedEventArgs e)
                    { RaiseRowUpdated(sender, e); });
            SqlRowUpdatingEventHandler rowUpdatingHandler =
                new SqlRowUpdatingEventHandler(
                    delegate(object sender, SqlRowUpdatingEventArgs e)
                    { RaiseRowUpdating(sender, e); });

            try
            {
                dataAdapter.RowUpdated += rowUpdatedHandler;
                dataAdapter.RowUpdating += rowUpdatingHandler;


                // Update(DataSet) uses the adapter's default table mapping.
                dataAdapter.Update(dataSet);
            }
            finally
            {
                dataAdapter.RowUpdated -= rowUpdatedHandler;
                dataAdapter.RowUpdating -= rowUpdatingHandler;
            }
        }
        /// <summary>
        /// Sends only rows in the given state, so a caller can push, say, only Deleted rows in one
        /// call and the rest in another.
        /// </summary>
        public override void Update(DataSet dataSet, DataViewRowState rowState, System.Data.IDataAdapter adapter)
        {
            // Assumes the adapter maps the default source table "Table" to a table in this
            // DataSet. This lookup runs before the adapter type check.
            string tableName = ((DataTableMapping)adapter.TableMappings["Table"]).DataSetTable;
            DataTable table = dataSet.Tables[tableName];
            // A null filter and null sort select every row whose state matches rowState, e.g.
            // ModifiedCurrent.
            DataRow[] rows = table.Select(null, null, rowState);

            SqlDataAdapter dataAdapter = adapter as SqlDataAdapter;
            if (dataAdapter == null)
                throw new InvalidOperationException();

            SqlRowUpdatedEventHandler rowUpdatedHandler =
                new SqlRowUpdatedEventHandler(
                    delegate(object sender, SqlRowUpdatedEventArgs e)
                    { RaiseRowUpdated(sender, e); });
            SqlRowUpdatingEventHandler rowUpdatingHandler =
                new SqlRowUpdatingEventHandler(
                    delegate(object sender, SqlRowUpdatingEventArgs e)
                    { RaiseRowUpdating(sender, e); });

            try
            {
                dataAdapter.RowUpdated += rowUpdatedHandler;
                dataAdapter.RowUpdating += rowUpdatingHandler;

                dataAdapter.Update(rows);
            }
            finally
            {
                dataAdapter.RowUpdated -= rowUpdatedHandler;
                dataAdapter.RowUpdating -= rowUpdatingHandler;
            }
        }
        /// <summary>
        /// Reads column schema for each DataSet table, then makes identity columns count down from
        /// -1. Locally added rows get -1, -2, -3 and so on, apart from any non-negative keys
        /// already loaded.
        /// </summary>
        protected override void FillSchema(DataSet dataset, IDataAdapter adapter)
        {
            SqlDataAdapter dataAdapter = adapter as SqlDataAdapter;
            // An adapter of another type leaves the DataSet untouched.
            if (dataAdapter != null)
            {
                foreach (DataTable table in dataset.Tables)
                {
                    // SchemaType.Mapped applies the adapter's table and column mappings to the
                    // schema.
                    dataAdapter.FillSchema(table, SchemaType.Mapped);

                    foreach (DataColumn column in table.Columns)
                        if (column.AutoIncrement)
                        {
                            column.AutoIncrementSeed = -1;
                            column.AutoIncrementStep = -1;
                        }
                }
            }
        }

        /// <summary>
        /// Loads every UTC table/column pair from GetUTCTableColumns into the shared map, then
        /// looks up this table's entry. For its DateTime columns, a new value is built from the
        /// same ticks with DateTimeKind.Utc.
        /// </summary>
        public override void ApplyUTCDateTimeProperty(DataTable dataTable)
        {
            // Locking the static map serializes loading and lookup across all instances.
            lock (utcTableAndColumns)
            {
                // The load runs once per provider instance, guarded by the instance flag.
                if (!utcTableAndColumnsLoaded)
                {
                    //Query all database utc tables and associated columns
                    DataTable utcTables = new DataTable();

                    IDbConnection connection = GetConnection();
                    // The keys built below use this string, while the lookup further down rebuilds
                    // the key from a newly obtained connection. Both must report the same
                    // ConnectionString or no table matches.
                    string connectionString = connection.ConnectionString;
                    try
                    {
                        IDbCommand tablesCommand = connection.CreateCommand();
                        tablesCommand.CommandText = string.Format("EXEC [GetUTCTableColumns]");
                        SqlDataAdapter adapter = GetDataAdapter(tablesCommand, false) as SqlDataAdapter;
                        adapter.Fill(utcTables);
                    }
                    finally
                    {
                        ReleaseConnection(connection);
                    }

                    //Cache utc columns for lookup below
                    foreach (DataRow row in utcTables.Rows)
                    {
                        string tableName = string.Format("{0}{1}{2}",
                            connectionString
                            , Environment.NewLine
                            , (String)row["TableName"]);
                        string columnName = (String)row["ColumnName"];

                        // A column listed twice for a table is stored once.
                        if (!utcTableAndColumns.ContainsKey(tableName))
                            utcTableAndColumns.Add(tableName, new List<string>());
                        List<string> utcColumns = utcTableAndColumns[tableName];

                        if (!utcColumns.Contains(columnName))
                            utcColumns.Add(columnName);
                    }

                    utcTableAndColumnsLoaded = true;
                }

                //Lookup utc columns cache based on current table
                IDbConnection innerConnection = GetConnection();
                try
                {
                    string lookupKey = string.Format("{0}{1}{2}",
                        innerConnection.ConnectionString
                        , Environment.NewLine
                        , dataTable.TableName);
                    List<string> utcColumnList;
                    // A table with no entry in the map is left as it is.
                    if (utcTableAndColumns.TryGetValue(lookupKey, out utcColumnList))
                    {
                        //Adjust the values to be UTCKind for all UTCColumns
                        List<int> utcOrdinals = new List<int>();
                        // Listed columns that are absent or not typed DateTime are ignored.
                        // Ordinals are gathered once so the row loop avoids name lookups.
                        foreach (string utcColumn in utcColumnList)
                            if (dataTable.Columns.Contains(utcColumn)
                                && dataTable.Columns[utcColumn].DataType == typeof(DateTime))
                                utcOrdinals.Add(dataTable.Columns[utcColumn].Ordinal);

                        // Null cells are skipped. The new value keeps the ticks and changes only
                        // Kind, so 10:00 Unspecified becomes 10:00 Utc with no hour shift.
                        foreach (DataRow row in dataTable.Rows)
                            foreach (int ordinal in utcOrdinals)
                                if (!row.IsNull(ordinal))
                                    row.ItemArray[ordinal] = new DateTime(((DateTime)row.ItemArray[ordinal]).Ticks, DateTimeKind.Utc);
                    }
                }
                finally
                {
                    ReleaseConnection(innerConnection);
                }
            }
        }

        /// <summary>
        /// Constructing the SqlCommandBuilder ties it to the adapter. Then any delete, update or
        /// insert command that exists with no parameters gets them from stored-procedure metadata.
        /// </summary>
        protected override void BuildUpdateCommands(IDbDataAdapter adapter)
        {
            SqlCommandBuilder builder = new SqlCommandBuilder((SqlDataAdapter)adapter);

            if (adapter.DeleteCommand != null && adapter.DeleteCommand.Parameters.Count == 0)
                FillParametersFromStoredProcedure(adapter.DeleteCommand);

            if (adapter.UpdateCommand != null && adapter.UpdateCommand.Parameters.Count == 0)
                FillParametersFromStoredProcedure(adapter.UpdateCommand);

            if (adapter.InsertCommand != null && adapter.InsertCommand.Parameters.Count == 0)
                FillParametersFromStoredProcedure(adapter.InsertCommand);
        }
        private static void FillParametersFromStoredProcedure(IDbCommand command)
        {
            DataTable parameters = GetParameters(command.Connection, command.CommandText);
            foreach (DataRow parameter in parameters.Rows)
                if (parameter[StringResources.COLUMN_NAME].ToString() != StringResources.RETURN_VALUE_PARAMETER)
                {
                    string parameterName = parameter[StringResources.COLUMN_NAME].ToString();

                    // Dropping the first character removes the leading '@' to leave the column
                    // name.
                    string columnName = parameter[StringResources.COLUMN_NAME].ToString().Remove(0, 1);
                    bool isNull = parameterName.StartsWith("@NullMapper_");
                    if (isNull)
                        columnName = columnName.Remove(0, "NullMapper_".Length);

                    // For null mappers, "Original" follows the "NullMapper_" prefix, so it is
                    // tested on the already-stripped column name rather than on the parameter
                    // name.
                    bool isOriginal = parameterName.StartsWith("@Original")
                        || (columnName.StartsWith("Original") && isNull);
                    if (isOriginal)
                        columnName = columnName.Remove(0, "Original".Length);

                    // The type name is parsed ignoring case, e.g. "nvarchar" gives NVarChar. A
                    // name that is not a SqlDbType member throws ArgumentException.
                    SqlDbType parameterType =
                        (SqlDbType)Enum.Parse(
                            typeof(SqlDbType),
                            parameter[StringResources.TYPE_NAME].ToString(),
                            true);

                    // The PRECISION value is passed as the parameter size.
                    SqlParameter newParameter = new SqlParameter(
                        parameterName,
                        parameterType,
                        Convert.ToInt32(parameter[StringResources.PRECISION]),
                        columnName);

                    newParameter.SourceColumnNullMapping = isNull;
                    newParameter.SourceVersion = isOriginal ? DataRowVersion.Original : DataRowVersion.Current;

                    command.Parameters.Add(newParameter);
                }
        }

        /// <summary>
        /// Raised only while one of the Update overloads is running, through the forwarding
        /// handlers.
        /// </summary>
        public virtual event RowUpdatingHandler RowUpdating;
        public virtual event RowUpdatedHandler RowUpdated;

        /// <summary>
        /// SqlRowUpdatingEventArgs derives from RowUpdatingEventArgs, so the SqlClient arguments
        /// pass through as they are.
        /// </summary>
        private void RaiseRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            if (RowUpdating != null)
                RowUpdating(sender, e);
        }
        private void RaiseRowUpdated(object sender, RowUpdatedEventArgs e)
        {
            if (RowUpdated != null)
                RowUpdated(sender, e);
        }
        /// <summary>
        /// Queries the database for the parameters for a particular SQL command.
        /// </summary>
        /// <param name="connection">Connection to a SQL server database.</param>
        /// <param name="command">Command that should be checked for parameters.</param>
        /// <returns>The list of parameters related to the command.</returns>
        public static DataTable GetParameters(IDbConnection connection, string command)
        {
            // The as-cast gives null for a connection that is not SqlClient.
            SqlCommand parameterCommand = connection.CreateCommand() as SqlCommand;

            parameterCommand.CommandText = StringResources.GetParameters;
            parameterCommand.CommandType = CommandType.StoredProcedure;
            parameterCommand.Parameters.AddWithValue(StringResources.ProcedureNameParameter, command);

            SqlDataAdapter adapter = new SqlDataAdapter(parameterCommand);
            DataTable parameters = new DataTable();

            // Fill opens the connection if it is closed and closes it again afterwards. The result
            // has one row per parameter of the named procedure.
            adapter.Fill(parameters);

            return parameters;
        }
        /// <summary>
        /// Shared by all instances and never cleared, holding one DataTable of index rows per
        /// connection string and table.
        /// </summary>
        private static Dictionary<string, DataTable> uniqueIndexCache = new Dictionary<string, DataTable>();
        /// <summary>
        /// Same key scheme as the index cache, with each value holding distinct UTC column names.
        /// </summary>
        private static SortedDictionary<string, List<string>> utcTableAndColumns = new SortedDictionary<string, List<string>>();
        /// <summary>
        /// Once true, this instance skips reloading the shared map.
        /// </summary>
        private bool utcTableAndColumnsLoaded = false;
    }
}
