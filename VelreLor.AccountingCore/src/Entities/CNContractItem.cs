/*
 * Carries one contract item's values as plain settable properties, with no checks or defaults. Its
 * text fields stay null and its numbers zero until a caller sets them.
 */
namespace VelreLor.AccountingCore.Entities
{
	/// <summary>An item of an active contract (Active.CNC).</summary>
	public class CNContractItem
	{
		public string Contract { get; set; }
		public string ContractItem { get; set; }
		public string Description { get; set; }
		public string Job { get; set; }
		public string Extra { get; set; }
		public string Customer { get; set; }
		public short Status { get; set; }
		public short BillingType { get; set; }
		public string Format { get; set; }
		public bool Taxable { get; set; }
		public double UnitPrice { get; set; }
		public short Origin { get; set; }
	}
}
