using System;
using Sage.UI.AppShell;

namespace Sage.UI.AppShellVBInterface
{
	/// <summary>
	/// A creator the user picks to add a task (a file, a web link, a report...).
	/// </summary>
	public interface IUserSelectTaskFactory
	{
		void Initialize(IAppShell appshell);
		string TaskTypeDescription { get; }
		bool FileBasedTask { get; }
		string DefaultFolder { set; }
		IntPtr TaskIcon { get; }
		bool AllowReportParameters { get; set; }
		bool IsFactoryTypeofTask(ITask task);
		ITask SelectTask(IntPtr parentWindowHandle);
	}
}
