using System.Collections.Generic;

namespace VelreLor.CashManagement_API.Entities
{

    /// <summary>
    /// Holds the results of the process method in the API
    /// </summary>
    public class CMResponse
    {
        /// <summary>
        /// Constructor for CMResponse
        /// </summary>
        public CMResponse()
        {

        }

        #region Public Properties
        /// <summary>
        /// The warning messages sent back from the process method and also embedded into the cash management entries
        /// </summary>
        public List<string> Warnings { get; internal set; }

        /// <summary>
        /// These are the entries that were processed sent back from the process method, adjusted.
        /// NOTE: For now, will be null if the batch creation failed
        /// </summary>
        public IList<CMEntry> AdjustedCashMgmtEntries { get; internal set; }

        /// <summary>
        /// Status of the processing
        /// </summary>
        public CMProcessStatus StatusOfProcessing { get; internal set; }

        /// <summary>
        /// Full path of the latest CM Journal file that was created, if any.
        /// </summary>
        public string LastCMJournalPath { get; internal set; }

        /// <summary>
        /// Container for info only messages
        /// </summary>
        public List<InformationalMessage> InformationalMessages { get; internal set; }

        #endregion Public Properties
    }
}
