using System;

namespace VelreLor.AccountingCore.Entities
{
	/// <summary>
	/// A cash detail of a CM transaction: an amount to a GL cash account. Its type and task are the callers'
	/// own enumerations (their numbers are the CM types and task sources), so they are kept as given.
	/// </summary>
	public class CMTCashDetail
	{
		public enum TaskType
		{
			CashReceipts = 0x1D,
			Adjustment = 0x1E,
			Disbursement = 0x1F
		}

		public CMTCashDetail()
		{
			Task = TaskType.CashReceipts;
			CashDetailType = 3;
		}

		public string CashAccount { get; set; }
		public double Amount { get; set; }
		public dynamic CashDetailType { get; set; }
		public dynamic Task { get; set; }
		public long PaymentID { get; set; }
		public DateTime? AccountingDate { get; set; }
		public string BankAccount { get; set; }
		public string Batch { get; set; }
		public string ApplicationofOrigin { get; set; }
		public ushort CashDetailSequence { get; set; }
	}
}
