namespace VelreLor.AccountingCore.Entities
{
	/// <summary>An Accounts Receivable customer with its address (Master.ARM), linked to an address-book company.</summary>
	public class ARCustomerAddress
	{
		public string Customer { get; set; }
		public string CustomerType { get; set; }
		public string Name { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string ZIPCode { get; set; }
		public string Telephone { get; set; }
		public string Fax { get; set; }
		public string EmailAddress { get; set; }

		/// <summary>The address-book company (its GUID as text); empty when the customer has none.</summary>
		public string ABCompanyID { get; set; }

		/// <summary>The text the customer is looked up by.</summary>
		public string AutoText { get; set; }
	}
}
