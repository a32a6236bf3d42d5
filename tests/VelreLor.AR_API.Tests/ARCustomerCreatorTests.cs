using System;
using System.Data;
using System.Linq;
using NUnit.Framework;
using Sage.MINOVIO.DataConnectionProvider;
using VelreLor.Tests;

namespace VelreLor.AR_API.Tests
{
	[TestFixture]
	public class ARCustomerCreatorTests
	{
		private const string Company = "5b1a3c8e-0f6d-4e0a-9d1b-0c2f3a4b5c6d";
		private string _folder;
		private ARCustomerCreator _creator;

		[SetUp]
		public void MakeCompany()
		{
			// List 345 gets two entries, the second flagged 1, and 'Other' is only in list 12. The
			// type test expects exactly the two, with Residential as default. The refusal test
			// relies on 'Other' not being a valid customer type.
			_folder = CompanyFolder.Create(new[] { "MASTER.ARM", "MASTER.ABM" },
				"INSERT INTO CTL_TS_CUSTOM_LIST VALUES (345, 1, 'Commercial', 0), (345, 2, 'Residential', 1), (12, 1, 'Other', 0)");
			// The field names must be spelled as ARCustomerCreator declares them; the casing
			// differs from class to class, e.g. m_datafolder in the CN creator.
			_creator = CompanyFolder.BehindLicence<ARCustomerCreator>("m_DataFolder", _folder, "m_Username", "ann", "m_Password", CompanyFolder.Password("pw"));
		}

		[TearDown]
		public void Close()
		{
			_creator.Dispose();
		}

		[Test]
		public void AnyLicenceIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new ARCustomerCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
		}

		[Test]
		public void CustomerMadeFromAnAddressBookCompanyLandsInMasterARM()
		{
			_creator.InitializeCustomerCreationInfo(); // opens Master.ABM, which makes its tables
			CompanyFolder.Execute(_folder,
				"INSERT INTO ABM_MASTER__COMPANY VALUES ('" + Company + "', 'Hill Builders')",
				"INSERT INTO ABM_MASTER__ADDRESS VALUES ('" + Company + "', '1 Main St', '', 'Austin', 'TX', '78701')");
			ARCustomerCreationInfo customer = _creator.InitializeCustomerCreationInfo(new Guid(Company));
			customer.Customer = "HILL";

			_creator.CreateCustomer(customer);

			DataRow row = CompanyFolder.Query(_folder, "SELECT * FROM ARM_MASTER__CUSTOMER").Rows.Cast<DataRow>().Single();
			// CUSTOMER_TYPE is never set by the test, so Residential comes from list 345's
			// default. AUTOTEXT repeats the customer ID.
			CollectionAssert.AreEqual(new object[] { "HILL", "Hill Builders", "1 Main St", "Austin", "TX", "78701", "Residential", Company, "HILL" },
				new[] { "CUSTOMER", "NAME", "ADDRESS_1", "CITY", "STATE", "ZIP_CODE", "CUSTOMER_TYPE", "AB_COMPANY_ID", "AUTOTEXT" }.Select(c => row[c]));
			// Creating the customer also adds it as an AR member of the address book company's
			// group.
			Assert.AreEqual("HILL", CompanyFolder.Query(_folder, "SELECT MEMBER_KEY FROM ABM_MASTER__GROUP_MEMBER WHERE APPLICATION = 'AR'").Rows[0][0]);
		}

		[Test]
		public void RefusalsReachTheCallerAsConstraintExceptionsAndNothingIsWritten()
		{
			// Guid.Empty gives creation info tied to no address book company.
			ARCustomerCreationInfo customer = _creator.InitializeCustomerCreationInfo(Guid.Empty);
			customer.Customer = "C1";
			customer.Name = "One";
			_creator.CreateCustomer(customer);

			// Same ID again is a duplicate, then a type outside list 345. Null is an
			// ArgumentException, not a constraint. The count of 1 shows none of the refused calls
			// wrote a row.
			Assert.Throws<ConstraintException>(() => _creator.CreateCustomer(customer));
			customer.Customer = "C2";
			customer.Type = "Other";
			Assert.Throws<ConstraintException>(() => _creator.CreateCustomer(customer));
			Assert.Throws<ArgumentException>(() => _creator.CreateCustomer(null));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM ARM_MASTER__CUSTOMER").Rows.Count);
		}

		[Test]
		public void CustomerTypesAreTheEntriesOfCustomList345()
		{
			ARCustomerTypeList types;
			// The session must stay open until GetAvailableCustomerTypes returns.
			using (DataConnectionProvider caller = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder))
			{
				caller.EstablishConnection(); // the list is read through the calling program's session
				types = _creator.GetAvailableCustomerTypes();
			}

			CollectionAssert.AreEqual(new[] { "Commercial", "Residential" }, types.TypeList.ToArray());
			Assert.AreEqual("Residential", types.DefaultType);
		}
	}
}
