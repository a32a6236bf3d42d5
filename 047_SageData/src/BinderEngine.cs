using System;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using Sage.Data.ELNETIA;

namespace Sage.Data
{
    /// <summary>
    /// Wraps one connection per ConnectionType and reads database, table, column and query schema
    /// lists for the bound-component generator.
    /// </summary>
    public class BinderEngine
    {
        /// <summary>
        /// The numeric values are explicit, so keep them stable if the enum is stored or compared
        /// as an int.
        /// </summary>
        public enum ConnectionType { SQLServer = 0, OleDb = 1 ,Solvinor = 2 };
        /// <summary>
        /// Selects which Solvinor stored procedures are used: System reads field definitions and
        /// system table names, Data reads data table names.
        /// </summary>
        public enum DataMode {  System = 0, Data=1 };

        /// The interfaces
        IDbConnection _sqlConnection = null;
        IDbConnection _tsdbConnection = null;
        IDbConnection _oleDbConnection = null;
        /// store these, primarily for overriding

        string _uid = "";
        string _pwd = "";
        string _connectionType = "";
        string _dbq = "";
        string _server = "";

        DataMode _mode = DataMode.Data;

        public DataMode Mode
        {
            set
            {
                _mode = value;
            }
            get
            {
                return _mode;
            }
        }
        /// the accessors
        public IDbConnection TSDbConnection
        {
            set
            {
                _tsdbConnection = value;
            }
            get
            {
                return _tsdbConnection;
            }
        }
        public IDbConnection OLEDBConnection
        {
            set
            {
                _oleDbConnection = value;
            }
            get
            {
                return _oleDbConnection;
            }
        }
        public IDbConnection SQLConnection
        {
            set
            {
                _sqlConnection = value;
            }
            get
            {
                return _sqlConnection;
            }
        }
        public string User
        {
            set
            {
                _uid = value;
            }
            get
            {
                return _uid;
            }
        }
        public string Password
        {
            set
            {
                _pwd = value;
            }
            get
            {
                return _pwd;
            }
        }

        public string connectionType
        {
            set
            {
                _connectionType = value;
            }
            get
            {
                return _connectionType;
            }
        }
        public string Database
        {
            set
            {
                _dbq = value;
            }
            get
            {
                return _dbq;
            }
        }
        public string Server
        {
            set
            {
                _server = value;
            }
            get
            {
                return _server;
            }
        }
        #region disconnect from database
        /// <summary>
        /// disconnect from database
        /// </summary>
        /// <param name="type">which database to disconnect from</param>
        public void Disconnect(ConnectionType type)
        {
            // Credentials are cleared for every type, even when no connection of that type is
            // open.
            _uid = "";
            _pwd = "";
            _server = "";
            _dbq = "";
            switch (type)
            {
                case ConnectionType.SQLServer:
                    if (SQLConnection != null)
                        SQLConnection.Close();
                    SQLConnection = null;
                    break;

                case ConnectionType.Solvinor:
                    if (TSDbConnection != null)
                        TSDbConnection.Close();
                    TSDbConnection = null;
                    break;

                case ConnectionType.OleDb:
                    if (OLEDBConnection != null)
                        OLEDBConnection.Close();
                    OLEDBConnection = null;
                    break;
            }
        }
        #endregion

