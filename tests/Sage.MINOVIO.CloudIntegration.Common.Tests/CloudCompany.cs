/*
 * Test helpers that set up a throwaway installation and its companies. NewInstallation makes a
 * unique root containing an Accounting\Misc folder and points the data folder variable at it.
 * Create adds a company folder with a control file, a company information table and a users table
 * with one user, runs any extra SQL, and registers the folder in tswk.dir under Misc. Query opens
 * a new connection for each statement.
 */
using System;
using System.Data;
using System.IO;
using System.Security;
using Sage.Data.ELNETIA;
using Sage.Security.Cryptography;

namespace Sage.MINOVIO.CloudIntegration.Common.Tests
{
	/// <summary>
	/// Company data folders made for a test under an application data folder (SAGE_DATA_FOLDER) of
	/// their own, each with its company information and the user ann (password "pw").
	/// </summary>
	internal static class CloudCompany
	{
		public static string NewInstallation()
		{
			// A new GUID on each call keeps the installations of different tests apart.
			string root = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "Accounting", "Misc"));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			return root;
		}

		public static string Create(string root, string name, params string[] sql)
		{
			string folder = Path.Combine(root, name);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "TS.CTL"), "<ControlFile CompanyName=\"" + name + " Builders\" />");
			Query(folder, "CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, DATAFID TEXT)");
			Query(folder, "INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('" + name + " Builders', '" + name + "')");
			// With NOCASE, user ids compare without regard to case.
			Query(folder, "CREATE TABLE SEC_USERS (USER_ID TEXT PRIMARY KEY COLLATE NOCASE, PASSWORD_HASH TEXT, DISABLED INTEGER NOT NULL DEFAULT 0, PASSWORD_EXPIRES TEXT)");
			// The password is stored as the SHA1 hash that Hasher gives for the plain text pw.
			Query(folder, "INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH) VALUES ('ann', '" + Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw") + "')");
			foreach (string text in sql)
			{
				Query(folder, text);
			}
			// Each company is appended as one line, so several Create calls on one root register
			// several folders.
			File.AppendAllText(Path.Combine(root, "Accounting", "Misc", "tswk.dir"), folder + Environment.NewLine);
			return folder;
		}

		public static DataTable Query(string database, string sql)
		{
			using (tsDbConnection connection = new tsDbConnection(new AccountingConnectionInfo(database, "ann", "pw").ConnectionString))
			{
				connection.Open();
				tsDbCommand command = (tsDbCommand)connection.CreateCommand();
				command.CommandText = sql;
				int recordsAffected;
				DataSet result = (DataSet)command.Execute(out recordsAffected);
				// Returns the first table of the result, or null when the DataSet holds no tables.
				return result.Tables.Count > 0 ? result.Tables[0] : null;
			}
		}

		public static SecureString Password(string text)
		{
			SecureString password = new SecureString();
			foreach (char c in text)
			{
				password.AppendChar(c);
			}
			return password;
		}
	}
}
