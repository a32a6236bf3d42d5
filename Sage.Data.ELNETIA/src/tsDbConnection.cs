/*
 * Wraps a Pervasive connection to the company data folder named by dbq in its own connection
 * string. The inner store is built on the first Open and kept through Close, so later Opens reopen
 * the same store. Each Open also builds a new DataBridge over the store, and Close and Dispose
 * drop it. ChangeDatabase rewrites dbq and discards the store, so that Open builds a new one for
 * the new folder.
 */
using System;
using System.Data;
using System.Data.Common;
using Pervasive.Data.SqlClient;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// A connection to a company's data: "dbq=&lt;company data folder&gt;;uid=&lt;user&gt;;pwd=&lt;password&gt;".
	/// Open reaches the folder's database through the Pervasive provider, and Transactional is the
	/// data bridge that the stored procedures of its commands work through.
	/// </summary>
	public class tsDbConnection : DbConnection
	{
		private string _connectionString = "";
		private DbConnection _store;
		private IDataBridge _transactional;

		public tsDbConnection()
		{
		}

		public tsDbConnection(string connectionString)
		{
			_connectionString = connectionString;
		}

		public override string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		/// <summary>The company data folder (dbq).</summary>
		public override string Database
		{
			get { return Setting("dbq"); }
		}

		public override string DataSource
		{
			get { return Setting("dbq"); }
		}

		public override string ServerVersion
		{
			get { return _store == null ? "" : _store.ServerVersion; }
		}

		public override ConnectionState State
		{
			// Reports Closed until the first Open creates a store; after that it reports the
			// store's own state.
			get { return _store == null ? ConnectionState.Closed : _store.State; }
		}

		/// <summary>The data bridge of the open connection; null while it is closed.</summary>
		public IDataBridge Transactional
		{
			get { return _transactional; }
		}

		internal DbConnection Store
		{
			get { return _store; }
		}

		public override void Open()
		{
			if (_store == null)
			{
				// Only dbq is passed to the provider, as DBQ=<folder>; the other settings stay in
				// this object's string.
				_store = new PsqlConnection("DBQ=" + Setting("dbq"));
			}
			_store.Open();
			_transactional = new DataBridge(_store);
		}

		public override void Close()
		{
			if (_store != null)
			{
				_store.Close();
			}
			_transactional = null;
		}

		public override void ChangeDatabase(string databaseName)
		{
			Close();
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = _connectionString;
			builder["dbq"] = databaseName;
			_connectionString = builder.ConnectionString;
			// Without this, Open would reopen the old store, which is still bound to the previous
			// folder.
			_store = null;
			Open();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			// Needs a store, so Open must have run at least once before this is called.
			return new tsDbTransaction(this, _store.BeginTransaction(isolationLevel));
		}

		protected override DbCommand CreateDbCommand()
		{
			tsDbCommand command = new tsDbCommand();
			command.Connection = this;
			return command;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _store != null)
			{
				_store.Dispose();
				_store = null;
				_transactional = null;
			}
			base.Dispose(disposing);
		}

		private string Setting(string name)
		{
			DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
			builder.ConnectionString = _connectionString;
			object value;
			// Keys match without regard to case, and a missing key gives an empty string. For
			// example, with "dbq=C:\Data;uid=u", Setting("DBQ") is C:\Data and Setting("pwd") is
			// empty.
			return builder.TryGetValue(name, out value) ? Convert.ToString(value) : "";
		}
	}
}
