namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The Cash Management settings of master.CMM.</summary>
	public class CMMSettings
	{
		public short Journal__Deposits { get; set; }
		public bool Verify_Dup_Deposit_Hist { get; set; }
		public bool Verify_Dup_Checks_Hist { get; set; }
	}
}
