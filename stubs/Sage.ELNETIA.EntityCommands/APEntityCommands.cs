// Stand-in for the Accounts Payable entity service (AP_Entity_Commands), whose application is not available here:
// the commands that the beginning-balances assistant calls, on the vendors of the company's Master.APM (table
// APM_MASTER__VENDOR: VENDOR, VNAME, VTYPE, VTY1099, VYTDAMT, VYTDPD).
using System;
using Sage.AOF;
using Sage.ELNETIA.AccountsPayable.Public;

namespace Sage.ELNETIA.EntityCommands
{
	public class APEntityCommands
	{
		public const string Vendors = "APM_MASTER__VENDOR";
		// The vendor type of a summary vendor (Entities.PayableVendors.VendorTable.Constants.VendorTypeSummary).
		private const int SummaryVendorType = 4;

		/// <summary>APData, table APVendors: the vendors that are not summary vendors, with their year-to-date totals.</summary>
		public void GetNonSummaryVendors(WorkingSet workingSet)
		{
			CompanyTables.Read(workingSet, APServiceConstants.DataSetName, APServiceConstants.APVendors_TableName,
				"SELECT VENDOR, VNAME, VTY1099, VYTDAMT, VYTDPD FROM " + Vendors + " WHERE VTYPE <> " + SummaryVendorType + " ORDER BY VENDOR",
				"VENDOR", typeof(string), "VNAME", typeof(string), "VTY1099", typeof(double), "VYTDAMT", typeof(double), "VYTDPD", typeof(double));
		}

		/// <summary>Saves the year-to-date totals of the vendors of the APData handed in (table APVendors).</summary>
		public void APUpdateVendorTotalsForSimplePage(WorkingSet workingSet)
		{
			CompanyTables.Accessor(workingSet).UpdateFromDataTable("SELECT VENDOR, VTY1099, VYTDAMT, VYTDPD FROM " + Vendors,
				CompanyTables.Given(workingSet, APServiceConstants.DataSetName, APServiceConstants.APVendors_TableName));
		}

		/// <summary>Holds the vendor "@vendorId" for this connection; throws when it doesn't exist or another holds it.</summary>
		public void LockVendor(WorkingSet workingSet)
		{
			string vendor = (string)workingSet.GetValue("@vendorId");
			if (CompanyTables.Scalar(workingSet, "SELECT VENDOR FROM " + Vendors + " WHERE VENDOR = @vendorId") == null)
				throw new ArgumentException(string.Format("There is no vendor {0}.", vendor), "@vendorId");
			RecordLocks.Lock(workingSet, Vendors, vendor);
		}

		/// <summary>Releases the vendors that this connection holds.</summary>
		public void UnlockVendor(WorkingSet workingSet)
		{
			RecordLocks.Release(workingSet, Vendors);
		}
	}
}
