using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	/// <summary>Coclass interface of the file tool: "new FileTool()" creates a FileToolClass.</summary>
	[ComImport]
	[Guid("7FC34537-41EB-11D3-9C6B-832088A79B3F")]
	[CoClass(typeof(FileToolClass))]
	public interface FileTool : tsIFileTool
	{
	}
}
