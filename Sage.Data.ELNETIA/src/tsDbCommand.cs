/*
 * Runs a command on a tsDbConnection in one of three ways, chosen by Execute from the trimmed
 * command text. The stored-procedure command "sp_getSchemaData" describes a table's columns. Text
 * starting "call " loads an assembly, finds a public static method, binds the command's parameters
 * into it by name, and adds the connection's Transactional and a record count as its two last
 * arguments. Any other text runs as SQL on the connection's Store, inside the store transaction
 * when one is set. Every path yields a DataSet, which ExecuteNonQuery, ExecuteScalar and
 * ExecuteDbDataReader each reduce to their own result.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Sage.Configuration;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// A command on a tsDbConnection. Its text is a stored-procedure call,
	/// "call tspath://shared/X.dll;Namespace.Type;Method [!Type:name:Default:@name], ...": the
	/// assembly's public static method is run with the values of the command's parameters of those
	/// names, then the connection's data bridge, and gives a DataSet and the records affected. Any
	/// other text is SQL, handed on to the company database.
	/// </summary>
	public class tsDbCommand : DbCommand
	{
		private static readonly Regex Tokens = new Regex(@"\[!([^\]]*)\]");

		private readonly tsDbParameterCollection _parameters = new tsDbParameterCollection();
		private string _commandText = "";
		private int _commandTimeout = 30;
		private CommandType _commandType = CommandType.Text;
		private tsDbConnection _connection;
		private DbTransaction _transaction;
		private UpdateRowSource _updatedRowSource = UpdateRowSource.None;

		public override string CommandText
		{
			get { return _commandText; }
			set { _commandText = value; }
		}

		public override int CommandTimeout
		{
			get { return _commandTimeout; }
			set { _commandTimeout = value; }
		}

		public override CommandType CommandType
		{
			get { return _commandType; }
			set { _commandType = value; }
		}

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource
		{
			get { return _updatedRowSource; }
			set { _updatedRowSource = value; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			// Setting a connection of any other DbConnection type throws InvalidCastException,
			// because the store and Transactional are read from tsDbConnection.
			set { _connection = (tsDbConnection)value; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _parameters; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = value; }
		}

		/// <summary>Runs the command; the result is the DataSet of the procedure (or of the SQL).</summary>
		public object Execute(out int recordsAffected)
		{
			string text = (_commandText ?? "").Trim();
			if (_commandType == CommandType.StoredProcedure && text == "sp_getSchemaData")
			{
				return SchemaData(out recordsAffected);
			}
			if (!text.StartsWith("call ", StringComparison.OrdinalIgnoreCase))
			{
				return ExecuteSql(text, out recordsAffected);
			}

			string[] parts = text.Substring(5).Split(new char[] { ';' }, 3);
			if (parts.Length != 3)
			{
				throw new StoredProcedureException("Bad call string: " + text);
			}
			string rest = parts[2].Trim();
			// The method name is the leading identifier of the rest; without one the name is
			// empty, and FindMethod throws.
			Match name = Regex.Match(rest, @"^[A-Za-z_][A-Za-z0-9_]*");
			MatchCollection tokens = Tokens.Matches(rest);
			// The path goes through PathRegistrar.ResolveUrl before it is loaded, and the token
			// count selects the overload.
			MethodInfo method = FindMethod(PathRegistrar.ResolveUrl(parts[0].Trim()), parts[1].Trim(), name.Value, tokens.Count);

			ParameterInfo[] signature = method.GetParameters();
			object[] arguments = new object[signature.Length];
			for (int i = 0; i < tokens.Count; i++)
			{
				string[] token = tokens[i].Groups[1].Value.Split(':');
				// Only the token's last ':' field is used, the parameter name such as "@n", and
				// its value is converted to the method's parameter type at the same position.
				arguments[i] = Bind(token[token.Length - 1].Trim(), signature[i].ParameterType);
			}
			// The two trailing arguments follow the bound tokens, matching the "+ 2" that
			// FindMethod requires.
			arguments[tokens.Count] = _connection == null ? null : _connection.Transactional;
			arguments[tokens.Count + 1] = 0;

			object result = null;
			try
			{
				result = method.Invoke(null, arguments);
			}
			catch (TargetInvocationException e)
			{
				// Rethrows the procedure's own exception with its original stack trace, instead of
				// reflection's TargetInvocationException wrapper.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			// If the last parameter is by reference, Invoke writes its final value back into this
			// array slot; otherwise the slot keeps the 0 set above.
			recordsAffected = (int)arguments[tokens.Count + 1];

			// A returned DataSet is passed on, a DataTable is wrapped in a new DataSet, and
			// anything else, null included, gives an empty DataSet.
			DataSet dataSet = result as DataSet;
			if (dataSet == null)
			{
				dataSet = new DataSet();
				if (result is DataTable)
				{
					dataSet.Tables.Add((DataTable)result);
				}
			}
			return dataSet;
		}

		public override int ExecuteNonQuery()
		{
			int recordsAffected;
			Execute(out recordsAffected);
			return recordsAffected;
		}

		public override object ExecuteScalar()
		{
			int recordsAffected;
			DataSet dataSet = (DataSet)Execute(out recordsAffected);
			// Gives null when there is no table, no row or no column, so an empty result never
			// throws here.
			if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0 || dataSet.Tables[0].Columns.Count == 0)
			{
				return null;
			}
			return dataSet.Tables[0].Rows[0][0];
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			int recordsAffected;
			DataSet dataSet = (DataSet)Execute(out recordsAffected);
			if (dataSet.Tables.Count == 0)
			{
				// Adds an empty table so the reader always has one result set, even when the
				// procedure returned nothing.
				dataSet.Tables.Add(new DataTable());
			}
			return dataSet.CreateDataReader();
		}

		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new tsDbDataParameter();
		}

		/// <summary>The procedure of that name, with that many call parameters (-1: any).</summary>
		internal static MethodInfo FindMethod(string path, string typeName, string methodName, int parameterCount)
		{
			Type type;
			try
			{
				type = Assembly.LoadFrom(path).GetType(typeName, false);
			}
			catch (Exception e)
			{
				throw new StoredProcedureException("Can't load " + path, e);
			}
			if (type != null)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
				{
					// Counts the call's parameters plus the two trailing ones: a call with 2
					// tokens matches a method of 4 parameters. The first match by name and count
					// is returned.
					if (method.Name == methodName && (parameterCount < 0 || method.GetParameters().Length == parameterCount + 2))
					{
						return method;
					}
				}
			}
			throw new StoredProcedureException(string.Format("No stored procedure {0} with {1} parameters in {2};{3}", methodName, parameterCount, path, typeName));
		}

		private object Bind(string parameterName, Type type)
		{
			int index = _parameters.IndexOf(parameterName);
			object value = index < 0 ? null : _parameters[index].Value;
			// A missing parameter, null or DBNull binds as the type's default: 0 for Int32, null
			// for a string or other reference type.
			if (value == null || value == DBNull.Value)
			{
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			// A value already of the type is passed as it is; otherwise it is converted with the
			// invariant culture, so "1.5" becomes 1.5 for Double whatever the machine's culture.
			return type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The engine's procedure sp_getSchemaData: one row per column of the table that @TableName
		/// names, with its ColumnName, BaseColumnName and DataType (the .NET type's name).
		/// </summary>
		private DataSet SchemaData(out int recordsAffected)
		{
			DataTable result = new DataTable("SchemaData");
			result.Columns.Add("ColumnName", typeof(string));
			result.Columns.Add("BaseColumnName", typeof(string));
			result.Columns.Add("DataType", typeof(string));
			using (DbCommand command = _connection.Store.CreateCommand())
			{
				// Removing ']' keeps the table name inside the brackets. "WHERE 0 = 1" returns no
				// rows, but the reader still reports every column's name and type.
				command.CommandText = "SELECT * FROM [" + Convert.ToString(_parameters[_parameters.IndexOf("@TableName")].Value).Replace("]", "") + "] WHERE 0 = 1";
				using (DbDataReader reader = command.ExecuteReader())
				{
					for (int i = 0; i < reader.FieldCount; i++)
					{
						result.Rows.Add(reader.GetName(i), reader.GetName(i), reader.GetFieldType(i).FullName);
					}
				}
			}
			// Here the records affected are the number of columns described.
			recordsAffected = result.Rows.Count;
			DataSet dataSet = new DataSet();
			dataSet.Tables.Add(result);
			return dataSet;
		}

		private DataSet ExecuteSql(string text, out int recordsAffected)
		{
			using (DbCommand command = _connection.Store.CreateCommand())
			{
				command.CommandText = text;
				// Only a tsDbTransaction can be passed on, as its store transaction; any other
				// transaction object runs the SQL without one.
				command.Transaction = _transaction is tsDbTransaction ? ((tsDbTransaction)_transaction).Store : null;
				foreach (DbParameter parameter in _parameters)
				{
					DbParameter copy = command.CreateParameter();
					copy.ParameterName = parameter.ParameterName;
					// Each parameter is copied by name, and a null value is sent as DBNull.
					copy.Value = parameter.Value ?? DBNull.Value;
					command.Parameters.Add(copy);
				}
				DataSet dataSet = new DataSet();
				DataTable table = new DataTable();
				using (DbDataReader reader = command.ExecuteReader())
				{
					table.Load(reader);
					// RecordsAffected is read once Load has consumed the reader's rows.
					recordsAffected = reader.RecordsAffected;
				}
				dataSet.Tables.Add(table);
				return dataSet;
			}
		}
	}
}
