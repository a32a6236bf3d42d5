using Sage.AOF;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Asks a page for the task a button of its CommonPagePlugin starts: the page's working set, the
	/// provider file and the task's ID in it.
	/// </summary>
	public delegate void TaskInvokerEventHandler(out WorkingSet wSet, out string sProviderFile, out string sTaskID);
}
