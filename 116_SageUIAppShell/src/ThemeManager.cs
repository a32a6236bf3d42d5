using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using Sage.Diagnostics;
using System.Reflection;
using System.Xml;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Loads Visual Theme files and provides access to the loaded themes 
	/// </summary>
	[ComVisible(false)]
	public class ThemeManager : MarshalByRefObject, IThemeManager
	{
		private readonly SortedList _loadedThemes = new SortedList();
		private string _themeFolder = null;


		/// <summary>
		/// Creates a new ThemeManager that will search for themes in the same folder 
		/// as the assembly containing this object
		/// </summary>
		public ThemeManager()
		{
			// By default, themes are read from the folder that holds this assembly.
			_themeFolder = Path.GetDirectoryName(this.GetType().Assembly.Location);
		}

		/// <summary>
		/// Gets or sets the folder that themes will be loaded from
		/// </summary>
		public string ThemeFolder 
		{
			get 
			{
				return _themeFolder;
			}
			set
			{
				// Only existing directories are accepted, so GetThemeList and GetThemePath always
				// point at a folder that existed when it was set.
				if(!Directory.Exists(value))
				{
					string msg = string.Format(Strings.InvalidThemeFolderFormat,value);
					EventLogger.WriteMessage(this.GetType().Name, msg, MessageType.Exception);
					throw new ArgumentException(msg, "ThemeFolder");
				}
				_themeFolder = value;
			}
		}

		/// <summary>
		/// Gets a listing of the theme files currently in the theme folder
		/// </summary>
		/// <returns>XML-formatted list of theme file names</returns>
		public string GetThemeList()
		{
			DirectoryInfo di = new DirectoryInfo(ThemeFolder);
			
			StringWriter strWriter = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(strWriter);
			
			xmlWriter.WriteStartElement("Themes");
			// Only *.vtf files are listed, and each is written as <Theme Name="file.vtf"/> inside
			// a <Themes> root, with the extension kept.
			foreach (FileInfo fi in di.GetFiles("*.vtf"))
			{
				xmlWriter.WriteStartElement("Theme");
				xmlWriter.WriteAttributeString("Name", fi.Name);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			
			return strWriter.ToString();
		}
		
		/// <summary>
		/// Gets the visual theme with the given name
		/// </summary>
		/// <param name="themeName">the name of the visual theme</param>
		/// <returns>the compiled visual theme</returns>
		/// <exception cref="InvalidOperationException">the specified theme could not be found</exception>
		public ITheme GetTheme(string themeName)
		{
			ArgumentValidator.ValidateNonEmptyString (themeName, "themeName", 
				"ThemeManager");
			
			// The low-color swap happens before the cache lookup, so the cache is keyed by the
			// name that was actually loaded, for example "LowColorBlue" instead of "Blue".
			if(UseLowColorTheme())
			{
				themeName = GetLowColorThemeName(themeName);
			}
			
			ITheme theme = null;
			// The cache is not locked, so two callers that miss at the same time can both load,
			// and the second Add then throws inside LoadTheme, which returns null.
			if(_loadedThemes.Contains(themeName)) 
			{
				theme = (ITheme)_loadedThemes[themeName];
			}
			else 
			{
				theme = LoadTheme(themeName);
			}
			
			// A null result only comes from a failed LoadTheme; it is reported here as
			// InvalidOperationException.
			if (theme == null) 
			{
				string msg = string.Format(Strings.ThemeNotFoundFormat, themeName);
				EventLogger.WriteMessage("ThemeManager", msg, MessageType.Exception);
				throw new InvalidOperationException(msg);
			}
			
			return theme;
		}

		/// <summary>
		/// Returns the low-color ('LowColor'+themeName) theme if it exists, or the base theme if it
		/// does not exist.
		/// </summary>
		/// <param name="baseThemeName">name of the base theme</param>
		/// <returns>the name of the low-color theme if it exists, or the base theme otherwise</returns>
		private string GetLowColorThemeName(string baseThemeName)
		{
			string returnThemeName = baseThemeName;
			// "Blue" becomes "LowColorBlue", and the low-color name is used only if
			// LowColorBlue.vtf exists in the theme folder.
			string lowColorThemeName = "LowColor"+baseThemeName;
			
			if(File.Exists(GetThemePath(lowColorThemeName)))
			{
				returnThemeName = lowColorThemeName;	
			}
			return returnThemeName;
		}
		
		/// <summary>
		/// Returns a theme file path
		/// </summary>
		private string GetThemePath(string themeName)
		{
			// "Blue" maps to "<folder>\Blue.vtf", with the .vtf extension always added.
			return string.Format ("{0}\\{1}.vtf", this.ThemeFolder, themeName);
		}

		private ITheme LoadTheme(string themeName)
		{
			string themePath = GetThemePath(themeName);

			Theme newTheme = new Theme();
			try 
			{
				newTheme.Load(themePath);
				// The theme is cached only after Load returns, so a missing or unreadable file is
				// never cached.
				_loadedThemes.Add(themeName, newTheme);
				return newTheme;
			}
			catch(Exception e)
			{
				string msg = string.Format(Strings.ErrorLoadingStringFormat,e.Message);
				EventLogger.WriteMessage("ThemeManager", msg, MessageType.Exception);
				// Failures are turned into null, and GetTheme reports them as theme-not-found.
				return null;
			}
		}

		private bool UseLowColorTheme ()
		{
			return Gdi32.LowColorDesktop();
		}
		
		/// <summary>
		/// Lifetime service for ThemeManager objects. Overridden to return null so that 
		/// the LifetimeServices extension will be used to manage the object.
		/// </summary>
		/// <returns>Null lease lifetime service</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps the manager and its cache alive for remote clients.
			return null;
		}
		
	}
}
