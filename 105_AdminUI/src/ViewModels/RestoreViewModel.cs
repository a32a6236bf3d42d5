/*
 * Backs the restore screen: the user picks a backup file, the restore service describes it, and a
 * restore dialog is opened on the view once the file exists. Setting BackupFilePath asks the
 * service for that file's info text and raises notifications for both properties. OnBrowseFile
 * treats an empty InfoText as a rejected file and puts the previous path back. RestoreView must be
 * set before RestoreCommand runs with an existing file.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Input;

using AdminUI.Logging;
using AdminUI.Properties;
using AdminUI.Services.Interfaces;
using AdminUI.Views.Interfaces;

using VelreLor.MvvmInfrastructure;
using VelreLor.MvvmInfrastructure.Commands;
using Sage.SystemWrapper.IO;

namespace AdminUI.ViewModels
{
    public class RestoreViewModel : BaseViewModel
    {
        private ICommand _browseFileCommand;
        private ICommand _restoreCommand;
        private MainViewModel _mainWindow;
        private string _backupFilePath;
        private IRestoreService _restoreService;


        /// <summary>
        /// The restore service is read from the main view model's container once, here, and reused
        /// for every path change.
        /// </summary>
        public RestoreViewModel(MainViewModel mainWindow)
        {
            if (mainWindow == null)
                throw new ArgumentNullException("mainWindow");

            _mainWindow = mainWindow;
            _restoreService = mainWindow.Services.Restore;
        }

        public IRestoreView RestoreView
        {
            get;
            set;
        }

        public MainViewModel MainViewModel
        {
            get
            {
                return _mainWindow;
            }
        }

        public string InfoText
        {
            get;
            private set;
        }

        public string BackupFilePath
        {
            get
            {
                return _backupFilePath;
            }
            set
            {
                // An unchanged value does nothing, which also skips the service call.
                if (_backupFilePath != value)
                {
                    _backupFilePath = value;

                    // Reset first so a null result leaves InfoText empty instead of keeping the
                    // previous file's text.
                    InfoText = string.Empty;
                    string info = _restoreService.GetBackupFileInfo(_backupFilePath);
                    if(info != null)
                    {
                        InfoText = info;
                    }
                    // InfoText's private setter raises no notification, so it is raised here
                    // together with the path.
                    OnPropertyChanged("InfoText");
                    OnPropertyChanged("BackupFilePath");
                }
            }
        }

        public ICommand BrowseFileCommand
        {
            get
            {
                if (_browseFileCommand == null)
                    _browseFileCommand = new RelayCommand(x => OnBrowseFile());
                return _browseFileCommand;
            }
        }

        public ICommand RestoreCommand
        {
            get
            {
                if (_restoreCommand == null)
                    _restoreCommand = new RelayCommand(x => OnRestore());
                return _restoreCommand;
            }
        }


        private void OnBrowseFile()
        {
            string filePath = _mainWindow.Services.Dialog.OpenFilePath();
            if (filePath.Length > 0)
            {
                // Kept so the path can be put back if the chosen file is rejected.
                var originalBackupFilePath = _backupFilePath;
                BackupFilePath = filePath;
                // Empty info means the service returned null or empty for this file; assigning the
                // old path back also reloads that path's info text through the setter.
                if (string.IsNullOrEmpty(InfoText))
                {
                    BackupFilePath = originalBackupFilePath;
                    string message = string.Format(CultureInfo.InvariantCulture, Resources.InvalidBackupFile, filePath);
                    SystemAdministratorEventSource.Log.Error("RestoreViewModel", "OnBrowseFile", message);
                    _mainWindow.Services.System.Windows.MessageBox.Show(message, Resources.MainWindowTitle);
                }
            }
        }

        private void OnRestore()
        {
            bool valid = false;
            // A null path becomes an empty string through the setter, raising notifications; empty
            // paths and missing files leave valid false, so no dialog opens.
            if (string.IsNullOrEmpty(_backupFilePath))
            {
                if (null == _backupFilePath)
                    BackupFilePath = string.Empty;
            }
            else if (_mainWindow.Services.System.IO.File.Exists(_backupFilePath))
            {
                valid = true;
            }

            if (valid)
            {
                // RestoreView must already be assigned by the view at this point.
                RestoreView.ShowRestoreDialog();
            }
        }
    }
}
