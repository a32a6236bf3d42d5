namespace Sage.Logging
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using Sage.Data.AOF;
    using Sage.AOF;
    using System.Data;
    using Sage.Logging.Internal.DetailsInformationSettings;
    public static partial class LogMover
    {
        private const string m_tsCommonDllName = "tscommon.dll";
        private const int NUMBER_RECORDS_TO_GET = 100000;

		#region Win32 API Methods

		/// <summary>
		/// Opens the Log File
		/// </summary>
		/// <returns>The Log File Number as a short</returns>
		[DllImport(m_tsCommonDllName, EntryPoint = "LogViewerOpenLogFile")]
        public static extern short LogViewerOpenLogFile();

        /// <summary>
        /// Closes the Log File
        /// </summary>
        [DllImport(m_tsCommonDllName, EntryPoint = "LogViewerCloseLogfile")]
        public static extern void LogViewerCloseLogfile(short fileNum);

        /// <summary>
        /// Deletes the given log ID in the log file.
        /// </summary>
        [DllImport(m_tsCommonDllName, EntryPoint = "LogViewerDeleteLogfile")]
        public static extern void LogViewerDeleteLogfile(short fileNum, string logID);
        #endregion

        /// <summary>
        /// Determines if there are QXM records in the BLXRES database to be moved to the QLM
        /// </summary>
        public static bool AreThereQXMLogRecords()
        {
            long lCount = 1;

            try
            {
                WorkingSet workingset = new WorkingSet();
                // Any failure here, such as a missing QXM table, leaves lCount at 1. In that case
                // the method reports that there are records to move.
                lCount = long.Parse(GetDataAccesor().GetDataTable("ELNETIA_Log_DbCommands", "QXMCount", workingset).Rows[0][0].ToString());                
            }
            catch
            {
                //This is done in case there is no table QXM
            }

            if (lCount != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves a QXM log to a QLM.
        /// </summary>
        /// <param name="error">An ouput containing a string if there is an error.</param>
        public static void MoveLogFromQxmToQlm(out string error)
        {
            int iCounter = 0;

            error = string.Empty;
            try
            {
                WorkingSet workingSet = new WorkingSet();

                DataAccessor accesor = GetDataAccesor();

                //Get the list of id's in QLM
                DataTable dtQlmIds = accesor.GetDataTable("ELNETIA_Log_DbCommands", "AllQLMIDs", workingSet);

                //Create the where clause to limit the QXM rows
                string sWhereClause = "_RNF_ = 0,1";
                workingSet.SetValue("@WhereClause", sWhereClause);

                //Get a table with the schema of the QLM for import into to the QLD
                DataTable dtImportIntoQlm = accesor.GetDataTable("ELNETIA_Log_DbCommands", "AllQLMRows", workingSet);
                // Only the schema of this table is needed. Its rows are cleared so it can act as
                // an empty buffer for the rows to insert.
                dtImportIntoQlm.Rows.Clear();

                //Change the primary key so it is faster
                DataColumn[] thePrimaryKey = new DataColumn[1];
                thePrimaryKey[0] = dtImportIntoQlm.Columns[0];
                dtImportIntoQlm.PrimaryKey = thePrimaryKey;
                DataColumn[] thePrimaryKey2 = new DataColumn[1];
                thePrimaryKey2[0] = dtQlmIds.Columns[0];
                dtQlmIds.PrimaryKey = thePrimaryKey2;

                //Get the records to insert from the QXM
                sWhereClause = "_RNF_ = 0," + NUMBER_RECORDS_TO_GET.ToString();
                workingSet.SetValue("@WhereClause", sWhereClause);
                DataTable dtGetFromQxm = accesor.GetDataTable("ELNETIA_Log_DbCommands", "AllQXMRows", workingSet);

                while (dtGetFromQxm.Rows.Count > 0)
                {
                    //For each QXM check to see if it already exists.
                    foreach (DataRow dbRow in dtGetFromQxm.Rows)
                    {
                        // Rows.Contains only works because dtQlmIds has a primary key. IDs already
                        // in the QLM are skipped, so a move that is run again inserts no
                        // duplicates.
                        if (!dtQlmIds.Rows.Contains(dbRow[0].ToString()))
                        {
                            dtImportIntoQlm.ImportRow(dbRow);
                            // ImportRow keeps the row state of the source row, so SetAdded marks
                            // it as a new row for UpdateFromDataTable to insert. Find relies on
                            // the single-column primary key set on this table above.
                            dtImportIntoQlm.Rows.Find(dbRow[0].ToString()).SetAdded();
                        }
                    }

                    //Transfer the log
                    accesor.UpdateFromDataTable("ELNETIA_Log_DbCommands", "AllQLMRows", dtImportIntoQlm, workingSet);
                    // Both tables are cleared so that the next chunk starts from empty tables. The
                    // QLM ID list is not refreshed, but rows found in the QXM are expected to be
                    // unique.
                    dtImportIntoQlm.Rows.Clear();
                    dtGetFromQxm.Rows.Clear();

                    iCounter++;

                    //Set the where clause to the next record chunk
                    int iLower = iCounter * NUMBER_RECORDS_TO_GET + 1;
                    int iUpper = (iCounter + 1) * NUMBER_RECORDS_TO_GET;
                    sWhereClause = "_RNF_ = " + iLower.ToString() + "," + iUpper.ToString();
                    workingSet.SetValue("@WhereClause", sWhereClause);

                    dtGetFromQxm = accesor.GetDataTable("ELNETIA_Log_DbCommands", "AllQXMRows", workingSet);
                }

                // The QXM rows and the attached files are removed only after every chunk has been
                // written. If anything before this throws, the QXM is left as it was.
                accesor.ExecuteNonQueryCommand("ELNETIA_Log_DbCommands", "QXMDeleteAll", workingSet);
                MoveDetailsAndStyleSheets();
          }
            catch (Exception ex)
            {
                error = ex.Message;
            }
        }

        /// <summary>
        /// Deletes logs.
        /// </summary>
        /// <param name="rowsToDelete">Gets the rows to delete.</param>
        /// <param name="error">The error.</param>
        public static void DeleteLogs(DataTable rowsToDelete, out string error)
        {
           
            error = string.Empty;
            short logFileNumber = 0;
          
            try
            {
                // A file number of 0 means the log file could not be opened. The same value is
                // checked in finally so that only a handle that was really opened gets closed.
                logFileNumber = LogViewerOpenLogFile();
                if (logFileNumber == 0)
                {
                    throw new Exception("Unable to open the Log File for deletion of log records." + "  No records were deleted");
                }

                string sLogID = string.Empty;
                bool bHasDetails = false;

                // The loop stops at the first row that throws. Rows already deleted stay deleted,
                // and the message is returned through error.
                foreach (DataRow dr in rowsToDelete.Rows)
                {
                    // This cast requires LDTLS to be a non-null boolean. A DBNull value throws and
                    // ends the loop.
                    bHasDetails = (bool)dr["LDTLS"];
                    sLogID = dr["LLOGID"].ToString();

                    //Once we have the right collection, delete the log records
                    LogViewerDeleteLogfile(logFileNumber, sLogID);

                    //delete the log details
                    if (bHasDetails)
                    {
                        System.IO.File.Delete(GetDetailFileName(sLogID));
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            finally
            {
                if (logFileNumber != 0)
                {
                    LogViewerCloseLogfile(logFileNumber);
                }
            }
        }

        /// <summary>
        /// Gets the detail filename.
        /// </summary>
        /// <param name="logId">The log id.</param>
        private static string GetDetailFileName(string logId)
        {
            string logFileIdentifier = logId + ".eled";
            return Path.Combine(GetDetailsFolder(), logFileIdentifier);
        }

        private static string GetDetailsFolder()
        {
            string detailsFolder = Sage.Configuration.PathRegistrar.ResolveUrl(DetailsInformation.DetailsFolder);
            detailsFolder = detailsFolder.ToLower();

            // The ToLower call makes this check case-insensitive. The path must contain "pvdata",
            // because MoveDetailsAndStyleSheets cuts the path at that word.
            if (string.IsNullOrEmpty(detailsFolder) || !detailsFolder.Contains("pvdata"))
            {
                throw new Exception("Could not locate the Global PVData folder.  Unable to copy the log details.");
            }
            return detailsFolder;
        }

        private static void MoveDetailsAndStyleSheets()
        {
            string folder = GetDetailsFolder();
            int lastIndexOfpvdata = folder.LastIndexOf("pvdata");

            // The 6 is the length of "pvdata", so the cut keeps that folder name. For example,
            // "c:\x\pvdata\logs" becomes "c:\x\pvdata".
            string pathUpToBasePVData = folder.Substring(0, lastIndexOfpvdata + 6);
            Sage.IO.PathUtils.AddTrailingSeparator(ref pathUpToBasePVData);

            string attachedFilesQXM = pathUpToBasePVData + "master_qxm";
            Sage.IO.PathUtils.AddTrailingSeparator(ref attachedFilesQXM);
            attachedFilesQXM += "attachedfiles";

            string attachedFilesQLM = pathUpToBasePVData + "master_qlm";
            Sage.IO.PathUtils.AddTrailingSeparator(ref attachedFilesQLM);
            attachedFilesQLM += "attachedfiles";

            if (Directory.Exists(attachedFilesQXM))
            {
                // The QXM folder is deleted only after the copy returns without throwing, so a
                // failed copy leaves the source files in place.
                Sage.IO.PathUtils.CopyDirectory(attachedFilesQXM, attachedFilesQLM, true);
                Directory.Delete(attachedFilesQXM, true);
            }
        }

        private static ISession GetSession()
        {
            ISession session;
            session = new TaskSession().MainSession;
            // MainSession is null outside a task context, and the session factory is used as a
            // fallback.
            if (session == null)
            {
                // It is likely we are using a context that is not a task or IIS - app_start for example
                session = Sage.Business.AOF.SessionFactoryLoader.GetSession();
            }

            return session;
        }
    }
}
