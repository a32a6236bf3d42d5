using System;
using NUnit.Framework;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using VelreLor.Accounting;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.API_Entitlement;
using VelreLor.Tests;

namespace VelreLor.CN_API.Tests
{
	[TestFixture]
	public class CNContractItemCreatorTests
	{
		private string _folder;
		private DataConnectionProvider _connection;
		private PervasiveFileOpener _opener;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM", "ACTIVE.CNC", "ACTIVE.CNA", "MASTER.ARM" },
				"INSERT INTO CTL_TS_SECTIONS VALUES (303, 0, 0, 'contract'), (303, 1, 10, ''), (304, 0, 0, 'item'), (304, 1, 4, ''), " +
				"(16, 0, 0, 'job'), (16, 1, 10, ''), (15, 0, 0, 'extra'), (15, 1, 3, '')");
			CompanyFolder.Install("CN");
		}

		[TearDown]
		public void Close()
		{
			if (_opener != null)
			{
				_opener.ReleaseFiles();
			}
			_connection.Dispose();
		}

		[Test]
		public void AnyLicenceIsRefusedAndLeavesNoObjectInUse()
		{
			_connection = new DataConnectionProvider("", null, _folder);
			Assert.Throws<ArgumentException>(() => new CNContractItemCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
			Assert.IsNull(LicenseValidator.APIObjectInUse);
		}

		/// <summary>What CNContractItemCreator runs behind its licence check, wired as its CreateContractItemService wires it.</summary>
		private CNContractItemService ContractItemService()
		{
			_connection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();
			_opener = new PervasiveFileOpener(true);
			_opener.OpenDataFile("Master.JCM", false);
			JCMasterRepository master = new JCMasterRepository();
			master.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			JCJobExtraRepository extras = new JCJobExtraRepository();
			extras.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			JobAllFieldsRepository jobs = new JobAllFieldsRepository();
			jobs.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			_opener.OpenDataFile("Active.CNC", false);
			CNContractRepository contracts = new CNContractRepository();
			contracts.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			CNContractItemRepository items = new CNContractItemRepository();
			items.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			_opener.OpenDataFile("Active.CNA", false);
			CNContractItemDerivedRepository derived = new CNContractItemDerivedRepository();
			derived.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			Assert.AreEqual(PervasiveFileOpenerStatus.ReadSuccessful, _opener.OpenDataFile("Master.ARM", false));
			ARMasterRepository customers = new ARMasterRepository();
			customers.OpenSession(session.CompanyDataFolder, _opener.GetFileNumber);
			CompanyFolder.Execute(_folder,
				"INSERT INTO JCM_MASTER__JOB (JOB, CUSTOMER) VALUES ('J100', 'HILL')",
				"INSERT INTO ARM_MASTER__CUSTOMER (CUSTOMER, NAME) VALUES ('HILL', 'Hill Builders')",
				"INSERT INTO CNC_ACTIVE__CONTRACT VALUES ('C1', 'School', 'HILL', 'J100', '', 2)");
			return new CNContractItemService(master, extras, jobs, contracts, items, derived, customers);
		}

		private static CNContractItemCreationInfo Item(string description)
		{
			return new CNContractItemCreationInfo { Contract = "C1", Description = description, BillingType = CNContractItemCreator.CN_BILLING_TYPE_LUMP_SUM, UnitPrice = 1250.5 };
		}

		[Test]
		public void ContractItemIsAddedFromChangeManagement()
		{
			CNContractItemService service = ContractItemService();
			CNContractItemCreationInfo info = Item("Extra windows");
			info.CheckSizeLimits();

			service.AddContractItem(info.Contract, info.ContractItem, info.Description, info.Job, info.Extra, string.Empty, info.BillingType, info.Format, false,
				info.UnitPrice, CNContractItemCreator.CN_ORIGIN_CHANGE_MGMT_ACTIVITY);

			var item = service.GetContractItems("C1")[0];
			Assert.AreEqual("1", item.ContractItem);
			Assert.AreEqual("J100", item.Job);
			Assert.AreEqual("HILL", item.Customer);
			Assert.AreEqual(CNContractItemCreator.CN_ORIGIN_CHANGE_MGMT_ACTIVITY, item.Origin);
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM CNA_ACTIVE__CONTRACT_ITEM_DERIVED").Rows.Count);
		}

		[Test]
		public void OversizeFieldsAndUnknownContractsAreRefused()
		{
			CNContractItemService service = ContractItemService();

			StringAssert.Contains("Description", Assert.Throws<ArgumentException>(() => Item(new string('x', 31)).CheckSizeLimits()).Message);
			CNContractItemCreationInfo contract = Item("Doors");
			contract.Contract = "C1234567890";
			StringAssert.Contains("Contract cannot be more than 10", Assert.Throws<ArgumentException>(contract.CheckSizeLimits).Message);
			CNContractItemCreationInfo price = Item("Doors");
			price.UnitPrice = 12.34567;
			Assert.Throws<ArgumentException>(price.CheckSizeLimits);
			Assert.Throws<ArgumentException>(() => service.AddContractItem("C9", "", "Doors", "", "", "", 2, "", false, 1, 3));
			CollectionAssert.IsEmpty(service.GetContractItems("C9"));
		}
	}
}
