using System;
using System.IO;
using System.IO.Compression;

namespace ZipUtil
{
	/// <summary>
	/// A zip archive (the .xip sample-data files) opened for extraction, reporting its progress.
	/// </summary>
	public class gZipFile
	{
		private ZipArchive _archive;

		public event UnzipProgressEventHandler UnzipProgress;

		public gZipFile(string fileName)
		{
			_archive = ZipFile.OpenRead(fileName);
		}

		/// <summary>
		/// Extracts every entry under the folder, keeping the archive's folders and overwriting files,
		/// and raises UnzipProgress (0 to 100) after each one.
		/// </summary>
		public void ExtractAll(string directory)
		{
			string root = Path.GetFullPath(directory);
			int count = _archive.Entries.Count;
			int done = 0;
			foreach (ZipArchiveEntry entry in _archive.Entries)
			{
				string target = Path.GetFullPath(Path.Combine(root, entry.FullName.Replace('\\', '/')));
				if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
				{
					throw new IOException("Entry is outside the target folder: " + entry.FullName);
				}
				if (entry.FullName.EndsWith("/") || entry.FullName.EndsWith("\\"))
				{
					Directory.CreateDirectory(target);
				}
				else
				{
					Directory.CreateDirectory(Path.GetDirectoryName(target));
					entry.ExtractToFile(target, true);
				}
				done++;
				UnzipProgress?.Invoke(this, new UnzipProgressEventArgs(done * 100 / count, entry.FullName));
			}
		}

		public void Close()
		{
			if (_archive != null)
			{
				_archive.Dispose();
				_archive = null;
			}
		}
	}
}
