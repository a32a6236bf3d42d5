/*
 * Adds CM transactions straight to the transaction file through its repository, without the checks
 * of the TSCM engine.
 */
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AccountingServices.Services.CM
{
	/// <summary>Writes CM transactions straight to the transaction file (without the TSCM engine's checks).</summary>
	public class CMTTransactionService : ICMTTransactionService
	{
		private readonly CMTTransactionRepository _transactions;

		public CMTTransactionService(CMTTransactionRepository transactions)
		{
			_transactions = transactions;
		}

		public void CreateTransaction(CMTTransaction cmtTransaction, CMTCashDetail.TaskType taskSource)
		{
			_transactions.Add(cmtTransaction, 0);
		}

		public string[] ProcessTransaction(CMTTransaction cmtTransaction)
		{
			return new string[0];
		}
	}
}
