using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using Sage.Business.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;

namespace VelreLor.DatabaseConnection.Pervasive
{
	/// <summary>
	/// A connection to a company data folder. Made with a user and password, it connects that user to the
	/// folder (the session and its log-in) until it is disposed. Data files are known by their upper-case
	/// names; one that isn't given a number is opened when it is asked for.
	/// </summary>
	public class PervasiveConnect : IPervasiveConnect
	{
		private readonly Dictionary<string, short> _files = new Dictionary<string, short>(StringComparer.OrdinalIgnoreCase);
		private DataConnectionProvider _connection;
		private PervasiveFileOpener _opener;

		public PervasiveConnect()
		{
		}

		public PervasiveConnect(string userName, SecureString password, string dataFolder)
		{
			this.dataFolder = dataFolder;
			_connection = new DataConnectionProvider(userName, password, dataFolder);
			_connection.EstablishConnection();
		}

		public string dataFolder { get; set; }

		public void SetFileNum(string fileName, int fileNumber, int openMode = 0)
		{
			_files[fileName] = (short)fileNumber;
		}

		public short GetFileNum(string fileName)
		{
			short number;
			if (_files.TryGetValue(fileName, out number))
			{
				return number;
			}
			if (_opener == null)
			{
				_opener = _connection == null ? new PervasiveFileOpener(dataFolder, "", "", true) : new PervasiveFileOpener(true);
			}
			PervasiveFileOpenerStatus status = _opener.OpenDataFile(fileName, true);
			if (status != PervasiveFileOpenerStatus.Opened && status != PervasiveFileOpenerStatus.AlreadyOpen)
			{
				throw new DataException(_opener.GetError);
			}
			return _files[fileName] = _opener.GetFileNumber;
		}

		public void Dispose()
		{
			if (_opener != null)
			{
				_opener.ReleaseFiles();
				_opener = null;
			}
			_files.Clear();
			if (_connection != null)
			{
				_connection.Dispose();
				_connection = null;
			}
		}
	}
}
