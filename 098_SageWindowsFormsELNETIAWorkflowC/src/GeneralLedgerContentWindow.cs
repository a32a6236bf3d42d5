/*
 * Shell content window whose CreateContentWindow builds a new GeneralLedgerFrame and passes it the
 * inherited AppShell for the frame's use.
 */
using System.Windows.Forms;
namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for GeneralLedgerContentWindow.
	/// </summary>
	public class GeneralLedgerContentWindow : Sage.UI.AppShell.FormContentWindow
	{
		public GeneralLedgerContentWindow()
		{
		}

		protected override Form CreateContentWindow()
		{
			Form contentWindow = new GeneralLedgerFrame(AppShell);
			return contentWindow;
		}
	}
}
