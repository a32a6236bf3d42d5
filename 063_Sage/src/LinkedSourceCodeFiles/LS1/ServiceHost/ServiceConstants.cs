/*
 * Derives the Windows service identity from the executing assembly's version and the library
 * layout. This covers its name, file name, display name, readiness mutex name and executable path.
 */
using System;
using System.Reflection;
using System.Globalization;
using Sage.Configuration;
using System.IO;


namespace Sage.LinkedSourceCodeFiles.LS1.ServiceHost
{
	internal static class ServiceConstants
	{
		public const string ServiceName = "JallaNor.ServiceHost";
		public const string ServiceFilename = ServiceName + ".exe";

		public static string ServiceVersion
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", version.Major, version.Minor);
			}
		}

		public static string ServiceDisplayName
		{
			get
			{
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				return string.Format(CultureInfo.InvariantCulture, "Sage Service Host (v{0}.{1})", version.Major, version.Minor);
			}
		}

		/// <summary>
		/// The Global\ prefix puts the mutex in the namespace shared across sessions, and the
		/// version in the name gives each major.minor its own mutex.
		/// </summary>
		public static string ServiceHostReadyMutexName
		{
			get { return string.Format(CultureInfo.InvariantCulture, @"Global\__JallaNor.ServiceHost.{0}_READY", ServiceVersion); }
		}

		/// <summary>
		/// The executable lives in the unversioned common files folder under the shared libraries
		/// location.
		/// </summary>
		public static string ServiceExeFilePath
		{
			get { return Path.Combine(LibraryConstants.LibraryCommonFilesFolder(LibraryManager.SharedLibrariesLocation), ServiceFilename); }
		}
	}
}
