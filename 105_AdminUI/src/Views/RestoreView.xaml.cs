/*
 * Builds the restore options from the backup itself: the global folder plus every company in the
 * backup's databaseMappings.xml, each restored to its recorded folder and database. It then runs
 * RestoreService through the progress window and shows any error afterwards.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Controls;
using AdminUI.Models;
using AdminUI.ViewModels;
using AdminUI.ViewModels.ConsoleProgress;
using AdminUI.Views.Interfaces;

namespace AdminUI.Views
{
    /// <summary>
    /// The restore page. Restoring brings back the global folder and every company that the
    /// backup's database mappings name, to the folders they were backed up from.
    /// </summary>
    public partial class RestoreView : UserControl, IRestoreView
    {
        public RestoreView()
        {
            InitializeComponent();
        }

        public void ShowRestoreDialog()
        {
            var model = (RestoreViewModel)DataContext;
            // The user makes no choice here: RestoreGlobal and every company's Restore are always
            // set to true.
            var options = new RestoreOptions { RestoreGlobal = true, Companies = ReadCompanies(model.BackupFilePath) };
            var progress = new RestoreProgressViewModel(model.MainViewModel.Services.Restore, model.BackupFilePath, options);
            model.MainViewModel.ShowProgress(progress);
            if (progress.Error != null)
                model.MainViewModel.Services.System.Windows.MessageBox.ShowError(progress.Error.Message, Properties.Resources.MainWindowTitle);
        }

        private static CompanyRestoreOptions[] ReadCompanies(string backupFile)
        {
            // This archive is closed before the restore starts, since RestoreService opens the
            // file again itself.
            using (ZipArchive archive = ZipFile.OpenRead(backupFile))
            {
                ZipArchiveEntry entry = archive.GetEntry("databaseMappings.xml");
                // A backup without the mappings entry restores only the global folder.
                if (entry == null)
                    return new CompanyRestoreOptions[0];
                using (var reader = new StreamReader(entry.Open()))
                {
                    // BackupFolder names the company's folder inside the zip, FolderPath is where
                    // it is extracted to, and an empty DatabaseName skips the database restore.
                    return DatabaseMappings.Deserialize(reader.ReadToEnd()).Select(m => new CompanyRestoreOptions
                    {
                        CompanyName = m.CompanyName,
                        BackupFolder = m.BackupFolder,
                        FolderPath = m.FolderPath,
                        DatabaseName = m.DatabaseName,
                        Restore = true,
                    }).ToArray();
                }
            }
        }
    }
}
