/*
 * Keeps one FileSystemWatcher per folder and routes its Created, Deleted and Changed events to the
 * subclass's OnFolderChanges; Renamed is not subscribed. Because no SynchronizingObject is set,
 * those events arrive on a worker thread rather than the UI thread.
 */
using System;
using System.IO;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for FileSystemFolderBase.
	/// </summary>
	public abstract class FileSystemFolderBase : TaskFolderBase
	{
		#region Fields
		private FileSystemWatcher _watcher;
		#endregion // end Fields

		#region operations

		protected virtual void InitializeWatcher(string folder)
		{
			_watcher = new FileSystemWatcher(folder);
			_watcher.Created += new FileSystemEventHandler(OnFolderChanges);
			_watcher.Deleted += new FileSystemEventHandler(OnFolderChanges);
			_watcher.Changed += new FileSystemEventHandler(OnFolderChanges);
			_watcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Unlike InitializeWatcher, this watcher gets no handlers and is not enabled, so it
		/// reports nothing until it is configured through the property.
		/// </summary>
		protected void CreateWatcher(string folder)
		{
			_watcher = new FileSystemWatcher(folder);
		}

		protected abstract void OnFolderChanges(object sender, FileSystemEventArgs arguments);

		#endregion // end operations

		#region Properties

		protected FileSystemWatcher FileSystemWatcher
		{
			get 
			{
				if (_watcher == null)
				{
                    throw new InvalidOperationException(Strings.FileSystemWatcherObjectIsNull);
				}

				return _watcher;
			}
		}

		#endregion // end Properties
	}
}
