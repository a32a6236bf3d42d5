using System.Data;

namespace VelreLor.Accounting
{
	/// <summary>The customers of the Accounts Receivable master file (Master.ARM).</summary>
	public class ARMasterRepository : DataFileRepository
	{
		/// <summary>The customer record of Master.ARM.</summary>
		public const string CustomerRecord = "CUSTOMER (CUSTOMER TEXT PRIMARY KEY, CUSTOMER_TYPE TEXT, NAME TEXT, ADDRESS_1 TEXT, ADDRESS_2 TEXT, CITY TEXT, " +
			"STATE TEXT, ZIP_CODE TEXT, TELEPHONE TEXT, FAX TEXT, EMAIL TEXT, AB_COMPANY_ID TEXT, AUTOTEXT TEXT)";

		protected override string[] Records
		{
			get { return new[] { CustomerRecord }; }
		}

		public bool CustomerExists(string customer)
		{
			return Scan("CUSTOMER", "CUSTOMER = __customer", "__customer", customer).Rows.Count > 0;
		}
	}
}
