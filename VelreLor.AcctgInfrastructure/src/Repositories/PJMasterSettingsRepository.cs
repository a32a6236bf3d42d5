/*
 * Reads Project Management's form settings from the SETTINGS table by position. Get scans every
 * row and maps the one at the given zero-based index into a settings object of form names.
 */
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>Project Management's settings record of Master.PJM (SETTINGS): the document form designs.</summary>
	public class PJMasterSettingsRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[] { "SETTINGS (TRANSMITTAL_FORM TEXT, RFI_FORM TEXT, SUBMITTAL_FORM TEXT, MEETING_MINUTES_FORM TEXT, DRAWING_FORM TEXT, "
					+ "FIELD_REPORT_FORM TEXT, CHANGE_REQUEST_FORM TEXT, CHANGE_ORDER_FORM TEXT, SUBCONTRACT_CO_FORM TEXT, PURCHASE_ORDER_CO_FORM TEXT)" };
			}
		}

		/// <summary>The settings record at that index; null when the file has no such record.</summary>
		public PJMasterSettings Get(int index)
		{
			// The whole table is read on each call, because a record is picked by position rather
			// than by key.
			DataTable rows = Scan("SETTINGS", "");
			// A negative or past-the-end index returns null; for example, with one row only index
			// 0 finds it.
			if (index < 0 || index >= rows.Rows.Count)
				return null;
			DataRow row = rows.Rows[index];
			return new PJMasterSettings
			{
				TransmittalForm = Text(row, "TRANSMITTAL_FORM"),
				RFIForm = Text(row, "RFI_FORM"),
				SubmittalForm = Text(row, "SUBMITTAL_FORM"),
				MeetingMinutesForm = Text(row, "MEETING_MINUTES_FORM"),
				DrawingForm = Text(row, "DRAWING_FORM"),
				FieldReportForm = Text(row, "FIELD_REPORT_FORM"),
				ChangeRequestForm = Text(row, "CHANGE_REQUEST_FORM"),
				ChangeOrderForm = Text(row, "CHANGE_ORDER_FORM"),
				SubcontractCOForm = Text(row, "SUBCONTRACT_CO_FORM"),
				PurchaseOrderCOForm = Text(row, "PURCHASE_ORDER_CO_FORM")
			};
		}
	}
}
