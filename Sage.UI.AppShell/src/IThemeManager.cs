namespace Sage.UI.AppShell
{
	/// <summary>
	/// Lists and loads the shell's themes.
	/// </summary>
	public interface IThemeManager
	{
		string GetThemeList();
		ITheme GetTheme(string themeName);
	}
}
