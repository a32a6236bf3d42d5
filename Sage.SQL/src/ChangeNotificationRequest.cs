using System;
using System.Data.SqlClient;
using System.Threading;

namespace Sage.SQL
{
	/// <summary>
	/// Waits for SQL Server to notify that rows of a table changed (a query notification through
	/// Service Broker). The name only tells requests apart in
	/// the caller's log. Each ReceiveNotifications call waits for the next change, or for the
	/// timeout when one is given.
	/// </summary>
	public class ChangeNotificationRequest : IDisposable
	{
		private readonly Database _database;
		private readonly string _query;
		private readonly TimeSpan? _timeout;
		private readonly AutoResetEvent _changed = new AutoResetEvent(false);

		public ChangeNotificationRequest(Database database, string name, string schema, string table, TimeSpan? timeout)
		{
			_database = database;
			_query = "SELECT [_Id] FROM [" + schema.EscapeBrackets() + "].[" + table.EscapeBrackets() + "]";
			_timeout = timeout;
			SqlDependency.Start(database.Server.GetConnectionString(database.Name, 15));
		}

		public void ReceiveNotifications()
		{
			using (SqlConnection connection = _database.Server.Connect(_database.Name, 15))
			using (SqlCommand command = new SqlCommand(_query, connection))
			{
				var dependency = new SqlDependency(command);
				dependency.OnChange += (sender, e) => _changed.Set();
				command.ExecuteReader().Dispose();
			}
			if (_timeout.HasValue)
				_changed.WaitOne(_timeout.Value);
			else
				_changed.WaitOne();
		}

		public void Dispose()
		{
			SqlDependency.Stop(_database.Server.GetConnectionString(_database.Name, 15));
			_changed.Dispose();
		}
	}
}
