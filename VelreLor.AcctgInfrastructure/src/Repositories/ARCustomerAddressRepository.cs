/*
 * Reads and creates customer records of the accounts receivable master file, using the customer
 * record layout defined by ARMasterRepository.
 */
using System.Collections;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The customers of Master.ARM with their addresses.</summary>
	public class ARCustomerAddressRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { ARMasterRepository.CustomerRecord }; }
		}

		/// <summary>Gives a new customer its defaults: every field empty.</summary>
		public void Initialize(ARCustomerAddress customer)
		{
			customer.Customer = customer.CustomerType = customer.Name = "";
			customer.Address1 = customer.Address2 = customer.City = customer.State = customer.ZIPCode = "";
			customer.Telephone = customer.Fax = customer.EmailAddress = customer.ABCompanyID = customer.AutoText = "";
		}

		/// <summary>
		/// True when at least one CUSTOMER row has that customer key, which is matched through a
		/// named parameter.
		/// </summary>
		public bool Exists(string customer)
		{
			return Scan("CUSTOMER", "CUSTOMER = __customer", "__customer", customer).Rows.Count > 0;
		}

		/// <summary>
		/// Every field except the customer key is stored as "" when it is null. The row is
		/// registered with the unit of work rather than written by this repository.
		/// </summary>
		public void Add(ARCustomerAddress customer, IRepositoryUnitOfWork unitOfWork)
		{
			Hashtable values = new Hashtable();
			values["CUSTOMER"] = customer.Customer;
			values["CUSTOMER_TYPE"] = customer.CustomerType ?? "";
			values["NAME"] = customer.Name ?? "";
			values["ADDRESS_1"] = customer.Address1 ?? "";
			values["ADDRESS_2"] = customer.Address2 ?? "";
			values["CITY"] = customer.City ?? "";
			values["STATE"] = customer.State ?? "";
			values["ZIP_CODE"] = customer.ZIPCode ?? "";
			values["TELEPHONE"] = customer.Telephone ?? "";
			values["FAX"] = customer.Fax ?? "";
			values["EMAIL"] = customer.EmailAddress ?? "";
			values["AB_COMPANY_ID"] = customer.ABCompanyID ?? "";
			values["AUTOTEXT"] = customer.AutoText ?? "";
			unitOfWork.RegisterInsert(Table("CUSTOMER"), values);
		}
	}
}
