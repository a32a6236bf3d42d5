/*
 * Keeps, for each destination data centre, the last EFT file-creation number and a LOCKED flag in
 * one table of an open data file. OpenSession must run first, because every other method uses the
 * connection and the table name it sets up. Reads and writes go through Scan and the Transactional
 * layer with the destination passed as the __dest parameter. _lockedDestination remembers the
 * record this instance has flagged, which lets UpdateLastNumber write to that record whatever its
 * flag is. Every other record can be updated only while its LOCKED is 0.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Transactional;

namespace VelreLor.Accounting
{
	/// <summary>
	/// The last EFT file-creation number of each destination data centre, a record of the cash
	/// management master file (CMM_MASTER__EFT_FILE_CREATION), read and written through the data layer.
	/// A locked record can't be locked or updated by another repository until it is unlocked.
	/// </summary>
	public class CMMasterRepository
	{
		/// <summary>
		/// Every query selects by destination through this filter, and Parameters binds __dest to
		/// the value.
		/// </summary>
		private const string Filter = "DESTINATION_DATA_CENTRE = __dest";

		private tsDbConnection _connection;
		private string _table;
		/// <summary>
		/// The destination whose record this instance has set to LOCKED = 1; null while it holds
		/// none.
		/// </summary>
		private string _lockedDestination;

		public void OpenSession(string companyDataFolder, short fileNumber)
		{
			// A file opened as ("master", "cmm") has the prefix "CMM_MASTER", which gives the
			// table CMM_MASTER__EFT_FILE_CREATION. TablePrefix throws InvalidOperationException
			// when the file number is not open.
			_table = FileOpenerUtility.TablePrefix(fileNumber) + "__EFT_FILE_CREATION";
			_connection = new tsDbConnection("dbq=" + companyDataFolder);
			_connection.Open();
			using (System.Data.Common.DbCommand command = _connection.CreateCommand())
			{
				// LOCKED defaults to 0, so any row inserted without it starts unlocked.
				command.CommandText = "CREATE TABLE IF NOT EXISTS " + _table +
					" (DESTINATION_DATA_CENTRE TEXT PRIMARY KEY, LAST_FILE_CREATION_NUMBER REAL NOT NULL, LOCKED INTEGER NOT NULL DEFAULT 0)";
				command.ExecuteNonQuery();
			}
		}

		public bool ReadLastNumber(string destinationDataCentre, out double lastNumber)
		{
			// The caller gets 0 when the method returns false.
			lastNumber = 0;
			DataTable rows = Scan(destinationDataCentre);
			if (rows.Rows.Count == 0)
			{
				return false;
			}
			// DESTINATION_DATA_CENTRE is the primary key, so at most one row matches.
			lastNumber = Convert.ToDouble(rows.Rows[0]["LAST_FILE_CREATION_NUMBER"]);
			return true;
		}

		public void WriteLastNumber(string destinationDataCentre, double lastNumber)
		{
			int affected;
			// A missing record is inserted as unlocked; an existing one goes through
			// UpdateLastNumber, which can throw while another holder has it locked.
			if (Scan(destinationDataCentre).Rows.Count == 0)
			{
				Hashtable values = new Hashtable();
				values["DESTINATION_DATA_CENTRE"] = destinationDataCentre;
				values["LAST_FILE_CREATION_NUMBER"] = lastNumber;
				values["LOCKED"] = 0;
				_connection.Transactional.ExecuteNonQuery(_table, "", null, values, QueryType.Insert, out affected);
			}
			else
			{
				UpdateLastNumber(destinationDataCentre, lastNumber);
			}
		}

		/// <summary>
		/// Locks the record. False when there is none; a record locked by another is not available.
		/// </summary>
		public bool LockLastNumber(string destinationDataCentre)
		{
			// Locking the destination this instance already holds succeeds without touching the
			// database.
			if (_lockedDestination != null && _lockedDestination == destinationDataCentre)
			{
				return true;
			}
			if (Scan(destinationDataCentre).Rows.Count == 0)
			{
				return false;
			}
			Hashtable values = new Hashtable();
			values["LOCKED"] = 1;
			int affected;
			// The LOCKED = 0 condition lets only an unlocked row change. An affected count of 0
			// therefore means another holder had already set the flag.
			_connection.Transactional.ExecuteNonQuery(_table, Filter + " AND LOCKED = 0", Parameters(destinationDataCentre), values, QueryType.Update, out affected);
			if (affected == 0)
			{
				throw new TSMarshalDataException("The last file-creation number is locked by another user.", tsErrorCodes.tsERecordNotAvail, _table, null);
			}
			_lockedDestination = destinationDataCentre;
			return true;
		}

		/// <summary>Unlocks the record this repository locked; false when it holds none.</summary>
		public bool UnlockLastNumber()
		{
			if (_lockedDestination == null)
			{
				return false;
			}
			Hashtable values = new Hashtable();
			values["LOCKED"] = 0;
			int affected;
			// The flag is cleared by destination alone, with no LOCKED condition, and only then is
			// the remembered destination dropped.
			_connection.Transactional.ExecuteNonQuery(_table, Filter, Parameters(_lockedDestination), values, QueryType.Update, out affected);
			_lockedDestination = null;
			return true;
		}

		public void UpdateLastNumber(string destinationDataCentre, double lastNumber)
		{
			Hashtable values = new Hashtable();
			values["LAST_FILE_CREATION_NUMBER"] = lastNumber;
			// The record this instance locked is updated by destination alone. Any other record is
			// updated only while unlocked.
			string filter = destinationDataCentre == _lockedDestination ? Filter : Filter + " AND LOCKED = 0";
			int affected;
			_connection.Transactional.ExecuteNonQuery(_table, filter, Parameters(destinationDataCentre), values, QueryType.Update, out affected);
			// An affected count of 0 covers both cases: no such record, or a record locked by
			// someone else.
			if (affected == 0)
			{
				throw new TSMarshalDataException("The last file-creation number is locked by another user or missing.", tsErrorCodes.tsERecordNotAvail, _table, null);
			}
		}

		private DataTable Scan(string destinationDataCentre)
		{
			// The scan takes no lock and ignores LOCKED, so reads see locked records too.
			return _connection.Transactional.ExecuteScan(_table, Filter, Parameters(destinationDataCentre), null, new StringCollection(), null, LockAction.None, "");
		}

		private static Hashtable Parameters(string destinationDataCentre)
		{
			Hashtable parameters = new Hashtable();
			parameters["__dest"] = destinationDataCentre;
			return parameters;
		}
	}
}
