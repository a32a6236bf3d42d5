using System.IO;

using Sage.Configuration;

namespace Sage.Messaging
{
	/// <summary>
	/// Where messaging keeps its configuration: the version folder in the shared configuration
	/// folder (<see cref="LibraryManager.SharedConfigLocation"/>), the routing catalog folders in it,
	/// and the default routing catalog, which ships in the shared folder.
	/// </summary>
	public static class MessagingConfigLocator
	{
		public static string VersionFolderPath
		{
			get { return Path.Combine(LibraryManager.SharedConfigLocation, Path.Combine("Solvinor Office", "9.5")); }
		}

		/// <summary>The folder that holds the routing catalog folders.</summary>
		public static string RoutingCatalogFoldersPath
		{
			get { return Path.Combine(VersionFolderPath, Path.Combine("Shared", Path.Combine("Config", "RoutingCatalogs"))); }
		}

		/// <summary>The same as <see cref="RoutingCatalogFoldersPath"/>.</summary>
		public static string RoutingCatalogFoldersPathName
		{
			get { return RoutingCatalogFoldersPath; }
		}

		/// <summary>The routing catalog of a board that names no catalog of its own.</summary>
		public static string DefaultCatalogFile
		{
			get { return Paths.SharedFolderItem("DefaultRoutingCatalog.xml"); }
		}
	}
}
