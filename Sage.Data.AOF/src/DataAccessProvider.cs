using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace Sage.Data.AOF
{
	/// <summary>
	/// Base of the data-access providers (SQL Server, Pervasive, ...). A provider makes the
	/// connections, commands and adapters of its database; this class pools its open connections
	/// per connection string, keeps the one transaction, fills tables and sends their changes.
	/// </summary>
	public abstract class DataAccessProvider
	{
		private static readonly Dictionary<string, Stack<IDbConnection>> _pool = new Dictionary<string, Stack<IDbConnection>>();

		private string _connectionString;
		private bool _fillSchemaInfo;
		private IDbTransaction _transaction;

		protected DataAccessProvider()
		{
		}

		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>When set, every table read gets its schema (keys, nulls, lengths) first.</summary>
		public bool FillSchemaInfo
		{
			get { return _fillSchemaInfo; }
			set { _fillSchemaInfo = value; }
		}

		protected abstract IDbConnection CreateConnection(string connectionString);

		protected abstract IDbDataAdapter CreateDataAdapter(IDbCommand selectCommand);

		/// <summary>Gives the adapter its insert, update and delete commands.</summary>
		protected abstract void BuildUpdateCommands(IDbDataAdapter adapter);

		protected virtual void FillSchema(DataSet dataset, IDataAdapter adapter)
		{
			adapter.FillSchema(dataset, SchemaType.Mapped);
		}

		public virtual void ApplyUniqueIndexes(DataTable dataTable)
		{
		}

		public virtual void ApplyUTCDateTimeProperty(DataTable dataTable)
		{
		}

		/// <summary>An open connection: the transaction's while one runs, else a pooled one.</summary>
		public IDbConnection GetConnection()
		{
			if (_transaction != null)
				return _transaction.Connection;
			lock (_pool)
			{
				Stack<IDbConnection> free;
				if (_pool.TryGetValue(_connectionString, out free) && free.Count > 0)
					return free.Pop();
			}
			IDbConnection connection = CreateConnection(_connectionString);
			connection.Open();
			return connection;
		}

		public void ReleaseConnection(IDbConnection connection)
		{
			if (_transaction != null && connection == _transaction.Connection)
				return;
			lock (_pool)
			{
				Stack<IDbConnection> free;
				if (!_pool.TryGetValue(_connectionString, out free))
					_pool.Add(_connectionString, free = new Stack<IDbConnection>());
				free.Push(connection);
			}
		}

		/// <summary>Closes and forgets the pooled connections of a connection string.</summary>
		public void RemoveConnections(string connectionString)
		{
			Stack<IDbConnection> free;
			lock (_pool)
			{
				if (!_pool.TryGetValue(connectionString, out free))
					return;
				_pool.Remove(connectionString);
			}
			foreach (IDbConnection connection in free)
				connection.Dispose();
		}

		/// <summary>A command text that is a name alone is a stored procedure; any other is SQL text.</summary>
		public void ApplyCommandInfo(IDbCommand command, string commandText)
		{
			command.CommandText = commandText;
			command.CommandType = Regex.IsMatch(commandText, @"^\[?[A-Za-z_][\w.\]\[]*$") ? CommandType.StoredProcedure : CommandType.Text;
			command.Transaction = _transaction;
		}

		/// <summary>
		/// An adapter over the select command; for an update, a select procedure Entity__SelectByX
		/// (or Entity) gives the adapter its writes beside it, Entity_INSERT, Entity_UPDATE and
		/// Entity_DELETE, before the provider builds its update commands.
		/// </summary>
		public IDbDataAdapter GetDataAdapter(IDbCommand selectCommand, bool forUpdate)
		{
			IDbDataAdapter adapter = CreateDataAdapter(selectCommand);
			if (forUpdate)
			{
				if (selectCommand.CommandType == CommandType.StoredProcedure)
				{
					string entity = Regex.Replace(selectCommand.CommandText, "__.*$", "");
					adapter.InsertCommand = WriteCommand(selectCommand, entity + "_INSERT");
					adapter.UpdateCommand = WriteCommand(selectCommand, entity + "_UPDATE");
					adapter.DeleteCommand = WriteCommand(selectCommand, entity + "_DELETE");
				}
				BuildUpdateCommands(adapter);
			}
			return adapter;
		}

		private static IDbCommand WriteCommand(IDbCommand selectCommand, string procedure)
		{
			IDbCommand command = CreateWriteCommand(selectCommand, procedure);
			command.CommandType = CommandType.StoredProcedure;
			return command;
		}

		/// <summary>A command on the select command's connection, in its transaction.</summary>
		protected static IDbCommand CreateWriteCommand(IDbCommand selectCommand, string commandText)
		{
			IDbCommand command = selectCommand.Connection.CreateCommand();
			command.CommandText = commandText;
			command.Transaction = selectCommand.Transaction;
			return command;
		}

		/// <summary>Reads the adapter's rows into the dataset, after its schema when FillSchemaInfo is set.</summary>
		public void Fill(DataSet dataset, IDbDataAdapter adapter)
		{
			if (_fillSchemaInfo)
				FillSchema(dataset, adapter);
			adapter.Fill(dataset);
		}

		public virtual void Update(DataSet dataSet, IDataAdapter adapter)
		{
			adapter.Update(dataSet);
		}

		/// <summary>Sends only the rows of the mapped table that are in the given state.</summary>
		public virtual void Update(DataSet dataSet, DataViewRowState rowState, IDataAdapter adapter)
		{
			string tableName = ((DataTableMapping)adapter.TableMappings["Table"]).DataSetTable;
			DataRow[] rows = dataSet.Tables[tableName].Select(null, null, rowState);
			((DbDataAdapter)adapter).Update(rows);
		}

		public void BeginTransaction()
		{
			if (_transaction != null)
				throw new InvalidOperationException();
			_transaction = GetConnection().BeginTransaction();
		}

		public void CommitTransaction()
		{
			EndTransaction(true);
		}

		public void RollbackTransaction()
		{
			EndTransaction(false);
		}

		private void EndTransaction(bool commit)
		{
			if (_transaction == null)
				return;
			IDbTransaction transaction = _transaction;
			IDbConnection connection = transaction.Connection;
			_transaction = null;
			if (commit)
				transaction.Commit();
			else
				transaction.Rollback();
			ReleaseConnection(connection);
		}
	}
}
