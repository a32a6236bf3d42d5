namespace Sage.AOF
{
	/// <summary>
	/// Implemented by components that a host hands its working set to.
	/// </summary>
	public interface IRequireWorkingSet
	{
		WorkingSet WorkingSet { get; set; }
	}
}
