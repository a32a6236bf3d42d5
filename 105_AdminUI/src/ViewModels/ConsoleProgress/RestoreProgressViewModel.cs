/*
 * Restores a backup file with the given options as a console progress task. Exceptions from the
 * restore are kept in Error instead of being thrown. OnCancel forwards the cancel to the restore
 * service and sets Canceled, so a caller can read both properties to tell a cancelled run from a
 * failed or finished one.
 */
using System;
using System.Windows.Controls;
using AdminUI.Services;
using AdminUI.Services.Interfaces;

namespace AdminUI.ViewModels.ConsoleProgress
{
    /// <summary>
    /// This view model allows for restoring without a Window or interaction manually of the system admin utility. 
    /// </summary>
    public class RestoreProgressViewModel : ConsoleProgressViewModel
    {
        private IRestoreService _service;
        private string _backupFile;
        private Exception _error;
        private Models.RestoreOptions _options;

        public RestoreProgressViewModel(IRestoreService service, string backupFile, Models.RestoreOptions options)
        {
            _service = service;
            _backupFile = backupFile;
            _options = options;
        }

        public bool Canceled { get; private set; }

        public override string Title
        {
            get { return "Restore Progress"; }
        }

        public Exception Error => _error;

        public override void DoBackgroundWork()
        {
            try
            {
                _service.Restore(_backupFile, _options);
            }
            catch (Exception e)
            {
                _error = e;
            }
        }

        public override void OnCancel()
        {
            _service.Cancel();
            // Set only after the service's Cancel returns, so it stays false if that call throws.
            Canceled = true;
        }
    }
}
