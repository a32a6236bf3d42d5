// Stand-in for Pervasive.Data.SqlClient.PsqlConnection: opens the company's one SQLite database file.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Pervasive.Data.SqlClient
{
	/// <summary>
	/// The connection string names the database by "Data Source" (or "DBQ"): a database file, or a
	/// company data folder, which holds it as Pervasive.db. The connections of a process to one
	/// database share one SQLite connection, as the machine's one Pervasive engine serves them: SQLite
	/// locks the whole file for a transaction, which Pervasive doesn't, so a second connection writing
	/// while the first's transaction runs writes in it rather than waiting on it for ever.
	/// </summary>
	public sealed class PsqlConnection : DbConnection
	{
		private static readonly Dictionary<string, SqliteConnection> _shared = new Dictionary<string, SqliteConnection>();
		private static readonly Dictionary<SqliteConnection, int> _users = new Dictionary<SqliteConnection, int>();

		private string _connectionString;
		private SqliteConnection _inner;

		public PsqlConnection()
		{
		}

		public PsqlConnection(string connectionString)
		{
			_connectionString = connectionString;
		}

		internal SqliteConnection Inner
		{
			get { return _inner; }
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		public override string Database
		{
			get { return DataFile(); }
		}

		public override string DataSource
		{
			get { return DataFile(); }
		}

		public override string ServerVersion
		{
			get { return "SQLite " + SqliteConnection.SQLiteVersion; }
		}

		public override ConnectionState State
		{
			get { return _inner == null ? ConnectionState.Closed : _inner.State; }
		}

		private string DataFile()
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = _connectionString;
			object file;
			if (!builder.TryGetValue("Data Source", out file))
				builder.TryGetValue("DBQ", out file);
			string path = (string)file;
			return Directory.Exists(path) ? Path.Combine(path, "Pervasive.db") : path;
		}

		public override void Open()
		{
			if (_inner != null)
				return;
			string file = Path.GetFullPath(DataFile());
			lock (_shared)
			{
				if (!_shared.TryGetValue(file, out _inner))
				{
					_inner = new SqliteConnection("Data Source=" + file);
					_inner.Open();
					_shared[file] = _inner;
					_users[_inner] = 0;
				}
				_users[_inner]++;
			}
		}

		public override void Close()
		{
			if (_inner == null)
				return;
			lock (_shared)
			{
				if (--_users[_inner] == 0)
				{
					_users.Remove(_inner);
					_shared.Remove(Path.GetFullPath(DataFile()));
					_inner.Dispose();
				}
			}
			_inner = null;
		}

		public override void ChangeDatabase(string databaseName)
		{
			throw new System.NotSupportedException();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			return new PsqlTransaction(this, _inner.BeginTransaction());
		}

		protected override DbCommand CreateDbCommand()
		{
			PsqlCommand command = new PsqlCommand();
			command.Connection = this;
			return command;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}
	}
}
