using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>Coclass interface of one file name.</summary>
	[ComImport]
	[Guid("7FC3452F-41EB-11D3-9C6B-832088A79B3F")]
	[CoClass(typeof(FilenameClass))]
	public interface Filename : tsIFilename
	{
	}
}
