using Microsoft.Win32;

namespace Sage.MINOVIO.Core.Utilities
{
	/// <summary>
	/// A program's settings in the user's registry, under Software\Sage\MINOVIO\&lt;program name&gt;.
	/// </summary>
	public static class RegistryExtensions
	{
		private static string Key
		{
			get { return @"Software\Sage\MINOVIO\" + System.IO.Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly()?.Location ?? "Settings"); }
		}

		/// <summary>The setting's value; empty when it was never set.</summary>
		public static string GetValue(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
			{
				return key == null ? "" : key.GetValue(name) as string ?? "";
			}
		}

		public static void SetValue(string name, string value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
			{
				key.SetValue(name, value ?? "");
			}
		}
	}
}
