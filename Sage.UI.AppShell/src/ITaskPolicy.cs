namespace Sage.UI.AppShell
{
	/// <summary>
	/// A policy that shows, hides, enables or disables a task (Action Show/Hide/Enable/Disable/Custom).
	/// </summary>
	public interface ITaskPolicy : ITaskElement
	{
		string Action { get; set; }
		void Apply(ITask task);
	}
}
