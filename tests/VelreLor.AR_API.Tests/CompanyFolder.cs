using System;
using System.Data;
using System.IO;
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

		public static void Install(params string[] applications)
		{
			foreach (string application in applications)
			{
				DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").SetValue("Applications", application, application);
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
