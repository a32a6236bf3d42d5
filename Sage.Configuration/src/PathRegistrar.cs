using System;
using System.Collections.Generic;
using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Resolves registered path urls (tspath://root/rest) to folders of this installation, and
	/// turns paths back into that registered form. Roots are matched ignoring case; a string that is
	/// no tspath url, or names a root that is not registered, is returned unchanged.
	/// </summary>
	public static class PathRegistrar
	{
		private const string Scheme = "tspath://";

		/// <summary>The registered roots and their folders, the shared folder first.</summary>
		private static IList<KeyValuePair<string, string>> Roots
		{
			get
			{
				return new[]
				{
					new KeyValuePair<string, string>("shared", Paths.SharedFolder),
					new KeyValuePair<string, string>("help", Paths.HelpFolder),
					new KeyValuePair<string, string>("accounting", Paths.Accounting.WorkstationFolder),
					new KeyValuePair<string, string>("accounting.workstation", Paths.Accounting.WorkstationFolder),
					new KeyValuePair<string, string>("accounting.system", Paths.Accounting.SystemFolder),
					new KeyValuePair<string, string>("accounting.applicationdata", Paths.Accounting.ApplicationDataFolder),
					new KeyValuePair<string, string>("estimating", Paths.Setting("SAGE_ESTIMATING_FOLDER", Paths.SharedFolder)),
				};
			}
		}

		public static string ResolveUrl(string url)
		{
			// specialpath://librarymanager.SharedConfigLocation/x names a file of the shared configuration folder.
			const string sharedConfig = "specialpath://librarymanager.SharedConfigLocation";
			if (url != null && url.StartsWith(sharedConfig, StringComparison.OrdinalIgnoreCase))
			{
				return Paths.Combine(LibraryManager.SharedConfigLocation, url.Substring(sharedConfig.Length).Replace('\\', '/').Trim('/'));
			}

			if (url == null || !url.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase))
			{
				return url;
			}

			string rest = url.Substring(Scheme.Length).Replace('\\', '/');
			int slash = rest.IndexOf('/');
			string root = slash < 0 ? rest : rest.Substring(0, slash);
			string item = slash < 0 ? string.Empty : rest.Substring(slash + 1).Trim('/');

			foreach (KeyValuePair<string, string> registered in Roots)
			{
				if (string.Equals(registered.Key, root, StringComparison.OrdinalIgnoreCase))
				{
					return item.Length == 0 ? registered.Value : Paths.Combine(registered.Value, item);
				}
			}

			return url;
		}

		/// <summary>
		/// Gives the registered form of a path, so that saved task XML holds no machine paths: a path
		/// in a registered folder becomes tspath://root/rest (the folder that holds it most closely);
		/// any other string is returned unchanged.
		/// </summary>
		public static string RegisteredPathFromUrl(string url)
		{
			if (url == null || url.StartsWith(Scheme, StringComparison.OrdinalIgnoreCase) || !Path.IsPathRooted(url))
			{
				return url;
			}

			string result = url;
			int matched = -1;
			foreach (KeyValuePair<string, string> registered in Roots)
			{
				string folder = registered.Value.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
				bool inFolder = string.Equals(url, folder, StringComparison.OrdinalIgnoreCase)
					|| (url.StartsWith(folder, StringComparison.OrdinalIgnoreCase) && url.Length > folder.Length && (url[folder.Length] == Path.DirectorySeparatorChar || url[folder.Length] == Path.AltDirectorySeparatorChar));
				if (inFolder && folder.Length > matched)
				{
					matched = folder.Length;
					string item = url.Substring(folder.Length).Replace('\\', '/').Trim('/');
					result = Scheme + registered.Key + (item.Length == 0 ? string.Empty : "/" + item);
				}
			}

			return result;
		}
	}
}
