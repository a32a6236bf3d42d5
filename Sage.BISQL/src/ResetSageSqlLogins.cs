using System;
using System.Data.SqlClient;
using Sage.BISQL.SecuredAccounts;
using Sage.Diagnostics;
using Sage.SQL;

namespace Sage.BISQL
{
	/// <summary>Puts the product's dedicated SQL logins back to their stored passwords.</summary>
	public static class ResetSageSqlLogins
	{
		/// <summary>
		/// Connects to the server with the given administrator login and resets every dedicated
		/// login. Returns 0 on success, else the SQL error number (or -1), after writing it to the log.
		/// </summary>
		public static int ResetSageSqlLoginsToDefault(string serverName, string login, string password, bool createMissing)
		{
			try
			{
				Server admin = new Server(serverName, login, password);
				foreach (string account in SecuredAccountManager.Logins)
				{
					SecuredAccountManager.SetLogin(admin, account, createMissing);
				}
				return 0;
			}
			catch (SqlException x)
			{
				Log.Exception(x);
				// A failure to reach the server carries no server error number; 0 would read as success.
				return x.Number != 0 ? x.Number : -1;
			}
			catch (Exception x)
			{
				Log.Exception(x);
				return -1;
			}
		}
	}
}
