using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Transactional;

namespace Sage.Business.ELNETIA
{
	/// <summary>
	/// Opens a company's data files, such as MASTER.JCM, and hands out a file number for each. A
	/// file exists when the company's file scan lists it (ZZ_FILE_SCAN_DATA, names in upper case) and
	/// is corrupt when the corrupt-file scan lists it; files live where the company's file
	/// locations put them.
	/// </summary>
	public class PervasiveFileOpener
	{
		private const string Procedures = "call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;";
		private const string FileExistsCall = Procedures + "spFileExistsZZFileScanData [!String:filename:Default:@filename], [!String:extension:Default:@extension]";
		private const string FileCorruptCall = Procedures + "spFileExistsZZFileScanCorruptData [!String:filename:Default:@filename], [!String:extension:Default:@extension]";
		private const string FileIsNamedCall = Procedures + "spFileIsNamed [!String:fileAbbreviation:Default:@fileAbbreviation]";
		private const string FileLocationsCall = "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;CTLFileLocations";

		private static short _lastFileNumber;
		private static readonly Dictionary<short, string> FileNames = new Dictionary<short, string>();

		private readonly AccountingConnectionInfo _connection;
		private readonly bool _reserveFiles;
		private readonly Dictionary<string, short> _openFiles = new Dictionary<string, short>();
		private readonly List<string> _fileList = new List<string>();
		private PervasiveFileOpenerStatus _status = PervasiveFileOpenerStatus.NotFoundNotNeeded;
		private string _fullFileName = string.Empty;
		private short _fileNumber;
		private bool _fileCreated;

		/// <summary>
		/// Opens files of the current session's company.
		/// </summary>
		public PervasiveFileOpener(bool reserveFiles)
		{
			_connection = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection;
			_reserveFiles = reserveFiles;
		}

		public PervasiveFileOpener(string dataFolder, string userName, string password, bool reserveFiles)
		{
			_connection = new AccountingConnectionInfo(dataFolder.TrimEnd('\\', '/'), userName, password);
			_reserveFiles = reserveFiles;
		}

		public PervasiveFileOpenerStatus GetStatus
		{
			get { return _status; }
		}

		public string GetError
		{
			get { return _status == PervasiveFileOpenerStatus.Opened ? string.Empty : string.Format("Unable to open the data file {0}: {1}.", _fullFileName, _status); }
		}

		public short GetFileNumber
		{
			get { return _fileNumber; }
		}

		/// <summary>The name ("MASTER.JCM") of the file that an opener gave that number; null when none did.</summary>
		public static string GetFileName(short fileNumber)
		{
			lock (FileNames)
			{
				string name;
				return FileNames.TryGetValue(fileNumber, out name) ? name : null;
			}
		}

		public string GetFullFileName
		{
			get { return _fullFileName; }
		}

		public bool GetFileCreated
		{
			get { return _fileCreated; }
		}

		/// <summary>
		/// Opens a data file; a missing file is reported as needed or not needed as the caller says.
		/// </summary>
		public PervasiveFileOpenerStatus OpenDataFile(string fileName, bool required)
		{
			_fileCreated = false;
			return Open(fileName, required, false);
		}

		/// <summary>
		/// Opens a data file, creating it empty when it does not exist.
		/// </summary>
		public PervasiveFileOpenerStatus OpenOrCreateDataFile(string fileName, bool required, int fileCode)
		{
			_fileCreated = false;
			return Open(fileName, required, true);
		}

		/// <summary>
		/// Whether the user names the data file of that abbreviation himself.
		/// </summary>
		public bool IsNamedDataFile(string fileAbbreviation)
		{
			return Count(FileIsNamedCall, "@fileAbbreviation", fileAbbreviation) > 0;
		}

		/// <summary>
		/// Checks that the file's type has that file code in the company's file locations; a type
		/// with no location passes.
		/// </summary>
		public PervasiveFileOpenerStatus ValidateFileType(string fileName, int fileCode)
		{
			DataRow location = Location(Path.GetExtension(fileName).TrimStart('.'));
			if (location != null && Convert.ToInt32(location["FILECOD"]) != fileCode)
			{
				_status = PervasiveFileOpenerStatus.WrongFileType;
			}
			return _status;
		}

