namespace AdminUI.ViewModels.ConsoleProgress
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using VelreLor.MvvmInfrastructure.Commands;
    using Views;

    /// <summary>
    /// View model base for processes that requre console output.
    /// </summary>
    public abstract class ConsoleProgressViewModel : BaseViewModel
    {
        /// <summary>
        /// The lock is static because Console.Out is process-wide: two progress dialogs must not
        /// redirect it at the same time.
        /// </summary>
        private static readonly object OutputWriterLock = new object();

        private RelayCommand _cancelCommand;
        private RelayCommand _closeCommand;
        private bool _isCancelRequested;
        private string _outputText;
        private StringWriter _outputWriter;
        private int _progressPercentage;
        private bool _completed;

        /// <summary>
        /// Gets the title to use when presenting the progress.
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// Main progress process. Will be run on a background thread.
        /// </summary>
        public abstract void DoBackgroundWork();

        /// <summary>
        /// Runs when the user presses Cancel
        /// </summary>
        public abstract void OnCancel();

        /// <summary>
        /// Determines if Cancel/Close is enabled
        /// </summary>
        public virtual bool CanCancel => true;

        /// <summary>
        /// Determines if <see cref="CloseCommand"/> should be visible
        /// </summary>
        public bool ShowClose => !CloseOnComplete && _completed;

        /// <summary>
        /// Gets or sets the command used to cancel the progress dialog.
        /// If the background command does not honor cancellation it will continue
        /// to run until it is finished.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Cancel only sets a flag; the polling loop in Worker_DoWork calls OnCancel.
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(
                    _ => _isCancelRequested = true,
                    _ => true));
            }

            private set
            {
                _cancelCommand = (RelayCommand)value;
            }
        }

        /// <summary>
        /// Gets the command used to close the progress dialog.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(
                    _ => Close(true)));
            }
        }

        /// <summary>
        /// Gets the last exception encountered while running the progress process.
        /// </summary>
        public Exception LastError { get; private set; }

        /// <summary>
        /// Gets the command used to start the progress process.
        /// </summary>
        public ICommand LoadedCommand => new RelayCommand(x =>
        {
            // The worker is disposed right after starting; its events still fire because Dispose
            // does not stop a running BackgroundWorker.
            _completed = false;
            // Start the main progress process on a background thread.
            using (var bgWorker = new BackgroundWorker())
            {
                bgWorker.DoWork += Worker_DoWork;
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = true;
                bgWorker.ProgressChanged += Worker_ProgressChanged;
                bgWorker.RunWorkerCompleted += Worker_RunWorkerCompleted;
                bgWorker.RunWorkerAsync();
            }
        });

        /// <summary>
        /// Gets and sets the output text for the progress process.
        /// </summary>
        public string OutputText
        {
            get
            {
                return _outputText;
            }

            set
            {
                if (_outputText == value)
                {
                    return;
                }

                _outputText = value;
                OnPropertyChanged(nameof(OutputText));
            }
        }

        /// <summary>
        /// Calculates and gets the progress percentage for the progress process.
        /// This is not representative of any specific process, but can be used
        /// during <see cref="DoBackgroundWork"/> to provide continuing feedback 
        /// to the user.
        /// </summary>
        public int ProgressPercentage
        {
            get
            {
                return _progressPercentage;
            }

            set
            {
                if (_progressPercentage == value)
                {
                    return;
                }

                _progressPercentage = value;
                OnPropertyChanged(nameof(ProgressPercentage));
            }
        }

        /// <summary>
        /// Determines if the background progress is running.
        /// </summary>
        public bool IsRunning => !_completed;

        /// <summary>
        /// Determines if the background process was canceled by the user.
        /// </summary>
        public bool IsCanceled => _isCancelRequested;

        /// <summary>
        /// Determines if the dialog should automatically close after 
        /// <see cref="DoBackgroundWork"/> is completed or not.
        /// </summary>
        protected virtual bool CloseOnComplete => true;

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bgWorker = (BackgroundWorker)sender;
            // The current console writer is kept so the finally block can restore it even if the
            // work fails.
            var consoleOut = Console.Out;

            try
            {
                // Redirect Console output to _outputWriter so that the console can
                // log to the output TextBox in the dialog. The original writer is
                // restored afterwards.
                lock (OutputWriterLock)
                {
                    using (_outputWriter = new StringWriter(CultureInfo.CurrentCulture))
                    {
                        Console.SetOut(_outputWriter);

                        // Run the main progress process
                        var processTask = Task.Run(() => DoBackgroundWork());

                        // The loop reports progress every 100 ms so the output box is refreshed
                        // while the work runs; the value 10 is not real progress.
                        while (!processTask.IsCompleted)
                        {
                            if (_isCancelRequested)
                            {
                                // After a cancel the loop stops waiting, but Wait below still
                                // blocks until DoBackgroundWork returns.
                                bgWorker.Dispose();
                                OnCancel();
                                bgWorker.ReportProgress(0);
                                break;
                            }

                            bgWorker.ReportProgress(10);
                            Thread.Sleep(100);
                        }

                        // throw any exceptions
                        processTask.Wait();
                    }
                }
            }
            catch (AggregateException exePro)
            {
                // Task.Wait wraps the work's exception; only the inner one is kept, and the
                // wrapper message goes to the captured output.
                LastError = exePro.InnerException;
                Console.WriteLine(exePro.Message);
            }
            finally
            {
                Console.SetOut(consoleOut);
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressPercentage = e.ProgressPercentage;
            // The writer is read on the UI thread while the worker writes to it, and can already
            // be disposed once the work finishes.
            OutputText = _outputWriter.ToString();
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ProgressPercentage = 100;
            if (CloseOnComplete)
            {
                // A cancelled run closes the dialog with a false result; a completed one with
                // true.
                Close(!_isCancelRequested);
            }
            _completed = true;
            OnPropertyChanged(nameof(ShowClose));
        }

        private void Close(bool dialogResult)
        {
            foreach (var window in System.Windows.Application.Current.Windows)
            {
                // Only the first open progress window is closed, so two progress dialogs open at
                // once would be ambiguous.
                if (window.GetType() == typeof(ConsoleProgressView))
                {
                    ((System.Windows.Window)window).DialogResult = dialogResult;
                    ((System.Windows.Window)window).Close();
                    break;
                }
            }
        }
    }
}
