using System;
using System.Data.SqlClient;
using System.Threading;

namespace Sage.SQL
{
	/// <summary>
	/// An open connection to a database.
	/// </summary>
	public class Connection : IDisposable
	{
		private const int DeadlockErrorNumber = 1205;
		private readonly SqlConnection _connection;

		public Connection(SqlConnection connection) : this(connection, null)
		{
		}

		internal Connection(SqlConnection connection, Database database)
		{
			_connection = connection;
			Database = database;
		}

		/// <summary>The database this connection was opened to.</summary>
		public Database Database { get; private set; }

		/// <summary>A command on this connection; a timeout of 0 waits without limit.</summary>
		public Command CreateCommand(int timeoutSeconds)
		{
			SqlCommand command = _connection.CreateCommand();
			command.CommandTimeout = timeoutSeconds;
			return new Command(command, this);
		}

		/// <summary>A command on this connection that waits without limit.</summary>
		public Command CreateCommand()
		{
			return CreateCommand(0);
		}

		internal Command CreateCommand(SqlTransaction transaction)
		{
			Command command = CreateCommand();
			command.SqlCommand.Transaction = transaction;
			return command;
		}

		public Transaction BeginTransaction()
		{
			return new Transaction(this, _connection.BeginTransaction());
		}

		/// <summary>A transaction that commits each statement as it runs, for reading without locks held.</summary>
		public Transaction BeginNoopTransaction()
		{
			return new Transaction(this, null);
		}

		/// <summary>
		/// Runs the work in a transaction; when SQL Server chose it as a deadlock victim, waits and
		/// runs it again, at most the given number of times.
		/// </summary>
		public void WithDeadLockRetryTransaction(Action<Transaction> work, int retries, int delayMilliseconds)
		{
			for (int attempt = 1; ; attempt++)
			{
				try
				{
					using (Transaction transaction = BeginTransaction())
					{
						work(transaction);
					}
					return;
				}
				catch (Exception x) when (attempt < retries && IsDeadlock(x))
				{
					Thread.Sleep(delayMilliseconds);
				}
			}
		}

		private static bool IsDeadlock(Exception x)
		{
			for (Exception e = x; e != null; e = e.InnerException)
			{
				if (e is SqlException sql && sql.Number == DeadlockErrorNumber)
					return true;
			}
			return false;
		}

		/// <summary>True when the schema holds an object of that name (and type: U table, V view, P procedure).</summary>
		public bool ObjectExists(string schema, string name, string type = null)
		{
			using (Command command = CreateCommand())
			{
				command.SetParameter("name", "[" + schema.Replace("]", "]]") + "].[" + name.Replace("]", "]]") + "]");
				command.SetParameter("type", type);
				return command.ExecuteScalar("SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(@name) AND (@type IS NULL OR type = @type);") is int count && count > 0;
			}
		}

		public bool ViewExists(string schema, string name)
		{
			return ObjectExists(schema, name, "V");
		}

		public void DropView(string schema, string name)
		{
			using (Command command = CreateCommand())
			{
				command.ExecuteNonQuery("DROP VIEW [" + schema.Replace("]", "]]") + "].[" + name.Replace("]", "]]") + "];");
			}
		}

		public void DropTable(string schema, string name)
		{
			using (Command command = CreateCommand())
			{
				command.ExecuteNonQuery("DROP TABLE [" + schema.Replace("]", "]]") + "].[" + name.Replace("]", "]]") + "];");
			}
		}

		public BulkCopier CreateBulkCopier(SqlBulkCopyOptions options)
		{
			return new BulkCopier(new SqlBulkCopy(_connection, options, null));
		}

		public void Dispose()
		{
			_connection.Dispose();
		}
	}
}
