namespace Sage.UI.AppShell
{
	/// <summary>
	/// Raised when a task instance is registered or unregistered.
	/// </summary>
	public delegate void ActiveTaskRegistryChangedHandler(object sender, ActiveTaskRegistryChangedArgs arguments);
}
