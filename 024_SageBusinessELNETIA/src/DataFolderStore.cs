/*
 * Reads and writes string settings in one XML file, where the root holds Section elements named by
 * a Name attribute, each holding Value elements keyed by a Key attribute. Each call loads the file
 * afresh through Load, so no document is kept between calls. SetValue adds any missing section or
 * value element, then saves the whole document.
 */
using System;
using System.IO;
using System.Xml;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Settings of a data folder, each under a section and a key, kept in one XML file of its
	/// configuration folder.
	/// </summary>
	public class DataFolderStore
	{
		private readonly string _fileName;

		internal DataFolderStore(string fileName)
		{
			_fileName = fileName;
		}

		/// <summary>The value, or null when none is set.</summary>
		public string GetValue(string section, string key)
		{
			XmlElement value = Load().DocumentElement.SelectSingleNode(Path(section, key)) as XmlElement;
			return value == null ? null : value.InnerText;
		}

		public bool GetBooleanValue(string section, string key)
		{
			string value = GetValue(section, key);
			// Lowering lets a stored "True" parse through XmlConvert; an unset value reads as
			// false.
			return value != null && XmlConvert.ToBoolean(value.ToLowerInvariant());
		}

		public void SetValue(string section, string key, object value)
		{
			XmlDocument document = Load();
			XmlElement sectionElement = document.DocumentElement.SelectSingleNode(string.Format("Section[@Name='{0}']", section)) as XmlElement;
			if (sectionElement == null)
			{
				sectionElement = (XmlElement)document.DocumentElement.AppendChild(document.CreateElement("Section"));
				sectionElement.SetAttribute("Name", section);
			}
			XmlElement element = sectionElement.SelectSingleNode(string.Format("Value[@Key='{0}']", key)) as XmlElement;
			if (element == null)
			{
				element = (XmlElement)sectionElement.AppendChild(document.CreateElement("Value"));
				element.SetAttribute("Key", key);
			}
			// Booleans are written as "true" or "false" by XmlConvert, which GetBooleanValue reads
			// back; other values go through Convert.ToString.
			element.InnerText = value is bool ? XmlConvert.ToString((bool)value) : Convert.ToString(value);
			// The configuration folder may not exist yet on the first save.
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_fileName));
			document.Save(_fileName);
		}

		private static string Path(string section, string key)
		{
			return string.Format("Section[@Name='{0}']/Value[@Key='{1}']", section, key);
		}

		private XmlDocument Load()
		{
			XmlDocument document = new XmlDocument();
			if (File.Exists(_fileName))
			{
				document.Load(_fileName);
			}
			else
			{
				// With no file, the document holds only an empty root, so every lookup finds
				// nothing and GetValue returns null.
				document.AppendChild(document.CreateElement("DataFolderSettings"));
			}
			return document;
		}
	}
}
