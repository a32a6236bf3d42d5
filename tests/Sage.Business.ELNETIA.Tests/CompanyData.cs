using System;
using System.IO;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	/// <summary>A company data folder made for a test, filled by SQL through the data layer.</summary>
	internal static class CompanyData
	{
		private static ELNETIASession _session;

		/// <summary>
		/// The session of the test process (the working set keeps the first one it is given), on a
		/// company with named and scanned data files.
		/// </summary>
		public static ELNETIASession Session()
		{
			if (_session == null)
			{
				_session = new ELNETIASession(Create(
					"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, DATAPTH TEXT, ASKNAME INTEGER)",
					"INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('PRS', '', 1)",
					"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
					"INSERT INTO ZZ_FILE_SCAN_DATA VALUES ('MASTER', 'GLM')").Database, "ann", "pw");
				ConnectionProvider.EstablishCompanyConnections(_session);
				new Sage.AOF.WorkingSet().AddValue(Sage.AOF.Constants.Session, _session, Sage.AOF.WorkingSetScope.Management);
			}
			return _session;
		}

		public static AccountingConnectionInfo Create(params string[] sql)
		{
			string folder = Path.Combine(Path.GetTempPath(), "elnetia-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			AccountingConnectionInfo info = new AccountingConnectionInfo(folder, "ann", "pw");
			foreach (string text in sql)
			{
				Query(info, text);
			}
			return info;
		}

		public static System.Data.DataTable Query(AccountingConnectionInfo info, string sql)
		{
			using (tsDbConnection connection = new tsDbConnection(info.ConnectionString))
			{
				connection.Open();
				tsDbCommand command = (tsDbCommand)connection.CreateCommand();
				command.CommandText = sql;
				int recordsAffected;
				System.Data.DataSet result = (System.Data.DataSet)command.Execute(out recordsAffected);
				return result.Tables.Count > 0 ? result.Tables[0] : null;
			}
		}
	}
}
