using System.Windows.Forms;

namespace Sage.ApplicationServices.UI.Desktop
{
	/// <summary>
	/// The warning shown before a task starts that the company's setup may not be finished; the
	/// user may go on or stop. Show returns 1 to go on and 0 to stop.
	/// </summary>
	public class SetupWizardWarning
	{
		public int Show()
		{
			DialogResult result = MessageBox.Show(
				"The setup of this company may not be finished. Tasks started before setup is complete may not work as expected.\n\nDo you want to continue?",
				"Setup Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
			return result == DialogResult.OK ? 1 : 0;
		}
	}
}
