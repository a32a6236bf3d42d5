/*
 * Stores string values in one XML file. Each call loads a fresh document, or an empty KeyedValues
 * root when the file is absent. It then finds the Section by its Name attribute and the Value
 * inside it by its Key attribute. SetValue changes that document and saves the whole of it back
 * over the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Sage.Configuration
{
	/// <summary>
	/// A keyed value set kept in one XML file:
	/// &lt;KeyedValues&gt;&lt;Section Name=".."&gt;&lt;Value Key=".."&gt;text&lt;/Value&gt;...
	/// The file is read on every call and written on every change, so nothing is cached.
	/// </summary>
	internal sealed class KeyedValuesFile : IKeyedValues
	{
		private readonly string _fileName;

		public KeyedValuesFile(string fileName)
		{
			_fileName = fileName;
		}

		public bool Contains(string section, string key)
		{
			return FindValue(Load(), section, key) != null;
		}

		public string GetValue(string section, string key)
		{
			XmlElement value = FindValue(Load(), section, key);
			return value == null ? null : value.InnerText;
		}

		public void SetValue(string section, string key, string value)
		{
			XmlDocument document = Load();
			XmlElement element = FindValue(document, section, key);
			// A missing key is appended at the end of its section, and a missing section at the
			// end of the root, so GetAllKeyValueSets lists entries in the order they were first
			// set.
			if (element == null)
			{
				XmlElement sectionElement = FindSection(document, section);
				if (sectionElement == null)
				{
					sectionElement = document.CreateElement("Section");
					sectionElement.SetAttribute("Name", section);
					document.DocumentElement.AppendChild(sectionElement);
				}

				element = document.CreateElement("Value");
				element.SetAttribute("Key", key);
				sectionElement.AppendChild(element);
			}

			// A null value is stored as empty text, so GetValue then returns an empty string
			// rather than null, and Contains is true.
			element.InnerText = value ?? string.Empty;
			// Makes every missing folder of the path first, since saving into a folder that does
			// not exist fails; an existing folder is left as it is.
			Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
			document.Save(_fileName);
		}

		public IKeyValueSet[] GetAllKeyValueSets(string section)
		{
			List<IKeyValueSet> result = new List<IKeyValueSet>();
			XmlElement sectionElement = FindSection(Load(), section);
			if (sectionElement != null)
			{
				// Only direct Value children of the section are listed; a Value without a Key
				// attribute gives an empty key.
				foreach (XmlElement value in sectionElement.SelectNodes("Value"))
				{
					result.Add(new KeyValueSet(value.GetAttribute("Key"), value.InnerText));
				}
			}

			return result.ToArray();
		}

		private XmlDocument Load()
		{
			XmlDocument document = new XmlDocument();
			// A missing file reads as an empty set, so reads give null or no entries and nothing
			// is written until SetValue.
			if (File.Exists(_fileName))
			{
				document.Load(_fileName);
			}
			else
			{
				document.AppendChild(document.CreateElement("KeyedValues"));
			}

			return document;
		}

		private static XmlElement FindSection(XmlDocument document, string section)
		{
			foreach (XmlElement element in document.DocumentElement.SelectNodes("Section"))
			{
				// The match is case-sensitive, and the first section of that name wins; later ones
				// of the same name are never read.
				if (element.GetAttribute("Name") == section)
				{
					return element;
				}
			}

			return null;
		}

		private static XmlElement FindValue(XmlDocument document, string section, string key)
		{
			XmlElement sectionElement = FindSection(document, section);
			if (sectionElement != null)
			{
				foreach (XmlElement element in sectionElement.SelectNodes("Value"))
				{
					if (element.GetAttribute("Key") == key)
					{
						return element;
					}
				}
			}

			return null;
		}
	}
}
