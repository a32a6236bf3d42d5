using System;
using System.Windows.Forms;
using System.Data;

using Sage.Business.ELNETIA;
using Sage.UI.AppShell;

using System.ComponentModel;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
	/// <summary>
	/// Summary description for DataFileAccessibilityChecker.
	/// </summary>
    [System.CLSCompliant(false)]
    [Description("This component ensures access to TS data files.")]
	public class DataFileAccessibilityChecker
	{

		#region Member Variables
		//
		bool		 _bReserveFiles;
		PervasiveFileOpener	_fileOpener;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes an instance of the DataFileAccessibilityChecker class with the given appShell
		/// </summary>
		/// <param name="appShell">Application shell</param>
		/// <param name="bReserveFilesToEnsureLaterAccess">Whether to reserve the files to ensure later access</param>
		public DataFileAccessibilityChecker(IAppShell appShell, bool bReserveFilesToEnsureLaterAccess)
		{
			_bReserveFiles=bReserveFilesToEnsureLaterAccess;
			// A backslash is always appended, so a missing DataFolder entry becomes just a
			// backslash and not an empty path.
			string strDataFolderPath = InternalGetGlobalDataProp( appShell, "DataFolder" ) + @"\";
			string strUserId = InternalGetGlobalDataProp( appShell, "UserID" );
			string strPass = InternalGetGlobalDataProp( appShell, "Password" );
			_fileOpener = new PervasiveFileOpener( strDataFolderPath, strUserId, strPass, bReserveFilesToEnsureLaterAccess );

		}

		/// <summary>
		/// Initializes an instance of the DataFileAccessibilityChecker class with the given parameters
		/// </summary>
		/// <param name="strDataFolderPath">Data folder path</param>
		/// <param name="strUserID">User ID</param>
		/// <param name="strPassword">Password</param>
		/// <param name="bReserveFilesToEnsureLaterAccess">Whether to reserve the files to ensure later access</param>
		public DataFileAccessibilityChecker( string strDataFolderPath, 
											 string strUserID, 
											 string strPassword, 
											 bool bReserveFilesToEnsureLaterAccess)
		{
			_bReserveFiles	= bReserveFilesToEnsureLaterAccess;
			_fileOpener		= new PervasiveFileOpener( strDataFolderPath, 
													   strUserID, 
													   strPassword, 
													   bReserveFilesToEnsureLaterAccess );
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Adds the given data file to internal file list
		/// </summary>
		/// <param name="strFileName">File name</param>
		public void AddDataFileToFileList(string strFileName)
		{
			_fileOpener.AddDataFileToFileList (strFileName);
		}
			
		/// <summary>
		/// Ensures the accessiblity of file in the internal file list
		/// </summary>
		/// <returns>Boolean value indicating if operation was succesful.</returns>
		public bool EnsureFileListAccessibility()
		{
			// On failure the opener's last full file name and status are reported, which describes
			// only the file where the check stopped.
			bool bRetVal = _fileOpener.EnsureFileListAccessibility();
			if ( !bRetVal )
				DisplayErrorMessage( _fileOpener.GetFullFileName, _fileOpener.GetStatus );

			return bRetVal;
		}

		
		/// <summary>
		/// Ensures accessibility of a single file
		/// </summary>
		/// <param name="strFileName">File name</param>
		/// <returns>Boolean value to indicate file accessibility</returns>
		public bool EnsureSingleFileAccessibility(string strFileName)
		{
			// attempt to open data file w/message
			if ( !OpenDataFileWithMsg( strFileName ) )
                return false;

			return true;
		}


		/// <summary>
		/// Releases the files
		/// </summary>
		public void ReleaseFiles()
		{
				// Pair with a check made while reserving, so that held files are given back once
				// later access is no longer needed.
				_fileOpener.ReleaseFiles();
		}


		#endregion

		#region Non-Public Methods
		
		/// <summary>
		/// Attempts to open data file and displays message in case of error
		/// </summary>
		/// <param name="strFileName">File name</param>
		/// <returns>Boolean value indicating open status. Message is popped up if there was error</returns>
		bool OpenDataFileWithMsg(string strFileName)
		{
			bool bRetVal = false;
			// The false argument is passed as is to the opener; success is only the OK status and
			// every other status shows a message box.
			PervasiveFileOpenerStatus pvfoStatus = _fileOpener.OpenDataFile (strFileName,false);
			if ( pvfoStatus == PervasiveFileOpenerStatus.OK )
			{
				bRetVal = true;
			}
			else
			{
				bRetVal = false;
				DisplayErrorMessage( _fileOpener.GetFullFileName, _fileOpener.GetStatus );
			}
			return bRetVal;
		}


		/// <summary>
		/// Displays error message according to data access status result
		/// </summary>
		/// <param name="strFileName">File name</param>
		/// <param name="pvfoStatus">Data file access status</param>
		static void DisplayErrorMessage(string strFileName, PervasiveFileOpenerStatus pvfoStatus)
		{
			string strMessage = string.Format("Unable to access the data file:  {0}.", strFileName);
			// Statuses not listed here, such as OK, show only the generic first line.
			switch ( pvfoStatus )
			{
				case PervasiveFileOpenerStatus.NotFoundNeeded:
					// A carriage return alone breaks the line in MessageBox text.
					strMessage += "\rThe file does not exist and it is required.";
					break;
				case PervasiveFileOpenerStatus.NotFoundNotNeeded:
					strMessage += "\rThe file does not exist.";
					break;
				case PervasiveFileOpenerStatus.Locked:
					strMessage += "\rThe file is locked.";
					break;
				case PervasiveFileOpenerStatus.Corrupt:
					strMessage += "\rThe file is corrupt.";
					break;
				case PervasiveFileOpenerStatus.NeedsUpgrade:
					strMessage += "\rThe file needs to be upgraded.";
					break;					
				case PervasiveFileOpenerStatus.NeedsAccess:
					strMessage += "\rYou do not have security access to this file.";
					break;
			}
			
			// This is modal, so it blocks until the user closes it; these checks should run on the
			// UI thread.
			MessageBox.Show( strMessage, "Data Accessibility Error", MessageBoxButtons.OK, MessageBoxIcon.Error );

		}


		/// <summary>
		/// Gets global data property
		/// </summary>
		/// <param name="appShell">Application shell</param>
		/// <param name="prop">Property</param>
		/// <returns>Property value</returns>
		static string InternalGetGlobalDataProp(IAppShell appShell, string prop)
		{		
			string strRetVal = string.Empty;

			// A null shell gives an empty string for every property, so the checker is still
			// built, only with an empty user, password and folder.
			if ( appShell != null )
			{
				// Keys in the global store are the shell ID followed by the property name, so each
				// shell keeps its own DataFolder, UserID and Password.
				string name = appShell.ID + prop;

				// A missing key returns empty; a stored value that is not a string makes the cast
				// return null.
				if(appShell.GlobalDataStore.Contains(name))
					strRetVal = appShell.GlobalDataStore.GetData(name) as string;
			}
			
			return strRetVal;
		}

		#endregion

	}
}
