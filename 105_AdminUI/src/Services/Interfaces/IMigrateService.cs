/*
 * Migration contract over the server location and the company data folders, each folder carried as
 * a MigrateDataFolderRow whose OldPath, NewPath and Selected describe its move.
 */
using System.Collections.Generic;
using System.Data;
using AdminUI.Models;
using AdminUI.ViewModels;

namespace AdminUI.Services.Interfaces
{
    public interface IMigrateService
    {
        string DestinationServerLocation { get; }

        void MigrateServer(string location);

        void ValidateNewServerLocation();

        void ValidateOldServerLocation(string location);

        void ValidateDataFolders(IList<MigrateDataFolderRow> folders);

        void MigrateDataFolders(IList<MigrateDataFolderRow> folders);

        IList<MigrateDataFolderRow> GetDataFolders();

        void PopulateAttachmentPathList(IList<MigrateDataFolderRow> folders, DataTable attachmentPathList);
    }
}
