/*
 * Link entry that runs a task. On click it posts an execute-task message, built from Link (the
 * task element's inner XML), to the app shell's local message board, and shows any exception in a
 * message box.
 */
using System;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Messaging;


namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for TaskLinkItem.
	/// </summary>
	public class TaskLinkItem : LinkItem
	{
		/// <summary>
		/// Filled from the LoadTask by the factory; it defaults to empty.
		/// </summary>
		private string _sTaskID = "";

		public TaskLinkItem()
		{
		}

		#region Public Properties

		public string TaskID
		{
			get { return _sTaskID; }
			set { _sTaskID = value; }
		}
		#endregion Public Properties

        #region LinkItem Overrides

        public override void ExecuteLink(IAppShell appShell)
        {
            try
            {
                appShell.LocalMessageBoard.PostMessage(WorkflowUtilities.CreateExecuteTaskMessage(this.Link),
                    null, new PostMessageReturnImpl());
            }
            catch (Exception exc)
            {
                MessageBox.Show("Exception in ExecuteLink: " + exc.Message);
            }
        }

        #endregion LinkItem Overrides
	}
}
