// Stand-in for the product's COM utilities (interop assembly Interop.tsComUtils), which are not
// available here: a list of strings (messages) that a COM server hands back.
using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.tsComUtils
{
	[ComImport, Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A13"), CoClass(typeof(StringCollectionClass))]
	public interface StringCollection : IEnumerable
	{
		void Add(string text);

		int Count { get; }
	}
}
