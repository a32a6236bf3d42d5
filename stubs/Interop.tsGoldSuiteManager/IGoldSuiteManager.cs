// Stand-in for the product's suite manager COM server (interop assembly Interop.tsGoldSuiteManager),
// which is not available here: the suite manager's interface, with the members its callers use.
using Interop.tsDataConnection;

namespace Interop.tsGoldSuiteManager
{
	public interface IGoldSuiteManager
	{
		/// <summary>The company data connection the suite's objects work on.</summary>
		IDataConnection DataConnection { get; set; }

		void InitializeSecurity();

		/// <summary>The suite's object factory (an IObjectFactory); it creates objects once a developer ID is given to the suite or to it.</summary>
		object FactoryManager { get; }
	}
}
