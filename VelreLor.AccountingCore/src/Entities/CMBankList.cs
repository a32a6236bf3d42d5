namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A bank account as bank lists show it.</summary>
	public class CMBankList
	{
		public string BankAccount { get; set; }
		public string Description { get; set; }
		public bool ValidRMBankAccount { get; set; }
	}
}
