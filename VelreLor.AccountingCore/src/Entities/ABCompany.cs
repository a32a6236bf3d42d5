namespace VelreLor.AccountingCore.Entities
{
	/// <summary>An address-book company (Master.ABM) with its main address and contact.</summary>
	public class ABCompany
	{
		public string CompanyID { get; set; }
		public string Name { get; set; }
		public string Address1 { get; set; }
		public string Address2 { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string ZIPCode { get; set; }
		public string Telephone { get; set; }
		public string Fax { get; set; }
		public string EmailAddress { get; set; }
	}
}
