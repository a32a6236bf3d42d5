namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A bank account of master.CMM.</summary>
	public class CMMBankAccount
	{
		public string BankAccount { get; set; }
		public string Description { get; set; }
		public string GLCashAccount { get; set; }

		/// <summary>The GL cash account is the base account (not a prefixed one).</summary>
		public bool IsBaseAccount { get; set; }

		/// <summary>The bank may take entries from RM.</summary>
		public bool ValidRMBankAccount { get; set; }

		public string DepositType { get; set; }
	}
}
