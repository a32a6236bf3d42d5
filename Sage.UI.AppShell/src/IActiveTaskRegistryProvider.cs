namespace Sage.UI.AppShell
{
	/// <summary>
	/// A shell that keeps a registry of running tasks.
	/// </summary>
	public interface IActiveTaskRegistryProvider
	{
		IActiveTaskRegistry ActiveTaskRegistry { get; }
	}
}
