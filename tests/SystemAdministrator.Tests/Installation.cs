using System;
using System.IO;
using Microsoft.Win32;
using Pervasive.Data.SqlClient;

namespace SystemAdministrator.Tests
{
	/// <summary>
	/// An installation made for a test: the application data folder (SAGE_DATA_FOLDER), the shared
	/// folder that the installer records in the registry, and company data folders on the list.
	/// </summary>
	internal sealed class Installation : IDisposable
	{
		private const string General = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Solvinor\General";

		public Installation()
		{
			Root = Path.Combine(Path.GetTempPath(), "SAD" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(Path.Combine(Data, "Accounting", "Misc"));
			Directory.CreateDirectory(Shared);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Data);
			Registry.SetValue(General, "Shared Directory", Shared);
			Registry.SetValue(General, "Application Data Directory", Path.Combine(Data, "Accounting"));
			// schtasks.exe (the scheduler's stand-in) is built into the product folder.
			string bin = Path.GetFullPath(Path.Combine(NUnit.Framework.TestContext.CurrentContext.TestDirectory, "..", "..", "..", "..", "bin"));
			Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
		}

		public string Root { get; }

		public string Data => Path.Combine(Root, "Data");

		public string Shared => Path.Combine(Root, "Shared");

		/// <summary>Makes a company data folder (control file and company information) and lists it.</summary>
		public string AddCompany(string company)
		{
			string folder = Path.Combine(Root, "Companies", company);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "TS.CTL"), "<ControlFile CompanyName=\"" + company + "\" />");
			using (var connection = new PsqlConnection("Data Source=" + folder))
			{
				connection.Open();
				using (var command = connection.CreateCommand())
				{
					command.CommandText = "CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)";
					command.ExecuteNonQuery();
				}
			}
			File.AppendAllText(Path.Combine(Data, "Accounting", "Misc", "tswk.dir"), folder + Environment.NewLine);
			return folder;
		}

		public void Dispose()
		{
			Directory.Delete(Root, true);
		}
	}
}
