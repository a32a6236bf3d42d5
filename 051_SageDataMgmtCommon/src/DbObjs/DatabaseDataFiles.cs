/*
 * Holds the files that belong to one named database, plus a description, and finds them by file
 * type. The name and description are fixed at construction. The file list starts empty and can be
 * filled, or swapped through DataFiles, before GetDatabaseFile scans it in order.
 */
using System.Collections.ObjectModel;

namespace Sage.DataMgmtCommon.DbObjs
{
	/// <summary>
	/// A collection of database files.
	/// </summary>
	public class DatabaseDataFiles
	{
		#region Constructors

		public DatabaseDataFiles(string databaseName, string description)
		{
			this.m_databaseName = databaseName;
			this.m_description = description;
		}

		#endregion

		#region Properties

		public string DatabaseName
		{
			get { return m_databaseName; }
		}

		public string Description
		{
			get { return m_description; }
		}

		public Collection<DatabaseFile> DataFiles
		{
			get { return m_dataFiles; }
			set { m_dataFiles = value; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Retrieves a defined database file.
		/// </summary>
		/// <param name="fileType"></param>
		/// <returns>null - if no specific file type exists</returns>
		public DatabaseFile GetDatabaseFile(DatabaseFileType fileType)
		{
			// Linear scan in collection order, so when two files share a type the one that comes
			// first in the list is returned.
			foreach (DatabaseFile databaseFile in this.DataFiles)
			{
				if (databaseFile.Filetype == fileType) 
					return databaseFile;
			}
			return null;
		}

		#endregion

		#region Members

		private string m_databaseName;
		private string m_description;
		/// <summary>
		/// Starts as an empty collection, so a lookup on a fresh instance finds nothing and returns
		/// null.
		/// </summary>
		private Collection<DatabaseFile> m_dataFiles = new Collection<DatabaseFile>();

		#endregion
	}
}
