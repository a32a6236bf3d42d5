/*
 * Keeps one maker at a time on a bank's deposit, through the pending-deposit repository.
 */
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AccountingServices.Services.CM
{
	public class CMMPendingDepositService : ICMMPendingDepositService
	{
		private readonly CMPendingDepositRepository _pending;

		public CMMPendingDepositService(CMPendingDepositRepository pending)
		{
			_pending = pending;
		}

		public bool ReserveDeposit(CMTTransaction cmtTransaction)
		{
			// Only deposits are reserved; any other transaction type returns true without touching
			// the repository.
			return cmtTransaction.Type != CMTTransaction.TransactionType.Deposit || _pending.Reserve(cmtTransaction.BankAccount, cmtTransaction.DepositID);
		}

		public void ReleaseDeposit(CMTTransaction cmtTransaction)
		{
			// Releases whatever the type, so a non-deposit's release still reaches the repository.
			_pending.Release(cmtTransaction.BankAccount, cmtTransaction.DepositID);
		}
	}
}
