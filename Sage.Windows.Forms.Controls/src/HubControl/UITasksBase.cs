namespace Sage.Windows.Forms.Controls.HubControl
{
	/// <summary>
	/// The base of 080's upgrade hub task. Its caller uses only the members of TasksBase, so the
	/// hub runs it as any other task.
	/// </summary>
	public abstract class UITasksBase : TasksBase
	{
	}
}
