using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// ToolBar Theme
	/// </summary>
	public class ToolBarTheme : ThemeBase
	{
		/// <summary>
		/// Creates an instance of ToolBar Theme
		/// </summary>
		public ToolBarTheme() : base("ToolBar") { }

		/// <summary>
		/// Creates an instance of ToolBar Theme and loads with app theme settings
		/// </summary>
		/// <param name="theme">theme settings</param>
		public ToolBarTheme(ITheme theme) : base("ToolBar", theme) { }

		/// <summary>
		/// ToolBar Background Color
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				// Control is the default when no ToolBar BackColor attribute exists.
				return GetThemeColor(System.Drawing.KnownColor.Control, "//ToolBar/@BackColor");
			}
		}
	}
}
