namespace VelreLor.AccountingCore.Entities
{
	/// <summary>A billing invoice format (Standard.BLS) and its report design.</summary>
	public class BLInvoiceFormat
	{
		public string InvoiceDesign { get; set; }
	}
}
