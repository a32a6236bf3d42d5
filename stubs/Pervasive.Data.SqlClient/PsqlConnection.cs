// Stand-in for Pervasive.Data.SqlClient.PsqlConnection: opens the company's one SQLite database file.
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace Pervasive.Data.SqlClient
{
	/// <summary>
	/// The connection string names the database by "Data Source" (or "DBQ"): a database file, or a
	/// company data folder, which holds it as Pervasive.db.
	/// </summary>
	public sealed class PsqlConnection : DbConnection
	{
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
			if (_inner == null)
				_inner = new SqliteConnection("Data Source=" + DataFile());
			_inner.Open();
		}

		public override void Close()
		{
			if (_inner != null)
				_inner.Close();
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
			if (disposing && _inner != null)
				_inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
