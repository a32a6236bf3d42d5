/*
 * Watches the Pervasive data folders and the global accounting folder for changed data files. Each
 * change it accepts goes on Program.PervasiveFileChangeQueue as a Modified entry, keyed by the
 * file's short name. Start converts the data folder from a UNC path to a local one, then launches
 * eight background tasks. The SMData, POIVData, data root and global folders each get one task for
 * the base pattern and one for segment files. Both watcher loops filter through
 * ShouldFileBeEnqueued, which the trace log monitor also calls, and shorten names through one
 * cache shared under a lock.
 */
#region Using
using Newtonsoft.Json.Serialization;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using Sage.GeneratedORM.Replicator;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
#endregion

namespace Sage.JalroBex.Replicator
{
	public static class MKDFileMonitor
	{
		#region Static Variables

		static object ShortNameCacheLock = new object();
		/// <summary>
		/// Maps a full long path to the short name Sage.IO.File.ShortName returned for it. Entries
		/// are only added, never removed, and ShortNameCacheLock guards it because all watcher
		/// tasks convert names at once.
		/// </summary>
		static Dictionary<string, string> ShortNameCache = new Dictionary<string, string>();

		#endregion // Static Variables

		#region Methods

		/// <summary>
		/// Each task stays inside its watcher loop until Program.exitSystem is set, so Start
		/// returns at once and the tasks run in the background. The data folder is converted once
		/// here and shared by the first six tasks.
		/// </summary>
		public static void Start(Database_Setting database_Setting)
		{
			string sDataPath = ConvertFromUNC(database_Setting.PervasiveDataFolder);

			Task.Run(() =>
			{
				string smDataDirectory = Path.Combine(sDataPath, "SMData");

				Sage.Diagnostics.Log.SetCurrentThreadName("DAT SMData File watcher");

				WatchForFile(smDataDirectory, "*.DAT");
			});

			Task.Run(() =>
			{
				string smDataDirectory = Path.Combine(sDataPath, "SMData");

				Sage.Diagnostics.Log.SetCurrentThreadName("DAT SMData File segment watcher");

				// Segment watchers get the extension with a leading dot and no wildcard, because
				// it replaces the segment extension rather than filtering names.
				WatchForSegmentFile(smDataDirectory, ".DAT");
			});

			Task.Run(() =>
			{
				string poivDataDirectory = Path.Combine(sDataPath, "POIVData");

				Diagnostics.Log.SetCurrentThreadName("DAT POIVData File watcher");
				WatchForFile(poivDataDirectory, "*.DAT");
			});

			Task.Run(() =>
			{
				string poivDataDirectory = Path.Combine(sDataPath, "POIVData");

				Diagnostics.Log.SetCurrentThreadName("DAT POIVData File segment watcher");
				WatchForSegmentFile(poivDataDirectory, ".DAT");
			});

			Task.Run(() =>
			{
				Diagnostics.Log.SetCurrentThreadName("MKD Company File watcher");

				WatchForFile(sDataPath, "*.mkd");
			});

			Task.Run(() =>
			{
				Diagnostics.Log.SetCurrentThreadName("MKD Company File segment watcher");

				WatchForSegmentFile(sDataPath, ".MKD");
			});

			Task.Run(() =>
			{
				Diagnostics.Log.SetCurrentThreadName("MKD Global File watcher");

				WatchForFile(Path.Combine(Sage.Environment.Sage300ELNETIA.ApplicationDataDirectory, "Accounting", "Global"), "*.mkd");
			});

			Task.Run(() =>
			{
				Diagnostics.Log.SetCurrentThreadName("MKD Global File segment watcher");

				WatchForSegmentFile(Path.Combine(Sage.Environment.Sage300ELNETIA.ApplicationDataDirectory, "Accounting", "Global"), ".MKD");
			});
		}

		/// <summary>
		/// Turns a \\server\share\rest path into the local path of that share by asking WMI on the
		/// server for the Win32_Share with that name. For \\srv\acct\co, the parts are srv, acct
		/// and co; if share acct has path D:\Shares\Acct, the result is D:\Shares\Acct\co. Paths
		/// without the leading double backslash come back unchanged.
		/// </summary>
		private static string ConvertFromUNC(string path)
		{
			if (!path.StartsWith(@"\\"))
			{
				return path;
			}
			path = path.Replace(@"\\", String.Empty);
			String[] unc = path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

			System.Management.ManagementScope scope = new System.Management.ManagementScope(@"\\" + unc[0] + @"\root\cimv2");
			System.Management.SelectQuery q = new System.Management.SelectQuery(@"Select * From Win32_Share Where Name = '" + unc[1].Replace("'", "\\'") + "'");
			System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(scope, q);
			String _path = String.Empty;

			// If several shares match, the last one's path is used; if none match, the path stays
			// empty and only the remaining parts are appended.
			foreach (System.Management.ManagementObject o in searcher.Get())
			{
				_path = o["path"].ToString();
			}

			for (int i = 2; i < unc.Length; i++)
			{
				// A separator is added only when the share path does not already end with one, so
				// D:\ plus co gives D:\co.
				_path = _path.EndsWith("\\") ? _path + unc[i] : _path + "\\" + unc[i];
			}
			return _path;
		}

