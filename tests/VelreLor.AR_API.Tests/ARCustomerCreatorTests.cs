using System;
using System.Data;
using System.Linq;
using NUnit.Framework;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.API_Entitlement;
using VelreLor.Tests;

namespace VelreLor.AR_API.Tests
{
	[TestFixture]
	public class ARCustomerCreatorTests
	{
		private const string Company = "5b1a3c8e-0f6d-4e0a-9d1b-0c2f3a4b5c6d";
		private string _folder;
		private DataConnectionProvider _connection;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.ARM", "MASTER.ABM" },
				"INSERT INTO CTL_TS_CUSTOM_LIST VALUES (345, 1, 'Commercial', 0), (345, 2, 'Residential', 1), (12, 1, 'Other', 0)");
		}

		[TearDown]
		public void Close()
		{
			if (_connection != null)
			{
				_connection.Dispose();
			}
		}

		[Test]
		public void AnyLicenceIsRefusedAndLeavesNoObjectInUse()
		{
			Assert.Throws<ArgumentException>(() => new ARCustomerCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
			Assert.IsNull(LicenseValidator.APIObjectInUse);
		}

		/// <summary>What ARCustomerCreator runs behind its licence check, wired as its GetCustomerService wires it.</summary>
		private ARCustomerAddressService CustomerService()
		{
			_connection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();
			PervasiveFileOpener opener = new PervasiveFileOpener(session.CompanyDataFolder, session.UserName, session.Password, true);
			Assert.AreEqual(PervasiveFileOpenerStatus.SUCCESS, opener.OpenDataFile("Master.ARM", false));
			ARCustomerAddressRepository customers = new ARCustomerAddressRepository();
			customers.OpenSession(_folder, opener.GetFileNumber);
			Assert.AreEqual(PervasiveFileOpenerStatus.SUCCESS, opener.OpenDataFile("Master.ABM", false));
			short abm = opener.GetFileNumber;
			ABCompanyRepository companies = new ABCompanyRepository();
			companies.OpenSession(_folder, abm);
			ABContactRepository contacts = new ABContactRepository();
			contacts.OpenSession(_folder, abm);
			ABAddressRepository addresses = new ABAddressRepository();
			addresses.OpenSession(_folder, abm);
			ABGroupMemberRepository members = new ABGroupMemberRepository();
			members.OpenSession(_folder, abm);
			return new ARCustomerAddressService(customers, companies, contacts, addresses, members, new RepositoryUnitOfWork(_folder));
		}

		[Test]
		public void CustomerMadeFromAnAddressBookCompanyLandsInMasterARM()
		{
			ARCustomerAddressService service = CustomerService();
			CompanyFolder.Execute(_folder,
				"INSERT INTO ABM_MASTER__COMPANY VALUES ('" + Company + "', 'Hill Builders')",
				"INSERT INTO ABM_MASTER__ADDRESS VALUES ('" + Company + "', '1 Main St', '', 'Austin', 'TX', '78701')");
			ARCustomerAddress customer;
			service.InitializeCustomerFromAB(new Guid(Company), out customer);
			customer.Customer = "HILL";

			service.CreateCustomer(customer, new TaskSecurityService());

			DataTable rows = CompanyFolder.Query(_folder, "SELECT * FROM ARM_MASTER__CUSTOMER");
			Assert.AreEqual(1, rows.Rows.Count);
			Assert.AreEqual("Hill Builders", rows.Rows[0]["NAME"]);
			Assert.AreEqual("Austin", rows.Rows[0]["CITY"]);
			Assert.AreEqual("Residential", rows.Rows[0]["CUSTOMER_TYPE"]);
			Assert.AreEqual("HILL", CompanyFolder.Query(_folder, "SELECT MEMBER_KEY FROM ABM_MASTER__GROUP_MEMBER WHERE APPLICATION = 'AR'").Rows[0][0]);
		}

		[Test]
		public void ExistingCustomerOrUnlistedTypeIsRefusedAndNothingWritten()
		{
			ARCustomerAddressService service = CustomerService();
			ARCustomerAddress customer;
			service.InitializeCustomer(out customer);
			customer.Customer = "C1";
			customer.Name = "One";
			service.CreateCustomer(customer, new TaskSecurityService());

			Assert.Throws<ArgumentException>(() => service.CreateCustomer(customer, new TaskSecurityService()));
			customer.Customer = "C2";
			customer.CustomerType = "Other";
			Assert.Throws<ArgumentException>(() => service.CreateCustomer(customer, new TaskSecurityService()));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM ARM_MASTER__CUSTOMER").Rows.Count);
		}

		[Test]
		public void CustomerTypesAreTheEntriesOfCustomList345()
		{
			CustomerService();
			string defaultType;

			var types = RepTermCodeWrapper.GetCustomList(345, out defaultType);

			CollectionAssert.AreEqual(new[] { "Commercial", "Residential" }, types.ToArray());
			Assert.AreEqual("Residential", defaultType);
		}
	}
}
