using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Settings of a content window or document task that the shell saves and restores as XML.
	/// </summary>
	public interface ISettings
	{
		string XML { get; set; }
		bool IsUsable { get; set; }
		bool IsActive { get; set; }
		string DocumentTitle { get; set; }
		event EventHandler<SettingsChangedEventArguments> SettingsChanged;
	}
}
