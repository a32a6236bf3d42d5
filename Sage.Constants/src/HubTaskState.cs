namespace Sage.Constants
{
	/// <summary>
	/// The state of a hub task, as the hub records it and hands it back as the task's InitialState.
	/// 080 names the finished state Completed and 082 names it Complete; both are the one finished
	/// state.
	/// </summary>
	public enum HubTaskState
	{
		Unknown,
		NotStarted,
		InProgress,
		Incomplete,
		Complete,
		Completed = Complete
	}
}
