using System;
using System.Data;
using System.Data.SqlClient;
using Sage.SQL.Exceptions;

namespace Sage.SQL
{
	/// <summary>
	/// A command that runs statements on its connection, with the named parameters set on it.
	/// A statement that SQL Server refuses is thrown as an SQLException.
	/// </summary>
	public class Command : IDisposable
	{
		private readonly SqlCommand _command;

		public Command(SqlCommand command) : this(command, null)
		{
		}

		internal Command(SqlCommand command, Connection connection)
		{
			_command = command;
			Connection = connection;
		}

		internal SqlCommand SqlCommand
		{
			get { return _command; }
		}

		/// <summary>The connection that made this command.</summary>
		public Connection Connection { get; private set; }

		/// <summary>Sets the parameter @name, adding it when the command does not have it yet.</summary>
		public void SetParameter(string name, object value)
		{
			string parameterName = name.StartsWith("@") ? name : "@" + name;
			object parameterValue = value ?? DBNull.Value;
			if (_command.Parameters.Contains(parameterName))
				_command.Parameters[parameterName].Value = parameterValue;
			else
				_command.Parameters.AddWithValue(parameterName, parameterValue);
		}

		/// <summary>Runs the statement and returns a reader over its first result.</summary>
		public Reader ExecuteQuery(string sql)
		{
			return Run(sql, CommandType.Text, () => new Reader(_command.ExecuteReader()));
		}

		/// <summary>Runs the statement and returns the number of rows it affected.</summary>
		public int ExecuteNonQuery(string sql)
		{
			return Run(sql, CommandType.Text, () => _command.ExecuteNonQuery());
		}

		/// <summary>Runs the statement and returns the first column of its first row.</summary>
		public object ExecuteScalar(string sql)
		{
			return Run(sql, CommandType.Text, () => _command.ExecuteScalar());
		}

		/// <summary>Runs a stored procedure with the parameters set and returns a reader over its rows.</summary>
		public Reader ExecuteStoredProcedure(string procedureName)
		{
			return Run(procedureName, CommandType.StoredProcedure, () => new Reader(_command.ExecuteReader()));
		}

		/// <summary>Runs a stored procedure that returns no rows and gives the rows it affected.</summary>
		public int ExecuteStoredProcedure_NoResultSet(string procedureName)
		{
			return Run(procedureName, CommandType.StoredProcedure, () => _command.ExecuteNonQuery());
		}

		private T Run<T>(string text, CommandType type, Func<T> execute)
		{
			_command.CommandText = text;
			_command.CommandType = type;
			try
			{
				return execute();
			}
			catch (SqlException x)
			{
				throw new SQLException(x);
			}
		}

		public void Dispose()
		{
			_command.Dispose();
		}
	}
}
