using System.Collections.Generic;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM
{
	/// <summary>The bank accounts of master.CMM.</summary>
	public interface ICMMBankAccountRepository
	{
		/// <summary>The bank account; null when there is none of that name.</summary>
		CMMBankAccount Get(string bankAccount);

		IList<CMMBankAccount> GetAll();
	}
}
