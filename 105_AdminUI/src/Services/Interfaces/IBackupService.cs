/*
 * The backup operations the UI calls: running or cancelling a backup, per-company backup options,
 * loading and saving BackupSettings, the scheduled task, and checking the output folder.
 */
using System.Collections.ObjectModel;
using AdminUI.Models;
using ScheduleTasks;

namespace AdminUI.Services.Interfaces
{
    public interface IBackupService
    {
        void Backup(bool autobackup);

        void Cancel();

        Collection<CompanyModel> GetCompanyDataFolders();

        void SaveBackupOption(CompanyModel company);

        BackupSettings LoadSettings();

        void SaveSettings(BackupSettings settings);

        void SetScheduleTask(int hourOfDay);

        void RemoveScheduledTask();

        ScheduleTaskInfo GetScheduledTaskInfo();

        string VerifyOrCreateOutputFolder(string folder);
    }
}
