using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// Content Area Theme
	/// </summary>
	public class ContentAreaTheme : ThemeBase
	{
		/// <summary>
		/// Creates an instance of Content Area Theme
		/// </summary>
		public ContentAreaTheme()
			: base("ContentArea")
		{ }

		/// <summary>
		/// Creates an instance of Content Area Theme and loads with app theme settings
		/// </summary>
		/// <param name="theme">theme settings</param>
		public ContentAreaTheme(ITheme theme)
			: base("ContentArea", theme)
		{ }

		/// <summary>
		/// Background Color of the Content Area
		/// </summary>
		public System.Drawing.Color BackColor
		{
			// Each read runs a fresh XPath query, so callers in paint loops repeat the lookup
			// every time.
			get
			{
				// WhiteSmoke is used when the theme has no ContentArea BackColor attribute.
				return GetThemeColor(System.Drawing.KnownColor.WhiteSmoke, "//ContentArea/@BackColor");
			}
		}
	}
}