        #region connect
        public void Connect(ConnectionType type, string userId, string password, string connectionType, string server, string databaseLocation)
        {
            // Throws on an empty location before any field is overwritten, so stored settings stay
            // as they were; a null location throws NullReferenceException instead.
            if (databaseLocation.Length == 0)
            {
                throw new System.ArgumentException("database cannot be empty.");
            }
            _uid = userId;
            _pwd = password;
            _connectionType = connectionType;
            _server = server;
            _dbq = databaseLocation;
            switch (type)
            {
                case ConnectionType.SQLServer:
                    if (SQLConnection != null)
                        SQLConnection.Close();
                    // A non-empty user id selects SQL login; an empty one falls back to Windows
                    // integrated security and ignores the password.
                    if (_uid.Length > 0)
                        SQLConnection = new SqlConnection(string.Format("UID={1};PWD={2};Data Source={0};Initial Catalog={3};", server,userId,password,databaseLocation));
                    else // Integrated Security
                        SQLConnection = new SqlConnection(string.Format("Integrated Security=SSPI;Data Source={0};Initial Catalog={1};", server,databaseLocation));
                    // Open runs after the field assignments, so a failed open still leaves the new
                    // settings stored and an unopened connection in the property.
                    SQLConnection.Open();
                    break;

                case ConnectionType.Solvinor:
                    if (TSDbConnection != null)
                        TSDbConnection.Close();
                    // required for latest ELNETIA DLLs
                    TSDbConnection = new tsDbConnection();
                    // Placeholder order differs from argument order: {4} is the devid constant,
                    // {0} the location, {1} the provider taken from connectionType.
                    TSDbConnection.ConnectionString =  String.Format("devid={4};dbq={0};Provider={1};uid={2};pwd={3};", databaseLocation, connectionType, userId, password,"{59DD626A-CA03-4fdc-8947-80792C5B8309}");
                    TSDbConnection.Open();
                    break;

                case ConnectionType.OleDb:
                    if (OLEDBConnection != null)
                        OLEDBConnection.Close();
                    // Here connectionType holds the OLE DB provider name, not a connection kind.
                    OLEDBConnection = new OleDbConnection(string.Format("Provider={0};Data Source={1};User ID={2};Password={3};", connectionType, databaseLocation, userId, password));
                    OLEDBConnection.Open();
                    break;
            }
        }
#endregion

#region GetFields
        /// <summary>
        /// Returns column names for one table; with addTable each name is prefixed "table.", e.g.
        /// "Customer.Name".
        /// </summary>
        public string[] GetColumns(string tableName, ConnectionType type, bool addTable)
        {
            ArrayList list = new ArrayList();
            switch (type)
            {
                case ConnectionType.SQLServer:
                    SqlCommand cmd = (SqlCommand)SQLConnection.CreateCommand();

                    cmd.Parameters.AddWithValue("@table_name", tableName);

                    // Column 3 of the sp_columns result is read as the column name.
                    this.ExecuteCommand(cmd, "sp_columns", 3, list, (addTable ? tableName + "." : ""));
                    break;

                case ConnectionType.Solvinor:
                    if (Mode == DataMode.System)
                    {
                        tsDbCommand commandSys = (tsDbCommand)TSDbConnection.CreateCommand();
                        commandSys.Parameters.Add(new tsDbDataParameter("@TableName", tableName));
                        // Both Solvinor branches read column 0 of the procedure result.
                        this.ExecuteCommand(commandSys, "sp_getFieldDefinitions", 0, list, (addTable ? tableName + "." : ""));
                    }
                    else
                    {
                        tsDbCommand commandDat = (tsDbCommand)TSDbConnection.CreateCommand();
                        commandDat.Parameters.Add(new tsDbDataParameter("@TableName", tableName));
                        commandDat.Parameters.Add(new tsDbDataParameter("@Type", "SYSTEM"));
                        this.ExecuteCommand(commandDat, "sp_getSchemaData", 0, list, (addTable ? tableName + "." : ""));
                    }
                    break;

                case ConnectionType.OleDb:
                    // Get the Tables
                    DataTable p = ((System.Data.OleDb.OleDbConnection)OLEDBConnection).GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
                    foreach (DataRow dr in p.Rows)
                        list.Add((addTable ? tableName + "." : "") + dr[3].ToString());
                    break;
            }
            return (string[])list.ToArray(typeof(string));
        }
#endregion

