/*
 * Launches a replicator executable as a hidden child process, saves its process ID to a text file
 * and prints it, and offers a Stop method that looks up a process by ID and kills it if it is
 * still running. Progress reports arriving through a ProgressChanged handler are copied into
 * ProgressPercentage, which raises PropertyChanged for any listeners.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Sage.JalroBex.Replicator
{
    public class ReplicatorControl : INotifyPropertyChanged
    {
        private readonly string _companyName;
        private readonly string _login;
        private readonly string _password;
        private readonly string _serverInstance;
        private readonly string _tableSet;

        public int _percentProgress;

        public ReplicatorControl(string serverInstance, string login, string password, string companyName,
            string tableSet = "")
        {
            _serverInstance = serverInstance;
            _login = login;
            _password = password;
            _companyName = companyName;
            _tableSet = tableSet;
        }

        public int ProgressPercentage
        {
            get { return _percentProgress; }
            set
            {
                // Equal values are skipped so listeners only hear real changes; reports of 40 then
                // 40 raise one event, not two.
                if (_percentProgress == value) return;
                _percentProgress = value;
                OnPropertyChanged(nameof(ProgressPercentage));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public void Start()
        {
            // set the process name and argument you want to start
            var process = new Process();
            var info = new ProcessStartInfo();

            Console.WriteLine("Start a new Process");

            info.FileName = "Path to Replicator.exe";

            info.Arguments = "300";

            // UseShellExecute must be false for CreateNoWindow to take effect, so the child runs
            // without its own console window.
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            process.StartInfo = info;

            // start the process
            process.Start();

            // output the process id
            try
            {
                // IO and access errors from the write are printed instead of thrown, so Start
                // still goes on to print the ID.
                File.WriteAllText(@"F:\Downloads\ProcessConsole_PID.txt", process.Id.ToString());
            }
            catch (IOException e)
            {
                Console.WriteLine(e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                Console.WriteLine(e.Message);
            }
            Console.WriteLine("The new process ID is {0}", process.Id);
        }

        public void Stop()
        {
            var oldPid = 0;

            Console.WriteLine("Stopping an existing process");

            try
            {
                var process = Process.GetProcessById(oldPid);

                // Kill is only attempted while the process is still running; an
                // InvalidOperationException is printed rather than passed to the caller.
                if (!process.HasExited)
                    process.Kill();
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine(e.Message);
            }
        }

        private void _replicationWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Going through the setter applies its equality check and raises PropertyChanged.
            ProgressPercentage = e.ProgressPercentage;
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // When no name is passed, CallerMemberName supplies the caller's name; the
            // null-conditional call raises nothing when there are no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
