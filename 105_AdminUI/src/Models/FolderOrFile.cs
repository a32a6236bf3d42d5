/*
 * A path tagged as folder or file, fixed at creation: the private constructor means instances come
 * only from GetFolder or GetFile, IsFile is the negation of IsFolder, and ToString returns the
 * bare path for display.
 */
namespace AdminUI.Models
{
	public class FolderOrFile
	{
		private string _path;
		private bool _isFolder;

		private FolderOrFile(string path, bool folder)
		{
			_path = path;
			_isFolder = folder;
		}

		public string Path
		{
			get { return _path; }
		}

		public bool IsFile
		{
			get { return !_isFolder; }
		}

		public bool IsFolder
		{
			get { return _isFolder; }
		}

		public static FolderOrFile GetFolder(string path)
		{
			return new FolderOrFile(path, true);
		}

		public static FolderOrFile GetFile(string path)
		{
			return new FolderOrFile(path, false);
		}

		public override string ToString()
		{
			return _path;
		}
	}
}
