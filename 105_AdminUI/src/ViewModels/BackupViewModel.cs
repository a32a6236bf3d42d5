using System.Windows.Input;
using AdminUI.Models;
using AdminUI.Properties;
using AdminUI.ViewModels.ConsoleProgress;
using VelreLor.MvvmInfrastructure.Commands;

namespace AdminUI.ViewModels
{
    /// <summary>
    /// The backup page: the folder that backups go to, a backup run now in a progress window, and
    /// the daily backup task that runs the console's Backup command.
    /// </summary>
    public class BackupViewModel : BaseViewModel
    {
        private readonly MainViewModel _main;

        public BackupViewModel(MainViewModel main)
        {
            _main = main;
            BackupFolder = main.Services.Backup.LoadSettings().BackupFolder;
            SaveCommand = new RelayCommand(_ => SaveFolder());
            BackupCommand = new RelayCommand(_ => Backup());
            ScheduleCommand = new RelayCommand(_ => _main.Services.Backup.SetScheduleTask(ScheduleHour));
        }

        public string BackupFolder { get; set; }

        /// <summary>The hour of the day (0-23) at which the daily backup runs.</summary>
        public int ScheduleHour { get; set; } = 2;

        /// <summary>Keeps the backup folder (made when the user agrees) in the backup settings.</summary>
        public ICommand SaveCommand { get; }

        public ICommand BackupCommand { get; }

        public ICommand ScheduleCommand { get; }

        private bool SaveFolder()
        {
            string folder = _main.Services.Backup.VerifyOrCreateOutputFolder(BackupFolder);
            if (folder.Length == 0)
                return false;
            BackupSettings settings = _main.Services.Backup.LoadSettings();
            settings.BackupFolder = BackupFolder = folder;
            _main.Services.Backup.SaveSettings(settings);
            OnPropertyChanged(nameof(BackupFolder));
            return true;
        }

        private void Backup()
        {
            if (!SaveFolder())
                return;
            var progress = new BackupProgressViewModel(_main.Services.Backup);
            _main.ShowProgress(progress);
            if (progress.Error != null)
                _main.Services.System.Windows.MessageBox.ShowError(progress.Error.Message, Resources.MainWindowTitle);
        }
    }
}
