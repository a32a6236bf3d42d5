using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The contacts (telephone, fax, e-mail) of the address-book companies of Master.ABM.</summary>
	public class ABContactRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "CONTACT (COMPANY_ID TEXT COLLATE NOCASE, NAME TEXT, TELEPHONE TEXT, FAX TEXT, EMAIL TEXT)" }; }
		}

		/// <summary>Gives the company the telephone, fax and e-mail of its (first) contact, if it has one.</summary>
		public void FillContact(ABCompany company)
		{
			DataTable rows = Scan("CONTACT", "COMPANY_ID = __id", "__id", company.CompanyID);
			if (rows.Rows.Count > 0)
			{
				company.Telephone = Text(rows.Rows[0], "TELEPHONE");
				company.Fax = Text(rows.Rows[0], "FAX");
				company.EmailAddress = Text(rows.Rows[0], "EMAIL");
			}
		}
	}
}
