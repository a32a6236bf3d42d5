// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: an item of a commitment, with the members its callers use.
using System.Runtime.InteropServices;
using System;

namespace Interop.JCCOMBusinessLayer
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1B12")]
	public interface IJCCommitmentItem
	{
		string CommitmentID { get; set; }
		double Amount { get; set; }
		string Category { get; set; }
		string CostCode { get; set; }
		DateTime DeliveryDate { get; set; }
		string Description { get; set; }
		string Extra { get; set; }
		short ItemNumber { get; set; }
		string Job { get; set; }
		double RetainagePercent { get; set; }
		string ScopeOfWork { get; set; }
		string TaxGroup { get; set; }
		double UnitCost { get; set; }
		string UnitDescription { get; set; }
		double Units { get; set; }

		/// <summary>Starts a new item: every field cleared.</summary>
		void New();
	}
}
