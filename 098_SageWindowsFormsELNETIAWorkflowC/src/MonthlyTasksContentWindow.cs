/*
 * Supplies the monthly tasks frame as a content window. CreateContentWindow builds a
 * MonthlyTasksFrame with the inherited AppShell and returns it as the hosted form.
 */
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Messaging;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for MonthlyTasksContentWindow.
	/// </summary>
	public class MonthlyTasksContentWindow : FormContentWindow
	{
		#region Constructor
		public MonthlyTasksContentWindow()
		{
		}
		#endregion Constructor

		#region FormContentWindow Override
		protected override Form CreateContentWindow()
		{
			MonthlyTasksFrame monthlyTasksFrame = new MonthlyTasksFrame(AppShell);

			return monthlyTasksFrame;
		}
		#endregion FormContentWindow Override
	}
}
