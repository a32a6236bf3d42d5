using System;
using System.IO;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	/// <summary>A company data folder made for a test, filled by SQL through the data layer.</summary>
	internal static class CompanyData
	{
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
