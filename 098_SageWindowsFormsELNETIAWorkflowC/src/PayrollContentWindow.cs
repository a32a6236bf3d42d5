/*
 * Content window for payroll. Its CreateContentWindow override constructs a PayrollFrame bound to
 * the inherited AppShell and returns it as the form to show.
 */
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Messaging;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for PayrollContentWindow.
	/// </summary>
	public class PayrollContentWindow : FormContentWindow
	{
		#region Constructor
		public PayrollContentWindow()
		{
		}
		#endregion Constructor

		#region FormContentWindow Override
		protected override Form CreateContentWindow()
		{
			PayrollFrame payrollFrame = new PayrollFrame(AppShell);

			return payrollFrame;
		}
		#endregion FormContentWindow Override
	}
}
