using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// Content Bar Theme
	/// </summary>
	public class ContentBarTheme : ThemeBase
	{
		/// <summary>
		/// Creates an instance of Content Bar Theme
		/// </summary>
		public ContentBarTheme() : base("ContentBar") { }
	
		/// <summary>
		/// Creates an instance of Content Bar Theme and loads with app theme settings
		/// </summary>
		/// <param name="theme">theme settings</param>
		public ContentBarTheme(ITheme theme) : base("ContentBar", theme) { }
			
		/// <summary>
		/// Background Gradient Color 1
		/// </summary>
		public System.Drawing.Color BackGradient1
		{
			get
			{
				// The two gradient ends default to different colours, so the bar shows a gradient
				// even without a theme.
				return GetThemeColor(System.Drawing.KnownColor.WhiteSmoke, "//ContentBar/@BackGradient1");
			}
		}

		/// <summary>
		/// Background Gradient Color 2
		/// </summary>
		public System.Drawing.Color BackGradient2
		{
			get
			{
				// Numeric theme values override this default with their own alpha, which may not
				// be opaque.
				return GetThemeColor(System.Drawing.KnownColor.LightSkyBlue, "//ContentBar/@BackGradient2");
			}
		}

		/// <summary>
		/// Text and Image Color
		/// </summary>
		public System.Drawing.Color TextColor
		{
			get
			{
				// Text and images share this one colour, so it needs contrast with both gradient
				// ends.
				return GetThemeColor(System.Drawing.KnownColor.DarkSlateBlue, "//ContentBar/@TextColor");
			}
		}
	}
}
