/*
 * Tests the report classifier and the report utility. WriteReport makes a text file with a header
 * line and one "Table=alias=name" line per table. The classifier is loaded from such files and
 * asked which filters the report supports and what filter text to use. The last test sets the data
 * folder, writes a binary report menu with WriteMenu and reads back report titles, types and a
 * parsed report identifier.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using NUnit.Framework;
using Sage.Configuration;

namespace Sage.MINOVIO.ReportAccessor.Tests
{
	[TestFixture]
	public class ReportAccessorTests
	{
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			_folder = Path.Combine(Path.GetTempPath(), "reportaccessor-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
		}

		/// <summary>
		/// Each call makes a new file name, so one test can load several reports from the same
		/// folder.
		/// </summary>
		private string WriteReport(params string[] tables)
		{
			string report = Path.Combine(_folder, Guid.NewGuid().ToString("N") + ".rpt");
			File.WriteAllLines(report, new[] { "Crystal Reports 14.0", "ReportTitle=Sample" }.Concat(tables.Select(t => "Table=" + t)));
			return report;
		}

		[Test]
		public void AReportWithAJobCostJobTableTakesAJobFilterOnItsAlias()
		{
			using (ReportClassifierForCrystal classifier = new ReportClassifierForCrystal())
			{
				Assert.That(classifier.LoadReport(WriteReport("gl=GLM_MASTER__ACCOUNT", "jobs=JCM_MASTER__JOB")), Is.True);
				Assert.That(classifier.SupportsJobFilter(), Is.True);
				Assert.That(classifier.SupportsVendorFilter(), Is.False);
				// The filter uses the table's alias, jobs, and doubles a quote inside the job id:
				// 10"A becomes "10""A".
				Assert.That(classifier.GetJobFilterText("10\"A"), Is.EqualTo("{jobs.JOB} = \"10\"\"A\""));
			}
		}

		[Test]
		public void AReportWithoutJobOrVendorTablesTakesNeitherFilterAndAFileThatIsNoReportLoadsNothing()
		{
			using (ReportClassifierForCrystal classifier = new ReportClassifierForCrystal())
			{
				Assert.That(classifier.LoadReport(WriteReport("gl=GLM_MASTER__ACCOUNT")), Is.True);
				Assert.That(classifier.SupportsJobFilter() || classifier.SupportsVendorFilter(), Is.False);
				// With no job table, the filter text is empty.
				Assert.That(classifier.GetJobFilterText("100"), Is.Empty);

				string notAReport = Path.Combine(_folder, "notes.txt");
				File.WriteAllText(notAReport, "just text");
				// A file that is not a report fails to load, and the classifier then supports no
				// filter.
				Assert.That(classifier.LoadReport(notAReport), Is.False);
				Assert.That(classifier.SupportsJobFilter(), Is.False);
			}
		}

		[Test]
		public void AnApplicationsReportInfosComeFromItsReportMenu()
		{
			// Points the data folder at the test folder, so the menu written below lies under the
			// accounting application data folder.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _folder);
			string menus = Path.Combine(Paths.Accounting.ApplicationDataFolder, "Accounting", "Report");
			Directory.CreateDirectory(menus);
			// The file name is the application abbreviation followed by user.mnu. Each entry is a
			// title and a numeric report type.
			WriteMenu(Path.Combine(menus, "APuser.mnu"), new[] { "Aging", "2" }, new[] { "Checks", "0" });

			// Type 2 is described as "Crystal" and type 0 as "Solvinor", and entries come back in
			// file order.
			Assert.That(ReportUtility.GetReportBasicInfosForApp("AP").Select(r => r.Title + ":" + r.TypeDesc), Is.EqualTo(new[] { "Aging:Crystal", "Checks:Solvinor" }));
			// The name lookup ignores case: "checks" finds the entry "Checks".
			Assert.That(ReportUtility.GetReportType("AP", "checks"), Is.EqualTo(ReportTypeEnum.Solvinor));
			string app, name;
			// The identifier is an XML element whose two attributes give the application and the
			// report name.
			ReportUtility.ParseReportIdentifier("<Report ApplicationAbbr=\"AP\" ReportName=\"Aging\" />", out app, out name);
			Assert.That(app + "/" + name, Is.EqualTo("AP/Aging"));
		}

		/// <summary>A report menu file: a 140-byte header, then a 356-byte entry a report (title, report type).</summary>
		private static void WriteMenu(string path, params string[][] reports)
		{
			// Two reports give 140 + 2 × 356 = 852 bytes; bytes not written stay zero.
			byte[] data = new byte[140 + 356 * reports.Length];
			// The entry count is a 16-bit value at offset 108 of the header.
			BitConverter.GetBytes((short)reports.Length).CopyTo(data, 108);
			for (int i = 0; i < reports.Length; i++)
			{
				Encoding.ASCII.GetBytes(reports[i][0]).CopyTo(data, 140 + 356 * i);
				// Each entry's type is a 16-bit value 90 bytes into the entry: the second entry
				// starts at 496, so its type is at 586.
				BitConverter.GetBytes(short.Parse(reports[i][1])).CopyTo(data, 140 + 356 * i + 90);
			}
			File.WriteAllBytes(path, data);
		}
	}
}
