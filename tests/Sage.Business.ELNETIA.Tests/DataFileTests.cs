/*
 * Tests the data-file opener against a throwaway company built by Company(). As the assertions
 * expect, names listed in ZZ_FILE_SCAN_DATA are the files the opener finds, names also in
 * ZZ_FILE_SCAN_CORRUPT_DATA report Corrupt, and CTL_TS_FILE_LOCATIONS ties an abbreviation to a
 * file code. The first test opens, reopens and creates files and checks the status, file number,
 * full name and created flag. The second checks the statuses for missing, corrupt and wrong-type
 * files and for a file list with an absent member. Each test builds its own company, so the tests
 * share no state.
 */
using NUnit.Framework;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	[TestFixture]
	public class DataFileTests
	{
		/// <summary>
		/// The locations row ties abbreviation JCT to file code 420, so the created NEW.JCT passes
		/// ValidateFileType with 420 here and fails it with 410 in the second test.
		/// </summary>
		private static AccountingConnectionInfo Company()
		{
			return CompanyData.Create(
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE ZZ_FILE_SCAN_CORRUPT_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, FILECOD INTEGER, ASKNAME INTEGER, DATAPTH TEXT)",
				"INSERT INTO ZZ_FILE_SCAN_DATA VALUES ('MASTER', 'JCM')",
				"INSERT INTO ZZ_FILE_SCAN_DATA VALUES ('MASTER', 'APM')",
				"INSERT INTO ZZ_FILE_SCAN_CORRUPT_DATA VALUES ('MASTER', 'APM')",
				"INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('JCT', 420, 1, '')");
		}

		[Test]
		public void OpensTheCompanysDataFiles()
		{
			AccountingConnectionInfo company = Company();
			// The folder is passed here with a trailing backslash and elsewhere without one, yet
			// GetFullFileName is still expected to equal Path.Combine of the bare folder and the
			// name.
			PervasiveFileOpener opener = new PervasiveFileOpener(company.Database + "\\", "ann", "pw", true);

			Assert.AreEqual(PervasiveFileOpenerStatus.PervasiveFileOpenerOK, opener.OpenDataFile("master.JCM", true));
			short number = opener.GetFileNumber;
			// Names match without regard to case: "MASTER.JCM" after "master.JCM" gives
			// AlreadyOpen and keeps the same file number, and the full name comes back upper-case.
			Assert.AreEqual(PervasiveFileOpenerStatus.AlreadyOpen, opener.OpenDataFile("MASTER.JCM", true));
			Assert.AreEqual(number, opener.GetFileNumber);
			Assert.AreEqual(System.IO.Path.Combine(company.Database, "MASTER.JCM"), opener.GetFullFileName);

			opener.OpenOrCreateDataFile("NEW.JCT", false, 420);
			Assert.AreEqual(PervasiveFileOpenerStatus.Success, opener.ValidateFileType("NEW.JCT", 420));
			Assert.IsTrue(opener.GetFileCreated);
			Assert.IsTrue(opener.IsNamedDataFile("JCT"));
			// A second opener, built with false as the last argument, opens the file the first
			// opener created; the expected status is OK, not the PervasiveFileOpenerOK seen above
			// with true.
			Assert.AreEqual(PervasiveFileOpenerStatus.OK, new PervasiveFileOpener(company.Database, "ann", "pw", false).OpenDataFile("new.jct", true));
		}

		[Test]
		public void MissingCorruptOrWrongFilesAreNotOpened()
		{
			PervasiveFileOpener opener = new PervasiveFileOpener(Company().Database, "ann", "pw", true);

			// The second argument decides how absence is reported: true gives FileNotFound, false
			// gives NotFoundNotNeeded, and GetError names the file either way.
			Assert.AreEqual(PervasiveFileOpenerStatus.FileNotFound, opener.OpenDataFile("ACTIVE.CNC", true));
			Assert.AreEqual(PervasiveFileOpenerStatus.NotFoundNotNeeded, opener.OpenDataFile("ACTIVE.CNC", false));
			StringAssert.Contains("ACTIVE.CNC", opener.GetError);
			// MASTER.APM sits in both scan tables, and the lower-case name still finds it, as
			// corrupt.
			Assert.AreEqual(PervasiveFileOpenerStatus.Corrupt, opener.OpenDataFile("master.apm", false));
			opener.OpenOrCreateDataFile("NEW.JCT", false, 410);
			Assert.AreEqual(PervasiveFileOpenerStatus.WrongFileType, opener.ValidateFileType("NEW.JCT", 410));

			// The list holds one openable file and MASTER.ARM, which neither scan table lists, so
			// the accessibility check returns false and leaves NotFoundNeeded as the status.
			opener.AddDataFileToFileList("MASTER.JCM");
			opener.AddDataFileToFileList("MASTER.ARM");
			Assert.IsFalse(opener.EnsureFileListAccessibility());
			Assert.AreEqual(PervasiveFileOpenerStatus.NotFoundNeeded, opener.GetStatus);
		}
	}
}
