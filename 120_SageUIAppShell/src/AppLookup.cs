using System;
using System.IO;
using Microsoft.Win32;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Finds applications named by a task: a bare program name is looked up in the Windows "App Paths"
	/// and then on the PATH; an application's abbreviation is its program name (JC for ...\JC.EXE).
	/// </summary>
	public static class AppLookup
	{
		private const string APP_PATHS_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\";

		/// <summary>
		/// Returns the full path of a bare program name when it can be found; anything else (a path,
		/// a tsPath URL, a name that can't be found) is returned as it is.
		/// </summary>
		public static string GetAppNameAndPath(string application)
		{
			if (application.IndexOfAny(new char[] { '\\', '/', ':' }) >= 0)
			{
				return application;
			}
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(APP_PATHS_KEY + application))
			{
				string registered = key == null ? null : key.GetValue(null) as string;
				if (!string.IsNullOrEmpty(registered))
				{
					return registered.Trim('"');
				}
			}
			string path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;
			foreach (string folder in path.Split(Path.PathSeparator))
			{
				if (folder.Length > 0 && File.Exists(Path.Combine(folder, application)))
				{
					return Path.Combine(folder, application);
				}
			}
			return application;
		}

		/// <summary>
		/// The application abbreviation of a program path, e.g. "tsPath://Accounting.Workstation/JC.EXE" gives "JC".
		/// </summary>
		public static string GetAppAbbreviation(string application)
		{
			return Path.GetFileNameWithoutExtension(application.Replace('\\', '/')).ToUpperInvariant();
		}
	}
}
