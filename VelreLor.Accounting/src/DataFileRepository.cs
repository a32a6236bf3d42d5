using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.IO;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;

namespace VelreLor.Accounting
{
	/// <summary>
	/// A repository over the records of one company data file that a PervasiveFileOpener opened: the
	/// records of MASTER.JCM's "JOB" are the table JCM_MASTER__JOB of the company database. OpenSession
	/// connects to the folder and gives the file the record tables this repository reads and writes.
	/// </summary>
	public abstract class DataFileRepository : IDisposable
	{
		private tsDbConnection _connection;
		private string _prefix;

		/// <summary>Each record table: "RECORD (FIELD TYPE, ...)".</summary>
		protected abstract string[] Records { get; }

		public void OpenSession(string dataFolder, short fileNumber)
		{
			string file = PervasiveFileOpener.GetFileName(fileNumber);
			if (file == null)
			{
				throw new DataException(string.Format("Data file {0} is not open.", fileNumber));
			}
			_prefix = (Path.GetExtension(file).TrimStart('.') + "_" + Path.GetFileNameWithoutExtension(file)).ToUpperInvariant();
			Dispose();
			_connection = new tsDbConnection("dbq=" + dataFolder);
			_connection.Open();
			foreach (string record in Records)
			{
				Execute("CREATE TABLE IF NOT EXISTS " + _prefix + "__" + record.Trim());
			}
		}

		/// <summary>The table of a record of the file.</summary>
		protected string Table(string record)
		{
			if (_connection == null)
			{
				throw new InvalidOperationException(GetType().Name + " has no open session.");
			}
			return _prefix + "__" + record;
		}

		/// <summary>The records that the filter selects; its names that are given values are parameters.</summary>
		protected DataTable Scan(string record, string filter, params object[] namesAndValues)
		{
			return _connection.Transactional.ExecuteScan(Table(record), filter, Parameters(namesAndValues), null, new StringCollection(), null, LockAction.None, "");
		}

		protected int Write(string record, QueryType queryType, Hashtable values, string filter, params object[] namesAndValues)
		{
			int affected;
			_connection.Transactional.ExecuteNonQuery(Table(record), filter, Parameters(namesAndValues), values, queryType, out affected);
			return affected;
		}

		public static Hashtable Parameters(params object[] namesAndValues)
		{
			Hashtable parameters = new Hashtable();
			for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
			{
				parameters[namesAndValues[i]] = namesAndValues[i + 1] ?? "";
			}
			return parameters;
		}

		protected static string Text(DataRow row, string field)
		{
			return row[field] is DBNull ? "" : Convert.ToString(row[field]);
		}

		private void Execute(string sql)
		{
			using (DbCommand command = _connection.CreateCommand())
			{
				command.CommandText = sql;
				command.ExecuteNonQuery();
			}
		}

		public void Dispose()
		{
			if (_connection != null)
			{
				_connection.Dispose();
				_connection = null;
			}
		}
	}
}
