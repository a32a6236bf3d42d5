// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: the items of a loaded commitment, kept in memory (an IPersistentObjectSet of IJCCommitmentItem).
namespace Interop.JCCOMBusinessLayer
{
	public interface IJCCommitmentItemMemoryContainer
	{
		int Count { get; }
	}
}