        #region GetDatabases
        /// <summary>
        /// get all the databases available on the current connection
        /// </summary>
        /// <param name="type">type of connection to use - only SQLServer currently available </param>
        /// <param name="list">list to add the table names to - must implement IList interface(e.g. Arraylist or ListView.Items container)</param>
        public void GetDatabases(ConnectionType type, IList list)
        {
            // Only SQLServer fills the list; the other types leave it unchanged.
            SqlCommand cmd;

            switch (type)
            {
                case ConnectionType.SQLServer:
                    cmd = (SqlCommand)SQLConnection.CreateCommand();
                    cmd.CommandText = "sp_databases";
                    cmd.CommandType = CommandType.StoredProcedure;
                    IDataReader reader;
                    reader = cmd.ExecuteReader();
                    // Column 0 of sp_databases is read as the database name, despite the
                    // TABLE_NAME note.
                    while (reader.Read())
                    {
                        string name = reader.GetString(0);  // TABLE_NAME
                        list.Add(name);
                    }
                    reader.Close();
                    break;
                case ConnectionType.Solvinor:
                    break;
                case ConnectionType.OleDb:
                    break;
            }
        }

        #endregion

        #region UpdateList
        /// <summary>
        /// return tables as a set of strings in an IList interface
        /// </summary>
        /// <param name="list">list to add the table names to - must implement IList interface(e.g. Arraylist or ListView.Items container)</param>
        /// <param name="type">what kind of connection to use</param>
        public void UpdateList(IList list, ConnectionType type)
        {
            IDbCommand cmd;
            DataTable dt;
            switch (type)
            {
                case ConnectionType.SQLServer:
                    cmd = (SqlCommand)SQLConnection.CreateCommand();
                    ((SqlCommand)cmd).Parameters.AddWithValue("@table_type", "'TABLE'");
                    this.ExecuteCommand(cmd, "sp_tables", 2, list, "");
                    break;
                case ConnectionType.Solvinor:
                    cmd = TSDbConnection.CreateCommand();
                    if (Mode == DataMode.System)
                        this.ExecuteCommand(cmd, "sp_getTableNames", 0, list, "");
                    else
                        this.ExecuteCommand(cmd, "sp_getDataTableNames", 0, list, "");
                    break;
                case ConnectionType.OleDb:
                    // Restricts to rows whose table type is TABLE; column 2 of each row is read as
                    // the table name.
                    dt = ((System.Data.OleDb.OleDbConnection)OLEDBConnection).GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    foreach (DataRow dr in dt.Rows)
                        list.Add(dr[2].ToString());
                    break;
            }
        }
    #endregion

       #region update
        /// <summary>
        /// Binder Engine interface to easily generate new controls
        /// </summary>
        /// <param name="type">database connection type</param>
        /// <param name="queryText">standard clarion sql SELECT statement</param>
        /// <param name="componentGenerator">class that can apply a component generation algorithm for populating the contianer in engine</param>
        /// <param name="binderObject">component that will own this binder and used in interface for grid updating</param>
        public void Update(ConnectionType type, string queryText, IGenerateBoundComponents componentGenerator, BinderBase binderObject)
        {
            // Stays null for any type not handled below, and the generator then receives null.
            DataTable schemaTable=null;

            switch (type)
            {
                case ConnectionType.SQLServer:
                    // The SQLServer path parses the query with the ELNETIA parser and reads schema per
                    // table, rather than asking the server for the query's own schema.
                    schemaTable = GetSolvinorOfficeSchema(queryText);
                    break;

                case ConnectionType.Solvinor:
                    schemaTable = GetSolvinorSchema(queryText);
                    break;

                case ConnectionType.OleDb:
                    schemaTable = GetSchema(OLEDBConnection.CreateCommand(), queryText);
                    break;
            }

            // The generator also receives this engine, so it can query the same open connection.
            componentGenerator.Generate(schemaTable, this, binderObject);
        }
        #endregion

