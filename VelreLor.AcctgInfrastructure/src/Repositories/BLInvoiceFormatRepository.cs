/*
 * Lists the invoice formats of the billing standards file, copying only each row's INVOICE_DESIGN
 * into the returned entities.
 */
using System.Collections.Generic;
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The invoice formats of Standard.BLS (INVOICE_FORMAT) and their report designs.</summary>
	public class BLInvoiceFormatRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "INVOICE_FORMAT (INVOICE_FORMAT TEXT, INVOICE_DESIGN TEXT)" }; }
		}

		public IEnumerable<BLInvoiceFormat> GetAll()
		{
			List<BLInvoiceFormat> formats = new List<BLInvoiceFormat>();
			// An empty condition reads every row of the table.
			foreach (DataRow row in Scan("INVOICE_FORMAT", "").Rows)
				formats.Add(new BLInvoiceFormat { InvoiceDesign = Text(row, "INVOICE_DESIGN") });
			return formats;
		}
	}
}
