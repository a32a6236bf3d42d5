using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The file locations of the company's control file (CTL_TS_FILE_LOCATIONS): where each kind of data file is kept.</summary>
	public class CTLRepository : IDisposable
	{
		private tsDbConnection _connection;

		/// <summary>Connects to the company data folder; the control file's number is the one its opener gave.</summary>
		public void OpenSession(string dataFolder, short fileNumber)
		{
			Dispose();
			_connection = new tsDbConnection("dbq=" + dataFolder);
			_connection.Open();
		}

		public IEnumerable<IControlFileLocations> GetFileLocations()
		{
			List<IControlFileLocations> locations = new List<IControlFileLocations>();
			foreach (DataRow row in _connection.Transactional.ExecuteScan("CTL_TS_FILE_LOCATIONS", "", new Hashtable(), null, new StringCollection(), null, LockAction.None, "").Rows)
				locations.Add(new ControlFileLocations { FileAbbreviation = Convert.ToString(row["FILEABR"]).Trim(), DataPath = Convert.ToString(row["DATAPTH"]).Trim() });
			return locations;
		}

		public void Dispose()
		{
			if (_connection != null)
				_connection.Close();
			_connection = null;
		}
	}
}
