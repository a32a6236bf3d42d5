// Stand-in for the product's COM utilities (ProgID tsComUtils.Pair, interop assembly Interop.tsComUtils),
// which are not available here.
using System.Runtime.InteropServices;

namespace Interop.tsComUtils
{
	[ProgId("tsComUtils.Pair")]
	[ClassInterface(ClassInterfaceType.None)]
	public class PairClass : Pair
	{
		public string Name { get; set; }

		public object Value { get; set; }
	}
}
