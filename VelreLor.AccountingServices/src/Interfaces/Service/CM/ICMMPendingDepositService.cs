using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	/// <summary>The deposits being made: one maker at a time.</summary>
	public interface ICMMPendingDepositService
	{
		bool ReserveDeposit(CMTTransaction cmtTransaction);

		void ReleaseDeposit(CMTTransaction cmtTransaction);
	}
}
