using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>Coclass interface of a read-only list of file names.</summary>
	[ComImport]
	[Guid("7FC34535-41EB-11D3-9C6B-832088A79B3F")]
	[CoClass(typeof(StaticFilenamesClass))]
	public interface StaticFilenames : tsIStaticFilenames
	{
	}
}
