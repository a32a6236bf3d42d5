/*
 * Exercises CNContractItemCreator against a company folder that SetUp builds afresh for each test,
 * with the data files, section rows and the CN module in place. The creator is made through
 * CompanyFolder.BehindLicence and then read once, so its files open and their tables exist; only
 * after that are the job, customer and contract rows inserted. Tests add items and check what
 * lands in the contract item tables. They check that bad input comes back as ConstraintException
 * with nothing written, and how status and billing type codes are named. TearDown disposes the
 * creator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NUnit.Framework;
using Sage.MINOVIO.DataConnectionProvider;
using VelreLor.Tests;

namespace VelreLor.CN_API.Tests
{
	[TestFixture]
	public class CNContractItemCreatorTests
	{
		private string _folder;
		private CNContractItemCreator _creator;

		[SetUp]
		public void MakeCompany()
		{
			// Each named section gets a row 0 with its name and a row 1 with a length; the
			// contract length of 10 is the limit the constraint test reaches with an 11-character
			// ID.
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM", "ACTIVE.CNC", "ACTIVE.CNA", "MASTER.ARM" },
				"INSERT INTO CTL_TS_SECTIONS VALUES (303, 0, 0, 'contract'), (303, 1, 10, ''), (304, 0, 0, 'item'), (304, 1, 4, ''), " +
				"(16, 0, 0, 'job'), (16, 1, 10, ''), (15, 0, 0, 'extra'), (15, 1, 3, ''), (561, 0, 0, 'Released')");
			CompanyFolder.Install("CN");
			// BehindLicence receives field names paired with values; the message list is new for
			// each test, so messages from one test never reach another.
			_creator = CompanyFolder.BehindLicence<CNContractItemCreator>("m_datafolder", _folder, "m_username", "ann", "m_password", CompanyFolder.Password("pw"),
				"InformationalMessages", new List<string>());
			_creator.GetContractItems("C1"); // opens the files, which makes their tables
			// The contract row ties C1 to job J100 and its customer; added items take their JOB
			// and CUSTOMER from here, since the creation info carries neither.
			CompanyFolder.Execute(_folder,
				"INSERT INTO JCM_MASTER__JOB (JOB, CUSTOMER) VALUES ('J100', 'HILL')",
				"INSERT INTO ARM_MASTER__CUSTOMER (CUSTOMER, NAME) VALUES ('HILL', 'Hill Builders')",
				"INSERT INTO CNC_ACTIVE__CONTRACT VALUES ('C1', 'School', 'HILL', 'J100', '', 2)");
		}

		[TearDown]
		public void Close()
		{
			_creator.Dispose();
		}

		/// <summary>
		/// A valid lump-sum item on C1 whose price has one decimal, well inside the four allowed;
		/// tests change single fields of the copy it returns to make it fail.
		/// </summary>
		private static CNContractItemCreationInfo Item(string description)
		{
			return new CNContractItemCreationInfo { Contract = "C1", Description = description, BillingType = CNContractItemCreator.CN_BILLING_TYPE_LUMP_SUM, UnitPrice = 1250.5, Origin = CNContractItemCreator.CN_ORIGIN_ADD_CONTRACT_ITEM };
		}

		[Test]
		public void AnyLicenceIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new CNContractItemCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
		}

		[Test]
		public void ContractItemIsAddedFromChangeManagementAndListed()
		{
			_creator.AddContractItem(Item("Extra windows"));

			// The first item on a contract is numbered 1, so the listing reads "C1 1 Extra
			// windows".
			ResponseContractItem item = _creator.GetContractItems("C1").Single();
			Assert.AreEqual("C1 1 Extra windows", string.Join(" ", item.Contract, item.ContractItem, item.Description));
			DataRow row = CompanyFolder.Query(_folder, "SELECT * FROM CNC_ACTIVE__CONTRACT_ITEM").Rows[0];
			Assert.AreEqual("J100 HILL 3", string.Join(" ", row["JOB"], row["CUSTOMER"], row["ORIGIN"]));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM CNA_ACTIVE__CONTRACT_ITEM_DERIVED").Rows.Count);
		}

		[Test]
		public void OversizeFieldsAndUnknownContractsAreRefusedAsConstraints()
		{
			CNContractItemCreationInfo price = Item("Doors");
			// Five decimals, one more than the four the creator accepts.
			price.UnitPrice = 12.34567;
			CNContractItemCreationInfo unknown = Item("Doors");
			unknown.Contract = "C9";

			// A 31-character description is too long for the field.
			StringAssert.Contains("Description", Assert.Throws<ConstraintException>(() => _creator.AddContractItem(Item(new string('x', 31)))).Message);
			StringAssert.Contains("4 digits after the decimal point", Assert.Throws<ConstraintException>(() => _creator.AddContractItem(price)).Message);
			Assert.Throws<ConstraintException>(() => _creator.AddContractItem(unknown));
			Assert.Throws<ConstraintException>(() => _creator.AddContractItem(null));
			// Eleven characters, one over the contract length of 10; the empty ID is refused for a
			// different reason, with its own message.
			StringAssert.Contains("Contract cannot be more than 10", Assert.Throws<ConstraintException>(() => _creator.GetContractItems("C1234567890")).Message);
			StringAssert.Contains("You must enter a Contract ID", Assert.Throws<ConstraintException>(() => _creator.GetContractItems("")).Message);
			// Reading an unknown contract yields an empty list, while adding to one throws.
			CollectionAssert.IsEmpty(_creator.GetContractItems("C9"));
			// None of the refused adds left a row behind.
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM CNC_ACTIVE__CONTRACT_ITEM").Rows.Count);
		}

		[Test]
		public void StatusIsNamedWithoutASessionOfTheCaller()
		{
			// The status name resolves here with no caller connection open, and in the next test
			// with one open.
			Assert.AreEqual("Released", _creator.GetStatusName(CNContractItemCreator.CN_STATUS_RELEASED));
		}

		[Test]
		public void StatusAndBillingTypeCodesAreNamed()
		{
			using (DataConnectionProvider caller = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder))
			{
				caller.EstablishConnection(); // status names are read through the calling program's session
				Assert.AreEqual("Released", _creator.GetStatusName(CNContractItemCreator.CN_STATUS_RELEASED));
				// An unknown code gives an empty name rather than an exception; billing types
				// behave the same at 0.
				Assert.AreEqual("", _creator.GetStatusName(9));
			}
			Assert.AreEqual("Lump Sum", _creator.GetBillingTypeName(CNContractItemCreator.CN_BILLING_TYPE_LUMP_SUM));
			Assert.AreEqual("", _creator.GetBillingTypeName(0));
		}
	}
}
