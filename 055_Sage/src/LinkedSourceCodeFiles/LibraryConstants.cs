namespace Sage.LinkedSourceCodeFiles
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Reflection;

    /// <summary>
    ///     The <see cref="LibraryConstants" /> static class provides a predefined set of application setup dependent library
    ///     level properties.
    /// </summary>
    internal static class LibraryConstants
    {
        // Properties

        /// <summary>Gets the LibrarySet identifier.</summary>
        public static string LibrarySetId
        {
            get
            {
                return "LS1";
            }
        }

        /// <summary>Gets the library name.</summary>
        public static string LibraryName
        {
            get
            {
                return "Core";
            }
        }

        /// <summary>Gets the library version.</summary>
        public static string LibraryVersion
        {
            get
            {
                return "1.0";
            }
        }

        /// <summary>
        ///     Gets the library application data folder location.
        /// </summary>
        /// <param name="sharedConfigLocation">
        ///     The shared configuration location.
        /// </param>
        /// <example>
        ///     If <paramref name="sharedConfigLocation" /> equals 'c:\SharedConfig', the
        ///     library application data folder would be: '{sharedConfigLocation}' +
        ///     'LS1\Core\1.0' => 'c:\SharedConfig\LS1\Core\1.0'.
        /// </example>
        /// <returns>Returns the library application data folder location.</returns>
        public static string LibraryApplicationDataFolder(string sharedConfigLocation)
        {
            // With 'c:\SharedConfig' this gives 'c:\SharedConfig\LS1\Core\1.0'. Path.Combine
            // returns only the second part if it is rooted, but the relative path built below
            // never starts with a separator.
            return Path.Combine(sharedConfigLocation, VersionSpecificLibraryRelativePath);
        }

        /// <summary>
        ///     Gets the library application registry key sub-key name.
        /// </summary>
        /// <example>
        ///     The library application registry key name equals: 'SOFTWARE\Sage' +
        ///     'LS1\Core\1.0' => 'SOFTWARE\Sage\LS1\Core\1.0'.
        /// </example>
        /// <returns>Returns the library application registry key sub-key name.</returns>
        public static string LibraryRegistryKeyName
        {
            get
            {
                // Path.Combine inserts a backslash, so the key is 'SOFTWARE\Sage\LS1\Core\1.0'.
                // This is only correct on Windows, where the path separator matches the registry
                // separator.
                return Path.Combine(@"SOFTWARE\Sage", VersionSpecificLibraryRelativePath);
            }
        }

        /// <summary>
        ///     Gets the full name of a library assembly, using the version of the executing assembly.
        /// </summary>
        /// <example>
        ///     If 'assemblyDisplayName' is 'Sage.ADO.DataProvider', the assembly full name
        ///     == 'Sage.ADO.DataProvider,Version=1.0.0.0,Culture=neutral,PublicKeyToken=3e78b2cabf12f868' (current library's version).
        /// </example>
        /// <param name="assemblyDisplayName">The assembly display name.</param>
        /// <returns>Returns the assembly full name.</returns>
        public static string LibraryAssemblyFullName(string assemblyDisplayName)
        {
            // The version comes from the executing assembly, not from the named one, so the named
            // assembly must ship with the same version and signing key or binding will fail. The
            // invariant culture keeps the version digits unaffected by locale.
            return string.Format(
                CultureInfo.InvariantCulture,
                "{0},Version={1},Culture=neutral,PublicKeyToken=3e78b2cabf12f868",
                assemblyDisplayName,
                Assembly.GetExecutingAssembly().GetName().Version);
        }

        // Properties

        /// <summary>Gets the version specific library folder path.</summary>
        /// <example>The result would be: 'LS1\Core\1.0'.</example>
        private static string VersionSpecificLibraryRelativePath
        {
            get
            {
                // Backslashes are written directly here instead of using Path.Combine, so this
                // relative path is identical for both the folder and the registry key. Changing
                // any of the three constants moves both the data folder and the registry key.
                return string.Format(
                    CultureInfo.InvariantCulture,
                    @"{0}\{1}\{2}",
                    LibrarySetId,
                    LibraryName,
                    LibraryVersion);
            }
        }
    }
}
