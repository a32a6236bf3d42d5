namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The service invoice format a customer (Master.ARM) is given.</summary>
	public class ARCustomerFieldsForSPS
	{
		public string SMInvoiceFormat { get; set; }
	}
}
