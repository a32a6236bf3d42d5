// Stand-in for the product's COM middle layer (interop assembly Interop.tsMiddleLayerBusiness), which is not
// available here: what starting to walk a set of business objects found.
namespace Interop.tsMiddleLayerBusiness
{
	public enum BeginEndResult
	{
		BEGIN_EMPTY = 0,
		BEGIN_NOT_EMPTY = 1
	}
}
