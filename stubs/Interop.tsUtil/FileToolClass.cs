// Stand-in for the tsUtil COM server's file tool (coclass FileTool), which is not available here. Mono
// can't activate COM classes, so this managed class is compiled into 015's Interop.tsUtil assembly in
// place of the COM wrapper. It copies, moves, deletes and renames files, and embeds files in archives
// (zip files, see ArchiveFile). Failures are COMExceptions carrying the tsUtilityErrors codes.
using System.IO;
using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	[ClassInterface(ClassInterfaceType.None)]
	public class FileToolClass : tsIFileTool, FileTool
	{
		public virtual void Copy(Filenames some_filenames, string destination)
		{
			PreValidateCopy(some_filenames, destination);
			foreach (string name in some_filenames)
			{
				File.Copy(name, Path.Combine(destination, Path.GetFileName(name)), true);
			}
		}

		public virtual void Move(Filenames some_filenames, string destination)
		{
			PreValidateMove(some_filenames, destination);
			foreach (string name in some_filenames)
			{
				string target = Path.Combine(destination, Path.GetFileName(name));
				File.Delete(target);
				File.Move(name, target);
			}
		}

		/// <summary>Adds the files to the archive named by destination, which is made when it doesn't exist.</summary>
		public virtual void Embed(Filenames some_filenames, string destination)
		{
			PreValidateEmbed(some_filenames, destination);
			Archive archive = File.Exists(destination) ? OpenArchive(destination) : NewArchive(destination);
			try
			{
				archive.Add(some_filenames);
			}
			finally
			{
				archive.Close();
			}
		}

		public virtual void Delete(Filenames some_filenames)
		{
			PreValidateDelete(some_filenames);
			foreach (string name in some_filenames)
			{
				File.Delete(name);
			}
		}

		/// <summary>Gives the one file a new name in its folder, keeping its extension.</summary>
		public virtual void Rename(Filenames one_filename, string new_basename)
		{
			PreValidateRename(one_filename, new_basename);
			foreach (string name in one_filename)
			{
				File.Move(name, Path.Combine(Path.GetDirectoryName(name), new_basename + Path.GetExtension(name)));
			}
		}

		public virtual Archive NewArchive(string a_filename)
		{
			ArchiveFile archive = new ArchiveFile();
			archive.New(a_filename);
			return archive;
		}

		public virtual Archive OpenArchive(string a_filename)
		{
			ArchiveFile archive = new ArchiveFile();
			archive.Open(a_filename);
			return archive;
		}

		public virtual void PreValidateCopy(Filenames some_filenames, string destination)
		{
			RequireFiles(some_filenames);
			if (!Directory.Exists(destination))
			{
				throw Error(tsUtilityErrors.TSUTIL_E_NO_WRITE_ACCESS, destination);
			}
		}

		public virtual void PreValidateMove(Filenames some_filenames, string destination)
		{
			PreValidateCopy(some_filenames, destination);
		}

		public virtual void PreValidateEmbed(Filenames some_filenames, string destination)
		{
			RequireFiles(some_filenames);
			if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(destination))))
			{
				throw Error(tsUtilityErrors.TSUTIL_E_NO_WRITE_ACCESS, destination);
			}
		}

		public virtual void PreValidateDelete(Filenames some_filenames)
		{
			RequireFiles(some_filenames);
		}

		public virtual void PreValidateRename(Filenames one_filename, string new_basename)
		{
			int count = RequireFiles(one_filename);
			if (count != 1)
			{
				throw Error(tsUtilityErrors.TSUTIL_E_RENAME_MULTIPLE, new_basename);
			}
			if (new_basename.IndexOfAny(new char[] { '/', '\\' }) >= 0)
			{
				throw Error(tsUtilityErrors.TSUTIL_E_RENAME_PATH, new_basename);
			}
		}

		private static int RequireFiles(Filenames names)
		{
			int count = 0;
			foreach (string name in names)
			{
				if (!File.Exists(name))
				{
					throw Error(tsUtilityErrors.TSUTIL_E_UNEXPECTED, name);
				}
				count++;
			}
			return count;
		}

		internal static COMException Error(tsUtilityErrors code, string path)
		{
			return new COMException(string.Format("{0}: {1}", code, path), (int)code);
		}
	}
}
