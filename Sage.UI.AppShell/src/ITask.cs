using System;
using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task the shell lists and runs.
	/// </summary>
	public interface ITask : ITaskElement
	{
		string ID { get; }
		string LongName { get; set; }
		string ShortName { get; set; }
		bool Visible { get; }
		bool Enabled { get; }
		IList DisabledReasons { get; }
		int IconIndex { get; }
		string TypeDescription { get; }
		void Execute();
		object Clone();
		event EventHandler VisibleChanged;
		event EventHandler EnabledChanged;
	}
}
