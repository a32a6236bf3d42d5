/*
 * Tests CanadianEFT, which writes fixed-width deposit files and keeps a file creation number per
 * destination data centre. The fixture makes a company folder, connects it and registers the
 * session in the management working set, and the written files are read back from that folder.
 * Settings are handed in with SetEFTSettings. The first test writes a file by calling
 * InitForWritingFile, OpenEFTFile, WriteHeader, detail records, WriteFooter and CloseEFTFile in
 * that order. Failures return false and leave text for GetShortErrorMessage.
 */
using System;
using System.IO;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.ELNETIA;
using VelreLor.Accounting.Sales;

namespace Sage.Business.ELNETIA.ElectronicFundsTransfer.Tests
{
	[TestFixture]
	public class CanadianEFTTests
	{
		private string _company;

		/// <summary>
		/// Settings that pass validation; tests override single properties to break them. Returns
		/// and settlement fields stay zero or empty.
		/// </summary>
		private class Settings : ICanadianEFTSettings
		{
			public void Load() { }
			public string CompanyName { get; set; } = "Sample Builders Ltd";
			public string OriginatorsID { get; set; } = "0123456789";
			public int DestinationDataCentre { get; set; } = 86900;
			public int ReturnsInstitutionID { get; set; }
			public int ReturnsBranchRoutingNumber { get; set; }
			public string ReturnsAccountNumber { get; set; } = "";
			public int SettlementInstitutionID { get; set; }
			public int SettlementBranchRoutingNumber { get; set; }
			public int SettlementAccountNumber { get; set; }
			public bool IncludeItemTrace { get; set; } = true;
			public bool IncludeOptionalHardReturn { get; set; } = true;
			public ushort DefaultTransactionType { get; set; } = 450;
		}

