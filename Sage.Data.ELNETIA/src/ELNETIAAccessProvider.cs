/*
 * Serves a DataAccessProvider on ELNETIA company data: each connection it creates is registered in
 * ConnectionPool, and its adapters are tsDbDataAdapters. BuildUpdateCommands derives an adapter's
 * insert, update and delete commands from its select command. A stored-procedure call string leads
 * to the sibling _INSERT, _UPDATE and _DELETE procedures, found by reflection, whose call-string
 * tokens become parameters. Any other text is tried as a plain SQL select of named columns from
 * one table.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using Sage.Configuration;
using System.Data.Common;
using Sage.Data.AOF;
using Sage.Data.ELNETIA.Connect;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The data-access provider of ELNETIA company data (AccountingConnectionInfo.Provider): its
	/// connections are tsDbConnections, whose commands run stored-procedure call strings.
	/// </summary>
	public class ELNETIAAccessProvider : DataAccessProvider
	{
		protected override IDbConnection CreateConnection(string connectionString)
		{
			tsDbConnection connection = new tsDbConnection(connectionString);
			ConnectionPool.Add(connection);
			return connection;
		}

		protected override IDbDataAdapter CreateDataAdapter(IDbCommand selectCommand)
		{
			return new tsDbDataAdapter((DbCommand)selectCommand);
		}

		/// <summary>
		/// A select procedure X has its writes beside it as X_INSERT, X_UPDATE and X_DELETE; their call
		/// strings' [!Type:Column:Default|Original:@Name] give each parameter its column and row version.
		/// </summary>
		protected override void BuildUpdateCommands(IDbDataAdapter adapter)
		{
			// Group 3 is the procedure name after two semicolon-separated parts; e.g. "call
			// a;b;GET_ITEMS" leads to GET_ITEMS_INSERT, GET_ITEMS_UPDATE and GET_ITEMS_DELETE.
			Match select = Regex.Match(adapter.SelectCommand.CommandText.Trim(), @"^call\s+([^;]*);([^;]*);([A-Za-z_][A-Za-z0-9_]*)", RegexOptions.IgnoreCase);
			if (!select.Success)
			{
				BuildSqlUpdateCommands(adapter);
				return;
			}
			adapter.InsertCommand = WriteCommand(adapter.SelectCommand, select, "_INSERT");
			adapter.UpdateCommand = WriteCommand(adapter.SelectCommand, select, "_UPDATE");
			adapter.DeleteCommand = WriteCommand(adapter.SelectCommand, select, "_DELETE");
		}

		/// <summary>
		/// A SQL select "SELECT A, B, C FROM T ..." has its writes on T, of the columns it names, keyed on
		/// T's primary key (on the first column where T has none). A select of other columns (*) gets none.
		/// </summary>
		private static void BuildSqlUpdateCommands(IDbDataAdapter adapter)
		{
			Match select = Regex.Match(adapter.SelectCommand.CommandText, @"^\s*SELECT\s+(\w+(?:\s*,\s*\w+)*)\s+FROM\s+(\w+)", RegexOptions.IgnoreCase);
			if (!select.Success)
			{
				return;
			}
			string[] columns = Regex.Split(select.Groups[1].Value.Trim(), @"\s*,\s*");
			string table = select.Groups[2].Value;
			// Adding WHERE 0 = 1 to the matched select reads no rows, so FillSchema returns only
			// the table's schema and its primary key.
			IDbDataAdapter schema = new tsDbDataAdapter((DbCommand)CreateWriteCommand(adapter.SelectCommand, select.Value + " WHERE 0 = 1"));
			string[] key = Array.ConvertAll(schema.FillSchema(new DataSet(), SchemaType.Source)[0].PrimaryKey, column => column.ColumnName);
			if (key.Length == 0)
			{
				key = new string[] { columns[0] };
			}
			string[] assignments = Array.ConvertAll(columns, column => column + " = @" + column);
			string where = string.Join(" AND ", Array.ConvertAll(key, column => column + " = @Original_" + column));
			// For SELECT A, B FROM T keyed on A this gives INSERT INTO T (A, B) VALUES (@A, @B),
			// UPDATE T SET A = @A, B = @B WHERE A = @Original_A, and DELETE FROM T WHERE A =
			// @Original_A.
			adapter.InsertCommand = SqlWriteCommand(adapter.SelectCommand, string.Format("INSERT INTO {0} ({1}) VALUES (@{2})", table, string.Join(", ", columns), string.Join(", @", columns)), columns, new string[0]);
			adapter.UpdateCommand = SqlWriteCommand(adapter.SelectCommand, string.Format("UPDATE {0} SET {1} WHERE {2}", table, string.Join(", ", assignments), where), columns, key);
			adapter.DeleteCommand = SqlWriteCommand(adapter.SelectCommand, string.Format("DELETE FROM {0} WHERE {1}", table, where), new string[0], key);
		}

		private static IDbCommand SqlWriteCommand(IDbCommand selectCommand, string text, string[] columns, string[] key)
		{
			IDbCommand command = CreateWriteCommand(selectCommand, text);
			// Written columns bind to the row's Current values and key columns to its Original
			// values, so an update still finds a row whose key was edited.
			foreach (string column in columns)
			{
				AddParameter(command, "@" + column, column, DataRowVersion.Current);
			}
			foreach (string column in key)
			{
				AddParameter(command, "@Original_" + column, column, DataRowVersion.Original);
			}
			return command;
		}

		private static void AddParameter(IDbCommand command, string name, string column, DataRowVersion version)
		{
			IDbDataParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.SourceColumn = column;
			parameter.SourceVersion = version;
			command.Parameters.Add(parameter);
		}

		private static IDbCommand WriteCommand(IDbCommand selectCommand, Match select, string suffix)
		{
			MethodInfo method = tsDbCommand.FindMethod(PathRegistrar.ResolveUrl(select.Groups[1].Value.Trim()), select.Groups[2].Value.Trim(), select.Groups[3].Value + suffix, -1);
			StoredProcedureCallAttribute call = (StoredProcedureCallAttribute)Attribute.GetCustomAttribute(method, typeof(StoredProcedureCallAttribute));
			IDbCommand command = CreateWriteCommand(selectCommand, call.CallString);
			foreach (Match token in Regex.Matches(call.CallString, @"\[!([^\]]*)\]"))
			{
				// The token [!Type:Column:Original:@Name] has four parts: the last is the
				// parameter name, the second its column, and a third part of "Original" picks the
				// Original version. Any other shape binds the name without '@' at Current, e.g.
				// [!@Qty] binds column Qty.
				string[] parts = token.Groups[1].Value.Split(':');
				string name = parts[parts.Length - 1];
				AddParameter(command, name, parts.Length == 4 ? parts[1] : name.TrimStart('@'),
					parts.Length == 4 && parts[2] == "Original" ? DataRowVersion.Original : DataRowVersion.Current);
			}
			return command;
		}
	}
}
