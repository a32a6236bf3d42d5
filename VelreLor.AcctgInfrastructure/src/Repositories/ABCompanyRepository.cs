using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The address-book companies of Master.ABM.</summary>
	public class ABCompanyRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "COMPANY (COMPANY_ID TEXT PRIMARY KEY COLLATE NOCASE, NAME TEXT)" }; }
		}

		/// <summary>The company; null when there is none of that ID.</summary>
		public ABCompany Get(string companyId)
		{
			DataTable rows = Scan("COMPANY", "COMPANY_ID = __id", "__id", companyId);
			return rows.Rows.Count == 0 ? null : new ABCompany { CompanyID = companyId, Name = Text(rows.Rows[0], "NAME") };
		}
	}
}
