using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	/// <summary>Makes the transactions of a CM transaction file.</summary>
	public interface ICMTTransactionService
	{
		void CreateTransaction(CMTTransaction cmtTransaction, CMTCashDetail.TaskType taskSource);

		/// <summary>Writes the transaction made last with its cash details; gives what it did.</summary>
		string[] ProcessTransaction(CMTTransaction cmtTransaction);
	}
}
