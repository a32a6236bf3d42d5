// Stand-in for the product's security interfaces (interop assembly Interop.tsAuthInterfaces), which
// are not available here: the result of a login.
namespace Interop.tsAuthInterfaces
{
	public enum eLResult
	{
		LSEC_SUCCESS,
		LSEC_FAILED
	}
}
