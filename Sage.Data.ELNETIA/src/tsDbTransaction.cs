/*
 * Wraps the store's transaction on the company database for its tsDbConnection; isolation, Commit
 * and Rollback all act on that store transaction.
 */
using System.Data;
using System.Data.Common;

namespace Sage.Data.ELNETIA
{
	/// <summary>A transaction on the company database, owned by its tsDbConnection.</summary>
	public class tsDbTransaction : DbTransaction
	{
		private readonly tsDbConnection _connection;
		private readonly DbTransaction _store;

		internal tsDbTransaction(tsDbConnection connection, DbTransaction store)
		{
			_connection = connection;
			_store = store;
		}

		public override IsolationLevel IsolationLevel
		{
			get { return _store.IsolationLevel; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
		}

		internal DbTransaction Store
		{
			// tsDbCommand passes this to SQL commands so they run inside the store transaction.
			get { return _store; }
		}

		public override void Commit()
		{
			_store.Commit();
		}

		public override void Rollback()
		{
			_store.Rollback();
		}
	}
}
