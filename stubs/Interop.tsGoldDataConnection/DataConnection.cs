// Stand-in for the product's data connection COM server (interop assembly Interop.tsGoldDataConnection),
// which is not available here: the coclass interface of DataConnectionClass.
using System.Runtime.InteropServices;
using Interop.tsDataConnection;

namespace Interop.tsGoldDataConnection
{
	[ComImport, Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A02"), CoClass(typeof(DataConnectionClass))]
	public interface DataConnection : IDataConnection
	{
	}
}
