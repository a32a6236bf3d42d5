// Stand-in for the product's data connection COM server (interop assembly Interop.tsGoldDataConnection),
// which is not available here: the coclass interface of DataConnectionClass.
using Interop.tsDataConnection;

namespace Interop.tsGoldDataConnection
{
	public interface DataConnection : IDataConnection
	{
	}
}
