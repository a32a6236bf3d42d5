using System;
using Sage.UI.AppShell;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Drawing;


namespace Sage.UI.Themes
{
	/// <summary>
	/// Base class for specific UI theme elements
	/// </summary>
	public class ThemeBase
	{
		private XPathNavigator _themeNavigator = null;
		private readonly string _themeElementName = null;

		/// <summary>
		/// Creates a new instance of ThemeBase
		/// </summary>
		/// <param name="themeElementName">name of the element in the Xml that is significant to the theme class that its inheriting</param>
		public ThemeBase(string themeElementName)
		{
			// This constructor loads nothing, so every getter returns its default until
			// LoadThemeData finds the element.
			this._themeElementName = themeElementName;
		}

		/// <summary>
		/// Creates a new instance of ThemeBase and loads with an app theme
		/// </summary>
		/// <param name="themeElementName">name of the element in the Xml that is significant to the theme class that its inheriting</param>
		/// <param name="theme">theme to load</param>
		public ThemeBase(string themeElementName, ITheme theme)
		{
			// The element name must be set before LoadThemeData, which reads it to fetch and test
			// the theme XML.
			this._themeElementName = themeElementName;
			this.LoadThemeData(theme);
		}

		/// <summary>
		/// Load the theme (if possible)
		/// </summary>
		/// <param name="theme"></param>
		public void LoadThemeData(ITheme theme)
		{
			if (theme != null)
			{
				// GetInfo is asked by the same name that is then searched for, so one string ties
				// the theme section to its class.
				string xmlData = theme.GetInfo(_themeElementName);
				if (xmlData != null)
				{
					// XPathDocument is read-only and parsed once here; malformed XML throws out of
					// this method and out of the constructor that calls it.
					XPathDocument navigatorHelper = new XPathDocument(new StringReader(xmlData));
					XPathNavigator nav = navigatorHelper.CreateNavigator();
					XPathNodeIterator matches = nav.Select(String.Format("//{0}", _themeElementName));
					// The navigator is kept only when the element appears somewhere in the data;
					// otherwise a previously loaded navigator stays in place.
					if (matches.MoveNext())
					{
						// The navigator on the document root is kept rather than the match, so the
						// getters' XPath expressions must start from the root, as
						// "//Element/@Attr" does.
						_themeNavigator = nav;
					}
				}
			}
		}

		/// <summary>
		/// Returns a color from the theme, or a default if theme not applicaple
		/// </summary>
		/// <param name="defaultColor">default color to use</param>
		/// <param name="xpathExpression">Xpath Expression to the Color value within the Theme doc</param>
		/// <returns>Theme Color</returns>
		public Color GetThemeColor(KnownColor defaultColor, string xpathExpression)
		{
			// The default is built first so a missing theme, missing attribute or unparsable value
			// all fall back to it.
			Color c = Color.FromKnownColor(defaultColor);

			if (_themeNavigator != null)
			{
				XPathNodeIterator matches = _themeNavigator.Select(xpathExpression);
				// Only the first match is used when the expression selects several nodes.
				if (matches.MoveNext())
				{
					string color = matches.Current.Value;
					try
					{
						// A decimal integer is taken as packed ARGB, e.g. -16776961 gives
						// 0xFF0000FF, opaque blue; a value of 0 gives fully transparent black.
						int argbcolor = Convert.ToInt32(color);
						c = Color.FromArgb(argbcolor);
					}
					catch
					{
						// Any text that is not an integer falls back to a colour name; an unknown
						// name yields a colour with all components zero rather than the default.
						c = Color.FromName(color);
					}
				}
			}

			return c;
		}

		/// <summary>
		/// Returns a Boolean from the theme, or a default if theme not applicaple
		/// </summary>
		/// <param name="defaultValue">default value if not found within the theme</param>
		/// <param name="xpathExpression">Xpath Expression to the Boolean value within the Theme doc</param>
		/// <returns>Theme Boolean</returns>
		public bool GetThemeBoolean(bool defaultValue, string xpathExpression)
		{
			bool b = defaultValue;
			if (_themeNavigator != null)
			{
				XPathNodeIterator matches = _themeNavigator.Select(xpathExpression);
				if (matches.MoveNext())
				{
					// Convert.ToBoolean accepts only "True" or "False" in any case, so any other
					// text throws here instead of returning the default.
					b = Convert.ToBoolean(matches.Current.Value);
				}
			}
			return b;
		}

		/// <summary>
		/// returns a string from the theme or a default if theme not applicble
		/// </summary>
		/// <param name="defaultValue">default value if not found in theme</param>
		/// <param name="xpathExpression">Xpath expression to the string value witing theme</param>
		/// <returns>Theme string</returns>
		public string GetThemeString(string defaultValue, string xpathExpression)
		{
			string s = defaultValue;
			if (_themeNavigator != null)
			{
				XPathNodeIterator matches = _themeNavigator.Select(xpathExpression);
				if (matches.MoveNext())
				{
					// An attribute present but empty returns an empty string, not the default.
					s = matches.Current.Value;
				}
			}
			return s;
		}

	}
}
