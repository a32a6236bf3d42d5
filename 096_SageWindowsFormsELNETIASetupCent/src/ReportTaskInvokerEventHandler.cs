using Sage.AOF;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// Asks a page for the task (a report or an entry view) a button of its CommonPagePlugin starts,
	/// given as the task's XML.
	/// </summary>
	public delegate void ReportTaskInvokerEventHandler(out WorkingSet wSet, out string sTaskXml);
}
