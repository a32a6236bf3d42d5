// Stand-in for the product's COM utilities (interop assembly Interop.tsComUtils), which are not
// available here: a list of name/value pairs (see IPairCollection), created by this name.
using System.Runtime.InteropServices;

namespace Interop.tsComUtils
{
	[ComImport, Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A12"), CoClass(typeof(PairCollectionClass))]
	public interface PairCollection : IPairCollection
	{
	}
}
