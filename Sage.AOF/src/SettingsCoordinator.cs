using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Sage.AOF
{
	/// <summary>
	/// Keeps the user's layout settings of a screen between sessions, in one bucket: an XML file
	/// under the user's local application data (MINOVIO\PersistedSettings\BucketName). Agents read
	/// their setting by name and, when SaveSettings runs, store their current state through the
	/// Saving event before the bucket is written. Hosts put it in the working set; agents find it
	/// there by name, and the Constants.RaiseSaveforSettingsCoordinator message asks them to save.
	/// </summary>
	public class SettingsCoordinator
	{
		private Dictionary<string, string> _settings;

		/// <summary>Raised by SaveSettings before the bucket is written, so holders store their state.</summary>
		public event EventHandler Saving;

		/// <summary>The name of the bucket the settings are kept in.</summary>
		public string BucketName { get; set; }

		/// <summary>The saved setting of that name, or null.</summary>
		public string GetSetting(string name)
		{
			string value;
			return Settings.TryGetValue(name, out value) ? value : null;
		}

		public void SetSetting(string name, string value)
		{
			Settings[name] = value;
		}

		/// <summary>Gathers the holders' current state and writes the bucket.</summary>
		public void SaveSettings()
		{
			EventHandler saving = Saving;
			if (saving != null)
				saving(this, EventArgs.Empty);
			XElement root = new XElement("Settings");
			foreach (KeyValuePair<string, string> setting in Settings)
				root.Add(new XElement("Setting", new XAttribute("Name", setting.Key), setting.Value));
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			root.Save(FilePath);
		}

		private string FilePath
		{
			get
			{
				string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MINOVIO", "PersistedSettings");
				return Path.Combine(Path.Combine(root, BucketName), "Settings.xml");
			}
		}

		private Dictionary<string, string> Settings
		{
			get
			{
				if (_settings == null)
				{
					_settings = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (XElement setting in XElement.Load(FilePath).Elements("Setting"))
							_settings[(string)setting.Attribute("Name")] = setting.Value;
					}
				}
				return _settings;
			}
		}
	}
}
