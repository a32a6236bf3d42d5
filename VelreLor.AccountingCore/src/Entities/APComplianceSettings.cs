namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The lien waiver report designs of Accounts Payable's compliance settings (Master.APM).</summary>
	public class APComplianceSettings : IAPComplianceSettings
	{
		public string ConditionalFinalFormat { get; set; }

		public string ConditionalPartialFormat { get; set; }

		public string UnconditionalFinalFormat { get; set; }

		public string UnconditionalPartialFormat { get; set; }
	}
}
