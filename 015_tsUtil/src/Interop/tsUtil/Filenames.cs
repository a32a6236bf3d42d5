using System.Collections;
using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>A list of file names that the file tool and the archive work on.</summary>
	[ComImport]
	[Guid("7FC34533-41EB-11D3-9C6B-832088A79B3F")]
	[CoClass(typeof(FilenamesClass))]
	public interface Filenames : IEnumerable
	{
		[DispId(1)]
		void Add([In, MarshalAs(UnmanagedType.BStr)] string a_filename);
	}
}
