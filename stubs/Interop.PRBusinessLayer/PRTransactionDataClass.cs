// Stand-in for the product's Payroll COM business layer (interop assembly Interop.PRBusinessLayer), which is not
// available here: the payroll transaction the object factory creates (ProgID Solvinor.PRBusinessLayer.PRTransactionData).
using System;
using System.Runtime.InteropServices;

namespace Interop.PRBusinessLayer
{
	[ProgId("Solvinor.PRBusinessLayer.PRTransactionData")]
	[ClassInterface(ClassInterfaceType.None)]
	public class PRTransactionDataClass : IPRTransactionData
	{
		public string Employee { get; set; }
		public DateTime PeriodEndDate { get; set; }
		public int CheckSequence { get; set; }
		public string Job { get; set; }
		public string Extra { get; set; }
		public string CostCode { get; set; }
		public string Category { get; set; }
		public DateTime Date { get; set; }
		public string PayID { get; set; }
		public double Units { get; set; }
		public bool Certified { get; set; }
		public string CertifiedClass { get; set; }
		public string UnionID { get; set; }
		public string UnionLocal { get; set; }
		public string UnionClass { get; set; }
		public double Rate { get; set; }
		public double Amount { get; set; }
		public string Notes { get; set; }
	}
}
