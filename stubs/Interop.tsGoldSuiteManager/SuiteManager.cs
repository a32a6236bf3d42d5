// Stand-in for the product's suite manager COM server (interop assembly Interop.tsGoldSuiteManager),
// which is not available here: the suite manager's interface, with the members its callers use.
using Interop.tsDataConnection;

namespace Interop.tsGoldSuiteManager
{
	public interface SuiteManager
	{
		/// <summary>The company data connection the suite's objects work on.</summary>
		IDataConnection DataConnection { get; set; }

		/// <summary>The ID of the developer whose program uses the suite; required before InitializeSecurity.</summary>
		string DeveloperID { get; set; }

		void InitializeSecurity();

		/// <summary>The suite's object factory (an IObjectFactory); null until InitializeSecurity.</summary>
		object FactoryManager { get; }
	}
}
