/*
 * The states a setup task can be in: not started, in progress or completed.
 */
namespace Sage.Business.ELNETIA.SetupCentral
{
	public enum SetupTaskState
	{
		NotStarted,
		InProgress,
		Completed
	}
}
