/*
 * Content window for the workflow centers introduction. CreateContentWindow creates a
 * WorkflowCentersIntroFrame with the inherited AppShell and returns it as the form to display.
 */
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Messaging;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for WorkflowCentersIntroContentWindow.
	/// </summary>
	public class WorkflowCentersIntroContentWindow : FormContentWindow
	{
		#region Constructor
		public WorkflowCentersIntroContentWindow()
		{
		}
		#endregion Constructor

		#region FormContentWindow Override
		protected override Form CreateContentWindow()
		{
			WorkflowCentersIntroFrame workflowCentersIntroFrame = new WorkflowCentersIntroFrame(AppShell);

			return workflowCentersIntroFrame;
		}
		#endregion FormContentWindow Override
	}
}
