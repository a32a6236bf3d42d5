using System;
using Sage.StringUtility;

namespace Sage.Windows.Forms.DataMgmt.Installation
{
    /// <summary>
    /// Class definition to store task information during install processing in the progress dialog.
    /// </summary>
    public struct TaskItem
    {
        #region Public Members

        /// <summary>Task ID assigned to this task.</summary>
        public int TaskId
        {
            // TaskItem is a struct, so setting a property on a copy taken from a list or array
            // leaves the stored item unchanged.
            get { return m_taskId; }
            set { m_taskId = value; }
        }

        /// <summary>Text of the task.</summary>
        public string TaskDescription
        {
            // A default TaskItem has a null description, a task ID of zero, and both flags false,
            // so it reports failure.
            get { return m_taskDescription; }
            set { m_taskDescription = value; }
        }

        /// <summary>Success state of this task; true = success, false = failure.</summary>
        public bool Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>Indicates if there are warnings for this task; true = warnings, false = no warnings.</summary>
        public bool HasWarnings
        {
            get { return m_hasWarnings; }
            set { m_hasWarnings = value; }
        }

        /// <summary>
        /// Gets the installer status message.
        /// </summary>
        /// <returns>String containing the current status of the installer based on the <see cref="Status"/> and <see cref="HasWarnings"/> properties.</returns>
        public string GetStatusMessage()
        {
            // A failed task always reports failure, even when warnings are set; warnings only
            // change the text of a successful task.
            if (m_status)
            {
                // Order matters here: checking warnings before success would report a failed task
                // with warnings as successful with warnings.
                if (m_hasWarnings)
                    return StandardStrings.SuccessfulWithWarnings;
                else
                    return StandardStrings.Successful;
            }
            else
                return StandardStrings.Failed;
        }
        #endregion Public Members

        #region Private Members

        /// <summary>Task ID assigned to this task.</summary>
        private int m_taskId;

        /// <summary>Text of the task.</summary>
        private string m_taskDescription;

        /// <summary>Success state of this task; true = success, false = failure.</summary>
        private bool m_status;

        /// <summary>Indicates if there are warnings for this task; true = warnings, false = no warnings.</summary>
        private bool m_hasWarnings;
        #endregion Private Members
    }

}
