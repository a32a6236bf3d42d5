/*
 * Drives the server migration screen. It holds the old server path and the list of data folders,
 * and turns user actions into calls on the migrate service taken from the shared ServiceContainer.
 * The folder list is loaded from that service on construction and loaded again after a full server
 * migration dialog closes. Data folder and attachment actions first require at least one selected
 * row, then run in a modal ConsoleProgressView bound to a MigrateProgressViewModel. The attachment
 * run passes _attachmentPathList to that view model and afterwards shows the same table in
 * AttachmentPathListForm. Every command except the server migration catches exceptions and shows
 * their message in an error box.
 */
using System.Collections.Generic;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using AdminUI.ViewModels.ConsoleProgress;
using AdminUI.Views;
using VelreLor.MvvmInfrastructure.Commands;
using Sage.MINOVIO.ServerDataMigrator;
using VelreLor.MvvmInfrastructure;
using System.Windows;
using Sage.SystemWrapper.Windows;
using AdminUI.Properties;
using Sage.SystemWrapper.IO;
using System.Windows.Input;

namespace AdminUI.ViewModels
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable"),]
    public class MigrateViewModel : BaseViewModel
    {
        private ServiceContainer _services;
        private ICommand _browseCommand;
        private ICommand _validateCommand;
        private ICommand _migrateCommand;
        private ICommand _browseDataFolderCommand;
        private ICommand _validateDataFoldersCommand;
        private ICommand _migrateDataFoldersCommand;
        private ICommand _migrateAttachmentsCommand;
        private string _oldServerPath;
        /// <summary>
        /// The same collection instance is kept for the object's lifetime; RefreshDataFolders
        /// clears and refills it in place, so bindings to DataFolders stay attached.
        /// </summary>
        private ObservableCollection<MigrateDataFolderRow> _dataFolders = new ObservableCollection<MigrateDataFolderRow>();
        /// <summary>
        /// Created once and handed to both the attachment progress view model and
        /// AttachmentPathListForm, so the form shows the same table object the run received.
        /// </summary>
        private AttachmentsDataTable _attachmentPathList = new AttachmentsDataTable();

        /// <summary>
        /// Rejects a null container immediately, then loads the folder list at once, so the
        /// container must already provide Migrate when this runs.
        /// </summary>
        public MigrateViewModel(ServiceContainer services)
        {
            if (services == null)
                throw new ArgumentNullException("services");

            _services = services;
            RefreshDataFolders();
        }

        public string OldServerPath
        {
            get
            {
                return _oldServerPath;
            }
            set
            {
                // Notifies only on an actual change, so assigning the same path twice raises one
                // notification.
                if (value != _oldServerPath)
                {
                    _oldServerPath = value;
                    OnPropertyChanged("OldServerPath");
                }
            }
        }

        /// <summary>
        /// Exposes only a getter; the collection reference never changes, while its rows are
        /// replaced by RefreshDataFolders.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<MigrateDataFolderRow> DataFolders
        {
            get
            {
                return _dataFolders;
            }
        }

        #region Commands
        public ICommand BrowseCommand
        {
            get
            {
                // Each command is created on first access and cached, so every binding receives
                // the same instance.
                if (_browseCommand == null)
                    _browseCommand = new RelayCommand(x =>
                    {
                        string folder = _services.Dialog.SelectFolderPath();
                        // An empty string from the folder dialog leaves the current path
                        // unchanged.
                        if (folder.Length > 0)
                        {
                            OldServerPath = folder;
                        }
                    });
                return _browseCommand;
            }
        }

        public ICommand BrowseDataFolderCommand
        {
            get
            {
                if (_browseDataFolderCommand == null)
                    _browseDataFolderCommand = new RelayCommand(x =>
                    {
                        // The command parameter must be the MigrateDataFolderRow the browse action
                        // belongs to; its NewPath is set only for a non-empty selection.
                        string folder = _services.Dialog.SelectFolderPath();
                        if (!string.IsNullOrEmpty(folder))
                        {
                            ((MigrateDataFolderRow)(x)).NewPath = folder;
                        }
                    });
                return _browseDataFolderCommand;
            }
        }

        public ICommand MigrateCommand
        {
            get
            {
                if (_migrateCommand == null)
                    _migrateCommand = new RelayCommand(x =>
                    {
                        // The default button is No, so the migration starts only on an explicit
                        // Yes.
                        if (_services.System.Windows.MessageBox.Show(Resources.Question_ConfirmServerMigrate, Resources.MainWindowTitle, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                        {
                            var progressView = new ConsoleProgressView();
                            // This overload receives the old server path instead of the folder
                            // rows.
                            var progressViewModel = new MigrateProgressViewModel(_services.Migrate, OldServerPath);
                            progressView.DataContext = progressViewModel;
                            // ShowDialog blocks until the progress window closes, so the refresh
                            // below runs after the migration has finished.
                            progressView.ShowDialog();
                            RefreshDataFolders();
                        }
                    });
                return _migrateCommand;
            }
        }

        public ICommand ValidateCommand
        {
            get
            {
                if (_validateCommand == null)
                    _validateCommand = new RelayCommand(_ =>
                    {
                        try
                        {
                            // Validation reports failure by throwing; the exception message
                            // becomes the error box text.
                            _services.Migrate.ValidateOldServerLocation(OldServerPath);
                            _services.System.Windows.MessageBox.Show("Validation completed successfully.", Resources.MainWindowTitle);
                        }
                        catch (Exception ex)
                        {
                            _services.System.Windows.MessageBox.ShowError(ex.Message, Resources.MainWindowTitle);
                        }
                    });
                return _validateCommand;
            }
        }

        public ICommand ValidateDataFoldersCommand
        {
            get
            {
                if (_validateDataFoldersCommand == null)
                    _validateDataFoldersCommand = new RelayCommand(_ =>
                    {
                        try
                        {
                            // Throws when no row is selected, so the service is never asked to
                            // validate with nothing selected.
                            ValidateFoldersSelected();
                            // The whole collection is passed, unselected rows included.
                            _services.Migrate.ValidateDataFolders(_dataFolders);
                            _services.System.Windows.MessageBox.Show("Validation completed successfully.");
                        }
                        catch (Exception ex)
                        {
                            _services.System.Windows.MessageBox.ShowError(ex.Message, Resources.MainWindowTitle);
                        }
                    });
                return _validateDataFoldersCommand;
            }
        }

        public ICommand MigrateDataFoldersCommand
        {
            get
            {
                if (_migrateDataFoldersCommand == null)
                    _migrateDataFoldersCommand = new RelayCommand(_ =>
                    {
                        try
                        {
                            ValidateFoldersSelected();
                            var progressView = new ConsoleProgressView();
                            // The cast selects the folder-list constructor overload;
                            // ObservableCollection implements IList<T>, so it always succeeds.
                            var progressViewModel = new MigrateProgressViewModel(_services.Migrate, (IList<MigrateDataFolderRow>)_dataFolders);
                            progressView.DataContext = progressViewModel;
                            progressView.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            _services.System.Windows.MessageBox.ShowError(ex.Message, Resources.MainWindowTitle);
                        }
                    });
                return _migrateDataFoldersCommand;
            }
        }

        public ICommand MigrateAttachmentsCommand
        {
            get
            {
                if (_migrateAttachmentsCommand == null)
                    _migrateAttachmentsCommand = new RelayCommand(_ =>
                    {
                        try
                        {
                            ValidateFoldersSelected();
                            var progressView = new ConsoleProgressView();
                            // Same as the data folder run, with the attachment table passed as an
                            // extra argument.
                            var progressViewModel = new MigrateProgressViewModel(_services.Migrate, (IList<MigrateDataFolderRow>)_dataFolders, _attachmentPathList);
                            progressView.DataContext = progressViewModel;
                            progressView.ShowDialog();
                            // Shown only after the progress dialog closes; the using block
                            // disposes the form once its modal display ends.
                            using (var attachmentPathListForm = new AttachmentPathListForm(_attachmentPathList))
                            {
                                attachmentPathListForm.ShowDialog();
                            }
                        }
                        catch (Exception ex)
                        {
                            _services.System.Windows.MessageBox.ShowError(ex.Message, Resources.MainWindowTitle);
                        }
                    });
                return _migrateAttachmentsCommand;
            }
        }
        #endregion

        /// <summary>
        /// Throws a plain Exception with a user-facing message; each of the three calling commands
        /// catches it and shows that message.
        /// </summary>
        private void ValidateFoldersSelected()
        {
            if (_dataFolders.Where(x => x.Selected).Count() == 0)
                throw new Exception("No data folders selected.");
        }

        private void RefreshDataFolders()
        {
            // Clearing first makes a refresh replace the rows rather than append; a null result
            // from the service leaves the list empty.
            _dataFolders.Clear();
            var folders = _services.Migrate.GetDataFolders();
            if (folders != null)
            {
                // Rows are added one at a time into the existing collection, so each addition
                // raises its own collection change notification.
                foreach (var row in folders)
                {
                    _dataFolders.Add(row);
                }
            }
        }
    }
}
