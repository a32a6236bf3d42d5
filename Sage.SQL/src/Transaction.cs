using System;
using System.Data.SqlClient;

namespace Sage.SQL
{
	/// <summary>
	/// A transaction on a connection; one that is disposed without Commit is rolled back. A
	/// transaction with no SqlTransaction (BeginNoopTransaction) commits each statement itself.
	/// </summary>
	public class Transaction : IDisposable
	{
		private readonly Connection _connection;
		private readonly SqlTransaction _transaction;
		private bool _committed;

		internal Transaction(Connection connection, SqlTransaction transaction)
		{
			_connection = connection;
			_transaction = transaction;
		}

		public Command CreateCommand()
		{
			return _connection.CreateCommand(_transaction);
		}

		public void Commit()
		{
			_transaction?.Commit();
			_committed = true;
		}

		public void Dispose()
		{
			if (!_committed)
				_transaction?.Rollback();
			_transaction?.Dispose();
		}
	}
}
