using System;
using System.Collections.Generic;

namespace VelreLor.Accounting
{
	/// <summary>
	/// Opens the company's data files by name and extension ("master", "cmm" is MASTER.CMM) and hands
	/// out a file number for each. In the company database a file's records are kept in the tables
	/// named "&lt;EXT&gt;_&lt;NAME&gt;__&lt;record&gt;", e.g. CMM_MASTER__BANK_ACCOUNT.
	/// </summary>
	public class FileOpenerUtility
	{
		private static readonly Dictionary<short, string> OpenFiles = new Dictionary<short, string>();
		private static short _lastFileNumber;

		public FileOpenerUtility()
		{
		}

		/// <summary>Opens the files of that company data folder, for that user.</summary>
		public FileOpenerUtility(string dataFolder, string userName, string password)
		{
		}

		public short OpenDataFile(string name, string extension)
		{
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(extension))
			{
				throw new ArgumentException("A data file needs a name and an extension.");
			}
			lock (OpenFiles)
			{
				_lastFileNumber++;
				OpenFiles[_lastFileNumber] = (extension + "_" + name).ToUpperInvariant();
				return _lastFileNumber;
			}
		}

		public void CloseDataFile(short fileNumber)
		{
			lock (OpenFiles)
			{
				OpenFiles.Remove(fileNumber);
			}
		}

		/// <summary>The table prefix of an open data file.</summary>
		internal static string TablePrefix(short fileNumber)
		{
			lock (OpenFiles)
			{
				string prefix;
				if (!OpenFiles.TryGetValue(fileNumber, out prefix))
				{
					throw new InvalidOperationException(string.Format("Data file {0} is not open.", fileNumber));
				}
				return prefix;
			}
		}
	}
}
