// Stand-in for the product's suite manager COM server (interop assembly Interop.tsGoldSuiteManager),
// which is not available here: the suite manager's interface, with the members its callers use.
using System.Runtime.InteropServices;
using Interop.tsDataConnection;

namespace Interop.tsGoldSuiteManager
{
	[ComImport, Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1A01"), CoClass(typeof(SuiteManagerClass))]
	public interface SuiteManager : IGoldSuiteManager
	{
		/// <summary>The ID of the developer whose program uses the suite; required before InitializeSecurity.</summary>
		string DeveloperID { get; set; }
	}
}
