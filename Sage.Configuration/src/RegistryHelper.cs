using System;
using Microsoft.Win32;

namespace Sage.Configuration
{
	/// <summary>
	/// Reads and writes the string values of one registry key of a hive. (Mono keeps the registry
	/// in files, so this works off Windows too.)
	/// </summary>
	public class RegistryHelper
	{
		private readonly RegistryHive _hive;
		private readonly string _subKey;

		public RegistryHelper(RegistryHive hive, string subKey)
		{
			_hive = hive;
			_subKey = subKey;
		}

		/// <summary>The value, or null when the key or the value is missing.</summary>
		public string GetKeyValue(string name)
		{
			using (RegistryKey baseKey = RegistryKey.OpenBaseKey(_hive, RegistryView.Default))
			using (RegistryKey key = baseKey.OpenSubKey(_subKey, false))
			{
				object value = key == null ? null : key.GetValue(name);
				return value == null ? null : value.ToString();
			}
		}

		public void SetKeyValue(string name, string value)
		{
			using (RegistryKey baseKey = RegistryKey.OpenBaseKey(_hive, RegistryView.Default))
			using (RegistryKey key = baseKey.CreateSubKey(_subKey))
			{
				key.SetValue(name, value);
			}
		}

		public void DeleteKeyValue(string name)
		{
			using (RegistryKey baseKey = RegistryKey.OpenBaseKey(_hive, RegistryView.Default))
			using (RegistryKey key = baseKey.OpenSubKey(_subKey, true))
			{
				if (key != null)
				{
					key.DeleteValue(name, false);
				}
			}
		}
	}
}
