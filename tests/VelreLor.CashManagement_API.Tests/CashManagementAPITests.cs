/*
 * Tests CashManagementAPI over a company folder with master.CMM, a register file and CM installed,
 * with the API set to RM as its application of origin. SetUp lists bank accounts once so
 * master.CMM opens and makes its tables. It then inserts two banks: B1 on cash account 1010, and
 * B2 marked not valid for RM. Tests post one-entry deposits and read back the transaction tables,
 * recap journal and messages. They also check which failures become ConstraintException and list
 * the banks RM may use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NUnit.Framework;
using VelreLor.AccountingCore.Entities;
using VelreLor.CashManagement_API.Entities;
using VelreLor.Tests;

namespace VelreLor.CashManagement_API.Tests
{
	[TestFixture]
	public class CashManagementAPITests
	{
		private string _folder;
		private CashManagementAPI _api;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.CMM", "REGISTER.CMT" }, "INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('CMT', 1, 1, '')");
			CompanyFolder.Install("CM");
			CMAppOfOrigin rm = CMClientApplication.RM;
			// Setting the origin to RM is what keeps B2, whose VALID_RM is 0, out of the bank
			// list.
			_api = CompanyFolder.BehindLicence<CashManagementAPI>("m_DataFolder", _folder, "m_UserName", "ann", "m_Password", CompanyFolder.Password("pw"), "m_appOfOrigin", rm);
			_api.GetBankAccountList(); // opens master.CMM, which makes its tables
			CompanyFolder.Execute(_folder,
				"INSERT INTO CMM_MASTER__BANK_ACCOUNT (BANK_ACCOUNT, DESCRIPTION, GL_CASH_ACCOUNT) VALUES ('B1', 'First Bank', '1010')",
				"INSERT INTO CMM_MASTER__BANK_ACCOUNT (BANK_ACCOUNT, DESCRIPTION, GL_CASH_ACCOUNT, VALID_RM) VALUES ('B2', 'Payroll', '1020', 0)");
		}

		[TearDown]
		public void Close()
		{
			_api.Dispose();
		}

		/// <summary>
		/// One entry with one detail on B1; 1010, B1's GL cash account, is accepted as the detail's
		/// cash account, while 2000 is refused.
		/// </summary>
		private static List<CMEntry> Deposit(string cashAccount)
		{
			CMEntry entry = new CMEntry { BankAccountID = "B1", Description = "Rent" };
			entry.CashEntryDetails.Add(new CMEntryDetail { GLCashAccount = cashAccount, Amount = 150.25, PaymentID = 7 });
			return new List<CMEntry> { entry };
		}

		[Test]
		public void AnyLicenceIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new CashManagementAPI(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
		}

		[Test]
		public void OneEntryDepositIsMadeWithItsRecap()
		{
			// The third argument names the transaction file: "Deposits" gives Deposits.CMT, whose
			// tables are prefixed CMT_DEPOSITS__.
			CMResponse response = _api.Process(Deposit("1010"), "B-1", "Deposits");

			Assert.AreEqual(CMProcessStatus.ProcessingSuccussful, response.StatusOfProcessing);
			Assert.AreEqual(150.25, response.AdjustedCashMgmtEntries.Single().Amount);
			StringAssert.Contains("B-1", File.ReadAllText(response.LastCMJournalPath));
			Assert.AreEqual("Deposits.CMT was created successfully.", response.InformationalMessages[0].MessageText);
			Assert.AreEqual(150.25, Convert.ToDouble(CompanyFolder.Query(_folder, "SELECT AMOUNT FROM CMT_DEPOSITS__TRANSACTION WHERE DEPOSIT_ID = 'B-1'").Rows[0][0]));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM CMT_DEPOSITS__CASH_DETAIL WHERE CASH_ACCOUNT = '1010' AND TASK = 29").Rows.Count);
		}

		[Test]
		public void ProcessRefusesMoreThanOneEntryAndWrapsEveryOtherFailure()
		{
			// With no file name the deposit goes to the register, giving the one
			// CMT_REGISTER__TRANSACTION row counted at the end.
			_api.Process(Deposit("1010"), "B-1");
			List<CMEntry> two = Deposit("1010");
			two.AddRange(Deposit("1010"));

			// The entry count check throws a plain Exception; the failures below come back as
			// ConstraintException.
			Assert.That(() => _api.Process(two, "B-2"), Throws.Exception.TypeOf<Exception>().With.Message.EqualTo("Only one Cash Management transaction entry is allowed"));
			// B-1 was already used by the deposit above.
			Assert.That(() => _api.Process(Deposit("1010"), "B-1"), Throws.TypeOf<ConstraintException>().With.Message.Contains("already exists"));
			Assert.That(() => _api.Process(Deposit("2000"), "B-2"), Throws.TypeOf<ConstraintException>().With.Message.Contains("not the cash account"));
			// A 51-character file name, one over the 50 allowed.
			Assert.That(() => _api.Process(Deposit("1010"), "B-2", new string('x', 51)), Throws.TypeOf<ConstraintException>().With.Message.Contains("50 characters"));
			// Only the first deposit was written.
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM CMT_REGISTER__TRANSACTION").Rows.Count);
		}

		[Test]
		public void RMBanksOfMasterCMMAreListedWithTheirGLCashAccount()
		{
			CollectionAssert.AreEqual(new[] { "B1 First Bank" }, _api.GetBankAccountList().Select(b => b.BankId + " " + b.Description));
			GLCashAccount account = _api.GetGLCashAccount("B1");
			Assert.AreEqual("1010", account.AccountId);
			// B1's account is reported as a base account.
			Assert.IsTrue(account.IsBaseAccount);
			Assert.Throws<ConstraintException>(() => _api.GetGLCashAccount("B9"));
		}
	}
}
