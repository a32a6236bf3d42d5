namespace Sage.UI.AppShell
{
	/// <summary>
	/// The kind of a task reference.
	/// </summary>
	public enum TaskType
	{
		Generic
	}
}
