using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Raised by ISettings when its settings change.
	/// </summary>
	public class SettingsChangedEventArguments : EventArgs
	{
	}
}
