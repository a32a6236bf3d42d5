/*
 * Defines a plain property bag that the updater classes fill and hand to UpdaterUtil, which reads
 * its names, IDs, URL, window strategy and reuse flags.
 */
namespace Sage.Desktop
{
    /// <summary>
    /// Carries the replacement values passed to UpdaterUtil; empty strings mean "leave unchanged"
    /// for SolvinorTaskID and URL.
    /// </summary>
    internal class DummyTask
    {
        private string _shortName = string.Empty;
        private string _longName = string.Empty;
        private string _tsTaskId = string.Empty;
        private string _url = string.Empty;

        public DummyTask() { }
        
        public string ShortName
        {
            get { return _shortName; }
            set { _shortName = value; }
        }
        public string LongName
        {
            get { return _longName; }
            set { _longName = value; }
        }
        public string SolvinorTaskID
        {
            get { return _tsTaskId; }
            set { _tsTaskId = value; }
        }
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Null by default, and UpdaterUtil.UpdateTaskToReuseProcess skips the WindowStrategy
        /// attribute when this is null or empty.
        /// </summary>
        public string WindowStrategy { get; set; }

        public bool Reinitialize { get; set; }

        public bool CacheProcess { get; set; }

        /// <summary>
        /// Read only by UpdateTaskToReuseProcess, because UpdateTask takes its ID as a separate
        /// argument.
        /// </summary>
        public string TaskID { get; set; }
    }
}
