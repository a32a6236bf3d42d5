namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The lien waiver report designs of Accounts Payable's compliance settings (Master.APM).</summary>
	public interface IAPComplianceSettings
	{
		string ConditionalFinalFormat { get; }

		string ConditionalPartialFormat { get; }

		string UnconditionalFinalFormat { get; }

		string UnconditionalPartialFormat { get; }
	}
}
