// Stand-in for the tsUtil COM server's file name list (coclass Filenames), which is not available here.
// Mono can't activate COM classes, so this managed class is compiled into 015's Interop.tsUtil assembly.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	[ClassInterface(ClassInterfaceType.None)]
	public class FilenamesClass : Filenames
	{
		private readonly List<string> _names = new List<string>();

		public void Add(string a_filename)
		{
			_names.Add(a_filename);
		}

		public IEnumerator GetEnumerator()
		{
			return _names.GetEnumerator();
		}
	}
}
