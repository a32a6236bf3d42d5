/*
 * Builds and saves AR customers. InitializeCustomer and InitializeCustomerFromAB only fill a
 * customer object in memory; the latter copies an address-book company's name, address and
 * contact. CreateCustomer checks task access and the customer's fields. It then passes the
 * customer and, when the customer names an address-book company, an AR group-member link to the
 * shared unit of work, and commits them together.
 */
using System;
using System.Linq;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AcctgInfrastructure.Services
{
	/// <summary>
	/// Makes AR customers: starts them blank or from an address-book company, checks them, and adds them
	/// to Master.ARM with their link to the address-book company, together.
	/// </summary>
	public class ARCustomerAddressService
	{
		/// <summary>The custom list of the customer types.</summary>
		public const int CustomerTypeList = 345;
		private const string AddCustomerTask = "AR > Setup > Customers";

		private readonly ARCustomerAddressRepository _customers;
		private readonly ABCompanyRepository _companies;
		private readonly ABContactRepository _contacts;
		private readonly ABAddressRepository _addresses;
		private readonly ABGroupMemberRepository _groupMembers;
		private readonly RepositoryUnitOfWork _unitOfWork;

		public ARCustomerAddressService(ARCustomerAddressRepository customers, ABCompanyRepository companies, ABContactRepository contacts,
			ABAddressRepository addresses, ABGroupMemberRepository groupMembers, RepositoryUnitOfWork unitOfWork)
		{
			_customers = customers;
			_companies = companies;
			_contacts = contacts;
			_addresses = addresses;
			_groupMembers = groupMembers;
			_unitOfWork = unitOfWork;
		}

		/// <summary>A blank customer of the default customer type.</summary>
		public void InitializeCustomer(out ARCustomerAddress customer)
		{
			customer = new ARCustomerAddress();
			// Defaults come from the customer repository first, and the customer type is then set
			// to the default that the customer-type custom list returns.
			_customers.Initialize(customer);
			string defaultType;
			RepTermCodeWrapper.GetCustomList(CustomerTypeList, out defaultType);
			customer.CustomerType = defaultType;
		}

		/// <summary>A customer with the name, address and contact of the address-book company.</summary>
		public void InitializeCustomerFromAB(Guid companyId, out ARCustomerAddress customer)
		{
			ABCompany company = _companies.Get(companyId.ToString());
			if (company == null)
			{
				throw new ArgumentException("The address book company " + companyId + " does not exist.");
			}
			// The company's address and contact data are loaded onto it before its fields are
			// read; null ones are copied as empty text, except the name.
			_addresses.FillAddress(company);
			_contacts.FillContact(company);
			InitializeCustomer(out customer);
			customer.Name = company.Name;
			customer.Address1 = company.Address1 ?? "";
			customer.Address2 = company.Address2 ?? "";
			customer.City = company.City ?? "";
			customer.State = company.State ?? "";
			customer.ZIPCode = company.ZIPCode ?? "";
			customer.Telephone = company.Telephone ?? "";
			customer.Fax = company.Fax ?? "";
			customer.EmailAddress = company.EmailAddress ?? "";
			// Setting the company ID is what makes CreateCustomer also link the customer to this
			// company.
			customer.ABCompanyID = company.CompanyID;
		}

		public void CreateCustomer(ARCustomerAddress customer, ITaskSecurityService taskSecurity)
		{
			// A null security service counts as no access, so a caller must pass one to create a
			// customer.
			if (taskSecurity == null || !taskSecurity.AccessAllowed(AddCustomerTask))
			{
				throw new UnauthorizedAccessException("The user does not have access to " + AddCustomerTask + ".");
			}
			if (string.IsNullOrWhiteSpace(customer.Customer))
			{
				throw new ArgumentException("A customer is required.");
			}
			if (string.IsNullOrWhiteSpace(customer.Name))
			{
				throw new ArgumentException("The customer's name is required.");
			}
			if (_customers.Exists(customer.Customer))
			{
				throw new ArgumentException("The customer " + customer.Customer + " already exists.");
			}
			string defaultType;
			// An empty type skips the list check; the default type this call returns is not used
			// here.
			if (!string.IsNullOrEmpty(customer.CustomerType) && !RepTermCodeWrapper.GetCustomList(CustomerTypeList, out defaultType).Contains(customer.CustomerType))
			{
				throw new ArgumentException("The customer type " + customer.CustomerType + " is not in the list of customer types.");
			}
			// An empty ABCompanyID means the customer is unlinked; a set one must name an existing
			// company, or the method throws before anything is added.
			bool linked = !string.IsNullOrEmpty(customer.ABCompanyID);
			if (linked && _companies.Get(customer.ABCompanyID) == null)
			{
				throw new ArgumentException("The address book company " + customer.ABCompanyID + " does not exist.");
			}

			// Both adds get the unit of work, and Commit then writes its queued inserts in one
			// transaction.
			_customers.Add(customer, _unitOfWork);
			if (linked)
			{
				_groupMembers.Add(customer.ABCompanyID, "AR", customer.Customer, _unitOfWork);
			}
			_unitOfWork.Commit();
		}
	}
}
