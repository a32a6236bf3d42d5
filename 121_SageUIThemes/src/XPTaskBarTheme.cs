using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// XP TaskBar Theme
	/// </summary>
	public class XPTaskBarTheme : ThemeBase
	{
		/// <summary>
		/// Create an instance of XPTaskBarTheme
		/// </summary>
		/// <param name="theme"></param>
		public XPTaskBarTheme(ITheme theme) : base("XPTaskBar", theme) { }

		/// <summary>
		/// Create an instance of XPTaskBarTheme
		/// </summary>
		public XPTaskBarTheme() : base("XPTaskBar") { }
		
		/// <summary>
		/// Whether to enable XP look and feel
		/// </summary>
		public bool UseXPThemes
		{
			get
			{
				// Defaults to true, unlike OutlookTaskBarTheme, which defaults the same attribute
				// to false.
				return GetThemeBoolean(true, "//XPTaskBar/@UseXPThemes");
			}
		}

		/// <summary>
		/// Background Color
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				// ControlDark default sits behind Control groups and ControlLight items so each
				// layer differs.
				return GetThemeColor(System.Drawing.KnownColor.ControlDark, "//XPTaskBar/@BackColor");
			}
		}
		
		/// <summary>
		/// Solid background color of group headers
		/// </summary>
		public System.Drawing.Color GroupBackColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.Control, "//XPTaskBar/@GroupBackColor");
			}
		}
		
		/// <summary>
		/// Forecolor of group headers
		/// </summary>
		public System.Drawing.Color GroupForeColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlText, "//XPTaskBar/@GroupForeColor");
			}
		}
		
		/// <summary>
		/// solid background color of item parent panel
		/// </summary>
		public System.Drawing.Color ItemBackColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlLight, "//XPTaskBar/@ItemBackColor");
			}
		}
		
		/// <summary>
		/// Color1 of gradient Background on Group Header and Footer controls
		/// </summary>
		public System.Drawing.Color GroupBackGradientColor1
		{
			get
			{
				// Both gradient ends default to Control, so without a theme the header gradient is
				// a flat fill.
				return GetThemeColor(System.Drawing.KnownColor.Control, "//XPTaskBar/@GroupBackGradient1");
			}
		}
		
		/// <summary>
		/// Color2 of Gradient backcolor on Group header and Footer controls
		/// </summary>
		public System.Drawing.Color GroupBackGradientColor2
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.Control, "//XPTaskBar/@GroupBackGradient2");
			}
		}
		
		/// <summary>
		/// Color of Item text
		/// </summary>
		public System.Drawing.Color ItemForeColor
		{
			get
			{
				// HotTrack gives items the system link colour by default.
				return GetThemeColor(System.Drawing.KnownColor.HotTrack, "//XPTaskBar/@ItemForeColor");
			}
		}
		
		/// <summary>
		/// Color of Disabled Item Text
		/// </summary>
		public System.Drawing.Color DisabledItemForeColor
		{
			get
			{
				// DarkGray is a fixed colour, unlike the system-colour defaults elsewhere, so it
				// does not follow the Windows scheme.
				return GetThemeColor(System.Drawing.KnownColor.DarkGray, "//XPTaskBar/@DisabledItemForeColor");
			}
		}

		/// <summary>
		/// Color 1 of Item background gradient
		/// </summary>
		public System.Drawing.Color ItemBackGradientColor1
		{
			get
			{
				// Both item gradient ends default to ControlLight, matching ItemBackColor, so the
				// item panel looks solid without a theme.
				return GetThemeColor(System.Drawing.KnownColor.ControlLight, "//XPTaskBar/@ItemBackGradientColor1");
			}
		}
		
		/// <summary>
		/// Color 2 of Item background gradient
		/// </summary>
		public System.Drawing.Color ItemBackGradientColor2
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlLight, "//XPTaskBar/@ItemBackGradientColor2");
			}
		}

		/// <summary>
		/// Drag line color
		/// </summary>
		public System.Drawing.Color DraglineColor
		{
			get
			{
				// Black is fixed and does not follow the system scheme.
				return GetThemeColor(System.Drawing.KnownColor.Black, "//XPTaskBar/@DraglineColor");
			}
		}
	}
}
