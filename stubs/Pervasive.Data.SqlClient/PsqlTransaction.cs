// Stand-in for Pervasive.Data.SqlClient.PsqlTransaction: a SQLite transaction.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlTransaction : DbTransaction
	{
		private readonly PsqlConnection _connection;
		private readonly SqliteTransaction _inner;

		internal PsqlTransaction(PsqlConnection connection, SqliteTransaction inner)
		{
			_connection = connection;
			_inner = inner;
		}

		internal SqliteTransaction Inner
		{
			get { return _inner; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
		}

		public override IsolationLevel IsolationLevel
		{
			get { return _inner.IsolationLevel; }
		}

		public override void Commit()
		{
			_inner.Commit();
		}

		public override void Rollback()
		{
			_inner.Rollback();
		}
	}
}
