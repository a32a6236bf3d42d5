using System;
using System.Data;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Shared;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// What Setup Central checks of the installation and the current company: installed
	/// applications (the installed-applications list of the data registry), the company's data
	/// files and its named files, through the shared data commands.
	/// </summary>
	public static class ConfigurationCheckUtilities
	{
		public static bool AppIsInstalled(string appAbbreviation)
		{
			return DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").Contains("Applications", appAbbreviation);
		}

		/// <summary>Whether the company has the data file, not corrupt.</summary>
		public static bool FileExists(string fileName, string extension)
		{
			return Count(Connection, "FileExistsNonCorruptOnly", "@filename", fileName, "@extension", extension) > 0;
		}

		/// <summary>Whether the user is asked for the name of the data file with that abbreviation.</summary>
		public static bool FileIsNamed(string fileAbbreviation)
		{
			return Count(Connection, "FileIsNamed", "@fileAbbreviation", fileAbbreviation) > 0;
		}

		public static void EnableNamedFile(AccountingConnectionInfo connection, string fileAbbreviation, bool enable)
		{
			CompanyDataCommand.Execute(connection, new CommandProvider().Command("EnableNamedFile"), "@fileAbbreviation", fileAbbreviation, "@enable", enable);
		}

		private static AccountingConnectionInfo Connection
		{
			get { return ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection; }
		}

		private static int Count(AccountingConnectionInfo connection, string command, params object[] namesAndValues)
		{
			DataTable table = CompanyDataCommand.Execute(connection, new CommandProvider().Command(command), namesAndValues);
			return table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0][0]);
		}
	}
}
