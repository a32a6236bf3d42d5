using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A named reference to a task; the catalog holds references so one task may appear in
	/// several places.
	/// </summary>
	public interface ITaskReference : ITask
	{
		string Name { get; set; }
		ITask ReferencedTask { get; }
		object Tag { get; set; }
		TaskType TaskType { get; set; }
		event EventHandler ReferenceModified;
	}
}
