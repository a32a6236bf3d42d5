// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: the kinds of commitment.
namespace Interop.JCCOMBusinessLayer
{
	public enum CommitmentTypeEnum
	{
		eSubContract = 1,
		ePurchaseOrder = 2
	}
}
