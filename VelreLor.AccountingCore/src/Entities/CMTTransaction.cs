using System;

namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A Cash Management transaction (a deposit or an adjustment) of a bank account, in a CM transaction file (.CMT).</summary>
	public class CMTTransaction
	{
		public enum TransactionType
		{
			Deposit = 1,
			Adjustment = 2
		}

		public string ApplicationofOrigin { get; set; }
		public TransactionType Type { get; set; }
		public DateTime? DepositDate { get; set; }
		public DateTime? AccountingDate { get; set; }
		public string DepositID { get; set; }
		public string DepositType { get; set; }
		public string BankAccount { get; set; }
		public string Description { get; set; }
		public string Batch { get; set; }
		public ushort Sequence { get; set; }
		public uint Run { get; set; }
		public short Journal { get; set; }

		/// <summary>The bank account's GL cash account, once the bank is loaded.</summary>
		public string GLCashAccount { get; set; }
	}
}
