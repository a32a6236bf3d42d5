// Stand-in for Pervasive.Data.SqlClient.PsqlCommand: runs its text in SQLite, binding the
// parameters that the text names.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlCommand : DbCommand
	{
		private readonly PsqlParameterCollection _parameters = new PsqlParameterCollection();
		private PsqlConnection _connection;
		private PsqlTransaction _transaction;

		public PsqlCommand()
		{
			CommandType = CommandType.Text;
			UpdatedRowSource = UpdateRowSource.None;
		}

		public override string CommandText { get; set; }
		/// <summary>
		/// The timeout is stored but never passed to the SQLite command, so it has no effect here,
		/// unlike the real provider, which stops waiting after it.
		/// </summary>
		public override int CommandTimeout { get; set; }
		public override CommandType CommandType { get; set; }
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }

		public new PsqlParameterCollection Parameters
		{
			get { return _parameters; }
		}

		protected override DbParameterCollection DbParameterCollection
		{
			get { return _parameters; }
		}

		protected override DbConnection DbConnection
		{
			get { return _connection; }
			set { _connection = (PsqlConnection)value; }
		}

		protected override DbTransaction DbTransaction
		{
			get { return _transaction; }
			set { _transaction = (PsqlTransaction)value; }
		}

		/// <summary>
		/// Cancel does nothing in this stub, unlike the real provider, whose Cancel tries to stop a
		/// running command.
		/// </summary>
		public override void Cancel()
		{
		}

		public override void Prepare()
		{
		}

		protected override DbParameter CreateDbParameter()
		{
			return new PsqlParameter();
		}

		private SqliteCommand Inner()
		{
			SqliteCommand inner = _connection.Inner.CreateCommand();
			inner.CommandText = CommandText;
			if (_transaction != null)
				inner.Transaction = _transaction.Inner;
			foreach (PsqlParameter parameter in _parameters)
				if (CommandText.Contains(parameter.ParameterName))
					inner.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.DbType) { Value = parameter.Value });
			return inner;
		}

		public override int ExecuteNonQuery()
		{
			using (SqliteCommand inner = Inner())
				return inner.ExecuteNonQuery();
		}

		public override object ExecuteScalar()
		{
			using (SqliteCommand inner = Inner())
				return inner.ExecuteScalar();
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return Inner().ExecuteReader(behavior);
		}
	}
}
