using System;
using System.IO;
using System.Runtime.InteropServices;
using Sage.Diagnostics;
using System.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Loads a Visual Theme file and provides access to theme information 
	/// </summary>
	[ComVisible(false)]
	internal class Theme : MarshalByRefObject, ITheme
	{
		private readonly XmlDocument themeDocument = new XmlDocument();
		
		/// <summary>
		/// Creates a new Theme
		/// </summary>
		public Theme() { }
		
		/// <summary>
		/// Loads a Theme
		/// </summary>
		/// <param name="themeFile">the full path to the XML theme file</param>
		public void Load(string themeFile)
		{
			ValidateThemeFile(themeFile);
			
			try
			{
				// A failed parse is logged and rethrown so the caller sees the load error.
				themeDocument.Load(themeFile);
			}
			catch (Exception e)
			{
				string msg = string.Format(Strings.ErrorLoadingFormat, themeFile,e.Message);
				EventLogger.WriteMessage("Theme", msg, MessageType.Exception);
				throw;
			}
		}
		
		/// <summary>
		/// Returns the XML information for the specified theme element
		/// </summary>
		/// <param name="type">the element type</param>
		/// <returns>the element XML</returns>
		public string GetInfo(string type)
		{
			string theme = null;
			// The type string is used as an XPath name, so "//"+type returns the first element
			// with that name anywhere in the document.
			XmlNode elementNode = themeDocument.SelectSingleNode("//"+type);
			
			if (elementNode != null)
			{
				theme = elementNode.OuterXml;
			}
			
			if (theme == null)
			{
				string msg = string.Format(Strings.NoElementFoundInThemeFormat, type);
				EventLogger.WriteMessage("Theme", msg, MessageType.Exception);
				throw new ArgumentException(msg,"type");
			}
			
			return theme;
		}

		private void ValidateThemeFile(string themeFile)
		{
			// Both checks throw ArgumentException; a missing file is therefore reported before any
			// load is tried.
			ArgumentValidator.ValidateNonEmptyString (themeFile, "themeFile", "Theme");
			
			if (!File.Exists(themeFile))
			{
				string msg = string.Format(Strings.ErrorLoadingThemeFileDoesNotExistFormat, themeFile);
				EventLogger.WriteMessage("Theme", msg, MessageType.Exception);
				throw new ArgumentException(msg, "themeFile");
			}
		}

		/// <summary>
		/// Lifetime service for theme objects. Overridden to return null so that 
		/// the LifetimeServices extension will be used to manage the object. 
		/// </summary>
		/// <returns>Null lease lifetime service</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps each cached theme alive for remote clients.
			return null;
		}

	}
}
