using AdminUI.Models;

namespace AdminUI.Services.Interfaces
{
    public interface IRestoreService
    {
        /// <summary>The description that a backup holds of itself; null when the file is no backup.</summary>
        string GetBackupFileInfo(string backupFile);

        void Restore(string backupFile, RestoreOptions options);

        void Cancel();
    }
}
