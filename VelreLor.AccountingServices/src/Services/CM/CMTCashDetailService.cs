/*
 * Adds a cash detail under its transaction, after copying the transaction's bank account, batch
 * and application of origin onto the detail.
 */
using System;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AccountingServices.Services.CM
{
	public class CMTCashDetailService : ICMTCashDetailService
	{
		private readonly CMTCashDetailRepository _details;

		public CMTCashDetailService(CMTCashDetailRepository details)
		{
			_details = details;
		}

		public Tuple<string, bool> AddCashDetailForTransaction(CMTTransaction cmtTran, CMTCashDetail cmtCashDetail)
		{
			cmtCashDetail.BankAccount = cmtTran.BankAccount;
			cmtCashDetail.Batch = cmtTran.Batch;
			cmtCashDetail.ApplicationofOrigin = cmtTran.ApplicationofOrigin;
			_details.Add(cmtCashDetail, cmtTran.DepositID);
			// Always reports success with an empty reason; a failure in the repository surfaces
			// only as an exception.
			return new Tuple<string, bool>("", true);
		}
	}
}
