// Stand-in for the product's COM utilities (interop assembly Interop.tsComUtils), which are not
// available here: a list of strings.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.tsComUtils
{
	[ProgId("tsComUtils.StringCollection")]
	[ClassInterface(ClassInterfaceType.None)]
	public class StringCollectionClass : StringCollection
	{
		private readonly List<string> _strings = new List<string>();

		public void Add(string text)
		{
			_strings.Add(text);
		}

		public int Count
		{
			get { return _strings.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _strings.GetEnumerator();
		}
	}
}
