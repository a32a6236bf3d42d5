using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// Theme for Menu and mostly its popup items
	/// </summary>
	public class MenuTheme : ThemeBase
	{
		/// <summary>
		/// Create and instance of MenuTheme
		/// </summary>
		public MenuTheme() : base("Menu") { }

		/// <summary>
		/// Create an instance of Menu Theme that loads settings from Application theme
		/// </summary>
		/// <param name="theme">Application theme</param>
		public MenuTheme(ITheme theme) : base("Menu", theme) { }

		/// <summary>
		/// Menu Background Color
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				// Control is also the default for the left strip and selection, so without a theme
				// these three colours match.
				return GetThemeColor(System.Drawing.KnownColor.Control, "//Menu/@BackColor");
			}
		}

		/// <summary>
		/// Popup Menu Background Color
		/// </summary>
		public System.Drawing.Color DropDownBackColor
		{
			get
			{
				// The popup default differs from the bar default, so popups stand out even without
				// a theme.
				return GetThemeColor(System.Drawing.KnownColor.White, "//Menu/@DropDownBackColor");
			}
		}

		/// <summary>
		/// Left strip color of the popup menu
		/// </summary>
		public System.Drawing.Color LeftStripColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.Control, "//Menu/@LeftStripColor");
			}
		}
		
		/// <summary>
		/// Selection Color
		/// </summary>
		public System.Drawing.Color SelectionColor
		{
			get
			{
				// With no theme the selection colour equals the menu background, so highlight
				// comes only from the theme.
				return GetThemeColor(System.Drawing.KnownColor.Control, "//Menu/@SelectionColor");
			}
		}

		/// <summary>
		/// Enabled text color
		/// </summary>
		public System.Drawing.Color TextColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlText, "//Menu/@TextColor");
			}
		}

		/// <summary>
		/// Disabled text color
		/// </summary>
		public System.Drawing.Color DisabledTextColor
		{
			get
			{
				// The property name differs from the attribute read, DimTextColor; theme files
				// must use the attribute name.
				return GetThemeColor(System.Drawing.KnownColor.GrayText, "//Menu/@DimTextColor");
			}
		}
	}
}
