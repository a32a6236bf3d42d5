/*
 * Drives server-location and data-folder migration through MigrateFiles, checks locations with
 * ServerLocationValidator and prints progress to the console. The destination always comes from
 * Utility.DestinationServerLocation. The source is whatever the last ValidateOldServerLocation
 * call stored in _sourceValidator, which MigrateServer then copies from. GetDataFolders builds one
 * row per installed company with a proposed new path. MigrateDataFolders and
 * PopulateAttachmentPathList clear the shared _dataFolders table and refill it from those rows,
 * because MigrateFiles reads the folders from that table by column name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;

using AdminUI.ViewModels;

using Sage.BISQL;

using Sage.Business.MINOVIO.ServerMigrator;
using Sage.CommandLine;

using Sage.Data.ELNETIA;

using Sage.IO;

using Attachment = Sage.Data.ELNETIA.Attachment;
using AdminUI.Services.Interfaces;

namespace AdminUI.Services
{
    /// <summary>
    /// The DataTables created below live as long as the service, and the class is not IDisposable;
    /// the attribute silences the analysis rule about that.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public class MigrateService : IMigrateService
    {
        private ServerLocationValidator _sourceValidator;
        private ServerLocationValidator _destValidator;
        /// <summary>
        /// UNC-path checking is applied to every validator this class configures; nothing here sets
        /// it to false.
        /// </summary>
        private bool _requireUNCPath = true;
        private DataTable _dataFolders = new DataTable();
        private DataTable _printerNameList = new DataTable();
        private DataTable _attachmentPathList = new DataTable();
        /// <summary>
        /// Last message shown by migrateServer_ProgressUpdate, so a repeated message is printed
        /// only once.
        /// </summary>
        string _lastStatus = string.Empty;

        #region **public properties**

        public string DestinationServerLocation
        {
            get { return Utility.DestinationServerLocation; }
        }

        #endregion

        public MigrateService()
        {
            _sourceValidator = new ServerLocationValidator(Utility.ServerLocationTypeEnum.Old);
            _destValidator = new ServerLocationValidator(Utility.ServerLocationTypeEnum.New);

            // since we are keeping track of the datafolders outside of the migrate service, we need to keep track of the datatable this uses.
            _dataFolders.Columns.Add("SelectColumn");                // 0
            // Columns added by name alone are string columns, so the bool values that GetDataRow
            // stores become the text True or False.
            _dataFolders.Columns.Add("CompanyNameColumn");           // 1
            _dataFolders.Columns.Add("CompanyDescription");          // 2
            _dataFolders.Columns.Add("OldDataLocation");             // 3
            _dataFolders.Columns.Add("NewDataLocation");             // 4
            _dataFolders.Columns.Add("MacroPrintersRetrieved");      // 5
            _dataFolders.Columns.Add("AttachmentPathsRetrieved");    // 6


        }

        #region **public methods**

        /// <summary>
        /// Copies from _sourceValidator.FullServerPath, so it depends on the location that
        /// ValidateOldServerLocation stored there.
        /// </summary>
        public void MigrateServer(string location)
        {
            MigrateFiles mf = new MigrateFiles();

            mf.ProgressUpdate += new ProgressUpdateEventHandler(migrateServer_ProgressUpdate);

            Utility.CreateDefaultMigrationFolder();

            // The server journal name differs from the ServerDataMigrationLog name that
            // MigrateDataFolders uses.
            mf.JournalFilePath = Utility.GetDefaultMigrationJournalPath("ServerMigrationLog");

            mf.Migrate(_sourceValidator.FullServerPath);
        }

        public void ValidateNewServerLocation()
        {
            _destValidator.ServerLocation = DestinationServerLocation;
            _destValidator.ValidationEnabledForUNCPath = _requireUNCPath;
            _destValidator.ValidateServerLocation();
        }

        public void ValidateOldServerLocation(string location)
        {
            _sourceValidator.ServerLocation = location;
            _sourceValidator.ValidationEnabledForUNCPath = _requireUNCPath;

            // The check is ordinal and case-insensitive, so \\SRV\Share and \\srv\share count as
            // the same location and throw before any validation runs.
            if (_sourceValidator.ServerLocation.Equals(DestinationServerLocation, StringComparison.OrdinalIgnoreCase))
            {                
                // the source server cannot be the same as the destination!
                throw new Exception("The old server location cannot be the same as the new server location.");
            }

            _sourceValidator.ValidateServerLocation();
        }

        /// <summary>
        /// Checks only selected rows: each old path with a validator of the Old type and each new
        /// path with one of the New type. The two validators are reused across rows by resetting
        /// ServerLocation. A null list, or one with nothing selected, returns at once without
        /// creating the migration folder.
        /// </summary>
        public void ValidateDataFolders(System.Collections.Generic.IList<MigrateDataFolderRow> folders)
        {
            if (folders == null || folders.Where(x=>x.Selected).Count() == 0)
            {
                return;
            }

            Utility.CreateDefaultMigrationFolder();

            // set the data items for validation
            ServerLocationValidator validator = new ServerLocationValidator(Utility.ServerLocationTypeEnum.Old);
            validator.IsDataFolderValidation = true;
            validator.DisableSubFolderValidation();
            validator.ValidationEnabledForUNCPath = _requireUNCPath;

            ServerLocationValidator validatorNew = new ServerLocationValidator(Utility.ServerLocationTypeEnum.New);
            validatorNew.IsDataFolderValidation = true;
            validatorNew.DisableSubFolderValidation();
            validatorNew.ValidationEnabledForUNCPath = _requireUNCPath;

            foreach (var r in folders)
            {
                if (r.Selected)
                {
                    validator.ServerLocation = r.OldPath;
                    validator.ValidateServerLocation();

                    validatorNew.ServerLocation = r.NewPath;
                    validatorNew.ValidateServerLocation();
                }
            }

            return;

        }

        public void MigrateDataFolders(IList<MigrateDataFolderRow> folders)
        {
            if (folders == null || folders.Where(x => x.Selected).Count() == 0)
            {
                return;
            }

            // Validation runs before the shared table is cleared, so if it throws, _dataFolders
            // keeps the rows from the previous call.
            ValidateDataFolders(folders);

            // kick off the migration process
            MigrateFiles mf = new MigrateFiles();
            mf.ProgressUpdate += new ProgressUpdateEventHandler(migrateDataFolders_ProgressUpdate);
            mf.JournalFilePath = Utility.GetDefaultMigrationJournalPath("ServerDataMigrationLog");

            // always clear out the datafolder before submitting data into it.
            _dataFolders.Clear();

            // now add data to the datafolder that the MigrateFiles object can use.
            foreach (var folder in folders)
            {
                // Every row goes in, selected or not; SelectColumn carries the choice to
                // MigrateFiles.
                _dataFolders.Rows.Add(GetDataRow(folder));
            }
    
            mf.MigrateDataFolders(_dataFolders, _printerNameList, _attachmentPathList, MigrateFiles.DataMigrationProcessType.Migrate);
        }

        /// <summary>
        /// returns the companies that have data folders.  the DataTable contains companies with data folders
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.IList<MigrateDataFolderRow> GetDataFolders()
        {
            // Builds one row per company returned by GetInstallPathList. A row's new path is the
            // data folder of a listed company whose ReadOldServerLocation result equals the row's
            // old path. If none matches, a path is generated under a Data folder beside the
            // destination location.
            List<MigrateDataFolderRow> returnFolders = new List<MigrateDataFolderRow>();

            // choose where to put datafolders into
            string newDataFolderName = System.IO.Path.Combine(Directory.GetParent(Utility.DestinationServerLocation).ToString(), "Data");

            // Generated paths handed out so far, stored without trailing separators, so that no
            // two rows get the same one.
            List<string> alreadyAdded = new List<string>();

            Sage.Data.ELNETIA.CompanyList cl = Sage.Data.ELNETIA.CompanyList.GetList();

            foreach (Sage.Data.ELNETIA.CompanyList.InstallListCompany c in Sage.Data.ELNETIA.CompanyList.GetInstallPathList())
            {
                MigrateDataFolderRow row = new MigrateDataFolderRow(c.Name, c.Description, c.DataFolderPath);

                foreach (var compan in cl.Companies)
                {
                    foreach (var folder in compan.DataFolders)
                    {
                        // The string comparison is exact and every match overwrites NewPath, so
                        // the last matching folder wins.
                        if (Utility.ReadOldServerLocation(folder.DataFolderPath) == row.OldPath)
                        {
                            row.NewPath = folder.DataFolderPath;
                        }
                    }
                }

                // With destination D:\Srv\Server, whose parent is D:\Srv, and an old folder whose
                // name GetFolderName gives as Acme, the path is D:\Srv\Data\Acme.
                if (string.IsNullOrEmpty(row.NewPath))
                {
                    string folderName = Sage.IO.PathUtils.GetFolderName(row.OldPath);
                    string finalPath = Sage.IO.PathUtils.Combine(newDataFolderName, folderName);

                    if (alreadyAdded.Contains(finalPath))
                    {
                        // A second Acme becomes D:\Srv\Data\Acme (2) and a third Acme (3),
                        // counting up until a free name is found.
                        int i = 2;
                        string checkAgain = finalPath + " (" + i + ")";                        
                        while (alreadyAdded.Contains(checkAgain))
                        {
                            i++;
                            checkAgain = finalPath + " (" + i + ")";
                        }
                        finalPath = checkAgain;
                    }


                    // Recorded before the separator is added, so later Contains checks compare
                    // bare paths.
                    alreadyAdded.Add(finalPath);
                    PathUtils.AddTrailingSeparator(ref finalPath);
                    row.NewPath = finalPath;
                }

                returnFolders.Add(row);
            }

            return returnFolders;
        }

        /// <summary>
        /// Unlike the migration methods, this one throws on a null list. All rows are copied into
        /// _dataFolders without validation, and MigrateFiles fills the caller's attachmentPathList
        /// from them.
        /// </summary>
        public void PopulateAttachmentPathList(IList<MigrateDataFolderRow> folders, DataTable attachmentPathList)
        {
            if (folders == null)
            {
                throw new ArgumentNullException("folders");
            }

            // always clear out the datafolder before submitting data into it.
            _dataFolders.Clear();

            // now add data to the datafolder that the MigrateFiles object can use.
            foreach (var folder in folders)
            {
                _dataFolders.Rows.Add(GetDataRow(folder));
            }

           MigrateFiles mf = new MigrateFiles();
           mf.ProgressUpdate += new ProgressUpdateEventHandler(migrateDataFolders_ProgressUpdate);
           mf.PopulateAttachmentPathList(_dataFolders, attachmentPathList);
        }
        #endregion

        #region **private methods**

        /// <summary>
        /// Prints a message only when it differs from the previous one, adding the total when that
        /// is above one: Copying with 250 items prints Copying (250). The counter line appears at
        /// every multiple of 100, including item 0, as in "100 of 250".
        /// </summary>
        private void migrateServer_ProgressUpdate(object sender, ProgressUpdateEventArgs e)
        {
            if (!_lastStatus.Equals(e.Message))
            {
                _lastStatus = e.Message;

                string msg = e.Message;

                if (e.TotalNumberOfItems > 1)
                {
                    msg += " (" + e.TotalNumberOfItems + ")";
                }

                Console.WriteLine(msg);
            }

            if (e.ItemBeingProcessed%100 == 0)
            {
                Console.WriteLine("   " + e.ItemBeingProcessed + " of " + e.TotalNumberOfItems);
            }
        }

        private void migrateDataFolders_ProgressUpdate(object sender, ProgressUpdateEventArgs e)
        {
            // With 250 items, lines print at items 1, 100 and 200; a total of zero or less prints
            // on every update.
            if (e.TotalNumberOfItems <= 0 || e.ItemBeingProcessed == 1 || e.ItemBeingProcessed % 100 == 0)
            {
                Console.WriteLine(e.DataFolderMessage);
            }
        }

        /// <summary>
        /// Builds a row with the _dataFolders schema but does not add it to the table. Values are
        /// set by column name, so their order here does not matter.
        /// </summary>
        private DataRow GetDataRow(MigrateDataFolderRow folderRow)
        {
            DataRow row = _dataFolders.NewRow();
            row["SelectColumn"] = folderRow.Selected;
            row["CompanyNameColumn"] = folderRow.Name;
            row["CompanyDescription"] = folderRow.Description;
            row["OldDataLocation"] = folderRow.OldPath;
            row["NewDataLocation"] = folderRow.NewPath;
            row["AttachmentPathsRetrieved"] = folderRow.AttachmentsRetreived;
            row["MacroPrintersRetrieved"] = folderRow.MacrosRetreived;
            return row;
        }

        #endregion

    }
}
