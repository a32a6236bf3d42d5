// Stand-in for the product's data connection interfaces (interop assembly Interop.tsDataConnection),
// which are not available here: a connection to a company data folder, with the members its callers use.
using System.Runtime.InteropServices;

namespace Interop.tsDataConnection
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A03")]
	public interface IDataConnection
	{
		bool Connected { get; }

		/// <summary>The data folder the connection is open on.</summary>
		string ConnectionString { get; }

		void Connect(string dataFolder);

		void Disconnect();
	}
}
