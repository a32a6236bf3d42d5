// Stand-in for the product's security interfaces (interop assembly Interop.tsAuthInterfaces), which
// are not available here: the security manager's interface, with the members its callers use.
namespace Interop.tsAuthInterfaces
{
	public interface ISecurity
	{
		/// <summary>True when security is set up and switched on for the installation.</summary>
		bool IsSecurityEnabled();

		/// <summary>True when a user has logged in.</summary>
		bool IsAuthenticated();

		/// <summary>True when the logged-in user may use the resource (e.g. "solution:feature") of the type.</summary>
		bool IsAccessAllowed(string resource, string resourceType);

		eLResult Login(string userId, string password);

		/// <summary>The ID of the user who logged in, else null.</summary>
		string GetUserID();
	}
}
