using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Sage.Configuration
{
	/// <summary>
	/// Locations of the shared libraries and their shared configuration, and the extra folders
	/// in which assemblies that the running program asks for are looked up.
	/// </summary>
	public static class LibraryManager
	{
		private static readonly List<string> _resolveDirectories = new List<string>();

		/// <summary>The shared configuration folder: the Config folder of the application data folder.</summary>
		public static string SharedConfigLocation
		{
			get { return Path.Combine(Paths.Accounting.ApplicationDataFolder, "Config"); }
		}

		/// <summary>The shared libraries are the running assemblies of the shared folder.</summary>
		public static string SharedLibrariesLocation
		{
			get { return Paths.SharedFolder; }
		}

		/// <summary>
		/// Adds a folder in which assemblies that the program can't find otherwise are looked up, so
		/// that an assembly loaded from there finds the assemblies beside it.
		/// </summary>
		public static void AddSupplementaryResolveDirectory(string directory)
		{
			lock (_resolveDirectories)
			{
				if (_resolveDirectories.Count == 0)
				{
					AppDomain.CurrentDomain.AssemblyResolve += ResolveFromSupplementaryDirectories;
				}

				if (!_resolveDirectories.Contains(directory))
				{
					_resolveDirectories.Add(directory);
				}
			}
		}

		private static Assembly ResolveFromSupplementaryDirectories(object sender, ResolveEventArgs args)
		{
			string name = new AssemblyName(args.Name).Name;
			string[] directories;
			lock (_resolveDirectories)
			{
				directories = _resolveDirectories.ToArray();
			}

			foreach (string directory in directories)
			{
				foreach (string extension in new[] { ".dll", ".exe" })
				{
					string candidate = Path.Combine(directory, name + extension);
					if (File.Exists(candidate))
					{
						return Assembly.LoadFrom(candidate);
					}
				}
			}

			return null;
		}
	}
}
