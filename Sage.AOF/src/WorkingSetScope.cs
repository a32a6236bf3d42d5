namespace Sage.AOF
{
	/// <summary>
	/// Where a working-set value lives. Self is the one working set alone; every other scope is the
	/// context that all working sets of this process share (one process is one host here).
	/// </summary>
	public enum WorkingSetScope
	{
		Self,
		Local,
		WorkingSet,
		AppDomain,
		SameHost,
		Management
	}
}
