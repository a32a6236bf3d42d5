/*
 * Copies the data folders listed in the dir files into the company management service.
 * PerformTransfer first runs LoadFromDisk, which takes the existing folder paths from
 * DataFolderListLoader. For each path it runs RetrieveCompanyInformation inside a WaitProgress
 * dialog, reading the company name, description and folder type into _dataFolderList.
 * UpdateCompanyAndFolders then walks that list and runs AddCompanyAndFolder in another dialog for
 * each folder path the service does not yet report. The list is the only state the two stages
 * share, so LoadFromDisk must run before UpdateCompanyAndFolders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sage.Minovio.CompanyToolsWinForm
{
    public class FolderListTransfer
    {
        #region  fields
        private Sage.Business.ELNETIA.CompanyManagementService _compService;
        private List<DatafolderInfo> _dataFolderList = new List<DatafolderInfo>();
        private List<string> _companyList = new List<string>();
        #endregion

        #region "Public methods"
        public FolderListTransfer()
        {
        }

        /// <summary>
        /// Returns true whether or not a stage threw. An exception from either stage is only
        /// written to the event log as an alert, and folders already added to the service stay
        /// added.
        /// </summary>
        public bool PerformTransfer()
        {
            try
            {
                LoadFromDisk();
                UpdateCompanyAndFolders();           
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.EventLogger.WriteMessage("File List Transfer", ex.Message, Sage.Diagnostics.MessageType.Alert);
            }

            return true;
        }
        #endregion

        #region "Private methods"
        void LoadFromDisk()
        {
            // Clearing first keeps a second call from duplicating entries gathered by an earlier
            // one.
            _dataFolderList.Clear();
            DataFolderListLoader loader = new DataFolderListLoader();
            loader.Load();

            // One DataFolder and one FileTool instance are created here and handed to every
            // per-path worker through its parameter array.
            Interop.tsDataFolder.DataFolder dataFolder = new Interop.tsDataFolder.DataFolderClass();
            Interop.tsUtil.FileTool fileTool = new Interop.tsUtil.FileToolClass();

            foreach (string sPath in loader.PathList)
            {
                try
                {
                    string sTitle = string.Format(CultureInfo.CurrentUICulture, "Reading '{0}'", sPath);
                    Windows.Forms.ELNETIA.Controls.WaitProgress.ShowDialog(RetrieveCompanyInformation,
                                                                  new object[] { fileTool, dataFolder, sPath },
                                                                  sTitle);
                }
                catch
                {
                    // file may have been corrupt, keep going.
                }
            }
        }

        void RetrieveCompanyInformation(object sender, Sage.Business.Shared.WorkerEventArgs args)
        {
            // The parameter array is the one built in LoadFromDisk, holding the file tool, the
            // data folder and then the path, in that order.
            object[] parameters = (object[])args.Parameters;
            object objFileTool = parameters[0];
            Interop.tsDataFolder.DataFolder dataFolder = parameters[1] as Interop.tsDataFolder.DataFolder;
            string sPath = (string)parameters[2];

            // The temporary control-file folder under the configured temp folder is requested on
            // every call; CreateDirectory leaves an existing folder as it is.
            System.IO.Directory.CreateDirectory(
                System.IO.Path.Combine(Sage.Configuration.Paths.TempFolder.ToString(),
                                        Properties.Resources.TemporaryControlFileFolderName));

            DatafolderInfo dataFolderInfo = new DatafolderInfo();
            // extract company names from dir files
            string companyName = null;
            string folderDescription = null;
            Interop.tsDataFolder.DataFolderType folderType = Interop.tsDataFolder.DataFolderType.dotNET;
            // Reads the company name, description and folder type of the path through the data
            // folder interop object, filling the three out variables.
            dataFolder.GetDataFolderInformationExclusive((string)sPath,
                out companyName,
                out folderDescription,
                out folderType,
                true);

            dataFolderInfo.CompanyName = companyName;
            // Off a workstation, the path is replaced by the result of
            // PathUtils.GetUNCPathForFilePath before it is stored, so the service receives that
            // form. On a workstation, the path is stored as the loader returned it.
            if (!Sage.Configuration.Paths.IsWorkstation)
            {
                sPath = Sage.IO.PathUtils.GetUNCPathForFilePath(sPath);
                dataFolderInfo.FolderPath = sPath;
                dataFolderInfo.FolderDescription = folderDescription;
                dataFolderInfo.FolderType = folderType;
                _dataFolderList.Add(dataFolderInfo);
            }
            else
            {
                dataFolderInfo.FolderPath = sPath;
                dataFolderInfo.FolderDescription = folderDescription;
                dataFolderInfo.FolderType = folderType;
                _dataFolderList.Add(dataFolderInfo);
            }
        }

        void AddCompanyAndFolder(object sender, Sage.Business.Shared.WorkerEventArgs args)
        {
            // The worker receives the single DatafolderInfo that UpdateCompanyAndFolders placed in
            // the parameter array; its folder type enum is sent to the service as an int.
            DatafolderInfo dataFolderInfo = ((Object[])args.Parameters)[0] as DatafolderInfo;
            CompanyManagementServiceReference.AddCompanyAndPath(dataFolderInfo.CompanyName,
                                                                dataFolderInfo.FolderPath,
                                                                dataFolderInfo.FolderDescription,
                                                                (int)dataFolderInfo.FolderType);
        }

        public bool UpdateCompanyAndFolders()
        {
            try
            {
                // update each folder in list
                foreach (DatafolderInfo dataFolderInfo in _dataFolderList)
                {
                    // Only the folder path is passed to the existence check, and entries the
                    // service reports as present are skipped.
                    if (!CompanyManagementServiceReference.DataFolderEntryExists(dataFolderInfo.FolderPath))
                    {
                        string sTitle = string.Format(CultureInfo.CurrentUICulture,
                            "Updating data folder '{0}' for '{1}' company", dataFolderInfo.FolderPath, dataFolderInfo.CompanyName);
                        Windows.Forms.ELNETIA.Controls.WaitProgress.ShowDialog(AddCompanyAndFolder,
                            new object[] { dataFolderInfo },
                            sTitle);
                    }
                }
            }
            catch
            {
                // Any exception stops the loop at that folder and yields false; folders handled
                // before it stay added.
                return false;
            }

            return true;
        }
        #endregion

        #region "Private Properties"
        Sage.Business.ELNETIA.CompanyManagementService CompanyManagementServiceReference
        {
            get
            {
                // The service object is created once on first use and reused for every later check
                // and add.
                if (_compService == null)
                {
                    _compService = new Business.ELNETIA.CompanyManagementService();
                }

                return _compService;
            }
        }
        #endregion
    }
}
