using System.Runtime.InteropServices;

using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	[ComVisible(false)]
	public class DisabledTask : BaseTask
	{
		public DisabledTask()
		{
		}

		#region BaseTask implementation

		/// <summary>
		/// Reaching this task type always means the task is unavailable, so executing it only shows
		/// the error message.
		/// </summary>
		protected override void ExecuteTask(ITaskReference outerTask)
		{
			// Just alert user that this action is not available at this time (we would NOT be here if it were).
			MessageBox.Show(Strings.LaunchingThisTaskIsCurrentlyDisabled, this.ShortName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion
	}
}
