using System;
using System.Data.SqlClient;

namespace Sage.SQL.Exceptions
{
	/// <summary>
	/// SQL Server refused the login (error 18456): a wrong name or password, or a login not allowed in.
	/// </summary>
	public class LoginFailureException : Exception
	{
		public const int LoginFailedErrorNumber = 18456;

		public LoginFailureException(SqlException inner) : base(inner.Message, inner)
		{
		}
	}
}
