namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// A setup task that runs without a wizard (TaskType PROCESS): Invoke returns true when the task
	/// is done, which records it completed.
	/// </summary>
	public interface ISetupTask
	{
		string TaskID { get; set; }

		bool CheckPreconditions();

		bool Invoke();
	}
}
