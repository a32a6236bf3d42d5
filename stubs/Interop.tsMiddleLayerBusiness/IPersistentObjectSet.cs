// Stand-in for the product's COM middle layer (interop assembly Interop.tsMiddleLayerBusiness), which is not
// available here: a set of business objects, walked with an iterator.
namespace Interop.tsMiddleLayerBusiness
{
	public interface IPersistentObjectSet
	{
		/// <summary>An iterator on the first object; result tells whether there is one.</summary>
		IPersistentObjectIterator Begin(out BeginEndResult result);
	}
}
