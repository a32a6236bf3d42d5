using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// TabPanel Theme
	/// </summary>
	public class TabPanelTheme : ThemeBase
	{
		/// <summary>
		/// Creates an instance of TabPanel Theme
		/// </summary>
		public TabPanelTheme() : base("TabPanel") { }

		/// <summary>
		/// Creates an instance of TabPanel Theme and loads with app theme settings
		/// </summary>
		/// <param name="theme">theme settings</param>
		public TabPanelTheme(ITheme theme) : base("TabPanel", theme) { }

        /// <summary>
        /// TabPanel Background Color
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                // ControlLight is the default when no TabPanel BackColor attribute is given.
                return GetThemeColor(System.Drawing.KnownColor.ControlLight, "//TabPanel/@BackColor");
            }
        }

		/// <summary>
		/// Whether or not to show icons in the tabs
		/// </summary>
		public bool ShowIconsInTabs
		{
			get
			{
				// The property is ShowIconsInTabs but the attribute read is UseIconsInTabs.
				return GetThemeBoolean(false, "//TabPanel/@UseIconsInTabs");
			}
		}

		/// <summary>
		/// The Tab Style Starndard, 3D, IE
		/// </summary>
		public string TabStyle
		{
			get
			{
				// The attribute read is TabType; its text is returned as-is with "3D" only when
				// absent.
				return GetThemeString("3D", "//TabPanel/@TabType");
			}
		}

		/// <summary>
		/// Active Tab Color
		/// </summary>
		public System.Drawing.Color ActiveTabColor
		{
			get
			{
				// Window is the default for the active tab when no theme colour is given.
				return GetThemeColor(System.Drawing.KnownColor.Window, "//TabPanel/@ActiveTabColor");
			}
		}

		/// <summary>
		/// Text color of the tabs
		/// </summary>
		public System.Drawing.Color TabForeColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlText, "//TabPanel/@TabForeColor");
			}
		}

	}
}
