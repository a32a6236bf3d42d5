using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>Coclass interface of the archive: "new Archive()" creates an ArchiveClass.</summary>
	[ComImport]
	[Guid("7FC3453A-41EB-11D3-9C6B-832088A79B3F")]
	[CoClass(typeof(ArchiveClass))]
	public interface Archive : tsIArchive
	{
	}
}