		public void AddDataFileToFileList(string fileName)
		{
			_fileList.Add(fileName);
		}

		/// <summary>
		/// Opens every listed file, stopping at the first that can't be opened.
		/// </summary>
		public bool EnsureFileListAccessibility()
		{
			foreach (string fileName in _fileList)
			{
				PervasiveFileOpenerStatus status = OpenDataFile(fileName, true);
				if (status != PervasiveFileOpenerStatus.Opened && status != PervasiveFileOpenerStatus.AlreadyOpen)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Gives back every file this opener opened.
		/// </summary>
		public void ReleaseFiles()
		{
			_openFiles.Clear();
		}

		private PervasiveFileOpenerStatus Open(string fileName, bool required, bool create)
		{
			string name = Path.GetFileNameWithoutExtension(fileName).ToUpperInvariant();
			string extension = Path.GetExtension(fileName).TrimStart('.').ToUpperInvariant();
			DataRow location = Location(extension);
			string folder = location == null ? string.Empty : Convert.ToString(location["DATAPTH"]).Trim();
			_fullFileName = Path.Combine(folder.Length == 0 ? _connection.Database : folder, name + "." + extension);

			string key = name + "." + extension;
			if (_openFiles.TryGetValue(key, out _fileNumber))
			{
				return _status = PervasiveFileOpenerStatus.AlreadyOpen;
			}

			try
			{
				if (Count(FileExistsCall, "@filename", name, "@extension", extension) == 0)
				{
					if (!create)
					{
						return _status = required ? PervasiveFileOpenerStatus.NotFoundNeeded : PervasiveFileOpenerStatus.NotFoundNotNeeded;
					}
					CreateFile(name, extension);
					_fileCreated = true;
				}
				else if (Count(FileCorruptCall, "@filename", name, "@extension", extension) > 0)
				{
					return _status = PervasiveFileOpenerStatus.Corrupt;
				}
			}
			catch (TSMarshalDataException e)
			{
				return _status = FromErrorCode(e.GetErrorCode());
			}

			lock (FileNames)
			{
				_fileNumber = ++_lastFileNumber;
				FileNames[_fileNumber] = key;
			}
			_openFiles[key] = _fileNumber;
			return _status = PervasiveFileOpenerStatus.Opened;
		}

		private static PervasiveFileOpenerStatus FromErrorCode(tsErrorCodes code)
		{
			switch (code)
			{
				case tsErrorCodes.EO_LOCKED:
					return PervasiveFileOpenerStatus.Locked;
				case tsErrorCodes.EO_CORRUPT:
					return PervasiveFileOpenerStatus.Corrupt;
				case tsErrorCodes.EO_INCOMPATIBLE_VERSION:
					return PervasiveFileOpenerStatus.NeedsUpgrade;
				default:
					return PervasiveFileOpenerStatus.NeedsAccess;
			}
		}

		private void CreateFile(string name, string extension)
		{
			using (tsDbConnection connection = new tsDbConnection(_connection.ConnectionString))
			{
				connection.Open();
				Hashtable values = new Hashtable();
				values["FILENAME"] = name;
				values["EXTENSION"] = extension;
				int recordsAffected;
				connection.Transactional.ExecuteNonQuery("ZZ_FILE_SCAN_DATA", "", new Hashtable(), values, QueryType.Insert, out recordsAffected);
			}
		}

		private DataRow Location(string extension)
		{
			foreach (DataRow row in CompanyDataCommand.Execute(_connection, FileLocationsCall).Rows)
			{
				if (string.Equals(Convert.ToString(row["FILEABR"]).Trim(), extension, StringComparison.OrdinalIgnoreCase))
				{
					return row;
				}
			}
			return null;
		}

		private int Count(string callString, params object[] namesAndValues)
		{
			DataTable table = CompanyDataCommand.Execute(_connection, callString, namesAndValues);
			return table.Rows.Count == 0 ? 0 : Convert.ToInt32(table.Rows[0][0]);
		}
	}
}
