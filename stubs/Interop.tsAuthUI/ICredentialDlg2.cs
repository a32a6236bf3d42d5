// Stand-in for the product's credential dialog COM server (interop assembly Interop.tsAuthUI), which is
// not available here: the dialog's interface, with the members its callers use.
using Interop.tsAuthInterfaces;

namespace Interop.tsAuthUI
{
	public interface ICredentialDlg2
	{
		/// <summary>The security manager that the dialog logs the user in to.</summary>
		void SetSecurityManager(ISecurity security);

		/// <summary>Shows the dialog; 1 when the user logged in with OK, 0 when he cancelled.</summary>
		int Show(int hParent);

		string GetUserID();

		string GetPassword();
	}
}
