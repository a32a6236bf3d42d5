namespace Sage.UI.AppShell
{
	/// <summary>
	/// A dynamic provider that fills a task-info list and names the broadcast message sent when
	/// its tasks change.
	/// </summary>
	public interface ITaskInfoProvider
	{
		void Initialize(IAppShell appshell);
		void Load(ITaskInfoList list);
		string InfoChangedMessageId { get; }
	}
}
