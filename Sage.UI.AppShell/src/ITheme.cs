namespace Sage.UI.AppShell
{
	/// <summary>
	/// A loaded theme; GetInfo returns the XML of one theme element.
	/// </summary>
	public interface ITheme
	{
		string GetInfo(string type);
	}
}
