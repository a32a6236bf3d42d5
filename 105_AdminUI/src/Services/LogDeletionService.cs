using System.IO;
using System.Linq;
using AdminUI.Models;

namespace AdminUI.Services
{
    /// <summary>
    /// Deletes the default log set's files, except those kept (install logs). The logging service
    /// is stopped first, as it holds its log open; it is started again from the logging page.
    /// </summary>
    public class LogDeletionService
    {
        private readonly ILoggingServiceManager _loggingServiceManager;

        public LogDeletionService(ILoggingServiceManager loggingServiceManager)
        {
            _loggingServiceManager = loggingServiceManager;
        }

        /// <summary>True when a log file was deleted.</summary>
        public bool DeleteLogs()
        {
            _loggingServiceManager.Stop();
            bool deleted = false;
            foreach (LogSet logSet in LogSet.DefaultLogs.Where(x => !x.ExcludeDelete && x.Exists))
            {
                foreach (string file in logSet.Files.ToList())
                {
                    File.Delete(file);
                    deleted = true;
                }
            }
            return deleted;
        }
    }
}
