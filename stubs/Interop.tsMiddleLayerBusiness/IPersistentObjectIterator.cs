// Stand-in for the product's COM middle layer (interop assembly Interop.tsMiddleLayerBusiness), which is not
// available here: the position in a set of business objects.
namespace Interop.tsMiddleLayerBusiness
{
	public interface IPersistentObjectIterator
	{
		object Object { get; }

		/// <summary>Moves to the next object; false when there is none.</summary>
		bool Next();
	}
}
