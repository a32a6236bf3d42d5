using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// Outlook Style Task Bar Theme
	/// </summary>
	public class OutlookTaskBarTheme : ThemeBase
	{
		/// <summary>
		/// Create an instance of OutlookTaskBarTheme
		/// </summary>
		/// <param name="theme"></param>
		public OutlookTaskBarTheme(ITheme theme) : base("OutlookTaskBar", theme) { }

		/// <summary>
		/// Create an instance of OutlookTaskBarTheme
		/// </summary>
		public OutlookTaskBarTheme() : base("OutlookTaskBar") { }

		/// <summary>
		/// Whether to enable XP look and feel
		/// </summary>
		public bool UseXPThemes
		{
			get
			{
				// Defaults to false here, while XPTaskBarTheme defaults the same attribute to
				// true.
				return GetThemeBoolean(false, "//OutlookTaskBar/@UseXPThemes");
			}
		}

		/// <summary>
		/// Whether to use flat style
		/// </summary>
		public bool UseFlatStyle
		{
			get
			{
				// A value other than "true" or "false" throws from Convert.ToBoolean rather than
				// falling back.
				return GetThemeBoolean(true, "//OutlookTaskBar/@UseFlatStyle");
			}
		}

		/// <summary>
		/// Background Color
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				// ControlDark behind ControlLight groups keeps groups visually separated by
				// default.
				return GetThemeColor(System.Drawing.KnownColor.ControlDark, "//OutlookTaskBar/@BackColor");
			}
		}


		/// <summary>
		/// Group Back Color
		/// </summary>
		public System.Drawing.Color GroupBackColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlLight, "//OutlookTaskBar/@GroupBackColor");
			}
		}
	}
}
