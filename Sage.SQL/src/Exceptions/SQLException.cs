using System;
using System.Data.SqlClient;

namespace Sage.SQL.Exceptions
{
	/// <summary>
	/// A statement that SQL Server refused; the server's error is the inner exception.
	/// </summary>
	public class SQLException : Exception
	{
		public SQLException(SqlException inner) : base(inner.Message, inner)
		{
		}
	}
}
