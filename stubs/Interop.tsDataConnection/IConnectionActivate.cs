// Stand-in for the product's data connection interfaces (interop assembly Interop.tsDataConnection),
// which are not available here: activating a connection makes it the one that the suite's objects
// created afterwards work on, until it is deactivated.
namespace Interop.tsDataConnection
{
	public interface IConnectionActivate
	{
		void Activate();

		void Deactivate();
	}
}
