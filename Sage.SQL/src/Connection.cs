using System;
using System.Data.SqlClient;

namespace Sage.SQL
{
	/// <summary>
	/// An open connection to a database.
	/// </summary>
	public class Connection : IDisposable
	{
		private readonly SqlConnection _connection;

		public Connection(SqlConnection connection)
		{
			_connection = connection;
		}

		/// <summary>A command on this connection; a timeout of 0 waits without limit.</summary>
		public Command CreateCommand(int timeoutSeconds)
		{
			SqlCommand command = _connection.CreateCommand();
			command.CommandTimeout = timeoutSeconds;
			return new Command(command);
		}

		public void Dispose()
		{
			_connection.Dispose();
		}
	}
}
