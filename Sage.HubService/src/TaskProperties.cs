namespace Sage.HubService
{
	/// <summary>
	/// The properties the hub gives a task from its configuration; the task names itself by TaskId
	/// when it reports its state.
	/// </summary>
	public class TaskProperties
	{
		public string TaskId { get; set; }
	}
}
