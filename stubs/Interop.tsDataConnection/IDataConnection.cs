// Stand-in for the product's data connection interfaces (interop assembly Interop.tsDataConnection),
// which are not available here: a connection to a company data folder, with the members its callers use.
namespace Interop.tsDataConnection
{
	public interface IDataConnection
	{
		bool Connected { get; }

		/// <summary>The data folder the connection is open on.</summary>
		string ConnectionString { get; }

		void Connect(string dataFolder);

		void Disconnect();
	}
}
