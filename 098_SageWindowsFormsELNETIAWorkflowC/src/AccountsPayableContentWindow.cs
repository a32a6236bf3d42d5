/*
 * Shell content window whose CreateContentWindow builds a fresh AccountsPayableFrame and hands it
 * the inherited AppShell so the frame can reach the shell.
 */
using System.Windows.Forms;
namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for AccountsPayableContentWindow.
	/// </summary>
	public class AccountsPayableContentWindow : Sage.UI.AppShell.FormContentWindow
	{
		public AccountsPayableContentWindow()
		{
		}

		protected override Form CreateContentWindow()
		{
			Form contentWindow = new AccountsPayableFrame(AppShell);
			return contentWindow;
		}
	}
}
