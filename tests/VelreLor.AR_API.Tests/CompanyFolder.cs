using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security;
using Sage.Configuration;
using Sage.Data.ELNETIA;

namespace VelreLor.Tests
{
	/// <summary>
	/// A company data folder made for a test, in an installation folder of its own (SAGE_DATA_FOLDER): the
	/// company information, its data files (listed by the file scan), field sections and what the SQL adds;
	/// security off and no application installed until the test says so.
	/// </summary>
	internal static class CompanyFolder
	{
		public static string Create(string[] dataFiles, params string[] sql)
		{
			string root = Path.Combine(Path.GetTempPath(), "velrelor-" + Guid.NewGuid().ToString("N"));
			string folder = Path.Combine(root, "Company");
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			Security(false);
			Execute(folder,
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, DATAFID TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Test Company', 'T1')",
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE ZZ_FILE_SCAN_CORRUPT_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, FILECOD INTEGER, ASKNAME INTEGER, DATAPTH TEXT)",
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"CREATE TABLE CTL_TS_CUSTOM_LIST (LSTNUM INTEGER, LSTSEQ INTEGER, LSTITEM TEXT, LSTDFLT INTEGER)");
			foreach (string file in dataFiles)
			{
				Execute(folder, string.Format("INSERT INTO ZZ_FILE_SCAN_DATA VALUES ('{0}', '{1}')",
					Path.GetFileNameWithoutExtension(file).ToUpperInvariant(), Path.GetExtension(file).TrimStart('.').ToUpperInvariant()));
			}
			Execute(folder, sql);
			return folder;
		}

		public static void Security(bool enabled)
		{
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", enabled ? "true" : "false");
			Sage.Business.Security.SecurityServices.ForceCacheRefresh();
		}

		/// <summary>Security on, with the users ann and bob (password "pw"), of whom ann alone holds the activity.</summary>
		public static void Users(string folder, string annActivity)
		{
			string hash = Sage.Security.Cryptography.Hasher.ComputeHash(Sage.Security.Cryptography.Hasher.HashFunction.SHA1, "pw");
			Execute(folder,
				"CREATE TABLE SEC_USERS (USER_ID TEXT PRIMARY KEY COLLATE NOCASE, PASSWORD_HASH TEXT, DISABLED INTEGER NOT NULL DEFAULT 0, PASSWORD_EXPIRES TEXT)",
				"CREATE TABLE SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
				"CREATE TABLE SEC_ACTIVITIES (ACTIVITY_ID TEXT PRIMARY KEY, ACTIVITY_NAME TEXT COLLATE NOCASE, DESCRIPTION TEXT, DISPLAY_NAME TEXT)",
				"CREATE TABLE SEC_ROLE_ACTIVITIES (ROLE_ID TEXT, ACTIVITY_ID TEXT)",
				"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH) VALUES ('ann', '" + hash + "'), ('bob', '" + hash + "')",
				"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R1')",
				"INSERT INTO SEC_ACTIVITIES (ACTIVITY_ID, ACTIVITY_NAME) VALUES ('A1', '" + annActivity + "')",
				"INSERT INTO SEC_ROLE_ACTIVITIES VALUES ('R1', 'A1')");
			File.WriteAllText(Path.Combine(folder, "TS.CTL"), "<ControlFile CompanyName=\"Test Company\"/>");
			Security(true);
		}

		public static void Install(params string[] applications)
		{
			foreach (string application in applications)
			{
				DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").SetValue("Applications", application, application);
			}
		}

		/// <summary>
		/// An API object made behind its licence check: not constructed, with the fields its constructor sets after
		/// Validate given as name, value pairs.
		/// </summary>
		public static T BehindLicence<T>(params object[] fields)
		{
			T api = (T)FormatterServices.GetUninitializedObject(typeof(T));
			for (int i = 0; i < fields.Length; i += 2)
			{
				typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(api, fields[i + 1]);
			}
			return api;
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

		public static void Execute(string folder, params string[] sql)
		{
			foreach (string text in sql)
			{
				Query(folder, text);
			}
		}

		public static DataTable Query(string folder, string sql)
		{
			using (tsDbConnection connection = new tsDbConnection("dbq=" + folder))
			{
				connection.Open();
				tsDbCommand command = (tsDbCommand)connection.CreateCommand();
				command.CommandText = sql;
				int recordsAffected;
				DataSet result = (DataSet)command.Execute(out recordsAffected);
				return result.Tables.Count > 0 ? result.Tables[0] : null;
			}
		}
	}
}
