// Stand-in for the product's COM utilities (interop assembly Interop.tsComUtils), which are not
// available here: a name and a value, with the members its callers use.
namespace Interop.tsComUtils
{
	public interface Pair
	{
		string Name { get; set; }

		object Value { get; set; }
	}
}