		[OneTimeSetUp]
		public void MakeCompany()
		{
			_company = Path.Combine(Path.GetTempPath(), "EFT" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(_company);
			ELNETIASession session = new ELNETIASession(_company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().AddValue(Constants.Session, session, WorkingSetScope.Management);
		}

		[OneTimeTearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_company, true);
		}

		[Test]
		public void TwoCreditsMakeAHeaderOneDetailRecordAndAFooter()
		{
			CanadianEFT eft = new CanadianEFT();
			eft.SetEFTSettings(new Settings());
			// The file creation number is 42. The header carries the third argument, 5 March, as
			// 024065 (year 024, day 065), and the detail carries the second, 6 March, as 024066.
			eft.InitForWritingFile(42, new DateTime(2024, 3, 6), new DateTime(2024, 3, 5));
			Assert.IsTrue(eft.OpenEFTFile("deposit.txt", false));
			Assert.IsTrue(eft.WriteHeader());
			Assert.IsTrue(eft.WriteDetailRecord("V100", "Acme Supply", 1234.50, 1, 2345, "9876543", 0));
			Assert.IsTrue(eft.WriteDetailRecord("V200", "Beta Tools", 10.25, 3, 45678, "111222", 470));
			Assert.IsTrue(eft.WriteFooter());
			eft.CloseEFTFile();

			string[] lines = File.ReadAllLines(Path.Combine(_company, "deposit.txt"));
			Assert.AreEqual(3, lines.Length);
			foreach (string line in lines)
			{
				// Every record is 1464 characters: a 24-character prefix plus six 240-character
				// segments. The detail line fills two segments and leaves the rest blank.
				Assert.AreEqual(1464, line.Length);
			}
			// Each record opens with its type letter and a nine-digit record count (1, 2, 3 across
			// the file), then the ten-character originator ID and the four-digit creation number.
			Assert.AreEqual("A000000001" + "0123456789" + "0042" + "024065" + "86900" + new string(' ', 20) + "CAD", lines[0].Substring(0, 58));

			string detail = lines[1];
			Assert.AreEqual("C000000002" + "0123456789" + "0042", detail.Substring(0, 24));
			string first = detail.Substring(24, 240);
			// Passing transaction type 0 gives the default 450. The amount 1234.50 becomes
			// 0000123450 cents, then comes the date, institution 1 and branch 2345 as 0001 and
			// 02345, and the account left-aligned in 12 characters.
			Assert.AreEqual("450" + "0000123450" + "024066" + "000102345" + "9876543     ", first.Substring(0, 40));
			Assert.AreEqual("8690" + "86900" + "0042" + "5678" + "00001", first.Substring(40, 22));
			StringAssert.Contains("Acme Supply", first);
			string second = detail.Substring(264, 240);
			// An explicit type 470 is used as given, and 10.25 becomes 0000001025.
			Assert.AreEqual("470" + "0000001025", second.Substring(0, 13));
			StringAssert.Contains("Beta Tools", second);
			Assert.AreEqual(new string(' ', 240), detail.Substring(264 + 240, 240));

			// After 22 zeros the footer carries the credit total 123450 + 1025 = 124475 cents and
			// the count 2.
			Assert.AreEqual("Z000000003" + "0123456789" + "0042" + new string('0', 22) + "00000000124475" + "00000002", lines[2].Substring(0, 68));
			Assert.AreEqual(2, eft.GetTotalNumberOfPayments());
			Assert.AreEqual(124475, eft.GetTotalValueOfPayments(), 0.001);
		}

		[Test]
		public void ABadRecordOrBadSettingsAreRejected()
		{
			CanadianEFT eft = new CanadianEFT();
			eft.SetEFTSettings(new Settings());
			eft.InitForWritingFile(1, DateTime.Today, DateTime.Today);
			Assert.IsTrue(eft.OpenEFTFile("bad.txt", false));
			eft.WriteHeader();
			// Institution 0 and an empty recipient ID are each rejected without being counted, so
			// the payment count stays 0.
			Assert.IsFalse(eft.WriteDetailRecord("V100", "Acme Supply", 10, 0, 2345, "9876543", 0));
			Assert.AreEqual("Missing institution ID number", eft.GetShortErrorMessage());
			Assert.IsFalse(eft.WriteDetailRecord("", "Acme Supply", 10, 1, 2345, "9876543", 0));
			Assert.AreEqual("Missing recipient ID", eft.GetShortErrorMessage());
			Assert.AreEqual(0, eft.GetTotalNumberOfPayments());
			// DeleteEFTFile removes the opened file from the company folder.
			eft.DeleteEFTFile();
			Assert.IsFalse(File.Exists(Path.Combine(_company, "bad.txt")));

			string message;
			CanadianEFT badSettings = new CanadianEFT();
			// A five-character originator ID fails company validation.
			badSettings.SetEFTSettings(new Settings { OriginatorsID = "12345" });
			Assert.IsFalse(badSettings.ValidateCompanyEFTSettings(out message));
			Assert.AreEqual("Invalid EFT Originator ID", badSettings.GetShortErrorMessage());
			// With only ReturnsInstitutionID set, the other return fields stay empty or zero, so
			// opening a file fails.
			badSettings.SetEFTSettings(new Settings { ReturnsInstitutionID = 1 });
			Assert.IsFalse(badSettings.OpenEFTFile("returns.txt", false));
			Assert.AreEqual("All returns need value", badSettings.GetShortErrorMessage());
		}

		[Test]
		public void FundsMayBeAvailableFromThirtyDaysBeforeToFourteenDaysAfterCreation()
		{
			CanadianEFT eft = new CanadianEFT();
			DateTime created = new DateTime(2024, 3, 5);
			string message;
			// The window is inclusive: +14 and -30 days pass, while +15 and -31 fail.
			Assert.IsTrue(eft.ValidateDates(created.AddDays(14), created, out message));
			Assert.IsFalse(eft.ValidateDates(created.AddDays(15), created, out message));
			StringAssert.Contains("fourteen days", message);
			Assert.IsTrue(eft.ValidateDates(created.AddDays(-30), created, out message));
			Assert.IsFalse(eft.ValidateDates(created.AddDays(-31), created, out message));
		}

		[Test]
		public void TheLastFileCreationNumberIsPrefilledLockedAndUpdated()
		{
			string message;
			double original, prefill;
			using (CanadianEFT eft = new CanadianEFT())
			using (CanadianEFT other = new CanadianEFT())
			{
				// The destination data centre selects the stored creation number; both instances
				// use 86900, so they share one.
				eft.SetDestinationDataCentre("86900");
				// With nothing stored, the original is 0 and the prefill is the original plus one.
				eft.GetFileCreationNumberOriginalAndPrefill(out original, out prefill);
				Assert.AreEqual(0, original);
				Assert.AreEqual(1, prefill);

				// While eft holds the lock, other can neither take it nor update; after eft
				// unlocks, other can.
				Assert.IsTrue(eft.LockFileCreationNumber(out message));
				Assert.IsTrue(eft.UpdateFileCreationNumber(41, out message));
				other.SetDestinationDataCentre("86900");
				Assert.IsFalse(other.TestLockFileCreationNumber(out message), "locked by the first");
				Assert.IsFalse(other.UpdateFileCreationNumber(50, out message));
				Assert.IsTrue(eft.UnlockFileCreationNumber(out message));
				Assert.IsTrue(other.TestLockFileCreationNumber(out message));

				other.GetFileCreationNumberOriginalAndPrefill(out original, out prefill);
				Assert.AreEqual(41, original);
				Assert.AreEqual(42, prefill);
				Assert.IsTrue(other.ValidateFileCreationNumberIncrementByOne(42, out message));
				Assert.IsFalse(other.ValidateFileCreationNumberIncrementByOne(43, out message));
				// eft still holds the original 0 it read, but the stored value is now 41.
				Assert.IsFalse(eft.ValidateFileCreationNumberOriginalValueSame(0, out message), "changed since read");

				// After 9999 the prefill wraps to 1, and 1 is accepted as the next increment.
				Assert.IsTrue(other.UpdateFileCreationNumber(9999, out message));
				other.GetFileCreationNumberOriginalAndPrefill(out original, out prefill);
				Assert.AreEqual(1, prefill);
				Assert.IsTrue(other.ValidateFileCreationNumberIncrementByOne(1, out message));
			}
		}
	}
}
