using System.Collections.Generic;
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The service invoice formats of the customers of Master.ARM (CUSTOMER).</summary>
	public class ARCustomerFieldsForSPSRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "CUSTOMER (CUSTOMER TEXT, SM_INVOICE_FORMAT TEXT)" }; }
		}

		/// <summary>Each customer's service invoice format; empty when the file's table has no such field.</summary>
		public IEnumerable<ARCustomerFieldsForSPS> GetAllARCustomerDetail()
		{
			List<ARCustomerFieldsForSPS> customers = new List<ARCustomerFieldsForSPS>();
			foreach (DataRow row in Scan("CUSTOMER", "").Rows)
				customers.Add(new ARCustomerFieldsForSPS { SMInvoiceFormat = row.Table.Columns.Contains("SM_INVOICE_FORMAT") ? Text(row, "SM_INVOICE_FORMAT") : "" });
			return customers;
		}
	}
}
