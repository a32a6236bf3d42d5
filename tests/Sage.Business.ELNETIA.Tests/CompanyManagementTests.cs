/*
 * Tests CompanyManagementService, which lists companies and their data folders and keeps folder
 * descriptions, plus ConfigurationCheckUtilities for named files. SetUp points SAGE_DATA_FOLDER at
 * a fresh installation root with an Accounting/Misc folder, and TearDown puts the previous value
 * back, so each test works on its own installation folder. Folder makes a company data folder with
 * one CTL_TS_COMPANY_INFORMATION row and a TS.CTL naming the company.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	[TestFixture]
	public class CompanyManagementTests
	{
		/// <summary>
		/// Holds the value from before SetUp so TearDown can restore it; it is null if the variable
		/// was unset.
		/// </summary>
		private string _dataFolder;

		[SetUp]
		public void PointAtTestInstallation()
		{
			_dataFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
			string root = Path.Combine(Path.GetTempPath(), "installation-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(root, "Accounting", "Misc"));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
		}

		[TearDown]
		public void Restore()
		{
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _dataFolder);
		}

		private static string Folder(string company, string description)
		{
			// The company name and description go into the INSERT text as given.
			AccountingConnectionInfo info = CompanyData.Create(
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('" + company + "', '', '', '', '', '', '', 1, 0, '', 0, '', '', '', 'F1', '" + description + "')");
			File.WriteAllText(Path.Combine(info.Database, "TS.CTL"), "<ControlFile CompanyName=\"" + company + "\" />");
			return info.Database;
		}

		[Test]
		public void CompaniesAndFoldersAreListedAddedAndDescribed()
		{
			string acme = Folder("Acme", "");
			string acme2 = Folder("Acme", "Year 2019");
			string bolt = Folder("Bolt", "Main");
			CompanyManagementService service = new CompanyManagementService();

			// Adding Acme with the same path a second time adds no row, leaving two companies and
			// three folders.
			service.AddCompanyAndPath("Acme", acme, "Current", 1);
			service.AddCompanyAndPath("Bolt", bolt, "Main", 0);
			service.AddCompanyAndPath("Acme", acme2, "Year 2019", 0);
			service.AddCompanyAndPath("Acme", acme, "Current", 1);
			service.UpdateDataFolderDescription("Bolt", bolt, "Bolt books");

			DataTable companies = service.GetAllCompanies();
			Assert.AreEqual(2, companies.Rows.Count);
			// Acme, added first, comes first. Its two folders precede Bolt's, so the third folder
			// row belongs to the second company.
			Assert.AreEqual("Acme", companies.Rows[0][CompanyManagementService.CompanyNameColumn]);
			DataTable folders = service.GetAllCompaniesAndFolders();
			Assert.AreEqual(3, folders.Rows.Count);
			Assert.AreEqual(companies.Rows[1][CompanyManagementService.CompanyIdColumn], folders.Rows[2][CompanyManagementService.CompanyIdColumn]);
			Assert.AreEqual("Current", folders.Rows[0][CompanyManagementService.DescriptionColumn]);
			Assert.AreEqual(1, (int)folders.Rows[0][CompanyManagementService.DataFolderTypeColumn]);
			// GetValidCompaniesandFolders lists rows in the same order, and it returns the updated
			// description.
			CompanyAndFolderClass bolts = new CompanyAndFolderClass(service.GetValidCompaniesandFolders().Rows[2]);
			Assert.AreEqual("Bolt books", bolts.Description);
			Assert.AreEqual(bolt, bolts.DataFolderPath);
			// A trailing separator still matches the listed folder, but a subfolder of a listed
			// folder does not.
			Assert.IsTrue(service.DataFolderEntryExists(acme2 + Path.DirectorySeparatorChar));
			Assert.IsFalse(service.DataFolderEntryExists(Path.Combine(acme, "other")));
		}

		[Test]
		public void FolderWithoutDescriptionIsDescribedByItsName()
		{
			string acme = Folder("Acme", "");
			// tswk.dir in the Misc folder lists data folder paths one per line. The folder listed
			// there has an empty DFDESC, so its folder name becomes its description.
			File.WriteAllText(Path.Combine(Paths(), "tswk.dir"), acme + Environment.NewLine);
			DataRow folder = new CompanyManagementService().GetAllCompaniesAndFolders().Rows[0];
			Assert.AreEqual(Path.GetFileName(acme), folder[CompanyManagementService.DescriptionColumn]);
		}

		[Test]
		public void DescribingAFolderWithoutCompanyInformationFails()
		{
			string bare = CompanyData.Create("CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)").Database;
			// The company information table exists but holds no row, so there is nothing to update
			// and DataException is raised.
			Assert.Throws<DataException>(() => new CompanyManagementService().UpdateDataFolderDescription("Acme", bare, "x"));
		}

		[Test]
		public void NamedFilesAreCheckedAndDisabledInTheCurrentCompany()
		{
			// The shared session's company lists PRS with ASKNAME 1 and only MASTER with GLM in
			// ZZ_FILE_SCAN_DATA; only that name and extension pair is reported present.
			AccountingConnectionInfo company = CompanyData.Session().CompanyDataFolderConnection;
			Assert.IsTrue(ConfigurationCheckUtilities.FileExists("MASTER", "GLM"));
			Assert.IsFalse(ConfigurationCheckUtilities.FileExists("MASTER", "PRM"));
			Assert.IsTrue(ConfigurationCheckUtilities.FileIsNamed("PRS"));
			// Disabling PRS changes what FileIsNamed reports afterwards.
			ConfigurationCheckUtilities.EnableNamedFile(company, "PRS", false);
			Assert.IsFalse(ConfigurationCheckUtilities.FileIsNamed("PRS"));
		}

		private static string Paths()
		{
			return Path.Combine(Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER"), "Accounting", "Misc");
		}
	}
}
