// Stand-in for the product's COM utilities (ProgID tsComUtils.PairCollection, interop assembly
// Interop.tsComUtils), which are not available here. Like a COM collection marshalling its items by
// value, Add keeps a copy of the pair's name and value, so one Pair object may be refilled and added again.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.tsComUtils
{
	[ProgId("tsComUtils.PairCollection")]
	[ClassInterface(ClassInterfaceType.None)]
	public class PairCollectionClass : PairCollection
	{
		private readonly List<Pair> _pairs = new List<Pair>();

		public void Add(Pair pair)
		{
			_pairs.Add(new PairClass { Name = pair.Name, Value = pair.Value });
		}

		public int Count
		{
			get { return _pairs.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _pairs.GetEnumerator();
		}
	}
}
