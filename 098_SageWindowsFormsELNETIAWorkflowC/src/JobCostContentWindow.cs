/*
 * Shell content window whose CreateContentWindow builds a new JobCostFrame and supplies it with
 * the inherited AppShell.
 */
using System.Windows.Forms;
namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for JobCostContentWindow.
	/// </summary>
	public class JobCostContentWindow : Sage.UI.AppShell.FormContentWindow
	{
		public JobCostContentWindow()
		{
		}

		protected override Form CreateContentWindow()
		{
			Form contentWindow = new JobCostFrame(AppShell);
			return contentWindow;
		}
	}
}
