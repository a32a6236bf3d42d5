using System;
using System.IO;
using System.Xml.Serialization;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// Settings of type T kept for the user between sessions: an XML file named fileName in the
	/// folder of bucketName under the user's local application data (MINOVIO\PersistedSettings).
	/// Data starts as a new T; Load replaces it with the saved settings.
	/// </summary>
	public class PersistedSettings<T> where T : new()
	{
		private readonly string _path;
		private T _data = new T();

		public PersistedSettings(string bucketName, string fileName)
		{
			string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MINOVIO", "PersistedSettings");
			_path = Path.Combine(Path.Combine(root, bucketName), fileName);
		}

		public T Data
		{
			get { return _data; }
		}

		/// <summary>Reads the saved settings; false, with Data unchanged, when none can be read.</summary>
		public bool Load()
		{
			if (!File.Exists(_path))
				return false;
			try
			{
				using (FileStream stream = File.OpenRead(_path))
					_data = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
				return true;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_path));
			using (FileStream stream = File.Create(_path))
				new XmlSerializer(typeof(T)).Serialize(stream, _data);
		}
	}
}
