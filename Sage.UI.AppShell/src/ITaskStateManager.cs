namespace Sage.UI.AppShell
{
	/// <summary>
	/// Takes enable and visible votes for a task; each changer votes once, with a reason.
	/// </summary>
	public interface ITaskStateManager
	{
		void SetEnabled(object changer, bool enabled, string reason);
		void SetVisible(object changer, bool visible, string reason);
	}
}
