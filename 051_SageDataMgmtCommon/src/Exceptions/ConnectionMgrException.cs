using System;

namespace Sage.DataMgmtCommon.Exceptions
{
    /// <summary>
    /// Thrown when an operation related to connection manager fails.
    /// </summary>
    public class ConnectionMgrException : Exception
    {
        #region Properties

        /// <summary>
        /// The connection manager outcome that caused this exception.
        /// </summary>
        public ConnectionMgrStatus Status
        {
            get { return m_status; }
        }

        #endregion

        /// <summary>
        /// Passes a null message, so the base Exception supplies its default message text.
        /// </summary>
        public ConnectionMgrException(ConnectionMgrStatus status)
            : this(status, null)
        {
        }

        /// <summary>
        /// Creates an Exception providing all relevant information.
        /// </summary>
        public ConnectionMgrException(ConnectionMgrStatus status, string message)
            : base(message)
        {
            m_status = status;

        }

         #region Members
        private ConnectionMgrStatus m_status;
        #endregion
    }
}
