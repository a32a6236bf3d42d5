// Stand-in for the product's COM utilities (interop assembly Interop.tsComUtils), which are not
// available here: a name and a value, with the members its callers use.
using System.Runtime.InteropServices;

namespace Interop.tsComUtils
{
	[ComImport, Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A11"), CoClass(typeof(PairClass))]
	public interface Pair
	{
		string Name { get; set; }

		object Value { get; set; }
	}
}
