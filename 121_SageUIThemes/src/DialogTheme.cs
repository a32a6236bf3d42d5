using Sage.UI.AppShell;

namespace Sage.UI.Themes
{
	/// <summary>
	/// Dialog Theme
	/// </summary>
	public class DialogTheme : ThemeBase
	{
		/// <summary>
		/// Creates an instance of Dialog Theme
		/// </summary>
		public DialogTheme() : base("Dialog") { }

		/// <summary>
		/// Creates an instance of Dialog Theme and loads with app theme settings
		/// </summary>
		/// <param name="theme">theme settings</param>
		public DialogTheme(ITheme theme) : base("Dialog", theme) { }

		/// <summary>
		/// Dialog Background Color
		/// </summary>
		public System.Drawing.Color BackColor
		{
			get
			{
				// Control and ControlText are system colours and change with the user's Windows
				// scheme.
				return GetThemeColor(System.Drawing.KnownColor.Control, "//Dialog/@BackColor");
			}
		}

		/// <summary>
		/// Dialog Foreground Color
		/// </summary>
		public System.Drawing.Color ForeColor
		{
			get
			{
				return GetThemeColor(System.Drawing.KnownColor.ControlText, "//Dialog/@ForeColor");
			}
		}

		/// <summary>
		/// UI Style for Dialog Buttons
		/// </summary>
		public string ButtonStyle
		{
			get
			{
				// Any string in the attribute is returned unchecked; the consumer must handle
				// names it does not know.
				return GetThemeString("Standard", "//Dialog/@ButtonStyle");
			}
		}
	}
}