        #region helpers? for updating?
        /// <summary>
        /// this is a helper method to execute an existing IDbCommand as a stored procedure.
        /// </summary>
        /// <param name="command">the command to execute</param>
        /// <param name="commandName">the command string to pass into the IDbCommand.CommandText parameter of the implemnenting class</param>
        /// <param name="index">the column to read from the result set of that command</param>
        /// <param name="list">a list of strings to add to based on the result set</param>
        /// <param name="prepend">a string to be prepended to the value read from IDataReader.</param>
        private void ExecuteCommand(IDbCommand command, string commandName, int index, IList list, string prepend)
        {
            command.CommandText = commandName;
            command.CommandType = CommandType.StoredProcedure;
            IDataReader reader;
            // The reader is closed only on the normal path; an exception in Read or GetString
            // leaves it open on the connection.
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                // GetString throws on a DBNull or non-string value in the chosen column.
                list.Add(prepend + reader.GetString(index));
            }
            reader.Close();
        }
        /// <summary>
        /// helper method for file management
        /// </summary>
        /// <param name="source">source file location</param>
        /// <param name="target">target file location</param>
        /// <param name="file">base file name</param>
        private void CopyFile(string source, string target, string file)
        {
            try
            {
                // Does not overwrite an existing target, and every exception, including an
                // existing file, is swallowed.
                File.Copy(Path.Combine(source, file), Path.Combine(target, file), false);
            }
            catch { }
        }
        #endregion

        public string CleanName(string name)
        {
            // Makes a name usable as an identifier, e.g. "Cust.Name?" becomes
            // "Cust_Namequestionmark" only in part: result is "Cust_Nameqmark".
            name = name.Replace("?", "qmark");
            name = name.Replace(".", "_");
            return name;
        }

        #region Schema retreivers

        /// <summary>
        /// get a typed DataTable (as much as they are ever typed) filled with schema information
        /// for a given table via a query like:
        /// SELECT * FROM Customer AS c INNER JOIN State AS s ON c.CustState= s.StateCode
        /// </summary>
        /// <param name="queryText">sql query text as above</param>
        /// <returns></returns>
        public DataTable GetSolvinorOfficeSchema(string queryText)
        {
            xSQLController controller = new xSQLController();
            // The query is wrapped as the body of a procedure so the parser yields table names and
            // select fields; only the first parsed procedure is used.
            ArrayList procedures =controller.Parse(string.Format("create procedure temp () as {0}", queryText));
            StoredProcedure proc = (StoredProcedure)procedures[0];
            // With more than one table every column is matched and renamed as "table.column"; with
            // one table the bare column name is used.
            bool showTableExpressions = proc.TableNames.Count > 1;

            DataTable result = null;
            foreach (string tableName in proc.TableNames)
            {
                IDbCommand cmd = SQLConnection.CreateCommand();
                cmd.CommandText = "sp_getSchemaData";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TableName", tableName));

                DataTable table = new DataTable();

                // SQLDataAdapter.Fill() works, SQLCommand.Execute() does not
                System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(cmd as System.Data.SqlClient.SqlCommand);
                adapter.Fill(table);

                // ListData is replaced with a DataSet-typed column so each row can carry its list
                // items.
                table.Columns.Remove("ListData");
                table.Columns.Add("ListData", typeof(DataSet));

                ArrayList removes=new ArrayList();//rows to remove
                foreach (DataRow row in table.Rows)
                {
                    // Format {0}{2}{1} puts the separator between table and column, e.g.
                    // "Customer" and "Name" give "Customer.Name".
                    string colname = string.Format("{0}{2}{1}", showTableExpressions?tableName:"", row["ColumnName"], showTableExpressions?".":"");

                    // Rows for columns not selected are collected and removed after the loop,
                    // because removing rows while enumerating them throws.
                    if (!proc.SelectFields.Contains(colname))
                    {
                        removes.Add(row);
                        continue;
                    }

                    row["ColumnName"] = colname;
                    //datasetLIst
                    IDbCommand cmd2 = SQLConnection.CreateCommand();
                    cmd2.CommandText = "GetAlphaListItemsByTableAndField";
                    cmd2.CommandType = CommandType.StoredProcedure;
                    cmd2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@TableName", tableName));
                    cmd2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@FieldName", showTableExpressions ? colname.Substring(tableName.Length + 1) : colname));
                    // List items are always fetched with the en-us language code.
                    cmd2.Parameters.Add(new System.Data.SqlClient.SqlParameter("@LanguageCode", "en-us"));
                    DataSet listData = new DataSet();
                    System.Data.SqlClient.SqlDataAdapter listAdapter = new System.Data.SqlClient.SqlDataAdapter((System.Data.SqlClient.SqlCommand)cmd2);
                    listAdapter.Fill(listData);
                    row["ListData"] = listData;
                }
                foreach(DataRow r in removes)
                {
                    table.Rows.Remove(r);
                }
                // The first table's DataTable becomes the result; later tables are appended by
                // value, so they must have the same column layout.
                if (result == null)
                    result = table;
                else
                {
                    foreach (DataRow row in table.Rows)
                    {
                        result.Rows.Add(row.ItemArray);
                    }
                }
            }

            // Returns null when the parser found no table names.
            return result;
        }




