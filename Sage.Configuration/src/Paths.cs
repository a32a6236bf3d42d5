using System;
using System.IO;

namespace Sage.Configuration
{
	/// <summary>
	/// Folders of the installation. The shared folder is the folder of the running assemblies (the
	/// one holding Sage.Configuration.dll); the other folders come from environment settings that
	/// point at folders on this machine, with a default when a setting is not given:
	/// SAGE_ACCOUNTING_FOLDER (accounting programs, default the shared folder), SAGE_DATA_FOLDER
	/// (accounting application data, default the user's local application data folder + "Sage"),
	/// SAGE_HELP_FOLDER (default shared\Help), SAGE_ESTIMATING_FOLDER (default the shared folder),
	/// SAGE_SYSTEM_MODE (Standalone or Enterprise, default Standalone) and SAGE_WORKSTATION
	/// (true when this machine is a workstation, default false).
	/// </summary>
	public static partial class Paths
	{
		private static readonly AccountingPaths _accounting = new AccountingPaths();

		/// <summary>The accounting folders and system mode.</summary>
		public static AccountingPaths Accounting
		{
			get { return _accounting; }
		}

		/// <summary>The folder of the running assemblies, which tspath://shared names.</summary>
		public static string SharedFolder
		{
			get { return Path.GetDirectoryName(typeof(Paths).Assembly.Location); }
		}

		public static string SharedFolderItem(string item)
		{
			return Combine(SharedFolder, item);
		}

		public static string HelpFolder
		{
			get { return Setting("SAGE_HELP_FOLDER", Path.Combine(SharedFolder, "Help")); }
		}

		public static string HelpFolderItem(string item)
		{
			return Combine(HelpFolder, item);
		}

		/// <summary>The product's documents, in the shared folder.</summary>
		public static string DocumentsFolder
		{
			get { return Path.Combine(SharedFolder, "Documents"); }
		}

		public static string DocumentsFolderItem(string item)
		{
			return Combine(DocumentsFolder, item);
		}

		public static string TempFolder
		{
			get { return Path.GetTempPath(); }
		}

		/// <summary>The user's own MINOVIO folder under his documents folder.</summary>
		public static string MyDocumentsMINOVIOFolder
		{
			get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), "MINOVIO"); }
		}

		/// <summary>True when this machine is set up as a workstation of a server (SAGE_WORKSTATION).</summary>
		public static bool IsWorkstation
		{
			get
			{
				string value = System.Environment.GetEnvironmentVariable("SAGE_WORKSTATION");
				return value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>A subfolder of the shared configuration folder.</summary>
		public static string ConfigSubFolder(string name)
		{
			return Combine(LibraryManager.SharedConfigLocation, name);
		}

		/// <summary>Resolves a tspath url to a path; see <see cref="PathRegistrar.ResolveUrl"/>.</summary>
		public static string ResolveUrl(string url)
		{
			return PathRegistrar.ResolveUrl(url);
		}

		internal static string Setting(string name, string defaultFolder)
		{
			string value = System.Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(value) ? defaultFolder : value;
		}

		/// <summary>
		/// Joins a folder and a relative item that callers may write with either separator.
		/// </summary>
		internal static string Combine(string folder, string item)
		{
			return Path.Combine(folder, item.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar));
		}
	}
}
