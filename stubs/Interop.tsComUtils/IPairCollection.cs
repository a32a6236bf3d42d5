// Stand-in for the product's COM utilities (interop assembly Interop.tsComUtils), which are not
// available here: a list of name/value pairs, with the members its callers use.
using System.Collections;

namespace Interop.tsComUtils
{
	public interface IPairCollection : IEnumerable
	{
		/// <summary>Adds the pair's name and value as they are now.</summary>
		void Add(Pair pair);

		int Count { get; }
	}
}
