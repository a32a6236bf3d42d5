/*
 * Describes one database file by its type and full path; the file name and its existence are
 * worked out from FullPath on every read, so they follow later changes to the path.
 */
using System.IO;

namespace Sage.DataMgmtCommon.DbObjs
{
	/// <summary>
	/// Define a database defined file.
	/// </summary>
	public class DatabaseFile
	{
		#region Constructors

		public DatabaseFile()
		{
		}

		public DatabaseFile(DatabaseFileType fileType, string fullPath)
		{
			this.m_databaseFileType = fileType;
			this.m_fullPath = fullPath;
		}

		#endregion

		#region Properties

		public DatabaseFileType Filetype
		{
			get { return m_databaseFileType; }
			set { m_databaseFileType = value; }
		}

		public string FullPath
		{
			get { return m_fullPath; }
			set { m_fullPath = value; }
		}
		
		public string Filename
		{
			// Path.GetFileName keeps only the part after the last directory separator, e.g.
			// C:\Data\x.mdf gives x.mdf.
			get { return Path.GetFileName(FullPath); }
		}

		public bool Exists
		{
			// Checks the disk on each read; File.Exists returns false for a null or empty path
			// instead of throwing.
			get { return File.Exists(this.FullPath); }
		}

		#endregion

		#region Members

		DatabaseFileType m_databaseFileType;
		string m_fullPath;

		#endregion
	}
}
