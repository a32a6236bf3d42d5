using System;
using System.Data.SqlClient;

namespace Sage.SQL
{
	/// <summary>
	/// A command that runs statements on its connection.
	/// </summary>
	public class Command : IDisposable
	{
		private readonly SqlCommand _command;

		public Command(SqlCommand command)
		{
			_command = command;
		}

		/// <summary>Runs the statement and returns a reader over its first result.</summary>
		public Reader ExecuteQuery(string sql)
		{
			_command.CommandText = sql;
			return new Reader(_command.ExecuteReader());
		}

		public void Dispose()
		{
			_command.Dispose();
		}
	}
}
