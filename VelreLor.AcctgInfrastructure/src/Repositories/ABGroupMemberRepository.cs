using System.Collections;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The records of the applications (an AR customer, ...) that are linked to an address-book company (Master.ABM).</summary>
	public class ABGroupMemberRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "GROUP_MEMBER (COMPANY_ID TEXT COLLATE NOCASE, APPLICATION TEXT, MEMBER_KEY TEXT)" }; }
		}

		public void Add(string companyId, string application, string memberKey, IRepositoryUnitOfWork unitOfWork)
		{
			Hashtable values = new Hashtable();
			values["COMPANY_ID"] = companyId;
			values["APPLICATION"] = application;
			values["MEMBER_KEY"] = memberKey;
			unitOfWork.RegisterInsert(Table("GROUP_MEMBER"), values);
		}
	}
}