            /// <summary>
            /// get a typed DataTable (as much as they are ever typed) filled with schema information
            /// for a given table via a query like:
            /// SELECT * FROM Customer AS c INNER JOIN State AS s ON c.CustState= s.StateCode
            /// </summary>
            /// <param name="queryText">sql query text as above</param>
            /// <returns></returns>
        private DataTable GetSolvinorSchema(string queryText)
        {
            xSQLController control = new xSQLController();
            ArrayList procedures = control.Parse(string.Format("create procedure temp () as {0}", queryText));
            StoredProcedure proc = (StoredProcedure)procedures[0];
            bool showTableExpressions = proc.TableNames.Count > 1;
            DataTable result = null;
            foreach (string tableName in proc.TableNames)
            {
                //STOP:  by instantiating an rpcCommand nothing else will work.
                // you need to use tsDbCommand, which doesn't support the .Execute methods
                // so we'll just fix the DataTable to have the other columns....
                tsDbCommand command = (tsDbCommand)TSDbConnection.CreateCommand();
                command.CommandText = "sp_getSchemaData";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add(new tsDbDataParameter("@TableName", tableName));
                command.Parameters.Add(new tsDbDataParameter("@Type", "SYSTEM"));
                int num;
                
                // The count returned through num is not used; only the first table of the returned
                // DataSet is read.
                DataSet schemaSet = (DataSet)command.Execute(out num);
                DataTable schemaTable = schemaSet.Tables[0];

                ArrayList removes = new ArrayList();//rows to remove
                foreach (DataRow row in schemaTable.Rows)
                {
                    // Rules:
                    // 1> if there is > one table, you must prepend table name
                    string colname = string.Format("{0}{2}{1}", showTableExpressions?tableName:"", row["ColumnName"], showTableExpressions?".":"");
                    if (!proc.SelectFields.Contains(colname))
                    {
                        removes.Add(row);
                        continue;
                    }
                    
                    row["ColumnName"] = colname;
                    
                }
                foreach (DataRow r in removes)
                {
                    schemaTable.Rows.Remove(r);
                }
                if (result == null)
                    result = schemaSet.Tables[0];
                else
                {
                    foreach (DataRow row in schemaTable.Rows)
                    {
                        result.Rows.Add(row.ItemArray);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// get the schema from any supported IDbConnection, by getting a reader with behavior set for schema retrieval
        /// don't expect any data to be returned.
        /// </summary>
        /// <param name="command">command to work against</param>
        /// <param name="queryText">query to execute</param>
        /// <returns></returns>
        private DataTable GetSchema(IDbCommand command, string queryText)
        {
            command.CommandText = queryText;
            command.CommandType = CommandType.Text;

            // KeyInfo asks the provider for key column details in the schema table; the reader is
            // closed once the schema table has been read.
            IDataReader queryReader = command.ExecuteReader(CommandBehavior.KeyInfo);
            DataTable schemaTable;

            schemaTable = queryReader.GetSchemaTable();
            queryReader.Close();
            return schemaTable;
        }
#endregion
    }
}
