// Stand-in for the product's Payroll COM business layer (interop assembly Interop.PRBusinessLayer), which is not
// available here: a payroll transaction (time worked by an employee), with the members its callers set.
using System;

namespace Interop.PRBusinessLayer
{
	public interface IPRTransactionData
	{
		string Employee { get; set; }
		DateTime PeriodEndDate { get; set; }
		int CheckSequence { get; set; }
		string Job { get; set; }
		string Extra { get; set; }
		string CostCode { get; set; }
		string Category { get; set; }
		DateTime Date { get; set; }
		string PayID { get; set; }
		double Units { get; set; }
		bool Certified { get; set; }
		string CertifiedClass { get; set; }
		string UnionID { get; set; }
		string UnionLocal { get; set; }
		string UnionClass { get; set; }
		double Rate { get; set; }
		double Amount { get; set; }
		string Notes { get; set; }
	}
}
