namespace Sage.Business.Shared
{
	/// <summary>A piece of work run away from the user interface thread.</summary>
	public delegate void WorkerDelegate(object sender, WorkerEventArgs args);
}