		/// <summary>
		/// Polls every 500 ms until the directory appears or the exit flag is set, then blocks on a
		/// FileSystemWatcher for all change types, including subfolders. WaitForChanged has no
		/// timeout, so Program.exitSystem is checked only after each change returns.
		/// </summary>
		private static void WatchForFile(string directory, string pattern)
		{
			if (!Directory.Exists(directory))
			{
				Diagnostics.Log.Information("Waiting for “" + directory + "” to exist.");

				while (!Directory.Exists(directory) && !Program.exitSystem)
				{
					Thread.Sleep(500);
				}
			}

			if (Directory.Exists(directory))
			{
				FileSystemWatcher watcher = new FileSystemWatcher(directory, pattern);

				watcher.IncludeSubdirectories = true;
				watcher.EnableRaisingEvents = true;

				Diagnostics.Log.Information("Blocked waiting for changes to “" + watcher.Filter + "” files in “" + watcher.Path + "”");

				while (!Program.exitSystem)
				{
					WaitForChangedResult result = watcher.WaitForChanged(WatcherChangeTypes.All);
					string fileName = Path.Combine(watcher.Path, result.Name);

					if (ShouldFileBeEnqueued(fileName))
					{
						Diagnostics.Log.Information("Change detected by MKD File Monitor in “{0}”.", fileName);
						fileName = GetShortName(fileName);
						Program.PervasiveFileChangeQueue.Add(new PervasiveDataFileChange(fileName, PervasiveDataFileChange.ChangeType.Modified));
						Diagnostics.Log.Information("Requested change queue for “{0}”.", fileName);
					}
				}
			}
		}

		/// <summary>
		/// Works like WatchForFile, but watches files whose extension is ^ followed by two
		/// characters and queues the base file instead. For NAME.^01 with extension .MKD, the
		/// queued name is NAME.MKD in the same folder, built from the short name's stem. A change
		/// to any segment is therefore reported against its main file.
		/// </summary>
		private static void WatchForSegmentFile(string directory, string extension)
		{
			if (!Directory.Exists(directory))
			{
				Diagnostics.Log.Information("Waiting for “" + directory + "” to exist.");

				while (!Directory.Exists(directory) && !Program.exitSystem)
				{
					Thread.Sleep(500);
				}
			}

			if (Directory.Exists(directory))
			{
				FileSystemWatcher watcher = new FileSystemWatcher(directory, "*.^??");

				watcher.IncludeSubdirectories = true;
				watcher.EnableRaisingEvents = true;

				Diagnostics.Log.Information("Blocked waiting for changes to “" + watcher.Filter + "” files in “" + watcher.Path + "”");

				while (!Program.exitSystem)
				{
					WaitForChangedResult result = watcher.WaitForChanged(WatcherChangeTypes.All);
					string fileName = Path.Combine(watcher.Path, result.Name);

					if (ShouldFileBeEnqueued(fileName))
					{
						Diagnostics.Log.Information("Change detected by MKD File Monitor in “{0}”.", fileName);
						fileName = GetShortName(fileName);
						string name = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + extension.ToUpperInvariant());
						Program.PervasiveFileChangeQueue.Add(new PervasiveDataFileChange(name, PervasiveDataFileChange.ChangeType.Modified));
						Diagnostics.Log.Information("Requested change queue for “{0}”.", name);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the cached short name for a path, and calls Sage.IO.File.ShortName only on the
		/// first request for that exact string. The dictionary compares case-sensitively, so
		/// differently cased paths get separate entries.
		/// </summary>
		private static string GetShortName(string longName)
		{
			lock (ShortNameCacheLock)
			{
				string shortName;

				if (!ShortNameCache.TryGetValue(longName, out shortName))
				{
					shortName = Sage.IO.File.ShortName(longName);
					ShortNameCache.Add(longName, shortName);
				}

				Diagnostics.Log.Trace("Long file name “" + longName + "” converted to short name “" + shortName + "”.");

				return shortName;
			}
		}

		/// <summary>
		/// Decides whether a changed file is queued, comparing in upper case. The EnqueueAllFiles
		/// setting accepts everything. Otherwise, paths containing a backslash followed by QLM_,
		/// QXM_ or QCM_ are refused, and then each line of ChangeQueueExclusions is matched as a
		/// plain substring. For example, the line \TEMP\ refuses D:\DATA\TEMP\A.DAT.
		/// </summary>
		public static bool ShouldFileBeEnqueued(string fileName)
		{
			using (new ScopeLogger("Trace"))
			{
				bool shouldBeEnqueued = true;

				fileName = fileName.ToUpperInvariant();

				if (GlobalSettings.Application.IsSet("EnqueueAllFiles"))
				{
					return true;
				}

				if (fileName.Contains(@"\QLM_"))
				{
					shouldBeEnqueued = false;
				}
				else if (fileName.Contains(@"\QXM_"))
				{
					shouldBeEnqueued = false;
				}
				else if (fileName.Contains(@"\QCM_"))
				{
					shouldBeEnqueued = false;
				}
				else if (shouldBeEnqueued)
				{
					// The setting is split on CR, LF and CRLF with empty entries dropped, so a
					// blank line never becomes an empty pattern that every path contains.
					foreach (string changeQueueExclusion in GlobalSettings.Application.GetSetting("ChangeQueueExclusions").ToUpperInvariant().Split(new string[] { "\r", "\n", "\r\n", System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
					{
						if (fileName.Contains(changeQueueExclusion))
						{
							shouldBeEnqueued = false;
							break;
						}
					}
				}

				if (!shouldBeEnqueued)
				{
					Log.Trace("“" + fileName + "” excluded from change queue.");
				}

				return shouldBeEnqueued;
			}
		}
		#endregion  // Methods
	}
}
