using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The addresses of the address-book companies of Master.ABM.</summary>
	public class ABAddressRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "ADDRESS (COMPANY_ID TEXT COLLATE NOCASE, ADDRESS_1 TEXT, ADDRESS_2 TEXT, CITY TEXT, STATE TEXT, ZIP_CODE TEXT)" }; }
		}

		/// <summary>Gives the company its (first) address, if it has one.</summary>
		public void FillAddress(ABCompany company)
		{
			DataTable rows = Scan("ADDRESS", "COMPANY_ID = __id", "__id", company.CompanyID);
			if (rows.Rows.Count > 0)
			{
				DataRow row = rows.Rows[0];
				company.Address1 = Text(row, "ADDRESS_1");
				company.Address2 = Text(row, "ADDRESS_2");
				company.City = Text(row, "CITY");
				company.State = Text(row, "STATE");
				company.ZIPCode = Text(row, "ZIP_CODE");
			}
		}
	}
}
