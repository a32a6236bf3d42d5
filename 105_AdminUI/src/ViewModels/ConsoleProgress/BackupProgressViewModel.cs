namespace AdminUI.ViewModels.ConsoleProgress
{
    using System;
    using AdminUI.Services.Interfaces;

    /// <summary>
    /// View model for backup process
    /// </summary>
    public class BackupProgressViewModel : ConsoleProgressViewModel
    {
        private IBackupService _service;
        private Exception _error;

        /// <summary>
        /// Instantiate the view model
        /// </summary>
        /// <param name="service">Service used to perform the backup</param>
        public BackupProgressViewModel(IBackupService service)
        {
            _service = service;
        }

        /// <summary>
        /// Determines if the backup process was cancelled
        /// </summary>
        public bool Canceled { get; private set; }

        /// <summary>
        /// Gets the title of the progress dialog
        /// </summary>
        public override string Title => "Backup Progress";

        /// <summary>
        /// Gets the error that occured during the backup
        /// </summary>
        public Exception Error => _error;

        /// <summary>
        /// Perform the backup
        /// </summary>
        public override void DoBackgroundWork()
        {
            try
            {
                // Exceptions are kept in Error instead of propagating, so the base class does not
                // see them in LastError.
                _service.Backup(false);
            }
            catch (Exception ex)
            {
                _error = ex;
            }
        }

        /// <summary>
        /// Perform additional steps to cancel the backup
        /// </summary>
        public override void OnCancel()
        {
            // The service is asked to stop first; Canceled is then set for callers reading the
            // result after the dialog closes.
            _service.Cancel();
            Canceled = true;
        }
    }
}
