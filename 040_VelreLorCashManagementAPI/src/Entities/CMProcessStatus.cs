using System;

namespace VelreLor.CashManagement_API.Entities
{
    /// <summary>
    /// Enum for the possible process statuses
    /// </summary>
    public enum CMProcessStatus
    {
        /// <summary>
        /// The process is complete. No errors.
        /// </summary>
        ProcessingSuccussful,

        /// <summary>
        /// One or more transactions didn't process. Some may have succeeded based upon how Multi works in COM
        /// </summary>
        ProcessingIncomplete
    }
}
