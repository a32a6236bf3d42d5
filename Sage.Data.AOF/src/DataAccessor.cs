/*
 * Gives callers table reads, table updates and non-query commands over one provider, built by
 * reflection from the connection info's type name. Each call takes a connection from the provider
 * and builds its command through CreateCommand. CreateCommand turns a group command name into text
 * and binds the "@Name" parameters it finds in that text. The connection goes back to the provider
 * in a finally block. While a transaction is open, the provider hands out the transaction's
 * connection, so every call between BeginTransaction and Commit or Rollback shares it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Sage.AOF;

namespace Sage.Data.AOF
{
	/// <summary>
	/// Reads and updates DataTables through the provider that the connection info names. A command
	/// is its own text, or, with a command group, the name of a command of that group
	/// (DbCommandGroups.xml names each group's IDbCommands class). "@Name" parameters in the text
	/// take their values from the working set given. A table read stays in the DataSet it was filled
	/// into.
	/// </summary>
	public class DataAccessor
	{
		/// <summary>
		/// Maps group names to IDbCommands type names from DbCommandGroups.xml; it is loaded once,
		/// on the first group lookup, and shared by all instances.
		/// </summary>
		private static Dictionary<string, string> _groups;
		private static readonly Regex _parameterNames = new Regex(@"@\w+");

		private readonly DataAccessProvider _provider;

		public DataAccessor(IConnectionInfo connectionInfo)
		{
			// With throwOnError true, Type.GetType throws when the provider name does not resolve,
			// and the cast fails for a type that is not a DataAccessProvider.
			_provider = (DataAccessProvider)Activator.CreateInstance(Type.GetType(connectionInfo.Provider, true));
			_provider.ConnectionString = connectionInfo.ConnectionString;
		}

		public DataAccessProvider Provider
		{
			get { return _provider; }
		}

		public DataTable GetDataTable(string command)
		{
			return GetDataTable(null, command, null);
		}

		public DataTable GetDataTable(string command, WorkingSet parameters)
		{
			return GetDataTable(null, command, parameters);
		}

		public DataTable GetDataTable(string commandGroup, string commandName, WorkingSet parameters)
		{
			IDbConnection connection = _provider.GetConnection();
			try
			{
				IDbDataAdapter adapter = _provider.GetDataAdapter(CreateCommand(connection, commandGroup, commandName, parameters), false);
				DataSet dataSet = new DataSet();
				_provider.Fill(dataSet, adapter);
				// The first table the adapter filled; it keeps its DataSet.
				return dataSet.Tables[0];
			}
			finally
			{
				_provider.ReleaseConnection(connection);
			}
		}

		public void UpdateFromDataTable(string command, DataTable dataTable)
		{
			UpdateFromDataTable(null, command, dataTable, null);
		}

		public void UpdateFromDataTable(string commandGroup, string commandName, DataTable dataTable)
		{
			UpdateFromDataTable(commandGroup, commandName, dataTable, null);
		}

		/// <summary>
		/// Sends the table's deletes, then its changes, then its new rows, through update commands
		/// built from the select command. A row that the database no longer holds as it was read
		/// raises DataConflictException.
		/// </summary>
		public void UpdateFromDataTable(string commandGroup, string commandName, DataTable dataTable, WorkingSet parameters)
		{
			IDbConnection connection = _provider.GetConnection();
			DataSet dataSet = dataTable.DataSet;
			bool ownDataSet = dataSet == null;
			// The provider's Update finds the table by name in a DataSet, so a loose table is put
			// into a temporary one and taken out again in finally, leaving the caller's table
			// loose as before.
			if (ownDataSet)
			{
				dataSet = new DataSet();
				dataSet.Tables.Add(dataTable);
			}
			try
			{
				IDbDataAdapter adapter = _provider.GetDataAdapter(CreateCommand(connection, commandGroup, commandName, parameters), true);
				// Maps the adapter's default source table "Table" to this DataTable's name; the
				// provider's Update(rowState) reads this mapping to find the table.
				adapter.TableMappings.Add("Table", dataTable.TableName);
				// Three separate adapter passes: deleted rows, then modified rows, then added
				// rows; if one pass throws, the later passes are not sent.
				_provider.Update(dataSet, DataViewRowState.Deleted, adapter);
				_provider.Update(dataSet, DataViewRowState.ModifiedCurrent, adapter);
				_provider.Update(dataSet, DataViewRowState.Added, adapter);
			}
			catch (DBConcurrencyException e)
			{
				// The adapter raises DBConcurrencyException when a write affects no rows; the
				// wrapper keeps the offending row.
				throw new DataConflictException(e.Row, e.Message, e);
			}
			finally
			{
				if (ownDataSet)
					dataSet.Tables.Remove(dataTable);
				_provider.ReleaseConnection(connection);
			}
		}

		/// <summary>
		/// A delete is only a non-query command; the result is the affected row count.
		/// </summary>
		public int DeleteFromDataTable(string command, WorkingSet parameters)
		{
			return ExecuteNonQueryCommand(null, command, parameters);
		}

		public int DeleteFromDataTable(string commandGroup, string commandName, WorkingSet parameters)
		{
			return ExecuteNonQueryCommand(commandGroup, commandName, parameters);
		}

		public int ExecuteNonQueryCommand(string command)
		{
			return ExecuteNonQueryCommand(null, command, null);
		}

		public int ExecuteNonQueryCommand(string commandGroup, string commandName, WorkingSet parameters)
		{
			IDbConnection connection = _provider.GetConnection();
			try
			{
				return CreateCommand(connection, commandGroup, commandName, parameters).ExecuteNonQuery();
			}
			finally
			{
				_provider.ReleaseConnection(connection);
			}
		}

		/// <summary>
		/// Only one transaction at a time: the provider throws InvalidOperationException if one is
		/// already open.
		/// </summary>
		public void BeginTransaction()
		{
			_provider.BeginTransaction();
		}

		public void CommitTransaction()
		{
			_provider.CommitTransaction();
		}

		public void RollbackTransaction()
		{
			_provider.RollbackTransaction();
		}

		private IDbCommand CreateCommand(IDbConnection connection, string commandGroup, string commandName, WorkingSet parameters)
		{
			IDbCommand command = connection.CreateCommand();
			// With no group, commandName is the command text itself.
			_provider.ApplyCommandInfo(command, commandGroup == null ? commandName : GroupCommand(commandGroup, commandName));
			if (parameters != null)
			{
				foreach (Match name in _parameterNames.Matches(command.CommandText))
				{
					// Skips a name already bound, so "a = @Id OR b = @Id" yields one parameter
					// @Id, and a name missing from the working set, which stays unbound.
					if (command.Parameters.Contains(name.Value) || !parameters.Contains(name.Value))
						continue;
					IDbDataParameter parameter = command.CreateParameter();
					parameter.ParameterName = name.Value;
					// A null value from the working set is sent as DBNull.
					parameter.Value = parameters.GetValue(name.Value) ?? DBNull.Value;
					command.Parameters.Add(parameter);
				}
			}
			return command;
		}

		private static string GroupCommand(string commandGroup, string commandName)
		{
			// The lock serializes the first load; after that, _groups is only read.
			lock (typeof(DataAccessor))
			{
				if (_groups == null)
				{
					Dictionary<string, string> groups = new Dictionary<string, string>();
					XmlDocument document = new XmlDocument();
					document.Load(Path.Combine(Path.GetDirectoryName(typeof(DataAccessor).Assembly.Location), "DbCommandGroups.xml"));
					foreach (XmlElement group in document.SelectNodes("/DbCommandGroups/Group"))
						groups[group.GetAttribute("Name")] = group.GetAttribute("Type");
					_groups = groups;
				}
			}
			string typeName;
			// An unknown group throws ArgumentException, with the group name as the message.
			if (!_groups.TryGetValue(commandGroup, out typeName))
				throw new ArgumentException(commandGroup, "commandGroup");
			// Each lookup creates a new instance of the group's type.
			IDbCommands commands = (IDbCommands)Activator.CreateInstance(Type.GetType(typeName, true));
			return commands.Command(commandName);
		}
	}
}
