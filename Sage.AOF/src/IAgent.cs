namespace Sage.AOF
{
	/// <summary>
	/// A unit of logic that runs on a working set.
	/// </summary>
	public interface IAgent
	{
		void Activate(WorkingSet workingSet);
	}
}
