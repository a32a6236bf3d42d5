using System;
using System.Collections.Generic;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	/// <summary>The bank accounts of Cash Management.</summary>
	public interface ICMBankAccountService
	{
		CMMBankAccount Get(string key);

		IEnumerable<CMBankList> GetAllList();

		/// <summary>The bank's GL cash account, and whether it is the base account.</summary>
		Tuple<string, bool> GetGLCashAccount(string bankAccountKey, CMAppOfOrigin clientApp);

		/// <summary>Gives the transaction its bank's GL cash account and deposit type; an unknown bank throws.</summary>
		void LoadBankForTransaction(CMTTransaction transaction);
	}
}
