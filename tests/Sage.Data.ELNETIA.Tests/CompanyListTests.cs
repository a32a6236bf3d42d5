/*
 * Checks that the company list is read from Accounting/Misc/tswk.dir under SAGE_DATA_FOLDER, with
 * the company name of each data folder taken from the TS.CTL file inside it.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Sage.Data.ELNETIA.Tests
{
	[TestFixture]
	public class CompanyListTests
	{
		private static string DataFolder(string root, string name, string company)
		{
			string folder = Path.Combine(root, name);
			Directory.CreateDirectory(folder);
			// The control file only needs the CompanyName attribute, which decides the company a
			// folder belongs to.
			File.WriteAllText(Path.Combine(folder, "TS.CTL"), "<ControlFile CompanyName=\"" + company + "\" />");
			return folder;
		}

		[Test]
		public void CompaniesGroupTheDataFoldersOfTheDirFile()
		{
			string root = Path.Combine(Path.GetTempPath(), "companies-" + Guid.NewGuid().ToString("N"));
			string misc = Path.Combine(root, "Accounting", "Misc");
			Directory.CreateDirectory(misc);
			string acme = DataFolder(root, "Acme", "Acme Builders");
			string acme2 = DataFolder(root, "Acme2019", "Acme Builders");
			string bolt = DataFolder(root, "Bolt", "Bolt Inc");
			// The list includes a folder that does not exist and names acme twice. The missing
			// folder is dropped and the duplicate is not repeated. Companies keep the order in
			// which they first appear, and Acme keeps its folders in list order. That leaves three
			// install paths: acme, bolt and acme2.
			File.WriteAllLines(Path.Combine(misc, "tswk.dir"), new[] { acme, Path.Combine(root, "gone"), bolt, acme2, acme });
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);

			CompanyList list = CompanyList.GetList();

			Assert.AreEqual(new[] { "Acme Builders", "Bolt Inc" }, list.Companies.ConvertAll(c => c.CompanyName).ToArray());
			Assert.AreEqual(new[] { acme, acme2 }, list.Companies[0].DataFolders.ConvertAll(f => f.DataFolderPath).ToArray());
			Assert.AreEqual(3, CompanyList.GetInstallPathList().Count);
		}
	}
}
