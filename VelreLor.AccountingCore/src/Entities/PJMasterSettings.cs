/*
 * Holds which form design each Project Management document type uses, as plain settable strings;
 * nothing here checks or defaults them, so an unset one is null.
 */
namespace VelreLor.AccountingCore.Entities
{
	/// <summary>The document form designs of Project Management's settings (Master.PJM).</summary>
	public class PJMasterSettings
	{
		public string TransmittalForm { get; set; }

		public string RFIForm { get; set; }

		public string SubmittalForm { get; set; }

		public string MeetingMinutesForm { get; set; }

		public string DrawingForm { get; set; }

		public string FieldReportForm { get; set; }

		public string ChangeRequestForm { get; set; }

		public string ChangeOrderForm { get; set; }

		public string SubcontractCOForm { get; set; }

		public string PurchaseOrderCOForm { get; set; }
	}
}
