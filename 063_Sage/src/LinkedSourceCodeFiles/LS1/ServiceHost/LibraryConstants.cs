/*
 * Builds the names, folder paths and registry key that locate the LS1 ServiceHost library from a
 * fixed set id, library name and version. Callers supply the base folders, and the versioned parts
 * come from one private relative path, so every location agrees on the same layout.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.IO;


namespace Sage.LinkedSourceCodeFiles.LS1.ServiceHost
{

    static class LibraryConstants
    {
        public static string LibrarySetId
        {
            get { return "LS1"; }
        }

        public static string LibraryName
        {
            get { return "ServiceHost"; }
        }

        public static string LibraryVersion
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// Appends the versioned relative path, so @"C:\Shared" becomes
        /// @"C:\Shared\LS1\ServiceHost\1.0".
        /// </summary>
        public static string LibraryApplicationDataFolder(string sharedConfigLocation)
        {
            return Path.Combine(sharedConfigLocation, VersionSpecificLibraryRelativePath);
        }

        /// <summary>
        /// Resolves to "SOFTWARE\Sage\LS1\ServiceHost\1.0", which is relative to whatever registry
        /// hive the caller opens.
        /// </summary>
        public static string LibraryRegistryKeyName
        {
            get { return Path.Combine("SOFTWARE\\Sage", VersionSpecificLibraryRelativePath); }
        }

        /// <summary>
        /// Takes the version from the executing assembly, so the named assembly must carry that
        /// same version for the strong name to resolve.
        /// </summary>
        public static string LibraryAssemblyFullName(string assemblyDisplayName)
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format(CultureInfo.InvariantCulture,
                "{0},Version={1},Culture=neutral,PublicKeyToken=3e78b2cabf12f868",
                assemblyDisplayName, version);
        }

        /// <summary>
        /// Unlike the data folder, this path has no version segment: @"D:\Libs" becomes
        /// @"D:\Libs\LS1\ServiceHost".
        /// </summary>
        public static string LibraryCommonFilesFolder(string sharedLibrariesLocation)
        {
            return Path.Combine(sharedLibrariesLocation, string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", LibrarySetId, LibraryName));
        }

		private static string VersionSpecificLibraryRelativePath
		{
			get { return string.Format(CultureInfo.InvariantCulture, @"{0}\{1}\{2}", LibrarySetId, LibraryName, LibraryVersion); }
		}
	}
}
