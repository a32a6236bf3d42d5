using System;
using System.Data.SqlClient;

namespace Sage.SQL
{
	/// <summary>
	/// A lock that one process of any machine holds in a database: its row in [Common].[Mutex]
	/// names the holder's host, process and connection, and lives as long as that connection (a
	/// row whose connection is gone is taken over). Disposing releases it.
	/// </summary>
	public class Mutex : IDisposable
	{
		private readonly SqlConnection _connection;
		private readonly string _name;

		private Mutex(SqlConnection connection, string name, string host, int process)
		{
			_connection = connection;
			_name = name;
			Host = host;
			Process = process;
		}

		/// <summary>The machine of the holder.</summary>
		public string Host { get; private set; }

		/// <summary>The process id of the holder.</summary>
		public int Process { get; private set; }

		/// <summary>
		/// Takes the named lock in the database for this process. When another holds it, gives
		/// false and a mutex that only names the holder.
		/// </summary>
		public static bool TryAcquire(string serverName, string databaseName, Server.Authentication authenticationMode, string login, string password,
			string name, string description, out Mutex mutex)
		{
			SqlConnection connection = new Server(serverName, authenticationMode, login, password).Connect(databaseName, 15);
			int process = System.Diagnostics.Process.GetCurrentProcess().Id;
			using (var command = new SqlCommand(@"
DELETE m FROM [Common].[Mutex] m WHERE m.[Name] = @name AND NOT EXISTS (SELECT 1 FROM sys.dm_exec_sessions s WHERE s.session_id = m.[Connection]);
IF NOT EXISTS (SELECT 1 FROM [Common].[Mutex] WHERE [Name] = @name)
    INSERT INTO [Common].[Mutex] ([Name], [Connection], [Host], [Process], [Description]) VALUES (@name, @@SPID, HOST_NAME(), @process, @description);
SELECT [Connection], [Host], [Process] FROM [Common].[Mutex] WHERE [Name] = @name;", connection))
			{
				command.Parameters.AddWithValue("@name", name);
				command.Parameters.AddWithValue("@process", process);
				command.Parameters.AddWithValue("@description", description);
				using (SqlDataReader reader = command.ExecuteReader())
				{
					reader.Read();
					bool acquired = reader.GetInt32(0) == GetSpid(connection);
					mutex = new Mutex(acquired ? connection : null, name, reader.GetString(1), reader.GetInt32(2));
					if (!acquired)
						connection.Dispose();
					return acquired;
				}
			}
		}

		private static int GetSpid(SqlConnection connection)
		{
			using (var command = new SqlCommand("SELECT @@SPID;", connection))
			{
				return Convert.ToInt32(command.ExecuteScalar());
			}
		}

		/// <summary>False once the holding connection is gone (closed, or killed by another session).</summary>
		public bool IsHeld()
		{
			if (_connection == null)
				return false;
			try
			{
				using (var command = new SqlCommand("SELECT COUNT(*) FROM [Common].[Mutex] WHERE [Name] = @name AND [Connection] = @@SPID;", _connection))
				{
					command.Parameters.AddWithValue("@name", _name);
					return Convert.ToInt32(command.ExecuteScalar()) == 1;
				}
			}
			catch (SqlException)
			{
				return false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public void Dispose()
		{
			if (_connection == null)
				return;
			using (var command = new SqlCommand("DELETE FROM [Common].[Mutex] WHERE [Name] = @name AND [Connection] = @@SPID;", _connection))
			{
				command.Parameters.AddWithValue("@name", _name);
				command.ExecuteNonQuery();
			}
			_connection.Dispose();
		}
	}
}
