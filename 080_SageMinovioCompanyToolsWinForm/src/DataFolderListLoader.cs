using System;
using System.Collections.Generic;
using System.IO;
using Sage.Configuration;
using Sage.Diagnostics;

namespace Sage.Minovio.CompanyToolsWinForm
{
    /// <summary>
    /// Builds the list of data folders from the dir files. Each line of a dir file holds a path
    /// without a drive letter, and a line is kept only if it resolves to an existing directory on
    /// one of the search drives.
    /// </summary>
    class DataFolderListLoader
    {
        #region "fields"
        static readonly string WORKSTATION_DIRFILE = "tswk.dir";
        static readonly string ENTERPRISE_DIRFILE = "ts.dir";
        private List<string> _folderPaths;
        static string _enterpriseDirFile;
        static string _workstationDirFile;
        #endregion "fields"

        #region "methods"
        public void Load()
        {
            // The enterprise list is read before the workstation list, so its folders come first
            // in PathList. A path found in both files is added twice, because no duplicates are
            // removed.
            if (Paths.Accounting.SystemMode == SystemModeEnum.Enterprise)
            {
                LoadDirFile(EnterpriseDirFile);
            }

            // WorkstationDirFile is an empty string when the application data folder cannot be
            // resolved. In that case there is nothing to read.
            if (WorkstationDirFile != null && WorkstationDirFile != string.Empty)
            {
                LoadDirFile(WorkstationDirFile);
            }
        }

        /// <summary>
        /// Tries each drive letter in order and returns the first "drive:path" that exists. For
        /// example, with drives "CDE" and a path of "\Data\Co1" that exists only on D, the result
        /// is "D:\Data\Co1". If no drive has the path, the last attempt is still returned, so
        /// callers must check Directory.Exists again. An empty drive string gives null.
        /// </summary>
        private string AppendDriveLetter(string sPath, string sDrives)
        {
            // return null instead of '?\'.
            // Pervasive upgrade will not proceed if passed a directory with invalid characters, but 
            // this directory fails with <?>, filenotfounderror - for upgrade processing it is better it fail on a non-existent dir (null) not an invalid dir with '?\'
            // so we return null if we do not find any drives - better UX.
            string sFullPath = null;
            for (int i = 0; i < sDrives.Length; i++)
            {
                sFullPath = sDrives[i] + System.IO.Path.VolumeSeparatorChar.ToString();
                sFullPath += sPath;
                if (System.IO.Directory.Exists(sFullPath))
                    break;
            }
            return sFullPath;
        }
        #endregion "methods"

        #region "properties"
        /// <summary>
        /// Created on first access, so it is never null, even when no dir file was read.
        /// </summary>
        public List<string> PathList
        {
            get
            {
                if (_folderPaths == null)
                {
                    _folderPaths = new List<string>();
                }

                return _folderPaths;
            }
        }

        /// <summary>
        /// Any failure while loading drives or reading the file is logged, and the rest of that
        /// file is skipped. Paths added before the failure stay in PathList.
        /// </summary>
        private void LoadDirFile(string file)
        {
            try
            {
                SearchDrives searchDrives = new SearchDrives();
                // Drives are reloaded from the registry for each file. This can write a default
                // drive list back to the registry when none is stored.
                searchDrives.LoadDrives();

                if (File.Exists(file))
                {
                    using (StreamReader objStreamReader = File.OpenText(file))
                    {
                        // Peek returns -1 at end of stream. Any value of 0 or more means at least
                        // one more line remains.
                        while (objStreamReader.Peek() >= 0)
                        {
                            string line = objStreamReader.ReadLine();

                            // Adds any drive letter to the line from dir file.
                            line = AppendDriveLetter(line, searchDrives.Drives);

                            // If resulting dir exists, we use it. Else we skip it.
                            if (!string.IsNullOrEmpty(line) && Directory.Exists(line))
                                PathList.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteMessage("Data Folder List", ex.Message, MessageType.StatusOnly);
            }
        }
        #endregion "properties"

        #region "private properties"
        /// <summary>
        /// The value is cached in a static field for the life of the process, so a later change of
        /// system mode is not seen. Outside enterprise mode, an empty string is cached, which means
        /// the message is logged only once.
        /// </summary>
        static string EnterpriseDirFile
        {
            get
            {
                if (_enterpriseDirFile == null)
                {
                    if (Paths.Accounting.SystemMode == SystemModeEnum.Enterprise)
                    {
                        // we are using the 'Accounting\\Misc' location instead of 'common dir' because the 
                        // application does not pass the '-common-dir' when the ts.exe or tswk.exe is 
                        // launched.  Instead it is using profile-dir & data-dir only.
                        _enterpriseDirFile = System.IO.Path.Combine(
                                    Paths.AccountingPaths.ApplicationDataFolderItem("Accounting\\Misc"),
                                    ENTERPRISE_DIRFILE);
                    }
                    else
                    {
                        EventLogger.WriteMessage("Desktop", "No enterprise system folder when not in enterprise mode.", MessageType.Information);
                        _enterpriseDirFile = string.Empty;
                    }
                }

                return _enterpriseDirFile;
            }
        }

        /// <summary>
        /// The value is cached for the life of the process. When the application data folder is
        /// missing, an empty string is cached, and callers treat that as "no file".
        /// </summary>
        static string WorkstationDirFile
        {
            get
            {
                if (_workstationDirFile == null)
                {
                    string sCommonFolder = Paths.AccountingPaths.ApplicationDataFolderItem("Accounting\\Misc");

                    if (sCommonFolder == null || sCommonFolder == string.Empty)
                    {
                        // The missing folder is reported only outside enterprise mode.
                        if (Paths.Accounting.SystemMode != SystemModeEnum.Enterprise)
                        {
                            EventLogger.WriteMessage("Desktop", "Unable to provide workstation dir file.", MessageType.Information);
                        }

                        _workstationDirFile = string.Empty;
                    }
                    else
                    {
                        _workstationDirFile = System.IO.Path.Combine(sCommonFolder, WORKSTATION_DIRFILE);
                    }
                }

                return _workstationDirFile;
            }
        }
        #endregion "private properties"
    }
}
