// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: an item of a commitment.
using System;
using System.Runtime.InteropServices;

namespace Interop.JCCOMBusinessLayer
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1B02")]
	[ClassInterface(ClassInterfaceType.None)]
	public class JCCommitmentItemClass : IJCCommitmentItem
	{
		public string CommitmentID { get; set; }
		public double Amount { get; set; }
		public string Category { get; set; }
		public string CostCode { get; set; }
		public DateTime DeliveryDate { get; set; }
		public string Description { get; set; }
		public string Extra { get; set; }
		public short ItemNumber { get; set; }
		public string Job { get; set; }
		public double RetainagePercent { get; set; }
		public string ScopeOfWork { get; set; }
		public string TaxGroup { get; set; }
		public double UnitCost { get; set; }
		public string UnitDescription { get; set; }
		public double Units { get; set; }

		public void New()
		{
			foreach (System.Reflection.PropertyInfo property in typeof(IJCCommitmentItem).GetProperties())
			{
				property.SetValue(this, property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null, null);
			}
		}
	}
}
