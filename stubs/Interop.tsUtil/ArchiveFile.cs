// Stand-in for the tsUtil COM server's archive (coclass Archive), which is not available here: an
// archive is a zip file (System.IO.Compression). The file tool stand-in hands it out; compiled into 015's
// Interop.tsUtil assembly because Mono can't activate COM classes.
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

namespace Interop.tsUtil
{
	[ClassInterface(ClassInterfaceType.None)]
	public class ArchiveFile : tsIArchive, Archive
	{
		private string _filename;

		public virtual void New(string a_filename)
		{
			if (File.Exists(a_filename))
			{
				throw FileToolClass.Error(tsUtilityErrors.TSUTIL_E_ARCHIVE_EXISTS, a_filename);
			}
			using (ZipFile.Open(a_filename, ZipArchiveMode.Create))
			{
			}
			_filename = a_filename;
		}

		public virtual void Open(string a_filename)
		{
			if (!File.Exists(a_filename))
			{
				throw FileToolClass.Error(tsUtilityErrors.TSUTIL_E_UNEXPECTED, a_filename);
			}
			_filename = a_filename;
		}

		public virtual void Close()
		{
			_filename = null;
		}

		public virtual void Add(Filenames some_filenames)
		{
			PreValidateAdd(some_filenames);
			using (ZipArchive zip = ZipFile.Open(_filename, ZipArchiveMode.Update))
			{
				foreach (string name in some_filenames)
				{
					ZipArchiveEntry old = zip.GetEntry(Path.GetFileName(name));
					if (old != null)
					{
						old.Delete();
					}
					zip.CreateEntryFromFile(name, Path.GetFileName(name));
				}
			}
		}

		/// <summary>Extracts the named members (all of them when the list is empty) into the destination folder.</summary>
		public virtual void Extract(Filenames some_filenames, string destination)
		{
			PreValidateExtract(some_filenames, destination);
			System.Collections.Generic.List<string> wanted = new System.Collections.Generic.List<string>();
			foreach (string name in some_filenames)
			{
				wanted.Add(Path.GetFileName(name));
			}
			using (ZipArchive zip = ZipFile.OpenRead(_filename))
			{
				foreach (ZipArchiveEntry entry in zip.Entries)
				{
					if (wanted.Count == 0 || wanted.Contains(entry.Name))
					{
						entry.ExtractToFile(Path.Combine(destination, entry.Name), true);
					}
				}
			}
		}

		public virtual void PreValidateAdd(Filenames some_filenames)
		{
			RequireOpen();
			foreach (string name in some_filenames)
			{
				if (!File.Exists(name))
				{
					throw FileToolClass.Error(tsUtilityErrors.TSUTIL_E_UNEXPECTED, name);
				}
			}
		}

		public virtual void PreValidateExtract(Filenames some_filenames, string destination)
		{
			RequireOpen();
			if (!Directory.Exists(destination))
			{
				throw FileToolClass.Error(tsUtilityErrors.TSUTIL_E_NO_WRITE_ACCESS, destination);
			}
		}

		private void RequireOpen()
		{
			if (_filename == null)
			{
				throw FileToolClass.Error(tsUtilityErrors.TSUTIL_E_UNEXPECTED, "no archive is open");
			}
		}
	}
}
