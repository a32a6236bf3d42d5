/*
 * Shell content window whose CreateContentWindow builds a fresh AccountsReceivableFrame and passes
 * it the inherited AppShell so the frame can reach the shell.
 */
using System.Windows.Forms;
namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for AccountsReceivableContentWindow.
	/// </summary>
	public class AccountsReceivableContentWindow : Sage.UI.AppShell.FormContentWindow
	{
		public AccountsReceivableContentWindow()
		{
		}

		protected override Form CreateContentWindow()
		{
			Form contentWindow = new AccountsReceivableFrame(AppShell);
			return contentWindow;
		}
	}
}
