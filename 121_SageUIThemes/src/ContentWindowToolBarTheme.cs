using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// Theme for ContentWindow's ToolBar
	/// </summary>
	public class ContentWindowToolBarTheme : ThemeBase
	{
		/// <summary>
		/// Creates an instance of Content Window Toolbar Theme
		/// </summary>
		public ContentWindowToolBarTheme() : base("ContentWindowToolBar") { }

		/// <summary>
		/// Creates and instance of Content Window Toolbar Theme and loads with app theme settings
		/// </summary>
		/// <param name="theme">theme settings</param>
		public ContentWindowToolBarTheme(ITheme theme) : base("ContentWindowToolBar", theme) { }
		
		/// <summary>
		/// Toolbar Background Color
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				// ControlLight follows the system colour scheme rather than a fixed RGB value.
				return GetThemeColor(System.Drawing.KnownColor.ControlLight, "//ContentWindowToolBar/@BackColor");
			}
		}
	}
}
