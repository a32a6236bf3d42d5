using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A folder of the task catalog.
	/// </summary>
	public interface ITaskFolder : ITaskElement, IListableTaskElement
	{
		string ID { get; }
		string Name { get; set; }
		string GetCustomName();
		ITaskElements SubElements { get; }
		event EventHandler VisibleChanged;
		event EventHandler EnabledChanged;
		event EventHandler FolderContentsChanged;
	}
}
