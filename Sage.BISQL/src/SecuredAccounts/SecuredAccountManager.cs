using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Sage.Configuration;
using Sage.SQL;

namespace Sage.BISQL.SecuredAccounts
{
	/// <summary>
	/// The dedicated SQL logins that the product's services use. Each login's password is kept in
	/// the shared configuration folder, one "login=password" line each, and is made on first use.
	/// </summary>
	public static class SecuredAccountManager
	{
		public const string RemotePrintLogin = "Sage300ELNETIA_RemotePrint";

		public const string ReplicatorLogin = "Sage300ELNETIA_Replicator";

		/// <summary>Every dedicated login that a reset puts back to its stored password.</summary>
		public static readonly string[] Logins = { RemotePrintLogin, ReplicatorLogin };

		public static string AccountsFileName
		{
			get { return Paths.ConfigSubFolder("SecuredAccounts.config"); }
		}

		/// <summary>
		/// Makes sure the remote-print login exists on the instance with its stored password, working
		/// as the current Windows account, and returns the instance reached with that login.
		/// </summary>
		public static Server GetServerForRemotePrint(string instanceName)
		{
			SetLogin(new Server(instanceName), RemotePrintLogin, true);
			return new Server(instanceName, RemotePrintLogin, GetPassword(RemotePrintLogin));
		}

		/// <summary>
		/// Makes sure the replicator's login exists on the instance with its stored password and
		/// returns the instance reached with that login.
		/// </summary>
		public static Server GetServerForReplicator(string instanceName)
		{
			SetLogin(new Server(instanceName), ReplicatorLogin, true);
			return new Server(instanceName, ReplicatorLogin, GetPassword(ReplicatorLogin));
		}

		/// <summary>
		/// Sets a dedicated login's password to its stored one on the server, creating the login
		/// when it is missing and createMissing is set.
		/// </summary>
		internal static void SetLogin(Server admin, string login, bool createMissing)
		{
			admin.ExecuteScalar("master",
				"DECLARE @sql nvarchar(max); " +
				"IF EXISTS (SELECT 1 FROM sys.server_principals WHERE name = @login) " +
				"SET @sql = N'ALTER LOGIN ' + QUOTENAME(@login) + N' WITH PASSWORD = ' + QUOTENAME(@password, '''') + N', CHECK_POLICY = OFF'; " +
				"ELSE IF @create = 1 " +
				"SET @sql = N'CREATE LOGIN ' + QUOTENAME(@login) + N' WITH PASSWORD = ' + QUOTENAME(@password, '''') + N', CHECK_POLICY = OFF'; " +
				"IF @sql IS NOT NULL EXEC (@sql);",
				new SqlParameter("@login", login),
				new SqlParameter("@password", GetPassword(login)),
				new SqlParameter("@create", createMissing));
		}

		/// <summary>The stored password of a dedicated login; a new random one is stored when there is none.</summary>
		internal static string GetPassword(string login)
		{
			string file = AccountsFileName;
			List<string> lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
			string line = lines.FirstOrDefault(l => l.StartsWith(login + "=", StringComparison.OrdinalIgnoreCase));
			if (line != null)
			{
				return line.Substring(login.Length + 1);
			}

			byte[] bytes = new byte[24];
			using (RandomNumberGenerator random = RandomNumberGenerator.Create())
			{
				random.GetBytes(bytes);
			}
			string password = Convert.ToBase64String(bytes);
			lines.Add(login + "=" + password);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, lines);
			return password;
		}
	}
}
